/*
 * Keeps the player's online, daily and achievement task lists as one saved singleton and computes
 * the task red-dot flags from them. Init loads the task configs, then the saved lists, then merges
 * in config tasks that are missing and sorts the achievement list, before the task modules
 * initialise and the result is saved. UpdateMainRedFlag reads the same lists, the daily layer and
 * the achievement progress, sets one bit per category and broadcasts whether any bit is on.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PlayerTaskDataManager
{
    /// <summary>
    /// Bit 0 is online, bit 1 daily and bit 2 achievement, as written by UpdateMainRedFlag; mRdFlag
    /// reads and writes this same field.
    /// </summary>
    public static int TaskRedFlag = 0;
    public static int mRdFlag { get { return TaskRedFlag; } set { TaskRedFlag = value; } }
    private static PlayerTaskDataManager mInstance = null;
    /// <summary>
    /// These three lists are the state passed to LocalDataManager on save and copied back in
    /// LoadLocalData.
    /// </summary>
    public List<TaskData> mOnlineTask = new List<TaskData>();
    public List<TaskData> mDailyTask = new List<TaskData>();
    public List<TaskData> mAchieveTask = new List<TaskData>();
    public static PlayerTaskDataManager GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new PlayerTaskDataManager();
        }
        return mInstance;
    }

    public static void SaveData()
    {
        LocalDataManager.saveData<PlayerTaskDataManager>(GetInstance(), null);
    }
    /// <summary>
    /// 初始化  数据
    /// </summary>
    public static void Init()
    {
        // Configs must load first, because InitTaskData reads GetAllCfgList and the achievement
        // sort reads GetTaskCfg.
        TaskCfgManager.Instance.LoadCfgData();
        TaskCfgManager.Instance.LoadAchieveCfgData();
        LoadLocalData();
        GetInstance().InitTaskData();
        TaskRecord.ReadData();
        TaskDaily.Instance.Init();
        TaskOnline.Init();
        TaskAchieve.Instance.Init();

        // Saving at the end persists any tasks that InitTaskData added from config.
        SaveData();
    }
    /// <summary>
    /// 任务变换
    /// </summary>
    public static void ChangeDay()
    {
        TaskOnline.ChangeDay();
        TaskDaily.Instance.ChageDay();
        TaskRecord.Instance.ChangeDay();
        // Only resets the current task marker; nothing is saved here.
        TaskCfgManager.NowTask = -1;
    }
    /// <summary>
    /// 加载本地数据
    /// </summary>
    public static void LoadLocalData()
    {
        PlayerTaskDataManager pTaskData = LocalDataManager.readData<PlayerTaskDataManager>(null);
        // With no saved data the current lists stay as they are, which are empty on a fresh
        // instance.
        if (pTaskData != null)
        {
            GetInstance().mOnlineTask = pTaskData.mOnlineTask;
            GetInstance().mDailyTask = pTaskData.mDailyTask;
            GetInstance().mAchieveTask = pTaskData.mAchieveTask;
        }
    }
    /// <summary>
    /// 更新主界面红点
    /// </summary>
    public static void UpdateMainRedFlag()
    {
        PlayerTaskDataManager dataManager = GetInstance();
        bool tmpOnlineFlag = HasFinishTask(dataManager.mOnlineTask);
        bool tmpDailyFlag = HasFinishTask(dataManager.mDailyTask) || HasFinishAllDaily(dataManager.mDailyTask);
        bool tmpAchieveFlag = HasFinishTask(dataManager.mAchieveTask) || IfCanGetAchieveAward();
        // Starts from 0, so bits from an earlier call never carry over.
        TaskRedFlag = BitTools.SetBitValue(0, 0, tmpOnlineFlag);
        TaskRedFlag = BitTools.SetBitValue(TaskRedFlag, 1, tmpDailyFlag);
        TaskRedFlag = BitTools.SetBitValue(TaskRedFlag, 2, tmpAchieveFlag);
        // Listeners get 1 if any category has something to show, else 0.
        EventManager.GetInstance().dispath(EventKey.TaskFlag, null, (tmpOnlineFlag||tmpDailyFlag||tmpAchieveFlag) ? 1 : 0 );
    }
    /// <summary>
    /// Takes the first config entry whose needNum is above CurAchieve and is true only if
    /// Charge.AllConsum has reached it. Example: needNums 100, 300 with CurAchieve 100 and
    /// AllConsum 350 picks 300, and 350 &gt;= 300 gives true. Once CurAchieve reaches every
    /// needNum, or the list is empty, it is false.
    /// </summary>
    public static bool IfCanGetAchieveAward()
    {
        List<TaskAchieveCfg> achievecfg = TaskCfgManager.Instance.genAchieveCfgList;
        for (int i = 0; i < achievecfg.Count; i++)
        {
            if (TaskAchieve.CurAchieve < achievecfg[i].needNum)
            {
                if (Charge.AllConsum >= achievecfg[i].needNum)
                {
                    return true;
                }
                return false;
            }
        }
        return false;
    }
    /// <summary>
    /// True when any task has reached its step count but its award is not yet taken; an empty list
    /// gives false.
    /// </summary>
    public static bool HasFinishTask(List<TaskData> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            if (data[i].mCurStep >= data[i].mSumStep && data[i].mGetAward == false)
            {
                return true;
            }
        }
        return false;
    }
    // 当天 所有任务完成了
    public static bool HasFinishAllDaily(List<TaskData> data)
    {
        // Any unfinished task gives false; with all finished, or an empty list, the result depends
        // only on TaskDaily.NowLayer being 0.
        for (int i = 0; i < data.Count; i++)
        {
            if (!data[i].IsFinish())
            {
                return false;
            }
        }
        return TaskDaily.NowLayer == 0;
    }
    // 任务匹配， 将任务cfg 转换到 data  
    // 结果调整
    // 添加新任务
    public void InitTaskData()
    {
        // Maps every stored task id across all three lists; Add throws if the same id shows up
        // twice, even in different lists.
        Dictionary<int, int> AchievehaveMap = new Dictionary<int, int>();
        for (int i = 0; i < mOnlineTask.Count; i++)
        {
            AchievehaveMap.Add(mOnlineTask[i].id, i);
        }
        for (int i = 0; i < mDailyTask.Count; i++)
        {
            AchievehaveMap.Add(mDailyTask[i].id, i);
        }
        for (int i = 0; i < mAchieveTask.Count; i++)
        {
            AchievehaveMap.Add(mAchieveTask[i].id, i);
        }
        List<TaskCfgData> list = new List<TaskCfgData>();
        // Config entries whose id is already mapped are kept as stored, so saved progress
        // survives.
        list = TaskCfgManager.Instance.GetAllCfgList();
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (!AchievehaveMap.ContainsKey(list[i].id))
            {
                TaskData data = new TaskData(list[i].id);
                List<TaskData> o_tasks = GetKindTask(list[i].kind);
                // Daily tasks (kind 2) are never added here; unknown kinds return null and are
                // skipped.
                if (o_tasks != null && list[i].kind != 2) // 每日任务不存储
                {

                    o_tasks.Add(data);
                }
            }
        }
        // 分类排序
        mAchieveTask.Sort(CompareAchieveTask);
    }
    // 成就任务  任务排序
    private int CompareAchieveTask(TaskData a, TaskData b)
    {
        // Orders by type, then targetInfo[0], then targetInfo[1] and [2] only when both entries
        // have exactly three, then mSumStep. Example: same type and targetInfo[0], steps 10 and 50
        // gives -1, so the 10-step task comes first. Each config needs at least one targetInfo
        // entry.
        if (a.type < b.type)
        {
            return -1;
        }
        if (a.type > b.type)
        {
            return 1;
        }
        TaskCfgData acfg = TaskCfgManager.Instance.GetTaskCfg(a.id);
        TaskCfgData bcfg = TaskCfgManager.Instance.GetTaskCfg(b.id);
        if (acfg.targetInfo[0] < bcfg.targetInfo[0])
        {
            return -1;
        }
        if (acfg.targetInfo[0] > bcfg.targetInfo[0])
        {
            return 1;
        }
        if (acfg.targetInfo.Count == 3 && bcfg.targetInfo.Count == 3)
        {
            if (acfg.targetInfo[1] < bcfg.targetInfo[1])
            {
                return -1;
            }
            if (acfg.targetInfo[1] > bcfg.targetInfo[1])
            {
                return 1;
            }
            if (acfg.targetInfo[2] < bcfg.targetInfo[2])
            {
                return -1;
            }
            if (acfg.targetInfo[2] > bcfg.targetInfo[2])
            {
                return 1;
            }
        }
        if (a.mSumStep < b.mSumStep)
        {
            return -1;
        }
        if (a.mSumStep > b.mSumStep)
        {
            return 1;
        }
        return 0;
    }

    // 类型转换
    private List<TaskData> GetKindTask(int type)
    {
        // Kind 1 is online, 2 daily, 3 achievement; any other kind gives null.
        switch (type)
        {
            case 1:
                return mOnlineTask;
            case 2:
                return mDailyTask;
            case 3:
                return mAchieveTask;
            default:
                break;
        }
        return null;
    }
}
