using System;
using System.IO;
using UnityEngine;
using Xunit;

// 引擎是一个静态的世界：测试逐个运行
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// 每个测试从干净的存档开始，经宿主的场景和命令驱动游戏
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        GameData.UnlockSkin = null;
        App.aiTurn = false;
        App.backToRank = false;
    }

    protected static void Start(string scene)
    {
        Host.Start(scene);
        Host.Wait(Host.FrameTime);
    }

    /// 从主菜单进入无尽模式
    protected static void StartEndless()
    {
        Start("menu_main");
        Host.Click("Canvas/Loop", "MenuMgr.ToLoopScene");
        Host.Wait(0.5f);
    }

    protected static void Frame()
    {
        Host.Wait(Host.FrameTime);
    }

    /// 点掉最上面的方块，跑一帧让它销毁
    protected static void TapBlock()
    {
        Host.Tap("BlockRoot/*/Block");
        Frame();
    }

    protected static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter sw = new StringWriter();
        Console.SetOut(sw);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return sw.ToString();
    }

    protected static string Text(string path)
    {
        return Host.Find(path).GetComponent<UnityEngine.UI.Text>().text;
    }

    protected static bool Active(string path)
    {
        return Host.Find(path).activeInHierarchy;
    }
}
