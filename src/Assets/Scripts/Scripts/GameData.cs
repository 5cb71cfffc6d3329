/*
 * Static store for game-wide events and saved settings. Every property reads and writes
 * PlayerPrefs on each access instead of caching. The setters of Score, MaxScore, Star, NowLvStar
 * and NowDailyStar also raise their change events, and Score raises MaxScore when it is beaten.
 * Skin data lives in static fields filled by LoadCurSkin and SaveCurSkin. Unlocked skins are
 * stored as a "|"-separated id string. Save flushes PlayerPrefs to disk.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameData {

	public static System.Action<int> OnLevelStart;
	public static System.Action OnGameOver;
	public static System.Action OnLevelFinished;
	public static System.Action<int> OnScoreChange;
	public static System.Action<int> OnMaxScoreChange;
	public static System.Action<int> OnStarChange;
	public static System.Action<int> NowLvStarChange;
	public static System.Action<int> NowDailyStarChange;

    public static bool IsPaused;

    public static Sprite SixFrontSprite;
    public static Sprite SixBackSprite;
    public static Color SixFrontColor;
    public static Color SixBackColor;
    public static int curSixSkinId;

    public static Dictionary<int, bool> UnlockSkin;

    /// <summary>
    /// Not persisted. 0 selects endless play; from 100 up, BlockRoot uses the daily progress keys.
    /// </summary>
    public static int Level = 1;

    public static int Score
    {
        get { return PlayerPrefs.GetInt("score", 0); }

        set {
            PlayerPrefs.SetInt("score", value);
            // A higher score also updates MaxScore, which raises OnMaxScoreChange before
            // OnScoreChange fires.
            if(value > MaxScore)
            {
                MaxScore = value;
            }
            if(OnScoreChange != null)
            {
                OnScoreChange(value);
            }
        }
    }
    /// <summary>
    /// AI名字
    /// </summary>
	public static string AIName {
		get{return  PlayerPrefs.GetString ("ainame","AI");}
		set{ PlayerPrefs.SetString ("ainame",value);}
	}
	public static int AIRank{
		get{return PlayerPrefs.GetInt ("aiscore",0) ; }
		set{ PlayerPrefs.SetInt ("aiscore",value);}
	}
    public static int RankNumber
    {
        get { return PlayerPrefs.GetInt("ranknumber", 0); }
        set { PlayerPrefs.SetInt("ranknumber", value); }
    }
    public static string  RandomName
    {
        get { return PlayerPrefs.GetString("randomname","无状态"); }
        set { PlayerPrefs.SetString("randomname", value); }
    }
	public static int GameOverCount
	{
		get{ return PlayerPrefs.GetInt("tages",0);}
		set{ PlayerPrefs.SetInt("tages",value);}
	}
	public static int Launched
	{
		get{ return PlayerPrefs.GetInt("types",0);}
		set{ PlayerPrefs.SetInt("types",value);}
	}
	//------------------
	public static int MaxScore
    {
        get { return PlayerPrefs.GetInt("best", 0); }
        set
        {
            PlayerPrefs.SetInt("best", value);
            if(OnMaxScoreChange != null)
            {
                OnMaxScoreChange(value);
            }
        }
    }
    public static int Star
    {
        get { return PlayerPrefs.GetInt("star", 0); }
        set
        {
            PlayerPrefs.SetInt("star", value);
            if (OnStarChange != null)
            {
                OnStarChange(value);
            }
        }
    }
	//-----------------------

	public static int LastFinishedLv
    {
        get { return PlayerPrefs.GetInt("last_finished_lv", 0); }
        set { PlayerPrefs.SetInt("last_finished_lv", value); }
    }
    public static int NowLvStar
    {
        get { return PlayerPrefs.GetInt("now_lv_star", 0); }
        set {
            PlayerPrefs.SetInt("now_lv_star", value);
            if(NowLvStarChange != null)
            {
                NowLvStarChange(value);
            }
        }
    }

    public static int LastDailyDate
    {
        get { return PlayerPrefs.GetInt("last_daily_date", 0); }
        set { PlayerPrefs.SetInt("last_daily_date", value); }
    }

    public static int LastFinishDailyLevel
    {
        // With the default of 100, BlockRoot's check (LastFinishDailyLevel > Level - 1) treats no
        // level above 100 as finished.
        get { return PlayerPrefs.GetInt("last_finished_daily", 100); }
        set { PlayerPrefs.SetInt("last_finished_daily", value); }
    }

    public static int NowDailyStar
    {
        get { return PlayerPrefs.GetInt("now_daily_star", 0); }
        set
        {
            PlayerPrefs.SetInt("now_daily_star", value);
            if (NowDailyStarChange != null)
            {
                NowDailyStarChange(value);
            }
        }
    }

    public static void Save()
    {
        PlayerPrefs.Save();
    }

    public static bool IsMute {
        // Stored as 1 when muted and 0 otherwise. Any nonzero value reads as muted.
        get { return (PlayerPrefs.GetInt("is_mute", 0) == 0) ? false : true; }
        set {
            if (value)
            {
                PlayerPrefs.SetInt("is_mute", 1);
            }
            else
            {
                PlayerPrefs.SetInt("is_mute", 0);
            }
        }
    }

    /// <summary>
    /// 对于数组类型的Get、Set，无法用PlayerPrefs实现
    /// 自己处理为字符串格式读取
    /// </summary>
    public static void LoadUnlockSkins()
    {
        if(UnlockSkin == null)
        {
            UnlockSkin = new Dictionary<int, bool>();
            // The default "|0" unlocks skin 0. The piece before the leading separator fails
            // int.Parse and the catch skips it, as it does any other non-number. Loading runs only
            // while UnlockSkin is null, so later calls keep the in-memory dictionary.
            string us = PlayerPrefs.GetString("unlock_skins", "|0");
            string[] strs = us.Split('|');
            for(int i = 0; i < strs.Length; i++)
            {
                try
                {
                    UnlockSkin.Add(int.Parse(strs[i]), true);
                }
                catch(System.Exception e)
                {
                    continue;
                }
            }
        }
    }

    /// <summary>
    /// Needs LoadUnlockSkins to have created the dictionary first. Rebuilds the whole string with a
    /// leading separator, so ids 0 and 3 give "|0|3", the same form LoadUnlockSkins parses.
    /// </summary>
    public static void SaveUnlockSkin(int id)
    {
        if (UnlockSkin.ContainsKey(id))
            return;
        UnlockSkin.Add(id, true);
        string s = string.Empty;
        foreach(KeyValuePair<int, bool> p in UnlockSkin)
        {
            s = string.Format("{0}|{1}", s, p.Key);
        }
        PlayerPrefs.SetString("unlock_skins", s);
    }

    public static Color GetColor(string key, string defaultColor="255|255|255")
    {
        string c = PlayerPrefs.GetString(key, defaultColor);
        string[] strs = c.Split('|');
        // A wrong part count is only logged. Parts that fail to parse are logged and left at 0.
        if(strs.Length != 3)
        {
            Debug.LogError(key + " error color !");
        }

        int[] cs = new int[3];
        for(int i = 0; i < strs.Length; i++)
        {
            try
            {
                cs[i] = int.Parse(strs[i]);
            }catch(System.Exception e)
            {
                Debug.LogError(key + "  " + e);
            }
        }

        // Parts are 0–255 channels, so "48|219|206" gives about (0.19, 0.86, 0.81).
        return new Color(cs[0] / 255f, cs[1] / 255f, cs[2] / 255f);
    }

    public static void SetColor(string key, Color c)
    {
        // Channels are truncated, so 0.5 is stored as 127, and alpha is not kept.
        string s = string.Format("{0}|{1}|{2}", (int)(c.r*255),(int)(c.g*255),
            (int)(c.b*255));
        PlayerPrefs.SetString(key, s);
    }

    public static void LoadCurSkin()
    {
        curSixSkinId = PlayerPrefs.GetInt("skin_id", 0);
        string sptpath = PlayerPrefs.GetString("six_front_spt", "spt/skin_00");
        SixFrontSprite = Resources.Load<Sprite>(sptpath);
        sptpath = PlayerPrefs.GetString("six_back_spt", "spt/five");
        SixBackSprite = Resources.Load<Sprite>(sptpath);
        SixFrontColor = GetColor("six_color_front", "48|219|206");
        SixBackColor = GetColor("six_color_back", "68|102|227");
    }

    public static void SaveCurSkin(SkinSix skin)
    {
        PlayerPrefs.SetInt("skin_id", skin.id);
        SixFrontSprite = skin.inside.sprite;
        SixBackSprite = skin.bord.sprite;
        // Paths are rebuilt as "spt/" plus the sprite name, so the sprites must sit directly under
        // Resources/spt for LoadCurSkin to load them again.
        PlayerPrefs.SetString("six_front_spt", "spt/" + SixFrontSprite.name);
        PlayerPrefs.SetString("six_back_spt", "spt/" + SixBackSprite.name);
        SetColor("six_color_front", skin.inside.color);
        SetColor("six_color_back", skin.bord.color);
    }

    public static int GetTodayLeftShowVideoCnt()
    {
        // The count resets to 5 whenever the stored day of year differs from today. The default
        // 1000 never matches a real day (1–366), so a fresh install starts at 5.
        int res = PlayerPrefs.GetInt("show_video_cnt", 5);
        int day = PlayerPrefs.GetInt("day_year", 1000);
        if (System.DateTime.Now.DayOfYear != day)
        {
            res = 5;
        }
        return res;
    }

    public static int DecAndSaveTodayLeftShowVideoCnt()
    {
        int res = PlayerPrefs.GetInt("show_video_cnt", 5);
        int day = PlayerPrefs.GetInt("day_year", 1000);
        // The first call on a new day stores 4, counting today's first use, and records the day.
        // Later calls decrement down to 0 and stop there. The return value is the count left after
        // this use.
        if (System.DateTime.Now.DayOfYear != day)
        {
            res = 4;
            PlayerPrefs.SetInt("show_video_cnt", res);
            PlayerPrefs.SetInt("day_year", System.DateTime.Now.DayOfYear);
        }
        else
        {
            if(res > 0)
            {
                res--;
                PlayerPrefs.SetInt("show_video_cnt", res);
            }
        }
        return res;
    }
}
