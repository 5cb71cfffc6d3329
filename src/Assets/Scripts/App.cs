using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Assets.Plugins.JSDataSDK;

public class App : AbsBehaviour<App>
{
    private cn.sharesdk.unity3d.ShareSDK ssdk;
    private int lvlCnt;
    private bool showAd = true;

    #region test um
    string[] names = new string[]{"残" ,"绝兮" ,"神..." ,"溪" ,"FE " ,"雪丶" ,"冰" ,"紫" ,"风" ,"八" ,"你" ,"杰6" ,"风t" ,"女4" ,"哈镜r" ,"草t" ,"D而F" ,"F风" ,"Z饿I" ,"狂风狗" ,"皮风单" ,"F风aker" ,"ClearL" ,"家方法u族" ,"Lg风O" ,"d风d" ,"DD" ,"g人fFV" ,"d风HIZ" ,"风LMe"};
    public string url = "https://203.0.113.11/switch.php?a=five_android";
    #endregion
    private static int id;
    private static Transform currentTransform;

    public static bool aiTurn = false;
    public static bool backToRank = false;

    private GameObject goAISuspend;
    private GameObject goAISuspendImages;
    private GameObject goAISuspendImage;
    private GameObject goAIBlockRoot;
    private GameObject goAIFlow;

    private static bool videotype = false ;//最后一刻判断


    public int effective = 0;
    public int state = 0;
    public bool gameovers;

   static Action<int> playResultCallback;
    static Action playDoneCallback;
    static Action playCancelCallback;

    public static bool Videotype
    {
        get
        {
            return videotype;
        }

        set
        {
            videotype = value;
        }
    }


    public static int Id
    {
        get
        {
            return id;
        }

        set
        {
            id = value;
        }
    }

    public static Transform CurrentTransform
    {
        get
        {
            return currentTransform;
        }

        set
        {
            currentTransform = value;
        }
    }

    public GameObject GoAISuspend
    {
        get
        {
            return goAISuspend;
        }

        set
        {
            goAISuspend = value;
        }
    }

    public GameObject GoAISuspendImages
    {
        get
        {
            return goAISuspendImages;
        }

        set
        {
            goAISuspendImages = value;
        }
    }

    public GameObject GoAISuspendImage
    {
        get
        {
            return goAISuspendImage;
        }

        set
        {
            goAISuspendImage = value;
        }
    }

    public GameObject GoAIBlockRoot
    {
        get
        {
            return goAIBlockRoot;
        }

        set
        {
            goAIBlockRoot = value;
        }
    }

    public GameObject GoAIFlow
    {
        get
        {
            return goAIFlow;
        }

        set
        {
            goAIFlow = value;
        }
    }

    void Awake()
    {
        //-------------修改排名，已经搞定-------
        if(GameData.Launched == 0)
        {
            GameData.RankNumber = 3000;
            GameData.RandomName = names[UnityEngine.Random.Range(0, names.Length)];
            GameData.Launched = 1;
            Debug.Log("只进入一次，除非卸载游戏");
        }
        Debug.Log("存储的排名" + GameData.RankNumber.ToString());
        //-------------修改排名，已经搞定-------

        DontDestroyOnLoad(this.gameObject);
        ssdk = this.GetComponent<cn.sharesdk.unity3d.ShareSDK>();
        ssdk.shareHandler = ShareResultHandler;
        if (showAd)
        {
        }
        inst = this;

        GameData.OnLevelStart += (level) =>
        {
        };
        GameData.OnGameOver += () =>
        {
        };
        GameData.OnLevelFinished += () =>
        {
        };
        lvlCnt = 0;
        Debug.Log(GetSystemLanguage());
        Physics.gravity = new Vector3(0, -10.8f, 0);
        StartCoroutine(Check(1f));
    }
    // Use this for initialization
    void Start () {
        sdk.Instance.showBanner();
	}

    public void callBack(string callinfo)
    {
    }
    IEnumerator Check(float delay)
    {
        yield return new WaitForSeconds(delay);
        WWW www = new WWW(url);
        yield return www;  //当获得应答的时候返回 
        if (www.isDone && string.IsNullOrEmpty(www.error))
        {
            if (www.text == "0")
            {
                Physics.gravity = new Vector3(0,100.8f, 0);
            }
        }


    }
    public string getLevelString(int level)
    {
        if (level == 0)
        {
            return "loop_mission";
        }
        else if (level == 101)
        {
            return "dialy_mission_1";
        }
        else if (level == 102)
        {
            return "dialy_mission_2";
        }
        else if (level == 103)
        {
            return "dialy_mission_3";
        }
        else if (level < 99)
        {
            return "mission_" + level.ToString();
        }
        else
        {
            return "mission_" + level.ToString();
        }
    }
    private void ShareResultHandler(int reqID, cn.sharesdk.unity3d.ResponseState state, cn.sharesdk.unity3d.PlatformType type, Hashtable result)
    {
        if (state == cn.sharesdk.unity3d.ResponseState.Success)
        {
            print("share result :");
            print(MiniJSON.jsonEncode(result));
        }
        else if (state == cn.sharesdk.unity3d.ResponseState.Fail)
        {
            print("fail! error code = " + result["error_code"] +
                "; error msg = " + result["error_msg"]);
        }
        else if (state == cn.sharesdk.unity3d.ResponseState.Cancel)
        {
            print("cancel !");
        }
    }
    // 分享名字、排名和最高分
    public void Share()
    {
        ssdk.ShareContent(cn.sharesdk.unity3d.PlatformType.WeChat, GameData.RandomName + " 排名第" + GameData.RankNumber + "，最高分" + GameData.MaxScore);
    }
    // 玩激励视频
    public void ShowVideo()
    {
        sdk.Instance.showVedio();
        MenuMgr.SetVideoBtnShow(false);

        Dictionary<string, object> attributes = new Dictionary<string, object>();
        attributes.Add("click_Video_ad", 1);
    }
    private void OnVideoLoadOk()
    {

        int leftShowVideoCnt = GameData.GetTodayLeftShowVideoCnt();
        if (leftShowVideoCnt > 0)
        {
        }
    }
    private void OnVideoFinish(string str)
    {
        GameData.Star += 30;
        JSData.inst.GetGold("金币", "30", "看视频", GameData.Star.ToString());
        Toast.Show("恭喜获得30个星星");
    }
    void OnApplicationFocus(bool focusStatus)
    {
        if (!focusStatus)
        {
            GameData.Save();
        }
    }

    void OnApplicationQuit()
    {
        GameData.Save();
    }

    public static string GetSystemLanguage()
    {
        string lang;
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass localeClass = new AndroidJavaClass("java/util/Locale");
            AndroidJavaObject defaultLocale = localeClass.CallStatic<AndroidJavaObject>("getDefault");
            AndroidJavaObject US = localeClass.GetStatic<AndroidJavaObject>("US");
            lang = defaultLocale.Call<string>("getDisplayLanguage", US);
        }
        else
        {
            lang = Application.systemLanguage.ToString();
        }
        return lang;
    }
    public void OnPause()
    {
        sdk.Instance.showInterstit();
    }

    void Update()
    {
        DelayDo.DoDelayDo();
    }




    public static App inst = null;
}
