/*
 * Reads the level task table from Resources once and groups its rows by level id, keeping file
 * order within each id. LoadInfo must run before getLevelTaskData, which returns null for an id
 * with no rows.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// 关卡任务表: 关卡id(章节*8+关卡+1) 对应该关的三个任务
/// </summary>
public class LevelTaskManager {
    static Dictionary<int, List<LevelTask>> levelTasks = new Dictionary<int, List<LevelTask>>();

    public static void LoadInfo()
    {
        if (levelTasks.Count != 0)
        {
            return;
        }
        TextAsset textAsset = Resources.Load("LevelTask") as TextAsset;
        JsonData data = JsonMapper.ToObject(textAsset.text);
        for (int i = 0; i < data.Count; i++)
        {
            LevelTask task = new LevelTask();
            // type must be an enum name or number. An arg such as "3_10" becomes {3, 10}, and a
            // non-numeric part throws, which stops the load with the earlier rows kept.
            task.taskType = (LevelConState)System.Enum.Parse(typeof(LevelConState), data[i]["type"].ValueAsString());
            string[] args = data[i]["arg"].ValueAsString().Split('_');
            task.arrayIntData = new int[args.Length];
            for (int j = 0; j < args.Length; j++)
            {
                task.arrayIntData[j] = int.Parse(args[j]);
            }
            task.des = data[i]["des"].ValueAsString();
            int id = data[i]["id"].ValueAsInt();
            if (!levelTasks.ContainsKey(id))
            {
                levelTasks.Add(id, new List<LevelTask>());
            }
            levelTasks[id].Add(task);
        }
    }

    public static List<LevelTask> getLevelTaskData(int id)
    {
        List<LevelTask> list;
        // On a miss, TryGetValue leaves list null, and callers get that null.
        levelTasks.TryGetValue(id, out list);
        return list;
    }

    public static string getTaskDes(LevelTask task)
    {
        return task.des;
    }
}
