using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;

/// 宿主：做引擎那一部分，跑帧，把玩家的点击交给脚本
public static class Host
{
    public const float FrameTime = 1f / 30f;

    static Host()
    {
        Scenes.Register();
    }

    /// 从头开始，载入场景
    public static void Start(string scene)
    {
        Engine.Start(scene);
    }

    /// wait S：跑 S 秒的帧
    public static void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
        {
            Engine.Frame(FrameTime);
        }
    }

    /// 路径从根对象起，按名字逐级查找（不激活的也算），* 匹配任意名字
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        foreach (GameObject go in Engine.Objects)
        {
            if (go.transform.parent == null)
            {
                Transform found = Find(go.transform, names, 0);
                if (found != null)
                {
                    return found.gameObject;
                }
            }
        }
        throw new ArgumentException("no object at " + path);
    }

    private static Transform Find(Transform t, string[] names, int depth)
    {
        if (t.name != names[depth] && names[depth] != "*")
        {
            return null;
        }
        if (depth == names.Length - 1)
        {
            return t;
        }
        for (int i = 0; i < t.childCount; i++)
        {
            Transform found = Find(t.GetChild(i), names, depth + 1);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// tap PATH：玩家触摸物体
    public static void Tap(string path)
    {
        GameObject go = Find(path);
        go.SendMessage("OnMouseDown", null);
        foreach (IPointerClickHandler handler in go.GetComponents<IPointerClickHandler>())
        {
            handler.OnPointerClick(new PointerEventData());
        }
    }

    /// click PATH TYPE.METHOD [ARG]：UI 按钮的 onClick
    public static void Click(string path, string typeMethod, string arg = null)
    {
        GameObject go = Find(path);
        EventSystem.current.currentSelectedGameObject = go;
        string[] parts = typeMethod.Split('.');
        Type type = Array.Find(typeof(GameObject).Assembly.GetTypes(), t => t.Name == parts[0]);
        object target = type == typeof(GameObject) ? go : null;
        for (Transform t = go.transform; target == null && t != null; t = t.parent)
        {
            target = t.gameObject.GetComponent(type);
        }
        foreach (GameObject other in Engine.Objects)
        {
            if (target == null && other.activeInHierarchy)
            {
                target = other.GetComponent(type);
            }
        }
        MethodInfo method = type.GetMethod(parts[1]);
        ParameterInfo[] ps = method.GetParameters();
        object[] args = new object[ps.Length];
        for (int i = 0; i < ps.Length; i++)
        {
            args[i] = ps[i].ParameterType == typeof(Transform) ? go.transform : Convert.ChangeType(arg, ps[i].ParameterType, CultureInfo.InvariantCulture);
        }
        try
        {
            method.Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            Debug.LogError(e.InnerException);
        }
    }

    /// move PATH X Y：物理的一部分，放置物体
    public static void Move(string path, float x, float y)
    {
        Transform t = Find(path).transform;
        t.position = new Vector3(x, y, t.position.z);
    }

    /// hit PATH OTHERPATH：物理的一部分，报告一次碰撞
    public static void Hit(string path, string otherPath)
    {
        GameObject go = Find(path);
        Collision collision = new Collision { transform = Find(otherPath).transform, contacts = new[] { new ContactPoint { point = go.transform.position } } };
        go.SendMessage("OnCollisionEnter", collision);
        go.SendMessage("OnCollisionStay", collision);
    }

    /// show：场景名，然后每个激活物体的路径和文字
    public static string Show()
    {
        StringBuilder sb = new StringBuilder("scene " + Engine.Scene + "\n");
        foreach (GameObject go in Engine.Objects)
        {
            if (go.transform.parent == null)
            {
                Show(go.transform, go.name, sb);
            }
        }
        return sb.ToString();
    }

    private static void Show(Transform t, string path, StringBuilder sb)
    {
        if (!t.gameObject.activeInHierarchy)
        {
            return;
        }
        string text = t.GetComponent<UnityEngine.UI.Text>()?.text ?? t.GetComponent<TextMesh>()?.text;
        sb.Append(path).Append(text == null ? "" : ": " + text).Append('\n');
        for (int i = 0; i < t.childCount; i++)
        {
            Show(t.GetChild(i), path + "/" + t.GetChild(i).name, sb);
        }
    }

    /// 执行一行命令；quit 时返回 false
    public static bool Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
        {
            return true;
        }
        switch (w[0])
        {
            case "wait": Wait(Num(w[1])); break;
            case "tap": Tap(w[1]); break;
            case "click": Click(w[1], w[2], w.Length > 3 ? w[3] : null); break;
            case "move": Move(w[1], Num(w[2]), Num(w[3])); break;
            case "hit": Hit(w[1], w[2]); break;
            case "show": Console.Write(Show()); break;
            case "quit": return false;
            default: Console.WriteLine("unknown command: " + w[0]); break;
        }
        return true;
    }

    private static float Num(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    /// 退出：OnApplicationQuit 发给每个脚本
    public static void Quit()
    {
        Engine.Broadcast("OnApplicationQuit", null);
    }
}
