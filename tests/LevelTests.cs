using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// 关卡、每日关卡和关卡生成
public class LevelTests : GameTest
{
    private static string[] Placed()
    {
        Transform root = Host.Find("BlockRoot").transform;
        return Enumerable.Range(0, root.childCount).Select(i => root.GetChild(i).name).Where(n => n != "Bottom(Clone)").ToArray();
    }

    private static int Rows(string group)
    {
        return group[group.Length - 1] - '0';
    }

    /// 六边形一步步下落，沿途的星星逐个被捡起
    private static void FallUntil(Func<bool> done)
    {
        for (float y = -2f; !done() && y > -600f; y -= 3f)
        {
            Host.Move("Six", 0f, y);
            Host.Wait(0.5f);
        }
    }

    private static void PlayLevel(string button, string method)
    {
        Start("menu_main");
        Host.Click("Canvas/Levels", "MenuMgr.ToLevels");
        Frame();
        Host.Click(button, method);
        Host.Wait(0.1f);
    }

    [Fact]
    public void LevelOnePlaysItsFileWithThreeStarsAndFinishesAtTheBottom()
    {
        PlayLevel("Canvas/Levels/1", "LevelsMgr.ToLevel");
        string[] groups = System.Text.Encoding.Default.GetString(Resources.Load<TextAsset>("1").bytes).Split(';');
        Assert.Equal(groups.Select(g => g + "(Clone)"), Placed());
        // 5 组：30% 在第 2 组后，60% 在第 3 组后，最后一颗在末尾
        float[] starY = Engine.Objects.Where(go => go.name == "LvStar(Clone)").Select(go => go.transform.position.y).ToArray();
        int[] rows = groups.Select(Rows).ToArray();
        Assert.Equal(new float[] { -rows.Take(2).Sum(), -rows.Take(3).Sum(), -rows.Sum() }, starY);
        FallUntil(() => GameData.Star == 2);
        Assert.Equal(2, GameData.NowLvStar);
        Assert.True(Active("Canvas/Stars/2/y"));
        FallUntil(() => GameData.Star == 3);
        Assert.Equal(1, GameData.LastFinishedLv);
        Assert.Equal(0, GameData.NowLvStar);
        Host.Move("Six", 0f, -rows.Sum());
        Host.Hit("Six", "BlockRoot/Bottom(Clone)/bottom_1");
        Host.Wait(2.1f);
        Assert.Equal("menu_levels", Engine.Scene);
        Assert.Equal("1/99", Text("Canvas/Level"));
    }

    [Fact]
    public void DailyLevelTwoPlaysItsOwnFileWithItsOwnProgress()
    {
        PlayLevel("Canvas/Daily/2", "LevelsMgr.ToDailyLevel");
        string[] groups = File.ReadAllText(Path.Combine(Application.persistentDataPath, "102.txt")).Split(';');
        Assert.Equal(groups.Take(Placed().Length).Select(g => g + "(Clone)"), Placed());
        FallUntil(() => GameData.LastFinishDailyLevel == 101);
        Assert.Equal(101, GameData.LastFinishDailyLevel);
        Assert.Equal(0, GameData.NowDailyStar);
        Assert.Equal(3, GameData.Star);
        Assert.Equal(0, GameData.LastFinishedLv);
    }

    [Fact]
    public void WonLevelShowsItsStarsAsWonAndGivesNoMore()
    {
        GameData.LastFinishedLv = 1;
        PlayLevel("Canvas/Levels/1", "LevelsMgr.ToLevel");
        Assert.True(Active("Canvas/Stars/1/y"));
        Assert.False(Active("Canvas/Stars/3/n"));
        Assert.DoesNotContain(Engine.Objects, go => go.name == "Img" && go.activeInHierarchy);
        FallUntil(() => false);
        Assert.Equal(0, GameData.Star);
        Assert.Equal(1, GameData.LastFinishedLv);
    }

    [Fact]
    public void MakeLevelWritesNinetyNineLevelsOfGrowingLength()
    {
        string dir = Path.Combine(Path.GetTempPath(), "make_level_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(dir, "Assets", "Resources"));
        string cwd = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(dir);
        try
        {
            Start("make_level");
        }
        finally
        {
            Directory.SetCurrentDirectory(cwd);
        }
        Assert.Equal(99, Directory.GetFiles(Path.Combine(dir, "Assets", "Resources")).Length);
        for (int lv = 1; lv <= 99; lv++)
        {
            string[] groups = File.ReadAllText(Path.Combine(dir, "Assets", "Resources", lv + ".txt")).Split(';');
            Assert.All(groups, g => Assert.Matches("^Group[1-4]$", g));
            Assert.InRange(groups.Sum(Rows), 10 + lv * 5, 10 + lv * 5 + 3);
        }
        Directory.Delete(dir, true);
    }
}
