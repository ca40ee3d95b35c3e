// Stand-in for the ShareSDK social sharing plugin (and its MiniJSON helper): keeps its settings and
// hands shared content straight back to the result handler as shared.
using System.Collections;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType
    {
        Any = 0, // the share menu: no single platform chosen
        SinaWeibo,
        TencentWeibo,
        QZone,
        Renren,
        WeChat,
        WeChatMoments,
        WeChatFavorites,
        QQ,
    }

    public enum ContentType
    {
        Image = 1,
    }

    public enum MenuArrowDirection
    {
        Up,
    }

    public enum ResponseState
    {
        Success,
        Fail,
        Cancel,
    }

    public delegate void ShareResultEvent(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end);

    public static class ShareSDK
    {
        public static string appKey;
        public static string callbackObjectName;
        public static Dictionary<PlatformType, Hashtable> platformConfigs = new Dictionary<PlatformType, Hashtable>();

        public static void open(string key)
        {
            appKey = key;
        }

        public static void setCallbackObjectName(string name)
        {
            callbackObjectName = name;
        }

        public static void setPlatformConfig(PlatformType type, Hashtable conf)
        {
            platformConfigs[type] = conf;
        }

        public static void showShareMenu(PlatformType[] types, Hashtable content, int x, int y, MenuArrowDirection direction, ShareResultEvent resultHandler)
        {
            PlatformType type = types != null && types.Length > 0 ? types[0] : PlatformType.Any;
            // No menu is shown: the handler is called at once with Success, the first listed
            // platform (Any if none) and the content as the share info, where the plugin waits for
            // the user to share.
            if (resultHandler != null) resultHandler(ResponseState.Success, type, content, null, true);
        }
    }

    public static class MiniJSON
    {
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static string jsonEncode(object json)
        {
            return JsonSerializer.Serialize(json, json == null ? typeof(object) : json.GetType(), Options);
        }
    }
}
