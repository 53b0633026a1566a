using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 玩家等级属性：LoadInfo 读 PlayerData 表，GetData 取某一级的数据并把它设为当前数据；
/// 战斗中用的数值是当前等级加上强化等级的加成。
/// </summary>
public class PlayerDataManager
{
    private static List<PlayerData> mDatas = new List<PlayerData>();
    private static PlayerDataManager mInstance = new PlayerDataManager();

    /// <summary>
    /// 当前等级的数据
    /// </summary>
    public static PlayerData data;
    public static PlayerData Datainfo { get { return data; } }

    public static PlayerDataManager Instance { get { return mInstance; } }
    public static PlayerDataManager instance { get { return mInstance; } }

    public static void LoadInfo()
    {
        if (mDatas.Count != 0)
        {
            return;
        }
        TextAsset text = Resources.Load("PlayerData") as TextAsset;
        mDatas = LitJson.JsonMapper.ToObject<List<PlayerData>>(text.text);
    }

    /// <summary>
    /// 等级超出表的范围时取最近的一行
    /// </summary>
    public static PlayerData GetData(int level)
    {
        data = mDatas[Mathf.Clamp(level, 1, mDatas.Count) - 1];
        return data;
    }

    public float maxBlood { get { return data.hp + PlayerStrengthenManager.CurrentData.addHP; } }
    public float ArmorDefense { get { return data.physical_defend + PlayerStrengthenManager.CurrentData.addArmor; } }
    public float _AttackValue { get { return data.physical_attackDamage + PlayerStrengthenManager.CurrentData.addPhysicalAtk; } }
    public float _ModifyAttackValue { get { return _AttackValue; } }
    public float AddBlood { get { return data.addBlood; } }
    public PlayerData playerInfoBasicEx { get { return data; } }
    public PlayerData attributeInfo { get { return data; } }
    // The bird's rocket's names
    public static PlayerDataManager Instab { get { return Instance; } }
    public float MaxBlood { get { return maxBlood; } }

    // The menu's names. The level-up panel's rocket, grenade and medkit values are what the player's rocket
    // (Projectile: the level's attack), grenade (Frag: attack with the strengthen bonus) and medkit heal for.
    public static PlayerData CurrentData { get { return data; } }
    public static PlayerDataManager playerdatamanager { get { return mInstance; } }
    public int energy { get { return Charge.energy; } set { Charge.energy = value; } }
    public float Gfire { get { return playerInfoBasicEx.physical_attackDamage; } }
    public float Gthunder { get { return _AttackValue; } }
    public float Gelectro { get { return AddBlood; } }

    /// <summary>
    /// 战力: 当前等级加强化后的血量、攻击与防御之和
    /// </summary>
    public static int GetFightNum()
    {
        return (int)(mInstance.maxBlood + mInstance._AttackValue + mInstance.ArmorDefense);
    }
}
