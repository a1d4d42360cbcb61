/*
 * Sets the trophy sprite from GameManager's static rank, then restores input in whichever window
 * the purchase came from.
 */
using UnityEngine;

/// <summary>
/// The trophy button; shows the rank bought with a donation.
/// </summary>
public class VipTrophyButton : MonoBehaviour
{
    //TROPHY_STATEごとのスプライト
    public Sprite[] trophySprite;

    void SetRank()
    {
        // The index is the rank value, NONE 0 to GOLD 3, so trophySprite needs four entries.
        GetComponent<SpriteRenderer>().sprite = trophySprite[(int)GameManager.trophyState];
    }

    //トロフィーウィンドウから買った時。操作を戻す
    public void CreateTrophyButton()
    {
        SetRank();

        IconManager iconManagerScript = GameObject.Find("IconManager").GetComponent<IconManager>();
        iconManagerScript.SetIsPopup(false);
        iconManagerScript.SetAlpha(false);
        iconManagerScript.SetIsOpenMenu(false);

        // Reaches SetColliderGrp and every descendant, so each trash copy's SetCollider turns its
        // collider back on.
        GameObject.Find("SetColliderGrp").BroadcastMessage("SetBoxCollider", SendMessageOptions.DontRequireReceiver);
    }

    //レビューウィンドウから買った時
    public void CreateTrophyButton2()
    {
        SetRank();

        // Each review button is re-enabled only if it is found active right now.
        if (GameObject.Find("Review_button_yes"))
        {
            GameObject.Find("Review_button_yes").GetComponent<BoxCollider2D>().enabled = true;
        }

        if (GameObject.Find("Review_button_no"))
        {
            GameObject.Find("Review_button_no").GetComponent<BoxCollider2D>().enabled = true;
        }
    }
}
