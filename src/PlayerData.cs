/// <summary>
/// 玩家一个等级的属性（PlayerData 表的一行，第 n 行是 n 级）
/// </summary>
public class PlayerData
{
    public float hp;
    public float physical_attackDamage;
    public float physical_defend;
    /// <summary>
    /// 医疗包回复的血量
    /// </summary>
    public float addBlood;
    /// <summary>
    /// 升到下一级所需经验
    /// </summary>
    public int maxExperience;

    // 其他调用处的名字
    public float Bloodtemp { get { return hp; } }
    public float BQU { get { return physical_attackDamage; } }
    public float PlayerDefense { get { return physical_defend; } }
}
