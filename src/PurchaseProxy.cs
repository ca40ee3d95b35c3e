/*
 * Bridges the game to the CmBillingAndroid plugin: it initializes billing on Android in Awake,
 * starts purchases and receives their results by name. Billing remembers the requested item id in
 * static m_Id, and a successful result writes that id to the PlayerPrefs key "BuyIsSuccess".
 */
using UnityEngine;


public class PurchaseProxy : MonoBehaviour
{

    private static PurchaseProxy _instance = null;
    private static string m_Id = string.Empty;
    public static bool m_IsOpenMusic = true;

    public static PurchaseProxy Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PurchaseProxy();
            }
            return _instance;
        }
    }
    void Awake()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            CmBillingAndroid.Instance.InitializeApp();
        }
    }
    #region 检测音乐是否是开启状态
    /// <summary>
    /// 检测音乐是否是开启状态
    /// </summary>
    /// <returns></returns>
    public static bool CheckGameBackgroundMusic()
    {
        if (CmBillingAndroid.Instance.IsMusicEnabled())
        {
            m_IsOpenMusic = true;
            Debug.Log("IsMusicEnabled=true");
            return true;
        }
        else
        {
            m_IsOpenMusic = false;
            Debug.Log("IsMusicEnabled=false");
            return false;
        }
    }
    #endregion

    #region 购买成功时候监听的代码
    void OnBillingResult(string result)
    {
        Debug.Log("BillingResult=" + result);
        string[] temp = result.Split('|');
        // The result is '|'-separated and its second field is "1" on success, so "x|1" saves m_Id;
        // a result with no '|' makes temp[1] throw.
        if ("1" == temp[1])
        {
            string temp1 = m_Id;
            Debug.Log("m_Id=======================" + temp1);
            PlayerPrefs.SetString("BuyIsSuccess", temp1);

        }

    }
    #endregion

    #region 登陆Gooleplay时候的监听
    void OnLoginResult(string result)
    {
        Debug.Log("LoginResult=" + result);
    }
    #endregion

    #region 点击GooglePlay的成就按钮的时候监听登陆状态
    public static void GetState()
    {
        CmBillingAndroid.Instance.GetGamePlayerAuthState();
    }
    #endregion

    #region 发送购买
    public static void Billing(string index)
    {
        m_Id = index;
        // The last two strings name this object and OnBillingResult as the callback; because m_Id
        // is overwritten on each call, a result is matched to the latest request.
        CmBillingAndroid.Instance.DoBilling(true, true, index, string.Empty, "PurchaseProxy", "OnBillingResult");
    }
    #endregion
}
