using cn.sharesdk.unity3d;
using UnityEngine;
using UnityEngine.UI;

/// 各场景的对象，按脚本查找和引用的名字搭建；预制体放在场景之外
public static class Scenes
{
    public const string SwitchUrl = "http://127.0.0.1:8080/switch.php?a=five_android";
    private const int SkinCount = 12;
    private static GameObject prefabs;

    public static void Register()
    {
        Engine.Register("Logo", Logo);
        Engine.Register("menu_main", MenuMain);
        Engine.Register("menu_levels", MenuLevels);
        Engine.Register("scene_play", () => Play(false));
        Engine.Register("scene_playAI", () => Play(true));
        Engine.Register("scene_skins", Skins);
        Engine.Register("make_level", MakeLevelScene);
    }

    private static GameObject Go(string name, GameObject parent = null, float x = 0f, float y = 0f)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    private static Text Label(string name, GameObject parent, string text = "")
    {
        Text t = Go(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    private static Image Img(string name, GameObject parent)
    {
        return Go(name, parent).AddComponent<Image>();
    }

    private static SpriteRenderer Render(string name, GameObject parent)
    {
        return Go(name, parent).AddComponent<SpriteRenderer>();
    }

    // 预制体：挂在一个不激活的根下，不收消息，只供 Instantiate
    private static GameObject Prefab(GameObject go)
    {
        if (prefabs == null)
        {
            prefabs = new GameObject("Prefabs");
            prefabs.SetActive(false);
        }
        go.transform.SetParent(prefabs.transform);
        return go;
    }

    // 粒子预制体，一秒后自行销毁
    private static GameObject Particles(string name)
    {
        GameObject go = Prefab(Go(name));
        go.AddComponent<ParticleSystem>();
        go.AddComponent<ParticleControl>();
        return go;
    }

    private static GameObject Inactive(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    private static void Logo()
    {
        Go("Logo").AddComponent<InitLogoScene>();
    }

    private static void MenuMain()
    {
        GameObject app = Prefab(Go("App"));
        app.AddComponent<ShareSDK>();
        app.AddComponent<App>().url = SwitchUrl;

        GameObject canvas = Go("Canvas");
        MenuMgr menu = canvas.AddComponent<MenuMgr>();
        menu.preApp = app;
        foreach (string button in new[] { "Loop", "Levels", "Skins", "Battle", "Share", "VideoAd" })
        {
            Go(button, canvas);
        }
        MusicButton music = Go("Music", canvas).AddComponent<MusicButton>();
        music.Img_Open = Img("Img_Open", music.gameObject).transform;
        music.Img_Close = Img("Img_Close", music.gameObject).transform;

        GameObject rankUI = Go("rankUI", canvas);
        menu.rankUI = rankUI;
        RankListManager rank = rankUI.AddComponent<RankListManager>();
        rank.RankTopList = Go("RankTopList", rankUI);
        rank.Challenge = Go("Challenge", rankUI);
        for (int i = 1; i <= 5; i++)
        {
            RankRow(Go("rankTop" + i, rank.RankTopList));
            GameObject row = RankRow(Go("challenge" + i, rank.Challenge));
            Go("RankBtn", row);
        }
        rank.PlayerItem = RankRow(Go("PlayerItem", rankUI));
        rank.TextPlayerChallenge = Label("TextPlayerChallenge", rankUI).gameObject;
        Go("Close", rankUI);
    }

    private static GameObject RankRow(GameObject row)
    {
        Label("RankName", row);
        Label("PlayerName", row);
        Label("PlayerTitle", row);
        Img("RankImage", row);
        return row;
    }

    private static void MenuLevels()
    {
        GameObject canvas = Go("Canvas");
        LevelsMgr mgr = canvas.AddComponent<LevelsMgr>();
        mgr.TimeText = Label("Time", canvas);
        mgr.LevelText = Label("Level", canvas);
        GameObject levels = Go("Levels", canvas);
        levels.AddComponent<MakeLvBtn>();
        for (int i = 1; i <= 4; i++)
        {
            GameObject btn = Go(i.ToString(), levels, -300f + 200f * i, 400f);
            Label("Text", Go("Lock", btn), i.ToString());
            Label("Text", Go("Open", btn), i.ToString());
        }
        GameObject daily = Go("Daily", canvas);
        for (int i = 1; i <= 3; i++)
        {
            Go(i.ToString(), daily);
        }
        Go("Back", canvas);
    }

    private static Transform[] Groups()
    {
        Transform[] groups = new Transform[4];
        for (int n = 1; n <= 4; n++)
        {
            // n 行高的组，每行一个方块
            GameObject group = Prefab(Go("Group" + n));
            for (int row = 0; row < n; row++)
            {
                GameObject block = Go("Block", group, 0f, (n - 1) / 2f - row);
                block.AddComponent<Rigidbody>();
                block.AddComponent<BoxCollider>().size = new Vector3(4f, 1f, 1f);
                block.AddComponent<Block>();
                Render("f", block);
                Render("b", block);
            }
            groups[n - 1] = group.transform;
        }
        return groups;
    }

    private static void Play(bool ai)
    {
        GameObject ps = Particles("Ps");
        GameObject up5 = Prefab(Go("Up5"));
        up5.AddComponent<Text>().text = "+5";
        up5.AddComponent<FiveAnim>();
        GameObject bottom = Prefab(Go("Bottom"));
        Go("bottom_1", bottom).AddComponent<BoxCollider>();

        GameObject canvas = Go("Canvas");
        PlayUIMgr ui = canvas.AddComponent<PlayUIMgr>();
        GameObject stars = Go("Stars", canvas);
        ui.Stars = stars.transform;
        for (int i = 1; i <= 3; i++)
        {
            GameObject star = Go(i.ToString(), stars);
            Img("n", star);
            Inactive(Img("y", star).gameObject);
        }
        GameObject scores = Go("Scores", canvas);
        ui.Scores = scores.transform;
        ScoreInfo info = canvas.AddComponent<ScoreInfo>();
        info.ScoreUI = Label("ScoreUI", scores);
        info.MaxScoreUI = Label("MaxScoreUI", scores);
        Go("Pause", canvas);
        GameObject pause = Inactive(Go("PausePanel", canvas));
        pause.AddComponent<PausePanel>();
        Go("Continue", pause);
        Go("ToMenu", pause);

        GameObject six = Go("Six", null, 0f, 1f);
        six.AddComponent<Rigidbody>();
        six.AddComponent<Six>().Ps = ps.transform;
        Render("b", six);
        Render("f", six);

        GameObject lvStar = Inactive(Go("LvStar"));
        LvStar star0 = lvStar.AddComponent<LvStar>();
        star0.IdxText = Go("Idx", lvStar).AddComponent<TextMesh>();
        star0.Img = Render("Img", lvStar).transform;

        GameObject blockRoot = Go("BlockRoot");
        BlockRoot root = blockRoot.AddComponent<BlockRoot>();
        root.StartY = 0f;
        root.Groups = Groups();
        root.Bottom = bottom.transform;
        root.PhyMat = new PhysicMaterial();
        root.Up5 = up5.transform;
        root.Ps = ps.transform;
        root.Ac = new AudioClip { name = "pop" };
        root.LvStar = lvStar.transform;

        GameObject cam = Go("Main Camera");
        cam.transform.localPosition = new Vector3(0f, -4f, -10f);
        cam.AddComponent<Camera>().orthographicSize = 8f;
        FollowSix follow = cam.AddComponent<FollowSix>();
        follow.Six = six.transform;
        follow.BlockRoot = blockRoot.transform;
        follow.UIRoot = canvas.transform;
        if (!ai)
        {
            return;
        }

        GameObject result = Go("Result", canvas);
        foreach (string name in new[] { "SucText", "RankNumber", "Again", "Loading", "Shar", "Backs", "Back" })
        {
            Label(name, result);
        }
        follow.gos = result;
        PlayerAIRobot robot = Go("PlayerAIRobot").AddComponent<PlayerAIRobot>();
        robot.suspend = Label("suspend", canvas).gameObject;
        robot.suspendImage = Img("suspendImage", canvas).gameObject;
        robot.suspendImages = Img("suspendImages", canvas).gameObject;
        robot.getBolck = blockRoot;
        robot.flow = Go("flow", canvas);
        Go("Player", robot.flow);
        Go("Ai", robot.flow);
        foreach (string name in new[] { "AIName", "PalyerName", "Step" })
        {
            Label(name, robot.flow);
        }
    }

    private static void Skins()
    {
        GameObject skin = Prefab(Go("SkinSix"));
        SkinSix six = skin.AddComponent<SkinSix>();
        GameObject locked = Go("Locked", skin);
        six.lockedTrans = locked.transform;
        six.bgLocked = Img("bgLocked", locked);
        six.lockImg = Img("lockImg", locked);
        six.starImg = Img("starImg", locked);
        six.starNumTxt = Label("starNum", locked);
        six.selectStat = Img("selectStat", skin);
        six.bord = Img("bord", skin);
        six.bord.sprite = Resources.Load<Sprite>("spt/five");
        six.inside = Img("inside", skin);
        six.priceTxt = Label("price", skin);

        GameObject effect = Particles("UnlockEffect");
        GameObject tip = Prefab(Go("SelectTip"));
        tip.AddComponent<Text>().text = "已选择";
        tip.AddComponent<DispearDelay>();

        GameObject canvas = Go("Canvas");
        SkinsMgr mgr = canvas.AddComponent<SkinsMgr>();
        mgr.grid = Go("Grid", canvas).AddComponent<GridLayoutGroup>();
        for (int i = 0; i < SkinCount; i++)
        {
            SkinSix s = Object.Instantiate(six);
            s.name = i.ToString();
            s.inside.sprite = Resources.Load<Sprite>("spt/skin_" + i.ToString("D2"));
            s.transform.SetParent(mgr.grid.transform);
        }
        mgr.preSkinSix = skin;
        mgr.preUnlockEffect = effect;
        mgr.preSelectTip = tip;
        mgr.mPay = Go("Pay", canvas);
        mgr.uiPanel = canvas.transform;
        mgr.text = Label("Tip", canvas).gameObject;
        mgr.starNum = Label("StarNum", canvas);
        foreach (string button in new[] { "Back", "Up100", "Up1" })
        {
            Go(button, canvas);
        }
    }

    private static void MakeLevelScene()
    {
        Go("MakeLevel").AddComponent<MakeLevel>().Groups = Groups();
    }
}
