/*
 * Builds the game's starting state in two steps: Build records a price for each of five store
 * products, then hands Objects to Engine.Load, which creates every scene object and fills in its
 * fields before any script wakes. Objects leans on five helpers: Make creates and places an
 * object, Art and Ui give it a blank sprite with a name as a SpriteRenderer or a UI Image, Icon
 * adds a title icon of a given type, and Sprites makes a numbered sprite set. Objects made with
 * the prefab flag stay out of the scene and serve only as originals for copies.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// The game's one scene, as the engine would load it: every object the scripts find by name or
/// tag, with the values an inspector would hold. Art is a blank sprite with a name.
/// </summary>
public static class GameScene
{
    public static void Build()
    {
        // ストアに登録されている値段
        string id = Application.bundleIdentifier.ToLower() + ".";
        // Each product id is the lower-cased bundle id, a dot and a suffix, so a bundle id of A.B
        // gives a.b.vip here; each entry carries the shown price text, the same amount as a
        // decimal and the currency code.
        StoreListing.SetPrice(id + "vip", "$2.99", 2.99m, "USD");
        StoreListing.SetPrice(id + "noad", "$1.99", 1.99m, "USD");
        StoreListing.SetPrice(id + "donation.gold", "$9.99", 9.99m, "USD");
        StoreListing.SetPrice(id + "donation.silver", "$4.99", 4.99m, "USD");
        StoreListing.SetPrice(id + "donation.bronze", "$0.99", 0.99m, "USD");

        // Load runs Objects with loading set, so AddComponent wakes nothing yet and every field
        // assigned below is in place before any Awake; Load then wakes each active object.
        Engine.Load(Objects);
    }

    static void Objects()
    {
        // Tagged MainCamera, as Unity's Camera.main expects; Program's tap command converts
        // positions through Camera.main, and the engine's mouse handling needs it to hit any
        // collider at all.
        GameObject mainCamera = Make("Main Camera", 0, 0);
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        Make("bgCamera", 0, 0).AddComponent<bgCamera>();

        Make("localizeManager", 0, 0).AddComponent<localizeManager>().localizeFile.Add("localize");
        Make("GameManager", 0, 0).AddComponent<GameManager>();
        Make("OptionManager", 0, 0).AddComponent<OptionManager>();
        Make("IconManager", 0, 0).AddComponent<IconManager>();
        Make("permissionChecker", 0, 0).AddComponent<permissionChecker>();
        Make("postSNS", 0, 0).AddComponent<postSNS>();
        Make("AdMob", 0, 0).AddComponent<AdMobBanner>();
        GameObject zukan = Make("ZukanManager", 0, 0);
        zukan.AddComponent<ZukanManager>();

        SoundManager sound = Make("SoundManager", 0, 0).AddComponent<SoundManager>();
        // One blank clip per name of the SoundManager.BGM enum, in order of value, so a clip's
        // index equals its enum value as long as the values run 0, 1, 2 and so on; SE_Tbl below is
        // built the same way.
        sound.BGM_Tbl = Array.ConvertAll(Enum.GetNames(typeof(SoundManager.BGM)), n => new AudioClip { name = n });
        sound.SE_Tbl = Array.ConvertAll(Enum.GetNames(typeof(SoundManager.SE)), n => new AudioClip { name = n });

        Purchaser purchaser = Make("IAPManager", 0, 0).AddComponent<Purchaser>();
        purchaser.buyText = "STR_BUY";
        purchaser.restoreFinishText = "STR_RESTORE_FINISH";
        purchaser.purchaseErrorText = "STR_PURCHASE_ERROR";
        purchaser.connectErrorText = "STR_CONNECT_ERROR";

        AdFiveAd fiveAd = Make("FiveAdObj", 0, 0).AddComponent<AdFiveAd>();
        fiveAd.AndroidAppID = "android-app-1";
        fiveAd.AndroidSlotID = "android-slot-1";
        fiveAd.iOSAppID = "ios-app-1";
        fiveAd.iOSSlotID = "ios-slot-1";

        // タイトル。ロゴ、スタートの点滅、シェアとアプリのアイコン
        GameObject title = Make("TitleManager", 0, 0);
        TitleManager titleManager = title.AddComponent<TitleManager>();
        // The two logos are children of TitleManager, so they drop out of Find and the active list
        // together with it; the help page is a prefab object, never woken and never found by name.
        titleManager.titleObj = new GameObject[] { Ui("logo_company", 0, 100, title), Ui("logo_title", 0, 300, title) };
        titleManager.helpObj = Art(Make("HelpModal", 0, 0, null, true), "help_page01");
        // These buttons and the money text have no parent, so they stay active whatever happens to
        // TitleManager.
        titleManager.alphaUi = new GameObject[] { Ui("menu_button", 250, 500, null), Ui("shop_button", -250, 500, null) };
        // Made with Make rather than Ui so that it carries a Text instead of an Image.
        GameObject moneyText = Make("money_text", 0, 500);
        moneyText.AddComponent<Text>();
        titleManager.alphaText = new GameObject[] { moneyText };
        Ui("TapStart", 0, -150, title).AddComponent<TapStart>();
        // Icon names each object after its type, such as icon_LINE; each of these three share
        // icons also holds a second sprite with a different name.
        Icon(title, TitleIcon.ICON_TYPE.LINE, -150, -350).kakaoSprite = new Sprite { name = "icon_kakao" };
        Icon(title, TitleIcon.ICON_TYPE.TWITTER, 0, -350).weiboSprite = new Sprite { name = "icon_weibo" };
        Icon(title, TitleIcon.ICON_TYPE.FACEBOOK, 150, -350).wechatSprite = new Sprite { name = "icon_wechat" };
        TitleIcon appli = Icon(title, TitleIcon.ICON_TYPE.Appli, 0, -480);
        appli.iphoneAddress = "STR_APPLI_IOS";
        appli.androidAddress = "STR_APPLI_ANDROID";
        // The Appli icon gets the ZukanManager object as a direct reference, not by a lookup.
        appli.zukanManagerObj = zukan;

        // お店の9枠と部屋のインテリア
        GameObject soldOut = Art(Make("SoldOut", 0, 0, null, true), "shop_soldout");
        soldOut.AddComponent<SoldOut>();
        // Nine slots to match GameManager's nine-entry shop tables; i becomes both the button's
        // buttonType and the interior's shopType, which ties slot i to furniture i. Slot x runs
        // from -280 for i = 0 to 280 for i = 8, interior x from -250 to 230.
        for (int i = 0; i < 9; i++)
        {
            GameObject slot = Make("shop_slot" + i, -280 + 70 * i, -290);
            GameObject button = Art(Make("shop_item" + i, -280 + 70 * i, -290, slot.transform), "shop_item" + i);
            // A 60 by 50 box centred on the button: the engine's hit test accepts points up to 30
            // to either side and 25 up or down, and since slots sit 70 apart the boxes never
            // overlap.
            button.AddComponent<BoxCollider2D>().size = new Vector2(60, 50);
            ShopSetIcon shopSetIcon = button.AddComponent<ShopSetIcon>();
            shopSetIcon.buttonType = i;
            // The dim overlay and the lock mark are children of the button, placed in world
            // coordinates by Make; the overlay sits on the button itself and starts hidden, the
            // lock mark 20 lower.
            shopSetIcon.colorDownObj = Art(Make("shop_dim" + i, -280 + 70 * i, -290, button.transform), "shop_dim");
            shopSetIcon.colorDownObj.GetComponent<SpriteRenderer>().enabled = false;
            shopSetIcon.conditionObj = Art(Make("shop_condition" + i, -280 + 70 * i, -310, button.transform), "shop_lock");
            // All nine slots share the single SoldOut prefab object.
            shopSetIcon.soldOutObj = soldOut;

            GameObject interior = Art(Make("interior" + i, -250 + 60 * i, 420), "interior" + i);
            interior.tag = "InteriorSet";
            interior.AddComponent<InteriorSet>().shopType = i;
        }

        // ゴミ。SetColliderGrpの下に出る
        GameObject trash = Art(Make("Trash", 0, 0, null, true), "gomi");
        trash.AddComponent<BoxCollider2D>().size = new Vector2(80, 80);
        trash.AddComponent<SetCollider>();
        trash.AddComponent<SetCharaScale>();
        trash.AddComponent<Trash>();
        GameObject colliderGroup = Make("SetColliderGrp", 0, 0);
        GomiCreateManager gomi = Make("GomiCreateManager", 0, 0, colliderGroup.transform).AddComponent<GomiCreateManager>();
        gomi.trashObj = trash;
        gomi.gomiSprite = Sprites("gomi", 4);

        // 行動バー
        GameObject exec = Make("ExecManager", 0, 0);
        RandomEntry randomEntry = exec.AddComponent<RandomEntry>();
        // Ids 0, 1 and 2 are the three actions whose lengths ExecManager keeps in actionTime, 10,
        // 6 and 4 seconds.
        randomEntry.Add(0, 5);
        randomEntry.Add(1, 3);
        randomEntry.Add(2, 2);
        exec.AddComponent<ExecManager>();
        GameObject slider = Make("ActionSlider", 0, 470);
        slider.AddComponent<Slider>();
        slider.AddComponent<SliderBar>();
        GameObject fill = Make("Fill", 0, 470, slider.transform);
        fill.AddComponent<Image>();
        // graph0 to graph2, one fill sprite per action id.
        fill.AddComponent<SetGraphColor>().graphSprite = Sprites("graph", 3);

        Art(Make("Star", 280, 470), "cmn_star01").AddComponent<Star>();
        // trophy0 to trophy3, one per TROPHY_STATE value from NONE to GOLD, since VipTrophyButton
        // indexes this array by that value.
        Art(Make("coin_yell_kannsyajou01", -280, 470), "trophy").AddComponent<VipTrophyButton>().trophySprite = Sprites("trophy", 4);
        Make("restore_button", 200, -500).AddComponent<restoreButtonOff>();
        Make("restoreCover", 0, 0).AddComponent<restoreCover>();
        Make("SetUIPosition", 0, 0).AddComponent<SetUIPosition>();
    }

    /// <summary>
    /// Parents first, then sets the world position, so x and y stay world coordinates under a
    /// parent; for example shop_item3 at (-70, -290) under shop_slot3 at the same spot ends with a
    /// local position of zero. A prefab object is never added to the scene list.
    /// </summary>
    static GameObject Make(string name, float x, float y, Transform parent = null, bool prefab = false)
    {
        GameObject obj = new GameObject(name, prefab);
        obj.transform.SetParent(parent);
        obj.transform.position = new Vector3(x, y, 0);
        return obj;
    }

    static GameObject Art(GameObject obj, string spriteName)
    {
        obj.AddComponent<SpriteRenderer>().sprite = new Sprite { name = spriteName };
        return obj;
    }

    static GameObject Ui(string name, float x, float y, GameObject parent)
    {
        GameObject obj = Make(name, x, y, parent == null ? null : parent.transform);
        // The Image's sprite takes the object's own name, so Ui("logo_title", ...) shows a blank
        // sprite called logo_title.
        obj.AddComponent<Image>().sprite = new Sprite { name = name };
        return obj;
    }

    static TitleIcon Icon(GameObject title, TitleIcon.ICON_TYPE type, float x, float y)
    {
        TitleIcon icon = Ui("icon_" + type, x, y, title).AddComponent<TitleIcon>();
        icon.iconType = type;
        return icon;
    }

    static Sprite[] Sprites(string name, int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            // Names run from name0 up to the count minus one, so Sprites("gomi", 4) yields gomi0
            // to gomi3, and GomiCreateManager's random index then covers 0 to 3.
            sprites[i] = new Sprite { name = name + i };
        }
        return sprites;
    }
}
