using UnityEngine;

/// <summary>
/// 关卡任务: 条件类型与参数(各类型的参数见 LevelAcount.CheckTaskState), 描述
/// </summary>
public class LevelTask {
    public LevelConState taskType;
    public int[] arrayIntData;
    public string des;
}
