/*
 * Holds the achievement progress value and updates achievement tasks when task events arrive. The
 * singleton subscribes to UpdateTaskEvent in its constructor, so Instance must be accessed once,
 * as PlayerTaskDataManager.Init does, before events are handled.
 */
using UnityEngine;
using System.Collections.Generic;
//成就任务
public class TaskAchieve
{
    private static TaskAchieve mInstance;
    private TaskAchieve()
    {
        EventManager.GetInstance().addEvent(EventKey.UpdateTaskEvent, CheckTask);
    }
    public static TaskAchieve Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new TaskAchieve();
            }
            return mInstance;
        }
    }
    /// <summary>
    /// A value of 0 counts as not loaded, so a stored 0 is read from PlayerPrefs again on every
    /// get.
    /// </summary>
    private static int mAchieve = 0;
    public static int CurAchieve
    {
        get
        {
            if (mAchieve == 0)
            {
                mAchieve = PlayerPrefs.GetInt("playercurgetachieve", 0);
            }
            return mAchieve;
        }
        // Each write goes straight to PlayerPrefs under the same key.
        set
        {
            mAchieve = value;
            PlayerPrefs.SetInt("playercurgetachieve", mAchieve);
        }
    }

    public static int curTaskIndex { get { return CurAchieve; } set { CurAchieve = value; } }

    public void ChageDay()
    {
    }

    public void Init()
    {
    }


    public void CheckTask(object obj, int state)
    {
        TaskRecord.TaskMessage msg = obj as TaskRecord.TaskMessage;
        List<TaskData> tasks = PlayerTaskDataManager.GetInstance().mAchieveTask;
        TaskType tmpType = msg.type;
        // Only achievement tasks whose type matches the message are updated.
        for (int i = 0; i < tasks.Count; i++)
        {
            if (tasks[i].type == (int)tmpType)
            {
                tasks[i].UpdateData(msg);
            }
        }
        // killenemy messages update the tasks without saving.
        if (msg.type != TaskType.killenemy)
        {
            PlayerTaskDataManager.SaveData();
        }
    }
}
