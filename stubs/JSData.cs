// Stand-in for the JSData analytics SDK: each report is written to the log.
using UnityEngine;

namespace Assets.Plugins.JSDataSDK
{
    public class JSData
    {
        public static JSData inst = new JSData();

        public void StartCustom(string level)
        {
            Debug.Log("JSData StartCustom " + level);
        }

        public void CompleCustom(string level)
        {
            Debug.Log("JSData CompleCustom " + level);
        }

        public void Fail(string reason, string level)
        {
            Debug.Log("JSData Fail " + reason + " " + level);
        }

        public void GetGold(string kind, string amount, string reason, string total)
        {
            Debug.Log("JSData GetGold " + kind + " " + amount + " " + reason + " " + total);
        }

        public void FicuseGold(string kind, string amount, string reason, string total)
        {
            Debug.Log("JSData FicuseGold " + kind + " " + amount + " " + reason + " " + total);
        }
    }
}
