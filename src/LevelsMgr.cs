/*
 * Runs the level-select menu. On the first visit of each day of the year, it copies three level
 * files into persistent storage, one drawn from each difficulty band, and resets the daily
 * progress counters. It then shows the time left until midnight and the main-level progress. Its
 * button handlers store the chosen level number in GameData.Level and then load the play scene.
 * Daily buttons are numbered from 101, the same numbers used to name the copied files.
 */
using System;
using System.IO;
using Assets.Plugins;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelsMgr : MonoBehaviour
{
    public Text TimeText;
    public Text LevelText;
    // Use this for initialization  
    private void Awake()
    {
        // Only the day of the year is compared, so the same day number in a different year does
        // not trigger a refresh.
        if (GameData.LastDailyDate != System.DateTime.Now.DayOfYear)
        {
            makeDailyLevel(1);
            makeDailyLevel(2);
            makeDailyLevel(3);
            // A value of 100 means no daily level is finished yet. PlayUIMgr treats Level - 1 ==
            // LastFinishDailyLevel as the current level, so daily level 101 becomes the one in
            // progress.
            GameData.LastFinishDailyLevel = 100;
            GameData.NowDailyStar = 0;
            GameData.LastDailyDate = System.DateTime.Now.DayOfYear;
        }
    }
    private void Start()
    {
        // Counts down to midnight; at 14:20 this shows 09:39.
        TimeText.text = string.Format("{0:D2}:{1:D2}", 23 - System.DateTime.Now.Hour, 59 - System.DateTime.Now.Minute);
        // The total is fixed at 99 main levels.
        LevelText.text = GameData.LastFinishedLv + "/" + 99;
    }
    private void makeDailyLevel(int i)
    {
        string path = Application.persistentDataPath;
        int idx;
        if (i == 1)
        {
            // Random.Range with ints excludes the upper bound, so the three bands are 10–32, 33–65
            // and 66–98.
            idx = UnityEngine.Random.Range(10, 33);
        }
        else if (i == 2)
        {
            idx = UnityEngine.Random.Range(33, 66);
        }
        else
        {
            idx = UnityEngine.Random.Range(66, 99);
        }
        TextAsset ta = Resources.Load<TextAsset>(idx.ToString());
        // The old copy is deleted first because FileMode.CreateNew throws if the file already
        // exists.
        if (System.IO.File.Exists(path + "/10" + i + ".txt")) System.IO.File.Delete(path + "/10" + i + ".txt");
        FileStream fileStream = System.IO.File.Open(path + "/10" + i + ".txt", FileMode.CreateNew);
        fileStream.Write(ta.bytes, 0, ta.bytes.Length);
        fileStream.Close();
    }
    public void ToLevel(Transform trans)
    {
        GameData.Level = Convert.ToInt32(trans.name);
        SceneManager.LoadScene("scene_play");
    }
    public void ToDailyLevel(Transform trans)
    {
        GameData.Level = 100 + Convert.ToInt32(trans.name);
        SceneManager.LoadScene("scene_play");
    }
    public void ToMenuMain()
    {
        SceneManager.LoadScene("menu_main");
    }
}
