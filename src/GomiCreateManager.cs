/*
 * Spawns trash while the game runs: each frame adds to a timer, and once createSpan seconds have
 * passed and fewer than trashMax pieces exist, it copies trashObj to a random point in the room,
 * parents the copy to itself and gives it a random sprite. SubTrashCreateCount has to be called as
 * a piece goes away, or the count stays at the cap and spawning stops. AddTapNum counts taps and
 * pays tapMoney through GameManager.
 */
using UnityEngine;

/// <summary>
/// Makes trash over time at random places, up to a number on screen, and counts the taps.
/// </summary>
public class GomiCreateManager : MonoBehaviour
{
    public GameObject trashObj;
    public Sprite[] gomiSprite;

    //出す間隔（秒）
    public float createSpan = 1.0f;
    //画面に出せる最大数
    public int trashMax = 10;
    //1タップのお金
    public int tapMoney = 1;

    int trashCreateCount;
    int tapNum;
    float createTime;

    GameManager gameManagerScript;

    void Start()
    {
        gameManagerScript = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    void Update()
    {
        createTime += Time.deltaTime;

        // The timer keeps running while at the cap, so a piece appears on the first frame a place
        // frees up.
        if (createTime < createSpan || trashCreateCount >= trashMax)
        {
            return;
        }

        createTime = 0.0f;

        //部屋の中のランダムな場所
        Vector3 pos = new Vector3(Random.Range(-250.0f, 250.0f), Random.Range(-150.0f, 350.0f), 0.0f);

        var newObj = (GameObject)Instantiate(trashObj, pos, Quaternion.identity);

        newObj.transform.SetParent(transform);

        // Random.Range with ints leaves out its upper end, so the index runs from 0 to Length - 1.
        newObj.GetComponent<Trash>().SetSprite(Random.Range(0, gomiSprite.Length));

        trashCreateCount++;
    }

    public Sprite GetGomiSprite(int index)
    {
        return gomiSprite[index];
    }

    public void AddTapNum(Vector3 position)
    {
        tapNum++;

        gameManagerScript.AddMoney(tapMoney);

        Debug.Log("Tap " + tapNum + " at " + position + " money " + gameManagerScript.GetNowMoney());
    }

    public void SubTrashCreateCount()
    {
        trashCreateCount--;
    }
}
