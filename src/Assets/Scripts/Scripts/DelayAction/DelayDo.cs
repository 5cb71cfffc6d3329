/*
 * Runs callbacks after a real-time delay without coroutines. DelayDoWithTime registers a
 * DelayDoInfo under a unique key built from the name and a running counter. DoDelayDo must be
 * called repeatedly, and on each call every pending entry checks its own timer. DeleteDelayDo only
 * flags entries. DoDelayDo moves flagged or finished entries to a removal list and drops them at
 * the start of its next call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 延时动作
/// </summary>
public class DelayDo : MonoBehaviour
{
    /// <summary>
    /// 动作与信息映射表
    /// </summary>
    private static Dictionary<string, DelayDoInfo> _nameAndInfoMapping = new Dictionary<string, DelayDoInfo>();
    /// <summary>
    /// 删除列表
    /// </summary>
    private static List<string> _delList = new List<string>();

    /// <summary>
    /// id生成器
    /// </summary>
    private static long _identity = 0;

    /// <summary>
    /// 延迟动作，延时一个时间后执行，执行完后销毁
    /// </summary>
    /// <param name="name">动作名字，n个相同名称的会让这些名称的动作都执行</param>
    /// <param name="handler">delegate方法</param>
    /// <param name="time">延时时间</param>
    public static string  DelayDoWithTime(string name, Action handler, float time)
    {
        // Appending the counter keeps keys unique: "ShowAgain" with counter 3 becomes
        // "ShowAgain3", so repeated names never collide in Add.
        var newName = name + _identity;
        _identity++;
        _nameAndInfoMapping.Add(newName, new DelayDoInfo(name, handler, time, Time.realtimeSinceStartup));
        return newName;
    }

    /// <summary>
    /// 删除延时动作
    /// </summary>
    /// <param name="name"></param>
    public static void DeleteDelayDo(string name)
    {
        foreach (var pair in _nameAndInfoMapping)
        {
            // Matches either the returned unique key or the plain name, so one name cancels every
            // action registered under it.
            if (pair.Key == name || pair.Value.Name == name)
            {
                pair.Value.IsDelete = true;
            }
        }
    }

    /// <summary>
    /// 执行延时动作
    /// </summary>
    public static void DoDelayDo()
    {
        // Entries collected on the previous pass are removed first, so a finished or cancelled
        // entry lingers for one extra call.
        foreach (var name in _delList)
        {
            _nameAndInfoMapping.Remove(name);
        }
        _delList.Clear();

        // Looping over a copy of the keys lets handlers schedule new actions during the loop.
        // Those new actions start on the next call.
        var keysList = new List<string>(_nameAndInfoMapping.Keys); //迭代器在运行时不能删除增加属性 
        for (var i = 0; i < keysList.Count; i++)
        {
            var infoName = keysList[i];
            var info = _nameAndInfoMapping[infoName];
            //如果已完成删除消息
            if (!info.IsComplete && !info.IsDelete)
            {
                info.Do();
            }
            else
            {
                _delList.Add(infoName);
            }
        }
    }

}

/// <summary>
/// 延时动作信息
/// </summary>
public class DelayDoInfo
{
    /// <summary>
    /// 动作名字
    /// </summary>
    private string _name;
    /// <summary>
    /// 延时时间
    /// </summary>
    private float _delayTime;
    /// <summary>
    /// 具体执行动作
    /// </summary>
    private Action _action;
    /// <summary>
    /// 动作开始时间
    /// </summary>
    private float _startTime;
    /// <summary>
    /// 已执行次数
    /// </summary>
    private int _alreadyRunTimes;
    /// <summary>
    /// 是否被删除
    /// </summary>
    private bool _isDelete;
    /// <summary>
    /// 可重复执行的次数
    /// </summary>
    private int _runTimes = 1;

    public DelayDoInfo(string name, Action handler, float time, float startTime, int runTimes = 1)
    {
        _name = name;
        _delayTime = time;
        _action = handler;
        _startTime = startTime;
        _runTimes = runTimes;
    }

    public string Name
    {
        get { return _name; }
    }
    public float DelayTime
    {
        get { return _delayTime; }
    }
    public float StartTime
    {
        get { return _startTime; }
    }
    public Action Action
    {
        get { return _action; }
    }
    public bool IsDelete { get { return _isDelete; } set { _isDelete = value; } }

    public void Do()
    {
        // realtimeSinceStartup is unaffected by Time.timeScale. Resetting _startTime after a run
        // spaces repeated runs by the delay. Runs stop at _runTimes, which DelayDo leaves at 1.
        if (Time.realtimeSinceStartup > _startTime + _delayTime && _alreadyRunTimes < _runTimes)
        {
            _alreadyRunTimes++;
            _action();
            _startTime = Time.realtimeSinceStartup;
        }
    }

    public bool IsComplete
    {
        get
        {
            return _alreadyRunTimes >= _runTimes;
        }
    }
}
