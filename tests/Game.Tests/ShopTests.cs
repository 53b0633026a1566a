// The shop (weapons, items, fragments) and the lottery, as a player reaches them.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    public ShopTests()
    {
        ForgetSingletons(typeof(PlayerWeaponDataManager), typeof(PropManager), typeof(ArsenalGrowCfgMag), typeof(PlanTool));
        PlayerWeaponDataManager.mWeaponCfgDataList.Clear();
        GuiderManager.GuideStep = 0;
        Make("GameThread", null, typeof(GameThread));
        Make("UI Root", null, typeof(UIRoot));
        RegisterCommonPop();
        Engine.Step();
    }

    /// <summary>Builds the objects at these paths under root ("a/b:UILabel,UISprite"), each with its components.</summary>
    protected static GameObject Tree(GameObject root, params string[] specs)
    {
        foreach (string spec in specs)
        {
            string[] parts = spec.Split(':');
            GameObject at = root;
            foreach (string name in parts[0].Split('/'))
            {
                Transform child = at.transform.Find(name);
                at = child != null ? child.gameObject : Make(name, at);
            }
            if (parts.Length > 1)
                foreach (string c in parts[1].Split(',')) at.AddComponent(Type.GetType(c + ", Stubs"));
        }
        return root;
    }

    static readonly string[] PropRow = { "Union/BuyBtn", "Union/Name:UILabel", "Union/Num:UILabel", "Union/HasNum:UILabel", "Union/Price:UILabel", "Scroll:UIScrollView,UIGrid" };

    /// <summary>The shop panel as the main menu scene holds it: four tabs, their lists' row templates and the buy windows.</summary>
    static ShopPanel Shop()
    {
        GameObject shop = Make("ShopPanel");
        string[] weaponRow = { "BuyBtn", "Icon:UISprite", "Name:UILabel", "PowAdd:UILabel", "Price:UILabel", "Apt:UISprite", "bg:UISprite", "UpArrow:UISprite", "coin" };
        Tree(Make("WeaponShop", shop), new[] {
            "BuyWin/Tips:UISprite", "BuyWin/BuyBtn", "BuyWin/ConfirmBtn", "BuyWin/ReplaceMain/Bg", "BuyWin/ReplaceMain/Check",
            "BuyWin/ReplaceBack/Bg", "BuyWin/ReplaceBack/Check", "BuyWin/CloseBtn", "BuyWin/WeaponUnion/Price", "BuyWin/WeaponUnion/coin",
            "BuyWin/DetailInfo/Attrunion/Name:UILabel", "BuyWin/DetailInfo/Attrunion/Num:UILabel", "BuyWin/DetailInfo/AttrList:UIGrid",
            "LeftArrow", "RightArrow", "SellScroll:TweenPosition", "SellScroll/Scroll:UIScrollView,UIGrid",
            "NoSellScroll:TweenPosition", "NoSellScroll/Scroll:UIScrollView,UIGrid" }
            .Concat(weaponRow.Select(c => "Union/" + c)).Concat(weaponRow.Select(c => "UnionShow/" + c)).ToArray());
        Tree(Make("PropShop", shop), PropRow);
        Tree(Make("FragShop", shop), PropRow);
        GameObject packages = Tree(Make("PackageShop", shop), "Union/Box/Goldbg/Gold", "Union/Box/Yinbg", "Union/boto", "Union/SaleOver", "Union/Energy",
            "Union/Box/Icon/Gun:UISprite,TweenAlpha", "Union/Box/Icon/Prop:UISprite,TweenAlpha", "Scroll:UIScrollView,UIGrid", "BuyWin/View:TweenScale");
        foreach (string p in new[] { "Yellowbg", "Baijinbg", "Energybg" }) Tree(packages, "BuyWin/View/" + p + "/ConfirmBut", "BuyWin/View/" + p + "/Close");
        Tree(shop, "TopTab:TweenPosition", "TopTab/WeaponTab:UIToggle", "TopTab/PropTab:UIToggle", "TopTab/PackageTab:UIToggle", "TopTab/FragTab:UIToggle", "BottomTab:TweenPosition");
        foreach (string tab in new[] { "Weapon", "Prop", "Package", "Frag" })
        {
            // The scene's tabs show their own list while on (NGUI's toggled objects).
            UIToggle toggle = shop.transform.Find("TopTab/" + tab + "Tab").GetComponent<UIToggle>();
            GameObject content = shop.transform.Find(tab + "Shop").gameObject;
            toggle.group = 1;
            EventDelegate.Add(toggle.onChange, () => content.SetActive(UIToggle.current.value));
        }
        ShopPanel panel = shop.AddComponent<ShopPanel>();
        panel.initUI();
        Engine.Step();
        return panel;
    }

    static void Click(GameObject root, string path) { UICamera.SimulateClick(root.transform.Find(path).gameObject); }

    static GameObject Row(GameObject list, string scroll, int i) { return list.transform.Find(scroll).GetChild(i).gameObject; }

    static string Prompt() { return UnityEngine.Object.FindObjectOfType<ComDialogWin>().transform.Find("View/Title").GetComponent<UILabel>().text; }

    [Fact]
    public void WeaponsForSaleAreBoughtAtTheirPriceSavedShownAndEquippedAndTheShortfallIsPrompted()
    {
        GameObject shop = Shop().gameObject;
        Click(shop, "TopTab/WeaponTab");
        GameObject weapons = shop.transform.Find("WeaponShop").gameObject;
        Assert.Equal(new[] { "激光枪", "黄金加特林", "AWP", "MP5" }, Enumerable.Range(0, 4).Select(i => Row(weapons, "SellScroll/Scroll", i).transform.Find("Name").GetComponent<UILabel>().text));

        // MP5 costs 3000 coins (weaponData gold_price): bought from its row, owned, saved and shown as owned.
        Charge.Gold = 5000;
        GameObject mp5 = Row(weapons, "SellScroll/Scroll", 3);
        Click(mp5, "BuyBtn");
        Assert.Equal(2000, Charge.Gold);
        Assert.True(PlayerWeaponDataManager.GetInstance().ifGetThisWeapon(1020002));
        Engine.ReloadPlayerPrefs();
        Assert.Contains(LocalDataManager.readData<PlayerWeaponDataManager>()._weaponList, w => w.id == 1020002 && w.buyFlag);
        Assert.Equal("weaponbuybg", mp5.transform.Find("bg").GetComponent<UISprite>().spriteName);
        Assert.False(mp5.transform.Find("BuyBtn").gameObject.activeSelf);

        // The owned row opens the buy window to equip: MP5 becomes the main weapon.
        UICamera.SimulateClick(mp5);
        GameObject win = weapons.transform.Find("BuyWin").gameObject;
        Assert.True(win.activeSelf);
        Click(win, "ReplaceMain");
        Assert.Equal(1020002, PlayerWeaponDataManager.GetInstance().getWeapon(WeaponData.LoadPos.main).id);
        Assert.False(win.activeSelf);

        // AWP costs 5000 coins: short by 3000, the prompt offers coins and nothing is bought.
        Click(Row(weapons, "SellScroll/Scroll", 2), "BuyBtn");
        Assert.Equal("金币不足", Prompt());
        Assert.Equal(2000, Charge.Gold);
        Assert.False(PlayerWeaponDataManager.GetInstance().ifGetThisWeapon(1020006));

        // The laser's price is 150 in the second currency (energy): short, the prompt; with it, paid.
        Charge.Diamond = 100;
        Click(Row(weapons, "SellScroll/Scroll", 0), "BuyBtn");
        Assert.Equal("能量不足", Prompt());
        Assert.False(PlayerWeaponDataManager.GetInstance().ifGetThisWeapon(1020010));
        Charge.Diamond = 200;
        Click(Row(weapons, "SellScroll/Scroll", 0), "BuyBtn");
        Assert.True(PlayerWeaponDataManager.GetInstance().ifGetThisWeapon(1020010));
        Assert.Equal(50, Charge.Diamond);
        Assert.Equal(2000, Charge.Gold);

        // Every show row (weapons that can break through, more than the sale list) is filled and opens the window.
        Transform shows = weapons.transform.Find("NoSellScroll/Scroll");
        Assert.True(shows.childCount > 4);
        for (int i = 0; i < shows.childCount; i++) UICamera.SimulateClick(shows.GetChild(i).gameObject);
        Assert.Equal(shows.childCount, Enumerable.Range(0, shows.childCount).Count(i => shows.GetChild(i).GetComponent<ShopWeaponUnion>().mCurWeaponData != null));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ItemsAreBoughtInFivesAtTheTablePriceAndFragmentsAtTheirs()
    {
        GameObject shop = Shop().gameObject;
        Click(shop, "TopTab/PropTab");
        GameObject items = shop.transform.Find("PropShop").gameObject;
        // propcfg: medkit 200, grenade 300, rocket 500 coins each.
        Assert.Equal(new[] { "1000", "1500", "2500" }, Enumerable.Range(0, 3).Select(i => Row(items, "Scroll", i).transform.Find("Price").GetComponent<UILabel>().text));
        Charge.Gold = 2000;
        int medkits = Charge.medical;
        Click(Row(items, "Scroll", 0), "BuyBtn");
        Assert.Equal(1000, Charge.Gold);
        Assert.Equal(medkits + 5, Charge.medical);
        Click(Row(items, "Scroll", 2), "BuyBtn");
        Assert.Equal("金币不足", Prompt());
        Assert.Equal(1000, Charge.Gold);

        // Shopfragcfg: 10 weapon fragments at 100 coins each.
        Click(shop, "TopTab/FragTab");
        GameObject frags = shop.transform.Find("FragShop").gameObject;
        int fragments = new PropData(10311).num;
        Charge.Gold = 1500;
        Click(Row(frags, "Scroll", 0), "BuyBtn");
        Assert.Equal(500, Charge.Gold);
        Assert.Equal(fragments + 10, new PropData(10311).num);
        Assert.Empty(Engine.Errors);
    }
}
