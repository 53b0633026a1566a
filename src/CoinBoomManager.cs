using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The coin lottery's table (Resources/CoinBoom): the tier rates by draw count (first, second, third), the rates
/// of the ten-draw's extra prize, and the prizes of each tier. Tier 3 is the mystery item.
/// </summary>
public static class CoinBoomManager
{
    public static Dictionary<int, float> firstRate = new Dictionary<int, float>();
    public static Dictionary<int, float> secondRate = new Dictionary<int, float>();
    public static Dictionary<int, float> thirdRate = new Dictionary<int, float>();
    public static Dictionary<int, float> extraRate = new Dictionary<int, float>();
    public static Dictionary<int, List<CoinBoom>> boomDict = new Dictionary<int, List<CoinBoom>>();
    public static Dictionary<int, List<CoinBoomExtra>> extraDict = new Dictionary<int, List<CoinBoomExtra>>();

    /// <summary>
    /// Loads the tier rates and the prizes once; a second call does nothing while the prizes are there.
    /// </summary>
    public static void LoadInfo()
    {
        if (boomDict.Count != 0)
        {
            return;
        }
        LitJson.JsonData table = LoadTable("CoinBoom");
        ReadRate(table["firstRate"], firstRate);
        ReadRate(table["secondRate"], secondRate);
        ReadRate(table["thirdRate"], thirdRate);
        ReadRows(table["boom"], boomDict, row =>
        {
            CoinBoom cb = new CoinBoom();
            ReadRow(row, out cb.propId, out cb.randomNum, out cb.NumA, out cb.NumB, out cb.NumC);
            return cb;
        });
    }

    /// <summary>
    /// Loads the ten-draw's extra rates and prizes once.
    /// </summary>
    public static void LoadInfoEx()
    {
        if (extraDict.Count != 0)
        {
            return;
        }
        LitJson.JsonData table = LoadTable("CoinBoom");
        ReadRate(table["extraRate"], extraRate);
        ReadRows(table["extra"], extraDict, row =>
        {
            CoinBoomExtra cb = new CoinBoomExtra();
            ReadRow(row, out cb.propId, out cb.randomNum, out cb.numA, out cb.numB, out cb.numC);
            return cb;
        });
    }

    public static LitJson.JsonData LoadTable(string name)
    {
        TextAsset text = Resources.Load(name) as TextAsset;
        return LitJson.JsonMapper.ToObject(text.text);
    }

    /// <summary>
    /// A rate table: tier -> its share of the draws, the shares adding up to 1.
    /// </summary>
    public static void ReadRate(LitJson.JsonData data, Dictionary<int, float> rate)
    {
        rate.Clear();
        foreach (string key in data.Keys)
        {
            rate[int.Parse(key)] = (float)data[key].ValueAsDouble();
        }
    }

    /// <summary>
    /// Prize rows into the lists of their tiers, each prize made by read.
    /// </summary>
    public static void ReadRows<T>(LitJson.JsonData rows, Dictionary<int, List<T>> dict, System.Func<LitJson.JsonData, T> read)
    {
        for (int i = 0; i < rows.Count; ++i)
        {
            int tier = rows[i]["tier"].ValueAsInt();
            if (!dict.ContainsKey(tier))
            {
                dict[tier] = new List<T>();
            }
            dict[tier].Add(read(rows[i]));
        }
    }

    /// <summary>
    /// A prize row: the item id, its weight within the tier and the three amounts ("a_b_c").
    /// </summary>
    public static void ReadRow(LitJson.JsonData row, out int propId, out float randomNum, out int numA, out int numB, out int numC)
    {
        propId = row["id"].ValueAsInt();
        randomNum = (float)row["rate"].ValueAsDouble();
        List<int> num = TaskCfgManager.AnalyString(row["num"]);
        numA = num[0];
        numB = num[1];
        numC = num[2];
    }
}
