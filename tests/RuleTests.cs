using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// 玩法所依赖的规则和分支
public class RuleTests : GameTest
{
    [Fact]
    public void MalformedColorKeepsTheValidParts()
    {
        // 255 maps to 1f and an unparsable part gives 0.
        PlayerPrefs.SetString("c", "255|x");
        Color c = GameData.GetColor("c");
        Assert.Equal(new[] { 1f, 0f, 0f }, new[] { c.r, c.g, c.b });
        PlayerPrefs.SetString("c", "0|255|0|9");
        Assert.Equal(1f, GameData.GetColor("c").g);
    }

    [Fact]
    public void UnlockedSkinsAreSavedAndLoadedAgain()
    {
        GameData.LoadUnlockSkins();
        GameData.SaveUnlockSkin(4);
        // Saving the same skin twice still loads one key, and skin 0 is present without being
        // saved.
        GameData.SaveUnlockSkin(4);
        // Clearing it forces the reload to come from PlayerPrefs.
        GameData.UnlockSkin = null;
        GameData.LoadUnlockSkins();
        Assert.Equal(new[] { 0, 4 }, GameData.UnlockSkin.Keys.OrderBy(k => k));
    }

    [Fact]
    public void VideosLeftTodayCountDownAndRestartOnAnotherDay()
    {
        Assert.Equal(5, GameData.GetTodayLeftShowVideoCnt());
        Assert.Equal(4, GameData.DecAndSaveTodayLeftShowVideoCnt());
        Assert.Equal(3, GameData.DecAndSaveTodayLeftShowVideoCnt());
        // With none left, a decrement stays at 0 rather than going negative.
        PlayerPrefs.SetInt("show_video_cnt", 0);
        Assert.Equal(0, GameData.DecAndSaveTodayLeftShowVideoCnt());
        // DayOfYear % 365 + 1 never equals today's DayOfYear (365 gives 1, 366 gives 2, anything
        // else gives one more), so the stored day is always another day.
        PlayerPrefs.SetInt("day_year", System.DateTime.Now.DayOfYear % 365 + 1);
        Assert.Equal(5, GameData.GetTodayLeftShowVideoCnt());
        Assert.Equal(4, GameData.DecAndSaveTodayLeftShowVideoCnt());
    }

    [Fact]
    public void RandomRanksAreDistinctAndInRange()
    {
        // Asking for 5 values from 16 to 21 exclusive fills the whole range, so every value must
        // appear once.
        int[] r = RankListManager.getRandoms(5, 16, 21);
        Assert.Equal(new[] { 16, 17, 18, 19, 20 }, r.OrderBy(i => i));
    }

    [Fact]
    public void RankListAtRankThreeShowsThePlayerAmongTheTopFive()
    {
        GameData.Launched = 1;
        GameData.RankNumber = 3;
        GameData.RandomName = "我";
        Start("menu_main");
        Host.Click("Canvas/Battle", "MenuMgr.toBattle");
        Frame();
        Assert.Equal("我", Text("Canvas/rankUI/RankTopList/rankTop3/PlayerName"));
        Assert.Equal("我", Text("Canvas/rankUI/Challenge/challenge3/PlayerName"));
        Assert.False(Active("Canvas/rankUI/Challenge/challenge3/RankBtn"));
        Assert.True(Active("Canvas/rankUI/Challenge/challenge2/RankBtn"));
        Assert.False(Active("Canvas/rankUI/Challenge/challenge4"));
        Assert.Equal("wz", Host.Find("Canvas/rankUI/Challenge/challenge1/RankImage").GetComponent<UnityEngine.UI.Image>().overrideSprite.name);
    }

    [Fact]
    public void UnlockIsRefusedWithoutStarsAndRankUpAtRankOne()
    {
        // With 29 stars the unlock must leave the count unchanged.
        GameData.Star = 29;
        Start("menu_main");
        GameData.RankNumber = 1;
        Host.Click("Canvas/Skins", "MenuMgr.ToSkins");
        Host.Wait(0.1f);
        Host.Click("Canvas/Grid/1", "SkinSix.OnUnlockClick");
        Assert.Equal(29, GameData.Star);
        Assert.True(Active("Canvas/Grid/1/Locked"));
        Assert.Contains("Fuck", Output(() => Host.Click("Canvas/Grid/1", "SkinSix.OnSelectClick")));
        Assert.Equal(0, PlayerPrefs.GetInt("skin_id"));
        Host.Click("Canvas/Up1", "SkinsMgr.sss1");
        Assert.Equal(1, GameData.RankNumber);
        Assert.Equal("当前的名次小于2，不能进行操作", Text("Canvas/Tip"));
        Host.Wait(0.6f);
        Assert.False(Active("Canvas/Tip"));
    }

    [Fact]
    public void HostTellsABadClickAndGoesOn()
    {
        TextReader input = Console.In;
        // Each of the three clicks must be rejected as "bad command", the last because 9999999999
        // is beyond int range. The following "show" must still run.
        Console.SetIn(new StringReader("click Canvas/VideoAd GameObject.SetActive\nclick Canvas/VideoAd SkinsMgr.OnBack\nclick Canvas/VideoAd PlayerAIRobot.flowGet 9999999999\nshow\n"));
        try
        {
            string output = Output(() => Program.Main(new[] { "menu_main" }));
            Assert.Equal(3, Regex.Matches(output, "bad command").Count);
            Assert.Contains("scene menu_main", output);
        }
        finally
        {
            // Restores the console input so later tests aren't fed this script.
            Console.SetIn(input);
        }
    }
}
