/*
 * Turns payment results and setting strings that arrive on a persistent GameObject into game
 * state. paycode and its static twin paycodeTest split the result on '|' and treat a first field
 * of "0" as success. They then choose the reward from MM.code rather than from the result string,
 * so MM.code must already name the bought product when the result arrives. Each reward adds to
 * static counters in Charge and TuisongData or to the inventory, shows a toast and reports the
 * sale to Umeng analytics. smsType and getAppid only overwrite static strings, and MyUmeng falls
 * back to appid as its channel.
 */
using UnityEngine;
using LitJson;
public class MMSDK : MonoBehaviour
{
    public static GameObject said;
    /// <summary>
    /// Starts at "1" and is replaced by whatever string smsType receives.
    /// </summary>
    public static string pawn = "1";
    private static string blog;
    private string ceshis;
    /// <summary>
    /// Channel value that MyUmeng.Start uses when MM.getAppid() returns null; getAppid replaces it.
    /// </summary>
    public static string appid = "1002";



    /// <summary>
    /// DontDestroyOnLoad keeps this object and its component alive across scene loads.
    /// </summary>
    void Awake()
    {
        DontDestroyOnLoad(gameObject.transform.gameObject);
    }


    /// <summary>
    /// Grants the product named by MM.code when the result string reports success. paycodeTest
    /// holds the same table, so a change to any product here has to be made there too.
    /// </summary>
    void paycode(string s1)
    {
        // Only results[0] is inspected: "0|abc" succeeds and every later field is ignored.
        string[] results = s1.Split('|');
        if (results[0].Equals("0"))
        {
            // A code that matches no case falls through the switch without effect: no grant, no
            // toast and no analytics call.
            switch (MM.code)
            {
            case "czLB":
                    // The flag is set to 1, not incremented, so buying again leaves it at 1.
                    TuisongData.IsFirstBuyBao = 1;
                    Charge.goldBuyenergy += 5000;
                    Helper.ToastShow("恭喜获得超值礼包!");
                    Umeng.GA.Pay(0.1, Umeng.GA.PaySource.移动, "czLB", 1, 0);
                    Umeng.Analytics.Event(WritePoint.SixPackFirstTime, WritePoint.BuyGoldPackagePoint);
                    break;
                case "cjDJLB":         
                     Charge.a += 50;
                    Charge.aa += 50;
                    Charge.aaa += 50;
                    Helper.ToastShow("恭喜获得超级道具礼包!");
                    Umeng.GA.Pay(10, Umeng.GA.PaySource.移动, "cjDJLB", 1, 0);
                    Umeng.Analytics.Event(WritePoint.SuperPropPackage, WritePoint.BuyGoldPackagePoint);
                    break;
                // Gold per tier is 60000, 110000, 180000 and 400000. So the 30 tier gives about
                // 13333 per unit of its first Pay argument, against 10000 for the 6 tier.
                case "rmb6Gold":
                    Charge.gold += 60000;
                    Helper.ToastShow("恭喜获得60000金币!");
                    // Only this tier also clears froAdControl.isClose; the 10, 15 and 30 gold
                    // tiers leave it unchanged.
                    froAdControl.isClose = false;//购买金币广告关
                    // The first Pay argument follows the number in each tier's code, for example 6
                    // here and 30 for rmb30Gold. For the gold and energy tiers the last argument
                    // repeats the granted amount (60000 here), while the bundles pass 0.
                    Umeng.GA.Pay(6, Umeng.GA.PaySource.移动, "money", 1, 60000);
                    Umeng.Analytics.Event(WritePoint.Buy6RMBGold, WritePoint.BuyGoldPackagePoint);
                    break;
                case "rmb10Gold":
                    Charge.gold += 110000;
                    Helper.ToastShow("恭喜获得110000金币!");
                    Umeng.GA.Pay(10, Umeng.GA.PaySource.移动, "money", 1, 110000);
                    Umeng.Analytics.Event(WritePoint.Buy10RMBGold, WritePoint.BuyGoldPackagePoint);
                    break;
                case "rmb15Gold":
                    Charge.gold += 180000;
                    Helper.ToastShow("恭喜获得180000金币!");
                    Umeng.GA.Pay(15, Umeng.GA.PaySource.移动, "money", 1, 180000);
                    Umeng.Analytics.Event(WritePoint.Buy15RMBGold, WritePoint.BuyGoldPackagePoint);
                    break;
                case "rmb30Gold":
                    Charge.gold += 400000;
                    Helper.ToastShow("恭喜获得400000金币!");
                    Umeng.GA.Pay(30, Umeng.GA.PaySource.移动, "money", 1, 400000);
                    Umeng.Analytics.Event(WritePoint.Buy30RMBGold, WritePoint.BuyGoldPackagePoint);
                    break;
                // Energy tiers grant 6000, 11000, 18000 and 40000, mirroring the gold ladder at
                // one tenth of its size.
                case "rmb6Energy":
                    Charge.goldBuyenergy += 6000;
                    Helper.ToastShow("恭喜获得6000能量值!");
                    Umeng.GA.Pay(6, Umeng.GA.PaySource.移动, "energy", 1, 6000);
                    Umeng.Analytics.Event(WritePoint.Buy6RmbEnergy, WritePoint.BuyGoldPackagePoint);
                    break;
                case "rmb10Energy":
                    Charge.goldBuyenergy += 11000;
                    Helper.ToastShow("恭喜获得11000能量值!");
                    Umeng.GA.Pay(10, Umeng.GA.PaySource.移动, "energy", 1, 11000);
                    Umeng.Analytics.Event(WritePoint.Buy10RmbEnergy, WritePoint.BuyGoldPackagePoint);
                    break;
                case "rmb15Energy":
                    Charge.goldBuyenergy += 18000;
                    Helper.ToastShow("恭喜获得18000能量值!");
                    Umeng.GA.Pay(15, Umeng.GA.PaySource.移动, "energy", 1, 18000);
                    Umeng.Analytics.Event(WritePoint.Buy15RmbEnergy, WritePoint.BuyGoldPackagePoint);
                    break;
                case "rmb30Energy":
                    Charge.goldBuyenergy += 40000;
                    Helper.ToastShow("恭喜获得40000能量值!");
                    Umeng.GA.Pay(30, Umeng.GA.PaySource.移动, "energy", 1, 40000);
                    Umeng.Analytics.Event(WritePoint.Buy30RmbEnergy, WritePoint.BuyGoldPackagePoint);
                    break;
                case "thGold":
                    TuisongData.Gold_Package_BuyTime = 1;
                    // Index 0 of Package_Weapons is bought and equipped in the main position.
                    // Indices 1 to 3 are added as props, each with the count at the same index of
                    // Package_Weapons_Num, so both arrays need at least four entries.
                    PlayerWeaponDataManager.GetInstance().BuyAndLoadWeapon(ShopBuyPackageWin.Package_Weapons[0], WeaponData.LoadPos.main);
                    PropData.AddToPlayer(ShopBuyPackageWin.Package_Weapons[1], ShopBuyPackageWin.Package_Weapons_Num[1]);
                    PropData.AddToPlayer(ShopBuyPackageWin.Package_Weapons[2], ShopBuyPackageWin.Package_Weapons_Num[2]);
                    PropData.AddToPlayer(ShopBuyPackageWin.Package_Weapons[3], ShopBuyPackageWin.Package_Weapons_Num[3]);
                    Charge.gold += 100000;
                    Helper.ToastShow("恭喜获得土豪金礼包!");
                    // needshow lets the weapon showcase open once; clearing it after the call
                    // keeps later purchases from reopening it.
                    if (TuisongData.needshow)
                    {
                        ArsenalShowWeapon.ShowGoldPackageWeapons();
                        TuisongData.needshow = false;
                    }
                    Umeng.GA.Pay(30, Umeng.GA.PaySource.移动, "thGold", 1, 0);
                    Umeng.Analytics.Event(WritePoint.GoldBoss, WritePoint.BuyGoldPackagePoint);
                    break;
                case "thSilver":
                    TuisongData.sil_buytime = 1;
                    // Same layout as the gold bundle, but it reads Package_Weapons1 and
                    // Package_Weapons_Num1, uses its own showcase flag syneedshow and grants a
                    // smaller 30000 gold.
                    PlayerWeaponDataManager.GetInstance().BuyAndLoadWeapon(ShopBuyPackageWin.Package_Weapons1[0], WeaponData.LoadPos.main);
                    PropData.AddToPlayer(ShopBuyPackageWin.Package_Weapons1[1], ShopBuyPackageWin.Package_Weapons_Num1[1]);
                    PropData.AddToPlayer(ShopBuyPackageWin.Package_Weapons1[2], ShopBuyPackageWin.Package_Weapons_Num1[2]);
                    PropData.AddToPlayer(ShopBuyPackageWin.Package_Weapons1[3], ShopBuyPackageWin.Package_Weapons_Num1[3]);
                    Charge.gold += 30000;
                    Helper.ToastShow("恭喜获得土豪银礼包!");
                    if (TuisongData.syneedshow)
                    {
                        ArsenalShowWeapon.ShowYinPackageWeapons();
                        TuisongData.syneedshow = false;
                    }
                    Umeng.GA.Pay(15, Umeng.GA.PaySource.移动, "thSilver", 1, 0);
                    Umeng.Analytics.Event(WritePoint.SliverBoss, WritePoint.BuyGoldPackagePoint);
                    break;
                case "energyLB":
                    // Unlike the other bundles, this one grants both currencies: 20000 energy and
                    // 50000 gold.
                    TuisongData.Energy_Package_BuyTime = 1;
                    Charge.goldBuyenergy += 20000;
                    Charge.gold += 50000;
                    Helper.ToastShow("恭喜获得能量值礼包!");
                    Umeng.GA.Pay(15, Umeng.GA.PaySource.移动, "energyLB", 1, 0);
                    Umeng.Analytics.Event(WritePoint.EnergyBoss, WritePoint.BuyGoldPackagePoint);
                    break;
            }
        }
        else
        {
            // Any first field other than "0" lands here, and no counter or flag changes.
            Helper.ToastShow("支付结果：失败");
        }
    }

    /// <summary>
    /// Stores the received string as is in the static pawn, so other code can read it without an
    /// instance; the value is only logged, not parsed.
    /// </summary>
    void smsType(string s)
    {
        Debug.Log("smstype" + s);
        pawn = s;
    }
    /// <summary>
    /// Overwrites the static appid with the received string. MyUmeng.Start passes appid as the
    /// analytics channel only when MM.getAppid() returns null.
    /// </summary>
    void getAppid(string s)
    {
        Debug.Log("appid=" + s);
        appid = s;
    }
    /// <summary>
    /// Static copy of paycode that can be called without a scene object; its success test, grants
    /// and analytics values match paycode case by case.
    /// </summary>
    public static void paycodeTest(string s1)
    {
        // Same split as paycode: only results[0] decides between the reward and the failure toast.
        string[] results = s1.Split('|');
        if (results[0].Equals("0"))
        {
            // MM.code is read at call time here too, so the product must be chosen before this
            // runs.
            switch (MM.code)
            {
                case "czLB":
                    TuisongData.IsFirstBuyBao = 1;
                    Charge.goldBuyenergy += 5000;
                    Helper.ToastShow("恭喜获得超值礼包!");
                    // Reports 0.1 as the first Pay argument, the same as paycode.
                    Umeng.GA.Pay(0.1, Umeng.GA.PaySource.移动, "czLB", 1, 0);
                    Umeng.Analytics.Event(WritePoint.SixPackFirstTime, WritePoint.BuyGoldPackagePoint);
                    break;
                case "cjDJLB":
                    Charge.a += 50;
                    Charge.aa += 50;
                    Charge.aaa += 50;
                    Helper.ToastShow("恭喜获得超级道具礼包!");
                    Umeng.GA.Pay(10, Umeng.GA.PaySource.移动, "cjDJLB", 1, 0);
                    Umeng.Analytics.Event(WritePoint.SuperPropPackage, WritePoint.BuyGoldPackagePoint);
                    break;
                case "rmb6Gold":
                    Charge.gold += 60000;
                    Helper.ToastShow("恭喜获得60000金币!");
                    // As in paycode, only the smallest gold tier resets froAdControl.isClose.
                    froAdControl.isClose = false;//购买金币广告关
                    Umeng.GA.Pay(6, Umeng.GA.PaySource.移动, "money", 1, 60000);
                    Umeng.Analytics.Event(WritePoint.Buy6RMBGold, WritePoint.BuyGoldPackagePoint);
                    break;
                case "rmb10Gold":
                    Charge.gold += 110000;
                    Helper.ToastShow("恭喜获得110000金币!");
                    Umeng.GA.Pay(10, Umeng.GA.PaySource.移动, "money", 1, 110000);
                    Umeng.Analytics.Event(WritePoint.Buy10RMBGold, WritePoint.BuyGoldPackagePoint);
                    break;
                case "rmb15Gold":
                    Charge.gold += 180000;
                    Helper.ToastShow("恭喜获得180000金币!");
                    Umeng.GA.Pay(15, Umeng.GA.PaySource.移动, "money", 1, 180000);
                    Umeng.Analytics.Event(WritePoint.Buy15RMBGold, WritePoint.BuyGoldPackagePoint);
                    break;
                case "rmb30Gold":
                    Charge.gold += 400000;
                    Helper.ToastShow("恭喜获得400000金币!");
                    Umeng.GA.Pay(30, Umeng.GA.PaySource.移动, "money", 1, 400000);
                    Umeng.Analytics.Event(WritePoint.Buy30RMBGold, WritePoint.BuyGoldPackagePoint);
                    break;
                case "rmb6Energy":
                    Charge.goldBuyenergy += 6000;
                    Helper.ToastShow("恭喜获得6000能量值!");
                    Umeng.GA.Pay(6, Umeng.GA.PaySource.移动, "energy", 1, 6000);
                    Umeng.Analytics.Event(WritePoint.Buy6RmbEnergy, WritePoint.BuyGoldPackagePoint);
                    break;
                case "rmb10Energy":
                    Charge.goldBuyenergy += 11000;
                    Helper.ToastShow("恭喜获得11000能量值!");
                    Umeng.GA.Pay(10, Umeng.GA.PaySource.移动, "energy", 1, 11000);
                    Umeng.Analytics.Event(WritePoint.Buy10RmbEnergy, WritePoint.BuyGoldPackagePoint);
                    break;
                case "rmb15Energy":
                    Charge.goldBuyenergy += 18000;
                    Helper.ToastShow("恭喜获得18000能量值!");
                    Umeng.GA.Pay(15, Umeng.GA.PaySource.移动, "energy", 1, 18000);
                    Umeng.Analytics.Event(WritePoint.Buy15RmbEnergy, WritePoint.BuyGoldPackagePoint);
                    break;
                case "rmb30Energy":
                    Charge.goldBuyenergy += 40000;
                    Helper.ToastShow("恭喜获得40000能量值!");
                    Umeng.GA.Pay(30, Umeng.GA.PaySource.移动, "energy", 1, 40000);
                    Umeng.Analytics.Event(WritePoint.Buy30RmbEnergy, WritePoint.BuyGoldPackagePoint);
                    break;
                // Uses indices 0 to 3 of Package_Weapons and Package_Weapons_Num exactly as
                // paycode does, and clears needshow after the first showcase.
                case "thGold":
                    TuisongData.Gold_Package_BuyTime = 1;
                    PlayerWeaponDataManager.GetInstance().BuyAndLoadWeapon(ShopBuyPackageWin.Package_Weapons[0], WeaponData.LoadPos.main);
                    PropData.AddToPlayer(ShopBuyPackageWin.Package_Weapons[1], ShopBuyPackageWin.Package_Weapons_Num[1]);
                    PropData.AddToPlayer(ShopBuyPackageWin.Package_Weapons[2], ShopBuyPackageWin.Package_Weapons_Num[2]);
                    PropData.AddToPlayer(ShopBuyPackageWin.Package_Weapons[3], ShopBuyPackageWin.Package_Weapons_Num[3]);
                    Charge.gold += 100000;
                    Helper.ToastShow("恭喜获得土豪金礼包!");
                    if (TuisongData.needshow)
                    {
                        ArsenalShowWeapon.ShowGoldPackageWeapons();
                        TuisongData.needshow = false;
                    }
                    Umeng.GA.Pay(30, Umeng.GA.PaySource.移动, "thGold", 1, 0);
                    Umeng.Analytics.Event(WritePoint.GoldBoss, WritePoint.BuyGoldPackagePoint);
                    break;
                // Mirror of the paycode silver case: it reads Package_Weapons1 and gates the
                // showcase on syneedshow.
                case "thSilver":
                    TuisongData.sil_buytime = 1;
                    PlayerWeaponDataManager.GetInstance().BuyAndLoadWeapon(ShopBuyPackageWin.Package_Weapons1[0], WeaponData.LoadPos.main);
                    PropData.AddToPlayer(ShopBuyPackageWin.Package_Weapons1[1], ShopBuyPackageWin.Package_Weapons_Num1[1]);
                    PropData.AddToPlayer(ShopBuyPackageWin.Package_Weapons1[2], ShopBuyPackageWin.Package_Weapons_Num1[2]);
                    PropData.AddToPlayer(ShopBuyPackageWin.Package_Weapons1[3], ShopBuyPackageWin.Package_Weapons_Num1[3]);
                    Charge.gold += 30000;
                    Helper.ToastShow("恭喜获得土豪银礼包!");
                    if (TuisongData.syneedshow)
                    {
                        ArsenalShowWeapon.ShowYinPackageWeapons();
                        TuisongData.syneedshow = false;
                    }
                    Umeng.GA.Pay(15, Umeng.GA.PaySource.移动, "thSilver", 1, 0);
                    Umeng.Analytics.Event(WritePoint.SliverBoss, WritePoint.BuyGoldPackagePoint);
                    break;
                case "energyLB":
                    // Grants 20000 energy and 50000 gold, the same as paycode.
                    TuisongData.Energy_Package_BuyTime = 1;
                    Charge.goldBuyenergy += 20000;
                    Charge.gold += 50000;
                    Helper.ToastShow("恭喜获得能量值礼包!");
                    Umeng.GA.Pay(15, Umeng.GA.PaySource.移动, "energyLB", 1, 0);
                    Umeng.Analytics.Event(WritePoint.EnergyBoss, WritePoint.BuyGoldPackagePoint);
                    break;
            }
        }
        else
        {
            // A failed result only shows the toast, leaving every counter and flag unchanged.
            Helper.ToastShow("支付结果：失败");
        }
    }
}
