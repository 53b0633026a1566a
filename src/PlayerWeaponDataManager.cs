using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PlayerWeaponDataManager {

    static public int DefaultMainWeapon = 1020003;
    static public int DefaultbackWeapon = 1020004;
    static public int defaultMainWeaponId { get { return DefaultMainWeapon; } set { DefaultMainWeapon = value; } }
    // 新手引导发放的副武器
    static public int targetEuqip { get { return DefaultbackWeapon; } set { DefaultbackWeapon = value; } }
    // 新手引导制造的M16
    static public int M16id = 1020001;


    /// <summary>
    /// Static, so the config table is shared by every instance, including copies read from storage.
    /// </summary>
    static public List<WeaponCfgData> mWeaponCfgDataList = new List<WeaponCfgData>();

    // instance
    private static PlayerWeaponDataManager mInstance = null;
    public List<WeaponData> _weaponList = new List<WeaponData>();

    static public PlayerWeaponDataManager GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new PlayerWeaponDataManager();
        }

        return mInstance;
    }

    public static void SaveData()
    {
        LocalDataManager.saveData<PlayerWeaponDataManager>(GetInstance(), null);
    }

    public WeaponData getWeaponById(int weaponID)
    {
        if (_weaponList == null || _weaponList.Count < 1)
        {
            return null;
        }

        for (int i = 0; i < _weaponList.Count; ++i)
        {
            if (_weaponList[i].id == weaponID)
            {
                return _weaponList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Looks through all configured weapons, so an unowned weapon comes back as a new WeaponData
    /// instead of null.
    /// </summary>
    public WeaponData GetWeaponByIdEx(int id)
    {
        List<WeaponData> vList = getAllWeapons();
        for (int i = 0; i < vList.Count; i++)
        {
            if (vList[i].id == id)
                return vList[i];
        }

        return null;
    }

    public WeaponCfgData getWeaponCfgById(int weaponID)
    {
        List<WeaponCfgData> weaponCfg = GetConfigWeapons();

        if (weaponCfg == null)
        {
            return null;
        }

        for (int i = 0; i < weaponCfg.Count; ++i)
        {
            if (weaponCfg[i].propid == weaponID)
            {
                return weaponCfg[i];
            }
        }

        return null;
    }

    public WeaponData getWeapon(WeaponData.LoadPos pos)
    {
        if (_weaponList == null || _weaponList.Count < 1)
        {
            return null;
        }

        for (int i = 0; i < _weaponList.Count; ++i)
        {
            if (_weaponList[i].loadPos == (int)pos)
            {
                return _weaponList[i];
            }
        }

        // Only a missing main slot is logged as an error; other slots may be empty.
        if (pos == WeaponData.LoadPos.main)
        {
            Debug.LogError("[playerweapondatamanager][getweapon]no main weapon!!");
        }

        return null;
    }

    public List<WeaponData> getPlayerWeapons()
    {
        return _weaponList;
    }

    public List<WeaponCfgData> GetConfigWeapons()
    {
        return mWeaponCfgDataList;
    }

    /// <summary>
    /// One entry per configured weapon, with the owned instance in place of the new one, then
    /// sorted by compareWeapon.
    /// </summary>
    public List<WeaponData> getAllWeapons()
    {
        List<WeaponCfgData> mlist = GetConfigWeapons();

        List<WeaponData> showlist = new List<WeaponData>();

        for (int i = 0; i < mlist.Count; ++i)
        {
            WeaponData weapon = new WeaponData(mlist[i].propid);
            showlist.Add(weapon);
        }

        List<WeaponData> haslist = getPlayerWeapons();

        for (int i = 0; i < showlist.Count; ++i)
        {
            for (int j = 0; j < haslist.Count; ++j)
            {
                if (haslist[j].id == showlist[i].id)
                {
                    showlist[i] = haslist[j];
                    break;
                }
            }
        }
        showlist.Sort(new System.Comparison<WeaponData>(compareWeapon));
        return showlist;
    }

    public List<WeaponData> GetSellWeapons()
    {
        List<WeaponData> allWeapons = getAllWeapons();
        List<WeaponData> sellWeapons = new List<WeaponData>();
        for (int i = 0; i < allWeapons.Count; ++i)
        {
            // The sellable set is this fixed list of ids.
            if (allWeapons[i].id == 1020002 || allWeapons[i].id == 1020006 || allWeapons[i].id == 1020007 || allWeapons[i].id == 1020010)
            {
                sellWeapons.Add(allWeapons[i]);
            }
        }

        return sellWeapons;
    }

    public List<WeaponData> GetShopShowWeapons()
    {
        List<WeaponData> allWeapons = getAllWeapons();
        List<WeaponData> ShowWeapons = new List<WeaponData>();
        for (int i = 0; i < allWeapons.Count; ++i)
        {
            if (allWeapons[i].IfCanBreakCfg())
            {
                // Fresh copies are built so the display flags do not touch owned instances.
                WeaponData w = new WeaponData(allWeapons[i].id);
                w.showPrice = WeaponData.DefaultShowPrice;
                w.noCanClick = true;
                w.isShowWeapon = true;
                ShowWeapons.Add(w);
            }
        }

        return ShowWeapons;
    }

    public List<WeaponData> getCustomTypeWeapon(int type = 0)
    {
        List<WeaponData> allWeapons = getAllWeapons();
        List<WeaponData> cutWeapons = new List<WeaponData>();
        // Type 0 means no filter and returns the whole list.
        if (type != 0)
        {
            for (int i = 0; i < allWeapons.Count; ++i)
            {
                if (allWeapons[i].weaponType == type)
                {
                    cutWeapons.Add(allWeapons[i]);
                }
            }
        }
        else
        {
            return allWeapons;
        }

        return cutWeapons;
    }

    public List<WeaponData> GetCanBreakWeapons()
    {
        List<WeaponData> allWeapons = getAllWeapons();
        List<WeaponData> cutWeapons = new List<WeaponData>();
        for (int i = 0; i < allWeapons.Count; ++i)
        {
            WeaponGrowCfg cfg = ArsenalGrowCfgMag.GetInstance().GetGrowCfg(allWeapons[i].id);
            if (cfg != null)
            {
                // Only grow configs that need exactly two items count as breakable.
                if (cfg.needItems.Count == 2)
                {
                    cutWeapons.Add(allWeapons[i]);
                }
            }
        }

        return cutWeapons;
    }

    public void addWeapon(WeaponData weapon)
    {
        if (weapon == null)
        {
            return;
        }

        for (int i = 0; i < _weaponList.Count; ++i)
        {
            if (_weaponList[i].id == weapon.id)
            {
                return;
            }
        }
        
        // buyFlag marks ownership and is used to sort owned weapons first.
        weapon.buyFlag = true;
        _weaponList.Add(weapon);

        // Logged only for a weapon added for the first time.
        TaskRecord.Instance.RecordData(TaskType.collectweapon, 0, 0, 0, 0);

        SaveData();
    }

    public void DelWeapon(int weaponid)
    {
        WeaponData weapon = getWeaponById(weaponid);
        if (weapon == null)
        {
            return;
        }

        for (int i = 0; i < _weaponList.Count; ++i)
        {
            if (_weaponList[i].id == weapon.id)
            {
                _weaponList.RemoveAt(i);
                break;
            }
        }
        
        SaveData();
    }



    public void loadWeapon(int weaponid, WeaponData.LoadPos pos)
    {
        WeaponData weapon = getWeaponById(weaponid);
        if (weapon == null)
        {
            return;
        }

        if (_weaponList == null || _weaponList.Count < 1)
        {
            return;
        }

        for (int i = 0; i < _weaponList.Count; ++i)
        {
            if (_weaponList[i].loadPos == (int)pos)
            {
                // Whatever weapon is in the target slot takes the slot this weapon came from, so
                // the two swap.
                _weaponList[i].loadPos = weapon.loadPos; // change place
                break;
            }
        }

        weapon.loadPos = (int)pos;

        // Globals are refreshed before saving and before GunManager is told about the change.
        UpdateGlWeaponData();

        SaveData();

        GunManager.bUpWeaponChanged = true;
    }

    public static void UpdateGlWeaponData()
    {
        WeaponData weaponMain = GetInstance().getWeapon(WeaponData.LoadPos.main);
        if (weaponMain != null)
        {
            // Global ids are the offset from 1020000; for example 1020003 gives 3. -1 means the
            // slot is empty.
            gl.ScreenWeaponID = weaponMain.id - 1020000;
            gl.ScreenWeaponIDOld = gl.ScreenWeaponID;
        }
        else
        {
            gl.ScreenWeaponID = -1;
        }

        WeaponData weaponBack = GetInstance().getWeapon(WeaponData.LoadPos.back);
        if (weaponBack != null)
        {
            gl.MirrorWeaponID = weaponBack.id - 1020000;

            if (weaponMain == null)
            {
                // With no main weapon, the old screen id falls back to the back weapon.
                gl.ScreenWeaponIDOld = gl.MirrorWeaponID;
            }
        }
        else
        {
            gl.MirrorWeaponID = -1;
        }
    }

    public void exchangeWeaponPos()
    {
        WeaponData weaponMain = getWeapon(WeaponData.LoadPos.main);
        WeaponData weaponBack = getWeapon(WeaponData.LoadPos.back);
        if (weaponMain != null)
        {
            // The first call already swaps both weapons; the second call swaps them back, so with
            // two weapons the net result depends on loadWeapon.
            loadWeapon(weaponMain.id, WeaponData.LoadPos.back);
        }
        if (weaponBack != null)
        {
            loadWeapon(weaponBack.id, WeaponData.LoadPos.main);
        }
    }

    public void BuyAndLoadWeapon(int id, WeaponData.LoadPos pos = WeaponData.LoadPos.no)
    {
        WeaponData mWeapon = getWeaponById(id);
        if (mWeapon == null)
        {
            WeaponData w = new WeaponData(id);
            if (w == null)
            {
                return;
            }
            addWeapon(w);     
        }

        // LoadPos.no buys the weapon without equipping it.
        if (pos == WeaponData.LoadPos.no)
        {
            return;
        }

        loadWeapon(id, pos);
    }

    /// <summary>
    /// Owned weapons first, then lower loadPos, then higher mCaliberValue.
    /// </summary>
    int compareWeapon(WeaponData d, WeaponData n)
    {
        if (d.buyFlag && !n.buyFlag)
        {
            return -1;
        }
        else if (!d.buyFlag && n.buyFlag)
        {
            return 1;
        }


        if (d.loadPos > n.loadPos)
        {
            return 1;
        }
        else if (d.loadPos < n.loadPos)
        {
            return -1;
        }

        if (d.mCaliberValue > n.mCaliberValue)
        {
            return -1;
        }
        else if (d.mCaliberValue < n.mCaliberValue)
        {
            return 1;
        }

        return 0;
    }

    public bool ifGetThisWeapon(int id)
    {
        if (_weaponList == null || _weaponList.Count < 1)
        {
            return false;
        }

        for (int i = 0; i < _weaponList.Count;++i )
        {
            if (_weaponList[i].id == id)
            {
                return true;
            }
        }
        return false;
    }

    void LoadCfgInfo()
    {
        if (mWeaponCfgDataList.Count != 0)
        {
            return;
        }

        TextAsset text = Resources.Load("weaponData") as TextAsset;

        LitJson.JsonData weaponData = LitJson.JsonMapper.ToObject(text.text);

        int count = weaponData.Count;
        

        // Shared static list; it is filled only when empty.
        mWeaponCfgDataList.Clear();

        for (int i = 0; i < count; ++i)
        {
            LitJson.JsonData data = weaponData[i];
            WeaponCfgData cfg = new WeaponCfgData();
            cfg.propid = data["id"].ValueAsInt();
            // propCount holds the id as text.
            cfg.propCount = cfg.propid.ToString();
            cfg.originalLevel = 0;
            cfg.newLevel = 1;
            cfg.huolizhi = data["huolizhi"].ValueAsInt();
            cfg.des = data["des"].ValueAsString();
            cfg.name = data["name"].ValueAsString();
            cfg.weaponType = data["type"].ValueAsInt();
            cfg.aptitude = TaskCfgManager.AnalyString((LitJson.JsonData)data["aptitude"].ValueAsString());
            cfg.coinPirce = data["gold_price"].ValueAsInt();
            cfg.gemPirce = data["diamond_price"].ValueAsInt();
            cfg.rmbPrice = data["rmb_price"].ValueAsInt();
            cfg.basicdata = (float)data["basicdata"].ValueAsDouble();
            cfg.chuantou = (float)data["chuantou"].ValueAsDouble();
            cfg.att_speed = (float)data["att_speed"].ValueAsDouble();
            cfg.danjia = data["danjia"].ValueAsInt();
            cfg.change_cd = (float)data["change_cd"].ValueAsDouble();
            cfg.reaction = (float)data["reaction"].ValueAsDouble();
            cfg.crit = (float)data["crit"].ValueAsDouble();
            cfg.jingzhun = (float)data["jingzhun"].ValueAsDouble();
            cfg.caliber = data["caliber"].ValueAsString();
            cfg.gunlen = data["gunlen"].ValueAsString();
            cfg.weight = data["weight"].ValueAsString();
            cfg.breakdata = (float)data["breakdata"].ValueAsDouble();
            cfg.showPrice = 0;
            mWeaponCfgDataList.Add(cfg);

            // A new player, with Guider_Step below 1, gets the default main weapon in slot 1;
            // moving the step to 1 stops a second grant.
            if (cfg.propid == DefaultMainWeapon && GuiderManager.Guider_Step < 1)
            {
                WeaponData defaultWeapon = new WeaponData(cfg.propid);
                defaultWeapon.loadPos = 1;
                // addWeapon saves at once, which happens before LoadWeaponDataInfo runs.
                addWeapon(defaultWeapon);

                GuiderManager.Guider_Step = 1;
            }
        }
        Debuger.Log("weapon cfg num is " + mWeaponCfgDataList.Count);
    }

    public void Init()
    {
        // Config must come first because the default grant fills _weaponList, and the non-empty
        // list then makes LoadWeaponDataInfo skip loading the saved data.
        LoadCfgInfo();

        LoadWeaponDataInfo();

        UpdateGlWeaponData();

        ArsenalGrowCfgMag.GetInstance().LoadCfgInfo();
    }

    void LoadWeaponDataInfo()
    {
        // Any weapon already held in memory stops the saved list from being read.
        if (_weaponList.Count != 0)
        {
            return;
        }

        _weaponList.Clear();

        PlayerWeaponDataManager mWeaponDataManager = LocalDataManager.readData<PlayerWeaponDataManager>(null);

        if (mWeaponDataManager != null && mWeaponDataManager._weaponList != null)
        {
            _weaponList = mWeaponDataManager._weaponList;
        }
        else
        {
            Debug.LogError("[playerweapondatamanager] [loadweapondatainfo]  no temtest");
        }
    }

    public bool CanHandle()
    {
        List<WeaponData> weaponList = getAllWeapons();
        for (int i = 0; i < weaponList.Count; i++)
        {
            if (weaponList[i].CanHandle())
                return true;
        }
        return false;
    }

    public bool CanMake()
    {
        
        List<WeaponData> weaponList = getAllWeapons();
        for (int i = 0; i < weaponList.Count; i++)
        {
            if (weaponList[i].CanMake(true))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Checks owned weapons only, while CanHandle and CanMake check every configured weapon.
    /// </summary>
    public bool CanStar()
    {
        for (int i = 0; i < _weaponList.Count; ++i)
        {

            if (_weaponList[i].CanUpStar())
                return true;
        }
        return false;
    }

    public bool CanBreak()
    {
        for (int i = 0; i < _weaponList.Count; ++i)
        {

            if (_weaponList[i].CanBreak(true))
                return true;
        }
        return false;
    }

}

/// <summary>
/// One row of weaponData config.
/// </summary>
public class WeaponCfgData
{
    public int propid;
    public string propCount = string.Empty;
    public string name = "测试";
    public int weaponType;
    public int coinPirce;
    public int gemPirce;
    public int rmbPrice;
    public float basicdata;
    public float chuantou;
    public float att_speed;
    public int danjia;
    public float change_cd;
    public float reaction;
    public float crit;
    public float jingzhun;
    public int originalLevel;
    public int newLevel;
    public int huolizhi;
    public string des;
    public string caliber;
    public string gunlen;
    public string weight;
    public int showPrice;
    public List<int> aptitude;
    public float breakdata;

    // 其它调用处使用的名字
    public int type { get { return weaponType; } set { weaponType = value; } }
    public string desc { get { return des; } set { des = value; } }
    public int baseHuolizhi { get { return huolizhi; } set { huolizhi = value; } }
    public float aptitudeBouns { get { return breakdata; } set { breakdata = value; } }
    public float dmg { get { return basicdata; } set { basicdata = value; } }
    public int clipSize { get { return danjia; } set { danjia = value; } }
    public int ammunition { get { return danjia; } set { danjia = value; } }
    public float attk_speed { get { return att_speed; } set { att_speed = value; } }
    public string grenadeLen { get { return gunlen; } set { gunlen = value; } }
    public string wheelBase { get { return weight; } set { weight = value; } }
    // 属性表第三项"换弹时间"和第四项"暴击几率"
    public float MoveForwardSpeed { get { return change_cd; } set { change_cd = value; } }
    public float lightBrokenProbabilityBase { get { return crit; } set { crit = value; } }
    public int loadTime { get { return (int)change_cd; } }
    public int criticalHit { get { return (int)(crit * 100); } }
    // 表中没有的列
    public int star;
    public float sensitivity, lightInterval, MoveHorizontalSpeed, heavyProbability;
    // The HUD's name for the reload time
    public float repickTime { get { return change_cd; } set { change_cd = value; } }
    // The arsenal's and the shop's names for these
    public int baseHuoLiZhi { get { return huolizhi; } set { huolizhi = value; } }
    public int huoLiZhi { get { return huolizhi; } set { huolizhi = value; } }
    public float breakRate { get { return breakdata; } set { breakdata = value; } }
    public float extraHuoLiZhi { get { return breakdata; } set { breakdata = value; } }
    public List<int> aptitudes { get { return aptitude; } set { aptitude = value; } }
}
public class WeaponGrowCheck
{
    public WeaponConditionCheck wcc;
    public int nextid;
    public int price;

    public WeaponConditionCheck errorCode { get { return wcc; } set { wcc = value; } }
    public int prop { get { return nextid; } set { nextid = value; } }
    public int dif { get { return price; } set { price = value; } }
    // The arsenal's names for these
    public WeaponConditionCheck result { get { return wcc; } set { wcc = value; } }
    public int propId { get { return nextid; } set { nextid = value; } }
    public int needNum { get { return price; } set { price = value; } }
}
