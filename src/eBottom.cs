/// <summary>
/// 任务面板底栏: 在线、每日、成就 (与 TaskKind 同值)
/// </summary>
public enum eBottom
{
    Online = 1,
    Daily = 2,
    Achieve = 3,
}
