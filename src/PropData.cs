/*
 * Describes items in two forms: PropCfgData is one configured item entry, and PropData is a held
 * item id with a count. PropData's static AddToPlayer and CurPlayerNum route by id. Fixed ids map
 * onto Charge counters, and other ids go to the weapon manager or to PropManager's saved item
 * list. Names and descriptions are fetched from PropManager's config each time they are read.
 */
using UnityEngine;
using System;

public class PropCfgData
{
    public int propid;
    public int type;
    public string name;
    public int coinPirce;
    public int gemPirce;
    public string des;
    public int aptitude;
    public int showNum;//商店控件使用属性

    // 其他调用处的名字
    public int mptype { get { return type; } set { type = value; } }
    /// <summary>
    /// Each alias property reads and writes the field it wraps, so cost and price_silver both
    /// change coinPirce.
    /// </summary>
    public int id { get { return propid; } set { propid = value; } }
    public int count { get { return showNum; } set { showNum = value; } }
    public int price_silver { get { return coinPirce; } set { coinPirce = value; } }
    public int cost { get { return coinPirce; } set { coinPirce = value; } }
}

[System.Serializable]
public class PropData
{
    public enum SpecialPropId 
    {
        coin = 10201,
        energy = 10202,
        achieve = 10203,
        medical = 10501,
        shoulei = 10502,
        rocket = 10503,
        jumplevel = 10504,
    }

    static public int[] karWeight = { 400, 600,500};
    public int id;
    public int num;
    public int weight;
    public int price;

    public string curName
    {
        get 
        {
            // Returns an empty string rather than null when the id has no config entry, so callers
            // always get a non-null string.
            PropCfgData cfg = GetCfg();
            if (cfg != null)
            {
                return cfg.name;
            }
            return string.Empty;
        }
    }

    public string desText 
    {
        get
        {
            PropCfgData cfg = GetCfg();
            if (cfg != null)
            {
                return cfg.des;
            }
            return string.Empty;
        }
    }

    public string name { get { return curName; } }
    public string propname { get { return curName; } }
    public string NameInfo { get { return curName; } }

    public PropData()
    {
    }

    public PropData(int propid)
    {
        id = propid;
        // Fills num from the player's current holding, so this constructor reads Charge or
        // PropManager at construction time.
        GetPlayerNum();
    }

    public PropData(int propid, int num)
    {
        this.id = propid;
        this.num = num;
    }

    public void AddToPlayer()
    {
        AddToPlayer(id,num);
    }
    
    public static void AddToPlayer(int id,int num)
    {
        // Ids 10501 to 10504 match the medical, shoulei, rocket and jumplevel values of
        // SpecialPropId and add straight onto Charge counters.
        if(id == 10502)
        {
            Charge.shoulei += num;
        }
        else if (id == 10503)
        {
            Charge.rocket += num;
        }
        else if (id == 10501)
        {
            Charge.medical += num;
        }
        else if (id == 10504)
        {
            Charge.jumplevel += num;
        }
        else if(id == (int)SpecialPropId.coin)
        {
            Charge.coin += num;
        }
        else if (id == (int)SpecialPropId.energy)
        {
            Charge.energy += num;
        }
        else if (id == (int)SpecialPropId.achieve)
        {
            Charge.achieve += num;
        }
        else
        {
            // A weapon id adds one new WeaponData and ignores num; anything else goes to
            // PropManager.AddProp, which drops ids lacking an item config and saves otherwise.
            WeaponCfgData weapData = PlayerWeaponDataManager.GetInstance().getWeaponCfgById(id);
            if (weapData != null)
            {
                PlayerWeaponDataManager.GetInstance().addWeapon(new WeaponData(id));
            }
            else
            {
                PropManager.GetInstance().AddProp(id, num);
            }
            
        }
        
    }

    public void GetPlayerNum()
    {
        num = CurPlayerNum();
    }

    public int CurPlayerNum()
    {
        // Mirrors the routing in AddToPlayer, so a new Charge-backed id must be added to both
        // chains.
        if (id == 10502)
        {
            return Charge.shoulei;
        }
        else if (id == 10503)
        {
            return Charge.rocket;
        }
        else if (id == 10501)
        {
            return Charge.medical;
        }
        else if (id == 10504)
        {
            return Charge.jumplevel;
        }
        else if (id == (int)SpecialPropId.coin)
        {
            return Charge.coin;
        }
        else if (id == (int)SpecialPropId.energy)
        {
            return Charge.energy;
        }
        else if (id == (int)SpecialPropId.achieve)
        {
            return Charge.achieve;
        }
        else
        {
            // GetPropData returns a zero-count entry for unheld ids and registers it in
            // PropManager's list when a config exists, so this read can grow that list.
            PropData propData = PropManager.GetInstance().GetPropData(id);
            if (propData != null)
            {
                return propData.num;
            }
        }
        return 0;
    }

    public PropCfgData GetCfg()
    {
        return PropManager.GetInstance().GetCfg(id);
    }

    // The prepare shop's medkit price list is the class's one static price-sized array
    static public int[] prices { get { return karWeight; } set { karWeight = value; } }
}
