/*
 * Checks the title flow, sharing, the app icon and localization. Each test seeds prefs, language
 * files, build scenes or granted permissions before Start, then clicks screen points or named
 * objects. Assertions read the printed music, dialog, device and browser lines and look for which
 * scene objects remain.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TitleTests : GameTest
{
    [Fact]
    public void TheLogosFadeTheMusicStartsAndATapStartsTheGame()
    {
        Start();
        GameManager gameManager = Get<GameManager>("GameManager");
        // By 1.2 seconds the logos are gone, the main music loops and the title waits in the START
        // state.
        Engine.Run(1.2f);
        Assert.Null(GameObject.Find("logo_title"));
        Assert.Contains("[speaker] music MAIN (loop)", Out);
        Assert.Equal(GameManager.GAME_STATE.START, gameManager.GetGameState());

        // A click at height 800 starts play. On a first run it plays the OK sound, opens the help
        // modal, hides the menu button, removes TitleManager and raises ReviewCount to 1.
        Program.Click(320, 800);
        Assert.Contains("[speaker] sound BUTTON_OK", Out);
        Assert.NotNull(GameObject.Find("HelpModal(Clone)"));
        Assert.False(Get<Image>("menu_button").enabled);
        Assert.Null(GameObject.Find("TitleManager"));
        Assert.Equal(GameManager.GAME_STATE.PLAY, gameManager.GetGameState());
        Assert.Equal(1, PlayerPrefs.GetInt("ReviewCount"));
    }

    [Fact]
    public void ATapLowDoesNotStartAndAfterTheHelpNoModalShows()
    {
        // With Help already 1, a click at height 200 is ignored, and the start click shows no
        // modal and leaves the menu button enabled.
        PlayerPrefs.SetInt("Help", 1);
        Start();
        Engine.Run(1.2f);
        Program.Click(320, 200);
        Assert.NotNull(GameObject.Find("TitleManager"));

        Program.Click(320, 800);
        Assert.Null(GameObject.Find("TitleManager"));
        Assert.Null(GameObject.Find("HelpModal(Clone)"));
        Assert.True(Get<Image>("menu_button").enabled);
    }

    [Fact]
    public void WhileAHouseAdSceneIsLoadedTapsAreIgnored()
    {
        // With HouseAd listed among the build scenes, the start click is ignored and TitleManager
        // remains.
        SceneManager.scenesInBuild.Add("HouseAd");
        Start();
        Engine.Run(1.2f);
        Program.Click(320, 800);
        Assert.NotNull(GameObject.Find("TitleManager"));
    }

    [Theory]
    [InlineData(1, 1, "VIP")]
    [InlineData(1, 0, "MAIN")]
    [InlineData(0, 1, "MAIN")]
    public void AVipHearsTheVipMusicWhenTheOptionAndTheFlagAreOn(int option, int vipBgm, string music)
    {
        // The VIP track plays only when both OptionVipBgm and VipBGM are 1; either at 0 gives
        // MAIN.
        PlayerPrefs.SetInt("VIP", 1);
        PlayerPrefs.SetInt("VipBGM", vipBgm);
        PlayerPrefs.SetInt("OptionVipBgm", option);
        Start();
        Engine.Run(1.2f);
        Assert.Contains("[speaker] music " + music, Out);
    }
}

public class ShareTests : GameTest
{
    const string Storage = "android.permission.WRITE_EXTERNAL_STORAGE";

    [Fact]
    public void WithThePermissionTheScreenIsSentToTheServicesApp()
    {
        // With storage granted, sharing writes screenshot.png into the save folder and sends it in
        // a SEND intent aimed at the service's package.
        AndroidJavaClass.granted.Add(Storage);
        Start();
        Tap("icon_LINE");
        Engine.Run(0.2f);
        Assert.True(System.IO.File.Exists(data + "/screenshot.png"));
        Assert.Contains("[device] startActivity android.content.Intent(android.intent.action.SEND) setType(image/png) " +
            "putExtra(android.intent.extra.STREAM, android.net.Uri.parse(file://" + data + "/screenshot.png)) setPackage(jp.naver.line.android)", Out);
    }

    [Fact]
    public void WithoutThePermissionTheLocalizedErrorShowsAndNothingIsPosted()
    {
        // Without the permission, only the localized dialog appears: no screen capture and no
        // intent line are printed.
        Start();
        Tap("icon_TWITTER");
        Engine.Run(0.2f);
        Assert.Contains("[dialog] ストレージへのアクセスを許可してください。 [OK]", Out);
        Assert.DoesNotContain("[screen]", Out);
        Assert.DoesNotContain("startActivity", Out);
    }

    [Theory]
    [InlineData("CHN", "icon_FACEBOOK", "icon_wechat", "com.tencent.mm")]
    [InlineData("CHN", "icon_TWITTER", "icon_weibo", "com.sina.weibo")]
    [InlineData("KOR", "icon_LINE", "icon_kakao", "com.kakao.talk")]
    public void TheIconsTurnIntoTheRegionsServices(string language, string icon, string sprite, string package)
    {
        // The language file is written before Start. For CHN the LINE icon is removed and the
        // other icons change sprite and package, and for KOR the LINE icon takes the kakao sprite
        // and package.
        Language(language);
        AndroidJavaClass.granted.Add(Storage);
        Start();
        Assert.Equal(language == "CHN", GameObject.Find("icon_LINE") == null);
        Assert.Equal(sprite, Get<Image>(icon).sprite.name);
        Tap(icon);
        Engine.Run(0.2f);
        Assert.Contains("setPackage(" + package + ")", Out);
    }
}

public class AppIconTests : GameTest
{
    [Theory]
    [InlineData(1, 1, true)]
    [InlineData(1, 0, false)]
    [InlineData(0, 1, false)]
    public void TheAppIconOpensTheStoreOnlyWhenEntries81And82AreOwned(int entry81, int entry82, bool shown)
    {
        // The icon is opaque and opens the store only when both entries are 1; otherwise its alpha
        // is 0 and a tap opens nothing.
        PlayerPrefs.SetInt("Zukan81", entry81);
        PlayerPrefs.SetInt("Zukan82", entry82);
        Start();
        Assert.Equal(shown ? 1.0f : 0.0f, Get<Image>("icon_Appli").color.a);
        Tap("icon_Appli");
        Assert.Equal(shown, Out.Contains("[browser] opens https://play.google.com/store/apps/details?id=com.example.otherapp&hl=ja"));
    }
}

public class LocalizationTests : GameTest
{
    [Fact]
    public void TheTableIsReadInTheCurrentLanguage()
    {
        // The appended rows test the CSV reader. A quoted field keeps its comma, a field broken
        // across lines comes back joined by \r\n, and an empty field gives "(null)" followed by
        // digits.
        Language("TWN", "QUOTED,\"「引用」, です\",,q,,q,,q,\nLINES,上\n下,,m,,m,,m,\nEMPTY,,,e,,e,,e,\n");
        Start();
        localizeManager localize = Get<localizeManager>("localizeManager");
        Assert.Equal(localizeManager.LANGUAGE.TWN, localizeManager.currentLanguage);
        Assert.Equal("購買", localize.GetString("STR_BUY"));

        // With the language switched to JPN after loading, the appended rows are read from their
        // JPN column, and an unknown key throws KeyNotFoundException.
        localizeManager.currentLanguage = localizeManager.LANGUAGE.JPN;
        Assert.Equal("「引用」, です", localize.GetString("QUOTED"));
        Assert.Equal("上\r\n下", localize.GetString("LINES"));
        Assert.Matches(@"^\(null\)\d+$", localize.GetString("EMPTY"));
        Assert.Throws<KeyNotFoundException>(() => localize.GetString("STR_NONE"));
    }
}
