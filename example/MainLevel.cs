// Level 0 "Main": the menus (logo, daily login, main menu, settings, about, achievements, shop, info, props, guide).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class MainLevel
{
    public static void Build()
    {
        var root = Scene.Obj("UI Root");
        var bg = Scene.Sprite("MainBg", root, "bg").gameObject;
        // ScaleObject sits on the root, and m_Gos holds only the background sprite.
        Scene.Add<ScaleObject>(root).m_Gos = new List<GameObject> { bg };
        Scene.Add<PurchaseProxy>(Scene.Obj("PurchaseProxy"));
        Scene.Add<StateMain>(Scene.Obj("StateMain"));
        Scene.Add<EXP>(Scene.Obj("EXP"));
        Scene.Add<RandomProps>(Scene.Obj("RandomProps"));
        var music = Scene.Sound("BackgroundMusic", root);
        var debug = Scene.Obj("Debug", root);
        Scene.Add<SaveJson>(debug);
        Scene.Add<NONE>(debug);
        var model = Scene.Obj("Model", root);
        Scene.Add<FbxControl>(model);
        Scene.Add<SelfTurn>(model);
        var light = Scene.Obj("Light", model);
        Scene.Add<Renderer>(light);
        // Three textures named Light1 to Light3, in that order, fill ttLighting on the Light
        // object, which also carries a Renderer.
        Scene.Add<ModelsChangeTexture>(light).ttLighting = new[] { new Texture2D { name = "Light1" }, new Texture2D { name = "Light2" }, new Texture2D { name = "Light3" } };

        // The mask and the top bar, which holds the gold and diamond counts, start inactive.
        var mask = Scene.Obj("Mask", root, null, false);
        var top = Scene.Obj("TopAnchor", root, null, false);
        var glodCount = Scene.Label("GlodCount", top);
        var diamondCount = Scene.Label("DiamondCount", top);
        var addGlod = Scene.Button("AddGlodButton", top);
        var addDiamond = Scene.Button("AddDiamondButton", top);

        // Main menu
        var menu = Scene.Obj("MainMenu", root);
        var start = Scene.Button("StartButton", menu);
        var seting = Scene.Button("SetingButton", menu);
        var about = Scene.Button("AboutButton", menu);
        var achieve = Scene.Button("AchievementButton", menu);
        // The animation and red-point markers are children of the achievement button and start
        // inactive. The red point is later handed to the guide.
        var btnAnim = Scene.Obj("AchievementAnim", achieve, null, false);
        var redPoint = Scene.Obj("RedPoint", achieve, null, false);
        var shop = Scene.Button("ShopButton", menu);
        var info = Scene.Button("InfoButton", menu);
        var leader = Scene.Button("LeaderboardButton", menu);
        // The leaderboard button is handed to a GameCenterControl that lives on its own object.
        Scene.Add<GameCenterControl>(Scene.Obj("GameCenterControl")).m_LeaderboardButton = leader;

        // Daily login
        var loginPanel = Scene.Obj("EveryDayLoginPanel", root);
        var reward = Scene.Button("Reward", loginPanel);
        var closeLogin = Scene.Button("CloseLogin", loginPanel);
        var glod = Scene.Obj("Glod");
        // The Glod prefab holds three coins, Coin0 to Coin2, each with a Rigidbody whose gravity
        // is turned off.
        for (int i = 0; i < 3; i++) Scene.Add<Rigidbody>(Scene.Obj("Coin" + i, glod)).useGravity = false;
        Scene.Prefab(glod);
        var edl = Scene.Add<EveryDayLogin>(Scene.Obj("EveryDayLogin", root));
        edl.curGreen = Scene.Sprite("CurGreen", loginPanel).gameObject;
        edl.spriteGreen = Scene.Sprite("SpriteGreen", loginPanel).gameObject;
        edl.spriteYellow = Scene.Sprite("SpriteYellow", loginPanel).gameObject;
        edl.m_EveryDayLoginPanel = loginPanel;
        edl.m_Reward = reward;
        edl.m_Glod = glod;
        edl.m_Parent = loginPanel.transform;
        // m_Pos is the fixed vector (0, 200, 0), and the coins' parent is the login panel.
        edl.m_Pos = new Vector3(0, 200, 0);
        // The coin sound becomes a prefab, and the field keeps that prefab's AudioSource.
        edl.m_AudioSource = Scene.Prefab(Scene.Sound("CoinSound").gameObject).GetComponent<AudioSource>();

        // Settings
        var setingPanel = Scene.Obj("SettingPanel", root);
        var sc = Scene.Add<SetingControl>(setingPanel);
        var musicSlider = Scene.Obj("MusicSlider", setingPanel);
        var soundSlider = Scene.Obj("SoundSlider", setingPanel);
        sc.m_Music = Scene.Add<UISlider>(musicSlider);
        sc.m_Sound = Scene.Add<UISlider>(soundSlider);
        // The slider objects also serve as the music and sound buttons.
        sc.m_MusicButton = musicSlider;
        sc.m_SoundButton = soundSlider;
        sc.m_BackgroundMusic = music;
        // m_NoFind2 is an empty array here; m_NoFind is filled once the shop's buy buttons exist.
        sc.m_NoFind2 = new UIPlaySound[0];
        var setingBack = Scene.Button("SetingBack", setingPanel);
        // Spring places the settings panel at the origin, and its SpringPosition target is that
        // same point.
        Spring(setingPanel, 0, 0);

        // Start-up logo: the first TweenAlpha fades it in, the second (enabled after the wait) fades it out
        var logoPanel = Scene.Obj("GameLogo", root);
        var logo = Scene.Button("Logo", logoPanel);
        // This line needs Scene.Button to have given the logo a UISprite. The logo starts fully
        // transparent.
        logo.GetComponent<UISprite>().alpha = 0;
        Scene.Add<GameLogoFade>(logo);
        var fadeIn = Scene.Add<TweenAlpha>(logo);
        fadeIn.from = 0; fadeIn.to = 1;
        var fadeOut = Scene.Add<TweenAlpha>(logo);
        fadeOut.from = 1; fadeOut.to = 0; fadeOut.enabled = false;

        // Prompt window shared by the shop, info and props
        var promp = Scene.Obj("PrompMessagePanel", root);
        var prompChild = Scene.Obj("PrompMessage", promp);
        // Both shortage messages start hidden inside the shared prompt child, and so does the
        // weapons message.
        Scene.Label("BuyGlodMessage", prompChild, "金币不足").gameObject.SetActive(false);
        Scene.Label("BuyDiamondMessage", prompChild, "钻石不足").gameObject.SetActive(false);
        var weaponsMsg = Scene.Obj("BuyWeaponsMessage", prompChild, null, false);
        var weaponsIcon = Scene.Sprite("WeaponesIcon", weaponsMsg);
        var promptClose = Scene.Button("CloseButton", promp);
        // The whole prompt panel starts at zero scale, with a disabled TweenScale from zero.
        Pop(promp);

        // Achievements
        var achPanel = Scene.Obj("AchievementPanel", root);
        var ac = Scene.Add<AchievementControl>(achPanel);
        // This is the template row for the achievement list. Only its NO button stays active;
        // Receive and OK start hidden.
        var achBtn = Scene.Obj("AchievementBtn");
        Scene.Label("AchievementName_Label", achBtn);
        Scene.Label("GlodCount_Label", achBtn);
        Scene.Label("Markup_Label", achBtn);
        Scene.Button("Receive_Button", achBtn).SetActive(false);
        Scene.Button("OK_Button", achBtn).SetActive(false);
        Scene.Button("NO_Button", achBtn);
        Scene.Prefab(achBtn);
        ac.m_Btn = achBtn;
        // Rows are parented to the Grid child and use unit scale.
        ac.m_Parent = Scene.Obj("Grid", achPanel).transform;
        ac.m_Scale = Vector3.one;
        ac.m_BtnAnim = btnAnim;
        var achBack = Scene.Button("AchievementBack", achPanel);
        // The achievement panel is parked at x = -2000, y = -75, and its SpringPosition target is
        // that same point.
        Spring(achPanel, -2000, -75);

        // Shop: weapons, gold and diamond tabs; names after '_' are what ShopControl reads
        var shopPanel = Scene.Obj("ShopPanel", root);
        var shopC = Scene.Add<ShopControl>(shopPanel);
        var weaponsTab = Scene.Button("WeaponsButton", shopPanel);
        // The weapons tab starts hidden, though it is still wired to ShowWeaponsGrid below.
        weaponsTab.SetActive(false);
        var glodTab = Scene.Button("GlodButton", shopPanel);
        var diamondsTab = Scene.Button("DiamondsButton", shopPanel);
        var shopBack = Scene.Button("ShopBack", shopPanel);
        var weapons = Scene.Obj("WeaponsPanel", shopPanel);
        // Only the weapons grid starts active; the gold and diamond grids start hidden.
        var glodPanel = Scene.Obj("GlodPanel", shopPanel, null, false);
        var diamondsPanel = Scene.Obj("DiamondsPanel", shopPanel, null, false);
        var looks = new List<GameObject>();
        // Each weapon gets an Item_ button and an Equip_ button labelled 装备, and every weapon
        // except FeiTian also gets Buy_ and Look_. So looks collects five Item_ and four Look_
        // buttons, nine in all.
        foreach (var w in new[] { "FeiTian", "PiLi", "BingXin", "LeiHuang", "JuWuBa" })
        {
            looks.Add(Scene.Button("Item_" + w, weapons, "WeaponsItem"));
            if (w != "FeiTian")
            {
                Scene.Button("Buy_" + w, weapons, "WuQiPanelBuyButton");
                looks.Add(Scene.Button("Look_" + w, weapons, "WuQiPanelLookButton"));
            }
            Scene.Label("Label", Scene.Button("Equip_" + w, weapons, "WuQiPanelEquipButton"), "装备");
        }
        // One button is made per amount and named from it: 6000 gives Gold_6000 and 20 gives
        // Diamond_20. The arrays keep the order of the amounts.
        shopC.m_BuyGlodButtons = new[] { 6000, 15000, 50000, 300000 }.Select(n => Scene.Button("Gold_" + n, glodPanel)).ToArray();
        shopC.m_BuyDiamondButtons = new[] { 20, 45, 95, 200 }.Select(n => Scene.Button("Diamond_" + n, diamondsPanel)).ToArray();
        // The array has eight entries, the four gold buttons then the four diamond buttons. A
        // button without a UIPlaySound gives a null entry, since GetComponent returns null.
        sc.m_NoFind = shopC.m_BuyGlodButtons.Concat(shopC.m_BuyDiamondButtons).Select(b => b.GetComponent<UIPlaySound>()).ToArray();
        shopC.m_GlodCount = glodCount;
        shopC.m_DiamondCount = diamondCount;
        shopC.m_PrompMessagePanel = promp;
        shopC.m_WeaponesIcon = weaponsIcon;

        var wInfo = Scene.Obj("WeaponesInfoPanel", root);
        shopC.m_FeiTianInfoPanel = Scene.Obj("FeiTianInfo", wInfo);
        shopC.m_PiLiInfoPanel = Scene.Obj("PiLiInfo", wInfo);
        shopC.m_BingXinInfoPanel = Scene.Obj("BingXinInfo", wInfo);
        shopC.m_LeiHuangInfoPanel = Scene.Obj("LeiHuangInfo", wInfo);
        shopC.m_JuWuBaInfoPanel = Scene.Obj("JuWuBaInfo", wInfo);
        var wInfoBack = Scene.Button("WeaponesInfoBack", wInfo);
        // Only the shop and weapon-info springs are kept. For example, the shop panel sits at
        // (-2000, -108, 0), which is also its spring target.
        shopC.m_ShopPanelSP = Spring(shopPanel, -2000, -108);
        shopC.m_WeaponsInfoPanelSP = Spring(wInfo, -2000, 8.3f);

        // Player info and level up
        var infoPanel = Scene.Obj("InfoPanel", root);
        var mi = Scene.Add<MyInfo>(infoPanel);
        mi.lv = Scene.Label("Lv", infoPanel);
        mi.skill1 = Scene.Label("Skill1", infoPanel);
        mi.skill2 = Scene.Label("Skill2", infoPanel);
        mi.skill3 = Scene.Label("Skill3", infoPanel);
        mi.skill4 = Scene.Label("Skill4", infoPanel);
        mi.skill1Slider = Scene.Add<UISlider>(Scene.Obj("Skill1Slider", infoPanel));
        mi.skill2Slider = Scene.Add<UISlider>(Scene.Obj("Skill2Slider", infoPanel));
        mi.skill3Slider = Scene.Add<UISlider>(Scene.Obj("Skill3Slider", infoPanel));
        mi.skill4Slider = Scene.Add<UISlider>(Scene.Obj("Skill4Slider", infoPanel));
        mi.score = Scene.Label("Score", infoPanel);
        mi.gold = Scene.Label("Gold", infoPanel);
        mi.needGold = Scene.Label("NeedGold", infoPanel);
        mi.bg = Scene.Sprite("InfoBg", infoPanel);
        Scene.Label("Up_Label", Scene.Button("ButtonUP", infoPanel), "升级");
        mi.prompMessageChild = prompChild.transform;
        mi.m_UpLevelEffect = Scene.Prefab(Scene.Obj("UpLevelEffect"));
        mi.m_UpLevelParent = infoPanel.transform;
        // Six inactive pairs are tagged halfheart and heart, with White i and Red i sharing index
        // i. This is the HPControl later given to GUIPublicEvent.
        var hp = Scene.Add<HPControl>(Scene.Obj("Hearts", infoPanel, "HPControl"));
        hp.m_Checkmark1s = new GameObject[6];
        hp.m_Checkmark2s = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            hp.m_Checkmark1s[i] = Scene.Sprite("White" + i, hp.gameObject, "halfheart").gameObject;
            hp.m_Checkmark2s[i] = Scene.Sprite("Red" + i, hp.gameObject, "heart").gameObject;
            hp.m_Checkmark1s[i].SetActive(false);
            hp.m_Checkmark2s[i].SetActive(false);
        }
        var infoBack = Scene.Button("InfoBack", infoPanel);
        Spring(infoPanel, -2000, 62);

        // Props (before a run)
        var propPanel = Scene.Obj("PropPanel", root);
        var mp = Scene.Add<MyProps>(propPanel);
        mp.prop1 = Scene.Label("MysteryNum", propPanel);
        mp.prop2 = Scene.Label("FlyNum", propPanel);
        mp.prop3 = Scene.Label("ProtectNum", propPanel);
        mp.prop5 = Scene.Label("DeathRushNum", propPanel);
        mp.button1 = Scene.Button("BuyMystery", propPanel);
        mp.button2 = Scene.Button("BuyFly", propPanel);
        mp.button3 = Scene.Button("BuyButton", propPanel);
        mp.button5 = Scene.Button("BuyDeathRush", propPanel);
        mp.randomProps = Scene.Label("RandomPropsName", propPanel);
        // MyProps shares the prompt child with MyInfo.
        mp.m_PrompMessageChild = prompChild.transform;
        mp.m_ShopPanels = shopPanel;
        mp.m_Tips = Scene.Obj("Tips", propPanel);
        mp.m_Tips2Sprite = Scene.Sprite("Tips2", propPanel);
        mp.m_Tips2Label = Scene.Label("Tips2Label", propPanel);
        // Both tip widgets start transparent, each with a disabled TweenAlpha from 0.
        Fade(mp.m_Tips2Sprite);
        Fade(mp.m_Tips2Label);
        var startGo = Scene.Button("StartGameGo", propPanel);
        var propBack = Scene.Button("PropBack", propPanel);
        // The tips and the props panel both start at zero scale.
        Pop(mp.m_Tips);
        Pop(propPanel);

        var aboutPanel = Scene.Obj("About", root);
        var aboutBack = Scene.Button("AboutBack", aboutPanel);
        Pop(aboutPanel);

        // Newbie guide (Main's instance starts at step Start)
        var guideMasks = new[] { Scene.Obj("GuideMask0", root), Scene.Obj("GuideMask1", root, null, false), Scene.Obj("GuideMask2", root, null, false) };
        var ng = Scene.Add<NewbieGuide>(Scene.Obj("NewbieGuide", root));
        ng.m_NewbieGuideState = NewbieGuideState.Start;
        // Step one covers the six main-menu buttons other than Start, and step two covers the four
        // prop buy buttons and StartGameGo. Step three has no buttons, so its sprite and button
        // arrays are empty.
        ng.m_MaskList.Add(Guide(guideMasks[0], seting, about, achieve, shop, info, leader));
        ng.m_MaskList.Add(Guide(guideMasks[1], mp.button1, mp.button2, mp.button3, mp.button5, startGo));
        ng.m_MaskList.Add(Guide(guideMasks[2]));
        ng.m_Finger = Scene.Sprite("Finger", root).gameObject;
        // propBack's sprite and button are the guide's public controls.
        ng.m_PulicSprite = new[] { propBack.GetComponent<UISprite>() };
        ng.m_PulicButton = new[] { propBack.GetComponent<UIButton>() };
        ng.m_UILabel1 = new[] { mp.prop1, mp.prop2, mp.prop3, mp.prop5 };
        ng.m_RedPoint = redPoint;
        ng.m_EveryDayPanel = loginPanel;
        // m_Mask2 is the same object as the first step's mask.
        ng.m_Mask2 = guideMasks[0];

        var gui = Scene.Add<GUIPublicEvent>(Scene.Obj("GUIPublicEvent", root));
        gui.m_MainMenus = new[] { menu };
        gui.m_AchievementPanel = achPanel;
        gui.m_ShopPanel = shopPanel;
        gui.m_WeaponsPanel = weapons;
        gui.m_DiamondsPanel = diamondsPanel;
        gui.m_GlodPanel = glodPanel;
        gui.m_PropPanel = propPanel;
        gui.m_InfoPanel = infoPanel;
        gui.m_SettingPanel = setingPanel;
        gui.m_WeaponesInfoPanel = wInfo;
        gui.m_EveryDayLoginPanel = loginPanel;
        gui.m_DiamondsButton = diamondsTab;
        gui.m_GlodButton = glodTab;
        gui.m_WeaponsButton = weaponsTab;
        gui.m_TopAnchor = top;
        gui.m_HPControl = hp;
        gui.m_Mask = mask;
        gui.m_About = aboutPanel;
        // Wires go by method name, and several buttons get more than one. Start reaches ShowProp,
        // StartOnClick and IsStartGameToProp; StartGameGo reaches StartGameOnClick and StartGame;
        // the achievement button reaches ShowAchievement, HideRedPoint and IsAchievementToShop.
        var g = gui.gameObject;
        // The logo button is wired to a Load method on its own object.
        Scene.Wire(logo, logo, "Load");
        Scene.Wire(closeLogin, g, "HideEveryDayLoginPanel");
        Scene.Wire(start, g, "ShowProp");
        Scene.Wire(start, ng.gameObject, "StartOnClick");
        Scene.Wire(mp.button3, ng.gameObject, "BuyPropOnClick");
        Scene.Wire(startGo, ng.gameObject, "StartGameOnClick");
        Scene.Wire(startGo, g, "StartGame");
        Scene.Wire(propBack, g, "HideProp");
        Scene.Wire(seting, g, "ShowSetting");
        Scene.Wire(setingBack, g, "HideSetting");
        // The sliders send their change events to the settings panel, where SetingControl sits.
        Scene.Wire(musicSlider, setingPanel, "OnMusicChangeEvent");
        Scene.Wire(soundSlider, setingPanel, "OnSoundChangeEvent");
        Scene.Wire(about, g, "ShowAbout");
        Scene.Wire(aboutBack, g, "HideAbout");
        Scene.Wire(achieve, g, "ShowAchievement");
        Scene.Wire(achieve, ng.gameObject, "HideRedPoint");
        Scene.Wire(achBack, g, "HideAchievement");
        Scene.Wire(shop, g, "ShowShop");
        Scene.Wire(shopBack, g, "HideShop");
        Scene.Wire(weaponsTab, g, "ShowWeaponsGrid");
        Scene.Wire(glodTab, g, "ShowGlodGrid");
        Scene.Wire(diamondsTab, g, "ShowDiamondsGrid");
        // All nine Item_ and Look_ buttons call the same ShowWeaponesInfo handler.
        foreach (var l in looks) Scene.Wire(l, g, "ShowWeaponesInfo");
        Scene.Wire(wInfoBack, g, "HideWeaponesInfo");
        Scene.Wire(info, g, "ShowInfo");
        Scene.Wire(infoBack, g, "HideInfo");
        Scene.Wire(addGlod, g, "GlodAdd");
        Scene.Wire(addDiamond, g, "DiamondsAdd");
        // The prompt's close button targets the shop panel, where ShopControl sits.
        Scene.Wire(promptClose, shopPanel, "CloseWindowEvent");
        Scene.Wire(start, g, "IsStartGameToProp");
        // Each Is... flag set on the way into a panel has a matching Reset... wired to that
        // panel's back button.
        Scene.Wire(propBack, g, "ResetIsStartGameToProp");
        Scene.Wire(info, g, "IsMyInfoToShop");
        Scene.Wire(infoBack, g, "ResetIsMyInfoToShop");
        Scene.Wire(achieve, g, "IsAchievementToShop");
        Scene.Wire(achBack, g, "ResetIsAchievementToShop");

        // The older one-panel-at-a-time menu (ActivityControl + MainControl)
        var act = Scene.Obj("Activity", root);
        var acc = Scene.Add<ActivityControl>(act);
        acc.logo = Scene.Obj("ActLogo", act);
        acc.main = Scene.Obj("ActMain", act);
        acc.myInfo = Scene.Obj("ActInfo", act);
        acc.seting = Scene.Obj("ActSeting", act);
        acc.shop = Scene.Obj("ActShop", act);
        acc.gameover = Scene.Obj("ActGameOver", act);
        acc.buyProp = Scene.Obj("ActBuyProp", act);
        acc.rightUp = Scene.Obj("ActRightUp", act);
        Scene.Add<MusicTest>(acc.seting);
        // The four return buttons share the third argument goReturn.
        acc.btnReturnSeting = Scene.Button("btnReturnSeting", acc.seting, "goReturn");
        acc.btnReturnInfo = Scene.Button("btnReturnInfo", acc.myInfo, "goReturn");
        acc.btnReturnShop = Scene.Button("btnReturnShop", acc.shop, "goReturn");
        acc.bPRButton = Scene.Button("bPRButton", acc.buyProp, "goReturn");
        acc.gameStart = Scene.Button("gameStart", acc.buyProp);
        acc.musicWait = Scene.Sound("MusicWait", act);
        // MainControl shares the Activity object with ActivityControl, and it is also given the
        // shop's ShopControl.
        var mc = Scene.Add<MainControl>(act);
        mc.ac = acc;
        mc.sc = shopC;
        mc.info_Button = Scene.Button("info_Button", acc.main);
        mc.leader_Button = Scene.Button("leader_Button", acc.main);
        mc.seting_Button = Scene.Button("seting_Button", acc.main);
        mc.shop_Button = Scene.Button("shop_Button", acc.main);
        mc.start_Button = Scene.Button("start_Button", acc.main);
        mc.coinAddBtn = Scene.Button("coinAddBtn", acc.main);
        mc.heartAddBtn = Scene.Button("heartAddBtn", acc.main);
        mc.coinAddBtnRL = Scene.Button("coinAddBtnRL", acc.rightUp);
        mc.heartAddBtnRL = Scene.Button("heartAddBtnRL", acc.rightUp);
        // The chained assignment leaves both fields holding the same five-element array, ordered
        // info, leader, seting, shop, start.
        acc.m_MenuButton = mc.m_GameMenuButton = new[] { mc.info_Button, mc.leader_Button, mc.seting_Button, mc.shop_Button, mc.start_Button };

        // Menu background animations and bubbles
        var anim = Scene.Add<SpriteAnimationControl>(Scene.Obj("SpriteAnimation", root));
        // YanJing and FeiDie animate from the start; ZhuBi and XingXing are disabled.
        anim.m_YanJing = SpriteAnim("YanJing", anim.gameObject, true);
        anim.m_ZhuBi = SpriteAnim("ZhuBi", anim.gameObject, false);
        anim.m_XingXing = SpriteAnim("XingXing", anim.gameObject, false);
        anim.m_FeiDie = SpriteAnim("FeiDie", anim.gameObject, true);
        anim.m_Parent = Scene.Obj("Bubbles", anim.gameObject).transform;
        // no position tween in the stand-in: the bubble starts where its rise would end
        var bubble = Scene.Prefab(Scene.At(Scene.Sprite("QiPao", null, "qipao").gameObject, 0, 1170, 0));
        // The bubble prefab is tagged qipao, carries BubbleSelfDestory and testPref, and is the
        // only entry in m_QiPaoList.
        Scene.Add<BubbleSelfDestory>(bubble);
        Scene.Add<testPref>(bubble);
        anim.m_QiPaoList = new List<GameObject> { bubble };
    }

    /// <summary>
    /// Places go at (x, y, 0) and adds a disabled SpringPosition. The target is read back from
    /// localPosition after Scene.At, so it equals the spot just set. The spring is returned so
    /// callers can keep it.
    /// </summary>
    static SpringPosition Spring(GameObject go, float x, float y)
    {
        Scene.At(go, x, y, 0);
        var s = Scene.Add<SpringPosition>(go);
        s.target = go.transform.localPosition;
        s.enabled = false;
        return s;
    }

    /// <summary>
    /// Shrinks go to zero scale and adds a disabled TweenScale from zero, so the object stays at
    /// zero scale until that tween is enabled.
    /// </summary>
    static void Pop(GameObject go)
    {
        go.transform.localScale = Vector3.zero;
        var t = Scene.Add<TweenScale>(go);
        t.from = Vector3.zero;
        t.enabled = false;
    }

    /// <summary>
    /// Makes the widget transparent and adds a disabled TweenAlpha that starts at 0.
    /// </summary>
    static void Fade(UIWidget w)
    {
        w.alpha = 0;
        var t = Scene.Add<TweenAlpha>(w.gameObject);
        t.from = 0;
        t.enabled = false;
    }

    /// <summary>
    /// Adds a UISpriteAnimation to a new sprite under parent, enabled only when on is true.
    /// </summary>
    static UISpriteAnimation SpriteAnim(string name, GameObject parent, bool on)
    {
        var a = Scene.Add<UISpriteAnimation>(Scene.Sprite(name, parent).gameObject);
        a.enabled = on;
        return a;
    }

    /// <summary>
    /// Builds one guide step: the mask plus parallel arrays of each button's UISprite and UIButton,
    /// index for index. With no buttons both arrays are empty, and a missing component leaves null
    /// at its index.
    /// </summary>
    static NewbieGuideData Guide(GameObject mask, params GameObject[] buttons)
    {
        return new NewbieGuideData { m_Mask = mask, m_Sprites = buttons.Select(b => b.GetComponent<UISprite>()).ToArray(), m_Button = buttons.Select(b => b.GetComponent<UIButton>()).ToArray() };
    }
}
