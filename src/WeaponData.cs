/*
 * Holds one weapon's state: its id, star level, broken flag, ownership flag and cached damage and
 * firepower. Most other stats are read live from the config PlayerWeaponDataManager returns for
 * the id. Changing Star or isBroken recomputes damage, firepower and aptitude through
 * UpdateDmgHuoLi, and the getters fill those caches lazily when they are 0. Make, star-up and
 * break each pair a Check method with a Pay method. The Check method tests ownership, grow config
 * from ArsenalGrowCfgMag and costs in a fixed order; the Pay method subtracts those costs from
 * PropManager items and Charge.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]//序列化和反序列化必须加这个标签
public class WeaponData
{
    public int id;
    public int _star;
    public int _huolizhi;
    public bool buyFlag;//购买在背包
    public bool _isBroken;//是否是精品
    public bool isShowWeapon = false;

    public int _dmg;//伤害
    //枪械的资质
    public int gunAptitude = 1;
    //加载位置
    public int loadPos = (int)LoadPos.no;
    /// <summary>
    /// loadPos starts as no; isBackLoad is true only when it equals back.
    /// </summary>
    public enum LoadPos
    {
        main = 0x1,
        back = 0x2,
        no = 0x3,
    }



    public WeaponData(int _id)
    {
        id = _id;
    }
    public static string[] typeAttrNames = new string[4] {"枪械伤害", "弹夹容量", "换弹时间", "暴击几率"};
    public static float[] typeAttrValues = new float[8]{1200, 1, 100, 5,
        800, 0.1f,10,150};

    public int Star
    {
        get
        {
            // A stored 0 means not yet read, so the config's star is fetched on demand; if that
            // config star is also 0 the lookup repeats on each read.
            if (_star == 0)
            {
                _star = GetCfg().star;
            }
            return _star;
        }
        set
        {
            // Setting the star recomputes damage, firepower and aptitude at once so the caches
            // follow the new level.
            _star = value;
            UpdateDmgHuoLi();
        }
    }
    public int huolizhi
    {
        get
        {
            // 0 marks an empty cache; UpdateDmgHuoLi fills it together with damage and aptitude.
            if (_huolizhi == 0)
            {
                UpdateDmgHuoLi();
            }
            return _huolizhi;
        }
    }

    public bool isBroken
    {
        get { return _isBroken; }
        set { _isBroken = value; UpdateDmgHuoLi(); }
    }
    public int type
    {
        get { return GetCfg().type; }
    }
    public int ammunition
    {
        get { return GetCfg().ammunition; }
    }
    public int loadtime
    {
        get { return GetCfg().loadTime; }
    }
    public int criticalHit
    {
        get { return GetCfg().criticalHit; }
    }

    // 其它调用处使用的名字
    public int weaponType { get { return type; } }
    public int harm { get { return dmg; } }
    public int ammoNumber { get { return clipSize; } }
    public float fireTime { get { return GetCfg().att_speed; } }
    public bool isBackLoad { get { return loadPos == (int)LoadPos.back; } }
    // 排序用的火力值
    public int mCaliberValue { get { return huolizhi; } }
    // 商店展示用
    public static int DefaultShowPrice = 0;
    public int showPrice;
    public bool noCanClick;

    public static int[] lowAptitudeNum = new int[] { 140, 340, 700, 1200, 100000 };
    public static int[] highAptitudeNum = new int[] { 700, 1300, 1800, 2500, 150000 };

    public static int fullStarCount = 5;
    public bool IsFullStar()
    {
        // With the default fullStarCount of 5, stars 5 and above count as full; MaxStar changes
        // this for every weapon.
        return Star >= fullStarCount;
    }

    public bool IfCanBreakCfg()
    {
        WeaponGrowCfg growCfg = ArsenalGrowCfgMag.GetInstance().GetGrowCfg(id);
        if (growCfg == null)
        {
            return false;
        }
        // breakCost is read as an item id and a count, so anything but two entries makes this
        // return false.
        if (growCfg.breakCost.Count == 2)
        {
            return true;
        }
        return false;
    }


    public bool CanMake(bool tipError = true)
    {
        // CanMake defaults tipError to true, so a coin shortfall fails it unless false is passed.
        return CheckMake(tipError).errorCode == WeaponConditionCheck.success;
    }
    public WeaponGrowCheck CheckMake(bool tipError = true)
    {
        WeaponGrowCheck check = new WeaponGrowCheck();
        check.errorCode = WeaponConditionCheck.success;
        // Checks run in this order and stop at the first failure: already owned, missing or
        // malformed grow config, make cards, fragments, then coins. A shortage also reports the
        // item id and how many more are needed.
        if (buyFlag)
        {
            check.errorCode = WeaponConditionCheck.already;
            return check;
        }
        WeaponGrowCfg growCfg = ArsenalGrowCfgMag.GetInstance().GetGrowCfg(id);
        if (growCfg == null)
        {
            check.errorCode = WeaponConditionCheck.other;
            return check;
        }
        if (growCfg.makeCost.Count != 2)
        {
            check.errorCode = WeaponConditionCheck.other;
            return check;
        }
        if (growCfg.fragCost.Count != 2)
        {
            check.errorCode = WeaponConditionCheck.other;
            return check;
        }
        // GetPropData never returns null and may register a zero-count entry, so a player holding
        // none reads as 0; with makeCost [card, 3] and 1 held, dif is 2.
        int num1 = PropManager.GetInstance().GetPropData(growCfg.makeCost[0]).num;
        if (num1 < growCfg.makeCost[1])
        {
            check.errorCode = WeaponConditionCheck.makecard;
            check.prop = growCfg.makeCost[0];
            check.dif = growCfg.makeCost[1] - num1;
            return check;
        }

        int num2 = PropManager.GetInstance().GetPropData(growCfg.fragCost[0]).num;
        if (num2 < growCfg.fragCost[1])
        {
            check.errorCode = WeaponConditionCheck.frag;
            check.prop = growCfg.fragCost[0];
            check.dif = growCfg.fragCost[1] - num2;
            return check;
        }

        // With tipError false a coin shortfall is not reported and the check passes, which is how
        // CanHandle calls it.
        if (Charge.coin < growCfg.coinCost)
        {
            if (tipError)
            {
                check.errorCode = WeaponConditionCheck.coin;
                check.prop = PropCfgMag.coin; ;
                check.dif = growCfg.coinCost - Charge.coin;
                return check;
            }
        }
        return check;
    }

    public void PayMake()
    {
        // Subtracts the costs CheckMake tested without checking again; DelProp changes nothing for
        // an item held short, while coins are subtracted regardless.
        WeaponGrowCfg growCfg = ArsenalGrowCfgMag.GetInstance().GetGrowCfg(id);
        PropManager.GetInstance().DelProp(growCfg.makeCost[0], growCfg.makeCost[1]);
        PropManager.GetInstance().DelProp(growCfg.fragCost[0], growCfg.fragCost[1]);
        Charge.coin -= growCfg.coinCost;
    }




    public bool CanUpStar()
    {
        return CheckUpStar().errorCode == WeaponConditionCheck.success;
    }
    public WeaponGrowCheck CheckUpStar()
    {
        WeaponGrowCheck check = new WeaponGrowCheck();
        check.errorCode = WeaponConditionCheck.success;
        // Star-up needs an owned weapon below full star and a grow config, then enough coins and
        // energy for the cost at the current star, with coins checked first.
        if (!buyFlag)
        {
            check.errorCode = WeaponConditionCheck.havenot;
            return check;
        }
        if (IsFullStar())
        {
            check.errorCode = WeaponConditionCheck.already;
            return check;
        }
        WeaponGrowCfg growCfg = ArsenalGrowCfgMag.GetInstance().GetGrowCfg(id);
        if (growCfg == null)
        {
            check.errorCode = WeaponConditionCheck.other;
            return check;
        }

        List<int> cost = GetUpStarCost(growCfg, Star);
        int coin = cost[0];
        if (Charge.coin < coin)
        {
            check.errorCode = WeaponConditionCheck.coin;
            check.prop = PropCfgMag.coin;
            check.dif = coin - Charge.coin;
            return check;
        }
        int energy = cost[1];
        if (Charge.energy < energy)
        {
            check.errorCode = WeaponConditionCheck.energy;
            check.prop = PropCfgMag.energy;
            check.dif = energy - Charge.energy;
            return check;
        }
        return check;
    }

    public static List<int> GetUpStarCost(WeaponGrowCfg growCfg, int star)
    {
        List<int> cost = new List<int>();
        // Both costs grow by 1.5 per star and are truncated: starCoinCost 100 at star 2 gives 225
        // coins, and at star 3 gives 337.
        int coin = (int)(growCfg.starCoinCost * Mathf.Pow(1.5f, star));
        int energy = (int)(growCfg.energyCost * Mathf.Pow(1.5f, star));
        if (star == 0)
        {
            // For the four listed roleIds the energy cost is 0 at stars 0 and 1, and roleId
            // 1020001 also pays no coins at star 0.
            if (growCfg.roleId == 1020001 || growCfg.roleId == 1020005 || growCfg.roleId == 1020003 || growCfg.roleId == 1020004)
            {
                energy = 0;
                if (growCfg.roleId == 1020001)
                {
                    coin = 0;
                }
            }
        }
        if (star == 1)
        {
            if (growCfg.roleId == 1020001 || growCfg.roleId == 1020005 || growCfg.roleId == 1020003 || growCfg.roleId == 1020004)
            {
                energy = 0;
            }
        }
        cost.Add(coin);
        cost.Add(energy);
        return cost;
    }

    public void PayUpStar()
    {
        WeaponGrowCfg growCfg = ArsenalGrowCfgMag.GetInstance().GetGrowCfg(id);
        // Uses the cost for the star held before the upgrade, so call this before raising Star;
        // CheckUpStar priced it the same way.
        List<int> cost = GetUpStarCost(growCfg, Star);
        Charge.coin -= cost[0];
        Charge.energy -= cost[1];
    }



    public bool CanBreak(bool tipError = true)
    {
        return CheckBreak(tipError).errorCode == WeaponConditionCheck.success;
    }
    public WeaponGrowCheck CheckBreak(bool tipError = true)
    {
        WeaponGrowCheck check = new WeaponGrowCheck();
        check.errorCode = WeaponConditionCheck.success;
        // Breaking requires ownership, full star and not yet broken, then a two-entry breakCost
        // and enough break items. Enough coinCost2 coins are also required when tipError is true.
        if (!buyFlag)
        {
            check.errorCode = WeaponConditionCheck.havenot;
            return check;
        }
        if (!IsFullStar())
        {
            check.errorCode = WeaponConditionCheck.notfullstar;
            return check;
        }
        if (isBroken)
        {
            check.errorCode = WeaponConditionCheck.already;
            return check;
        }
        WeaponGrowCfg growCfg = ArsenalGrowCfgMag.GetInstance().GetGrowCfg(id);
        if (growCfg == null)
        {
            check.errorCode = WeaponConditionCheck.other;
            return check;
        }
        if (growCfg.breakCost.Count != 2)
        {
            check.errorCode = WeaponConditionCheck.other;
            return check;
        }
        PropData propData = PropManager.GetInstance().GetPropData(growCfg.breakCost[0]);
        if (propData == null)
        {
            check.errorCode = WeaponConditionCheck.other;
            return check;
        }
        int num = propData.num;
        if (num < growCfg.breakCost[1])
        {
            check.errorCode = WeaponConditionCheck.breakcard;
            check.prop = growCfg.breakCost[0];
            check.dif = growCfg.breakCost[1] - num;
            return check;
        }
        int coin = growCfg.coinCost2;
        if (coin > Charge.coin)
        {
            if (tipError)
            {
                check.errorCode = WeaponConditionCheck.coin;
                check.prop = PropCfgMag.coin;
                check.dif = coin - Charge.coin;
                return check;
            }
        }
        return check;
    }
    public bool CanHandle()
    {
        // Make and break ignore coin shortfalls here, so true can mean an action that still needs
        // more coins; star-up checks coins.
        return CanUpStar() || CanMake(false) || CanBreak(false);
    }
    public void PayBreak()
    {
        WeaponGrowCfg growCfg = ArsenalGrowCfgMag.GetInstance().GetGrowCfg(id);
        // As with PayMake, nothing is re-checked; a short break item count is left unchanged by
        // DelProp while coinCost2 is still subtracted.
        PropManager.GetInstance().DelProp(growCfg.breakCost[0], growCfg.breakCost[1]);
        int coin = growCfg.coinCost2;
        Charge.coin -= coin;
    }

    public void UpdateDmgHuoLi()
    {
        // Only a broken weapon applies the config's aptitudeBouns multiplier; otherwise the factor
        // stays 1, and ComputeDamage and ComputeHuoLiZhi also force it to 1 when not broken.
        float cfgAptitude = 1;
        if (isBroken)
        {
            cfgAptitude = GetCfg().aptitudeBouns;
        }
        else
        {
            cfgAptitude = 1;
        }
        float weaponBasicDmg = GetCfg().dmg;
        _dmg = WeaponData.ComputeDamage(weaponBasicDmg, Star, type, isBroken, cfgAptitude);
        _huolizhi = ComputeHuoLiZhi(GetCfg().baseHuolizhi, Star, isBroken, cfgAptitude);
        // GetAptitude receives Star as its index argument.
        gunAptitude = GetAptitude(GetCfg().aptitude, Star, isBroken);
    }

    public int dmg
    {
        get
        {
            if (_dmg == 0)
            {
                UpdateDmgHuoLi();
            }
            return _dmg;
        }
    }
    public float sensitivity
    {
        get{ return GetCfg().sensitivity; }
    }
    public float lightBarrage
    {
        get { return GetCfg().lightInterval; }
    }
    public int clipSize
    {
        get { return GetCfg().clipSize; }
    }
    public float dangMoveForwardSpeed
    {
        get { return GetCfg().MoveForwardSpeed; }
    }
    public float dangMoveHorizontalSpeed
    {
        get { return GetCfg().MoveHorizontalSpeed; }
    }
    public float LightBrokenProbability
    {
        get
        {
            int tmp_num = isBroken?1:0;
            // Each star, plus one more when broken, adds 0.01 to the config base, capped at 0.09.
            // Star 3 broken with base 0.02 gives 0.06, and star 5 broken with base 0.05 would give
            // 0.11 and returns 0.09.
            float rate = (Star+tmp_num)*0.01f + GetCfg().lightBrokenProbabilityBase;
            if(rate > 0.09f) rate = 0.09f;
            return rate; 
        }
    }
    public float lightBrokenProbabilityBase
    {
        get { return GetCfg().lightBrokenProbabilityBase; }
    }
    public float heavyProbability
    {
        get { return GetCfg().heavyProbability; }
    }

    public string name
    {
        get { return GetCfg().name; }
    }
    public string desc
    {
        get { return GetCfg().desc; }
    }
    public string caliber
    {
        get { return GetCfg().caliber; }
    }
    public string granenadeLen
    {
        get { return GetCfg().grenadeLen; }
    }
    public string wheelBase
    {
        get { return GetCfg().wheelBase; }
    }

    public List<float> getAttrNumList(WeaponData data)
    {
        // Reads the four values from the data argument, not from this weapon, in the order damage,
        // clip size, forward speed, light-break probability.
        List<float> attrs = new List<float>();
        attrs.Add(data.dmg);
        attrs.Add(data.clipSize);
        attrs.Add(data.dangMoveForwardSpeed);
        attrs.Add(data.LightBrokenProbability);

        return attrs;
    }
    public WeaponCfgData GetCfg()
    {
        // The config is looked up again on every call rather than stored, so the stat getters
        // reflect the manager's current data.
        WeaponCfgData weaponCfg = PlayerWeaponDataManager.GetInstance().getWeaponCfgById(id);
        return weaponCfg;
    }

    public static int ComputeDamage(float weaponBasicDmg, int star, int type, bool isBroken = false, float cfgAptitude = 1)
    {
        // Breaking counts as one extra star; the aptitude factor only applies when broken.
        if (isBroken)
        {
            star++;
        }
        else
        {
            cfgAptitude = 1;
        }
        if (type == 1)
        {
            // Type 1 example: base 10, star 2, not broken gives (13*13*1.2+20)*1.3 = 289.64,
            // truncated to 289.
            return (int)((((weaponBasicDmg + star + 1) * (weaponBasicDmg + star + 1) * 1.2f + 20) * (1.2f + star * 0.05f)) * cfgAptitude);
        }
        else
        {
            // Other types scale by 1.3 and multiply by 5, with the star factor shrinking by 0.05
            // per star: base 10, star 2 gives (169*1.3+20)*1.2*5 = 1438.2, so 1438.
            return (int)((((weaponBasicDmg + star + 1) * (weaponBasicDmg + star + 1) * 1.3f + 20) * (1.3f - star * 0.05f)) * 5 * cfgAptitude);
        }
    }

    public static int ComputeHuoLiZhi(float baseHuolizhi, int star, bool isBroken = false, float cfgAptitude = 1)
    {
        if (isBroken)
        {
            star++;
        }
        else
        {
            cfgAptitude = 1;
        }
        // Firepower grows by 17% per star: base 100 at star 2 gives 100*1.17^2 = 136.89, truncated
        // to 136.
        float tmp_huolizhi = baseHuolizhi * Mathf.Pow(1.17f, star) * cfgAptitude;
        return (int)tmp_huolizhi;
    }

    public static int GetAptitude(List<int> aptitude, int type, bool isBroken = false)
    {
        // A seventh entry is used only for broken weapons. Otherwise the star picks an entry, and
        // a star outside the list yields 1: star 3 reads entry 3, while star 9 in a six-entry list
        // gives 1.
        if (isBroken && aptitude.Count == 7)
        {
            return aptitude[6];
        }
        else
        {
            if ((type < 0) || (type > aptitude.Count - 1))
            {
                return 1;
            }
            else
            {
                return aptitude[type];
            }
        }
    }
    private static int GetAptIndex(int power, int[] values)
    {
        for (int i = 0; i < values.Length; i++)
        {
            if (power < values[i])
            {
                return i + 1;
            }
        }
        return values.Length;
    }
    
    // The laser's and the sniper's names for damage, fire interval and clip
    public int shootDamage { get { return harm; } }
    public float cold { get { return fireTime; } }
    public float weaponShootColdTime { get { return fireTime; } }
    public int bulletUniversalCount { get { return ammoNumber; } }
    public int maxAmmo { get { return ammoNumber; } }
    // The arsenal's and the shop's names for these
    public bool inBreakStatus { get { return isBroken; } set { isBroken = value; } }
    /// <summary>
    /// Setting starNum or levelNum goes through Star, so the cached damage, firepower and aptitude
    /// are recomputed.
    /// </summary>
    public int starNum { get { return Star; } set { Star = value; } }
    public int levelNum { get { return Star; } set { Star = value; } }
    public int power { get { return huolizhi; } }
    public int powerValue { get { return huolizhi; } }
    public int powGain { get { return huolizhi; } }
    public string weaponName { get { return name; } }
    public static int MaxStar { get { return fullStarCount; } set { fullStarCount = value; } }
    public static string[] listAttr { get { return typeAttrNames; } set { typeAttrNames = value; } }
    public static string[] tipText { get { return typeAttrNames; } set { typeAttrNames = value; } }
    public static string[] m_attrName { get { return typeAttrNames; } set { typeAttrNames = value; } }
    public int price { get { return GetCfg().coinPirce; } }
    // The level card's name for the gun's firepower (火力)
    public int weaponAttack { get { return huolizhi; } }
}
