/*
 * Holds the saved game state: Awake reads money, the review count, each of the nine shop states
 * and the purchase flags from PlayerPrefs, and each setter writes its value back at once. The
 * purchase and trophy flags are static so that any script can read them without finding this
 * object. The game state is not stored but worked out from whether an active TitleManager exists.
 */
using UnityEngine;

/// <summary>
/// Game state, money, the shop tables and the purchase flags; all saved in PlayerPrefs.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static bool isVIP;
    public static bool isVipBGM;
    public static bool isAdDelete;
    public static bool revivalIsTap;
    public static TROPHY_STATE trophyState;

    public enum TROPHY_STATE
    {
        NONE,
        COPPER,
        SILVER,
        GOLD
    };

    public enum GAME_STATE
    {
        START,
        PLAY
    };

    public enum SHOP_STATE
    {
        LOCK,
        OPEN,
        SOLD_OUT
    };

    //お店の値段
    public int[] shopNeedMoney = { 3, 5, 10, 30, 50, 100, 150, 200, 300 };
    //開放に必要な完売数。0なら最初から開放
    public int[] shopLimit = { 0, 0, 0, 1, 2, 3, 4, 5, 6 };

    SHOP_STATE[] shopState = new SHOP_STATE[9];

    int nowMoney;
    int reviewCount;

    void Awake()
    {
        nowMoney = PlayerPrefs.GetInt("Money", 0);
        reviewCount = PlayerPrefs.GetInt("ReviewCount", 0);

        for (int i = 0; i < shopState.Length; i++)
        {
            // A slot never saved starts OPEN when its shopLimit is 0 and LOCK otherwise, so on a
            // first run slots 0 to 2 are open and 3 to 8 locked; the nine states line up by index
            // with both tables above.
            shopState[i] = (SHOP_STATE)PlayerPrefs.GetInt("ShopState" + i, (int)(shopLimit[i] == 0 ? SHOP_STATE.OPEN : SHOP_STATE.LOCK));
        }

        // Flags are stored as 1 or 0; any other stored number reads as false.
        isVIP = PlayerPrefs.GetInt("VIP", 0) == 1;
        isVipBGM = PlayerPrefs.GetInt("VipBGM", 0) == 1;
        isAdDelete = PlayerPrefs.GetInt("AdDelete", 0) == 1;
        // The trophy rank is stored as its enum value, 0 for NONE up to 3 for GOLD.
        trophyState = (TROPHY_STATE)PlayerPrefs.GetInt("Trophy", 0);
    }

    //タイトルがある間はスタート状態
    public GAME_STATE GetGameState()
    {
        // Find skips inactive objects, so an inactive or destroyed TitleManager also counts as
        // PLAY.
        return GameObject.Find("TitleManager") ? GAME_STATE.START : GAME_STATE.PLAY;
    }

    public int GetNowMoney()
    {
        return nowMoney;
    }

    public void AddMoney(int money)
    {
        nowMoney += money;
        PlayerPrefs.SetInt("Money", nowMoney);
    }

    public int GetShopNeedMoney(int index)
    {
        return shopNeedMoney[index];
    }

    public int GetShopLimit(int index)
    {
        return shopLimit[index];
    }

    public SHOP_STATE GetShopState(int index)
    {
        return shopState[index];
    }

    public void SetShopState(int index, SHOP_STATE state)
    {
        shopState[index] = state;
        PlayerPrefs.SetInt("ShopState" + index, (int)state);
    }

    //起動回数（レビュー依頼用）
    public void AddReviewCount()
    {
        reviewCount++;
        PlayerPrefs.SetInt("ReviewCount", reviewCount);
    }

    void SaveIAP()
    {
        PlayerPrefs.SetInt("VIP", isVIP ? 1 : 0);
        PlayerPrefs.SetInt("VipBGM", isVipBGM ? 1 : 0);
        PlayerPrefs.SetInt("AdDelete", isAdDelete ? 1 : 0);
        PlayerPrefs.SetInt("Trophy", (int)trophyState);
    }
}
