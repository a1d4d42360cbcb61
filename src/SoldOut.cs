/*
 * Plays a short pop on a sold-out mark once SetIsMove is called. The scale grows for 0.1 s,
 * shrinks for the next 0.05 s, and is then held at (1,1,0).
 */
using UnityEngine;

public class SoldOut : MonoBehaviour
{
    //広がって戻る動き
    bool isMove;
    float moveTime;

    // Use this for initialization
    void Start()
    {

    }

    public void SetIsMove()
    {
        isMove = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (isMove)
        {
            Vector3 scale = transform.localScale;

            // Growth at 0.5 per second for 0.1 s adds about 0.05, and shrinking at 1 per second
            // for 0.05 s removes about 0.05, so the scale ends near where it started before being
            // snapped.
            if (moveTime < 0.1f)
            {
                scale += new Vector3(0.5f, 0.5f, 0.0f) * Time.deltaTime;
            }
            else if (moveTime < 0.15f)
            {
                scale -= new Vector3(1.0f, 1.0f, 0.0f) * Time.deltaTime;
            }
            // This is a separate if rather than an else, so from 0.15 s on the scale is forced
            // every frame. moveTime is never reset.
            if (moveTime > 0.15f)
            {
                scale = new Vector3(1.0f, 1.0f, 0.0f);
            }

            transform.localScale = scale;

            moveTime += Time.deltaTime;
        }
    }
}
