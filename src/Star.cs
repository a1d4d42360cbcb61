/*
 * Pulses a star only while its sprite is named "cmn_star01". The scale grows for 0.2 s, shrinks
 * for 0.1 s, is held at (1,1,0), and the cycle restarts after 5 s. GetIndex returns the inspector
 * value myIndex.
 */
using UnityEngine;

public class Star : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;
    private float moveTime;
    public int myIndex;

    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }



    void Update()
    {
        // The sprite name is checked every frame, so swapping the sprite starts or pauses the
        // pulse, and the timer keeps its place while paused.
        if (spriteRenderer.sprite.name == "cmn_star01")
        {
            Vector3 scale = transform.localScale;

            if (moveTime < 0.2f)
            {
                // Growth at 1 per second for 0.2 s adds about 0.2, and shrinking at 2 per second
                // for 0.1 s removes about 0.2, so the scale returns to about 1.
                scale += new Vector3(1.0f, 1.0f, 0.0f) * Time.deltaTime;
            }
            else if (moveTime < 0.3f)
            {
                scale -= new Vector3(2.0f, 2.0f, 0.0f) * Time.deltaTime;
            }
            if (moveTime > 0.3f)
            {
                scale = new Vector3(1.0f, 1.0f, 0.0f);
            }
            if (moveTime > 5.0f)
            {
                // The reset comes after the snap, so the resetting frame still writes (1,1,0), and
                // growth begins again on the next frame.
                moveTime = 0.0f;
            }

            transform.localScale = scale;


            moveTime += Time.deltaTime;
        }
    }

    public int GetIndex()
    {
        return myIndex;
    }
}
