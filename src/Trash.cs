/*
 * A piece of trash that flies off when touched. While the mouse button is held over it and the
 * game is past START, it is launched once with a random upward and sideways push. It then reports
 * the tap to GomiCreateManager, plays a sound and removes its colliders and scale helpers. Update
 * spins it, pulls its vertical push down every frame and destroys it below y -600. SetSprite
 * stores an index and takes the matching sprite from GomiCreateManager.
 */
using UnityEngine;

public class Trash : MonoBehaviour
{
    bool isTap;
    float rotationZ;

    /// <summary>
    /// movePower stays zero until a tap sets it. The x component decides the spin direction, and y
    /// is reduced every frame.
    /// </summary>
    Vector3 movePower = Vector3.zero;

    GameManager gameManagerScript;

    int spriteIndex;

    // Use this for initialization
    void Start()
    {
        gameManagerScript = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    public void SetSprite(int setIndex)
    {
        spriteIndex = setIndex;
        GetComponent<SpriteRenderer>().sprite = GameObject.Find("GomiCreateManager").GetComponent<GomiCreateManager>().GetGomiSprite(spriteIndex);
    }

    public int GetSpriteIndex()
    {
        return spriteIndex;
    }

    // Update is called once per frame
    void Update()
    {
        if (isTap)
        {
            // Each frame shows the rotation computed on the previous frame. Moving right lowers z
            // and moving left raises it, at 400 degrees per second.
            transform.rotation = Quaternion.Euler(0, 0, rotationZ);

            if (movePower.x > 0)
            {
                rotationZ -= 400.0f * Time.deltaTime;
            }
            else
            {
                rotationZ += 400.0f * Time.deltaTime;
            }

            Vector3 pos = transform.position;

            // The 100 is taken off once per frame and is not scaled by deltaTime, so the fall
            // depends on frame rate. At 60 fps, a launch of 1500 reaches its peak after 15 frames.
            movePower.y -= 100.0f;

            pos += movePower * Time.deltaTime;

            transform.position = pos;

            // Trash that never falls below -600 stays alive with its colliders already removed.
            if(transform.position.y < -600.0f)
            {
                Destroy(gameObject);
            }
        }
    }

    void OnMouseOver()
    {
        //GameStart前はタッチ出来ない
        if (gameManagerScript.GetGameState() == GameManager.GAME_STATE.START)
        {
            return;
        }


        if (Input.GetMouseButton(0))
        {
            //クリック判定
            if (!isTap)
            {
                // isTap is set first, so later frames with the button still held do not launch the
                // trash again.
                isTap = true;

                //クリックしたら力加える
                movePower.y = Random.Range(800.0f, 1500.0f);

                movePower.x = Random.Range(300.0f, 900.0f);

                // The integer form of Random.Range excludes 100, so 50 of the 100 values flip the
                // direction, giving an even chance of going left or right.
                if (Random.Range(0, 100) < 50)
                {
                    movePower.x *= -1.0f;
                }

                GomiCreateManager gomiScript = GameObject.Find("GomiCreateManager").GetComponent<GomiCreateManager>();

                //ポイント加算
                gomiScript.AddTapNum(transform.position);

                //出るトラッシュの数引いちゃう
                gomiScript.SubTrashCreateCount();

                GameObject.Find("SoundManager").GetComponent<SoundManager>().PlaySE(SoundManager.SE.CLEEN);

                //判定消す
                Destroy(GetComponent<SetCollider>());
                // With the collider gone, OnMouseOver is not called again for this object.
                Destroy(GetComponent<BoxCollider2D>());

                Destroy(GetComponent<SetCharaScale>());
            }
        }
    }
}
