/*
 * Loads item configuration and the player's saved item counts into one shared instance and keeps
 * the counts persisted. Init reads the saved counts first, then the propcfg and Shopfragcfg JSON
 * resources. Each loader returns early once its list has entries, so repeated calls do nothing.
 * Only mPropList is serialized, so SaveData, called after each AddProp or successful DelProp,
 * stores counts while configs are reloaded from resources.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class PropManager 
{
    private static PropManager s_Instance = null;

    [System.NonSerialized]
    private List<PropCfgData> mPropCfgList = new List<PropCfgData>();
    [System.NonSerialized]
    public List<PropCfgData> mShopFragList = new List<PropCfgData>();

    public List<PropData> mPropList = new List<PropData>();

    public PropManager()
    {
    }

    public static PropManager GetInstance()
    {
        if (s_Instance == null)
        {
            s_Instance = new PropManager();
        }

        return s_Instance;
    }

    public void LoadCfgInfo()
    {
        if (mPropCfgList.Count != 0)
        {
            return;
        }

        TextAsset text = Resources.Load("propcfg") as TextAsset;

        LitJson.JsonData propCfgData = LitJson.JsonMapper.ToObject(text.text);

        int count = propCfgData.Count;

        mPropCfgList.Clear();

        for (int i=0;i<count;++i)
        {
            LitJson.JsonData data = propCfgData[i];
            PropCfgData cfg = new PropCfgData();
            cfg.propid = data["id"].ValueAsInt();
            cfg.type = data["type"].ValueAsInt();
            cfg.name = data["name"].ValueAsString();
            // The price field is parsed into integers; only an exactly two-value result is used,
            // first as the gem price and second as the coin price, otherwise both stay 0.
            List<int> moneyTypeAndPrice = TaskCfgManager.AnalyString(data["price"]);
            if (moneyTypeAndPrice.Count == 2)
            {
                cfg.gemPirce = moneyTypeAndPrice[0];
                cfg.coinPirce = moneyTypeAndPrice[1];
            }
            cfg.des = data["des"].ValueAsString();
            cfg.aptitude = data["aptitude"].ValueAsInt();
            mPropCfgList.Add(cfg);
        }
    }

    public void LoadShopFragCfgInfo()
    {
        if (mShopFragList.Count != 0)
        {
            return;
        }

        TextAsset text = Resources.Load("Shopfragcfg") as TextAsset;

        LitJson.JsonData propCfgData = LitJson.JsonMapper.ToObject(text.text);

        int count = propCfgData.Count;

        for (int i = 0; i < count; ++i)
        {
            LitJson.JsonData data = propCfgData[i];
            PropCfgData cfg = new PropCfgData();
            cfg.propid = data["id"].ValueAsInt();
            // Shop fragment entries reuse PropCfgData with only propid and showNum filled; name,
            // type and prices stay unset.
            cfg.showNum = data["num"].ValueAsInt();
            mShopFragList.Add(cfg);
        }
    }

    public void Init()
    {
        LoadPropDataInfo();

        LoadCfgInfo();

        LoadShopFragCfgInfo();
    }

    public void TestProp()
    {
        // Grants 30 of every configured item unless the held list already has as many entries as
        // there are configs.
        if (mPropList.Count == mPropCfgList.Count)
        {
            return;
        }

        for (int i = 0; i < mPropCfgList.Count; ++i)
        {
            AddProp(mPropCfgList[i].propid, 30);
        }
    }

    public PropCfgData GetCfg(int propid)
    {
        for (int i = 0; i < mPropCfgList.Count; ++i)
        {
            if (mPropCfgList[i].propid == propid)
            {
                return mPropCfgList[i];
            }
        }

        return null;
    }

    public PropData GetPropData(int id)
    {
        for (int i = 0; i < mPropList.Count; ++i)
        {
            if (mPropList[i].id == id)
            {
                return mPropList[i];
            }
        }

        PropData prop = new PropData();
        prop.id = id;
        prop.num = 0;
        
        // The new zero-count entry is stored only for configured ids and is not saved here; an
        // unknown id still gets a detached entry, so callers never receive null.
        PropCfgData propCfg = GetInstance().GetCfg(id);
        if (propCfg != null)
        {
            mPropList.Add(prop);
        }

        return prop;
    }

    private void LoadPropDataInfo()
    {
        if (mPropList.Count != 0)
        {
            return;
        }

        // Reads a whole saved PropManager and adopts just its item list; when nothing comes back
        // the list stays empty.
        PropManager manager = LocalDataManager.readData<PropManager>(null);

        if (manager != null && manager.mPropList != null)
        {
            mPropList = manager.mPropList;
        }
    }

    static public void SaveData()
    {
        LocalDataManager.saveData<PropManager>(GetInstance(), null);
    }

    public void AddProp(int propid, int num)
    {
        for (int i = 0; i < mPropList.Count; ++i)
        {
            if (mPropList[i].id == propid)
            {
                mPropList[i].num += num;
                SaveData();
                return;
            }
        }

        // Ids with no config entry are ignored and nothing is saved.
        PropCfgData propCfg = GetCfg(propid);
        if (propCfg == null)
        {
            return;
        }
        
        PropData prop = new PropData();
        prop.id = propid;
        prop.num = num;
        mPropList.Add(prop);
        SaveData();
    }

    public bool DelProp(int propid,int damount)
    {
        for (int i = 0; i < mPropList.Count; ++i)
        {
            // The first entry with this id must hold at least damount; otherwise nothing changes
            // and false is returned, e.g. holding 2 and asking for 3 fails.
            if (mPropList[i].id == propid && mPropList[i].num >= damount)
            {
                mPropList[i].num -= damount;
                SaveData();
                return true;
            }
        }
        return false;
    }
}
