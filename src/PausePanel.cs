using Assets.Plugins.JSDataSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// Pauses the game while this panel is active. Enabling it stops time and sets IsPaused, and
/// notifies App unless the game is over. Disabling it, through Continue, restores both.
/// </summary>
public class PausePanel : MonoBehaviour
{
    private void OnEnable()
    {
        GameData.IsPaused = true;
        Time.timeScale = 0f;
        if (App.inst.gameovers == true)
        {
        return;
        }
        App.inst.OnPause();
    }
    private void OnDisable()
    {
        Debug.Log("dddd");
        Time.timeScale = 1f;
        GameData.IsPaused = false;
    }
    public void ToMenu()
    {
        Debug.Log("sssssss");
        // Time.timeScale is restored through OnDisable, which Unity calls when the scene unloads.
        SceneManager.LoadScene("menu_main");
    }
    public void Continue()
    {
        gameObject.SetActive(false);
    }
}
