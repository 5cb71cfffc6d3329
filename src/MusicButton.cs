using UnityEngine.EventSystems;
using UnityEngine;

/// <summary>
/// Toggles mute. A click flips GameData.IsMute, and RefreshImg hides both icons and then shows the
/// one that matches the current state.
/// </summary>
public class MusicButton : MonoBehaviour, IPointerClickHandler
{
    public Transform Img_Open;
    public Transform Img_Close;

    // Use this for initialization
    void Start()
    {
        RefreshImg();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        GameData.IsMute = !GameData.IsMute;
        RefreshImg();
    }

    public void RefreshImg()
    {
        Img_Close.gameObject.SetActive(false);
        Img_Open.gameObject.SetActive(false);
        if (GameData.IsMute)
        {
            Img_Close.gameObject.SetActive(true);
        }
        else
        {
            Img_Open.gameObject.SetActive(true);
        }
    }
}
