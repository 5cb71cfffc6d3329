// Stand-in for the ShareSDK plug-in (cn.sharesdk.unity3d) and its MiniJSON: nothing is posted, the
// share is answered at once through shareHandler with what was shared.
using System.Collections;
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum ResponseState { Begin, Success, Fail, Cancel }

    public enum PlatformType { Unknown, WeChat, QQ }

    public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

    public class ShareSDK : MonoBehaviour
    {
        public EventHandler shareHandler;
        private int reqID;

        public int ShareContent(PlatformType platform, string text)
        {
            reqID++;
            Hashtable result = new Hashtable();
            result["text"] = text;
            shareHandler?.Invoke(reqID, ResponseState.Success, platform, result);
            return reqID;
        }
    }
}

public class MiniJSON
{
    public static string jsonEncode(object json)
    {
        return JsonSerializer.Serialize(json, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
    }
}
