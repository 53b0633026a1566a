/*
 * Loads weapon growth costs from the "gungrow" JSON resource into a single shared list and looks
 * them up by id. WeaponGrowCfg holds, for each id, the coin and energy costs and the item id lists
 * for making, star upgrades and breaking. Its properties are extra names over those same fields,
 * so setting any one of them changes what the others read. GetInstance creates the one
 * ArsenalGrowCfgMag on first use, LoadCfgInfo fills its list, and GetGrowCfg searches that list,
 * so a lookup made before loading returns null.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class WeaponGrowCfg
{
    public int id;
    public int makeCoin;
    public int makeEnergy;
    public List<int> cardList;
    public List<int> fragList;

    public int upStarCoin;
    public int upStarEnergy;

    public int breakCoin;
    public int breakEnergy;
    public List<int> breakCardList;

    // 其它调用处使用的名字
    public int roleId { get { return id; } set { id = value; } }
    public List<int> makeCost { get { return cardList; } set { cardList = value; } }
    public List<int> fragCost { get { return fragList; } set { fragList = value; } }
    public List<int> breakCost { get { return breakCardList; } set { breakCardList = value; } }
    /// <summary>
    /// needItems, breakCost and breakCard all read and write breakCardList.
    /// </summary>
    public List<int> needItems { get { return breakCardList; } set { breakCardList = value; } }
    public int coinCost { get { return makeCoin; } set { makeCoin = value; } }
    public int starCoinCost { get { return upStarCoin; } set { upStarCoin = value; } }
    /// <summary>
    /// energyCost maps to upStarEnergy, not to makeEnergy or breakEnergy.
    /// </summary>
    public int energyCost { get { return upStarEnergy; } set { upStarEnergy = value; } }
    public int coinCost2 { get { return breakCoin; } set { breakCoin = value; } }
    // The arsenal's names for these
    public List<int> makeCard { get { return cardList; } set { cardList = value; } }
    public List<int> makeFrag { get { return fragList; } set { fragList = value; } }
    public List<int> breakCard { get { return breakCardList; } set { breakCardList = value; } }
}
public class ArsenalGrowCfgMag
{
    private static ArsenalGrowCfgMag mGetInstance = null;
    List<WeaponGrowCfg> growCfgList = new List<WeaponGrowCfg>();

    public ArsenalGrowCfgMag() { }

    public static ArsenalGrowCfgMag GetInstance()
    {
        if (mGetInstance == null)
        {
            mGetInstance = new ArsenalGrowCfgMag();
        }
        return mGetInstance;
    }

    public void LoadCfgInfo()
    {
        // A non-empty list means the file was already loaded, so repeat calls do nothing. A file
        // with zero entries leaves the list empty, and it is read again on the next call.
        if (growCfgList.Count != 0)
        {
            return;
        }
        var targetFile = Resources.Load("gungrow") as TextAsset;
        JsonData jd = JsonMapper.ToObject(targetFile.text);
        int count = jd.Count;
        for (int i = 0; i < count; i++)
        {
            JsonData jdOne = jd[i];
            WeaponGrowCfg cfg = new WeaponGrowCfg();
            cfg.id = jdOne["id"].ValueAsInt();
            cfg.makeCoin = jdOne["makecoin"].ValueAsInt();
            cfg.makeEnergy = jdOne["makeenergy"].ValueAsInt();
            // The card, fragment and break-card fields go through TaskCfgManager.AnalyString to
            // become int lists; the other fields are read as single ints.
            cfg.cardList = TaskCfgManager.AnalyString(jdOne["makecard"]);
            cfg.fragList = TaskCfgManager.AnalyString(jdOne["makefrag"]);
            cfg.upStarCoin = jdOne["starcoin"].ValueAsInt();
            cfg.upStarEnergy = jdOne["starenergy"].ValueAsInt();
            cfg.breakCoin = jdOne["breakcoin"].ValueAsInt();
            cfg.breakEnergy = jdOne["breakenergy"].ValueAsInt();
            cfg.breakCardList = TaskCfgManager.AnalyString(jdOne["breakcard"]);
            growCfgList.Add(cfg);
        }
    }

    /// <summary>
    /// Returns the first entry whose id matches, so with duplicate ids in the file the later
    /// entries are never returned; returns null when nothing matches.
    /// </summary>
    public WeaponGrowCfg GetGrowCfg(int inId)
    {
        for (int i = 0; i < growCfgList.Count; i++)
        {
            if (growCfgList[i].id == inId)
            {
                return growCfgList[i];
            }
        }
        return null;
    }
}
