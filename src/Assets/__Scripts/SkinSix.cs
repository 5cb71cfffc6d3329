/*
 * Controls one skin cell in the shop grid. SkinsMgr calls Init and SetLockStat when it builds the
 * grid, and the cell's buttons route unlocking and selection back to SkinsMgr.inst. The static
 * curSelectSkin remembers the single highlighted cell so that a new selection can recolour the
 * previous one. Unlocking spends stars through SkinsMgr, then fades the lock overlay and selects
 * the cell.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkinSix : MonoBehaviour
{
    public int id;
    public int priceVal;
    public bool isLocked;
    public Transform lockedTrans;
    public Image bgLocked;
    public Image lockImg;
    public Image starImg;
    public Text starNumTxt;

    public Image selectStat;
    public Image bord;
    public Image inside;
    public Text priceTxt;
    public static SkinSix curSelectSkin;
    public static Color selectedColor = Color.green;
    public static Color unselectedColor = Color.white;
    /// <summary>
    /// Both branches end with the numeric price in priceTxt.
    /// </summary>
    public void Init (int id,int price)
   
    {
        this.id = id;
        priceVal = price;

        if(id == 1)
        {
            priceTxt.text = "1元";
            priceTxt.text = price.ToString();
        }
        else
        {
            priceTxt.text = price.ToString();
        }

    }

    /// 设置价格
    public void SetPrice(int price)
    {

        if (id == 1)
        {
            priceTxt.text = "1元";
            priceVal = price;
            priceTxt.text = price.ToString();
        }
        else
        {
            priceVal = price;
            priceTxt.text = price.ToString();
        }
        
    }

    #region 上锁的操作
    /// 设置锁定状态
    public void SetLockStat(bool v,bool anim=false)
    {
        // isLocked changes at once even when the overlay fades out over later frames, so a
        // SetSelectImp call made right after an unlock already sees the cell as unlocked.
        isLocked = v;
		if (v)
        {
            lockedTrans.gameObject.SetActive(v);
            
        }
        else if(anim)
        {
            // Fades the overlay out and hides it at the end, instead of hiding it at once.
            StartCoroutine(Dispear());
        }
        else
        {
            lockedTrans.gameObject.SetActive(v);
        }
        
    }

    /// 具体的消失显示
    IEnumerator Dispear()
    {
        Debug.Log("Dispear" + lockedTrans.gameObject.activeSelf);
        // Twenty steps each lower the alpha of the background, lock icon, star icon and star count
        // by 1/20 and grow their scale by 0.01. Across the loop, alpha therefore drops by 1 and
        // scale grows by 0.2, which is 1.0 to 1.2 from unit scale.
        float times = 20;
        for (int i = 0; i < times; i++)
        {
            Color c = bgLocked.color;
            c.a -= 1f /times;
            bgLocked.color = c;

            Vector3 v = bgLocked.rectTransform.localScale;
            v.x += 0.2f / times;
            v.y += 0.2f / times;
            bgLocked.rectTransform.localScale = v;

            c = lockImg.color;
            c.a -= 1f / times;
            lockImg.color = c;

            v = lockImg.rectTransform.localScale;
            v.x += 0.2f / times;
            v.y += 0.2f / times;
            lockImg.rectTransform.localScale = v;

            c = starImg.color;
            c.a -= 1f / times;
            starImg.color = c;

            v = starImg.rectTransform.localScale;
            v.x += 0.2f / times;
            v.y += 0.2f / times;
            starImg.rectTransform.localScale = v;

            c = starNumTxt.color;
            c.a -= 1f / times;
            starNumTxt.color = c;
            v = starNumTxt.rectTransform.localScale;
            v.x += 0.2f / times;
            v.y += 0.2f / times;
            starNumTxt.rectTransform.localScale = v;


            // A 1 ms wait resumes no sooner than the next frame, so the fade runs for about twenty
            // frames.
            yield return new WaitForSeconds(0.001f);
        }
        // The overlay ends up hidden, but its images keep the faded alpha and the enlarged scale.
        lockedTrans.gameObject.SetActive(false);
    }

    #endregion
    /// 设置选中状态
    public void SetSelectStat(bool v)
    {

        Debug.Log("哈哈哈哈");
        if(v)
        {
            // Only one cell is highlighted at a time, so the previous holder of curSelectSkin is
            // recoloured first.
            if(curSelectSkin != null)
            {
                curSelectSkin.selectStat.color = unselectedColor;
            }
            curSelectSkin = this;
            selectStat.color = selectedColor;
        }
        else
        {
            // Deselecting only recolours; curSelectSkin still refers to this cell.
            selectStat.color = unselectedColor;
        }
    }

    public void OnUnlockClick()
    {
        if (isLocked)
        {
            // UnlockSkin spends the stars, or returns false when there are too few, which leaves
            // the cell locked.
            if(SkinsMgr.inst.UnlockSkin(id,lockedTrans.position))
            {
                SetLockStat(false,true);
                // Runs after SetLockStat(false) has cleared isLocked; otherwise SetSelectImp would
                // refuse the locked cell.
                SetSelectImp(false);
            }
        }
        else
        {
            Debug.LogError("Fuck");
        }
    }
    
    public void OnUnlockClickBuy()
    {
        if (isLocked)
        {
            // Only opens the payment panel; the unlock happens later in completePay.
            SkinsMgr.inst.mPay.SetActive(true);


        }
        else
        {
            Debug.LogError("Fuck");
        }
    }
    /// <summary>
    /// Unlocks the skin with the given ID, using trans both for the effect position and as the
    /// overlay to fade. The payment panel is hidden whether or not the unlock succeeded.
    /// </summary>
    public void completePay(int ID,Transform trans)
    {
        Debug.Log("进来了" +ID+"进来了2"+trans.position);
        if (SkinsMgr.inst.UnlockSkin(ID, trans.position))
        {
            this.lockedTrans = trans;
            SetLockStat(false, true);
            SetSelectImp(false);
        }
        SkinsMgr.inst.mPay.SetActive(false);
    }

    public void OnSelectClick()
    {
        SetSelectImp(true);
    }
    /// 设置选中状态后的做的一系列的操作
    public void SetSelectImp(bool anim)
    {
        // Locked cells are never selected or saved.
        if (isLocked)
        {
            Debug.LogError("Fuck");
        }
        else
        {
           

            //转换颜色
            SetSelectStat(true);
            // anim true spawns the selection tip; the unlock paths pass false.
            SkinsMgr.inst.OnSelectSkin(this,anim);
        }
    }

}
