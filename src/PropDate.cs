using UnityEngine;

/// <summary>
/// 场景道具（掩体）的血量：每关一行，由 SenceDateJSON 从 PropDate 表读取
/// </summary>
public class PropDate {
    public int ID;
    public int level;
    public float type1hp, type2hp, type3hp, type4hp, type5hp;
    public float type1hpADD, type2hpADD, type3hpADD;
    // BarrierCtrol's names: a friendly cover's HP is type1hp + type1hpADD, an enemy cover's type2hp + type2hpADD.
    public float PropertyRelyModSceneHP { get { return type1hp; } set { type1hp = value; } }
    /// <summary>
    /// These properties are aliases: setting one writes the field it returns, e.g.
    /// PropertyEdgeEnemySceneHP sets type2hp. A friendly cover with type1hp 200 and type1hpADD 50
    /// has 250.
    /// </summary>
    public float PropertyEdgeFriendlySceneHP { get { return type1hpADD; } set { type1hpADD = value; } }
    public float PropertyEdgeEnemySceneHP { get { return type2hp; } set { type2hp = value; } }
    public float PropertyFlankEnemySceneHP { get { return type2hpADD; } set { type2hpADD = value; } }

    public void SetPropDate(int id, int level, float type1hp, float type2hp, float type3hp, float type4hp, float type5hp, float type1hpADD, float type2hpADD, float type3hpADD)
    {
        ID = id;
        this.level = level;
        this.type1hp = type1hp;
        this.type2hp = type2hp;
        this.type3hp = type3hp;
        this.type4hp = type4hp;
        this.type5hp = type5hp;
        this.type1hpADD = type1hpADD;
        this.type2hpADD = type2hpADD;
        this.type3hpADD = type3hpADD;
    }
}
