// Level 2 "Game": one test a job (14-21, the Game parts of 22 and 9), then the rules those jobs rest on.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test sets up its own run with Play or Start and drives it frame by frame; StateMain statics
/// outlive a test in the same process, which is why Play clears some of them.
/// </summary>
public class GameTests : Game
{
    /// <summary>
    /// Counts live objects by exact name, so clones must be named with their "(Clone)" suffix.
    /// </summary>
    static int Count(string name) { return Engine.Live().Count(g => g.name == name); }
    /// <summary>
    /// Dropped props are found by their tag: Star, Superman or Vehicles.
    /// </summary>
    static GameObject[] Props() { return Engine.Live().Where(g => g.tag == "Star" || g.tag == "Superman" || g.tag == "Vehicles").ToArray(); }
    /// <summary>
    /// Six heart slots each add "H" for an active full heart and "h" for an active half heart: "H"
    /// alone is one full heart, "h" alone is one half, and "" means none is shown.
    /// </summary>
    static string Hearts() { return string.Concat(Enumerable.Range(0, 6).Select(i => (Active("Heart" + i) ? "H" : "") + (Active("HalfHeart" + i) ? "h" : ""))); }

    // Runs frames until done() holds or the time is up; returns done().
    static bool Until(Func<bool> done, float seconds)
    {
        // Assumes 30 frames a second, so seconds x 30 caps the steps: 4 s allows at most 120, and
        // a condition that already holds runs none.
        for (int f = 0; f < seconds * 30 && !done(); f++) Engine.Step();
        // done() is checked again, so the result reflects the last frame stepped.
        return done();
    }

    // A started game past the guide, the prefs given, then level 2; StateMain's carried-over run statics cleared.
    void Play(params string[] prefs)
    {
        Start();
        // Left over from the last test, these would bring its kills, monsters and flags into this
        // run.
        StateMain.Super = 0;
        StateMain.ProductionCan = false;
        StateMain.shaguai = 0;
        StateMain.MonsterList.Clear();
        // tilt 0 levels the tilt input, and guide step 7 puts the player past the guide before the
        // test's own prefs, which may override it.
        Run("tilt 0", "set IsOKNewbieGuide 7");
        Run(prefs);
        // Level 2 loads with no wait; each test adds its own.
        Run("load 2");
    }

    // Saves the drawn set (randomData.dat): the shipped entries of those markups, the first n of them done.
    static void Draw(int done, params int[] markups)
    {
        // Entries are taken from gameData.dat by markup, and a markup that is not there throws.
        var all = Load("gameData.dat");
        var set = markups.Select(m => all.First(a => a.m_Markup == m)).ToList();
        // The first done entries, in the order given, are marked finished; only randomData.dat is
        // written, not gameData.dat.
        for (int i = 0; i < done; i++) set[i].m_IsOk = 1;
        FileUtility.s_FileName = "randomData.dat";
        FileUtility.CreateFile(JsonFx.Json.JsonWriter.Serialize(set), true);
    }

    static int IsOk(string file, int markup) { return Load(file).First(a => a.m_Markup == markup).m_IsOk; }

    // Adds a frame seen to the sprite's list of frames, once per change.
    static void Add(Dictionary<string, List<string>> frames, string key, string frame)
    {
        List<string> list;
        // A missing key gets an empty list, so every sprite checked has an entry even if it never
        // shows a frame.
        if (!frames.TryGetValue(key, out list)) frames[key] = list = new List<string>();
        // Null or empty names and repeats of the last frame are skipped, so a frame held for many
        // steps is listed once: a, a, b, a gives a, b, a.
        if (!string.IsNullOrEmpty(frame) && (list.Count == 0 || list[list.Count - 1] != frame)) list.Add(frame);
    }

    // ---- Jobs ----

    [Fact]
    public void Job14_RunScrollsTheTrackCountsMetresBringsTilesAndUsesTheBoughtRocketThenTheShield()
    {
        Play("set Fly 1", "set Protect 1", "set playLv 100");
        Run("wait 1");
        Assert.True(StateMain.OnGame);
        // The start rocket is used at once: after 1 s Fly is back to 0 and the speed is 30, while
        // the shield is still unused.
        Assert.Equal(0, Pref("Fly"));
        Assert.True(Active("huojian") && Active("SpeedLine"));
        Assert.Equal(30, StateMain.MapSpeed);
        Assert.Equal(1, Pref("Protect"));
        // The distance label shows the metres truncated to a whole number.
        Assert.Equal(((int)StateMain.GameM).ToString(), Text("Distance_Label"));
        // far is the farthest obstacle now; after 8 s the farthest must lie at least one 200-long
        // tile beyond it.
        float far = Engine.Live().Where(g => g.tag == "Barricades" || g.tag == "BarricadesSmall").Max(g => g.transform.localPosition.z);

        Run("wait 8");
        // By 9 s the rocket has ended and the speed is back to 12; the shield has been taken from
        // Protect and attached to Gril002Use.
        Assert.False(Active("huojian") || Active("SpeedLine"));
        Assert.Equal(12, StateMain.MapSpeed);
        Assert.Equal(0, Pref("Protect"));
        Assert.Equal("Gril002Use", Host.Any("shield").transform.parent.name);
        // More than 240 metres in these 8 s, and the score at least matches the metres.
        Assert.True(StateMain.GameM > 8 * 30);
        Assert.True(StateMain.OnGameScore >= StateMain.GameM);
        Assert.Equal(((int)StateMain.GameM).ToString(), Text("Distance_Label"));
        Assert.False(Active("CJ-01"));
        // The first tile CJ-01 has gone inactive, and the two still active lie 200 apart in z.
        Assert.True(Active("CJ-02") && Active("CJ-03"));
        Assert.Equal(200f, Host.Any("CJ-03").transform.position.z - Host.Any("CJ-02").transform.position.z, 0);
        Assert.True(Engine.Live().Where(g => g.tag == "Barricades" || g.tag == "BarricadesSmall").Max(g => g.transform.localPosition.z) >= far + 200);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Job15_HeldTouchFiresTheWeaponAndKillsAddScoreSkillPowerCoinsAndHitEffects()
    {
        Play("set Bullet 1", "set playLv 100");
        // The touch stays held until a release command.
        Run("wait 1", "touch 320 800");
        // The first kill must come within 4 s, and a hit effect clone must exist by then.
        Assert.True(Until(() => StateMain.shaguai > 0, 4));
        Assert.True(Count("AttackEffect(Clone)") > 0);
        Run("wait 3");
        Assert.True(Count("tp") > 0);
        Assert.True(StateMain.shaguai > 0);
        Assert.Matches("^ 杀怪 [1-9][0-9]* 只 $", Text("Kill_Label"));
        Assert.True(StateMain.CoinNum > 0);
        Assert.Equal(StateMain.CoinNum.ToString(), Text("Gold_Label"));
        Assert.True(Find<UISprite>("SkillBar").fillAmount > 0);
        // The percent label is the fill amount x 100 truncated, so 0.437 shows "43 %".
        Assert.Equal((int)(Find<UISprite>("SkillBar").fillAmount * 100) + " %", Text("SkillNum_Label"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Job16_MonstersComeByDistanceRunAtTheGirlAndABigWaveComesAt45sWithItsWarning()
    {
        Play("set Bullet 1", "set playLv 100");
        // Monsters appear within 5 s, parented to EnemyParent, and move toward lower z.
        Assert.True(Until(() => StateMain.MonsterList.Count > 0, 5));
        var monster = (GameObject)StateMain.MonsterList[0];
        Assert.Equal("EnemyParent", monster.transform.parent.name);
        Assert.StartsWith(" 小 ：", Text("ChuGuai_Label"));
        float z = monster.transform.localPosition.z;
        Run("wait 0.3");
        Assert.True(monster.transform.localPosition.z < z);

        Run("touch 320 800");
        // Held fire must keep every enemy above z = -91.5; Until returning false means the full 41
        // s ran, which puts the run at least 41.3 s in, and the warning then appears within 3 s.
        Assert.False(Until(() => Engine.Live().Any(g => g.tag.StartsWith("enemy") && g.transform.position.z <= -91.5f), 41));
        Assert.Equal(Vector3.zero, Host.Any("ALotsOf").transform.localScale);
        Assert.True(Until(() => Host.Any("ALotsOf").transform.localScale == Vector3.one, 3));
        // While the warning shows, its sound plays and the music stops; the warning shrinks back
        // 2.1 s later and the music plays again within 2 s more.
        Assert.True(Find<AudioSource>("WarningAudio").isPlaying);
        Assert.False(Find<AudioSource>("BackgroundMusic").isPlaying);
        Run("wait 2.1");
        Assert.Equal(Vector3.zero, Host.Any("ALotsOf").transform.localScale);
        Run("wait 2");
        Assert.True(Find<AudioSource>("BackgroundMusic").isPlaying);
        Assert.True(StateMain.OnGame);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Job17_HitsTakeHeartsDeathShowsTheRevivePanelReviveCostsADiamondAndNoReviveEndsTheRun()
    {
        // At level 1, tilt -5 steers the girl into hits; heartNum is the count of diamonds spent
        // on revives.
        Play("set playLv 1", "set heartNum 10");
        Run("wait 0.1", "tilt -5");
        // One full heart at the start, and the first hit leaves a half.
        Assert.Equal("H", Hearts());
        Assert.True(Until(() => Hearts() == "h", 8));
        // Death stops the run, and the panel asks 1 diamond.
        Assert.True(Until(() => Active("RevivePanel"), 10));
        Assert.False(StateMain.OnGame);
        Assert.Equal("1", Text("HeartNum_Label"));
        Run("wait 1.05");
        // The revive countdown reads 4 after about 1 s.
        Assert.Equal("4", Text("TimeDao_Label"));
        Run("click ReviveButton");
        // 10 - 1 leaves 9 diamonds, and the revived girl has a full heart again.
        Assert.Equal(9, Pref("heartNum"));
        Assert.False(Active("RevivePanel"));
        Assert.True(StateMain.OnGame);
        Assert.Equal("H", Hearts());

        Assert.True(Until(() => Active("RevivePanel"), 15));
        // The second death asks 2; left unanswered, the run is still on level 2 at 4.5 s and on
        // level 3 by 5.5 s, with no diamond spent.
        Assert.Equal("2", Text("HeartNum_Label"));
        Run("wait 4.5");
        Assert.Equal(2, Application.loadedLevel);
        Run("wait 1");
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal(9, Pref("heartNum"));
        Assert.Empty(Engine.Errors);
    }

    // Also: the dropped prop travels with EnemyParent and the girl reaches it.
    // With the start's fixed seed the first prop is a star dropped within the girl's reach.
    [Fact]
    public void Job18_AKillDropsAPropThatTravelsWithTheTrack_TheGirlPicksUpTheStarAndScoreTriples()
    {
        Play("set playLv 100");
        Run("touch 320 800");
        Assert.True(Until(() => Props().Length > 0, 10));
        var star = Props()[0];
        Assert.Equal("Star", star.tag);
        Assert.Equal("EnemyParent", star.transform.parent.name);
        float z = star.transform.position.z;
        Run("wait 0.2");
        // 0.2 s of track at speed 12 moves 2.4, so falling below z - 2 shows the star rides the
        // track.
        Assert.True(star.transform.position.z < z - 2);
        Assert.False(StateMain.UseScere3);
        Assert.True(Until(() => star == null, 3));
        Assert.True(StateMain.UseScere3);
        Run("release", "wait 4");
        float score = StateMain.OnGameScore;
        Run("wait 0.5");
        // The triple adds 3 x 12 x 0.5 = 18 in half a second at speed 12; precision 0 compares
        // both values rounded to whole numbers.
        Assert.Equal(3 * 12 * 0.5f, StateMain.OnGameScore - score, 0);
        Run("load 2", "wait 1");
        score = StateMain.OnGameScore;
        Run("wait 0.5");
        // A reloaded level 2 starts without the triple, so the same half second adds 12 x 0.5 = 6.
        Assert.Equal(12 * 0.5f, StateMain.OnGameScore - score, 0);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Job19_FullSkillBarLightsTheButtonAndItsClickFiresThreeVolleysOfFourBigBullets()
    {
        Play("set Bullet 1", "set playLv 100");
        Run("wait 0.1");
        // With the power this close to full, the held fire fills the bar within the 10 s allowed.
        StateMain.SkillPower = 0.99f;
        Run("touch 320 800");
        Assert.True(Until(() => StateMain.RushCan, 10));
        Run("release", "wait 0.1");
        Assert.Equal(1f, Find<UISprite>("SkillBar").fillAmount);
        Assert.Equal("100 %", Text("SkillNum_Label"));
        // The ready effect is a clone parented to SkillButton.
        Assert.Equal("SkillButton", Host.Any("RushCanUse(Clone)").transform.parent.name);

        Run("click SkillButton");
        // The click fires four bpTE at once, empties the power and removes the ready effect; after
        // 1 s three volleys have made 12.
        Assert.Equal(4, Count("bpTE"));
        Assert.False(StateMain.RushCan);
        Assert.Equal(0f, StateMain.SkillPower);
        Assert.Equal(0, Count("RushCanUse(Clone)"));
        Assert.True(Find<AudioSource>("MaxSkillAudio").isPlaying);
        Run("wait 1");
        Assert.Equal(12, Count("bpTE"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Job20_PauseStopsTheRunAndMusic_ContinueCountsDown_MusicAndSoundToggle_RestartAndMainLeave()
    {
        Play("set playLv 100");
        Run("wait 1", "click PauseButton");
        Assert.True(Active("PausePanel"));
        Assert.False(Active("PauseButton") || StateMain.OnGame);
        Assert.False(Find<AudioSource>("BackgroundMusic").isPlaying);
        float metres = StateMain.GameM;
        Run("click MusicButton", "click SoundButton", "wait 0.5");
        // While paused the metres do not change over 0.5 s.
        Assert.Equal(metres, StateMain.GameM);
        // The music and sound toggles write 0 to "musci" and "sound" and mute the music, the
        // effects and the button sounds, showing both off sprites; a second music click brings the
        // music back to 1.
        Assert.Equal(0f, PlayerPrefs.GetFloat("musci"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("sound"));
        Assert.Equal(0f, Find<AudioSource>("BackgroundMusic").volume);
        Assert.Equal(0f, Find<AudioSource>("beat_b").volume);
        Assert.Equal(0f, Find<UIPlaySound>("PauseButton").volume);
        Assert.Equal(1f, Find<UISprite>("MusicOff").alpha);
        Assert.Equal(1f, Find<UISprite>("SoundOff").alpha);
        Run("click MusicButton", "wait 0.5");
        Assert.Equal(1f, Find<AudioSource>("BackgroundMusic").volume);

        // Continue restarts the music at once, but the run waits through a 3, 2, 1 countdown of
        // about a second each before OnGame and the pause button return.
        Run("click GoOnButton");
        Assert.True(Find<AudioSource>("BackgroundMusic").isPlaying);
        Assert.False(Active("PausePanel"));
        Assert.Equal("3", Text("PauseTime_Label"));
        Run("wait 1.05");
        Assert.Equal("2", Text("PauseTime_Label"));
        Run("wait 1");
        Assert.Equal("1", Text("PauseTime_Label"));
        Assert.False(StateMain.OnGame);
        Run("wait 1");
        Assert.Equal("", Text("PauseTime_Label"));
        Assert.True(StateMain.OnGame && Active("PauseButton"));

        // The "pause" command opens the same panel, whose restart loads level 1 and whose main
        // button loads level 0.
        Run("pause", "wait 0.1");
        Assert.True(Active("PausePanel") && !StateMain.OnGame);
        Run("click ReGameButton");
        Assert.Equal(1, Application.loadedLevel);
        Run("load 2", "wait 1", "click PauseButton", "click MainButton", "wait 0.1");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Null(Host.Any("GameLogo"));
        Assert.Empty(Engine.Errors);
    }

    // The tip's TweenScale calls FontScale when it finishes, which clears the tip 2 s later.
    [Fact]
    public void Job21_DrawnAchievementsAreTrackedInTheRunAndAReachedOneIsShownAndSavedDone()
    {
        Start();
        Run("wait 0.1");
        // Markups 101, 104 and 118 fill the three achievement labels in that order, none finished;
        // Play restarts in the same folder, so it reads this set and these prefs.
        Draw(0, 101, 104, 118);
        PlayerPrefs.SetInt("CumulativeKillSmallMonster", 40);
        PlayerPrefs.SetInt("CumulativeAttackCount", 99);
        Play("set Bullet 1", "set playLv 100");
        Run("wait 1.1");
        // Each label shows the goal, "==" and the progress: the one-run kill count starts at 0 and
        // the cumulative counts at the prefs set above.
        Assert.Equal("一局杀死10只小怪==0", Text("Achievement1_Label"));
        Assert.Equal("累积杀死50只小怪==40", Text("Achievement2_Label"));
        Assert.Equal("累积攻击100次==99", Text("Achievement3_Label"));
        Run("touch 320 800");
        // One attack takes 99 to 100 and finishes 118: its label and the tip switch to the done
        // text, one NewAchievement appears, and m_IsOk becomes 1 in both files while 101 stays 0.
        Assert.True(Until(() => Text("Achievement3_Label").StartsWith("完成"), 5));
        Assert.Equal("完成成就:累积攻击100次", Text("Achievement3_Label"));
        Assert.Equal("完成成就:累积攻击100次", Text("AchievementTip_Label"));
        Assert.Equal(1, Count("NewAchievement(Clone)"));
        Assert.Equal(1, IsOk("randomData.dat", 118));
        Assert.Equal(1, IsOk("gameData.dat", 118));
        Assert.Equal(0, IsOk("randomData.dat", 101));
        Assert.True(Pref("OneBureauKillSmallMonster") > 0);
        // The tip clears within 2.5 s.
        Assert.True(Until(() => Text("AchievementTip_Label") == "", 2.5f));
        Assert.Empty(Engine.Errors);
    }

    // SkillCanUse, Shield, DrawPngSprite, DrawPngSpriteSkillOver, AttackEffect, DranoVex_MagicPoofDestroy, NewAchievementDetroy;
    // Also: AttackEffect and SkillOver end on their last frame.
    [Fact]
    public void Job22_EffectsOfTheRunPlayTheirFramesAndGo()
    {
        Start();
        Run("wait 0.1");
        // At 99 attacks, the first shot finishes markup 118 and brings the NewAchievement clone
        // checked after the loop.
        Draw(0, 118);
        PlayerPrefs.SetInt("CumulativeAttackCount", 99);
        Play("set Bullet 1", "set playLv 100", "set Protect 1");
        var frames = new Dictionary<string, List<string>>();
        var over = Find<UISprite>("SkillOver");
        UISprite effect = null;
        var glint = new List<float>();
        Run("touch 320 800");
        // Full skill power from the start brings the ready effect into the frames recorded.
        StateMain.SkillPower = 1;
        // 120 frames is 4 s at 30 a second.
        for (int f = 0; f < 120; f++)
        {
            Engine.Step();
            // a sprite keeps the frame last set on it, also the one set in the frame its object goes
            Add(frames, "SkillOver", over.spriteName);
            // The cast to object tests the reference itself, because Unity's == reports a
            // destroyed object as null; effect keeps the first AttackEffect clone after it is
            // destroyed, so its last frame is still read.
            if ((object)effect == null && Host.Any("AttackEffect(Clone)") != null) effect = Find<UISprite>("AttackEffect(Clone)");
            if ((object)effect != null) Add(frames, "AttackEffect", effect.spriteName);
            Add(frames, "SkillWait", Find<UISprite>("SkillWait").spriteName);
            glint.Add(Find<UITexture>("SkillWaitTexture").alpha);
            if (Host.Any("RushCanUse(Clone)") != null) Add(frames, "RushCanUse", Find<UISprite>("RushCanUse(Clone)").spriteName);
            if (Host.Any("shield") != null) Add(frames, "shield", Find<UISprite>("shield").spriteName);
        }
        // SkillOver shows its six frames in order, and then its object is gone.
        Assert.Equal(Enumerable.Range(1, 6).Select(i => "SkillOver0" + i), frames["SkillOver"]);
        Assert.Null(Host.Any("SkillOver"));
        Assert.Contains(string.Join(" ", frames["AttackEffect"]), new[] { "a1 a2 a3 a4 a5 a6 a7", "b1 b2 b3 b4 b5 b6", "c01 c02 c03" });
        // A looping sprite must step from its last frame back to its first, such as 12 to 01 here,
        // x15 to x01 and fanghuzhao10 to fanghuzhao0 below.
        Assert.Contains("10 11 12 01 02", string.Join(" ", frames["SkillWait"]));
        // The glint's alpha reaches both 0 and 1 within the 4 s.
        Assert.Contains(0f, glint);
        Assert.Contains(1f, glint);
        Assert.Contains("x14 x15 x01 x02", string.Join(" ", frames["RushCanUse"]));
        Assert.Contains("fanghuzhao9 fanghuzhao10 fanghuzhao0 fanghuzhao1", string.Join(" ", frames["shield"]));

        var news = Host.Any("NewAchievement(Clone)");
        Assert.Equal(Vector3.one, news.transform.localScale);
        Run("send NewAchievement(Clone) ReverseAchievement");
        Assert.Equal(Vector3.zero, news.transform.localScale);
        Run("release", "tilt -5");
        // Tilting into obstacles brings a MagicPoof, and 2.1 s after levelling it is gone.
        Assert.True(Until(() => Count("DranoVex_MagicPoof(Clone)") > 0, 10));
        Run("tilt 0", "wait 2.1");
        Assert.Equal(0, Count("DranoVex_MagicPoof(Clone)"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Job09_GuideInTheRunWalksSteps4To7()
    {
        Play("set IsOKNewbieGuide 3");
        Run("wait 1");
        // Starting at step 3, the run moves the guide to 4 and turns off the pause button's
        // collider.
        Assert.Equal(4, Pref("IsOKNewbieGuide"));
        Assert.False(Host.Any("PauseButton").collider.enabled);
        Assert.True(Until(() => Active("ShouJi"), 3));
        // The ShouJi hint sets step 10, a tilt sets 11, and the run then halts at step 5 with the
        // finger and sprite "d".
        Assert.Equal(10, Pref("IsOKNewbieGuide"));
        Run("tilt 0.01", "wait 0.1");
        Assert.Equal(11, Pref("IsOKNewbieGuide"));
        Assert.True(Until(() => !StateMain.OnGame, 6));
        Run("wait 0.1");
        Assert.Equal(5, Pref("IsOKNewbieGuide"));
        Assert.True(Active("Finger"));
        Assert.Equal("d", Find<UISprite>("KillMonster").spriteName);
        Run("touch 320 800");
        // Holding fire reaches step 6 with the mask, sprite "j" and "100%" with no space; release
        // and a skill click end the guide at 7 and turn the pause collider back on.
        Assert.True(Until(() => Pref("IsOKNewbieGuide") == 6, 5));
        Assert.True(Active("GuideMask"));
        Assert.Equal("j", Find<UISprite>("KillMonster").spriteName);
        Assert.Equal("100%", Text("SkillNum_Label"));
        Run("release", "click SkillButton", "wait 0.1");
        Assert.Equal(7, Pref("IsOKNewbieGuide"));
        Assert.False(Active("GuideMask") || Active("Finger") || Active("KillMonster"));
        Assert.True(Host.Any("PauseButton").collider.enabled);
        Assert.Empty(Engine.Errors);
    }

    // ---- Rules ----

    [Theory]
    [InlineData(0, "pp")]
    [InlineData(1, "tp tp tp")]
    [InlineData(2, "4p 4p")]
    [InlineData(3, "2p1 2p2")]
    [InlineData(4, "bp")]
    public void EachWeaponFiresItsBullets(int weapon, string bullets)
    {
        Play("set Bullet " + weapon);
        Run("wait 0.6", "touch 320 800");
        Assert.True(Until(() => Engine.Live().Any(g => g.tag == "bullet"), 2));
        // Names are sorted so the check ignores spawn order; weapon 1, for example, fires three
        // tp.
        Assert.Equal(bullets, string.Join(" ", Engine.Live().Where(g => g.tag == "bullet").Select(g => g.name).OrderBy(n => n)));
    }

    [Fact]
    public void ReviveCosts1_2_4_4_6Diamonds_ThenTheNextDeathEndsTheRun()
    {
        // 20 diamonds cover all five revives: 20 - 1 - 2 - 4 - 4 - 6 leaves 3.
        Play("set heartNum 20", "set playLv 100");
        Run("wait 0.5");
        int diamonds = 20;
        foreach (int cost in new[] { 1, 2, 4, 4, 6 })
        {
            // The "g" key kills the girl at once.
            Run("key g");
            Assert.True(Active("RevivePanel"));
            Assert.Equal(cost.ToString(), Text("HeartNum_Label"));
            Run("click ReviveButton");
            Assert.Equal(diamonds -= cost, Pref("heartNum"));
            Assert.False(Active("RevivePanel"));
        }
        // The sixth death shows no panel and loads level 3 directly.
        Run("key g");
        Assert.Equal(3, Application.loadedLevel);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ABigObstacleEndsTheRun_ABoughtDeathRocketFliesFirstThenTheRevivePanel(bool rocket)
    {
        Play("set playLv 100", "set heartNum 10", "set DeathRush " + (rocket ? 1 : 0));
        Run("wait 0.1", "tilt -5");
        Assert.True(Until(() => Active("RevivePanel") || Active("wudi"), 20));
        // Hearts remaining show that the obstacle, not the loss of every heart, ended the run;
        // DeathRush is 0 afterwards in both cases.
        Assert.NotEqual("", Hearts());
        Assert.Equal(0, Pref("DeathRush"));
        if (rocket)
        {
            Assert.False(Active("RevivePanel"));
            Assert.True(StateMain.OnGame);
            // The rocket carries on at speed 30 for at least 7.5 s; by 8.1 s wudi is off, and then
            // the revive panel shows.
            Assert.Equal(30, StateMain.MapSpeed);
            Run("wait 7.5");
            Assert.False(Active("RevivePanel"));
            Run("wait 0.6");
            Assert.False(Active("wudi"));
        }
        Assert.True(Active("RevivePanel"));
        Assert.False(StateMain.OnGame);
        Assert.Equal("1", Text("HeartNum_Label"));
    }

    [Fact]
    public void AShieldAbsorbsTheFirstMonsterThatTouchesTheGirl()
    {
        Play("set Protect 1", "set playLv 1");
        Run("wait 0.1");
        Assert.NotNull(Host.Any("shield"));
        // The first monster to reach the girl takes the shield and leaves the full heart and Super
        // 0; a later hit still takes half a heart.
        Assert.True(Until(() => Host.Any("shield") == null, 15));
        Assert.Equal("H", Hearts());
        Assert.Equal(0, StateMain.Super);
        Assert.True(Until(() => Hearts() == "h", 20));
    }

    [Fact]
    public void EveryTwentyHitsShowTheComboCountFireworksAndTheirGold()
    {
        Play("set Bullet 1", "set playLv 100");
        Run("touch 320 800");
        var hit = Find<HitCountControl>("HitCount");
        Assert.True(Until(() => hit.m_HitCount >= 5, 20));
        // From five hits on, a combo sprite from these names shows.
        Assert.Contains(Find<UISprite>("ComboSprite").spriteName, new[] { "god", "killAll", "niu", "oh my god", "power", "sao", "shit", "tu" });
        Assert.True(Until(() => Active("FireWorks"), 25));
        // At 20 hits the fireworks show 20 on all three labels and play their sound; 1.9 s later
        // they are gone, and at least 20 coins arrive within 3 s.
        Assert.Equal("20", Text("Big_Label"));
        Assert.Equal("20", Text("HitCount_Label"));
        Assert.Equal("20", Text("AddGold_Label")); // the gold shown is the gold paid
        Assert.True(Find<AudioSource>("FireWorksAudio").isPlaying);
        int coins = StateMain.CoinNum;
        Run("wait 1.9");
        Assert.False(Active("FireWorks"));
        Assert.True(Until(() => StateMain.CoinNum >= coins + 20, 3));
    }

    // The rush reads playLv as the int it is, so a higher level rushes longer (5 s + 0.2 s a level).
    [Fact]
    public void RushLastsLongerAtAHigherLevel()
    {
        Play("set playLv 25");
        // Level 25 gives 5 + 0.2 x 25 = 10 s of rush: still on 9.5 s after the f key, off by 10.5
        // s, with the speed back at 12.
        Run("wait 0.5", "key f");
        Assert.True(Active("SpeedLine"));
        Assert.Equal(30, StateMain.MapSpeed);
        Run("wait 9.5");
        Assert.True(Active("SpeedLine"));
        Run("wait 1");
        Assert.False(Active("SpeedLine"));
        Assert.Equal(12, StateMain.MapSpeed);
    }

    // A death ends the star's triple score, whose timer it stops.
    [Fact]
    public void DeathEndsTheStarsTripleScore()
    {
        Play("set playLv 1", "set heartNum 10");
        Run("touch 320 800");
        // Fire is held at level 1 until a star is picked up; then tilting into a hit ends the run
        // while the triple is on.
        Assert.True(Until(() => StateMain.UseScere3, 12));
        Run("release", "tilt -5");
        Assert.True(Until(() => Active("RevivePanel"), 5));
        Run("click ReviveButton", "wait 6");
        Assert.False(StateMain.UseScere3);
    }

    // With a drawn set [finished, open, open] the first open entry is tracked and can finish.
    [Fact]
    public void AFinishedFirstEntryDoesNotHideTheNextOne()
    {
        Start();
        Run("wait 0.1");
        // Markup 101 is finished, so label one shows 114 and label two shows 118; the Fly start
        // rush takes the use count from 1 to 2 and finishes 114 in both files.
        Draw(1, 101, 114, 118);
        PlayerPrefs.SetInt("CumulativeUseOpeningRush", 1);
        Play("set Fly 1");
        Run("wait 1.1");
        Assert.Equal("完成成就:累积使用2次开局冲刺", Text("Achievement1_Label"));
        Assert.StartsWith("累积攻击100次==", Text("Achievement2_Label"));
        Assert.Equal(1, IsOk("randomData.dat", 114));
        Assert.Equal(1, IsOk("gameData.dat", 114));
    }

    // A collected coin raises the drawn coin achievements.
    [Fact]
    public void ACollectedCoinRaisesTheDrawnCoinAchievements()
    {
        Start();
        Run("wait 0.1");
        Draw(0, 107, 108, 101);
        Play("set Bullet 1", "set playLv 100");
        Run("wait 1", "touch 320 800");
        Assert.True(Until(() => StateMain.CoinNum > 0, 8));
        // Both coin prefs equal the run's coins, and the one-run coin label shows a progress of at
        // least 1.
        Assert.Equal(StateMain.CoinNum, Pref("OneBureauGetMoney"));
        Assert.Equal(StateMain.CoinNum, Pref("CumulativeGetMoney"));
        Run("wait 1");
        Assert.Matches("^一局拿到50个金币==[1-9]", Text("Achievement1_Label"));
    }

    // The ice bullets turn toward the monster nearest the girl.
    [Fact]
    public void IceBulletsHomeOnTheNearestMonster()
    {
        Play("set Bullet 1", "set playLv 100");
        Assert.True(Until(() => StateMain.MonsterList.Count > 0, 5));
        Run("wait 0.5", "touch 320 800");
        // The middle ice bullet is the one tp with a yaw of 0; Single throws if there is none or
        // more than one.
        var middle = Engine.Live().Single(g => g.name == "tp" && g.transform.eulerAngles.y == 0);
        var girl = Host.Any("Gril002Use").transform.position;
        // The target is the listed monster nearest the girl at the moment of firing.
        var target = StateMain.MonsterList.Cast<GameObject>().OrderBy(m => (m.transform.position - girl).magnitude).First();
        for (int f = 0; f < 5; f++) Engine.Step();
        Assert.True(middle != null);
        // Five frames later the bullet is more than 0.3 in x on the target's side.
        Assert.True(middle.transform.position.x * Math.Sign(target.transform.position.x) > 0.3f);
    }
}
