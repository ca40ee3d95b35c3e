/*
 * Lets the player share a screenshot of the game through ShareSDK from either the in-game buttons
 * or the score-panel buttons. Start binds both share buttons to one click handler, names this
 * object as the SDK callback target, opens the SDK and registers a config table for each platform.
 * A click hides the clicked button's group, requests a screenshot and starts WaitTime. After half
 * a second, WaitTime opens the share menu with that image and shows the buttons again. Share
 * results come back through ShareResultHandler, which only logs them.
 */
using UnityEngine;
using System;
using System.Collections;
using cn.sharesdk.unity3d;

public class ShareControl : MonoBehaviour {

    public GameObject m_ShareButton;
    public GameObject m_BackButton;
    public GameObject m_ReStartButton;
    public GameObject m_ScroeShareButton;
    public GameObject m_ScroeBackButton;
    public GameObject m_ScroeReStartButton;

    public bool m_IsShare = false;

    public string m_TextureName = "Share.jpg";


    void Start () {
        // The in-game share button is optional. Both buttons use one handler, which tells them
        // apart by GameObject name.
        if(m_ShareButton != null)
        {
            //绑定
            UIEventListener.Get(m_ShareButton).onClick = OnShareClickEvent;
        }
        UIEventListener.Get (m_ScroeShareButton).onClick = OnShareClickEvent;

        
        // This names the GameObject that ShareSDK sends its callbacks to, so the scene object must
        // have this exact name.
        ShareSDK.setCallbackObjectName("ShareControl");
        ShareSDK.open("YOUR_SHARESDK_APP_KEY");
        Hashtable sinaWeiboConf = new Hashtable();
        sinaWeiboConf.Add("app_key", "YOUR_SINAWEIBO_APP_KEY");
        sinaWeiboConf.Add("app_secret", "YOUR_SINAWEIBO_APP_SECRET");
        sinaWeiboConf.Add("redirect_uri", "http://www.sharesdk.cn");
        ShareSDK.setPlatformConfig(PlatformType.SinaWeibo, sinaWeiboConf);
        Hashtable renrenConf = new Hashtable();
        renrenConf.Add("app_id", "YOUR_RENREN_APP_ID");
        renrenConf.Add("app_key", "YOUR_RENREN_APP_KEY");
        renrenConf.Add("secret_key", "YOUR_RENREN_SECRET_KEY");
        ShareSDK.setPlatformConfig(PlatformType.Renren, renrenConf);
        Hashtable tencentWeiboConf = new Hashtable();
        tencentWeiboConf.Add("app_key", "YOUR_QQ_APP_ID");
        tencentWeiboConf.Add("app_secret", "YOUR_QQ_APP_KEY");
        tencentWeiboConf.Add("redirect_uri", "http://www.sharesdk.cn");
        ShareSDK.setPlatformConfig(PlatformType.TencentWeibo, tencentWeiboConf);
        Hashtable qZoneConf = new Hashtable();
        qZoneConf.Add("app_id", "YOUR_QQ_APP_ID");
        qZoneConf.Add("app_key", "YOUR_QQ_APP_KEY");
        ShareSDK.setPlatformConfig(PlatformType.QZone, qZoneConf);
        Hashtable wechatConf = new Hashtable();
        wechatConf.Add("app_id", "YOUR_WECHAT_APP_ID");
        ShareSDK.setPlatformConfig(PlatformType.WeChat, wechatConf);
        // All three WeChat platforms share one config table, since they need only the same app id.
        ShareSDK.setPlatformConfig(PlatformType.WeChatMoments, wechatConf);
        ShareSDK.setPlatformConfig(PlatformType.WeChatFavorites, wechatConf);
        Hashtable qqConf = new Hashtable();
        qqConf.Add("app_id", "YOUR_QQ_APP_ID");
        ShareSDK.setPlatformConfig(PlatformType.QQ, qqConf);

    }
    public void OnShareClickEvent(GameObject go)
    {
        // Any clicked object not named "m_ShareButton" is treated as the score-panel share button.
        if (go.name == "m_ShareButton") {
            m_ShareButton.SetActive (false);
            m_BackButton.SetActive (false);
            m_ReStartButton.SetActive (false);
        } else {
            m_ScroeShareButton.SetActive (false);
            m_ScroeBackButton.SetActive (false);
            m_ScroeReStartButton.SetActive (false);
        }
        // The buttons are hidden in the same frame before the capture, so they are left out of the
        // image. The file is written later, so it is read only after the coroutine's wait.
        Application.CaptureScreenshot(m_TextureName);
        float time = 0.5f;
        // Turning off the clicked button's collider blocks repeat clicks until WaitTime turns it
        // back on.
        go.collider.enabled = false;
        StartCoroutine(WaitTime(time, go));
    }


    /// <summary>
    /// Runs after the screenshot request, once `time` seconds have passed, and always restores the
    /// group of buttons hidden for the capture.
    /// </summary>
    IEnumerator WaitTime(float time, GameObject go)
    {
        yield return new WaitForSeconds(time);
        go.collider.enabled = true;
        Debug.Log(m_IsShare + "分享");
        Hashtable content = new Hashtable();
        content["content"] = "我的猪猪大战外星人记录...";
		// On mobile, a relative file name given to CaptureScreenshot lands under
		// persistentDataPath, so this path points at that file.
		string url = Application.persistentDataPath + "/" + m_TextureName;
        content["image"] = url;
        content["title"] = "猪猪大战外星人";
        content["description"] = "我的猪猪大战外星人记录";
        content["url"] = "http://www.valrevex.com/";
        // The content type is sent as the enum's integer value written as a string.
        content["type"] = Convert.ToString((int)ContentType.Image);
        content["siteUrl"] = "http://www.valrevex.com/";
        content["site"] = "valrevex";
        content["musicUrl"] = string.Empty;
        // The null first argument passes no platform list. The buttons come back as soon as the
        // menu opens, not when sharing ends.
        ShareSDK.showShareMenu(null, content, 100, 100, MenuArrowDirection.Up, ShareResultHandler);
        if (go.name == "m_ShareButton")
        {
            m_ShareButton.SetActive(true);
            m_BackButton.SetActive(true);
            m_ReStartButton.SetActive(true);
        }else
        {
            m_ScroeShareButton.SetActive(true);
            m_ScroeBackButton.SetActive(true);
            m_ScroeReStartButton.SetActive(true);
        }
    }

    //授权的回调
    void AuthResultHandler(ResponseState state, PlatformType type, Hashtable error)
    {
        // On Fail, the error table is read for its error_code and error_msg keys. The other two
        // handlers follow the same three-state pattern.
        if (state == ResponseState.Success)
        {
            print("授权成功!");
        }
        else if (state == ResponseState.Fail)
        {
            print("错误代码 = " + error["error_code"] + "; 错误消息 = " + error["error_msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("取消授权!");
        }
    }

    //获取用户信息的回调
    void GetUserInfoResultHandler(ResponseState state, PlatformType type, Hashtable user, Hashtable error)
    {
        if (state == ResponseState.Success)
        {
            print("获取用户信息结果:");
            print(MiniJSON.jsonEncode(user));
        }
        else if (state == ResponseState.Fail)
        {
            print("错误代码 = " + error["error_code"] + "; 错误消息 = " + error["error_msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("取消获取用户信息!");
        }
    }

    /// <summary>
    /// Success logs shareInfo encoded as JSON, Fail logs the error code and message, and Cancel
    /// logs a notice.
    /// </summary>
    void ShareResultHandler(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end)
    {
        if (state == ResponseState.Success)
        {
            print("分享结果 :");
            print(MiniJSON.jsonEncode(shareInfo));
        }
        else if (state == ResponseState.Fail)
        {
            print ("错误代码 = " + error["error_code"] + "; 错误消息 = " + error["error_msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print ("取消分享!");
        }
    }

}
