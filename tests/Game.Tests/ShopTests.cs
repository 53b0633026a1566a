// The shop (weapons, items, fragments) and the lottery, as a player reaches them.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds a shop or lottery panel on the fresh engine that the base class gives it. It
/// drives the panel by simulated clicks, then checks the currency balances, held counts, saved data
/// and prompt title. Every test ends by asserting that the engine logged no errors.
/// </summary>
public class ShopTests : GameTest
{
    public ShopTests()
    {
        // ForgetSingletons only nulls static fields whose type is the class itself, so the static
        // weapon list on the next line is cleared by hand.
        ForgetSingletons(typeof(PlayerWeaponDataManager), typeof(PropManager), typeof(ArsenalGrowCfgMag), typeof(PlanTool));
        PlayerWeaponDataManager.mWeaponCfgDataList.Clear();
        // GuideStep is static and the guide and menu tests set it, so each test starts again from
        // 0.
        GuiderManager.GuideStep = 0;
        Make("GameThread", null, typeof(GameThread));
        Make("UI Root", null, typeof(UIRoot));
        // The refused purchases below read their prompt through Prompt(), which needs this prefab
        // registered.
        RegisterCommonPop();
        // Runs one frame so the objects made above have woken before a test builds its panel.
        Engine.Step();
    }


    /// <summary>
    /// The item and fragment tabs share this layout: a "Union" row template with its buy button and
    /// labels, and the scroll list the rows go into.
    /// </summary>
    static readonly string[] PropRow = { "Union/BuyBtn", "Union/Name:UILabel", "Union/Num:UILabel", "Union/HasNum:UILabel", "Union/Price:UILabel", "Scroll:UIScrollView,UIGrid" };

    /// <summary>The shop panel as the main menu scene holds it: four tabs, their lists' row templates and the buy windows.</summary>
    internal static GameObject ShopObjects(GameObject parent = null)
    {
        // With no parent the panel sits at the root; MainMenuScene passes its UI root so the menu
        // finds the panel there.
        GameObject shop = Make("ShopPanel", parent);
        // These children go under both "Union" and "UnionShow", the row templates of the sale list
        // and the show list.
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
        // Each of the three package buy windows gets its own confirm and close buttons.
        foreach (string p in new[] { "Yellowbg", "Baijinbg", "Energybg" }) Tree(packages, "BuyWin/View/" + p + "/ConfirmBut", "BuyWin/View/" + p + "/Close");
        Tree(shop, "TopTab:TweenPosition", "TopTab/WeaponTab:UIToggle", "TopTab/PropTab:UIToggle", "TopTab/PackageTab:UIToggle", "TopTab/FragTab:UIToggle", "BottomTab:TweenPosition");
        foreach (string tab in new[] { "Weapon", "Prop", "Package", "Frag" })
        {
            // The scene's tabs show their own list while on (NGUI's toggled objects).
            UIToggle toggle = shop.transform.Find("TopTab/" + tab + "Tab").GetComponent<UIToggle>();
            GameObject content = shop.transform.Find(tab + "Shop").gameObject;
            // Group 1 makes the four tabs exclusive: turning one on turns the others off, and
            // their onChange hides their content.
            toggle.group = 1;
            // The foreach variable is fresh on each pass, so each lambda keeps its own tab's
            // content. UIToggle.current is the toggle whose change is being reported.
            EventDelegate.Add(toggle.onChange, () => content.SetActive(UIToggle.current.value));
        }
        return shop;
    }

    static ShopPanel Shop()
    {
        // initUI is called by hand and one frame is run, so the lists are filled before a test
        // reads their rows.
        ShopPanel panel = ShopObjects().AddComponent<ShopPanel>();
        panel.initUI();
        Engine.Step();
        return panel;
    }

    /// <summary>
    /// Transform.Find returns null for a wrong path, so a bad path fails the test with a null
    /// reference rather than a click.
    /// </summary>
    static void Click(GameObject root, string path) { UICamera.SimulateClick(root.transform.Find(path).gameObject); }

    /// <summary>
    /// Rows are read by their order under the scroll, which is the order the shop lists them.
    /// </summary>
    static GameObject Row(GameObject list, string scroll, int i) { return list.transform.Find(scroll).GetChild(i).gameObject; }

    /// <summary>
    /// Reads the title of the first ComDialogWin found; the tests call it only after a refused
    /// purchase has opened one.
    /// </summary>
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
        // 5000 − 3000 = 2000.
        Assert.Equal(2000, Charge.Gold);
        Assert.True(PlayerWeaponDataManager.GetInstance().ifGetThisWeapon(1020002));
        // Reloading the prefs makes the next read come from saved data, so this checks that the
        // purchase was stored.
        Engine.ReloadPlayerPrefs();
        Assert.Contains(LocalDataManager.readData<PlayerWeaponDataManager>()._weaponList, w => w.id == 1020002 && w.buyFlag);
        // An owned row switches to the bought background and hides its buy button.
        Assert.Equal("weaponbuybg", mp5.transform.Find("bg").GetComponent<UISprite>().spriteName);
        Assert.False(mp5.transform.Find("BuyBtn").gameObject.activeSelf);

        // The owned row opens the buy window to equip: MP5 becomes the main weapon.
        UICamera.SimulateClick(mp5);
        GameObject win = weapons.transform.Find("BuyWin").gameObject;
        Assert.True(win.activeSelf);
        Click(win, "ReplaceMain");
        Assert.Equal(1020002, PlayerWeaponDataManager.GetInstance().getWeapon(WeaponData.LoadPos.main).id);
        // Equipping closes the window.
        Assert.False(win.activeSelf);

        // AWP costs 5000 coins: short by 3000, the prompt offers coins and nothing is bought.
        Click(Row(weapons, "SellScroll/Scroll", 2), "BuyBtn");
        Assert.Equal("金币不足", Prompt());
        // The balance stays at 2000 and AWP is not owned.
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
        // 200 − 150 = 50, while gold stays at 2000: the laser is charged in the second currency
        // only.
        Assert.Equal(50, Charge.Diamond);
        Assert.Equal(2000, Charge.Gold);

        // Every show row (weapons that can break through, more than the sale list) is filled and opens the window.
        Transform shows = weapons.transform.Find("NoSellScroll/Scroll");
        // There are more show rows than the four sale rows.
        Assert.True(shows.childCount > 4);
        for (int i = 0; i < shows.childCount; i++) UICamera.SimulateClick(shows.GetChild(i).gameObject);
        // The count equals childCount only if every clicked row got its weapon data.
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
        // Prices are five times the unit price (200 × 5 = 1000). With 2000 coins the medkit pack
        // leaves 1000, and the 2500 rocket pack is then refused.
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
        // The fragment count is read before buying so the check works from any starting stock.
        int fragments = new PropData(10311).num;
        Charge.Gold = 1500;
        // 10 × 100 = 1000, so 1500 drops to 500.
        Click(Row(frags, "Scroll", 0), "BuyBtn");
        Assert.Equal(500, Charge.Gold);
        Assert.Equal(fragments + 10, new PropData(10311).num);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>The lottery panel as the main menu scene holds it (on panel, else a new one): the coin and energy machines, their buttons and the prize popup.</summary>
    internal static GameObject Lottery(GameObject panel = null)
    {
        // Tree only adds children that are missing, so a panel passed in keeps the machines the
        // menu already gave it.
        panel = Tree(panel ?? Make("LotteryPanel"), "AwardPop/ConfirmBtn", "AwardPop/AgainBtn/energy", "AwardPop/AgainBtn/money", "AwardPop/AgainBtn/Num:UILabel",
            "AwardPop/LeftArraw", "AwardPop/RightArraw", "AwardPop/Union/Name:UILabel", "AwardPop/Union/Num:UILabel", "AwardPop/Scroll:UIScrollView,UIGrid", "exit");
        // Both machines share this layout, differing only in their name and currency icon.
        foreach (string[] m in new[] { new[] { "moneyBG", "money" }, new[] { "energyBG", "energy" } })
            Tree(panel, m[0] + ":UITexture,TweenPosition,TweenScale,TweenRotation", m[0] + "/" + m[0] + "Mask:UITexture,TweenAlpha",
                m[0] + "/oneBt:UISprite", m[0] + "/oneBt/" + m[1] + ":UISprite", m[0] + "/oneBt/oneNeed:UILabel",
                m[0] + "/tenBt:UISprite", m[0] + "/tenBt/" + m[1] + ":UISprite", m[0] + "/tenBt/tenNeed:UILabel");
        Tree(panel, "moneyBG/timeLeft:UILabel", "energyBG/bar1:UISprite", "energyBG/bar2:UISprite", "energyBG/bar3:UISprite", "energyBG/bar4:UISprite");
        panel.AddComponent<UI_Lottery>();
        // The free-draw count is static and is set after the panel is added; the coin test expects
        // its label to read 3/3.
        UI_Lottery.BangBangNum = 3;
        Engine.Step();
        return panel;
    }

    /// <summary>
    /// Draw treats the first two ids as the coin and energy balances, subtracting a draw's price
    /// from them.
    /// </summary>
    static readonly int[] Prizes = { 10201, 10202, 10301, 10302, 10303, 10308, 10311, 10312, 10501, 10502, 10503 };

    /// <summary>
    /// Snapshots held counts in the order of Prizes, so before and after line up by index.
    /// </summary>
    static int[] Held() { return Prizes.Select(id => new PropData(id).num).ToArray(); }

    /// <summary>Draws with the button; checks that the popup shows prizes of the table's rows and that each reached the player, less the price.</summary>
    static PropData[] Draw(GameObject lottery, string button, int coins, int energy, Func<int, int[]> amounts)
    {
        int[] before = Held();
        Click(lottery, button);
        // Three frames let the prize popup fill before it is read.
        Engine.Run(3);
        Transform pop = lottery.transform.Find("AwardPop");
        Transform grid = pop.Find("Scroll");
        // A single draw shows its prize in "Union"; a ten-draw fills the grid instead, so the
        // active one decides where to read.
        PropData[] shown = pop.Find("Union").gameObject.activeSelf ? new[] { pop.Find("Union").GetComponent<PropUnion>().mCurPropData }
            : Enumerable.Range(0, grid.childCount).Select(i => grid.GetChild(i).GetComponent<PropUnion>().mCurPropData).ToArray();
        // Each shown amount must be one of the table's amounts for that prize.
        Assert.All(shown, p => Assert.Contains(p.num, amounts(p.id)));
        int[] after = Held();
        for (int i = 0; i < Prizes.Length; i++)
            Assert.Equal(before[i] + shown.Where(p => p.id == Prizes[i]).Sum(p => p.num) - (i == 0 ? coins : i == 1 ? energy : 0), after[i]);
        return shown;
    }

    /// <summary>
    /// Gathers every amount the coin tables list for the id. An id in neither table gives an empty
    /// array, and Draw's Contains check then fails.
    /// </summary>
    static int[] CoinAmounts(int id)
    {
        return CoinBoomManager.boomDict.Values.SelectMany(l => l).Where(b => b.propId == id).SelectMany(b => new[] { b.NumA, b.NumB, b.NumC })
            .Concat(CoinBoomManager.extraDict.Values.SelectMany(l => l).Where(b => b.propId == id).SelectMany(b => new[] { b.numA, b.numB, b.numC })).ToArray();
    }

    /// <summary>
    /// At time scale 100 each frame passes 100 times the game time, so 600 s needs 6 s ÷ FrameTime
    /// frames; the + 1 covers the truncation. The scale is then set back to 1.
    /// </summary>
    static void Wait(float seconds) { Time.timeScale = 100; Engine.Run((int)(seconds / 100 / Engine.FrameTime) + 1); Time.timeScale = 1; }

    [Fact]
    public void CoinDrawsAreFreeThriceAfterTheirCooldownThenPaidTenAtTheirPriceAndAgainDrawsAgain()
    {
        GameObject lottery = Lottery();
        UILabel free = lottery.transform.Find("moneyBG/timeLeft").GetComponent<UILabel>();
        Assert.Equal("今日免费: 3/3", free.text);
        Charge.coin = 20000;
        // The first draw is free and shows one prize; the label then turns to a countdown.
        Assert.Single(Draw(lottery, "moneyBG/oneBt", 0, 0, CoinAmounts));
        Assert.StartsWith("倒计时", free.text);
        // During the cooldown the same button charges 8000.
        Draw(lottery, "moneyBG/oneBt", 8000, 0, CoinAmounts);
        for (int left = 1; left >= 0; left--)
        {
            // Each 600 s wait ends a cooldown; the free draw that follows lowers the free count to
            // 1, then 0.
            Wait(600);
            Draw(lottery, "moneyBG/oneBt", 0, 0, CoinAmounts);
            Assert.Equal(left, UI_Lottery.BangBangNum);
        }
        Wait(600);
        // With no free draws left, the label says so and the popup's again button charges 8000.
        Assert.Equal("今日免费次数已用完", free.text);
        Draw(lottery, "AwardPop/AgainBtn", 8000, 0, CoinAmounts);

        Charge.coin = 70000;
        // A ten-draw costs the whole 70000 and shows its prizes in the grid.
        Assert.Equal(10, Draw(lottery, "moneyBG/tenBt", 70000, 0, CoinAmounts).Length);
        Assert.True(lottery.transform.Find("AwardPop/Scroll").gameObject.activeSelf);
        Charge.coin = 1000;
        Click(lottery, "moneyBG/oneBt");
        Assert.Equal("金币不足", Prompt());
        // The refused draw leaves the 1000 untouched.
        Assert.Equal(1000, Charge.coin);
        Assert.Empty(Engine.Errors);
    }

    static int[] EnergyAmounts(int id)
    {
        return EnergyBoomManager.boomDict.Values.SelectMany(l => l).Where(b => b.propId == id).SelectMany(b => new[] { b.NumA, b.NumB, b.NumC })
            .Concat(EnergyBoomManager.extraDict.Values.SelectMany(l => l).Where(b => b.propId == id).SelectMany(b => new[] { b.numA, b.numB, b.numC })).ToArray();
    }

    [Fact]
    public void EnergyDrawsArePaidOneOrTenAndANewDayGivesTheFreeCoinDrawsBack()
    {
        GameObject lottery = Lottery();
        Charge.energy = 20000;
        // 20000 − 2000 − 18000 = 0, which leaves 500 too little for the ten-draw.
        Assert.Single(Draw(lottery, "energyBG/oneBt", 0, 2000, EnergyAmounts));
        Assert.Equal(10, Draw(lottery, "energyBG/tenBt", 0, 18000, EnergyAmounts).Length);
        Charge.energy = 500;
        Click(lottery, "energyBG/tenBt");
        Assert.Equal("能量不足", Prompt());

        UI_Lottery.BangBangNum = 0;
        // Setting the run start and the saved record a day back makes the next 400 frames see a
        // new day and restore the three free draws.
        double yesterday = TimeTool.GetCurTimeUnix() - 24 * 3600; // the game has run since yesterday
        GameThread.timePass = yesterday;
        PlayerPrefs.SetString("playerontimerecorddong", yesterday.ToString());
        Engine.Run(400);
        Assert.Equal(3, UI_Lottery.BangBangNum);

        // Each panel's Awake loads the tables; the rows are there once.
        int[] rows = { CoinBoomManager.boomDict.Values.Sum(l => l.Count), EnergyBoomManager.extraDict.Values.Sum(l => l.Count) };
        // A second panel wakes and loads the tables again; equal row sums show that no rows were
        // added twice.
        Lottery();
        Assert.Equal(rows, new[] { CoinBoomManager.boomDict.Values.Sum(l => l.Count), EnergyBoomManager.extraDict.Values.Sum(l => l.Count) });
        Assert.Empty(Engine.Errors);
    }

    static void ClickGuide()
    {
        // Clicks the overlay's last child, so the test depends on the order of the overlay's
        // children.
        Transform guide = UnityEngine.Object.FindObjectOfType<GuiderBehavior>().transform;
        UICamera.SimulateClick(guide.GetChild(guide.childCount - 1).gameObject);
    }

    [Fact]
    public void TheLotteryGuideLeadsFromTheFirstDrawToTheArsenalAndItsCardLeavesTheTableAsItWas()
    {
        RegisterGuider();
        GameObject lottery = Lottery();
        // The ids are kept so the test can check that the scripted card draw leaves the table
        // unchanged.
        int[] table = CoinBoomManager.boomDict.Values.SelectMany(l => l).Select(b => b.propId).ToArray();
        int cards = new PropData(10301).num;
        bool arsenal = false;
        // The flag records that the guide reached the arsenal.
        EventManager.GetInstance().addEvent(EventKey.GuiderArsenal, (o, n) => arsenal = true);
        GuiderManager.GuideStep = 58;
        EventManager.GetInstance().dispath(EventKey.GUIDER_LOTTERY_START, null, 0); // UI_PlayerInfo, once the panel has turned in
        // The start event moves the guide from 58 to 59.
        Assert.Equal(59, GuiderManager.GuideStep);
        ClickGuide();
        Engine.Run(3);
        // The guided draw gives one card of 10301 and moves the guide on to 61.
        Assert.Equal(cards + 1, new PropData(10301).num);
        Assert.Equal(table, CoinBoomManager.boomDict.Values.SelectMany(l => l).Select(b => b.propId));
        Assert.Equal(61, GuiderManager.GuideStep);
        ClickGuide();
        // The second click closes the prize popup.
        Assert.Equal(62, GuiderManager.GuideStep);
        Assert.False(lottery.transform.Find("AwardPop").gameObject.activeSelf);
        ClickGuide();
        // The third click needs 60 frames before the arsenal event fires and the lottery panel
        // hides.
        Engine.Run(60);
        Assert.True(arsenal);
        Assert.False(lottery.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheMenuOpensTheShopOnItsPackagesAndItsMainButtonClosesItBackToTheLobby()
    {
        // With the guide over, the menu runs no guide steps.
        GuiderManager.GuideStep = (int)GuiderCfg.SeptDef.over;
        // MainMenuScene finds this shop under the root, keeps it and hides it until the shop
        // button opens it.
        UI_MainAnim menu = MainMenuScene(root => ShopObjects(root));
        Engine.Run(2);

        UICamera.SimulateClick(GameObject.Find("gotoShop"));
        // Forty frames let the camera clip start moving toward the shop.
        Engine.Run(40);
        menu.transform.position = new Vector3(-3.187089f, 1.469648f, 0.005009197f); // the camera clip's stop at the shop
        Engine.Run(2);
        Assert.True(menu.shopPanel.activeSelf);
        Assert.False(menu.playerPanel.activeSelf);
        Assert.Equal("商店", GameObject.Find("globalTitle").GetComponent<UISprite>().spriteName);
        // The package tab opens first, with three packages.
        Assert.Equal(3, menu.shopPanel.transform.Find("PackageShop/Scroll").childCount);

        UICamera.SimulateClick(GameObject.Find("gotoMain"));
        // The main button closes the shop and shows the player panel again within 40 frames.
        Engine.Run(40);
        Assert.False(menu.shopPanel.activeSelf);
        Assert.True(menu.playerPanel.activeSelf);
        Assert.Empty(Engine.Errors);
    }
}
