using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// 每个玩法一个测试，从它的起点开始
public class JobTests : GameTest
{
    [Fact]
    public void LogoOpensTheMainMenuAfterFiveSeconds()
    {
        Start("Logo");
        Host.Wait(4.8f);
        Assert.Equal("Logo", Engine.Scene);
        Host.Wait(0.3f);
        Assert.Equal("menu_main", Engine.Scene);
    }

    [Fact]
    public void AppIsMadeOnceKeptAcrossScenesAndSavesOnFocusLoss()
    {
        string prefs = Path.Combine(Application.persistentDataPath, "prefs.json");
        File.Delete(prefs);
        Assert.Contains("sdk showBanner", Output(() => Start("menu_main")));
        Assert.Equal(3000, GameData.RankNumber);
        Assert.NotEqual("无状态", GameData.RandomName);
        Host.Click("Canvas/Levels", "MenuMgr.ToLevels");
        Frame();
        Host.Click("Canvas/Back", "LevelsMgr.ToMenuMain");
        Host.Wait(0.2f);
        Assert.Single(Engine.Objects, go => go.name == "App" && go.transform.parent == null);
        Engine.Broadcast("OnApplicationFocus", false);
        Assert.Contains("ranknumber", File.ReadAllText(prefs));
        File.Delete(prefs);
        Host.Quit();
        Assert.True(File.Exists(prefs));
    }

    [Fact]
    public void MusicButtonMutesTheBlocks()
    {
        Start("menu_main");
        Host.Tap("Canvas/Music");
        Assert.True(GameData.IsMute);
        Assert.True(Active("Canvas/Music/Img_Close"));
        Assert.False(Active("Canvas/Music/Img_Open"));
        StartEndless();
        Assert.DoesNotContain("PlayClipAtPoint", Output(TapBlock));
        GameData.IsMute = false;
        Assert.Contains("PlayClipAtPoint pop", Output(TapBlock));
    }

    [Fact]
    public void EndlessModeScoresPicksStarsAndEndsOffTheSide()
    {
        GameData.GameOverCount = 4;
        StartEndless();
        Assert.Equal("scene_play", Engine.Scene);
        TapBlock();
        Assert.Equal(5, GameData.Score);
        Assert.Equal("5", Text("Canvas/Scores/ScoreUI"));
        Assert.Equal("5", Text("Canvas/Scores/MaxScoreUI"));
        Assert.Equal("+5", Text("Canvas/Up5(Clone)"));
        Assert.Equal(4, Engine.Objects.Count(go => go.name == "Ps(Clone)"));
        Host.Move("Six", 0f, -20f);
        Host.Wait(0.5f);
        Assert.Equal(1, GameData.Star);
        string output = Output(() =>
        {
            Host.Move("Six", 5f, -20f);
            Frame();
        });
        Assert.Equal(0f, Camera.main.backgroundColor.r);
        Assert.Equal(5, GameData.GameOverCount);
        Assert.Contains("sdk showappstore", output);
        Assert.Contains("sdk showInterstit", output);
        Assert.Contains("JSData Fail 失败 0", output);
        Host.Wait(3.1f);
        Assert.Equal("menu_main", Engine.Scene);
    }

    [Fact]
    public void LevelsMenuFillsTheButtonsAndGoesBack()
    {
        Start("menu_main");
        Host.Click("Canvas/Levels", "MenuMgr.ToLevels");
        Host.Wait(4f);
        Assert.Equal("0/99", Text("Canvas/Level"));
        Assert.Matches(@"^\d\d:\d\d$", Text("Canvas/Time"));
        Assert.Equal(99, Host.Find("Canvas/Levels").transform.childCount);
        Assert.Equal("99", Text("Canvas/Levels/99/Open/Text"));
        Host.Click("Canvas/Back", "LevelsMgr.ToMenuMain");
        Frame();
        Assert.Equal("menu_main", Engine.Scene);
    }

    [Fact]
    public void SkinsAreUnlockedWithStarsAndWornInPlay()
    {
        GameData.Star = 35;
        Start("menu_main");
        Host.Click("Canvas/Skins", "MenuMgr.ToSkins");
        Host.Wait(0.1f);
        Assert.Equal("30", Text("Canvas/Grid/1/price"));
        Assert.Equal("60", Text("Canvas/Grid/6/price"));
        Assert.False(Active("Canvas/Grid/0/Locked"));
        Assert.True(Active("Canvas/Grid/1/Locked"));
        Host.Click("Canvas/Grid/1", "SkinSix.OnUnlockClick");
        Host.Wait(1f);
        Assert.Equal(5, GameData.Star);
        Assert.Equal("5", Text("Canvas/StarNum"));
        Assert.False(Active("Canvas/Grid/1/Locked"));
        Assert.Equal("|0|1", PlayerPrefs.GetString("unlock_skins"));
        Host.Click("Canvas/Grid/1", "SkinSix.OnSelectClick");
        Assert.Equal(1, PlayerPrefs.GetInt("skin_id"));
        Host.Click("Canvas/Grid/2", "SkinSix.OnUnlockClickBuy");
        Assert.True(Active("Canvas/Pay"));
        Host.Click("Canvas/Up100", "SkinsMgr.sss100");
        Assert.Equal(2900, GameData.RankNumber);
        Host.Click("Canvas/Back", "SkinsMgr.OnBack");
        Frame();
        Host.Click("Canvas/Loop", "MenuMgr.ToLoopScene");
        Host.Wait(0.1f);
        Assert.Equal("skin_01", Host.Find("Six/f").GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void RankListShowsTheTopFiveAndTheFiveAbove()
    {
        Start("menu_main");
        Host.Click("Canvas/Battle", "MenuMgr.toBattle");
        Frame();
        string[] ranks = Enumerable.Range(1, 5).Select(i => Text("Canvas/rankUI/Challenge/challenge" + i + "/RankName")).ToArray();
        Assert.Equal(new[] { "2995", "2996", "2997", "2998", "2999" }, ranks);
        Assert.Equal("最强王者", Text("Canvas/rankUI/RankTopList/rankTop1/PlayerTitle"));
        Assert.Equal("超凡大师", Text("Canvas/rankUI/RankTopList/rankTop2/PlayerTitle"));
        Assert.Equal("3000", Text("Canvas/rankUI/PlayerItem/RankName"));
        Assert.Equal("白银 III", Text("Canvas/rankUI/PlayerItem/PlayerTitle"));
        Assert.Equal("by", Host.Find("Canvas/rankUI/PlayerItem/RankImage").GetComponent<UnityEngine.UI.Image>().overrideSprite.name);
        Assert.Equal(GameData.RandomName, Text("Canvas/rankUI/PlayerItem/PlayerName"));
        Host.Click("Canvas/rankUI/Close", "RankListManager.closeRank");
        Assert.False(Active("Canvas/rankUI"));
    }

    /// 从排行榜挑战上一名，玩家点 5 块
    private static void Challenge()
    {
        Start("menu_main");
        Host.Click("Canvas/Battle", "MenuMgr.toBattle");
        Frame();
        Host.Click("Canvas/rankUI/Challenge/challenge5/RankBtn", "RankListManager.openScence");
        Host.Wait(1f);
        Assert.Equal("scene_playAI", Engine.Scene);
        Assert.Equal(2999, GameData.AIRank);
        for (int i = 0; i < 5; i++)
        {
            TapBlock();
        }
    }

    [Fact]
    public void ChallengeIsWonWhenTheSixFallsOnTheAIsTurn()
    {
        Challenge();
        Assert.True(App.aiTurn);
        GameObject block = Host.Find("BlockRoot/*/Block");
        TapBlock();
        Assert.True(block != null);
        Host.Wait(3.5f);
        Assert.Equal(1, App.inst.state);
        Assert.True(block == null);
        Host.Move("Six", 5f, 0f);
        Frame();
        Assert.Equal("挑战成功", Text("Canvas/Result/SucText"));
        Assert.Equal(2999, GameData.RankNumber);
        Host.Click("Canvas/Result/Backs", "FollowSix.Backs");
        Host.Wait(0.1f);
        Assert.Equal("menu_main", Engine.Scene);
        Assert.True(Active("Canvas/rankUI"));
    }

    [Fact]
    public void ChallengeIsLostOnThePlayersTurnAndCanBePlayedAgain()
    {
        Challenge();
        Host.Wait(3.5f + 8.5f + 3.5f);
        Assert.Equal(0, App.inst.state);
        Assert.False(App.aiTurn);
        Host.Move("Six", -5f, 0f);
        Frame();
        Assert.Equal("挑战失败", Text("Canvas/Result/SucText"));
        Assert.False(Active("Canvas/Result/Again"));
        Host.Wait(0.3f);
        Assert.True(Active("Canvas/Result/Again"));
        Assert.Equal(3000, GameData.RankNumber);
        Host.Click("Canvas/Result/Again", "FollowSix.Again");
        Host.Wait(3.2f);
        Assert.Equal("scene_playAI", Engine.Scene);
        Assert.True(Active("Canvas/flow/Player"));
        Host.Click("Canvas/Result/Back", "FollowSix.Back");
        Frame();
        Assert.Equal("menu_main", Engine.Scene);
    }

    [Fact]
    public void ChallengeLeftJustAfterItsLossDoesNotDisturbTheNextOne()
    {
        Challenge();
        Host.Move("Six", -5f, 0f);
        Frame();
        Host.Click("Canvas/Result/Back", "FollowSix.Back");
        Frame();
        Host.Click("Canvas/Battle", "MenuMgr.toBattle");
        Frame();
        Host.Click("Canvas/rankUI/Challenge/challenge5/RankBtn", "RankListManager.openScence");
        Host.Wait(3f);
        Assert.Equal(0, App.inst.state);
        Assert.True(Active("Canvas/flow/Player"));
        for (int i = 0; i < 5; i++)
        {
            TapBlock();
        }
        Host.Wait(3.5f);
        Assert.Equal(1, App.inst.state);
        Assert.Equal("4", Text("Canvas/flow/Step"));
    }

    [Fact]
    public void PauseStopsTimeAndRefusesTaps()
    {
        StartEndless();
        Assert.Contains("sdk showInterstit", Output(() => Host.Click("Canvas/PausePanel", "GameObject.SetActive", "true")));
        Assert.Equal(0f, Time.timeScale);
        TapBlock();
        Assert.Equal(0, GameData.Score);
        Host.Click("Canvas/PausePanel/Continue", "PausePanel.Continue");
        Assert.Equal(1f, Time.timeScale);
        TapBlock();
        Assert.Equal(5, GameData.Score);
        Host.Click("Canvas/PausePanel", "GameObject.SetActive", "true");
        Host.Click("Canvas/PausePanel/ToMenu", "PausePanel.ToMenu");
        Frame();
        Assert.Equal("menu_main", Engine.Scene);
    }

    [Fact]
    public void ShareSendsNameRankAndBestScore()
    {
        Start("menu_main");
        string output = Output(() => Host.Click("Canvas/Share", "MenuMgr.Share"));
        Assert.Contains("share result :", output);
        Assert.Contains(GameData.RandomName + " 排名第3000，最高分0", output);
    }

    [Fact]
    public void RewardedVideoGivesThirtyStarsWithAToast()
    {
        Start("menu_main");
        Host.Click("Canvas/VideoAd", "MenuMgr.showVedio");
        Assert.Equal(30, GameData.Star);
        Assert.False(Active("Canvas/VideoAd"));
        Assert.Equal("恭喜获得30个星星", Text("Canvas/Toast"));
        Host.Wait(1.5f);
        Assert.Throws<System.ArgumentException>(() => Host.Find("Canvas/Toast"));
    }

    [Fact]
    public void RemoteSwitchAnsweringZeroTurnsGravityUp()
    {
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        Task serve = Task.Run(() =>
        {
            using (TcpClient client = server.AcceptTcpClient())
            using (NetworkStream stream = client.GetStream())
            {
                stream.Read(new byte[4096], 0, 4096);
                byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 1\r\nConnection: close\r\n\r\n0");
                stream.Write(answer, 0, answer.Length);
            }
        });
        Start("menu_main");
        Assert.Equal(-10.8f, Physics.gravity.y);
        App.inst.url = "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/switch.php";
        for (int i = 0; i < 500 && Physics.gravity.y < 0f; i++)
        {
            Frame();
            Thread.Sleep(10);
        }
        server.Stop();
        Assert.Equal(100.8f, Physics.gravity.y);
        Assert.True(serve.IsCompletedSuccessfully);
    }
}
