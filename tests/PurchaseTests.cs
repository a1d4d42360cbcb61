/*
 * Exercises Purchaser through BuyNonConsumable, with StoreListing.MarkPaid marking products as
 * paid before a purchase or before Start. Each Buy is followed by one step so the store's answer
 * is handled before any assertion. Results are read from GameManager's static flags, the saved
 * prefs, and the dialog, music, ad and analytics lines printed to output. Indices 0, 1 and 3
 * select the vip, noad and silver products in these tests.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class PurchaseTests : GameTest
{
    static void Buy(int id)
    {
        Get<Purchaser>("IAPManager").BuyNonConsumable(id);
        Engine.Step();
    }

    [Fact]
    public void UnpaidTheErrorShowsAndALaterTapMayBuyAgain()
    {
        Start();
        Buy(0);
        // Two unpaid attempts show the error dialog twice, so a failure does not block a retry.
        Buy(0);
        Assert.Equal(2, Count("[dialog] 購入できませんでした。 [OK]"));
        Assert.False(GameManager.isVIP);

        // シーンを読み直しても、ストアは最初のインスタンスに答える
        Object.Destroy(GameObject.Find("IAPManager"));
        Engine.Step();
        GameObject reloaded = new GameObject("IAPManager");
        // The object stays inactive until its four text keys are set, so the component does not
        // start before they are assigned.
        reloaded.SetActive(false);
        Purchaser purchaser = reloaded.AddComponent<Purchaser>();
        purchaser.buyText = "STR_BUY";
        purchaser.restoreFinishText = "STR_RESTORE_FINISH";
        purchaser.purchaseErrorText = "STR_PURCHASE_ERROR";
        purchaser.connectErrorText = "STR_CONNECT_ERROR";
        reloaded.SetActive(true);
        Buy(0);
        Buy(0);
        Assert.Equal(4, Count("[dialog] 購入できませんでした。 [OK]"));
    }

    [Fact]
    public void OfflineTheConnectErrorClosesTheShopWindowAndGivesInputBack()
    {
        Start();
        Engine.Run(1.2f);
        // The trash collider is disabled and an object named like the VIP window is created, so
        // the test can see the connect error destroy that window and re-enable the collider.
        BoxCollider2D trash = Get<BoxCollider2D>("Trash(Clone)");
        trash.enabled = false;
        new GameObject("VipShopWindow(Clone)");
        Application.internetReachability = NetworkReachability.NotReachable;
        Buy(2);
        Assert.Contains("[dialog] 通信エラーです。通信環境を確認してください。 [OK]", Out);
        Assert.Null(GameObject.Find("VipShopWindow(Clone)"));
        Assert.True(trash.enabled);
    }

    [Fact]
    public void APaidVipUnlocksTheVipMusicAndRateAndIsSaved()
    {
        Start();
        StoreListing.MarkPaid(Bundle + "vip");
        Buy(0);
        Assert.True(GameManager.isVIP);
        Assert.Contains("[speaker] music VIP (loop)", Out);
        Assert.Contains("[AppsFlyer] " + Bundle + "vip {af_revenue=2.99, af_currency=USD, af_content_type=" + Bundle + "vip}", Out);
        // The VIP flag is written to PlayerPrefs.txt in the save folder, and at 2.6 seconds an
        // action is already running at the VIP rate.
        Assert.Contains("VIP=1", System.IO.File.ReadAllText(data + "/PlayerPrefs.txt"));
        Engine.Run(2.6f);
        Assert.False(Get<ExecManager>("ExecManager").IsFinish());
    }

    [Fact]
    public void NoAdHidesTheBanner()
    {
        Start();
        StoreListing.MarkPaid(Bundle + "noad");
        Buy(1);
        Assert.True(GameManager.isAdDelete);
        Assert.Contains("[ad] banner hidden", Out);
    }

    [Fact]
    public void OwnedProductsUnlockAtStartAndInARestoreSilverKeepsGoldButAFreshPurchaseSetsIt()
    {
        // With gold and silver both owned at start, the start-up unlock leaves gold and prints no
        // analytics line. A fresh silver purchase then sets silver and the trophy2 sprite.
        StoreListing.MarkPaid(Bundle + "donation.gold");
        StoreListing.MarkPaid(Bundle + "donation.silver");
        Start();
        Assert.Equal(GameManager.TROPHY_STATE.GOLD, GameManager.trophyState);
        Assert.DoesNotContain("[AppsFlyer]", Out);

        Buy(3);
        Assert.Equal(GameManager.TROPHY_STATE.SILVER, GameManager.trophyState);
        Assert.Equal("trophy2", Get<SpriteRenderer>("coin_yell_kannsyajou01").sprite.name);
        Assert.Contains("[AppsFlyer] " + Bundle + "donation.silver", Out);
    }

    [Fact]
    public void AnInvalidReceiptUnlocksNothing()
    {
        // The receipt is made under a different bundle identifier, which is restored before Start,
        // so the owned VIP does not match and nothing unlocks.
        string bundle = Application.bundleIdentifier;
        Application.bundleIdentifier = "com.example.other";
        StoreListing.MarkPaid(Bundle + "vip");
        Application.bundleIdentifier = bundle;
        Start();
        Assert.False(GameManager.isVIP);
        Assert.DoesNotContain("music VIP", Out);
    }

    [Fact]
    public void OnTheApplePlatformARestoreReplaysTheProductsAndReports()
    {
        // On the iPhone platform, after Start and one more step, bronze passes ProcessPurchase
        // twice, the completion dialog shows and the trophy becomes copper.
        Application.platform = RuntimePlatform.IPhonePlayer;
        StoreListing.MarkPaid(Bundle + "donation.bronze");
        Start();
        Engine.Step();
        Assert.Equal(2, Count("ProcessPurchase: PASS. Product: '" + Bundle + "donation.bronze'"));
        Assert.Contains("[dialog] 完了しました。 [OK]", Out);
        Assert.Equal(GameManager.TROPHY_STATE.COPPER, GameManager.trophyState);
    }

    [Fact]
    public void ThePriceTextIsTheStoresPriceAndTheBuyTextAndBlankBeforeTheStoreAnswersOrOffline()
    {
        // The scene is built without a step, so the store has not answered and the price text is
        // one space. After a step it is the price followed by the buy text, and going offline
        // blanks it again.
        GameScene.Build();
        Purchaser purchaser = Get<Purchaser>("IAPManager");
        Assert.Equal(" ", purchaser.GetMoneyNum(0));
        Engine.Step();
        Assert.Equal("$2.99 購入", purchaser.GetMoneyNum(0));
        Application.internetReachability = NetworkReachability.NotReachable;
        Assert.Equal(" ", purchaser.GetMoneyNum(0));
    }
}

public class AdTests : GameTest
{
    [Fact]
    public void AnAdLoadsAtStartShowsWhenReadyAndAFreshSlotLoadsAfterEachRequest()
    {
        // The first load happens at start. After one interstitial shows, a second call prints
        // nothing until another step loads a fresh slot.
        Start();
        Engine.Step();
        Assert.Contains("FiveAd load: android-slot-1", Out);
        AdFiveAd ad = Get<AdFiveAd>("FiveAdObj");
        ad.ShowInterstitial();
        ad.ShowInterstitial();
        Assert.Equal(1, Count("[ad] interstitial android-app-1/android-slot-1 (test ad)"));
        Engine.Step();
        ad.ShowInterstitial();
        Assert.Equal(2, Count("[ad] interstitial"));
    }

    [Fact]
    public void OnAnIPhoneTheAdAndTheAppIconUseTheIOSIds()
    {
        Application.platform = RuntimePlatform.IPhonePlayer;
        // Owning entries 81 and 82 makes the app icon active, so its tap can be checked against
        // the iOS store link.
        PlayerPrefs.SetInt("Zukan81", 1);
        PlayerPrefs.SetInt("Zukan82", 1);
        Start();
        Engine.Step();
        Get<AdFiveAd>("FiveAdObj").ShowInterstitial();
        Assert.Contains("[ad] interstitial ios-app-1/ios-slot-1", Out);
        Tap("icon_Appli");
        Assert.Contains("[browser] opens https://apps.apple.com/jp/app/", Out);
    }
}
