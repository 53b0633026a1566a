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
    public float PlayerDefense { get { return physical_defend; } }

    // The profile's and level-up panel's names. top_level is the row's level (a table column); the table has no
    // speed or crit columns, so those read 0.
    public int top_level;
    public float move_speed;
    public float GCrit;
    public int next_level_up { get { return maxExperience; } }
    public float GDef { get { return physical_defend; } }
    public float Ghp { get { return hp; } }
    public float GSpeC { get { return move_speed; } }
}
