using UnityEngine;

/// <summary>
/// 推送礼包的数据：每个礼包是否已买过（1 = 已买，存在PlayerPrefs里），以及买后是否展示礼包武器。
/// 同一个礼包在各处用了不同的名字，其他名字都指向同一个值。
/// </summary>
public class TuisongData {
    // 超值礼包(czLB)，只卖一次
    public static int todayUnlockPropTips { get { return PlayerPrefs.GetInt("TuisongCZLB", 0); } set { PlayerPrefs.SetInt("TuisongCZLB", value); } }
    /// <summary>
    /// Every name in a group reads and writes one PlayerPrefs key, giving 0 when unset. Renaming a
    /// key would lose stored purchases.
    /// </summary>
    public static int IsFirstBuyBao { get { return todayUnlockPropTips; } set { todayUnlockPropTips = value; } }
    public static int tsType { get { return todayUnlockPropTips; } set { todayUnlockPropTips = value; } }

    // 土豪金礼包(thGold)
    public static int Gold_Package_BuyTime { get { return PlayerPrefs.GetInt("TuisongGold", 0); } set { PlayerPrefs.SetInt("TuisongGold", value); } }
    /// <summary>
    /// cpm, goldPackageState, unlockJishouliuGift and GoldGiftShowNum share the TuisongGold key, so
    /// a write through any changes all.
    /// </summary>
    public static int cpm { get { return Gold_Package_BuyTime; } set { Gold_Package_BuyTime = value; } }
    public static int goldPackageState { get { return Gold_Package_BuyTime; } set { Gold_Package_BuyTime = value; } }
    public static int unlockJishouliuGift { get { return Gold_Package_BuyTime; } set { Gold_Package_BuyTime = value; } }
    public static int GoldGiftShowNum { get { return Gold_Package_BuyTime; } set { Gold_Package_BuyTime = value; } }

    // 土豪银礼包(thSilver)
    public static int sil_buytime { get { return PlayerPrefs.GetInt("TuisongSilver", 0); } set { PlayerPrefs.SetInt("TuisongSilver", value); } }
    /// <summary>
    /// ࠏ, yinPackageState, unlockXingyouGift and WeaponPanelShowNum share the TuisongSilver key
    /// with sil_buytime.
    /// </summary>
    public static int ࠏ { get { return sil_buytime; } set { sil_buytime = value; } }
    public static int yinPackageState { get { return sil_buytime; } set { sil_buytime = value; } }
    public static int unlockXingyouGift { get { return sil_buytime; } set { sil_buytime = value; } }
    public static int WeaponPanelShowNum { get { return sil_buytime; } set { sil_buytime = value; } }

    // 能量礼包(energyLB)
    public static int Energy_Package_BuyTime { get { return PlayerPrefs.GetInt("TuisongEnergy", 0); } set { PlayerPrefs.SetInt("TuisongEnergy", value); } }
    public static int ࠅ { get { return Energy_Package_BuyTime; } set { Energy_Package_BuyTime = value; } }
    public static int energyPackageState { get { return Energy_Package_BuyTime; } set { Energy_Package_BuyTime = value; } }

    // 商店买金礼包/银礼包后，付费成功时展示礼包武器
    public static bool yinflag;
    /// <summary>
    /// These two flags are plain statics, not saved, so they return to false each time the process
    /// starts.
    /// </summary>
    public static bool needshow { get { return yinflag; } set { yinflag = value; } }
    public static bool randFlag;
    public static bool syneedshow { get { return randFlag; } set { randFlag = value; } }
}
