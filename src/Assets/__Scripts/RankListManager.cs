/*
 * Fills two ranking panels, a top list and a challenge list, from the child rows of two
 * containers. It mixes names drawn at random from a fixed pool with the player's own name and rank
 * from GameData, and a click on a challenge row starts an AI match against that row. Awake caches
 * the rows; Start then draws fresh names into the static topNames and otherNames lists before
 * writing any row, so the name lists must be filled before setrankTopList runs. setPaiM maps a
 * rank number to a badge sprite and, when asked, a title text, and the player row and both lists
 * all use it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class RankListManager : AbsBehaviour<RankListManager>
{
    /// <summary>
    /// Parent whose direct children are the top-list rows; each row is searched by name for its
    /// RankName, PlayerTitle, PlayerName and RankImage children.
    /// </summary>
    public GameObject RankTopList;
    /// <summary>
    /// Parent whose children are the challenge rows; besides the named text children, each row
    /// needs a RankBtn child, which is hidden on the player's own row.
    /// </summary>
    public GameObject Challenge;

    /// <summary>
    /// Row showing the player's own rank, badge, title and name.
    /// </summary>
    public GameObject PlayerItem;
    public GameObject TextPlayerChallenge;
    /// <summary>
    /// Rows cached by getRankTopList in sibling order; setrankTopList numbers and fills them in
    /// that same order.
    /// </summary>
    List<GameObject> rankTopList = new List<GameObject>();
    List<GameObject> challengeList = new List<GameObject>();
    /// <summary>
    /// These lists are static, so the drawn names are shared by every instance. topNames gets five
    /// names from the start of the pool and otherNames five from the rest, and both are indexed by
    /// row position.
    /// </summary>
    static List<string> topNames = new List<string>();
    static List<string> otherNames = new List<string>();
    /// <summary>
    /// Row counter used by both branches of setrankTopList and reset at the start of each; the for
    /// loops elsewhere declare their own local i instead.
    /// </summary>
    int i;

    /// <summary>
    /// Name pool for the computer-controlled entries: indices 0 to 14 feed topNames and indices 16
    /// and up feed otherNames.
    /// </summary>
    private string[] names = new string[]{ "丿残绝...","丿绝风..","丿绝影神...","绩溪、神","萧【LAFE ","丿凌峰灬飞雪","冰蓝水蜜桃", "紫月幽魔灵","东破风、】","星期八","一生有你","杰伦66","疾风","魔女","哈哈镜","莣忧草","DNF","CF","UZI","狂小狗","瓜皮中单","Faker","ClearLo","家族","LO","dddd","DDD","FDFV","HIZ","L诶Me","墨以安√","浅时光","凉城空","久不遇","孤独症","麦兜猪","犯小贱","孤枕人","半支烟","贪睡虫zZZ","绝版货","哇！吃货",
            "尐虎牙","囚于心","我欠吻","念旧人","木槿浅夏。","深巷与猫","过期爱人","不良少年","钱比金坚","薄荷加醋","等祢回眸","搁浅的梦","白衫少年","不再联系","笑颜如初","败家爷们","浅笑回眸","梦落′晚安","薄情寡意","夏末浅","何必再念","沦为爱囚","蓦然訫殇",
            "掩饰寂寞","一相情愿","城之夏","浅抿","盏茶","易凉","半夏","莣誋","莫忘","初心〆","稚于初心","北城不夏","态炎凉","烟往事","紫若兰","游的鱼","雪不归","花开丶半夏","世。苍","眸浅笑","落、晚安","城佳人","随风而逝","路√孤独","叶落","倾颜ヽ","月下","风未起",
            "清淡雅","如火夜魅","情如伊","去的爱","世界末日","生一世","花似玉","寂寞好了","亦已歌","顾影自怜","红颜多祸","发尤物","戏如人生","极以北","世倾尘","林散布","风戏雨","制回忆"};
    void Awake()
    {
        // Ranks are 1-based, so zero or less is raised to 1 before any other code reads it.
        if (GameData.RankNumber <= 0)
            GameData.RankNumber = 1;
        // The rows are collected here so that they exist before Start fills them.
        getRankTopList(1);
        getRankTopList(2);
        
    }

    void Start()
    {

        // Names are drawn first because both setrankTopList calls read topNames and otherNames.
        getRandom();
        setrankTopList(1);
        setrankTopList(2);
        UnityFind.FindTheChildNode(PlayerItem, "RankName").GetComponent<Text>().text = GameData.RankNumber.ToString();
        // The same rank sets the badge on the player row and writes the title into both the row's
        // PlayerTitle and the separate challenge label, because z = 0 writes the title text on
        // each call.
        setPaiM(PlayerItem,GameData.RankNumber, UnityFind.FindTheChildNode(PlayerItem, "PlayerTitle").GetComponent<Text>(), 0);
        setPaiM(PlayerItem, GameData.RankNumber, TextPlayerChallenge.GetComponent<Text>(),0);

        UnityFind.FindTheChildNode(PlayerItem, "PlayerName").GetComponent<Text>().text = GameData.RandomName;
    }
    /// <summary>
    /// Checks whether the saved date (the PlayerPrefs keys Year, Month and Day) is earlier than
    /// today. It compares the year first, then the month within the same year, then the day within
    /// the same month, and calls ClearTaskData when the date is earlier and the "任务" flag exists.
    /// From 05:00 on, if the flag is absent, it saves today's date, sets the flag and redraws the
    /// names. It yields once, until the next whole minute, and then ends: at 12:30:42 it waits 60 -
    /// 42 = 18 seconds.
    /// </summary>
    IEnumerator UpdataTime()
    {
        DateTime dt = DateTime.Now;
        //今天
        Debug.Log(dt.Hour + ":" + dt.Minute + dt.ToString());
        Debug.Log(dt.Year + "ds" + dt.Month + "ds" + dt.Day);
        if (dt.Year > PlayerPrefs.GetInt("Year"))
        {

            if (PlayerPrefs.HasKey("任务"))  // 先判断存储标签是否存在  以免删除空的东西产生报错
            {
                
                ClearTaskData();
                
            }

        }
        else if (dt.Year == PlayerPrefs.GetInt("Year"))
        {
            if (dt.Month > PlayerPrefs.GetInt("Month"))
            {

                if (PlayerPrefs.HasKey("任务"))  // 先判断存储标签是否存在  以免删除空的东西产生报错
                {
                    
                    ClearTaskData();
                
                }
            } else if(dt.Month == PlayerPrefs.GetInt("Month"))
            {
                if (dt.Day > PlayerPrefs.GetInt("Day"))
                {
                    if (PlayerPrefs.HasKey("任务"))  // 先判断存储标签是否存在  以免删除空的东西产生报错
                    {
                        
                        ClearTaskData();

                    }
                }
            }

        }
        if (dt.Hour >= 5)
        {

            if (!PlayerPrefs.HasKey("任务"))
            {

                PlayerPrefs.SetInt("Year", dt.Year);
                PlayerPrefs.SetInt("Month", dt.Month);
                PlayerPrefs.SetInt("Day", dt.Day);
                Debug.Log(dt.Year + "d" + dt.Month + "d" + dt.Day);
                PlayerPrefs.SetInt("任务", 1); //储存的时候先判断一下储存标签是否存在  以防覆盖掉之前本地存储的数据  保证数据的连续性
                getRandom();
            }
            else
            {
                Debug.Log(PlayerPrefs.GetString("reward1"));
            }
        }
        yield return new WaitForSeconds(60f - dt.Second);

    }
    /// <summary>
    /// Rebuilds topNames and otherNames from five distinct pool indices each. Random.Next excludes
    /// its upper bound, so the first draw is from 0 to 14 and the second from 16 to names.Length -
    /// 1.
    /// </summary>
    public void getRandom()
    {
        Debug.Log(names.Length);
        // Clearing first keeps each list at exactly five names, which the row indexing uses.
        topNames.Clear();
        otherNames.Clear();
        int[] list1 =  getRandoms(5,0,15);
        int[] list2 = getRandoms(5, 16, names.Length);
        for (int i = 0; i < list1.Length; i++)
        {
            topNames.Add(names[list1[i]]);
        }
        for (int i = 0; i < list2.Length; i++)
        {
            otherNames.Add(names[list2[i]]);
        }
    }

    /// <summary>
    /// 生成不重复随机数
    /// </summary>
    /// <param name="sum">数量</param>
    /// <param name="min">最小值</param>
    /// <param name="max">最大值</param>
    /// <returns></returns>
    public static int[] getRandoms(int sum, int min, int max)
    {
        int[] iArray = new int[sum];
        int i = 0;
        Hashtable ht = new Hashtable();
        System.Random rd = new System.Random();
        // Loops until sum distinct values are stored; a value already in the table is discarded
        // and drawn again. With sum 5, the result is five different numbers in the order they were
        // drawn.
        while (ht.Count < sum)
        {
            int iVal = rd.Next(min, max);
            if (ht.ContainsValue(iVal))
                continue;

            ht.Add(iVal, iVal);
            iArray[i] = iVal;
            i++;
        }
        return iArray;
    }
    public void ClearTaskData()
    {
    }
    /// <summary>
    /// Caches the direct children of RankTopList (type 1) or Challenge (type 2) in sibling order.
    /// The old cache is cleared first so that repeated calls do not duplicate rows; any other type
    /// does nothing.
    /// </summary>
    public void getRankTopList(int type)
    {

        switch (type)
        {
            case 1:
                rankTopList.Clear();
                for (int i = 0; i < RankTopList.transform.childCount; i++)
                {
                    rankTopList.Add(RankTopList.transform.GetChild(i).gameObject);
                }
                break;
            case 2:
                challengeList.Clear();
                for (int i = 0; i < Challenge.transform.childCount; i++)
                {
                    challengeList.Add(Challenge.transform.GetChild(i).gameObject);
                }
                break;
            default:
                break;
        }

    }
    /// <summary>
    /// Type 1 fills the top list with the fixed ranks 1, 2, 3 and so on by row, and type 2 fills
    /// the challenge list with the ranks just above the player's, plus the player's own. Both start
    /// a counter at RankNumber - 6, floored at 0, and add 1 before each row, so row k stands for
    /// rank max(RankNumber - 6, 0) + k.
    /// </summary>
    public void setrankTopList(int type)
    {

        switch (type)
        {
            case 1:

                i = 0;
                // Example: RankNumber 3 starts the counter at 0, so rows 1 to 3 stand for ranks 1
                // to 3 and the third row gets the player's name. RankNumber 20 starts it at 14, so
                // the player's name would land on the sixth row.
                int rankScord = GameData.RankNumber - 6;
                if (rankScord < 0)
                {
                    rankScord = 0;
                }
                foreach (var rankTopListItem in rankTopList)
                {
                    i = i + 1;
                    rankScord = rankScord+1;
                    rankTopListItem.name = "rankTop" + i;
                    // In the top list, the label and badge come from the row position i, not from
                    // rankScord.
                    UnityFind.FindTheChildNode(rankTopListItem, "RankName").GetComponent<Text>().text = i.ToString();
                    setPaiM(rankTopListItem, i, UnityFind.FindTheChildNode(rankTopListItem, "PlayerTitle").GetComponent<Text>(), 0);
                   
                    if(rankScord == GameData.RankNumber)
                    {
                        UnityFind.FindTheChildNode(rankTopListItem,"PlayerName").GetComponent<Text>().text = GameData.RandomName;
                    }
                    else
                    {
                        // Every other row takes the name drawn for its position, which is the same
                        // name the challenge list reuses for that rank.
                        UnityFind.FindTheChildNode(rankTopListItem, "PlayerName").GetComponent<Text>().text = topNames[i-1];
                    }
                
                }
                break;
            case 2:
                i = 0;
                // Example: RankNumber 8 gives a start of 2, so the rows show ranks 3 to 8.
                // RankNumber 4 starts at 0, so the rows show ranks 1 to 4 and rows past rank 4 are
                // hidden.
                int rankScord2 = GameData.RankNumber - 6;
                // m keeps the unfloored offset; it is read only when RankNumber is 7 to 10, where
                // m is 1 to 4.
                int m = GameData.RankNumber - 6;
                if (rankScord2 < 0)
                {
                    rankScord2 = 0;
                }

                foreach (var challengeItem in challengeList)
                {
                    
                    rankScord2 =rankScord2+ 1;
                    i = i + 1;
                    challengeItem.name = "challenge" + i;
                    UnityFind.FindTheChildNode(challengeItem, "RankName").GetComponent<Text>().text = rankScord2.ToString();
                    // z = 1 updates only the badge sprite, which is why the text argument can be
                    // null here.
                    setPaiM(challengeItem,rankScord2,null, 1);
                    if (rankScord2 == GameData.RankNumber)
                    {
                        UnityFind.FindTheChildNode(challengeItem, "PlayerName").GetComponent<Text>().text = GameData.RandomName;
                        // The player cannot challenge their own row, so its button is hidden.
                        UnityFind.FindTheChildNode(challengeItem, "RankBtn").gameObject.SetActive(false);
                    }
                    else
                    {
                        if (rankScord2 > GameData.RankNumber)
                        {
                            // Rows ranked below the player are hidden, but the branches below
                            // still name them.
                            challengeItem.SetActive(false);
                        }
                        // For ranks 1 to 6 the rows stand for rank 1 upward, so row i reuses
                        // topNames[i-1], matching the top list.
                        if(GameData.RankNumber <= 6)
                        {
                            UnityFind.FindTheChildNode(challengeItem, "PlayerName").GetComponent<Text>().text = topNames[i-1];
                        }else if(GameData.RankNumber>6 && GameData.RankNumber <= 10)
                        {
                            // lianxu = 5 - (RankNumber - 6) counts the leading rows whose rank is
                            // 5 or less; those rows keep their top-list names. Example: RankNumber
                            // 8 gives m = 2 and lianxu = 3, so rows 1 to 3 (ranks 3 to 5) use
                            // topNames[2] to topNames[4], and row 4 onward uses otherNames by row.
                            int lianxu = 5 - m;
                            if(i <= lianxu)
                            {
                                UnityFind.FindTheChildNode(challengeItem, "PlayerName").GetComponent<Text>().text = topNames[rankScord2-1];
                            }
                            else
                            {
                                UnityFind.FindTheChildNode(challengeItem, "PlayerName").GetComponent<Text>().text = otherNames[i-1];
                            }
                        }
                        else
                        {
                            // From rank 11 on, no row reaches the top five, so every row uses
                            // otherNames by position.
                            UnityFind.FindTheChildNode(challengeItem, "PlayerName").GetComponent<Text>().text = otherNames[i-1];
                        }
                    }
                }
                break;
            default:
                break;
        }

    }

    public void closeRank()
    {

        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// Handles a click on a challenge row's button. The selected UI object's parent is taken as the
    /// row, so the button must be a direct child of a row that holds RankName and PlayerName. The
    /// row's rank text is parsed back to an int and stored, with the row's name, in GameData.AIRank
    /// and GameData.AIName before the AI scene loads. Before that, the level is reset to 0 and the
    /// game-over and back-to-rank flags are cleared.
    /// </summary>
    public void openScence()
    {
        GameData.Level = 0;
        App.backToRank = false;
        App.inst.gameovers = false;
        // Reports the level start to JSData with the level number as text; Level has already been
        // reset, so this sends "0".
        Assets.Plugins.JSDataSDK.JSData.inst.StartCustom(GameData.Level.ToString());

        PlayerAIRobot.pattern = "PlayerAI";
        Transform row = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.parent;

        // The label holds the number written by setrankTopList, so parsing it recovers the row's
        // rank.
        int rank = int.Parse(UnityFind.FindTheChildNode(row.gameObject, "RankName").GetComponent<Text>().text);

        Debug.Log(UnityFind.FindTheChildNode(row.gameObject, "PlayerName").GetComponent<Text>().text  + "当前机器人名称" + rank);
        GameData.AIName = UnityFind.FindTheChildNode(row.gameObject, "PlayerName").GetComponent<Text>().text;
        GameData.AIRank = rank;

        UnityEngine.SceneManagement.SceneManager.LoadScene("scene_playAI");
        
        
    }
    /// <summary>
    /// Sets the RankImage sprite of go by rank band and, only when z is 0, writes the band's title
    /// into text. The bands do not overlap, so at most one branch runs: 1, 2-50, 51-100, 101-300,
    /// 301-600, 601-1000, then steps of 200 up to 2600 and a last band of 2601-3000. Ranks outside
    /// 1 to 3000 leave both the sprite and the text unchanged. Example: rank 1250 falls in
    /// 1201-1400, which loads spt/bj.
    /// </summary>
    public void setPaiM(GameObject go,int rank,Text text,int z)
    {
        if(rank == 1)
        {
            Image rankImage = UnityFind.FindTheChildNode(go, "RankImage").GetComponent<Image>();
            rankImage.overrideSprite = Resources.Load("spt/wz", typeof(Sprite)) as Sprite;
            if (z == 0)
            {
                text.text = "最强王者";
            }
        }

        if(rank>=2 && rank<= 50)
        {
            Image rankImage = UnityFind.FindTheChildNode(go, "RankImage").GetComponent<Image>();
            rankImage.overrideSprite = Resources.Load("spt/ds", typeof(Sprite)) as Sprite;
            if (z == 0)
            {
                text.text = "超凡大师";
            }
        }
        if (rank >= 51 && rank <= 100)
        {
            Image rankImage = UnityFind.FindTheChildNode(go, "RankImage").GetComponent<Image>();
            // Sprites are loaded by path from Resources on each call; bands that share a sprite
            // differ only in their title.
            rankImage.overrideSprite = Resources.Load("spt/zs", typeof(Sprite)) as Sprite;
            if (z == 0)
            {
                text.text = "钻石 I";
            }
        }
        if (rank >= 101 && rank <= 300)
        {
            Image rankImage = UnityFind.FindTheChildNode(go, "RankImage").GetComponent<Image>();
            rankImage.overrideSprite = Resources.Load("spt/zs", typeof(Sprite)) as Sprite;
            if (z == 0)
            {
                text.text = "钻石 II";
            }
        }
        if (rank >= 301 && rank <= 600)
        {
            Image rankImage = UnityFind.FindTheChildNode(go, "RankImage").GetComponent<Image>();
            rankImage.overrideSprite = Resources.Load("spt/zs", typeof(Sprite)) as Sprite;
            if (z == 0)
            {
                text.text = "钻石 III";
            }
        }
        if (rank >= 601 && rank <= 1000)
        {
            Image rankImage = UnityFind.FindTheChildNode(go, "RankImage").GetComponent<Image>();
            rankImage.overrideSprite = Resources.Load("spt/zs", typeof(Sprite)) as Sprite;
            if (z == 0)
            {
                text.text = "钻石 IV";
            }
        }
        if (rank >= 1001 && rank <= 1200)
        {
            Image rankImage = UnityFind.FindTheChildNode(go, "RankImage").GetComponent<Image>();
            rankImage.overrideSprite = Resources.Load("spt/bj", typeof(Sprite)) as Sprite;
            if (z == 0)
            {
                text.text = "铂金 I";
            }
        }
        if (rank >= 1201 && rank <= 1400)
        {
            Image rankImage = UnityFind.FindTheChildNode(go, "RankImage").GetComponent<Image>();
            rankImage.overrideSprite = Resources.Load("spt/bj", typeof(Sprite)) as Sprite;
            if (z == 0)
            {
                text.text = "铂金 II";
            }
        }
        if (rank >= 1401 && rank <= 1600)
        {
            Image rankImage = UnityFind.FindTheChildNode(go, "RankImage").GetComponent<Image>();
            rankImage.overrideSprite = Resources.Load("spt/bj", typeof(Sprite)) as Sprite;
            if (z == 0)
            {
                text.text = "铂金 III";
            }
        }
        if (rank >= 1601 && rank <= 1800)
        {
            Image rankImage = UnityFind.FindTheChildNode(go, "RankImage").GetComponent<Image>();
            rankImage.overrideSprite = Resources.Load("spt/hj", typeof(Sprite)) as Sprite;
            if (z == 0)
            {
                text.text = "黄金 I";
            }
        }
        if (rank >= 1801 && rank <= 2000)
        {
            Image rankImage = UnityFind.FindTheChildNode(go, "RankImage").GetComponent<Image>();
            rankImage.overrideSprite = Resources.Load("spt/hj", typeof(Sprite)) as Sprite;
            if (z == 0)
            {
                text.text = "黄金 II";
            }
        }
        if (rank >= 2001 && rank <= 2200)
        {
            Image rankImage = UnityFind.FindTheChildNode(go, "RankImage").GetComponent<Image>();
            rankImage.overrideSprite = Resources.Load("spt/hj", typeof(Sprite)) as Sprite;
            if (z == 0)
            {
                text.text = "黄金 III";
            }
        }
        if (rank >= 2201 && rank <= 2400)
        {
            Image rankImage = UnityFind.FindTheChildNode(go, "RankImage").GetComponent<Image>();
            rankImage.overrideSprite = Resources.Load("spt/by", typeof(Sprite)) as Sprite;
            if (z == 0)
            {
                text.text = "白银 I";
            }
        }
        if (rank >= 2401 && rank <= 2600)
        {
            Image rankImage = UnityFind.FindTheChildNode(go, "RankImage").GetComponent<Image>();
            rankImage.overrideSprite = Resources.Load("spt/by", typeof(Sprite)) as Sprite;
            if (z == 0)
            {
                text.text = "白银 II";
            }
        }
        if (rank >= 2601 && rank <= 3000)
        {
            Image rankImage = UnityFind.FindTheChildNode(go, "RankImage").GetComponent<Image>();
            rankImage.overrideSprite = Resources.Load("spt/by", typeof(Sprite)) as Sprite;
            if (z == 0)
            {
                text.text = "白银 III";
            }
        }

    }

}
