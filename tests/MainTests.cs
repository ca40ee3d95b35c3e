// Level 0 "Main": one test a job (jobs 1-11 and the Main part of 22), then the rules those jobs rest on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests of the main menu scene, driven through the inherited Start, Run, Pref, Active, Text, Find,
/// Host and Load members. Each test starts its own game. Statics such as StateMain.rps,
/// StateMain.myRP, FileUtility.s_FileName and Screen.width persist between tests, so the tests that
/// depend on them reset them.
/// </summary>
public class MainTests : Game
{
    /// <summary>
    /// Whole days since the Unix epoch in UTC: the seconds are cast to int before the integer
    /// division, so 172800 seconds gives day 2. Tests move loginDay relative to this value to fake
    /// a new day or a gap.
    /// </summary>
    static int Today { get { return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds / 86400; } }
    /// <summary>
    /// Local position rather than world position, because panels here are opened and closed by
    /// moving them, for example the shop at x 0 when open and x -2000 when closed.
    /// </summary>
    static Vector3 At(string name) { return Host.Any(name).transform.localPosition; }

    // A started game past the newbie guide, its first frame run.
    void Menus(int seed = 1)
    {
        // Start only fixes the seed. The guide pref is set after Start and before the first frame,
        // so the menu reads 7, which is past the guide steps 1 to 3 that Job09 walks.
        Start(seed);
        PlayerPrefs.SetInt("IsOKNewbieGuide", 7);
        Run("wait 0.1");
    }

    static void Save(string file, List<Achievement> list)
    {
        // FileUtility keeps the target file in a static field that CreateFile uses, so the name
        // must be set before each write.
        FileUtility.s_FileName = file;
        // Serializes the whole list into the file, replacing it, the same way the scene's
        // achievement data is stored.
        FileUtility.CreateFile(JsonFx.Json.JsonWriter.Serialize(list), true);
    }

    static bool Counted(Achievement a)
    {
        // Two cumulative achievement types are never in a drawn set, so they are left out when the
        // test decides which entries stay open in a level.
        return a.m_AchievementType != AchievementType.CumulativePickupBox && a.m_AchievementType != AchievementType.CumulativeUseRelayRace;
    }

    // ---- Jobs ----

    [Fact]
    public void Job01_ColdStartSetsAudioOnAndFadesTheLogo_AfterActivityTheLogoGoes()
    {
        // Start alone is a first launch. The values written next show that a cold load forces both
        // audio prefs back to 1.
        Start();
        PlayerPrefs.SetFloat("musci", 0.3f);
        PlayerPrefs.SetFloat("sound", 0.2f);
        // 2.4 seconds is before the second logo fade starts, and the extra 0.2 seconds below is
        // after it.
        Run("load 0", "wait 2.4");
        Assert.Equal(1f, PlayerPrefs.GetFloat("musci"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("sound"));
        Assert.Equal(1f, Find<AudioSource>("BackgroundMusic").volume);
        var fades = Host.Any("Logo").GetComponents<TweenAlpha>();
        Assert.Equal(2, fades.Length);
        Assert.False(fades[1].enabled);
        Run("wait 0.2");
        Assert.True(fades[1].enabled);
        // Two fades are present before the 0.2 second wait and only one after it.
        Assert.Single(Host.Any("Logo").GetComponents<TweenAlpha>());

        // With ActivityControl set, the load skips the logo and clears the flag, and the saved
        // music level of 0 is kept instead of being reset to 1.
        PlayerPrefs.SetInt("ActivityControl", 1);
        PlayerPrefs.SetFloat("musci", 0f);
        Run("load 0", "wait 0.1");
        Assert.Null(Host.Any("GameLogo"));
        Assert.Equal(0, Pref("ActivityControl"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("musci"));
        Assert.Equal(0f, Find<AudioSource>("BackgroundMusic").volume);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Job02_FirstLaunchFundsThePlayer_NextDayShowsTheRewardAndClaimCloses()
    {
        // A first launch writes the starting funds: 2000 gold, 10 diamonds, level 1, and login day
        // today.
        Start();
        Assert.Equal(2000, Pref("goldNum"));
        Assert.Equal(10, Pref("heartNum"));
        Assert.Equal(1, Pref("playLv"));
        Assert.Equal(Today, Pref("loginDay"));

        // Yesterday as the last login makes this load a consecutive day, so everyNum goes from 1
        // to 2. The day 2 reward of 300 takes the gold from 2000 to 2300.
        PlayerPrefs.SetInt("loginDay", Today - 1);
        Run("load 0", "wait 0.1");
        Assert.Equal(2, Pref("everyNum"));
        Assert.True(Active("EveryDayLoginPanel"));
        // The day 2 marker sits at x 0. DailyLogin shows day 1 at -404 and day 3 at 387.
        Assert.Equal(new Vector3(0, 297, 0), At("CurGreen"));
        Run("click Reward", "wait 1.5");
        Assert.Equal(2300, Pref("goldNum"));
        Assert.False(Active("EveryDayLoginPanel"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Job03_MenuButtonsMovePanels_ActivityMenuShowsOnePanelAndRestarts()
    {
        Menus();
        // The shop opens on its weapons tab, so DiamondsButton switches to diamonds and hides its
        // own button while showing the weapons tab button.
        Run("click ShopButton", "click DiamondsButton", "wait 0.1");
        Assert.Equal(new Vector3(0, -108, 0), At("ShopPanel"));
        Assert.False(Active("MainMenu"));
        Assert.True(Active("DiamondsPanel") && Active("WeaponsButton") && !Active("WeaponsPanel") && !Active("DiamondsButton"));
        Run("click WeaponsButton", "click Item_FeiTian", "wait 0.1");
        Assert.Equal(new Vector3(0, 8.3f, 0), At("WeaponesInfoPanel"));
        Assert.True(Active("FeiTianInfo") && !Active("PiLiInfo"));
        Run("click WeaponesInfoBack", "click ShopBack", "wait 0.1");
        Assert.Equal(new Vector3(-2000, -108, 0), At("ShopPanel"));
        Assert.True(Active("MainMenu") && !Active("TopAnchor"));
        Run("click InfoButton", "wait 0.1");
        Assert.Equal(new Vector3(0, 62, 0), At("InfoPanel"));
        Run("click InfoBack", "click AboutButton");
        Assert.Equal(Vector3.one, Host.Any("About").transform.localScale);
        Run("click AboutBack", "click StartButton");
        Assert.Equal(Vector3.one, Host.Any("PropPanel").transform.localScale);
        Run("click StartGameGo");
        // StartGameGo loads scene 1 directly.
        Assert.Equal(1, Application.loadedLevel);

        // Loading scene 0 after a run shows the activity menu with its logo, and each activity
        // button shows one panel and hides the others.
        Run("load 0", "wait 0.1");
        Assert.True(Active("ActLogo") && !Active("ActMain"));
        Run("click coinAddBtnRL", "click btnReturnShop");
        Assert.True(Active("ActMain") && !Active("ActShop") && !Active("ActLogo"));
        Run("click info_Button");
        Assert.True(Active("ActInfo") && !Active("ActMain"));
        Run("click btnReturnInfo", "click start_Button");
        Assert.True(Active("ActBuyProp") && !Active("ActMain") && !Host.Any("start_Button").activeSelf);
        // gameStart reloads scene 0 after about a second, and this time there is no GameLogo.
        Run("click gameStart", "wait 1.1");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Null(Host.Any("GameLogo"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Job04_InfoShowsLevelAndHearts_LevelUpTakesTheGold()
    {
        Menus();
        Run("click InfoButton");
        Assert.Equal("1", Text("Lv"));
        // Level 1 needs 14 gold, which is StateMain.ExpJin[0]. One level up costs that, so 2000
        // becomes 1986, and level 2 then asks 22.
        Assert.Equal("14", Text("NeedGold"));
        Assert.Equal("5s", Text("Skill1"));
        Assert.True(Active("Red0") && !Active("Red1") && !Active("White1"));
        Run("click ButtonUP");
        Assert.Equal(2, Pref("playLv"));
        Assert.Equal(1986, Pref("goldNum"));
        Assert.Equal("2", Text("Lv"));
        Assert.Equal("22", Text("NeedGold"));
        // The level is written straight to prefs. The info panel only shows it after being
        // reopened.
        PlayerPrefs.SetInt("playLv", 15);
        Run("click InfoBack", "click InfoButton");
        Assert.True(Active("Red0") && Active("White1") && !Active("Red1"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Job05_WeaponShopBuysWithDiamondsAndEquips()
    {
        Menus();
        // 100 diamonds are enough for PiLi, which costs 20, so 100 becomes 80. The bought flag is
        // BuyFire, and equipping it writes Bullet 2.
        PlayerPrefs.SetInt("heartNum", 100);
        Run("click Buy_PiLi", "wait 0.4");
        Assert.Equal(80, Pref("heartNum"));
        Assert.Equal(1, Pref("BuyFire"));
        Assert.True(Active("BuyWeaponsMessage") && !Active("Buy_PiLi") && Active("Look_PiLi"));
        Assert.Equal("KaoRuPig", Find<UISprite>("WeaponesIcon").spriteName);
        Assert.Equal("80", Text("DiamondCount"));
        Assert.Equal("2000", Text("GlodCount"));
        Run("click Equip_PiLi");
        Assert.Equal(2, Pref("Bullet"));
        Assert.Equal("已装备", Host.Any("Equip_PiLi").GetComponentInChildren<UILabel>().text);
        // The equipped weapon's button is disabled. Another owned weapon stays enabled, and
        // BingXin, which is not owned, stays disabled.
        Assert.False(Host.Any("Equip_PiLi").collider.enabled);
        Assert.True(Host.Any("Equip_FeiTian").collider.enabled);
        Assert.False(Host.Any("Equip_BingXin").collider.enabled);
        // Run returns its failures as text rather than throwing, so a click on the hidden buy
        // button shows up as this message.
        Assert.Equal("no active object Buy_PiLi\n", Run("click Buy_PiLi"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Job06_ItemShopSellsPropsAndAMysteryBlessing()
    {
        // rps is static and outlives a test, so it is emptied before Start and the entries checked
        // below come from this game.
        StateMain.rps.Clear();
        Menus();
        // At guide step 2, the first protect purchase costs nothing and gives one, so gold stays
        // 2000.
        PlayerPrefs.SetInt("IsOKNewbieGuide", 2);
        Run("click StartButton", "click BuyButton");
        Assert.Equal(2000, Pref("goldNum"));
        Assert.Equal("1", Text("ProtectNum"));
        PlayerPrefs.SetInt("IsOKNewbieGuide", 7);
        Run("click BuyFly", "click BuyButton", "click BuyDeathRush", "click BuyMystery");
        // Fly 300, protect 300, death rush 800 and mystery 500 leave 100 gold. ProtectNum reads 2
        // because of the free one from the guide.
        Assert.Equal(2000 - 300 - 300 - 800 - 500, Pref("goldNum"));
        Assert.Equal(new[] { "1", "1", "2", "1" }, new[] { "MysteryNum", "FlyNum", "ProtectNum", "DeathRushNum" }.Select(Text));
        Assert.Contains(StateMain.rps.Take(11), p => p.itemName == Text("RandomPropsName"));
        // The mystery pick is kept both in the SMZF pref and in StateMain.myRP. Reloading the
        // scene clears both.
        Assert.Equal(Text("RandomPropsName"), PlayerPrefs.GetString("SMZF"));
        Assert.NotNull(StateMain.myRP);
        Run("load 0", "wait 0.1");
        Assert.Equal("", PlayerPrefs.GetString("SMZF"));
        Assert.Null(StateMain.myRP);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Job07_SlidersSaveAndApplyMusicAndSound()
    {
        Menus();
        // One wait after both slides lets the scene apply the values to the music source and to
        // every button's click sound.
        Run("slide MusicSlider 0.3", "slide SoundSlider 0.2", "wait 1");
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("musci"));
        Assert.Equal(0.3f, Find<AudioSource>("BackgroundMusic").volume);
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("sound"));
        Assert.Equal(0.2f, Find<UIPlaySound>("StartButton").volume);
        Assert.Equal(0.2f, Find<UIPlaySound>("Gold_6000").volume);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Job08_AchievementsShowTheDrawnSet_DoneOnesAreClaimedAndANewSetDrawn()
    {
        Menus();
        Run("load 0", "wait 0.1");
        // Loading twice leaves randomData.dat holding the drawn set of three, all from level 1,
        // shown in the grid in file order.
        var drawn = Load("randomData.dat");
        Assert.Equal(3, drawn.Count);
        Assert.All(drawn, a => Assert.Equal(1, a.m_Level));
        var grid = Host.Any("Grid").transform;
        Assert.Equal(drawn.Select(a => a.m_Markup.ToString()), grid.Cast<Transform>().Select(b => b.Find("Markup_Label").GetComponent<UILabel>().text));

        // the run marks the drawn set done in both files
        var done = drawn.Select(a => a.m_Markup).ToList();
        // The done flag is written to the drawn set and to the matching entries in gameData.dat.
        // The reload then treats those three as finished.
        drawn.ForEach(a => a.m_IsOk = 1);
        Save("randomData.dat", drawn);
        var all = Load("gameData.dat");
        all.Where(a => done.Contains(a.m_Markup)).ToList().ForEach(a => a.m_IsOk = 1);
        Save("gameData.dat", all);
        Run("load 0", "wait 0.1");
        // The grid then holds six rows, the animation plays, and the new set shares no markup with
        // the finished one.
        Assert.Equal(6, Host.Any("Grid").transform.childCount);
        Assert.True(Active("AchievementAnim"));
        var next = Load("randomData.dat");
        Assert.Equal(3, next.Count);
        Assert.Empty(next.Select(a => a.m_Markup).Intersect(done));

        var receive = GameObject.Find("Receive_Button");
        // The row's markup label identifies which achievement the first receive button belongs to.
        int markup = int.Parse(receive.transform.parent.Find("Markup_Label").GetComponent<UILabel>().text);
        int gold = Pref("goldNum");
        Run("click Receive_Button");
        // The payout is that achievement's m_Reward. The receive button is swapped for the OK
        // button, and m_IsReceive is saved to gameData.dat.
        Assert.Equal(gold + all.First(a => a.m_Markup == markup).m_Reward, Pref("goldNum"));
        Assert.False(receive.activeSelf);
        Assert.True(receive.transform.parent.Find("OK_Button").gameObject.activeSelf);
        Assert.Equal(1, Load("gameData.dat").First(a => a.m_Markup == markup).m_IsReceive);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Job09_GuideWalksTheMainStepsAndEndsWithTheRedPoint()
    {
        Start();
        // A first launch opens the daily panel. Claiming day 1 (100 gold, so 2100) starts the
        // guide at step 1.
        Run("wait 0.1", "click Reward", "wait 1.5");
        Assert.Equal(1, Pref("IsOKNewbieGuide"));
        Assert.True(Active("Finger") && Active("GuideMask0"));
        Run("click StartButton", "wait 0.1");
        Assert.Equal(2, Pref("IsOKNewbieGuide"));
        Assert.True(Active("GuideMask1") && !Active("GuideMask0"));
        // While a guide mask is up, the other buy buttons are disabled, so only the guided button
        // can be used.
        Assert.False(Find<UIButton>("BuyFly").enabled);
        Run("click BuyButton", "wait 0.1");
        Assert.Equal(3, Pref("IsOKNewbieGuide"));
        Assert.True(Active("GuideMask2") && !Active("GuideMask1"));
        // The guided protect purchase is free: one Protect is added and the gold stays 2100.
        Assert.Equal(2100, Pref("goldNum"));
        Assert.Equal(1, Pref("Protect"));
        Run("click StartGameGo");
        Assert.Equal(1, Application.loadedLevel);

        // Step 7 ends the guide. Back in the menu, the finger is gone and the achievement red
        // point shows until the achievements panel is opened.
        PlayerPrefs.SetInt("IsOKNewbieGuide", 7);
        Run("load 0", "wait 0.1");
        Assert.False(Active("Finger"));
        Assert.True(Active("RedPoint"));
        Run("click AchievementButton");
        Assert.False(Active("RedPoint"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Job10_LeaderboardButtonReportsTheHighScore()
    {
        Menus();
        PlayerPrefs.SetInt("high", 1234);
        // Logged gathers the log output of the click. The checks only need the score 1234 and the
        // leaderboard call to appear in it, not the achievements call.
        string log = Logged(() => Run("click LeaderboardButton"));
        Assert.Contains("上传积分记录:1234", log);
        Assert.Contains("HandleScoreReported: 处理记录上传success = True", log);
        Assert.Contains("Social: leaderboards", log);
        Assert.DoesNotContain("Social: achievements", log);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Job11_PacksGoToBillingUnpaidGrantNothing_APaidGiftPackIsGrantedAndDisabled()
    {
        Menus();
        // These clicks only reach billing, so no gold or diamonds are added and BuyIsSuccess stays
        // empty.
        Run("click GlodButton", "click Gold_6000", "click DiamondsButton", "click Diamond_20", "wait 0.5");
        Assert.Equal(2000, Pref("goldNum"));
        Assert.Equal(10, Pref("heartNum"));
        Assert.Equal("", PlayerPrefs.GetString("BuyIsSuccess"));

        // Scene 3 holds the gift pack button. Clicking it changes nothing until billing answers.
        Run("load 3", "wait 0.5");
        int gold = Pref("goldNum");
        Run("click BuyDaLiBaoButton", "wait 0.5");
        Assert.Equal(gold, Pref("goldNum"));
        Assert.True(Host.Any("BuyDaLiBaoButton").collider.enabled);
        // The answer is the pack code and 1 joined by a pipe. Code 011 adds 30000 gold, sets four
        // pack flags, and disables the button so the pack cannot be bought again.
        Run("send PurchaseProxy OnBillingResult 011|1", "wait 0.5");
        Assert.Equal(gold + 30000, Pref("goldNum"));
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { "BuyIce", "BuyLighting", "BuyBig", "ShopDaLiBaoX1" }.Select(Pref));
        Assert.False(Host.Any("BuyDaLiBaoButton").collider.enabled);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Job22_MenuEffectsAndDebugScripts()
    {
        int width = Screen.width;
        Screen.width = 1280; // a phone twice as wide as the 640 the menus are laid out for
        string log;
        // Screen.width is global, so it is restored in finally even if Start throws. Logged is
        // used only for the first frame, where the debug line appears.
        try { log = Logged(() => { Start(); Engine.Step(); }); } finally { Screen.width = width; }
        Assert.Contains("str  :  defaule", log);
        // 1280 / 640 = 2 gives the horizontal scale of the background.
        Assert.Equal(2f, Host.Any("MainBg").transform.localScale.x);
        var tex = Find<ModelsChangeTexture>("Light").ttLighting;
        var light = Find<Renderer>("Light").material;
        Assert.Same(tex[0], light.mainTexture);
        var turn = Host.Any("Model").transform.localEulerAngles;
        // 0.32 seconds is past the first texture swap, and the model has turned by then.
        Run("wait 0.32");
        Assert.Same(tex[1], light.mainTexture);
        Assert.NotEqual(turn, Host.Any("Model").transform.localEulerAngles);
        Run("wait 0.9");
        // About 1.2 seconds in, a bubble has been spawned under Bubbles at a positive x. By about
        // 2.1 seconds it has been destroyed.
        var bubble = Host.Any("QiPao(Clone)");
        Assert.Equal("Bubbles", bubble.transform.parent.name);
        Assert.True(bubble.transform.localPosition.x > 0);
        Run("wait 0.9");
        Assert.Null(Host.Any("QiPao(Clone)"));
        Assert.Equal("yanjing0001", Find<UISprite>("YanJing").spriteName);
        Assert.True(!Find<UISpriteAnimation>("YanJing").enabled && Find<UISpriteAnimation>("ZhuBi").enabled);
        // This line is logged on the settings click in the activity menu.
        log = Logged(() => Run("click coinAddBtnRL", "click btnReturnShop", "click seting_Button", "wait 1"));
        Assert.Contains("看你什么时候变---1", log);
        Assert.Empty(Engine.Errors);
    }

    // ---- Rules ----

    [Fact]
    public void ExpTable_LevelUpNeedsGold_Level100IsTheEnd()
    {
        Menus();
        PlayerPrefs.SetInt("playLv", 0); // level 0 has no table entry and goes up for nothing
        // The reload makes the info panel read level 0. The click raises it to 1 at no cost.
        Run("load 0", "wait 0.1", "click ButtonUP", "wait 0.6");
        Assert.Equal(1, Pref("playLv"));
        Assert.Equal(2000, Pref("goldNum"));
        // Spot checks on the table: ExpJin[0] = 14, ExpJin[9] = 715, ExpJin[30] = 11916.
        Assert.Equal(new double[] { 14, 715, 11916 }, new[] { 0, 9, 30 }.Select(i => StateMain.ExpJin[i]));
        // 13 is one short of the 14 needed at level 1, so the level up is refused and the gold
        // message panel opens at full scale.
        PlayerPrefs.SetInt("goldNum", 13);
        Run("click ButtonUP");
        Assert.Equal(1, Pref("playLv"));
        Assert.Equal(13, Pref("goldNum"));
        Assert.True(Active("BuyGlodMessage"));
        Assert.Equal(Vector3.one, Host.Any("PrompMessagePanel").transform.localScale);

        PlayerPrefs.SetInt("playLv", 100);
        PlayerPrefs.SetInt("goldNum", 2000000);
        // At level 100, the click only changes the label, even with 2000000 gold. After a reload
        // the button is disabled and the cost shows as dashes.
        Run("click ButtonUP");
        Assert.Equal("已满级", Text("Up_Label"));
        Assert.Equal(100, Pref("playLv"));
        Run("load 0", "wait 0.1");
        Assert.Equal("ButtonUP is disabled\n", Run("click ButtonUP"));
        Assert.Equal("-----", Text("NeedGold"));
    }

    // The shop opened from the props, info or achievements panel goes back to it, until that panel's back button is used.
    [Theory]
    [InlineData("StartButton", "PropBack", "PropPanel", "AddGlodButton")]
    [InlineData("InfoButton", "InfoBack", "InfoPanel", "AddDiamondButton")]
    [InlineData("AchievementButton", "AchievementBack", "AchievementPanel", "AddGlodButton")]
    public void ShopBack_ReturnsToThePanelTheShopWasOpenedFrom(string open, string back, string panel, string add)
    {
        // The props panel is shown by scaling it to one. The info and achievement panels are shown
        // by moving them to x 0.
        Func<bool> shown = () => panel == "PropPanel" ? Host.Any(panel).transform.localScale == Vector3.one : At(panel).x == 0;
        Menus();
        Run("click " + open, "click " + add, "wait 0.1");
        // The add button leaves its panel for the shop.
        Assert.False(shown());
        Run("click ShopBack", "wait 0.1");
        Assert.True(shown() && !Active("MainMenu"));
        // After that panel's own back button, ShopBack returns to the main menu again.
        Run("click " + back, "click ShopButton", "click ShopBack", "wait 0.1");
        Assert.True(!shown() && Active("MainMenu"));
    }

    // A relaunch the same day with the day unclaimed pays the day the panel shows.
    [Fact]
    public void DailyLogin_SameDayKeepsTheCountAndPaysTheUnclaimedDay_AGapStartsAgain()
    {
        Start();
        // Same day: loginDay is still today, so everyNum stays 4. With EveryDayLoginIsReward at 0
        // the panel is not shown.
        PlayerPrefs.SetInt("everyNum", 4);
        PlayerPrefs.SetInt("EveryDayLoginIsReward", 0);
        Run("load 0", "wait 0.1");
        Assert.Equal(4, Pref("everyNum"));
        Assert.False(Active("EveryDayLoginPanel"));
        PlayerPrefs.SetInt("EveryDayLoginIsReward", 3);
        Run("load 0", "wait 0.1");
        Assert.True(Active("EveryDayLoginPanel"));
        // Value 3 shows day 3, at x 387, and claiming pays day 3's 500 gold, not day 4's.
        Assert.Equal(new Vector3(387, 297, 0), At("CurGreen"));
        Run("click Reward", "wait 1.5");
        Assert.Equal(2500, Pref("goldNum"));

        // A three day gap resets the count to 1 and shows the day 1 marker at x -404.
        PlayerPrefs.SetInt("loginDay", Today - 3);
        Run("load 0", "wait 0.1");
        Assert.Equal(1, Pref("everyNum"));
        Assert.Equal(Today, Pref("loginDay"));
        Assert.True(Active("EveryDayLoginPanel"));
        Assert.Equal(new Vector3(-404, 297, 0), At("CurGreen"));
    }

    /// <summary>
    /// Each row's everyNum of day - 1, with yesterday as the last login, makes this load that day.
    /// Only day 7 shows SpriteGreen and adds a diamond.
    /// </summary>
    [Theory]
    [InlineData(1, 100, 0)]
    [InlineData(2, 300, 0)]
    [InlineData(3, 500, 0)]
    [InlineData(4, 900, 0)]
    [InlineData(5, 1400, 0)]
    [InlineData(6, 1800, 0)]
    [InlineData(7, 2100, 1)]
    public void DailyLogin_EachDayPaysItsReward(int day, int gold, int diamonds)
    {
        Start();
        PlayerPrefs.SetInt("everyNum", day - 1);
        PlayerPrefs.SetInt("loginDay", Today - 1);
        Run("load 0", "wait 0.1");
        Assert.Equal(day == 7, Active("SpriteGreen"));
        Run("click Reward", "wait 1.5");
        Assert.Equal(2000 + gold, Pref("goldNum"));
        Assert.Equal(10 + diamonds, Pref("heartNum"));
        Assert.False(Active("EveryDayLoginPanel"));
    }

    /// <summary>
    /// Each row sets the balance one below the price (80 diamonds for JuWuBa; 500, 300, 300 and 800
    /// gold for the rest), so the purchase must fail without taking money or setting the bought
    /// pref.
    /// </summary>
    [Theory]
    [InlineData("Buy_JuWuBa", "heartNum", 79, "BuyDiamondMessage", "BuyBig")]
    [InlineData("BuyMystery", "goldNum", 499, "BuyGlodMessage", "Mystery")]
    [InlineData("BuyFly", "goldNum", 299, "BuyGlodMessage", "Fly")]
    [InlineData("BuyButton", "goldNum", 299, "BuyGlodMessage", "Protect")]
    [InlineData("BuyDeathRush", "goldNum", 799, "BuyGlodMessage", "DeathRush")]
    public void Purchase_TooLittleMoneyShowsTheMessageAndBuysNothing(string button, string money, int have, string message, string bought)
    {
        Menus();
        // The weapons message is shown first, so the test can check that a failed purchase hides
        // it and leaves only the money message.
        Host.Any("BuyWeaponsMessage").SetActive(true);
        PlayerPrefs.SetInt(money, have);
        Run("click StartButton", "click " + button);
        Assert.Equal(have, Pref(money));
        Assert.Equal(0, Pref(bought));
        Assert.True(Active(message) && !Active("BuyWeaponsMessage"));
        Assert.Equal(Vector3.one, Host.Any("PrompMessagePanel").transform.localScale);
    }

    [Fact]
    public void MysteryDraw_EveryDrawLandsOnAnEntryByItsProbability()
    {
        StateMain.rps.Clear();
        Menus(7);
        // 1060 draws at 500 gold each take exactly the 530000 gold set below down to 0.
        const int draws = 1060;
        PlayerPrefs.SetInt("goldNum", draws * 500);
        var button = Host.Any("BuyMystery");
        var click = UIEventListener.Get(button).onClick; // the button's handler: the scene lets a player click it once a second
        var drawn = new List<RandomPropsT>();
        // myRP is cleared before each click, so any click that makes no draw adds null to the list
        // and fails the check below.
        Logged(() => { for (int i = 0; i < draws; i++) { StateMain.myRP = null; click(button); drawn.Add(StateMain.myRP); } });
        Assert.DoesNotContain(null, drawn);
        Assert.Equal(drawn[draws - 1].itemName, Text("RandomPropsName"));
        var counts = drawn.GroupBy(p => p.itemName).ToDictionary(g => g.Key, g => g.Count());
        Assert.Equal(0, Pref("goldNum"));
        Assert.Equal(draws.ToString(), Text("MysteryNum"));
        foreach (var p in StateMain.rps.Take(11))
            Assert.InRange(counts.TryGetValue(p.itemName, out int c) ? c : 0, p.Probability * 10, p.Probability * 30);
    }

    /// <summary>
    /// Rows give the levels fully done, how many counted entries stay open in the next level, and
    /// the level and size expected for the new set.
    /// </summary>
    [Theory]
    [InlineData(0, 2, 1, 2)]
    [InlineData(1, 16, 2, 3)]
    [InlineData(6, 16, 7, 3)]
    [InlineData(7, 0, 0, 0)]
    public void Achievements_ANewSetComesFromTheLowestUnfinishedLevel(int levelsDone, int openInNext, int level, int count)
    {
        Start();
        Run("wait 0.1");
        var all = Load("gameData.dat");
        int open = 0;
        foreach (var a in all.Where(Counted))
            if (a.m_Level <= levelsDone || (a.m_Level == levelsDone + 1 && open++ >= openInNext)) a.m_IsOk = a.m_IsReceive = 1;
        Save("gameData.dat", all);
        Run("load 0", "wait 0.1");
        var drawn = Load("randomData.dat");
        Assert.Equal(count, drawn.Count);
        // The distinct markup count equals the count, so one draw never holds the same achievement
        // twice.
        Assert.Equal(count, drawn.Select(a => a.m_Markup).Distinct().Count());
        Assert.All(drawn, a => Assert.True(a.m_Level == level && a.m_IsOk == 0 && Counted(a)));
    }

    /// <summary>
    /// Each pack has its own three-digit code, and a paid answer grants its amount.
    /// </summary>
    [Theory]
    [InlineData("GlodButton", "Gold_6000", "001", "goldNum", 6000)]
    [InlineData("GlodButton", "Gold_15000", "002", "goldNum", 15000)]
    [InlineData("GlodButton", "Gold_50000", "003", "goldNum", 50000)]
    [InlineData("GlodButton", "Gold_300000", "004", "goldNum", 300000)]
    [InlineData("DiamondsButton", "Diamond_20", "005", "heartNum", 20)]
    [InlineData("DiamondsButton", "Diamond_45", "006", "heartNum", 45)]
    [InlineData("DiamondsButton", "Diamond_95", "007", "heartNum", 95)]
    [InlineData("DiamondsButton", "Diamond_200", "008", "heartNum", 200)]
    public void Billing_UnpaidGrantsNothing_APaidAnswerGrantsThePackOnce(string tab, string pack, string code, string key, int amount)
    {
        Menus();
        int had = Pref(key);
        Run("click " + tab, "click " + pack, "wait 0.5");
        Assert.Equal(had, Pref(key));
        Assert.Equal("", PlayerPrefs.GetString("BuyIsSuccess"));
        // The paid answer only records the code in BuyIsSuccess. The grant, the clearing of the
        // code and the label update follow within the next second.
        Run("send PurchaseProxy OnBillingResult " + code + "|1");
        Assert.Equal(code, PlayerPrefs.GetString("BuyIsSuccess"));
        Run("wait 1");
        Assert.Equal(had + amount, Pref(key));
        Assert.Equal("", PlayerPrefs.GetString("BuyIsSuccess"));
        Assert.Equal((had + amount).ToString(), Text(key == "goldNum" ? "GlodCount" : "DiamondCount"));
    }

    [Fact]
    public void Settings_BackFromARunKeepsTheSavedMusic()
    {
        Start();
        // GameOver marks a return from a run. That load skips the logo, clears the flag and keeps
        // the saved music level of 0, unlike the cold start in Job01.
        PlayerPrefs.SetInt("GameOver", 1);
        PlayerPrefs.SetFloat("musci", 0f);
        Run("load 0", "wait 0.1");
        Assert.Equal(0f, Find<UISlider>("MusicSlider").value);
        Assert.Equal(0f, Find<AudioSource>("BackgroundMusic").volume);
        Assert.Equal(0f, PlayerPrefs.GetFloat("musci"));
        Assert.Equal(0, Pref("GameOver"));
        Assert.Null(Host.Any("GameLogo"));
    }

    [Theory]
    [InlineData(2, false)]
    [InlineData(3, true)]
    public void Settings_StayShutWhileTheGuideIsAtStep2OrBelow(int step, bool opens)
    {
        Menus();
        // The step is written after Menus, so the click sees it. Step 2 leaves the settings panel
        // at zero with the main menu up, and step 3 moves it and hides the menu.
        PlayerPrefs.SetInt("IsOKNewbieGuide", step);
        Run("click SetingButton", "wait 0.1");
        Assert.Equal(opens ? new Vector3(2350, 0, 0) : Vector3.zero, At("SettingPanel"));
        Assert.Equal(!opens, Active("MainMenu"));
    }
}
