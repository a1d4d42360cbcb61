/*
 * Drives the shop, trash, action bar, sound and small visual behaviours through taps, simulated
 * time and printed output. Each test seeds PlayerPrefs before Start so the scene reads them when
 * it is built. It then advances time with Engine.Run or Engine.Step and asserts on component
 * fields, GameManager and ExecManager state, or counted output lines.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    [Fact]
    public void ABuyPaysSellsOutMarksTheSlotFurnishesTheRoomAndPlaysBuy()
    {
        // Four coins buy slot 0 but not slot 1, whose dim sprite stays on; 4 minus the remaining 1
        // traces slot 0's price as 3.
        PlayerPrefs.SetInt("Money", 4);
        Start();
        GameManager gameManager = Get<GameManager>("GameManager");
        Assert.False(Get<SpriteRenderer>("shop_dim0").enabled);
        Assert.True(Get<SpriteRenderer>("shop_dim1").enabled);

        Tap("shop_item0");
        Assert.Equal(1, gameManager.GetNowMoney());
        Assert.Equal(GameManager.SHOP_STATE.SOLD_OUT, gameManager.GetShopState(0));
        Assert.Contains("[speaker] sound BUY", Out);
        Assert.True(Get<SpriteRenderer>("interior0").enabled);
        Assert.False(Get<SpriteRenderer>("interior1").enabled);
        GameObject mark = GameObject.Find("SoldOut(Clone)");
        Assert.Equal(GameObject.Find("shop_slot0").transform, mark.transform.parent);
        // One step after the sold-out mark appears it is scaled above 1; by 0.3 seconds it has
        // settled at exactly 1.
        Engine.Step();
        Assert.True(mark.transform.localScale.x > 1.0f);
    }

    [Fact]
    public void TooPoorOrNotOpenCancelsAndALockedSlotOpensOnceEnoughAreSoldOut()
    {
        PlayerPrefs.SetInt("Money", 4);
        Start();
        GameManager gameManager = Get<GameManager>("GameManager");
        // Slot 3 is not yet open and cancels, slot 0 is bought (4 to 1), and slot 1 then cancels
        // for lack of money, giving two cancel sounds.
        Tap("shop_item3");
        Tap("shop_item0");
        Tap("shop_item1");
        Assert.Equal(2, Count("[speaker] sound BUTTON_CANSEL"));
        Assert.Equal(1, gameManager.GetNowMoney());

        // After slot 0 sells out, one step opens slot 3 and removes its condition label, but it
        // stays dimmed while slot 4 is still locked; with 30 more coins the dim clears on the next
        // step.
        Engine.Step();
        Assert.Equal(GameManager.SHOP_STATE.OPEN, gameManager.GetShopState(3));
        Assert.Null(GameObject.Find("shop_condition3"));
        Assert.True(Get<SpriteRenderer>("shop_dim3").enabled);
        Assert.Equal(GameManager.SHOP_STATE.LOCK, gameManager.GetShopState(4));

        gameManager.AddMoney(30);
        Engine.Step();
        Assert.False(Get<SpriteRenderer>("shop_dim3").enabled);
    }
}

public class TrashTests : GameTest
{
    [Fact]
    public void TrashAppearsAndATapWhilePlayingPaysOnceThenItFliesOff()
    {
        Start();
        GameManager gameManager = Get<GameManager>("GameManager");
        // 1.2 seconds is enough for a trash object with a "gomi" sprite to spawn.
        Engine.Run(1.2f);
        GameObject trash = GameObject.Find("Trash(Clone)");
        Assert.StartsWith("gomi", trash.GetComponent<SpriteRenderer>().sprite.name);

        // A tap alone pays nothing; holding the mouse through the next 0.1 seconds pays once and
        // plays one clean sound.
        Tap("Trash(Clone)");
        Assert.Equal(GameManager.GAME_STATE.PLAY, gameManager.GetGameState());
        Assert.Equal(0, gameManager.GetNowMoney());

        Input.mouseHeld = true;
        Engine.Run(0.1f);
        Input.mouseHeld = false;
        Assert.Equal(1, gameManager.GetNowMoney());
        Assert.Equal(1, Count("[speaker] sound CLEEN"));
        Engine.Run(1.5f);
        // Unity's object bool conversion reports false once the trash has been destroyed, 1.5
        // seconds after it was cleaned.
        Assert.False(trash);
    }
}

public class ActionBarTests : GameTest
{
    [Fact]
    public void TheSliderShowsTheRunningActionAndRestsEmptyWhenFinished()
    {
        Start();
        ExecManager exec = Get<ExecManager>("ExecManager");
        Slider slider = Get<Slider>("ActionSlider");
        // At 5.5 seconds an action is running: the slider maximum is its total time, its value is
        // the time left to 3 decimals, and the fill sprite is "graph" plus the action id.
        Engine.Run(5.5f);
        Assert.False(exec.IsFinish());
        Assert.Equal(exec.GetTime(), slider.maxValue);
        Assert.Equal(exec.GetTime() - exec.GetElapseSec(), slider.value, 3);
        Assert.Equal("graph" + exec.GetID(), Get<Image>("Fill").sprite.name);

        while (!exec.IsFinish())
        {
            Engine.Step();
        }
        // After the action finishes, the slider rests at a maximum of 10 and a value of 0.
        Assert.Equal(10.0f, slider.maxValue);
        Assert.Equal(0.0f, slider.value);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AnOwnedVipHalvesTheSpanBetweenActions(bool vip)
    {
        if (vip)
        {
            StoreListing.MarkPaid(Bundle + "vip");
        }
        Start();
        // At 2.6 seconds an action has started only when the VIP product is owned.
        Engine.Run(2.6f);
        Assert.Equal(vip, !Get<ExecManager>("ExecManager").IsFinish());
    }

    [Fact]
    public void RandomEntryPicksByWeightAndGivesMinusOneWhenEmpty()
    {
        Start();
        RandomEntry entry = Get<RandomEntry>("ExecManager");
        // After Init the list is empty and Get returns -1; with weights 0, 3 and 0, only 7 carries
        // weight, so all 20 draws return 7.
        entry.Init();
        Assert.Equal(-1, entry.Get());
        entry.Add(5, 0);
        entry.Add(7, 3);
        entry.Add(9, 0);
        for (int i = 0; i < 20; i++)
        {
            Assert.Equal(7, entry.Get());
        }
    }
}

public class SoundTests : GameTest
{
    [Fact]
    public void TheEffectSourcesAreReusedAfterEight()
    {
        Start();
        SoundManager sound = Get<SoundManager>("SoundManager");
        // Seventeen plays exceed twice eight sources, yet every play must still print once as
        // sources are reused.
        for (int i = 0; i < 17; i++)
        {
            sound.PlaySE(SoundManager.SE.MONEY);
        }
        Assert.Equal(17, Count("[speaker] sound MONEY"));
    }

    [Fact]
    public void MusicChosenWhileOffPlaysWhenTurnedOnAndRandomAlternates()
    {
        Start();
        SoundManager sound = Get<SoundManager>("SoundManager");
        sound.OffBGM();
        // A track chosen while music is off is not printed until music is turned on again.
        sound.PlayBGM(SoundManager.BGM.FEVER);
        Assert.DoesNotContain("music FEVER", Out);
        sound.OnBGM();
        Assert.Contains("music FEVER", Out);

        // Clearing the buffer leaves only the RANDOM calls, which must alternate VIP, MAIN, VIP.
        output.GetStringBuilder().Clear();
        sound.PlayBGM(SoundManager.BGM.RANDOM);
        sound.PlayBGM(SoundManager.BGM.RANDOM);
        sound.PlayBGM(SoundManager.BGM.RANDOM);
        Assert.Matches("music VIP.*\n.*music MAIN.*\n.*music VIP", Out);
    }
}

public class SmallBehaviourTests : GameTest
{
    [Fact]
    public void MarksSettleTapStartBlinksAndHelpersLeaveTheScene()
    {
        PlayerPrefs.SetInt("Money", 3);
        Start();
        // The background camera and the restore button are removed from the scene by the time
        // Start returns.
        Assert.Null(GameObject.Find("bgCamera"));
        Assert.Null(GameObject.Find("restore_button"));

        Tap("shop_item0");
        Engine.Run(0.3f);
        Assert.Equal(1.0f, GameObject.Find("SoldOut(Clone)").transform.localScale.x);
        Assert.Equal(1.0f, GameObject.Find("Star").transform.localScale.x);

        Image tapStart = Get<Image>("TapStart");
        // TapStart blinks: opaque at 2.5 seconds, transparent 0.5 seconds later, and opaque again
        // after 0.25 more.
        Engine.Run(2.5f);
        Assert.Equal(1.0f, tapStart.color.a);
        Engine.Run(0.5f);
        Assert.Equal(0.0f, tapStart.color.a);
        Engine.Run(0.25f);
        Assert.Equal(1.0f, tapStart.color.a);
    }
}
