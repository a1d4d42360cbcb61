using UnityEngine;

/// <summary>
/// A furniture item in the room; shown once its shop slot is sold out.
/// </summary>
public class InteriorSet : MonoBehaviour
{
    //ShopSetIconのbuttonTypeと同じ番号
    public int shopType;

    void Start()
    {
        SetUpInterior(true);
    }

    public void SetUpInterior(bool isStart)
    {
        GameManager gameManagerScript = GameObject.Find("GameManager").GetComponent<GameManager>();

        GetComponent<SpriteRenderer>().enabled = gameManagerScript.GetShopState(shopType) == GameManager.SHOP_STATE.SOLD_OUT;
    }
}
