using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Generates level data files. For each level from StartLv to MaxLv, it picks random group prefabs
/// until their block total reaches BaseRow + lv * k. It writes the chosen prefab names, separated
/// by semicolons, to Assets/Resources/&lt;lv&gt;.txt, which LevelsMgr loads by number.
/// </summary>
public class MakeLevel : MonoBehaviour
{
    /// <summary>
    /// 组预制体
    /// </summary>
    public Transform[] Groups;
    /// <summary>
    /// 开始关卡
    /// </summary>
    public int StartLv = 1;
    /// <summary>
    /// 结束关卡
    /// </summary>
    public int MaxLv = 99;
    /// <summary>
    /// 基础总数
    /// </summary>
    public int BaseRow = 10;
    /// <summary>
    /// 每关递增个数
    /// </summary>
    public int k = 5;
    void Start()
    {
        for (int i = StartLv; i <= MaxLv; i++) makelv(i);
        Debug.Log("完成！");
    }
    //创建关卡数据
    void makelv(int lv)
    {
        string str = string.Empty;
        int cnt = 0;
        // With the defaults, level 3 needs 10 + 3 * 5 = 25 blocks. The total can overshoot by up
        // to 3; for example, a four-block group picked at 24 ends the loop at 28.
        int max = BaseRow + lv * k;
        while (cnt < max)
        {
            int idx = UnityEngine.Random.Range(0, Groups.Length);
            Transform tf = Groups[idx];
            if (str != string.Empty) str += ";";
            str += tf.name;
            // The block value is read from the prefab name, Group1 through Group4.
            if (tf.name.Contains("Group1")) cnt += 1;
            else if (tf.name.Contains("Group2")) cnt += 2;
            else if (tf.name.Contains("Group3")) cnt += 3;
            else if (tf.name.Contains("Group4")) cnt += 4;
        }
        //写入文件
        string filepath = "./Assets/Resources/" + lv + ".txt";
        // FileMode.Create replaces any existing file for that level.
        FileStream fileStream = System.IO.File.Open(filepath, FileMode.Create);
        Byte[] byteArray = System.Text.Encoding.Default.GetBytes(str);
        fileStream.Write(byteArray, 0, byteArray.Length);
        fileStream.Close();
    }

}
