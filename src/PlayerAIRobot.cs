using System.Collections;
using System.Collections.Generic;
using Assets.Plugins.JSDataSDK;
using UnityEngine;
using UnityEngine.UI;

public class PlayerAIRobot : AbsBehaviour<PlayerAIRobot>
{

    public GameObject suspend;
    public GameObject suspendImage;
    public GameObject suspendImages;
    public GameObject getBolck;
    public GameObject flow;

    List<GameObject> getBlockItems = new List<GameObject>();
    List<GameObject> getBlockItem = new List<GameObject>();
    public static string pattern = "Player";
    int i;
    int s;

    void Awake()
    {
        DelayDo.DeleteDelayDo("aiClicks");
        DelayDo.DeleteDelayDo("delaSucc");
        Debug.Log("dddddddddddddddddddddd");
        App.inst.effective =0;
        App.type = false;
        suspendImage.SetActive(false);
        suspend.GetComponent<Text>().text = "该您操作了";
        startGame();
    }

    void Start()
    {
        App.inst.GoAI_1 = suspend;
        App.inst.GoAI_2 = suspendImages;
        App.inst.GoAI_3 = suspendImage;
        App.inst.GoAI_4 = getBolck;
        App.inst.GoAI_5 = flow;
        flowGet(1);
        StartCoroutine(getBlock());
    }

    public void flowGet(int state)
    {
        switch (state)
        {
            case 0:
                UnityFind.FindTheChildNode(App.inst.GoAI_5, "Player").gameObject.SetActive(false);
                UnityFind.FindTheChildNode(App.inst.GoAI_5, "Ai").gameObject.SetActive(true);
                UnityFind.FindTheChildNode(App.inst.GoAI_5, "AIName").GetComponent<Text>().text = GameData.AIName;
                UnityFind.FindTheChildNode(App.inst.GoAI_5, "PalyerName").GetComponent<Text>().text = GameData.RandomName;
                Debug.Log("机器人操作");
                break;
            case 1:
                UnityFind.FindTheChildNode(App.inst.GoAI_5, "Ai").gameObject.SetActive(false);
                UnityFind.FindTheChildNode(App.inst.GoAI_5, "Player").gameObject.SetActive(true);
                UnityFind.FindTheChildNode(App.inst.GoAI_5, "AIName").GetComponent<Text>().text = GameData.AIName;
                UnityFind.FindTheChildNode(App.inst.GoAI_5, "PalyerName").GetComponent<Text>().text = GameData.RandomName;
                Debug.Log("人操作");
                break;
            default:
                break;
        }
    }

    public void updateClick(int x)
    {
        UnityFind.FindTheChildNode(App.inst.GoAI_5, "Step").GetComponent<Text>().text = x.ToString();
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <returns></returns>
    IEnumerator getBlock()
    {

        yield return new WaitForSeconds(0.5f);
        getBlockGroup(getBolck, getBlockItems);
    }

    //通过父节点获取最下面子节点
    public void getBlockGroup(GameObject gamobject, List<GameObject> getBlockItems)
    {
        getBlockItems.Clear();
        for (int i = 0; i < gamobject.transform.childCount; i++)
        {
            if (gamobject.transform.GetChild(i).name.Contains("Group"))
            {
                getBlockItems.Add(gamobject.transform.GetChild(i).gameObject);
            }

        }
        Debug.Log(getBlockItems.Count + "获得的数量");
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
        updateClick(5);

        switch (state)
        {
            case 0:
                App.type = true;
                break;
            case 1:
                App.type = true;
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
        if (App.inst.gameovers == true)
        {
            return;
        }
        suspendImages.SetActive(false);
        switch (App.inst.state)
        {
            case 0:
                flowGet(0);
                App.inst.effective = 0;
              
                App.inst.state = 1;
                App.type = true;
                Debug.Log("AI操作");
                suspend.GetComponent<Text>().text = "玩家操作中.......";
                suspendImage.SetActive(true);
                aiImplment( App.inst.state);
                break;
            case 1:
                flowGet(1);
                App.inst.state = 0;
                App.type = false;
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
        DelayDo.DeleteDelayDo("aiClicks");
        setGameObjects();
        getBlockItemFunction(getBlockItem);
        i = 0;
        s = 0;
        DelayDo.DelayDoWithTime("aiClicks", aiClicks, 0.1f);
    }
    //消除
    public void aiClicks()
    {
        if (App.inst.gameovers == true)
        {
            return;
        }
        if (s > 4)
        {
            Debug.Log("消除的数量" + i);
            return;
        }
        if (i >= getBlockItem.Count)
        {
            return;
        }
        //添加判断
        if (getBlockItem[i] != null)
        {
            getBlockItem[i].GetComponent<Block>().AIClick();
            i++;
            s++;
        }
        else
        {
            i++;
            Debug.Log("当前的对象是null");
        }
        DelayDo.DelayDoWithTime("aiClicks", aiClicks, 2);
        Debug.Log(i + "ss" + s);
    }

    public void getBlockItemFunction(List<GameObject> getBlockItem)
    {

        getBlockGroup(getBolck, getBlockItems);
        getBlockItem.Clear();
        i = 0;
        foreach (var item in getBlockItems)
        {
            //在这个函数中增加最大获得数量
            if (getBlockItem.Count >= 15) {
                Debug.Log(getBlockItem.Count + "单个对象的数量");
                return;
            }
            for (int j = 0; j < item.transform.childCount; j++)
            {
                getBlockItem.Add(item.transform.GetChild(j).gameObject);
            }

        }
    }

    //给变量赋值
    public void setGameObjects()
    {
        suspend = App.inst.GoAI_1;
        suspendImages = App.inst.GoAI_2;
        suspendImage = App.inst.GoAI_3;
        getBolck = App.inst.GoAI_4;
    }

}
