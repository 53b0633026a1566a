using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The energy lottery's table (Resources/EnergyBoom): the tier rates, the rates of the ten-draw's extra prize, and
/// the prizes of each tier. Read the same way as CoinBoomManager's.
/// </summary>
public static class EnergyBoomManager
{
    public static Dictionary<int, float> typeRate = new Dictionary<int, float>();
    public static Dictionary<int, float> extraRate = new Dictionary<int, float>();
    public static Dictionary<int, List<EnergyBoom>> boomDict = new Dictionary<int, List<EnergyBoom>>();
    public static Dictionary<int, List<EnergyBoomExtra>> extraDict = new Dictionary<int, List<EnergyBoomExtra>>();

    /// <summary>
    /// Loads the tier rates and the prizes once; a second call does nothing while the prizes are there.
    /// </summary>
    public static void LoadInfo()
    {
        if (boomDict.Count != 0)
        {
            return;
        }
        LitJson.JsonData table = CoinBoomManager.LoadTable("EnergyBoom");
        CoinBoomManager.ReadRate(table["typeRate"], typeRate);
        CoinBoomManager.ReadRows(table["boom"], boomDict, row =>
        {
            EnergyBoom eb = new EnergyBoom();
            CoinBoomManager.ReadRow(row, out eb.propId, out eb.randomNum, out eb.NumA, out eb.NumB, out eb.NumC);
            return eb;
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
        LitJson.JsonData table = CoinBoomManager.LoadTable("EnergyBoom");
        CoinBoomManager.ReadRate(table["extraRate"], extraRate);
        CoinBoomManager.ReadRows(table["extra"], extraDict, row =>
        {
            EnergyBoomExtra eb = new EnergyBoomExtra();
            CoinBoomManager.ReadRow(row, out eb.propId, out eb.randomNum, out eb.numA, out eb.numB, out eb.numC);
            return eb;
        });
    }
}
