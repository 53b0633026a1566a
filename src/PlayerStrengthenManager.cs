using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 强化的一个等级（PlayerStrengthen 表的一行，第 n 行是 n 级，0 级没有加成）：属性加成和从这一级再强化一次的花费
/// </summary>
public class PlayerStrengthenData
{
    public float addHP;
    public float addPhysicalAtk;
    public float addArmor;
    public int consume_energy;
    public int consume_material;

    public float ADDBLOOD { get { return addHP; } }

    // The level-up panel's names. The table has no speed or crit columns, so these read 0.
    public float addSpeed;
    public float strengthenitemGcrit;
    public float strengthenitemGdef { get { return addArmor; } }
    public float strengthenitemGhp { get { return addHP; } }
    public float strengthenitemGspeC { get { return addSpeed; } }
}

/// <summary>
/// 强化表：当前数据是玩家强化等级 Charge.strenthenLevel_ 那一行
/// </summary>
public class PlayerStrengthenManager
{
    private static List<PlayerStrengthenData> mDatas = new List<PlayerStrengthenData>();

    public static PlayerStrengthenData CurrentData { get { return GetData(Charge.strenthenLevel_); } }
    public static PlayerStrengthenData strengthen { get { return CurrentData; } }

    public static void LoadInfo()
    {
        if (mDatas.Count != 0)
        {
            return;
        }
        TextAsset text = Resources.Load("PlayerStrengthen") as TextAsset;
        mDatas = LitJson.JsonMapper.ToObject<List<PlayerStrengthenData>>(text.text);
    }

    public static PlayerStrengthenData GetData(int level)
    {
        return mDatas[Mathf.Clamp(level, 0, mDatas.Count - 1)];
    }
}
