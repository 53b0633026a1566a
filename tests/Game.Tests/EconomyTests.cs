// The wallet and items, the shortfall prompt with the billing stand-in, and saves, run through the game's own classes.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the wallet and item counts through PropData, PropManager and Charge, then reloads
/// PlayerPrefs to check what was saved. Each test calls PropManager's Init and reads starting
/// counts first, so its asserts hold whatever counts are already kept. The last test opens the coin
/// shortfall dialog and a package window: MM.Bought records every purchase try, but only the try
/// after MM.PayNextForTest grants anything.
/// </summary>
public class EconomyTests : GameTest
{
    [Fact]
    public void CoinsEnergyAndItemsAreAddedAndSpentAndTheWalletIsSaved()
    {
        PropManager.GetInstance().Init();
        Charge.Money = 1000;
        Charge.mEnergest = 50;
        int grenades = Charge.ShouleiNum;
        // The starting count of item 10311; the asserts on it are relative to this.
        int frags = new PropData(10311).num;

        PropData.AddToPlayer(10201, 500);
        PropData.AddToPlayer(10202, 20);
        PropData.AddToPlayer(10502, 3);
        new PropData(10311, 4).AddToPlayer();
        // Gold draws on the same count that item 10201 reads: 1000 + 500 - 300 gives the 1200
        // checked below.
        Charge.Gold -= 300;
        // Only frags + 4 are held, so asking for frags + 5 fails and takes nothing; the 3 taken
        // next leave frags + 1.
        Assert.False(PropManager.GetInstance().DelProp(10311, frags + 5));
        Assert.True(PropManager.GetInstance().DelProp(10311, 3));

        Assert.Equal(1200, new PropData(10201).num);
        Assert.Equal(70, new PropData(10202).num);
        Assert.Equal(grenades + 3, new PropData(10502).num);
        Assert.Equal(frags + 1, new PropData(10311).num);
        // After the reload, the reads below check the saved keys rather than the counts in memory.
        Engine.ReloadPlayerPrefs();
        Assert.Equal(1200, PlayerPrefs.GetInt("mMoney"));
        Assert.Equal(70, PlayerPrefs.GetInt("mEnergy"));
        Assert.Equal(grenades + 3, PlayerPrefs.GetInt("mShouleiNum"));
    }

    [Fact]
    public void AnItemCountSavedByLocalDataManagerIsReadBackAfterAReload()
    {
        PropManager.GetInstance().Init();
        int cards = new PropData(10312).num;
        PropManager.GetInstance().AddProp(10312, 2);
        // Two separate adds of 2 and 1 must sum to cards + 3 in the saved list.
        PropManager.GetInstance().AddProp(10312, 1);

        Engine.ReloadPlayerPrefs();
        PropManager saved = LocalDataManager.readData<PropManager>();
        Assert.Equal(cards + 3, saved.mPropList.Single(p => p.id == 10312).num);
    }

    static GameObject Window(string name, params string[] panels)
    {
        GameObject win = Make(name);
        // Each panel gets ConfirmBut and Close under View, found below by paths such as
        // View/Energybg/ConfirmBut.
        GameObject view = Make("View", win, typeof(TweenScale));
        foreach (string p in panels)
        {
            GameObject panel = Make(p, view);
            Make("ConfirmBut", panel);
            Make("Close", panel);
        }
        return win;
    }

    [Fact]
    public void AShortfallOffersCoinsForMoneyAndOnlyAPaidAnswerGrantsAPackage()
    {
        Make("UI Root", null, typeof(UIRoot));
        Make("MMSDK", null, typeof(MMSDK));
        PropManager.GetInstance().Init();
        RegisterCommonPop();
        Charge.Money = 1000;
        Charge.mEnergest = 0;

        bool ok = false;
        // Asks for 69000 coins more than the 1000 held, so the coin shortfall dialog opens.
        ComDialog.GetInstance().ShowProp(new PropData(10201, 70000 - Charge.Money), go => ok = true);
        ComDialogWin dialog = Object.FindObjectOfType<ComDialogWin>();
        Assert.Equal("金币不足", dialog.transform.Find("View/Title").GetComponent<UILabel>().text);
        Assert.Equal("是否花费10元购买110000金币？", dialog.transform.Find("View/NotEnoughView/IfBuy").GetComponent<UILabel>().text);
        // The buy answer runs the callback and closes the dialog, but with no paid answer only
        // COIN_4 is recorded and the wallet stays at 1000.
        UICamera.SimulateClick(dialog.transform.Find("View/BuyBtn").gameObject);
        Engine.Run(2);
        Assert.True(ok);
        Assert.False(dialog.gameObject.activeSelf);
        Assert.Equal(new[] { MM.COIN_4 }, MM.Bought);
        Assert.Equal(1000, Charge.Money);

        ShopBuyPackageWin shop = Window("BuyWin", "Yellowbg", "Baijinbg", "Energybg").AddComponent<ShopBuyPackageWin>();
        GameObject confirm = shop.transform.Find("View/Energybg/ConfirmBut").gameObject;
        PackageData energyPackage = new PackageData { type = PackageData.PacageType.energy };
        shop.refreshUI(energyPackage);
        // Unpaid, the energy package confirm grants nothing.
        UICamera.SimulateClick(confirm);
        Engine.Run(2);
        Assert.Equal(1000, Charge.Money);
        Assert.Equal(0, Charge.mEnergest);

        // With a paid next answer the package grants 50000 coins (1000 to 51000) and 20000 energy;
        // Bought lists both tries.
        MM.PayNextForTest();
        shop.gameObject.SetActive(true);
        shop.refreshUI(energyPackage);
        UICamera.SimulateClick(confirm);
        Engine.Run(2);
        Assert.Equal(new[] { MM.COIN_4, MM.PCODE_BUY_ENERGYPACKAGE, MM.PCODE_BUY_ENERGYPACKAGE }, MM.Bought);
        Assert.Equal(51000, Charge.Money);
        Assert.Equal(20000, Charge.mEnergest);
    }
}
