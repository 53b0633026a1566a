/*
 * Keeps one shared record of task events (cleared copies or levels and enemy kills) and saves it
 * through LocalDataManager. Callers report an event with RecordData, giving a TaskType and up to
 * four floats. The switch sends it to a handler, which may append an entry to copyList or
 * killEnemyList and then dispatches Task_RecordData with a TaskMessage so listeners can update
 * progress. Each RecordData call ends by saving the whole shared instance. ChangeDay empties both
 * lists, and ReadData swaps in the stored record.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

[System.Serializable]
public class TaskRecord
{
    /// <summary>
    /// Backing field for the shared record; the Instance getter creates it on first access when
    /// nothing has been set.
    /// </summary>
    private static TaskRecord mInstance;
    public static TaskRecord Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new TaskRecord();
            }
            return mInstance;
        }
        set { mInstance = value; }
    }
    /// <summary>
    /// DataRecord and taskrecord read and write the same mInstance as Instance, so all three names
    /// always refer to one object.
    /// </summary>
    public static TaskRecord DataRecord { get { return Instance; } set { Instance = value; } }
    public static TaskRecord taskrecord { get { return Instance; } set { Instance = value; } }

    /// <summary>
    /// Outside code cannot call new, so the Instance getter creates the shared record when none has
    /// been set.
    /// </summary>
    private TaskRecord()
    {
    }

    public static void ReadData()
    {
        TaskRecord data = LocalDataManager.readData<TaskRecord>();

        // ReadData replaces the shared instance outright, so any reference taken from Instance earlier
        // still points at the old record.
        Instance = data;

    }

    /// <summary>
    /// Saves the shared Instance rather than this object; the two differ if a caller holds a record
    /// that ReadData has since replaced.
    /// </summary>
    public static void SaveData()
    {
        LocalDataManager.saveData(Instance);
    }

    /// <summary>
    /// Only the two per-day lists are emptied; the int counters at the end of the class keep their
    /// values.
    /// </summary>
    public void ChangeDay()
    {
        //换天清零
        copyList.Clear();
        killEnemyList.Clear();
    }

    public void ResetCopy()
    {
    }

    /// <summary>
    /// How the values are used depends on the type: endless casts value1 to int, specsingle and
    /// weapongrow forward value1 and value2, useprop forwards value1, and killenemy truncates all
    /// four to ints. crosscopy, collectweapon and online ignore them.
    /// </summary>
    public void RecordData(TaskType type,float value1=0,float value2=0,float value3=0,float value4=0)
	{
        #region record
        switch (type)
        {
            case TaskType.crosscopy:
                {
                    HandleCopy();
                    break;
                }
            case TaskType.endless:
                {
                    HandleEndless((int)value1);
                    break;
                }
            case TaskType.specsingle:
                {
                    HandleSpecialTask(value1, value2);
                    break;
                }
            case TaskType.collectweapon:
                {
                    //收集武器数
                   HandleWeapon();
                    break;
                }
            case TaskType.useprop:
                {
                    HandleUseProp(value1);
                    break;
                }
            case TaskType.online:
                {
                    //在线时长
                    break;
                }
            case TaskType.killenemy:
                {
                    HandleEnemy(value1, value2, value3, value4);
                   
                    break;
                }

            case TaskType.weapongrow:
                {
                    HandleWeaponGrow(value1, value2);
                    break;
                }
        }
        // Runs for every type, including online, which records nothing, and any type the switch
        // does not list, so each call writes the record to storage.
        SaveData();
        #endregion record
	}


#region dispathTask
    private void HandleCopy()
    {
        // Both indices are stored plus one: for example, levelIndex 0 and levelInfo 2 give chapter
        // 1, num 3.
        int idd = LevelDataManager.GetInstance().levelIndex;
        int v= LevelDataManager.GetInstance().levelInfo;

        LevelDataManager.levelDifficulty leve = LevelDataManager.GetInstance().levelDiff;

        CopyInfo info = new CopyInfo();

        info.chapter = idd + 1;
        info.num = v + 1;
        info.level = leve;

        copyList.Add(info);

        // The entry is added before dispatching, so listeners that read copyList already see this
        // clear.
        EventManager.GetInstance().dispath(EventKey.Task_RecordData, new TaskMessage(TaskType.crosscopy));
    }

    private void HandleEndless(int value)
    {
        // chapter stays 0 here, while HandleCopy always stores levelIndex + 1.
        CopyInfo info = new CopyInfo();

        info.chapter = 0;
        // For example, CurChapter 2, CurLevel 3 and LevelsPerChapter 10 give num 3 + 1 * 10 = 13.
        info.num = gl.CurLevel + (gl.CurChapter - 1) * gl.LevelsPerChapter;

        copyList.Add(info);

        // Unlike the crosscopy message, this one carries the caller's value as value1.
        EventManager.GetInstance().dispath(EventKey.Task_RecordData, new TaskMessage(TaskType.endless,value));
    }


    private void HandleSpecialTask(float value1, float value2)
    {
        EventManager.GetInstance().dispath(EventKey.Task_RecordData, new TaskMessage(TaskType.specsingle, value1, value2));
    }


    private void HandleWeapon()
    {
        EventManager.GetInstance().dispath(EventKey.Task_RecordData, new TaskMessage(TaskType.collectweapon));
    }


    private void HandleUseProp(float value)
    {
        EventManager.GetInstance().dispath(EventKey.Task_RecordData, new TaskMessage(TaskType.useprop, value));
    }


    private void HandleGetProp(float value1)
    {
        EventManager.GetInstance().dispath(EventKey.Task_RecordData, new TaskMessage(TaskType.useprop, value1));
    }

    private void HandleWeaponGrow(float value1, float value2)
    {
        EventManager.GetInstance().dispath(EventKey.Task_RecordData, new TaskMessage(TaskType.weapongrow, value1,value2));
    }

    /// <summary>
    /// The float arguments are truncated by the int casts, so 2.9 is stored as 2. The message
    /// carries no values; listeners read the new entry from killEnemyList.
    /// </summary>
    private void HandleEnemy(float value1, float value2, float value3, float value4)
    {
        KillEnemyInfo info = new KillEnemyInfo();

        info.scene = (int)value1;
        info.isBing = (int)value2;
        info.kind = (int)value3;
        info.weapon = (int)value4;
        killEnemyList.Add(info);

        EventManager.GetInstance().dispath(EventKey.Task_RecordData, new TaskMessage(TaskType.killenemy));
    }
#endregion dispathTask
    #region data

    /// <summary>
    /// Marked serializable so entries are stored with the record by SaveData.
    /// </summary>
    [System.Serializable]
    public class CopyInfo
    {
        public int chapter;
        public int num;
        public LevelDataManager.levelDifficulty level;
    }

    [System.Serializable]
    public class KillEnemyInfo
    {
        public int scene;
        public int isBing;
        public int kind;
        public int weapon;
    }

    /// <summary>
    /// Event payload only, and not serializable. mTaskFindesId and mParam are aliases that read and
    /// write value1 and value2.
    /// </summary>
    public class TaskMessage
    {
        public TaskType type;
        public float value1;
        public float value2;
        public float mTaskFindesId { get { return value1; } set { value1 = value; } }
        public float mParam { get { return value2; } set { value2 = value; } }

        public TaskMessage(TaskType pType, float pvalue1=0, float pvalue2=0)
        {
            type = pType;
            value1 = pvalue1;
            value2 = pvalue2;
        }
    }
	#region record
    /// <summary>
    /// Initialized inline so a record made by the Instance getter starts with empty lists instead
    /// of null.
    /// </summary>
    public List<CopyInfo> copyList = new List<CopyInfo>();

    public List<KillEnemyInfo> killEnemyList = new List<KillEnemyInfo>();


    /// <summary>
    /// Saved together with the lists; ChangeDay does not reset them.
    /// </summary>
    public int mCrossCopyF=0;
    public int mEndlessMaxLevelF=0;
    public int mEndlessMaxScoreF=0;
    public int mGetMoneyD = 0;
	#endregion record
    #endregion data
}
