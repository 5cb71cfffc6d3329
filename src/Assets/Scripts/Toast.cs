using UnityEngine;
using UnityEngine.UI;

public class Toast
{
    /// 在场景的 Canvas 上显示一段文字，由 DispearDelay 淡出
    public static void Show(string msg)
    {
        GameObject canvas = GameObject.Find("Canvas");
        if (canvas == null)
        {
            return;
        }
        GameObject go = new GameObject("Toast");
        go.transform.SetParent(canvas.transform);
        go.AddComponent<Text>().text = msg;
        go.AddComponent<DispearDelay>();
    }
}
