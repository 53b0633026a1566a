/*
 * Package tab: each refresh builds three PackageData entries (yin, energy and gold), takes their
 * sold-out flags from TuisongData, and lays them out as ShopPackageUnion rows. A row click raises
 * OPEN_BUYPACKAGEWIN_EVENT, which shows the ShopBuyPackageWin attached to the "BuyWin" child. When
 * that window finishes closing it raises CLOSE_BUYPACKAGEWIN_EVENT, and the tab refreshes so
 * changed sale states appear.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 商店 礼包下拉
/// </summary>
public class ShopPackage : ShopContentBase
{
    #region  私有变量.
    private ShopBuyPackageWin mBuyPackageWin;
    private List<PackageData> _listAw;
    public static string OPEN_BUYPACKAGEWIN_EVENT = "openbuypackagewinevent";
    public static string CLOSE_BUYPACKAGEWIN_EVENT = "closebuypackagewinevent";
    #endregion

    #region  响应函数
    public override void Awake()
    {
        base.Awake();

        // _buyWinPrefab is used without a null check, so this tab needs a "BuyWin" child.
        // Activating it before AddComponent lets Unity run ShopBuyPackageWin.Awake at once,
        // binding its buttons and tween before the object is hidden again.
        _buyWinPrefab.SetActive(true);
        mBuyPackageWin = _buyWinPrefab.AddComponent<ShopBuyPackageWin>();
        _buyWinPrefab.SetActive(false);


        EventManager.GetInstance().addEvent(OPEN_BUYPACKAGEWIN_EVENT, showBuyPackageWin);
        EventManager.GetInstance().addEvent(CLOSE_BUYPACKAGEWIN_EVENT, closeBuyPackageWin);
    }

    private void OnDestroy()
    {
        EventManager.GetInstance().removeEvent(OPEN_BUYPACKAGEWIN_EVENT, showBuyPackageWin);
        EventManager.GetInstance().removeEvent(CLOSE_BUYPACKAGEWIN_EVENT, closeBuyPackageWin);
    }
    /// <summary>
    /// 生成礼包数据
    /// </summary>
    void TestInitPackData()
    {
        // A fresh list is built on every call, in the order yin, energy, gold; issale is true when
        // the matching TuisongData state is 1, which rows treat as sold out.
        _listAw = new List<PackageData>();

        var yellowPackage = new PackageData();
        yellowPackage.type = PackageData.PacageType.yin;
        yellowPackage.price = 0;
        yellowPackage.issale = TuisongData.yinPackageState == 1; //白礼包
        _listAw.Add(yellowPackage);

        var energyPackage = new PackageData();
        energyPackage.type = PackageData.PacageType.energy;
        energyPackage.price = 0;
        energyPackage.issale = TuisongData.energyPackageState == 1;     //体力礼包
        _listAw.Add(energyPackage);

        var redPackage = new PackageData();
        redPackage.type = PackageData.PacageType.gold;
        redPackage.price = 0;
        redPackage.issale = TuisongData.goldPackageState == 1;   //黄礼包
        _listAw.Add(redPackage);
    }

    /// <summary>
    /// num is ignored in favor of the list count; the buy window is hidden on every refresh,
    /// including the one triggered by its own close event.
    /// </summary>
    public override void refreshUI(int num = 2)
    {
        TestInitPackData();

        base.refreshUI(_listAw.Count);

        _buyWinPrefab.SetActive(false);
    }

    public override void refreshUnion(int index,GameObject unionObj)
    {
        ShopPackageUnion union = unionObj.GetComponent<ShopPackageUnion>();
        // Activates the row directly, in addition to whatever the base class did.
        unionObj.SetActive(true);
        if (union == null)
        {
            union = unionObj.AddComponent<ShopPackageUnion>();
        }

        union.refreshUI(_listAw[index]);
    }

    void showBuyPackageWin(object data,int num = 0)
    {
        PackageData pp = data as PackageData;
        _buyWinPrefab.SetActive(true);
        mBuyPackageWin.refreshUI(pp);
    }

    void closeBuyPackageWin(object data, int num = 0)
    {
        // Rebuilding rereads TuisongData, so a package whose state changed during the purchase
        // shows as sold out.
        refreshUI(0);
    }
    #endregion
}
