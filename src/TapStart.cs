/*
 * Blinks an Image: it is fully visible for 3 s, hidden for 0.5 s, and then the cycle starts over.
 */
using UnityEngine;
using UnityEngine.UI;

public class TapStart : MonoBehaviour
{
    float moveTime;

    private Image image;

    // Use this for initialization
    void Start()
    {
        image = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        moveTime += Time.deltaTime;

        Color color = image.color;

        if (moveTime < 3.0f)
        {
            color.a = 1.0f;
        }
        else if (moveTime < 3.5f)
        {
            color.a = 0.0f;
        }
        else
        {
            // On the reset frame the alpha keeps its previous value of 0, and the image shows
            // again from the next frame.
            moveTime = 0.0f;
        }

        image.color = color;
    }
}
