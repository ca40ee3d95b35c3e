// Level 2 "Game": the run — map tiles, the girl and her camera, monsters, obstacles, props, bullets, the in-game UI.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The labels, sprites and buttons of the in-game UI hang under this root, while the map, the girl,
/// the spawner and the enemy parent are built without a parent.
/// </summary>
public static class GameLevel
{
    public static void Build()
    {
        var root = Scene.Obj("UI Root");

        // Sounds
        var audios = Scene.Obj("Audios");
        // AudioControl gets the music source and the named sound sources as fields. The three
        // sounds held only in locals (getProp, shoot, props) reach it solely through
        // m_SoundSources below.
        var ac = Scene.Add<AudioControl>(audios);
        ac.m_MusicSources = Scene.Sound("BackgroundMusic", audios);
        // Only the music and the prop-pickup sound get tags here. The other sounds are reached
        // through fields or the sound array.
        ac.m_MusicSources.tag = "AudioBackground";
        var getProp = Scene.Sound("GetPropAudio", audios);
        getProp.tag = "AudioGetProp";
        var shoot = Scene.Sound("ShootAudio", audios);
        var props = Scene.Sound("PropsAudio", audios);
        ac.beat_b = Scene.Sound("beat_b", audios);
        ac.beat_f = Scene.Sound("beat_f", audios);
        ac.beat_r = Scene.Sound("beat_r", audios);
        ac.beat_y = Scene.Sound("beat_y", audios);
        ac.audioGlod = Scene.Sound("GoldAudio", audios);
        ac.girlO = Scene.Sound("GirlAudio", audios);
        ac.monsterRun = Scene.Sound("MonsterRunAudio", audios);
        ac.countDown = Scene.Sound("CountDownAudio", audios);
        ac.yanhua = Scene.Sound("FireWorksAudio", audios);
        ac.ddwen = Scene.Sound("WarningAudio", audios);
        ac.maxSkill = Scene.Sound("MaxSkillAudio", audios);
        // The array has fourteen entries: the eleven AudioControl sound fields in the order they
        // were assigned, then getProp, shoot and props. The music source is kept out of this
        // array.
        ac.m_SoundSources = new[] { ac.beat_b, ac.beat_f, ac.beat_r, ac.beat_y, ac.audioGlod, ac.girlO, ac.monsterRun, ac.countDown,
            ac.yanhua, ac.ddwen, ac.maxSkill, getProp, shoot, props };

        // Prefabs: coin, effects, bullets, monsters, obstacles, props
        var coin = Scene.Obj("coin", null, "gold");
        Scene.Add<Gold>(coin);
        Scene.Prefab(coin);
        var hitEffect = Scene.Obj("AttackEffect");
        // The AttackEffect and the UISprite it is given sit on the same object.
        Scene.Add<AttackEffect>(hitEffect).SkillWaitSprite = Scene.Add<UISprite>(hitEffect);
        Scene.Prefab(hitEffect);
        var poof = Scene.Obj("DranoVex_MagicPoof");
        Scene.Add<DranoVex_MagicPoofDestroy>(poof);
        Scene.Prefab(poof);
        var shield = Scene.Obj("Shield");
        Scene.Add<Shield>(shield).skillcan = Scene.Add<UISprite>(shield);
        Scene.Prefab(shield);
        var rushCan = Scene.Obj("RushCanUse");
        Scene.Add<SkillCanUse>(rushCan).skillcan = Scene.Add<UISprite>(rushCan);
        Scene.Prefab(rushCan);
        var newAchievement = Scene.Obj("NewAchievement");
        // Unlike the Tween helper, this TweenScale is not switched off here; it only gets a start
        // scale of zero.
        Scene.Add<TweenScale>(newAchievement).from = Vector3.zero;
        Scene.Add<NewAchievementDetroy>(newAchievement);
        Scene.Prefab(newAchievement);

        // Each call builds a separate bullet prefab tagged "bullet", whose PigShoot shares the
        // coin and hit-effect prefabs. Each of the five MapControl bullet slots below gets its own
        // prefab.
        System.Func<string, GameObject> bullet = name =>
        {
            var b = Scene.Obj(name, null, "bullet");
            var ps = Scene.Add<PigShoot>(b);
            ps.Coin = coin;
            ps.hitEnemyAnimation = hitEffect;
            Scene.Body(b, 0.25f, true);
            return Scene.Prefab(b);
        };
        // The first argument becomes the object's name and the second its tag, e.g.
        // monster("SmallPorket", "enemyS"). Each monster gets an Animator and an EnemyControl that
        // points at the shared poof prefab.
        System.Func<string, string, GameObject> monster = (name, tag) =>
        {
            var m = Scene.Obj(name, null, tag);
            Scene.Add<Animator>(m);
            Scene.Add<EnemyControl>(m).DranoVex_MagicPoof = poof;
            Scene.Body(m, 1f);
            return Scene.Prefab(m);
        };
        System.Func<string, string, GameObject> obstacle = (name, tag) =>
        {
            // The obstacle is moved to x = 1.2 before Scene.Prefab is called, so the offset is set
            // when the prefab is made.
            var o = Scene.At(Scene.Obj(name, null, tag), 1.2f, 0, 0);
            Scene.Body(o, 0.5f);
            return Scene.Prefab(o);
        };
        // The one argument serves as both name and tag: prop("Star") gives an object named and
        // tagged "Star".
        System.Func<string, GameObject> prop = tag =>
        {
            var p = Scene.Obj(tag, null, tag);
            Scene.Body(p, 0.3f);
            return Scene.Prefab(p);
        };
        var small = monster("SmallPorket", "enemyS");
        var medium = monster("MediumPorket", "enemyM");
        var large = monster("LargePorket", "enemyL");
        var fly = monster("FlyPorket", "enemyF");

        // Track: the enemy parent, the map tiles (the first at the origin), the obstacles and props that move with them
        var enemyParent = Scene.Obj("EnemyParent");
        var maps = Scene.Obj("Maps");
        var mc = Scene.Add<MapControl>(maps);
        // The loop writes mc.Maps[0] to mc.Maps[9], so the Maps array must already have at least
        // ten slots. The "00" format pads the number, giving CJ-01 for i = 0 and CJ-10 for i = 9.
        // The last argument is true only for the first tile.
        for (int i = 0; i < 10; i++) mc.Maps[i] = Scene.Obj("CJ-" + (i + 1).ToString("00"), maps, null, i == 0);
        // The same enemyParent object is handed to MapControl, BarricadesControl,
        // PropProductionControl and NewEnemy.
        mc.enemyParent = enemyParent;
        mc.pig = bullet("ShootPig");
        mc.pigIce = bullet("ShootPigAniIce");
        mc.pigFire = bullet("ShootPigAniFire");
        mc.pigLighting = bullet("ShootPigAniLighting");
        mc.pigBig = bullet("ShootPigBig");
        mc.musicShoot = shoot;
        mc.timeg = Scene.Label("Time_Label", root);
        mc.shaguai = Scene.Label("Kill_Label", root);

        var bc = Scene.Add<BarricadesControl>(Scene.Obj("BarricadesControl"));
        bc.enemyParent = enemyParent;
        // There are five obstacle prefabs in list order: 01, 02 and 04 are tagged BarricadesSmall,
        // and 03 and 05 are tagged Barricades.
        bc.m_BarricadeList = new List<GameObject> { obstacle("Barricades01", "BarricadesSmall"), obstacle("Barricades02", "BarricadesSmall"),
            obstacle("Barricades03", "Barricades"), obstacle("Barricades04", "BarricadesSmall"), obstacle("Barricades05", "Barricades") };

        var ppc = Scene.Add<PropProductionControl>(Scene.Obj("PropProduction"));
        ppc.m_Star = prop("Star");
        ppc.m_Superman = prop("Superman");
        ppc.m_Vehicles = prop("Vehicles");
        ppc.m_MoveParent = enemyParent;

        // The girl: model with the Animator, rocket, camera behind and above, the shooting pig "project"
        var girl = Scene.Obj("Gril002Use");
        // The girl gets the same extra true flag as the bullets, while monsters, obstacles and
        // props are built without it.
        Scene.Body(girl, 0.5f, true);
        var nv = Scene.Obj("nv-all", girl);
        Scene.Add<Animator>(nv);
        // The rocket and the camera are children of the girl, given local offsets before the girl
        // herself is moved at the end of this section, so moving her carries them along.
        var huojian = Scene.At(Scene.Obj("huojian", girl), 0, 0.6f, -8);
        var camera = Scene.At(Scene.Obj("MainCamera", girl, "MainCamera"), 0, 5.5f, -7.5f);
        Scene.Add<Camera>(camera);
        // The "project" child carries its own PigShoot, wired to the same coin and hit-effect
        // prefabs as the bullet prefabs.
        var project = Scene.Obj("project", girl, "Fproject");
        var pps = Scene.Add<PigShoot>(project);
        pps.Coin = coin;
        pps.hitEnemyAnimation = hitEffect;
        mc.Girl = girl;

        var gr = Scene.Add<GirlRun>(girl);
        gr.audioGold = ac.audioGlod;
        gr.huojian = huojian;
        // FlyCamera is a second placed child with no Camera component added here. The MainCamera
        // child that has the Camera is passed separately as cameraMain.
        gr.camera = Scene.At(Scene.Obj("FlyCamera", girl), 0, 0.7f, 2.7f);
        gr.cameraMain = camera;

        var pd = Scene.Add<PlayerDeath>(girl);
        // BarricadesControl reaches the girl's PlayerDeath through this reference.
        bc.m_PlayerDeath = pd;
        pd.camera = camera;
        pd.audioProps = props;
        // The five model parts come from Part, so each one carries a Renderer.
        pd.hair = Part("hair", nv);
        pd.body = Part("body", nv);
        pd.bodydown = Part("bodydown", nv);
        pd.shose = Part("shose", nv);
        pd.face = Part("face", nv);
        pd.wudi = Scene.Obj("wudi", girl);
        pd.shield = shield;
        pd.rushCanUse = rushCan;
        // Glint is built without a parent and is kept only as a prefab.
        pd.glint = Scene.Prefab(Scene.Sprite("Glint", null).gameObject);
        // This SkillOver is a parentless prefab. The SkillOver built later under the skill button
        // is a separate scene object, and its return value is not kept.
        pd.skillOver = Scene.Prefab(SkillOver(null));
        pd.m_DranoVexMagicPoof = poof;
        // The girl is moved to z = -90 only after all her children exist. The NewEnemy spawner
        // below is placed at the same z.
        Scene.At(girl, 0, 0, -90);

        // Monster spawner beside the girl
        var ne = Scene.Add<NewEnemy>(Scene.At(Scene.Obj("NewEnemy"), 0, 0, -90));
        ne.enemyParent = enemyParent;
        // rmPig refers to the spawner's own object.
        ne.rmPig = ne.gameObject;
        ne.SmallPorket = small;
        ne.MediumPorket = medium;
        ne.LargePorket = large;
        ne.FlyPorket = fly;
        // The array has six entries, with the small and medium prefabs listed twice each.
        ne.standEnemy = new[] { small, medium, large, fly, small, medium };
        ne.aLotsOf = Scene.Sprite("ALotsOf", root).gameObject;
        // The warning sprite gets a disabled TweenScale that starts from zero scale.
        Tween(ne.aLotsOf).from = Vector3.zero;
        ne.chuguai = Scene.Label("ChuGuai_Label", root);

        // Achievements of the run
        var situation = Scene.Add<AchievementSituation>(Scene.Obj("AchievementSituation", null, "AchievementSituation"));
        var ra = Scene.Add<RandomAchievement>(Scene.Obj("RandomAchievement", root));
        ra.m_AchievementName = new[] { Scene.Label("Achievement1_Label", root), Scene.Label("Achievement2_Label", root), Scene.Label("Achievement3_Label", root) };
        ra.m_Tip = Scene.Label("AchievementTip_Label", root);
        // The tip's tween is off until played. When it finishes, NGUI's callWhenFinished sends the
        // message FontScale to the RandomAchievement object.
        var tip = Tween(ra.m_Tip.gameObject);
        tip.eventReceiver = ra.gameObject;
        tip.callWhenFinished = "FontScale";
        ra.m_AchievementSituation = situation;
        // New-achievement popups use the prefab built above and the UI root as their parent.
        ra.m_Parent = root;
        ra.m_NewAchievementPre = newAchievement;

        // HUD: distance, coins, skill bar and button, hearts, combo
        var gc = Scene.Add<GameControl>(Scene.Obj("GameControl", root));
        // The distance and gold labels both start with the text 0.
        gc.Mm = Scene.Label("Distance_Label", root, "0");
        gc.Gold = Scene.Label("Gold_Label", root, "0");
        gc.SkillBar = Scene.Sprite("SkillBar", root);
        gc.skillNum = Scene.Label("SkillNum_Label", root);
        var skill = Scene.Button("SkillButton", root);
        pd.btnRushV = skill;
        // SkillWait holds the UISprite for DrawPngSprite, and the UITexture sits on a child of its
        // own.
        var wait = Scene.Obj("SkillWait", skill);
        var dps = Scene.Add<DrawPngSprite>(wait);
        dps.SkillWaitSprite = Scene.Add<UISprite>(wait);
        dps.tex = Scene.Obj("SkillWaitTexture", wait).AddComponent<UITexture>();
        SkillOver(skill);

        var hp = Scene.Add<HPControl>(Scene.Obj("HP", root));
        // Six half-heart and six full-heart sprites sit in parallel arrays, where index i pairs
        // HalfHeart i with Heart i. Here they stay active and untagged.
        hp.m_Checkmark1s = new GameObject[6];
        hp.m_Checkmark2s = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            hp.m_Checkmark1s[i] = Scene.Sprite("HalfHeart" + i, hp.gameObject).gameObject;
            hp.m_Checkmark2s[i] = Scene.Sprite("Heart" + i, hp.gameObject).gameObject;
        }
        pd.m_HPControl = hp;

        var hit = Scene.Add<HitCountControl>(Scene.Obj("HitCount", root));
        hit.m_HitCountLabel = Scene.Label("HitCount_Label", hit.gameObject);
        // Each combo sprite carries the disabled TweenScale added by ComboSprite.
        hit.ComboSprite = ComboSprite("ComboSprite", root);
        hit.ComboSpriteD = ComboSprite("ComboSpriteD", root);
        hit.CSD1 = ComboSprite("CSD1", root);
        hit.CSD2 = ComboSprite("CSD2", root);
        hit.CSD3 = ComboSprite("CSD3", root);
        hit.Big = Scene.Label("Big_Label", root);
        // The Big label gets a disabled TweenScale, and the returned tween is not kept.
        Tween(hit.Big.gameObject);
        hit.fireWorks = Scene.Obj("FireWorks", root);
        // This label is stored in no field, so its tag is the only handle on it.
        Scene.Label("AddGold_Label", root).tag = "AddGold";

        pd.speedLine = Scene.Obj("SpeedLine", root);
        pd.ShouJi = Scene.Obj("ShouJi", root);
        pd.ShouJiD = Scene.Sprite("ShouJiD", pd.ShouJi).gameObject;
        pd.bloodHit = Scene.Sprite("BloodHit", root);
        // The blood overlay starts fully transparent.
        pd.bloodHit.alpha = 0;
        pd.m_SMZFTip = Scene.Label("SMZFTip_Label", root);

        // Revive panel (starts hidden): diamonds asked, countdown, revive button
        var revive = Scene.Obj("RevivePanel", root, null, false);
        pd.revivePanel = revive;
        pd.heartNum = Scene.Label("HeartNum_Label", revive);
        // The countdown label starts with the text 5.
        pd.TimeDaoLabel = Scene.Label("TimeDao_Label", revive, "5");
        pd.SpriteHeart = Scene.Button("ReviveButton", revive);
        Scene.Sprite("ReviveBackground", pd.SpriteHeart);

        // Pause button and panel (starts hidden): continue, main, restart, music, sound
        var po = Scene.Add<PlayersOperation>(Scene.Obj("PlayersOperation", root));
        po.AC = ac;
        po.BtnPause = Scene.Button("PauseButton", root);
        Scene.Sprite("PauseBackground", po.BtnPause);
        po.PausePanel = Scene.Obj("PausePanel", root, null, false);
        // PlayersOperation and PlayerDeath both hold this same revive panel object.
        po.RevivePanel = revive;
        po.goOnButton = Scene.Button("GoOnButton", po.PausePanel);
        po.mainPanelButton = Scene.Button("MainButton", po.PausePanel);
        po.reGameButton = Scene.Button("ReGameButton", po.PausePanel);
        po.m_MusicButton = Scene.Button("MusicButton", po.PausePanel);
        po.m_MusicBg = Scene.Sprite("MusicOff", po.m_MusicButton);
        po.m_SoundButton = Scene.Button("SoundButton", po.PausePanel);
        po.m_SoundBg = Scene.Sprite("SoundOff", po.m_SoundButton);
        po.m_GamePauseTime = Scene.Label("PauseTime_Label", root);

        // The guide's Game steps; the skill button also reaches SkillOnClick
        var guideGo = Scene.Obj("NewbieGuide", root);
        var guide = Scene.Add<NewbieGuide>(guideGo);
        guide.m_Finger = Scene.Obj("Finger", root, null, false);
        guide.m_KillMonster = Scene.Sprite("KillMonster", root).gameObject;
        // These are empty arrays, not null, for the guide's sprite and label lists.
        guide.m_PulicSprite = new UISprite[0];
        // The pause button's UIButton is the one public button handed to the guide in this level.
        guide.m_PulicButton = new[] { po.BtnPause.GetComponent<UIButton>() };
        guide.m_Message = Scene.Label("GuideMessage_Label", root);
        guide.m_GameMask = Scene.Obj("GuideMask", root, null, false);
        guide.m_UILabel1 = new UILabel[0];
        // The skill button is wired by method name to SkillOnClick on the guide's object.
        Scene.Wire(skill, guideGo, "SkillOnClick");
    }

    // A part of the girl's model, with the renderer whose colour blinks.
    static GameObject Part(string name, GameObject parent)
    {
        var p = Scene.Obj(name, parent);
        // The Renderer is added with AddComponent directly, not through Scene.Add.
        p.AddComponent<Renderer>();
        return p;
    }

    // A tween as a scene holds it: off until played.
    static TweenScale Tween(GameObject go)
    {
        // This uses AddComponent rather than Scene.Add, and it returns the tween so callers can
        // set its from value or its finish event.
        var t = go.AddComponent<TweenScale>();
        t.enabled = false;
        return t;
    }

    /// <summary>
    /// Builds a sprite under parent with a disabled TweenScale from Tween. Only the sprite is
    /// returned, not the tween.
    /// </summary>
    static UISprite ComboSprite(string name, GameObject parent)
    {
        var s = Scene.Sprite(name, parent);
        Tween(s.gameObject);
        return s;
    }

    // The ring shown once a skill is over: six frames, then gone.
    static GameObject SkillOver(GameObject parent)
    {
        var go = Scene.Obj("SkillOver", parent);
        // The DrawPngSpriteSkillOver and the UISprite it draws into share one object.
        Scene.Add<DrawPngSpriteSkillOver>(go).SkillOverSprite = Scene.Add<UISprite>(go);
        return go;
    }
}
