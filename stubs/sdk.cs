// Stand-in for the ad and app-store plug-in: no ad is shown; a rewarded video ends at once and is
// reported as the plug-in does, by message to the object "App".
using UnityEngine;

public class sdk
{
    public static sdk Instance = new sdk();

    public void showBanner()
    {
        Debug.Log("sdk showBanner");
    }

    public void showInterstit()
    {
        Debug.Log("sdk showInterstit");
    }

    public void showappstore()
    {
        Debug.Log("sdk showappstore");
    }

    public void showVedio()
    {
        Debug.Log("sdk showVedio");
        GameObject app = GameObject.Find("App");
        if (app != null)
        {
            app.SendMessage("OnVideoFinish", "");
        }
    }
}
