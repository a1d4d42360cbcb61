/*
 * Drives one shop button, picked by buttonType, against the shared GameManager state. Start sets
 * the button's first look: it dims the button when the item is open but unaffordable, adds a
 * sold-out mark when the item is already sold, and removes the condition display unless the item
 * is locked. Each frame, Update unlocks a locked button once enough items among indices 0 to 8 are
 * sold out, then keeps the dimming in step with the player's money. A click buys an open,
 * affordable item, marks it sold out, adds an animated sold-out mark and refreshes every placed
 * interior.
 */
using UnityEngine;

public class ShopSetIcon : MonoBehaviour
{
    //タイプ　１：額縁赤　２：額縁緑　３：絵画赤　４：絵画緑　５：戸棚　６：ツボ　７：椅子　８：机　９：本棚
    public int buttonType;

    /// <summary>
    /// Both managers are looked up in Start, so Update and OnMouseUpAsButton depend on Start having
    /// run first.
    /// </summary>
    GameManager gameManagerScript;
    SoundManager soundManagerScript;

    public GameObject colorDownObj;
    public GameObject conditionObj;
    public GameObject soldOutObj;

    void Start()
    {
        //ゲームマネージャー取得
        gameManagerScript = GameObject.Find("GameManager").GetComponent<GameManager>();

        soundManagerScript = GameObject.Find("SoundManager").GetComponent<SoundManager>();

        //お金と必要金額比べて必要金額の状態次第で色変えて薄くする
        if (gameManagerScript.GetNowMoney() < gameManagerScript.GetShopNeedMoney(buttonType) &&
                    gameManagerScript.GetShopState(buttonType) == GameManager.SHOP_STATE.OPEN)
        {
            // Dims the button here; Update clears it once the money is enough.
            colorDownObj.GetComponent<SpriteRenderer>().enabled = true;
        }

        //完売ボタンだったら完売スプライト出す
        if (gameManagerScript.GetShopState(buttonType) == GameManager.SHOP_STATE.SOLD_OUT)
        {
            // The mark is placed at the parent's position and made a child of the parent, so it
            // covers the button's parent. Unlike the purchase path, it is not given SetIsMove, so
            // it appears without the pop.
            var newObj = (GameObject)Instantiate(soldOutObj, transform.parent.position, Quaternion.identity);

            newObj.transform.SetParent(transform.parent);
        }

        //ロック中でなければ条件表示を消しちゃう
        if (gameManagerScript.GetShopState(buttonType) != GameManager.SHOP_STATE.LOCK)
        {
            // This only runs when the item is not locked. Update destroys conditionObj again only
            // inside its LOCK branch, which this condition excludes at Start.
            Destroy(conditionObj);
        }
    }

    void Update()
    {
        //ロック中ならインテリア購入数で開放出来るかチェック
        if (gameManagerScript.GetShopState(buttonType) == GameManager.SHOP_STATE.LOCK)
        {
            // Sold-out items are counted over indices 0 to 8, because the loop bound is fixed at
            // 9. Example: with a limit of 3 and items 0, 2 and 5 sold out, num is 3, so the button
            // opens on this frame.
            int num = 0;

            for (int i = 0; i < 9; i++)
            {
                if (gameManagerScript.GetShopState(i) == GameManager.SHOP_STATE.SOLD_OUT)
                {
                    num++;
                }
            }

            if (num >= gameManagerScript.GetShopLimit(buttonType))
            {
                //開放
                gameManagerScript.SetShopState(buttonType, GameManager.SHOP_STATE.OPEN);

                //上のスプライトも消す
                colorDownObj.GetComponent<SpriteRenderer>().enabled = false;

                Destroy(conditionObj);
            }
        }

        //お金と必要金額比べて必要金額の状態次第で色変えて薄くする
        if (gameManagerScript.GetNowMoney() < gameManagerScript.GetShopNeedMoney(buttonType) &&
        gameManagerScript.GetShopState(buttonType) == GameManager.SHOP_STATE.OPEN)
        {
            // Both branches check for OPEN, so a locked or sold-out button keeps whatever renderer
            // state it already had.
            colorDownObj.GetComponent<SpriteRenderer>().enabled = true;
        }
        //お金が足りたら薄くしたのを戻す
        else if (gameManagerScript.GetShopState(buttonType) == GameManager.SHOP_STATE.OPEN)
        {
            colorDownObj.GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    void OnMouseUpAsButton()
    {
        // While IconManager reports the back-key flag, clicks are ignored entirely, with no sound.
        if (GameObject.Find("IconManager").GetComponent<IconManager>().GetIsBackKey()) { return; }

        //開放中購入出来るように
        if (gameManagerScript.GetShopState(buttonType) == GameManager.SHOP_STATE.OPEN)
        {
            //お金比べて買えるか判断
            if (gameManagerScript.GetNowMoney() >= gameManagerScript.GetShopNeedMoney(buttonType))
            {
                //買ったら持ってたお金減らす
                gameManagerScript.AddMoney(-gameManagerScript.GetShopNeedMoney(buttonType));

                //売り切れに変更
                gameManagerScript.SetShopState(buttonType, GameManager.SHOP_STATE.SOLD_OUT);

                //売り切れの印出しちゃう
                var newObj = (GameObject)Instantiate(soldOutObj, transform.parent.position, Quaternion.identity);

                newObj.transform.SetParent(transform.parent);

                // Only marks made at purchase get SetIsMove, so the scale pop plays here and not
                // for marks made in Start.
                newObj.GetComponent<SoldOut>().SetIsMove();

                //インテリアに置いてあるやつ見た目更新しちゃう
                GameObject[] interiors = GameObject.FindGameObjectsWithTag("InteriorSet");

                foreach (GameObject interior in interiors)
                {
                    // Every object tagged "InteriorSet" is refreshed with false after each
                    // purchase.
                    interior.GetComponent<InteriorSet>().SetUpInterior(false);
                }

                soundManagerScript.PlaySE(SoundManager.SE.BUY);
            }

            //買えない
            else
            {
                soundManagerScript.PlaySE(SoundManager.SE.BUTTON_CANSEL);
            }
        }

        else
        {
            // Locked and sold-out buttons play the cancel sound, the same as an unaffordable open
            // item.
            soundManagerScript.PlaySE(SoundManager.SE.BUTTON_CANSEL);
        }
    }
}
