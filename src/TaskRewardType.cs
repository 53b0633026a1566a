using UnityEngine;

/// <summary>
/// 任务奖励类型: 与 TaskKind 同值
/// </summary>
public enum TaskRewardType
{
    online = (int)TaskKind.online,
}
