// Levels 1 and 3 (loading screen, "GameOver"): one test a job (13, 12, 23, the GameOver parts of 11 and 9),
// then the rules those jobs rest on.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds its own game in a fresh folder, and Over brings it to level 3 with chosen
/// end-of-run values, so most assertions read level 3 just after it loads.
/// </summary>
public class GameOverTests : Game
{
    /// <summary>
    /// A button counts as shut when its collider is disabled, even while its object stays active;
    /// Host.Any is expected to find the button here.
    /// </summary>
    static bool Shut(string button) { return !Host.Any(button).collider.enabled; }
    /// <summary>
    /// Counts live instantiated GoldAudio objects; the tests expect one while the gold counts and
    /// none once it has stopped.
    /// </summary>
    static int Clones() { return Engine.Live().Count(g => g.name == "GoldAudio(Clone)"); }

    // A run's end as the Game level leaves it (level 10, 500 gold, past the guide unless told), then level 3 and its first frame.
    void Over(int coins, float score, float metres, int high, int guide = 7, string drawn = null)
    {
        Start();
        // Level 0 runs for 0.1 s before the prefs and statics below are written, so level 3 is the
        // first level to read them.
        Run("wait 0.1");
        PlayerPrefs.SetInt("IsOKNewbieGuide", guide);
        PlayerPrefs.SetInt("playLv", 10);
        PlayerPrefs.SetInt("high", high);
        PlayerPrefs.SetInt("goldNum", 500);
        // These StateMain statics carry the finished run's coins, score and metres into level 3,
        // which settles them.
        StateMain.CoinNum = coins;
        StateMain.OnGameScore = score;
        StateMain.GameM = metres;
        // null means no drawn bonus; otherwise this is the StateMain.rps entry whose itemName
        // matches, and First throws if no entry does.
        StateMain.myRP = drawn == null ? null : StateMain.rps.First(r => r.itemName == drawn);
        // Errors from the start and from level 0 are dropped, so each test's
        // Assert.Empty(Engine.Errors) covers only level 3 onward.
        Engine.Errors.Clear();
        Run("load 3", "wait 0.1");
    }

    // ---- Jobs ----

    [Fact]
    public void Job13_LoadingScreenCyclesItsLabelFillsTheBarAndLoadsTheGame()
    {
        Start();
        // At 0.25 s the bar sits between 0.2 and 0.5 and the label shows one dot.
        Run("load 1", "wait 0.25");
        var bar = Find<UISlider>("ProgressBar");
        float first = bar.value;
        Assert.InRange(first, 0.2f, 0.5f);
        Assert.Equal("Loading.", Text("Loading_Label"));
        // Each further 0.2 s adds a dot, and after three dots the label wraps back to one.
        Run("wait 0.2");
        Assert.Equal("Loading..", Text("Loading_Label"));
        Assert.True(bar.value > first);
        Run("wait 0.2");
        Assert.Equal("Loading...", Text("Loading_Label"));
        Run("wait 0.2");
        Assert.Equal("Loading.", Text("Loading_Label"));
        // At 0.85 s in total level 1 is still loaded; by 1.15 s it has loaded level 2.
        Assert.Equal(1, Application.loadedLevel);
        Assert.Empty(Engine.Errors);
        Run("wait 0.3");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void Job12_ShareHidesTheButtonsCapturesTheScreenOpensTheMenuAndBringsThemBack()
    {
        // A high of 99999 keeps this result below the record.
        Over(10, 100, 50, 99999);
        // The click writes the capture at once, but the share menu is logged only later, so the
        // first log must not contain the menu title.
        string log = Logged(() => Run("click m_ShareButton"));
        Assert.False(Active("m_ShareButton") || Active("BackButton") || Active("ReStartButton"));
        Assert.True(File.Exists(Path.Combine(Dir, "Share.jpg")));
        Assert.DoesNotContain("分享结果", log);
        log = Logged(() => Run("wait 0.5"));
        Assert.Contains("分享结果", log);
        Assert.Contains("\"title\"", log);
        // The logged path is the persistent folder joined with "/Share.jpg", which is the file the
        // click wrote.
        Assert.Contains(Dir + "/Share.jpg", log);
        Assert.True(Active("m_ShareButton") && Active("BackButton") && Active("ReStartButton"));
        Assert.False(Shut("m_ShareButton"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Job23_SettlementPaysTheGoldKeepsTheNewHighScoreCountsUpAndGoesToMain()
    {
        // 101 coins and a score of 1001 at level 10 give 101 x 1.1 = 111.1 and 1001 x 1.1 =
        // 1101.1, truncated to 111 and 1101; a high of 0 makes 1101 a new record.
        Over(101, 1001, 250.5f, 0);
        // Gold and high are already saved on load, before the record panel has finished counting
        // up.
        Assert.Equal(500 + 111, Pref("goldNum"));
        Assert.Equal(1101, Pref("high"));
        Assert.True(Active("RecordBreakingPanel"));
        Assert.False(Active("GameBalancePanel"));
        Assert.Equal("10", Text("JBJCS_Label2"));
        Assert.Equal("10", Text("DFJCS_Label2"));
        // The record label is still counting until the Marsk mask is clicked, which jumps to the
        // final values; 250.5 metres show as 250.
        Assert.NotEqual("1101", Text("RecordScore_Label"));
        Run("click Marsk");
        Assert.False(Active("MarskPanel"));
        Assert.Equal("1101", Text("RecordScore_Label"));
        Assert.Equal("111", Text("RecordGold_Label"));
        Assert.Equal("250", Text("RecordDistance_Label"));
        Assert.Empty(Engine.Errors);
        Run("click ScroeBackButton", "wait 0.1");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Null(Host.Any("GameLogo"));
    }

    [Fact]
    public void Job11_GameOverShopUnpaidGrantsNothing_APaidAnswerGrantsBingXinOnce()
    {
        Over(0, 0, 0, 0);
        int gold = Pref("goldNum");
        // A click alone, with no billing answer, must change no pref and must leave the button
        // open.
        Run("click BuyBingXinButton", "wait 0.4");
        Assert.Equal(gold, Pref("goldNum"));
        Assert.Equal("", PlayerPrefs.GetString("BuyIsSuccess"));
        Assert.False(Shut("BuyBingXinButton"));
        Assert.Equal(0, Pref("BuyIce"));

        // The billing answer "009|1" sent to PurchaseProxy pays the ice pack: 5000 gold, one
        // BuyIce and its button shut.
        Run("send PurchaseProxy OnBillingResult 009|1", "wait 0.4");
        Assert.Equal(gold + 5000, Pref("goldNum"));
        Assert.Equal(1, Pref("BuyIce"));
        Assert.Equal(1, Pref("ShopBinXinX1"));
        Assert.True(Shut("BuyBingXinButton"));
        Assert.False(Shut("BuyJuWuBaButton") || Shut("BuyDaLiBaoButton"));
        // Another 0.4 s must not pay the pack a second time.
        Run("wait 0.4");
        Assert.Equal(gold + 5000, Pref("goldNum"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Job09_GuideStepInGameOverShowsTheMaskAndItsBackButtonLeavesForMain()
    {
        Over(10, 100, 50, 0, 4);
        Assert.True(Active("GuideMask"));
        Assert.True(Active("Finger"));
        Assert.Empty(Engine.Errors);
        Run("click GuideBackMainButton");
        // The guide's back button sets the step to 18 and loads level 0.
        Assert.Equal(18, Pref("IsOKNewbieGuide"));
        Assert.Equal(0, Application.loadedLevel);
        Run("wait 0.1");
        Assert.Null(Host.Any("GameLogo"));
    }

    // ---- Rules ----

    // Gold and score: x (1 + level x 1% + the drawn bonus). A drawn gold bonus counts.
    [Theory]
    [InlineData(null, 111, 1101)]
    [InlineData("金币加成+30%", 141, 1101)]
    [InlineData("得分加成+60%", 111, 1701)]
    public void Settlement_AddsTheLevelAndTheDrawnBonus(string drawn, int gold, int score)
    {
        // Row two gives 101 x (1 + 0.10 + 0.30) = 141.4, so 141 gold; row three gives 1001 x (1 +
        // 0.10 + 0.60) = 1701.7, so 1701 score, while its gold stays 111.
        Over(101, 1001, 250, 0, 7, drawn);
        Run("click Marsk");
        Assert.Equal(gold.ToString(), Text("RecordGold_Label"));
        Assert.Equal(score.ToString(), Text("RecordScore_Label"));
        Assert.Equal(500 + gold, Pref("goldNum"));
        Assert.Equal(score, Pref("high"));
    }

    // The gold tick sounds while the gold counts, not on after it stops at a multiple of 7 (56).
    [Fact]
    public void Settlement_BelowTheHighScoreShowsTheResultPanelCountsUpAndKeepsTheHigh()
    {
        // 51 x 1.1 = 56.1 gives 56 gold and 501 x 1.1 = 551.1 gives 551 score; both stay below the
        // high of 5000, which is kept.
        Over(51, 501, 40, 5000);
        Assert.True(Active("GameBalancePanel"));
        Assert.False(Active("RecordBreakingPanel"));
        Assert.Equal("5000", Text("High_Label"));
        Assert.Equal("10", Text("JBJCS_Label1"));
        Assert.True(Active("Marsk"));
        Assert.Equal(0, Clones());
        // Within 2 s the count-up ends and the Marsk mask hides by itself.
        Run("wait 2");
        Assert.False(Active("Marsk"));
        Assert.Equal("551", Text("Score_Label"));
        Assert.Equal("56", Text("Gold_Label"));
        Assert.Equal("40", Text("Distance_Label"));
        Assert.Equal(5000, Pref("high"));
        Assert.Equal(556, Pref("goldNum"));
        Run("click BackButton", "wait 0.1");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Null(Host.Any("GameLogo"));
    }

    // Again: the result panel's button and the record panel's during the guide load level 1; after the guide the record's goes to the prop shop.
    [Theory]
    [InlineData(5000, 7, "ReStartButton", 1)]
    [InlineData(0, 4, "ScroeReStartButton", 1)]
    [InlineData(0, 7, "ScroeReStartButton", 0)]
    public void Again_LoadsTheLoadingScreenOrThePropShop(int high, int guide, string button, int level)
    {
        // In row one the score of 100 x 1.1 = 110 is below the high of 5000, so the result panel
        // and its ReStartButton show; rows two and three beat a high of 0 and show the record
        // panel.
        Over(10, 100, 50, high, guide);
        Run("click " + button);
        Assert.Equal(level, Application.loadedLevel);
        // PoJiLu is 1 only when the record panel's button goes to level 0 after the guide, and 0
        // when level 1 loads.
        Assert.Equal(level == 0 ? 1 : 0, Pref("PoJiLu"));
    }

    // A paid answer (set by the test) grants its pack once, disables its button, and the bought packs stay disabled next time.
    [Theory]
    [InlineData("010", 10000, "BuyBig", "BuyJuWuBaButton", "BuyJuWuBaButton")]
    [InlineData("011", 30000, "BuyIce BuyLighting BuyBig", "BuyDaLiBaoButton", "BuyBingXinButton BuyJuWuBaButton BuyDaLiBaoButton")]
    public void PaidPack_GrantsOnceAndStaysDisabled(string code, int gold, string weapons, string shut, string shutNextTime)
    {
        var buttons = new[] { "BuyBingXinButton", "BuyJuWuBaButton", "BuyDaLiBaoButton" };
        Over(0, 0, 0, 0);
        int before = Pref("goldNum");
        // Writing BuyIsSuccess directly is the paid answer, with no billing message sent.
        PlayerPrefs.SetString("BuyIsSuccess", code);
        Run("wait 0.4");
        Assert.Equal(before + gold, Pref("goldNum"));
        Assert.All(weapons.Split(' '), w => Assert.Equal(1, Pref(w)));
        // At this point only the bought pack's own button is shut.
        Assert.All(buttons, b => Assert.Equal(shut == b, Shut(b)));
        Run("wait 0.4");
        Assert.Equal(before + gold, Pref("goldNum"));
        // Reloading level 3 reads the saved purchases, so the big pack "011" shuts all three
        // buttons on the next visit.
        Run("load 3", "wait 0.1");
        Assert.All(buttons, b => Assert.Equal(shutNextTime.Contains(b), Shut(b)));
    }

    // The saved music and sound volumes apply to the music, the effects, the buttons and each gold tick;
    // the tick goes at its clip's end.
    [Fact]
    public void Audio_AppliesTheSavedVolumesToTheMusicTheButtonsAndTheGoldTicks()
    {
        Start();
        Run("wait 0.1");
        // The music volume key is "musci", the spelling the game stores.
        PlayerPrefs.SetFloat("musci", 0.3f);
        PlayerPrefs.SetFloat("sound", 0.2f);
        PlayerPrefs.SetInt("IsOKNewbieGuide", 7);
        StateMain.CoinNum = 100; StateMain.OnGameScore = 1000; StateMain.GameM = 1000;
        Run("load 3", "wait 0.1");
        Assert.Equal(0.3f, Find<AudioSource>("BackgroundMusic").volume);
        Assert.Equal(0.2f, Find<AudioSource>("ButtonSound").volume);
        Assert.All(UnityEngine.Object.FindObjectsOfType<UIPlaySound>(), p => Assert.Equal(0.2f, p.volume));
        // One tick is playing right after load, at the sound volume; 1.1 s later it has ended and
        // its object is gone.
        Assert.Equal(1, Clones());
        Assert.Equal(0.2f, Find<AudioSource>("GoldAudio(Clone)").volume);
        Run("wait 1.1");
        Assert.Equal(0, Clones());
        Assert.Empty(Engine.Errors);
    }
}
