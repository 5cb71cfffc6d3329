/*
 * Runs the skin shop screen. Awake publishes the instance as SkinsMgr.inst, hides the prompt and
 * the payment panel, and loads the saved unlocks and the current skin. Start then reads these when
 * it sets each grid cell's price, lock overlay and highlight. Cells call back into UnlockSkin and
 * OnSelectSkin, and two buttons adjust GameData.RankNumber and show a short-lived prompt.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class SkinsMgr : MonoBehaviour
{

    public static SkinsMgr inst = null;

    public GridLayoutGroup grid;                        // 网格布局组
    public GameObject preSkinSix;                       // 方块预制体预制组
    public GameObject preUnlockEffect;                  // 解锁时候的效果预制体
    public GameObject preSelectTip;                     // 选中时候的效果预制体
    public GameObject mPay;                             // 调用支付页面

    public Transform uiPanel;                           // 方块的UI面板

    public GameObject text;                              //  显示文字

    private Dictionary<int, bool> lockStat;            // 判断是不是被锁住的状态的判断

    public Text starNum;                              //  显示显示用户有几个星星


    void Awake()
    {
        text.SetActive(false);                     // 隐藏提示的文字
        // Set in Awake so that cells can reach the manager from their own callbacks.
        inst = this;                               // 初始化对象
        mPay.SetActive(false);                      // 开始的时候隐藏支付页面
        // Loaded here so that GameData.UnlockSkin and curSixSkinId are ready when Start runs.
        GameData.LoadUnlockSkins();                 // 得到储存下来的解锁方块数据
        GameData.LoadCurSkin();                     // 得到当前选中方块数据
        starNum.text = GameData.Star.ToString();    // 显示当前用户的星星数量

    }
    void Start()
    {
        //初始化Ui皮肤
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            SkinSix skin = grid.transform.GetChild(i).GetComponent<SkinSix>();
            //初始化皮肤解锁信息
            skin.Init(i, (i / 6 + 1) * 30);

            if (GameData.UnlockSkin.ContainsKey(i))
            {
                skin.SetLockStat(false);

            }
            else
            {
                skin.SetLockStat(true);
            }

            //初始化皮肤选中信息
            if (GameData.curSixSkinId == skin.id)
            {
                skin.SetSelectStat(true);
            }
        }

        //适应大小面板的高度
        var rootTrans = grid.GetComponent<RectTransform>();
        Vector2 v = rootTrans.sizeDelta;
        // Three cells per row at 220 units each: 10 cells need ceil(10/3) = 4 rows, a height of
        // 880.
        v.y = Mathf.CeilToInt(grid.transform.childCount / 3f) * 220;
        rootTrans.sizeDelta = v;



    }




    /// 返回主菜单场景
    public void OnBack()
    {
        SceneManager.LoadScene("menu_main");
    }

    /// 解锁皮肤
    public bool UnlockSkin(int id,Vector3 pos)
    {
        // id must be a valid child index of the grid.
        SkinSix skin = grid.transform.GetChild(id).GetComponent<SkinSix>();

        // Having exactly enough stars is enough; with fewer, nothing changes and false is
        // returned.
        if (skin.priceVal <= GameData.Star)
        {
            Instantiate(preUnlockEffect, pos, Quaternion.identity);
            GameData.SaveUnlockSkin(id);
            // The unlock is saved before the stars are deducted; the spend is then reported to
            // JSData and the star label refreshed.
            GameData.Star -= skin.priceVal;
            Assets.Plugins.JSDataSDK.JSData.inst.FicuseGold("星星", skin.priceVal.ToString(), "解锁关卡", GameData.Star.ToString());
            starNum.text = GameData.Star.ToString();
            return true;
        }
        //游戏币 不够钱
        return false;
    }
	/// 选中某个皮肤
	public void OnSelectSkin(SkinSix skin,bool anim=false)
    {
        if(anim)
        {
            // The tip is placed 16 units above the cell and then parented to uiPanel.
            var go = Instantiate(preSelectTip);
            var pos = skin.transform.position;
            pos.y += 16;
            go.transform.position = pos;
            go.transform.SetParent(uiPanel);
        }
        // The choice is saved whether or not the tip is shown.
        GameData.SaveCurSkin(skin);
    }



    /// 按钮监听每次升级100名
    public void sss100()
    {
        // Moves the player 100 places toward rank 1. If the result would be 0 or less, the
        // subtraction is undone and a message is shown: 150 becomes 50, but 80 would reach -20 and
        // so stays 80. On success, the prompt is shown with whatever text it last had.
        if (GameData.RankNumber <= 0)
        {
            Debug.Log("dd");
            text.SetActive(true);
            text.transform.GetComponent<Text>().text = "排名不能为0";
            // Each prompt is hidden 0.5 s later through DelayDo under the "HideText" key.
            DelayDo.DelayDoWithTime("HideText", HideText, 0.5f);

        }
        else
        {
            GameData.RankNumber -= 100;
            if (GameData.RankNumber <= 0)
            {
                text.SetActive(true);
                text.transform.GetComponent<Text>().text = "当前的名次小于101，不能进行操作";
                GameData.RankNumber += 100;
                DelayDo.DelayDoWithTime("HideText", HideText, 0.5f);

            }
            else
            {
                text.SetActive(true);
                DelayDo.DelayDoWithTime("HideText", HideText, 0.5f);
            }
        }
    }
    public void sss1()
    {
        // Same pattern for a single place: rank 1 would reach 0, so it stays 1.
        if (GameData.RankNumber <= 0)
        {
            Debug.Log("ss");
            text.SetActive(true);
            text.transform.GetComponent<Text>().text = "排名不能为0";
            DelayDo.DelayDoWithTime("HideText", HideText, 0.5f);

        }
        else
        {
            GameData.RankNumber -= 1;
            if (GameData.RankNumber <= 0)
            {
                text.SetActive(true);
                text.transform.GetComponent<Text>().text = "当前的名次小于2，不能进行操作";
                GameData.RankNumber += 1;
                DelayDo.DelayDoWithTime("HideText", HideText, 0.5f);

            }
            else
            {
                text.SetActive(true);
                DelayDo.DelayDoWithTime("HideText", HideText, 0.5f);
            }
        }
    }
    public void HideText()
    {
        text.SetActive(false);
    }

}
