using Assets.Plugins.JSDataSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Controls the main menu. Awake hides the rank panel, clears the pause flag and creates the App
/// object from a prefab when App.inst is null. Start reopens the rank panel when App.backToRank is
/// set, resets the play pattern to "Player" and shows or hides the video button from App.Videotype.
/// The remaining methods switch scenes or forward to App.inst.
/// </summary>
public class MenuMgr : MonoBehaviour
{
    public GameObject preApp;
    public GameObject rankUI;
    /// <summary>
    /// Finds the button by the object names "Canvas" and "VideoAd"; if either is missing, nothing
    /// happens.
    /// </summary>
    public static void SetVideoBtnShow(bool v)
    {
        GameObject go = GameObject.Find("Canvas");

        if (go != null)
        {
            Transform vTrans = go.transform.Find("VideoAd");
            if (vTrans != null)
            {
                vTrans.gameObject.SetActive(v);
            }
        }
    }
    void Awake()
    {
        if (rankUI != null)
        {
            rankUI.SetActive(false);
        }
        GameData.IsPaused = false;
        if (App.inst == null)
        {
            GameObject app = Instantiate(preApp);
            app.name = "App";
        }
    }

    private void Start()
    {
        if (App.backToRank == true)
        {
            rankUI.SetActive(true);
        }
        // The count of videos left today is only written to the log.
        int cnt = GameData.GetTodayLeftShowVideoCnt();
        PlayerAIRobot.pattern = "Player";
        Debug.Log("MenuMgr Cnt " + cnt.ToString() + "dd" + App.Videotype);
        if (App.Videotype)
        {
            SetVideoBtnShow(true);
        }
        else
        {
            SetVideoBtnShow(false);
        }
    }

    public void ToLoopScene()
    {
      App.aiTurn = false;

        // Level 0 selects the score-based endless mode; PlayUIMgr shows Scores instead of Stars
        // for it.
        GameData.Level = 0;
        PlayerAIRobot.pattern = "Player";
        SceneManager.LoadScene("scene_play");
    }
    public void toBattle()
    {
        // Clears the return flag so the rank panel opens just this once, from the button.
        App.backToRank = false;
        rankUI.SetActive(true);
    }

    public void ToLevels()
    {
        SceneManager.LoadScene("menu_levels");
    }

    public void ToSkins()
    {
        SceneManager.LoadScene("scene_skins");
    }

    public void Share()
    {
        App.inst.Share();
    }
    public void showVedio()
    {
        App.inst.ShowVideo();
    }
}
