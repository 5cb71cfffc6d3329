using System.Collections;
using System.Collections.Generic;
using Assets.Plugins.JSDataSDK;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs a turn-based match between the player and a bot. App.inst.state 0 is the player's turn and
/// 1 is the bot's. delay ends a turn: it shows a waiting message and schedules delaSucc three
/// seconds later. delaSucc swaps the turn banner and state; when handing to the bot, it collects
/// blocks from the group root and clicks up to five of them, two seconds apart, through a named
/// "aiClicks" timer. Start stores the UI references on App.inst, and setGameObjects reads them back
/// before each step.
/// </summary>
public class PlayerAIRobot : AbsBehaviour<PlayerAIRobot>
{

    public GameObject suspend;
    public GameObject suspendImage;
    public GameObject suspendImages;
    public GameObject getBolck;
    public GameObject flow;

    List<GameObject> blockGroups = new List<GameObject>();
    List<GameObject> blockItems = new List<GameObject>();
    /// <summary>
    /// Static and shared across scenes. LvStar and PlayUIMgr compare it with "PlayerAI" to skip
    /// rewards and hide the scores.
    /// </summary>
    public static string pattern = "Player";
    /// <summary>
    /// Together with clickCnt, this is the cursor for the bot's click chain: the next index into
    /// blockItems and the number of clicks made this turn.
    /// </summary>
    int itemIdx;
    int clickCnt;

    void Awake()
    {
        // Cancels named timers left from an earlier round so they cannot fire into this scene.
        DelayDo.DeleteDelayDo("aiClicks");
        DelayDo.DeleteDelayDo("delaSucc");
        Debug.Log("dddddddddddddddddddddd");
        App.inst.effective =0;
        App.aiTurn = false;
        suspendImage.SetActive(false);
        suspend.GetComponent<Text>().text = "该您操作了";
        startGame();
    }

    void Start()
    {
        App.inst.GoAISuspend = suspend;
        App.inst.GoAISuspendImages = suspendImages;
        App.inst.GoAISuspendImage = suspendImage;
        App.inst.GoAIBlockRoot = getBolck;
        App.inst.GoAIFlow = flow;
        // Shows the player's banner to match the starting state 0 set in Awake.
        flowGet(1);
        StartCoroutine(getBlock());
    }

    /// <summary>
    /// State 0 shows the bot's banner and 1 the player's; both refresh the two name labels.
    /// </summary>
    public void flowGet(int state)
    {
        switch (state)
        {
            case 0:
                UnityFind.FindTheChildNode(App.inst.GoAIFlow, "Player").gameObject.SetActive(false);
                UnityFind.FindTheChildNode(App.inst.GoAIFlow, "Ai").gameObject.SetActive(true);
                UnityFind.FindTheChildNode(App.inst.GoAIFlow, "AIName").GetComponent<Text>().text = GameData.AIName;
                UnityFind.FindTheChildNode(App.inst.GoAIFlow, "PalyerName").GetComponent<Text>().text = GameData.RandomName;
                Debug.Log("机器人操作");
                break;
            case 1:
                UnityFind.FindTheChildNode(App.inst.GoAIFlow, "Ai").gameObject.SetActive(false);
                UnityFind.FindTheChildNode(App.inst.GoAIFlow, "Player").gameObject.SetActive(true);
                UnityFind.FindTheChildNode(App.inst.GoAIFlow, "AIName").GetComponent<Text>().text = GameData.AIName;
                UnityFind.FindTheChildNode(App.inst.GoAIFlow, "PalyerName").GetComponent<Text>().text = GameData.RandomName;
                Debug.Log("人操作");
                break;
            default:
                break;
        }
    }

    public void updateClick(int x)
    {
        UnityFind.FindTheChildNode(App.inst.GoAIFlow, "Step").GetComponent<Text>().text = x.ToString();
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <returns></returns>
    IEnumerator getBlock()
    {

        // Groups are collected only after half a second.
        yield return new WaitForSeconds(0.5f);
        getBlockGroup(getBolck, blockGroups);
    }

    //通过父节点获取最下面子节点
    public void getBlockGroup(GameObject parent, List<GameObject> blockGroups)
    {
        // Only direct children whose names contain "Group" are kept.
        blockGroups.Clear();
        for (int i = 0; i < parent.transform.childCount; i++)
        {
            if (parent.transform.GetChild(i).name.Contains("Group"))
            {
                blockGroups.Add(parent.transform.GetChild(i).gameObject);
            }

        }
        Debug.Log(blockGroups.Count + "获得的数量");
    }
    //是否开始游戏
    public void startGame()
    {
        App.inst.state = 0;
    }

    //状态一
    public void delay(int state)
    {
        
        Debug.Log("执行的状态" + App.inst.state);
        setGameObjects();
        suspend.GetComponent<Text>().text = "暂停操作 等待判定结果";
        suspendImages.SetActive(true);
        DelayDo.DelayDoWithTime("delaSucc", delaSucc, 3);
        Debug.Log("暂停操作 等待判定结果" + state);
        // Resets the step counter shown to 5.
        updateClick(5);

        switch (state)
        {
            // Both states set aiTurn; state 1 also cancels the bot's pending clicks.
            case 0:
                App.aiTurn = true;
                break;
            case 1:
                App.aiTurn = true;
                DelayDo.DeleteDelayDo("aiClicks");
                break;
            default:
                break;
        }
        
        Debug.Log("已经执行");
    }

    public void delaSucc()
    {
        setGameObjects();
        // Once the game is over, the turn no longer changes and the waiting overlay stays as it
        // is.
        if (App.inst.gameovers == true)
        {
            return;
        }
        suspendImages.SetActive(false);
        switch (App.inst.state)
        {
            // Player to bot: set state 1, show the bot banner and start its click chain.
            case 0:
                flowGet(0);
                App.inst.effective = 0;
              
                App.inst.state = 1;
                App.aiTurn = true;
                Debug.Log("AI操作");
                suspend.GetComponent<Text>().text = "玩家操作中.......";
                suspendImage.SetActive(true);
                aiImplment( App.inst.state);
                break;
            // Bot to player: set state 0 and clear aiTurn.
            case 1:
                flowGet(1);
                App.inst.state = 0;
                App.aiTurn = false;
                App.inst.effective =0;
          
                Debug.Log("Player操作");
                suspendImage.SetActive(false);
                suspend.GetComponent<Text>().text = "该您操作了";
               
                break;
            default:
                Debug.Log("停止操作");
                break;
        }
    }

    //ai实施操作
    public void aiImplment(int state)
    {
        aiOperation(App.inst.state);
    }

    //玩家实施
    public void playerImplment(int state)
    {
    }
    //ai操作
    public void aiOperation(int state)
    {
        // Any earlier click chain is cancelled before a new one starts, so only one chain runs at
        // a time.
        DelayDo.DeleteDelayDo("aiClicks");
        setGameObjects();
        getBlockItemFunction(blockItems);
        itemIdx = 0;
        clickCnt = 0;
        // The first click comes after 0.1 seconds; each later one is scheduled by aiClicks itself.
        DelayDo.DelayDoWithTime("aiClicks", aiClicks, 0.1f);
    }
    //消除
    public void aiClicks()
    {
        if (App.inst.gameovers == true)
        {
            return;
        }
        // Stops after five clicks: clickCnt is 5 after the fifth successful click. A null entry,
        // such as a destroyed block, is skipped without counting but still costs a two-second
        // wait.
        if (clickCnt > 4)
        {
            Debug.Log("消除的数量" + itemIdx);
            return;
        }
        if (itemIdx >= blockItems.Count)
        {
            return;
        }
        //添加判断
        if (blockItems[itemIdx] != null)
        {
            blockItems[itemIdx].GetComponent<Block>().AIClick();
            itemIdx++;
            clickCnt++;
        }
        else
        {
            itemIdx++;
            Debug.Log("当前的对象是null");
        }
        DelayDo.DelayDoWithTime("aiClicks", aiClicks, 2);
        Debug.Log(itemIdx + "ss" + clickCnt);
    }

    public void getBlockItemFunction(List<GameObject> blockItems)
    {

        getBlockGroup(getBolck, blockGroups);
        blockItems.Clear();
        itemIdx = 0;
        foreach (var item in blockGroups)
        {
            //在这个函数中增加最大获得数量
            if (blockItems.Count >= 15) {
                Debug.Log(blockItems.Count + "单个对象的数量");
                return;
            }
            for (int j = 0; j < item.transform.childCount; j++)
            {
                blockItems.Add(item.transform.GetChild(j).gameObject);
            }

        }
    }

    //给变量赋值
    public void setGameObjects()
    {
        // Reloads the references that Start stored on App.inst; the flow panel is read from
        // App.inst directly wherever it is used.
        suspend = App.inst.GoAISuspend;
        suspendImages = App.inst.GoAISuspendImages;
        suspendImage = App.inst.GoAISuspendImage;
        getBolck = App.inst.GoAIBlockRoot;
    }

}
