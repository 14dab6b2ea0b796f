/*
 * Drives the game's service hooks from a returning player on the world map: ads, store purchases,
 * the free-coin timer, cloud save and load, sharing, and achievement and analytics reporting.
 * OnMap boots the game scene with ShellTest.Returning plus any extra PlayerPrefs and waits for the
 * map. Push opens a popup by index and lets it settle. SpecialPieces counts board cells that hold
 * a special item. Each test then reads results from shared singletons, PlayerPrefs, the fake ad
 * and store counters, and the text printed by the host's show, social and events commands.
 */
using System;
using System.Linq;
using Billing;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class ServicesTests
{
    /// <summary>
    /// The extra prefs run after Returning, so they can override its values. They also run before
    /// the scene loads, because ShellTest.Start calls the callback before LoadScene. StepUntil
    /// fails the test if the map is not reached within 3 seconds of simulated frames.
    /// </summary>
    static void OnMap(Action prefs = null)
    {
        ShellTest.Start(() => { ShellTest.Returning(); if (prefs != null) prefs(); });
        ShellTest.StepUntil(() => ShellTest.State == GAMESTATE.WorldMap, 3f);
    }

    /// <summary>
    /// The index is set before Popup_Push is called so that the push opens that popup. The 0.3 s
    /// step gives the popup time to open before a click targets it.
    /// </summary>
    static void Push(int index)
    {
        Popup_Manager.INSTANCE.popup_index = index;
        Popup_Manager.INSTANCE.Popup_Push();
        EngineHost.StepSeconds(0.3f);
    }

    static int SpecialPieces()
    {
        // Cells without an item are skipped, so an empty board counts 0.
        return MatchManager.Instance.m_ListBoard.Count(b => b.m_Item != null && b.m_Item.IsSpecial);
    }

    [Fact]
    public void AdPresentBox_TurnsPiecesIntoSpecialOnesAfterTheAd()
    {
        OnMap();
        Host.Do("stage 1");
        EngineHost.StepSeconds(2f);
        // The count is taken after 2 s so the stage's board is built first. The ad box is then
        // expected to raise this number, not just reach some fixed value.
        int before = SpecialPieces();

        Push(57);
        Host.Do("click Popups/Popup57/object_bg/BoxButton");
        // Four seconds covers the interstitial and the change that follows it; exactly one ad show
        // is expected.
        EngineHost.StepSeconds(4f);

        Assert.Equal(1, InterstitialAd.ShowCount);
        Assert.True(SpecialPieces() > before);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AdFreePurchase_UnpaidChangesNothing_PaidRemovesAds()
    {
        OnMap();
        Assert.True(AdMob_Manager.Instance.IsBannerShown());
        Push(7);
        Host.Do("click Popups/Popup7/BuyButton");
        Push(2);
        string shop = Host.Do("show");
        Assert.Contains("Popup2/BuyButton6/Name: No Ads", shop);
        Assert.Contains("Popup2/BuyButton6/Price: 2.99", shop);
        Host.Do("click Popups/Popup2/BuyButton6");
        // The click sends two free_ads requests to the store. With no paid answer, the flag stays
        // off and the banner stays up.
        Assert.Equal(new[] { "free_ads", "free_ads" }, StoreService.Requests);
        Assert.False(GameManager.Instance.m_GameData.AdsFreeChk);
        Assert.True(AdMob_Manager.Instance.IsBannerShown());

        // AnswerPaidForTest(true) makes the store report buys as paid. BuyProduct is then called
        // directly rather than through the shop button.
        StoreService.AnswerPaidForTest(true);
        InAppPurchaser.Instance.BuyProduct(ProductKind.free_ads);
        Assert.True(GameManager.Instance.m_GameData.AdsFreeChk);
        Assert.False(AdMob_Manager.Instance.IsBannerShown());
        // Ad-free is recorded both in game data and as 1 under the AdsFree PlayerPrefs key.
        Assert.Equal(1, PlayerPrefs.GetInt("AdsFree"));

        // The test expects the paid answer to carry over, so gold_2 is credited and the map label
        // reads 3300.
        InAppPurchaser.Instance.BuyProduct(ProductKind.gold_2);
        Assert.Equal("3300", WorldMapUI.instance.MyGold.text);
    }

    [Fact]
    public void FreeCoinCooldown_CountsDownThenTheButtonIsBack()
    {
        // FreeCoinTime holds a deadline in DateTime ticks, 1.5 s from now. It is written before
        // the scene loads, so TimeManager starts with the cooldown already running.
        OnMap(() => PlayerPrefs.SetString("FreeCoinTime", DateTime.Now.AddSeconds(1.5).Ticks.ToString()));
        Assert.True(TimeManager.Instance.freecoinchk);
        // At 1.1 s the deadline has not passed: the countdown label shows and the button is
        // hidden.
        EngineHost.StepSeconds(1.1f);
        Assert.True(WorldMapUI.instance.freecointime.gameObject.activeSelf);
        Assert.False(WorldMapUI.instance.freecoinbutton.activeSelf);

        // The deadline is a date: the engine's one-second checks run until the clock has passed it.
        ShellTest.StepUntil(() => { System.Threading.Thread.Sleep(20); return !TimeManager.Instance.freecoinchk; }, 300f);
        // Once freecoinchk clears, one more second lets the UI swap the button and the label back.
        EngineHost.StepSeconds(1.1f);
        Assert.True(WorldMapUI.instance.freecoinbutton.activeSelf);
        Assert.False(WorldMapUI.instance.freecointime.gameObject.activeSelf);
        // The reward index moves to 1, and the stored deadline reads 0 through
        // SecurityPlayerPrefs, a different class from the PlayerPrefs that wrote it.
        Assert.Equal(1, GameManager.Instance.m_GameData.FreeRewardnowindex);
        Assert.Equal(0L, SecurityPlayerPrefs.GetLong("FreeCoinTime"));
    }

    [Fact]
    public void ReturningToTheApp_ShowsAFullAdOnlyAfterTheCooldown()
    {
        OnMap(() => PlayerPrefs.SetInt("CurrenPart", 2));
        // Waiting out m_ResumeAdsDelay makes the first resume eligible. The second pause and
        // resume come at once, inside the cooldown, so the count stays 1.
        EngineHost.StepSeconds(GameManager.Instance.m_ResumeAdsDelay);
        Host.Do("pause");
        Host.Do("resume");
        Assert.Equal(1, InterstitialAd.ShowCount);
        Host.Do("pause");
        Host.Do("resume");
        Assert.Equal(1, InterstitialAd.ShowCount);

        // After another full delay plus 1 s, a lone resume with no pause before it shows the
        // second ad.
        EngineHost.StepSeconds(GameManager.Instance.m_ResumeAdsDelay + 1f);
        Host.Do("resume");
        Assert.Equal(2, InterstitialAd.ShowCount);
    }

    [Fact]
    public void AfterResults_AFullAdShowsOncePerCooldown_AndTheSecondOffersAdFree()
    {
        OnMap(() => PlayerPrefs.SetInt("CurrenPart", 2));
        float delay = GameManager.Instance.m_ResultAdsDelay;
        EngineHost.StepSeconds(delay);
        // Round 1 shows the first ad. Round 2 comes 1 s later, inside the cooldown, so the count
        // stays 1. Round 3 follows a full delay, shows the second ad and pushes popup 7.
        for (int round = 1; round <= 3; round++)
        {
            Host.Do("stage 11");
            // StageFail and MoveToWorldMap are called directly to end the stage and return to the
            // map.
            GameManager.Instance.StageFail(11);
            UI_CarPort.Instance.MoveToWorldMap();
            EngineHost.StepSeconds(0.5f);
            Assert.Equal(round == 3 ? 2 : 1, InterstitialAd.ShowCount);
            Assert.Equal(round == 3, Popup_Manager.INSTANCE.popup_stack.Contains(7));
            if (round == 1) EngineHost.StepSeconds(1f);
            if (round == 2) EngineHost.StepSeconds(delay);
        }
    }

    [Fact]
    public void CloudSaveThenLoad_BringsTheSavedGoldBack()
    {
        // MyGold 500 is the amount the cloud copy should later bring back.
        OnMap(() => PlayerPrefs.SetInt("MyGold", 500));
        Push(10);
        Host.Do("click Popups/Popup10/LoginButton");
        // The test checks that login succeeded before it uses the load and save buttons.
        Assert.True(GameManager.Instance.m_GameData.LoginChk);
        Host.Do("click Popups/Popup10/LoadButton");
        EngineHost.StepSeconds(0.5f);
        string none = Host.Do("show");
        Assert.Contains("Could not load your data.", none);
        Assert.Contains("gold 500", none);
        Host.Do("click Popups/Popup10/SaveButton");
        EngineHost.StepSeconds(0.5f);

        // GoldSetting adds 700 to 500, giving 1200, so the later load has a change to undo.
        WorldMapUI.instance.GoldSetting(700);
        Assert.Equal("1200", WorldMapUI.instance.MyGold.text);
        Host.Do("click Popups/Popup10/LoadButton");
        EngineHost.StepSeconds(0.5f);

        // Loading restores 500 in both game data and the label, and popup 33 ends up on top of the
        // stack.
        Assert.Equal(500, GameManager.Instance.m_GameData.MyGold);
        Assert.Equal("500", WorldMapUI.instance.MyGold.text);
        Assert.Equal(33, Popup_Manager.INSTANCE.popup_stack.Peek());
        Assert.Contains("Your data has been loaded.", Host.Do("show"));
    }

    [Fact]
    public void FacebookShare_Adds1000GoldUnlessCancelled()
    {
        OnMap(() => PlayerPrefs.SetInt("MyGold", 20));
        // The cancel applies to the next share only. The first ShareLink leaves gold at 20; the
        // second adds 1000, giving 1020 in both the label and PlayerPrefs.
        Facebook.Unity.FB.CancelNextShareForTest();
        FaceBook_Manager.Instance.ShareLink();
        Assert.Equal("20", WorldMapUI.instance.MyGold.text);

        FaceBook_Manager.Instance.ShareLink();
        Assert.Equal("1020", WorldMapUI.instance.MyGold.text);
        Assert.Equal(1020, PlayerPrefs.GetInt("MyGold"));
    }

    [Fact]
    public void PlayingAndClearingAStage_SendsItsAnalyticsEvents()
    {
        OnMap();
        // GPGS is logged in first, so the social log below can hold achievement progress and
        // scores.
        GPGS_Manager.Instance.LoginGPGS();
        Host.Do("stage 1");
        // Stage 1 is cleared with 3 stars and score 4200. These values reappear in the StarCount
        // and StageScore events and in the leaderboard line.
        GameManager.Instance.StageClear(1, 3, 4200, 5);
        string social = Host.Do("social");
        Assert.Contains("progress " + GPGSIds.achievement_2 + " 100", social);
        Assert.Contains("progress " + GPGSIds.achievement_5 + " 100", social);
        // achievement_3 must not be reported for this clear.
        Assert.DoesNotContain(GPGSIds.achievement_3, social);
        Assert.Contains("score " + GPGSIds.leaderboard_high_score + " 4200", social);
        string events = Host.Do("events");
        Assert.Contains("event Stage_00001/Begin/stage/1", events);
        Assert.Contains("event Stage_00001/Play/PlayCount_1/1", events);
        Assert.Contains("event Stage_00001/Clear/ClearCount_1/100", events);
        Assert.Contains("event Stage_00001/Score/StageScore/4200", events);
        Assert.Contains("event Stage_00001/Star/StarCount/3", events);
    }
}
