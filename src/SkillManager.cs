/*
 * Records the most recent element types in a first-in, first-out queue of at most seven entries.
 * After each addition it tests that queue against a list of skill patterns. InitSkill must be
 * called before AddType or AddTypeEx, since both use the queue and the pattern list it creates.
 * AddTypeEx drops inputs that arrive within 100 ms of the last accepted one and only reports
 * whether any pattern matches. AddType passes each matching skill id to InvokeSkill.
 * GetRepeatCount uses the same queue to measure how many identical types sit at its newest end.
 */
using System.Collections;
using UnityEngine;
using System;
using System.Collections.Generic;

public class SkillManager : MonoBehaviour {

static private SkillManager _instance;
/// <summary>
/// Caps the queue length and sizes every scratch array. A pattern longer than this would overflow
/// the Skill arrays.
/// </summary>
private const int QUEUE_SIZE = 7;
/// <summary>
/// Minimum gap in milliseconds between inputs accepted by AddTypeEx.
/// </summary>
private const int MAGIC_TIME_NUMBER = 100;
private Queue _queue;
private ArrayList _skills;
private int[] _tempArray;
public GameObject skillEffectFirePrefab;
public GameObject skillEffectWaterPrefab;
public GameObject skillEffectWoodPrefab;
public GameObject skillEffectStonePrefab;
public GameObject skillEffectMetalPrefab;
public GameObject skillEffectBlackPrefab;
public GameObject skillEffectWhitePrefab;
/// <summary>
/// Starts at DateTime.MinValue, so the first AddTypeEx call always passes the time check.
/// </summary>
private System.DateTime _lastAddTime;

/// <summary>
/// One pattern of element types plus the skill id it triggers.
/// </summary>
class Skill {

    private int _skillID;
    private int _typeCount;
    private int[] _skillTypes;
    private int[] _tempArray;

    //构造函数用于保存技能的类型
    public Skill(int skillID, int count, params int[] arr)
    {
        _skillID = skillID;
        _typeCount = count;
        _skillTypes = new int[QUEUE_SIZE];
        _tempArray = new int[QUEUE_SIZE];
        for (int i = 0; i < count; i++)
        {
            _skillTypes[i] = arr[i];
        }
    }

    //判断技能是否符合条件
    public bool IsFit(Queue queue)
    {
        //无达到最小触发阀值
        if (queue.Count< _typeCount)
        {
            return false;
        }
        
        int typeSkillIndex = 0;
        //倒序遍历队列
        int index = 0;
        foreach (int n in queue)
        {
            _tempArray[index++] = n;
        }
        
        for (int i = queue.Count-1; i>=0; i--) // 直到队列尾部
        {
            //不符合序列要求
            if (_tempArray[i] != _skillTypes[typeSkillIndex])
            {
                return false;
            }
            //父集查找子集
            typeSkillIndex++;
            
            // 当全部符合时
            if (typeSkillIndex == _typeCount)
            {
                return true;
            }
        }
        
        return false;
    }

    public int GetSkillID()
    {
        return _skillID;
    }
}

    /// <summary>
    /// Allocates the scratch array that GetRepeatCount uses.
    /// </summary>
    void Start () {
        _instance = this;
        _tempArray = new int[QUEUE_SIZE];
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public static SkillManager GetInstance()
    {
        return _instance;
    }

    /// <summary>
    /// Returns early once the queue exists, so repeat calls keep the current queue. The seven
    /// patterns each require two consecutive identical types, one for each type from 1 to 7.
    /// </summary>
    public void InitSkill()
    {
        if(_queue != null)
        {
            return;
        }
        _queue = new Queue();
        _skills = new ArrayList();
        _skills.Add(new Skill(1, 2, 1, 1));
        _skills.Add(new Skill(2, 2, 2, 2));
        _skills.Add(new Skill(3, 2, 3, 3));
        _skills.Add(new Skill(4, 2, 4, 4));
        _skills.Add(new Skill(5, 2, 5, 5));
        _skills.Add(new Skill(6, 2, 6, 6));
        _skills.Add(new Skill(7, 2, 7, 7));
    }

    /// <summary>
    /// A rejected call neither enqueues the type nor moves _lastAddTime. Example: calls at 0, 50
    /// and 120 ms accept the first, drop the second and accept the third, since 120 − 0 ≥ 100.
    /// </summary>
    public bool AddTypeEx(int type)
    {
        DateTime now = DateTime.Now;
        if (now.Subtract(_lastAddTime).TotalMilliseconds < MAGIC_TIME_NUMBER)
        {
            return false;
        }
        _lastAddTime = now;
        // Drops the oldest entry so the queue never exceeds QUEUE_SIZE and still fits the scratch
        // arrays.
        if (_queue.Count >= QUEUE_SIZE)
        {
            _queue.Dequeue();
        }
        _queue.Enqueue(type);
        DisplayQueue();
        return CheckSkillsEx();
    }

    //如果队列已满则弃掉一个数据
    //将数据加入队列末尾
    public void AddType(int type)
    {
        if (_queue.Count >= QUEUE_SIZE)
        {
            _queue.Dequeue();
        }
        _queue.Enqueue(type);
        DisplayQueue();
        CheckSkills();
    }

    public void DisplayQueue()
    {
    }

    public bool CheckSkillsEx()
    {
        foreach (Skill skill in _skills) // 遍历当前队列符合技能设计
        {
            if (skill.IsFit(_queue))
            {
                return true;
            }
        }
        return false;
    }

    //根据目前队列判断是否有技能符合条件
    public void CheckSkills()
    {
        foreach (Skill skill in _skills) // 遍历当前队列符合技能设计
        {
            if (skill.IsFit(_queue))
            {
                InvokeSkill(skill.GetSkillID());
            }
        }
    }

    /// <summary>
    /// Counts the run of identical values ending at the newest entry, returning 1 for an empty
    /// queue. Example: queue 2,4,4,4 gives 3.
    /// </summary>
    public int GetRepeatCount()
    {
        int count = 1;

        if(_queue.Count <= 0)
        {
            return count;
        }

        int index = 0;
        foreach (int n in _queue)
        {
            _tempArray[index++] = n;
        }
       
        int type = _tempArray[_queue.Count -1];
        for (int i = _queue.Count - 2; i >= 0; i--)
        {
            if (_tempArray[i] != type)
            {
                break;
            }
            count++;
        }

        return count;
    }

    //技能的展示
    public void InvokeSkill(int skillID)
    {
    }
}
