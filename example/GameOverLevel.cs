// Level 3 "GameOver": the settlement and record panels, the gift-pack shop, sharing, the guide's last step.
using UnityEngine;

public static class GameOverLevel
{
    public static void Build()
    {
        // The PurchaseProxy object is created outside the UI root.
        Scene.Add<PurchaseProxy>(Scene.Obj("PurchaseProxy"));
        var root = Scene.Obj("UI Root");
        var music = Scene.Sound("BackgroundMusic", root);
        var sound = Scene.Sound("ButtonSound", root);
        // The gold sound has no parent. It gets a GameOverGoldAudio and a ClipEvent with the
        // message overAudio, becomes a prefab, and is handed to GameOver as over.gold.
        var gold = Scene.Sound("GoldAudio");
        Scene.Add<GameOverGoldAudio>(gold.gameObject);
        Scene.Add<ClipEvent>(gold.gameObject).message = "overAudio";
        Scene.Prefab(gold.gameObject);

        var balance = Scene.Obj("GameBalancePanel", root);
        var record = Scene.Obj("RecordBreakingPanel", root);
        // Marsk is a child of MarskPanel, with a BoxCollider added.
        var marsk = Scene.Obj("Marsk", Scene.Obj("MarskPanel", root));
        marsk.AddComponent<BoxCollider>();

        var over = Scene.Add<GameOver>(Scene.Obj("GameOver", root));
        // Both arrays hold the balance-panel label at index 0 and the record-panel label at index
        // 1.
        over.m_JBJCS = new[] { Scene.Label("JBJCS_Label1", balance), Scene.Label("JBJCS_Label2", record) };
        over.m_DFJCS = new[] { Scene.Label("DFJCS_Label1", balance), Scene.Label("DFJCS_Label2", record) };
        over.curScore = Scene.Label("Score_Label", balance);
        over.curGold = Scene.Label("Gold_Label", balance);
        over.curDis = Scene.Label("Distance_Label", balance);
        over.highSc = Scene.Label("High_Label", balance);
        over.m_RecordBreakScore = Scene.Label("RecordScore_Label", record);
        over.m_RecordBreakGold = Scene.Label("RecordGold_Label", record);
        over.m_RecordBreakDis = Scene.Label("RecordDistance_Label", record);
        over.btnAgain = Scene.Button("ReStartButton", balance);
        over.btnMain = Scene.Button("BackButton", balance);
        over.m_AgainButton = Scene.Button("ScroeReStartButton", record);
        over.m_MainButton = Scene.Button("ScroeBackButton", record);
        over.m_RecordBreakingPanel = record;
        over.m_GameBalancePanel = balance;
        over.m_Marsk = marsk;
        over.gold = gold;

        var audio = Scene.Add<AudioGameOverControl>(Scene.Obj("AudioGameOverControl", root));
        audio.m_MusicSources = music;
        audio.m_SoundSources = new[] { sound };

        var share = Scene.Add<ShareControl>(Scene.Obj("ShareControl", root));
        share.m_ShareButton = Scene.Button("m_ShareButton", balance);
        // ShareControl reuses the very button objects held by GameOver, so each back and restart
        // button serves both components.
        share.m_BackButton = over.btnMain;
        share.m_ReStartButton = over.btnAgain;
        share.m_ScroeShareButton = Scene.Button("ScroeShareButton", record);
        share.m_ScroeBackButton = over.m_MainButton;
        share.m_ScroeReStartButton = over.m_AgainButton;

        var shopGo = Scene.Obj("GameOverShop", root);
        var shop = Scene.Add<GameOverShopControl>(shopGo);
        shop.m_BinXinButton = Scene.Button("BuyBingXinButton", shopGo);
        shop.m_JuWuBaButton = Scene.Button("BuyJuWuBaButton", shopGo);
        shop.m_DaLiBaoButton = Scene.Button("BuyDaLiBaoButton", shopGo);
        // The waiting mask is a prefab, and its intended parent is handed over as root's
        // transform.
        shop.m_WaitingMarsk = Scene.Prefab(Scene.Obj("WaitingMarsk"));
        shop.m_WaitingMarskParent = root.transform;
        // Each purchase button is wired by name to its matching Buy method on the GameOverShop
        // object.
        Scene.Wire(shop.m_BinXinButton, shopGo, "BuyBingXin");
        Scene.Wire(shop.m_JuWuBaButton, shopGo, "BuyJuWuBa");
        Scene.Wire(shop.m_DaLiBaoButton, shopGo, "BuyDaLiBao");

        var guideGo = Scene.Obj("NewbieGuide", root);
        var guide = Scene.Add<NewbieGuide>(guideGo);
        // The mask, the finger and KillMonster start inactive. KillMonster gets a UISprite added
        // directly.
        guide.m_GameMask = Scene.Obj("GuideMask", root, null, false);
        guide.m_Finger = Scene.Obj("Finger", root, null, false);
        guide.m_KillMonster = Scene.Obj("KillMonster", root, null, false);
        guide.m_KillMonster.AddComponent<UISprite>();
        // The back button sits inside the guide mask and is wired twice: to the guide's
        // GameOverBackMainOnClick and to GameOver's GOMain.
        var guideBack = Scene.Button("GuideBackMainButton", guide.m_GameMask);
        Scene.Wire(guideBack, guideGo, "GameOverBackMainOnClick");
        Scene.Wire(guideBack, over.gameObject, "GOMain");
    }
}
