/*
 * Runs the weapon and currency shop screen. Start attaches NGUI click listeners to tagged buttons,
 * sets the buy, look and equip buttons from purchase flags saved in PlayerPrefs, and replays a
 * click on the saved equip button. Each weapon handler takes the key from the second
 * underscore-separated part of the clicked object's name and routes it through OnEventObject. That
 * method opens an info panel, saves the equipped bullet type, or spends "heartNum" on a purchase.
 * Gold and diamond buttons request billing by code, and Update polls PlayerPrefs for a completed
 * code, credits the amount and refreshes the labels.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public class ShopControl : MonoBehaviour {

    /// <summary>
    /// Weapon keys. Each must equal the second underscore-separated part of the matching button
    /// names, because every lookup below parses names that way.
    /// </summary>
    private const string FeiTian = "FeiTian";
    private const string PiLi = "PiLi";
    private const string BingXin = "BingXin";
    private const string LeiHuang = "LeiHuang";
    private const string JuWuBa = "JuWuBa";
    
    public UILabel m_GlodCount;
    public UILabel m_DiamondCount;

    /// <summary>
    /// Refreshed from PlayerPrefs every tenth frame in Update. m_CurDiamondCount is also re-read
    /// from "heartNum" at the start of every buy attempt.
    /// </summary>
    public int m_CurGlodCount;
    public int m_CurDiamondCount;

    /// <summary>
    /// Maps a weapon key to its cost, which is checked against "heartNum" and then subtracted from
    /// it on purchase.
    /// </summary>
    Dictionary<string, int> m_NeedDiamondDic;
    /// <summary>
    /// Maps a weapon key to the integer saved as "Bullet" on equip. Start inverts this by matching
    /// the saved value back to an equip button, so both mappings must stay in step.
    /// </summary>
    Dictionary<string, int> m_BulletTypeDic;
    Dictionary<string, GameObject> m_LookButtonDic;
    Dictionary<string, GameObject> m_BuyWeaponsButtonDic;

    Dictionary<string, GameObject> m_WeaponsInfoDic;

    /// <summary>
    /// Maps a purchase amount to the price that is only written to the debug log. Its keys must
    /// cover every amount parsed from a currency button name, or the log line throws
    /// KeyNotFoundException.
    /// </summary>
    Dictionary<int, int> m_BuyDiamondDic;
    Dictionary<int, int> m_BuyGlodDic;

    GameObject[] m_LookButtons;
    GameObject[] m_EquipButtons;
    GameObject[] m_BuyWeaponsButtons;

    public GameObject[] m_BuyGlodButtons;
    public GameObject[] m_BuyDiamondButtons;

    public GameObject m_PrompMessagePanel;
    public GameObject m_FeiTianInfoPanel;
    public GameObject m_PiLiInfoPanel;
    public GameObject m_BingXinInfoPanel;
    public GameObject m_LeiHuangInfoPanel;
    public GameObject m_JuWuBaInfoPanel;
    public SpringPosition m_ShopPanelSP;
    public SpringPosition m_WeaponsInfoPanelSP;

    /// <summary>
    /// Snapshot of the purchase flags taken in Start, where 1 means bought: JuWuBa, BingXin, PiLi
    /// and LeiHuang in that order. Only Start uses them; later handlers read PlayerPrefs directly.
    /// </summary>
    int IsBuyBig;
    int IsBuyIce;
    int IsBuyFire;
    int IsBuyLighting;
    public UISprite m_WeaponesIcon;

    public string m_IapID;
    public string m_ObjName;
    public string m_FunName;
    public string m_ValName;

    public GameObject m_WaitingMarsk;
    public Transform m_WaitingMarskParent;
    public GameObject m_TipWindow;

    /// <summary>
    /// When set in the Inspector, Start clears all four purchase flags and the saved bullet before
    /// anything reads them.
    /// </summary>
    public bool m_IsInit = false;

    PurchaseProxy m_PurchaseProxy;

    void Start() 
    {
        // Looked up once. If the scene has no PurchaseProxy, the currency buy handlers only log an
        // error.
        m_PurchaseProxy = FindObjectOfType<PurchaseProxy>();
        int Bullet;

        // Must run before the PlayerPrefs reads below, otherwise the old flags would drive this
        // session's button states.
        if (m_IsInit)
        {
            PlayerPrefs.SetInt("BuyBig", 0);
            PlayerPrefs.SetInt("BuyIce", 0);
            PlayerPrefs.SetInt("BuyFire", 0);
            PlayerPrefs.SetInt("BuyLighting", 0);
            PlayerPrefs.SetInt("Bullet", 0);
        }

        #region 字典初始化
        m_BuyWeaponsButtonDic = new Dictionary<string, GameObject>();
        m_LookButtonDic = new Dictionary<string, GameObject>();
        m_WeaponsInfoDic = new Dictionary<string, GameObject>();
        m_BulletTypeDic = new Dictionary<string, int>();
        m_NeedDiamondDic = new Dictionary<string, int>();
        m_BuyDiamondDic = new Dictionary<int, int>();
        m_BuyGlodDic = new Dictionary<int, int>();
        IsBuyBig = PlayerPrefs.GetInt("BuyBig");
        IsBuyIce = PlayerPrefs.GetInt("BuyIce");
        IsBuyFire = PlayerPrefs.GetInt("BuyFire");
        IsBuyLighting = PlayerPrefs.GetInt("BuyLighting");
        Bullet = PlayerPrefs.GetInt("Bullet");
        #endregion

        m_NeedDiamondDic.Add(FeiTian, 0);
        m_NeedDiamondDic.Add(PiLi, 20);
        m_NeedDiamondDic.Add(BingXin, 30);
        m_NeedDiamondDic.Add(LeiHuang, 50);
        m_NeedDiamondDic.Add(JuWuBa, 80);

        m_BulletTypeDic.Add(FeiTian, 0);
        m_BulletTypeDic.Add(BingXin, 1);
        m_BulletTypeDic.Add(PiLi, 2);
        m_BulletTypeDic.Add(LeiHuang, 3);
        m_BulletTypeDic.Add(JuWuBa, 4);

        m_WeaponsInfoDic.Add(FeiTian, m_FeiTianInfoPanel);
        m_WeaponsInfoDic.Add(PiLi, m_PiLiInfoPanel);
        m_WeaponsInfoDic.Add(BingXin, m_BingXinInfoPanel);
        m_WeaponsInfoDic.Add(LeiHuang, m_LeiHuangInfoPanel);
        m_WeaponsInfoDic.Add(JuWuBa, m_JuWuBaInfoPanel);

        // FindGameObjectsWithTag returns only active objects, so buttons that are inactive at this
        // point are never wired or registered.
        m_BuyWeaponsButtons = GameObject.FindGameObjectsWithTag("WuQiPanelBuyButton");
        m_LookButtons = GameObject.FindGameObjectsWithTag("WuQiPanelLookButton");
        m_EquipButtons = GameObject.FindGameObjectsWithTag("WuQiPanelEquipButton");

        GameObject[] shopItems = GameObject.FindGameObjectsWithTag("WeaponsItem");

        string temp=string.Empty;

        // For each buy button: attach the handler, register it by weapon key, and show it only
        // while that weapon is unbought. A FeiTian button keeps its scene state because no flag
        // covers it. A second buy button with the same key makes Add throw.
        for (int i = 0; i < m_BuyWeaponsButtons.Length; i++)
        {
            UIEventListener.Get(m_BuyWeaponsButtons[i]).onClick += OnBuyWeaponsEvent;
            // A name such as Buy_PiLi yields PiLi. A name with no underscore throws
            // IndexOutOfRangeException.
            temp = m_BuyWeaponsButtons[i].name.Split(new char[] { '_' }, System.StringSplitOptions.RemoveEmptyEntries)[1];
            m_BuyWeaponsButtonDic.Add(temp, m_BuyWeaponsButtons[i]);
            #region 购买按钮初始化
            if (IsBuyBig == 1 && temp == JuWuBa)
            {
                m_BuyWeaponsButtons[i].SetActive(false);
            }
            else if (IsBuyBig == 0 && temp == JuWuBa)
            {
                m_BuyWeaponsButtons[i].SetActive(true);
            }

            if (IsBuyIce == 1 && temp == BingXin)
            {
                m_BuyWeaponsButtons[i].SetActive(false);
            }
            else if (IsBuyIce == 0 && temp == BingXin)
            {
                m_BuyWeaponsButtons[i].SetActive(true);
            }

            if (IsBuyFire == 1 && temp == PiLi)
            {
                m_BuyWeaponsButtons[i].SetActive(false);
            }
            else if (IsBuyFire == 0 && temp == PiLi)
            {
                m_BuyWeaponsButtons[i].SetActive(true);
            }

            if (IsBuyLighting == 1 && temp == LeiHuang)
            {
                m_BuyWeaponsButtons[i].SetActive(false);
            }
            else if (IsBuyLighting == 0 && temp == LeiHuang)
            {
                m_BuyWeaponsButtons[i].SetActive(true);
            }
            #endregion
        }

        // Look buttons are the inverse of buy buttons and are visible only once the weapon is
        // bought. Only the first look button per key is registered and initialised; later
        // duplicates still get the click handler but keep their scene state.
        for(int i=0;i<m_LookButtons.Length;i++)
        {
            UIEventListener.Get(m_LookButtons[i]).onClick += OnLookEvent;
            temp = m_LookButtons[i].name.Split(new char[] { '_' }, System.StringSplitOptions.RemoveEmptyEntries)[1];
            if (!m_LookButtonDic.ContainsKey(temp))
            {
                m_LookButtonDic.Add(temp, m_LookButtons[i]);
                #region 查看按钮初始化
                if (IsBuyBig == 1 && temp == JuWuBa)
                {
                    m_LookButtons[i].SetActive(true);
                }
                else if (IsBuyBig == 0 && temp == JuWuBa)
                {
                    m_LookButtons[i].SetActive(false);
                }

                if (IsBuyIce == 1 && temp == BingXin)
                {
                    m_LookButtons[i].SetActive(true);
                }
                else if (IsBuyIce == 0 && temp == BingXin)
                {
                    m_LookButtons[i].SetActive(false);
                }

                if (IsBuyFire == 1 && temp == PiLi)
                {
                    m_LookButtons[i].SetActive(true);
                }
                else if (IsBuyFire == 0 && temp == PiLi)
                {
                    m_LookButtons[i].SetActive(false);
                }

                if (IsBuyLighting == 1 && temp == LeiHuang)
                {
                    m_LookButtons[i].SetActive(true);
                }
                else if (IsBuyLighting == 0 && temp == LeiHuang)
                {
                    m_LookButtons[i].SetActive(false);
                }
                #endregion
            }
        }

        // Clicking a weapon item opens its info panel the same way as its look button, so item
        // names also need the key after the first underscore.
        for (int i = 0; i < shopItems.Length; i++)
        {
            UIEventListener.Get(shopItems[i]).onClick += OnLookEvent;
        }

        // Restores the saved equip choice by invoking the click delegate directly, which runs
        // OnEquipEvent and writes the same "Bullet" value back. This works mid-loop because
        // m_EquipButtons is already complete and m_BulletTypeDic is filled above. Buttons not yet
        // reached lack only their listener, which OnEquipEvent does not need.
        for (int i = 0; i < m_EquipButtons.Length; i++)
        {
            UIEventListener.Get(m_EquipButtons[i]).onClick += OnEquipEvent;
            string _temp = m_EquipButtons[i].name.Split(new char[] { '_' }, System.StringSplitOptions.RemoveEmptyEntries)[1];
            if (Bullet == 0 && _temp == FeiTian)
            {
                UIEventListener.Get(m_EquipButtons[i]).onClick(m_EquipButtons[i]);
            }
            if (Bullet == 1 && _temp == BingXin)
            {
                UIEventListener.Get(m_EquipButtons[i]).onClick(m_EquipButtons[i]);
            }
            if (Bullet == 2 && _temp == PiLi)
            {
                UIEventListener.Get(m_EquipButtons[i]).onClick(m_EquipButtons[i]);
            }
            if (Bullet == 3 && _temp == LeiHuang)
            {
                UIEventListener.Get(m_EquipButtons[i]).onClick(m_EquipButtons[i]);
            }
            if (Bullet == 4 && _temp == JuWuBa)
            {
                UIEventListener.Get(m_EquipButtons[i]).onClick(m_EquipButtons[i]);
            }
        }

        // Filled after the listener loops. The currency handlers run only on later clicks, by
        // which time these tables are complete.
        m_BuyDiamondDic.Add(20, 2);
        m_BuyDiamondDic.Add(45, 4);
        m_BuyDiamondDic.Add(95, 8);
        m_BuyDiamondDic.Add(200, 15);

        m_BuyGlodDic.Add(6000, 1);
        m_BuyGlodDic.Add(15000, 2);
        m_BuyGlodDic.Add(50000, 5);
        m_BuyGlodDic.Add(300000, 10);

        for (int i = 0; i < m_BuyGlodButtons.Length; i++ )
        {
            UIEventListener.Get(m_BuyGlodButtons[i]).onClick += OnBuyGlodEvent;
        }

        for (int i = 0; i < m_BuyDiamondButtons.Length; i++)
        {
            UIEventListener.Get(m_BuyDiamondButtons[i]).onClick += OnBuyDiamondEvent;
        }
    }

    /// <summary>
    /// Parses the diamond amount from the button name and asks PurchaseProxy to bill the code for
    /// that amount. Nothing is credited here; Update adds the diamonds once "BuyIsSuccess" holds
    /// the same code. For example, a name ending in _45 bills 006, and Update later adds 45 to
    /// "heartNum".
    /// </summary>
    private void OnBuyDiamondEvent(GameObject go)
    {
        string temp = go.name.Split(new char[] { '_' }, System.StringSplitOptions.RemoveEmptyEntries)[1];
        // int.Parse throws FormatException if the second part of the name is not a number.
        int num = int.Parse(temp);

        if ((num == 6) || (num == 15))
        {
            m_IapID = "DiamondX_" + num;
        }
        else
        {
            m_IapID = "DiamondX" + num;
        }

        Debug.Log("购买钻石数量:" + num + "==对应价格:" + m_BuyDiamondDic[num] + "元内购ID:" + m_IapID);
        if (m_PurchaseProxy)
        {
            // Amounts outside these four cases request no billing.
            switch (num)
            {
                case 20:
                    PurchaseProxy.Billing("005");
                    break;
                case 45:
                    PurchaseProxy.Billing("006");
                    break;
                case 95:
                    PurchaseProxy.Billing("007");
                    break;
                case 200:
                    PurchaseProxy.Billing("008");
                    break;
            }
        }
        else
        {
            Debug.LogError("No Find PurchaseProxy GameObject");
        }        
    }

    /// <summary>
    /// Same flow for gold. For example, a name ending in _15000 bills 002, and Update adds 15000 to
    /// "goldNum" when that code appears.
    /// </summary>
    private void OnBuyGlodEvent(GameObject go)
    {
        string temp = go.name.Split(new char[] { '_' }, System.StringSplitOptions.RemoveEmptyEntries)[1];
        
        int num = int.Parse(temp);
        m_IapID = "CoinX" + num;

        Debug.Log("购买金币数量:" + num + "==对应价格:" + m_BuyGlodDic[num] + "元内购ID:" + m_IapID);
        if (m_PurchaseProxy)
        {
            switch (num)
            {
                case 6000:
                    PurchaseProxy.Billing("001");
                    break;
                case 15000:
                    PurchaseProxy.Billing("002");
                    break;
                case 50000:
                    PurchaseProxy.Billing("003");
                    break;
                case 300000:
                    PurchaseProxy.Billing("004");
                    break;
            }
        }
        else
        {
            Debug.LogError("No Find PurchaseProxy GameObject");
        }   
    }

    /// <summary>
    /// Both look buttons and weapon items land here. The parsed key must exist in m_WeaponsInfoDic,
    /// or OnEventObject throws.
    /// </summary>
    void OnLookEvent(GameObject go)
    {
        string weaponName = go.name.Split(new char[] { '_' }, System.StringSplitOptions.RemoveEmptyEntries)[1];
        
        OnEventObject("Look", weaponName);
    }

    /// <summary>
    /// Marks the clicked button as equipped and saves its bullet type, then walks every equip
    /// button. Any other button left disabled by an earlier equip is re-enabled and relabelled, and
    /// after that the buttons for unbought weapons are disabled again. The reset must come before
    /// the lock, or an unbought weapon's button would end up clickable. FeiTian has no flag, so it
    /// is never locked.
    /// </summary>
    void OnEquipEvent(GameObject go)
    {
        // These pairings follow what OnEventObject writes on purchase: "BuyFire" for PiLi,
        // "BuyIce" for BingXin, "BuyLighting" for LeiHuang and "BuyBig" for JuWuBa.
        int bigState = PlayerPrefs.GetInt("BuyFire");
        int iceState = PlayerPrefs.GetInt("BuyIce");
        int lightingState = PlayerPrefs.GetInt("BuyLighting");
        int juState = PlayerPrefs.GetInt("BuyBig");

        string weaponName = go.name.Split(new char[] { '_' }, System.StringSplitOptions.RemoveEmptyEntries)[1];
        
        OnEventObject("Equip", weaponName);

        // Disabling the collider stops further NGUI clicks on this button until another equip
        // re-enables it.
        go.collider.enabled = false;
        go.GetComponentInChildren<UILabel>().text = "已装备";
        go.GetComponent<UIButton>().UpdateColor(false, false);

        for (int i = 0; i < m_EquipButtons.Length; i++)
        {
            // Compares full object names, so another button with the same name as the clicked one
            // is not reset.
            if (m_EquipButtons[i].name!=go.name&&m_EquipButtons[i].collider.enabled==false)
            {
                m_EquipButtons[i].collider.enabled = true;
                m_EquipButtons[i].GetComponent<UIButton>().UpdateColor(true, true);
                foreach (Transform trans in m_EquipButtons[i].transform)
                {
                    // Only a direct child named Label gets its text reset.
                    if (trans.name == "Label")
                        trans.GetComponent<UILabel>().text = "装备";
                }
            }

            string _temp = m_EquipButtons[i].name.Split(new char[] { '_' }, System.StringSplitOptions.RemoveEmptyEntries)[1];

            if (bigState == 0 && _temp == PiLi)
            {
                m_EquipButtons[i].collider.enabled = false;
                m_EquipButtons[i].GetComponent<UIButton>().UpdateColor(false, false);
            }

            if (iceState == 0 && _temp == BingXin)
            {
                m_EquipButtons[i].collider.enabled = false;
                m_EquipButtons[i].GetComponent<UIButton>().UpdateColor(false, false);
            }

            if (lightingState == 0 && _temp == LeiHuang)
            {
                m_EquipButtons[i].collider.enabled = false;
                m_EquipButtons[i].GetComponent<UIButton>().UpdateColor(false, false);
            }

            if (juState == 0 && _temp == JuWuBa)
            {
                m_EquipButtons[i].collider.enabled = false;
                m_EquipButtons[i].GetComponent<UIButton>().UpdateColor(false, false);
        }
    }
    }

    void OnBuyWeaponsEvent(GameObject go)
    {
        string temp = go.name.Split(new char[] { '_' }, System.StringSplitOptions.RemoveEmptyEntries)[1];

        OnEventObject("Buy", temp);
    }

    /// <summary>
    /// Dispatches on type: "Look" shows one weapon's info panel, "Equip" saves the bullet type, and
    /// "Buy" spends "heartNum". Any other type does nothing. name must be a key of the dictionaries
    /// that branch uses, or the indexer throws KeyNotFoundException.
    /// </summary>
    void OnEventObject(string type, string name)
    {
        if (type == "Look")
        {
            // Activating the chosen panel before hiding the rest leaves exactly one info panel
            // visible.
            m_WeaponsInfoDic[name].SetActive(true);

            foreach(KeyValuePair<string,GameObject> item in m_WeaponsInfoDic)
            {
                if (item.Key != name)
                {
                    m_WeaponsInfoDic[item.Key].SetActive(false);
                }
            }

            // Enabling each SpringPosition starts it moving toward its target. The shop panel
            // heads to x -2000 while the info panel moves to its shown position.
            m_ShopPanelSP.target = new Vector3(-2000f, -108f, 0f);
            m_ShopPanelSP.enabled = true;

            m_WeaponsInfoPanelSP.target = new Vector3(0f, 8.3f, 0f);
            m_WeaponsInfoPanelSP.enabled = true;
        }

        if (type == "Equip")
        {
            PlayerPrefs.SetInt("Bullet", m_BulletTypeDic[name]);
        }

        if (type == "Buy")
        {
            // Read fresh so that purchases credited by Update since its last refresh are counted.
            m_CurDiamondCount = PlayerPrefs.GetInt("heartNum");

            // The prompt panel's first child holds the three message objects. Each branch leaves
            // only one of them active before playing the scale tween.
            Transform tempParentTrans = m_PrompMessagePanel.transform.GetChild(0).transform;
            // Example: with 25 in "heartNum", buying BingXin at 30 shows the diamond message and
            // changes nothing else.
            if (m_CurDiamondCount < m_NeedDiamondDic[name])
            {
                Debug.Log("钻石不足:" + m_NeedDiamondDic[name]);

                if (tempParentTrans.FindChild("BuyGlodMessage").gameObject.activeSelf)
                {
                    tempParentTrans.FindChild("BuyGlodMessage").gameObject.SetActive(false);
                }
                if (tempParentTrans.FindChild("BuyWeaponsMessage").gameObject.activeSelf)
                {
                    tempParentTrans.FindChild("BuyWeaponsMessage").gameObject.SetActive(false);
                }
                if (!tempParentTrans.FindChild("BuyDiamondMessage").gameObject.activeSelf)
                {
                    tempParentTrans.FindChild("BuyDiamondMessage").gameObject.SetActive(true);
                }
                m_PrompMessagePanel.GetComponent<TweenScale>().PlayForward();

            }
            else 
            {               

                if (tempParentTrans.FindChild("BuyGlodMessage").gameObject.activeSelf)
                {
                    tempParentTrans.FindChild("BuyGlodMessage").gameObject.SetActive(false);
                }
                if (tempParentTrans.FindChild("BuyDiamondMessage").gameObject.activeSelf)
                {
                    tempParentTrans.FindChild("BuyDiamondMessage").gameObject.SetActive(false);
                }
                if (!tempParentTrans.FindChild("BuyWeaponsMessage").gameObject.activeSelf)
                {
                    tempParentTrans.FindChild("BuyWeaponsMessage").gameObject.SetActive(true);
                }

                // PiLi uses its own sprite name. Every other key maps to the key plus "Pig", for
                // example BingXin to BingXinPig.
                if (name == PiLi)
                {
                    m_WeaponesIcon.spriteName = "KaoRuPig";
                }
                else
                {
                    m_WeaponesIcon.spriteName = name + "Pig";
                }

                // OnEquipEvent and the next Start read this flag to treat the weapon as owned.
                // FeiTian sets no flag.
                if (name == PiLi)
                {
                    PlayerPrefs.SetInt("BuyFire", 1);
                }

                if (name == BingXin)
                {
                    PlayerPrefs.SetInt("BuyIce", 1);
                }

                if (name == LeiHuang)
                {
                    PlayerPrefs.SetInt("BuyLighting", 1);
                }

                if (name == JuWuBa)
                {
                    PlayerPrefs.SetInt("BuyBig", 1);
                }
                m_PrompMessagePanel.GetComponent<TweenScale>().PlayForward();
                // Swaps the buy button for the look button immediately, without waiting for the
                // next Start.
                m_BuyWeaponsButtonDic[name].SetActive(false);
                m_LookButtonDic[name].SetActive(true);

                // Unlocks this weapon's equip button, which stays unequipped until clicked.
                for (int i = 0; i < m_EquipButtons.Length; i++)
                {
                    string temp = m_EquipButtons[i].name.Split(new char[] { '_' }, System.StringSplitOptions.RemoveEmptyEntries)[1];
                    Debug.Log("购买武器：" + name + "temp:" + temp);
                    if (temp == name)
                    {
                        m_EquipButtons[i].collider.enabled = true;
                        m_EquipButtons[i].GetComponent<UIButton>().UpdateColor(true, true);
                    }
                }

                // Example: 45 in "heartNum" minus BingXin's 30 leaves 15. The subtraction re-reads
                // PlayerPrefs rather than using m_CurDiamondCount.
                PlayerPrefs.SetInt("heartNum", PlayerPrefs.GetInt("heartNum") - m_NeedDiamondDic[name]);

                Debug.Log("成功购买了:" + name);
            }
        }
    }

    /// <summary>
    /// Hides the prompt opened by a buy attempt by playing its TweenScale in reverse.
    /// </summary>
    public void CloseWindowEvent()
    {
        m_PrompMessagePanel.GetComponent<TweenScale>().PlayReverse();
    }

    void Update()
    {
        // Escape, which is the back key on Android, hands exit over to CmBillingAndroid's
        // ExitWithUI.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            CmBillingAndroid.Instance.ExitWithUI();
        }

        // Polls every tenth frame. A code stored under "BuyIsSuccess" credits the matching amount
        // once, because each case clears the key right after crediting and the next poll does not
        // add it again. Codes 001 to 004 add gold and 005 to 008 add "heartNum", mirroring the
        // Billing calls in the buy handlers. Any other value is left in place and ignored.
        if (Time.frameCount % 10 == 0)
        {
            string temp = PlayerPrefs.GetString("BuyIsSuccess");
            switch (temp)
            {
                case "001":
                    PlayerPrefs.SetInt("goldNum", PlayerPrefs.GetInt("goldNum") + 6000);
                    PlayerPrefs.SetString("BuyIsSuccess", string.Empty);
                    break;
                case "002":
                    PlayerPrefs.SetInt("goldNum", PlayerPrefs.GetInt("goldNum") + 15000);
                    PlayerPrefs.SetString("BuyIsSuccess", string.Empty);
                    break;
                case "003":
                    PlayerPrefs.SetInt("goldNum", PlayerPrefs.GetInt("goldNum") + 50000);
                    PlayerPrefs.SetString("BuyIsSuccess", string.Empty);
                    break;
                case "004":
                    PlayerPrefs.SetInt("goldNum", PlayerPrefs.GetInt("goldNum") + 300000);
                    PlayerPrefs.SetString("BuyIsSuccess", string.Empty);
                    break;
                case "005":
                    PlayerPrefs.SetInt("heartNum", PlayerPrefs.GetInt("heartNum") + 20);
                    PlayerPrefs.SetString("BuyIsSuccess", string.Empty);
                    break;
                case "006":
                    PlayerPrefs.SetInt("heartNum", PlayerPrefs.GetInt("heartNum") + 45);
                    PlayerPrefs.SetString("BuyIsSuccess", string.Empty);
                    break;
                case "007":
                    PlayerPrefs.SetInt("heartNum", PlayerPrefs.GetInt("heartNum") + 95);
                    PlayerPrefs.SetString("BuyIsSuccess", string.Empty);
                    break;
                case "008":
                    PlayerPrefs.SetInt("heartNum", PlayerPrefs.GetInt("heartNum") + 200);
                    PlayerPrefs.SetString("BuyIsSuccess", string.Empty);
                    break;
            }

            // Labels refresh on the same ten-frame cadence, so a credit shows up within ten
            // frames.
            m_CurGlodCount = PlayerPrefs.GetInt("goldNum");
            m_CurDiamondCount = PlayerPrefs.GetInt("heartNum");

            // Only m_GlodCount is null-checked, and m_DiamondCount is assumed to be assigned
            // whenever it is.
            if (m_GlodCount != null)
            {
                m_GlodCount.text = m_CurGlodCount.ToString();
                m_DiamondCount.text = m_CurDiamondCount.ToString();
            }
        }
    }
}
