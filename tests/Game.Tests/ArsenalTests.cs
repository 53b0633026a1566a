// The arsenal: the equipped weapons, the list and the detail, making, starring up and breaking through, and its guide steps.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds the arsenal's objects by name, drives them with simulated clicks and engine
/// steps, and reads back labels, active flags and the weapon manager's state. The constructor gives
/// every test fresh managers and a reset guide step, so nothing carries over between tests.
/// </summary>
public class ArsenalTests : GameTest
{
    /// <summary>
    /// The weapon manager instance that the constructor initialises. Tests set up owned weapons and
    /// slots through it and read the results back from it.
    /// </summary>
    PlayerWeaponDataManager weapons;

    public ArsenalTests()
    {
        // Forgetting these singletons makes the next GetInstance build a new manager, so weapons,
        // props and stars owned in one test do not reach the next.
        ForgetSingletons(typeof(PlayerWeaponDataManager), typeof(PropManager), typeof(ArsenalGrowCfgMag), typeof(PlanTool));
        // The static config list is emptied separately, because forgetting the singleton instance
        // leaves a static field as it was.
        PlayerWeaponDataManager.mWeaponCfgDataList.Clear();
        // Step 0 means no guide is running unless a test sets a step itself, as the guide test
        // does with 63.
        GuiderManager.GuideStep = 0;
        Make("GameThread", null, typeof(GameThread));
        Make("UI Root", null, typeof(UIRoot));
        // The common popup is registered before any test clicks into a shortfall, where Prompt
        // later looks for a ComDialogWin.
        RegisterCommonPop();
        PropManager.GetInstance().Init();
        weapons = PlayerWeaponDataManager.GetInstance();
        weapons.Init();
        // One engine step lets the objects made above run their first frame before a test touches
        // them.
        Engine.Step();
    }


    /// <summary>
    /// Child paths in the "name:Component" form that Tree takes. The main slot, the back slot and
    /// the list's template card all share this card layout.
    /// </summary>
    static readonly string[] Card = { "Name:UILabel", "Icon:UISprite", "Selected", "Power:UILabel" };

    /// <summary>The arsenal panel as the main menu scene holds it (on panel, else a new one), with the weapon models' stand and the panel's screens.</summary>
    internal static ArsenalPanel Arsenal(GameObject panel = null)
    {
        // An existing GunModel object, such as the main menu scene's, is reused. Each config
        // weapon then gets one child named by its propid, which tests look up, for example
        // "1020003".
        GameObject models = GameObject.Find("GunModel") ?? Make("GunModel");
        foreach (WeaponCfgData cfg in PlayerWeaponDataManager.GetInstance().GetConfigWeapons()) Make(cfg.propid.ToString(), models);
        // The model manager is added only when it is missing, so a stand reused from a scene does
        // not end up with a second manager.
        if (models.GetComponent<UIGunModelManager>() == null) models.AddComponent<UIGunModelManager>();
        Make("ModelCamera", null, typeof(Camera), typeof(ArsenalModelCamera));
        // Each "a/b:C1,C2" entry makes the nested children a and b and adds the listed components
        // to b. Tests later reach these objects through Find using the same paths.
        panel = Tree(panel ?? Make("ArsenalPanel"), "LeftBg", "ArsenalBg", "Main:TweenPosition", "Main/ReplaceBut", "Main/CloseBtn",
            "WeaponDetail/UIGunPos", "WeaponDetail/AttrList:UIScrollView,UIGrid", "WeaponDetail/Attrunion/Name:UILabel", "WeaponDetail/Attrunion/Num:UILabel",
            "WeaponDetail/LoadMainBtn/Bg", "WeaponDetail/LoadMainBtn/Check", "WeaponDetail/LoadBackBtn/Bg", "WeaponDetail/LoadBackBtn/Check",
            "WeaponDetail/rightbg/light1", "WeaponDetail/rightbg/light2", "WeaponList/WeaponScroll:UIScrollView,SpringPanel,UIGrid",
            "WeaponEditor/HuoLiZhi/Num:UILabel", "WeaponEditor/HuoLiZhiChange/OldPower:UILabel", "WeaponEditor/HuoLiZhiChange/NewPower:UILabel",
            "WeaponEditor/TopName/LeftApt:UISprite", "WeaponEditor/TopName/RightApt:UISprite", "WeaponEditor/TopName/LeftName:UILabel",
            "WeaponEditor/TopName/RightName:UILabel", "WeaponEditor/TopName/CenterName:UILabel", "WeaponEditor/TopName/arraw",
            "WeaponEditor/MakerUI/CardUnion/Num:UILabel", "WeaponEditor/MakerUI/FragUnion/Num:UILabel", "WeaponEditor/MakerUI/CostNum:UILabel",
            "WeaponEditor/MakerUI/Already/GameObject/Plane", "WeaponEditor/MakerUI/UpButton/Red", "WeaponEditor/MakerUI/Coin",
            "WeaponEditor/StarUI/Star/Grid:UIGrid", "WeaponEditor/StarUI/Star/Union:UISprite", "WeaponEditor/StarUI/CoinCost:UILabel",
            "WeaponEditor/StarUI/MoneyCost:UILabel", "WeaponEditor/StarUI/Already:TweenScale", "WeaponEditor/StarUI/UpButton/Red",
            "WeaponEditor/StarUI/UpStarSpec", "WeaponEditor/StarUI/Coin", "WeaponEditor/StarUI/Money",
            "WeaponEditor/BreakUI/CardUnion/Num:UILabel", "WeaponEditor/BreakUI/CostNum:UILabel", "WeaponEditor/BreakUI/UpButton/Red",
            "WeaponEditor/BreakUI/Already", "WeaponEditor/BreakUI/Coin", "WeaponEditor/BreakUI/bg",
            "WeaponEditor/PopWin/Break/Close", "WeaponEditor/PopWin/Break/OldPower:UILabel", "WeaponEditor/PopWin/Break/NewPower:UILabel",
            "WeaponEditor/PopWin/Make/Close", "WeaponEditor/PopWin/Make/Power:UILabel", "WeaponEditor/PopWin/circlebg",
            "WeaponEditor/PopWin/WeaponUnion/Icon:UISprite,TweenScale", "WeaponEditor/PopWin/WeaponUnion/IconPro:UISprite,TweenScale,TweenAlpha");
        // Each editor tab gets a UIToggle and a Red child beneath it.
        foreach (string tab in new[] { "MakerTab", "StarTab", "BreakTab" }) Tree(panel, "WeaponEditor/" + tab + ":UIToggle", "WeaponEditor/" + tab + "/Red");
        // Both equipped slots get the card children and also a Replace/bg child, which the
        // replace-button test clicks to open the list.
        foreach (string slot in new[] { "MainWeapon", "BackWeapon" }) Tree(panel, Card.Select(c => "Main/" + slot + "/" + c).Concat(new[] { "Main/" + slot + "/Replace/bg" }).ToArray());
        Tree(panel, Card.Select(c => "WeaponList/WeaponUnion/" + c).ToArray());
        // The panel is activated before AddComponent. Unity runs Awake as soon as a component is
        // added to an active object, so the panel's start-up sees the whole tree built above.
        panel.SetActive(true);
        return panel.AddComponent<ArsenalPanel>();
    }

    /// <summary>
    /// Transform.Find returns null for a path that does not exist, so a mistyped path makes this
    /// helper throw rather than click nothing.
    /// </summary>
    static void Click(Component root, string path) { UICamera.SimulateClick(root.transform.Find(path).gameObject); }

    static string Text(Component root, string path) { return root.transform.Find(path).GetComponent<UILabel>().text; }

    [Fact]
    public void MainViewShowsTheEquippedWeaponsSwapsAndSavesThemAndCloses()
    {
        // MP5 (1020002) goes into the back slot. The asserts below show the AK47 in the main slot.
        weapons.BuyAndLoadWeapon(1020002, WeaponData.LoadPos.back);
        ArsenalPanel panel = Arsenal();
        panel.OpenUI();
        Engine.Step();
        Assert.Equal("AK47", Text(panel, "Main/MainWeapon/Name"));
        Assert.Equal("MP5", Text(panel, "Main/BackWeapon/Name"));

        // ReplaceBut swaps the two slots. The labels swap along with the gl weapon ids that the
        // next two asserts read.
        Click(panel, "Main/ReplaceBut");
        Assert.Equal("MP5", Text(panel, "Main/MainWeapon/Name"));
        Assert.Equal("AK47", Text(panel, "Main/BackWeapon/Name"));
        Assert.Equal(2, gl.ScreenWeaponID);
        Assert.Equal(3, gl.MirrorWeaponID);
        ForgetSingletons(typeof(PlayerWeaponDataManager)); // a restart reads the save
        PlayerWeaponDataManager.GetInstance().Init();
        // After the reload the MP5 is in the main slot, which shows the swap was written to the
        // save and not only to the panel.
        Assert.Equal(1020002, PlayerWeaponDataManager.GetInstance().getWeapon(WeaponData.LoadPos.main).id);

        Click(panel, "Main/CloseBtn");
        // Closing takes several frames, so the engine runs up to 100 steps waiting for the panel
        // to go inactive.
        Assert.True(Engine.RunUntil(() => !panel.gameObject.activeSelf, 100));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ListSortsTheCardsSelectsTheFirstShowsItsDetailAndEquipsIt()
    {
        weapons.BuyAndLoadWeapon(1020002);
        ArsenalPanel panel = Arsenal();
        // Sort flag 0 orders the cards with the main weapon first. Flag 3 is used further down.
        panel.showListWin(null, 0);
        Engine.Run(3);
        Transform cards = panel.transform.Find("WeaponList/WeaponScroll");
        // Every config weapon gets exactly one active card.
        Assert.Equal(weapons.GetConfigWeapons().Count, cards.Cast<Transform>().Count(c => c.gameObject.activeSelf));
        // The main weapon's card first, then the owned, selected and detailed with its attributes and model.
        Assert.Equal("AK47", cards.GetChild(0).Find("Name").GetComponent<UILabel>().text);
        Assert.Equal("MP5", cards.GetChild(1).Find("Name").GetComponent<UILabel>().text);
        Assert.True(cards.GetChild(0).Find("Selected").gameObject.activeSelf);
        Transform rows = panel.transform.Find("WeaponDetail/AttrList");
        // The selected AK47 (1020003) shows 4 attribute rows. Row 0 carries the first type
        // attribute's name and the weapon's dmg value.
        Assert.Equal(4, rows.childCount);
        Assert.Equal(WeaponData.typeAttrNames[0], rows.GetChild(0).Find("Name").GetComponent<UILabel>().text);
        Assert.Equal(weapons.getWeaponById(1020003).dmg.ToString(), rows.GetChild(0).Find("Num").GetComponent<UILabel>().text);
        Assert.True(GameObject.Find("GunModel").transform.Find("1020003").gameObject.activeSelf);
        Assert.Equal("AK47", Text(panel, "WeaponEditor/TopName/CenterName"));

        // The MP5's card, equipped as the back weapon from its detail.
        UICamera.SimulateClick(cards.GetChild(1).gameObject);
        Engine.Step();
        Assert.True(GameObject.Find("GunModel").transform.Find("1020002").gameObject.activeSelf);
        // The flag is cleared first, so that the assert below can only pass if equipping set it.
        GunManager.bUpWeaponChanged = false;
        Click(panel, "WeaponDetail/LoadBackBtn");
        Assert.Equal(1020002, weapons.getWeapon(WeaponData.LoadPos.back).id);
        Assert.True(GunManager.bUpWeaponChanged);
        Assert.True(panel.transform.Find("WeaponDetail/LoadBackBtn/Check").gameObject.activeSelf);

        // Flag 3 (break through) puts the weapon that can break through first: an owned M16 at full stars with the card and coins.
        WeaponData m16 = weapons.GetWeaponByIdEx(1020001);
        // The M16 is owned, at full stars, and has break card 10312 and 5000 coins. Those are the
        // conditions under which flag 3 moves it to the front.
        weapons.addWeapon(m16);
        m16.Star = WeaponData.fullStarCount;
        PropManager.GetInstance().AddProp(10312, 1);
        Charge.coin = 5000;
        panel.showListWin(null, 3);
        Engine.Run(3);
        Assert.Equal("M16", cards.GetChild(0).Find("Name").GetComponent<UILabel>().text);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// Returns the names of all cards whose Selected child is active. An empty array means no card
    /// is marked.
    /// </summary>
    static string[] Marked(Component panel) { return panel.transform.Find("WeaponList/WeaponScroll").Cast<Transform>().Where(c => c.Find("Selected").gameObject.activeSelf).Select(c => c.Find("Name").GetComponent<UILabel>().text).ToArray(); }

    [Fact]
    public void TheListShownAgainMarksOnlyItsNewlySelectedCard()
    {
        weapons.BuyAndLoadWeapon(1020002);
        ArsenalPanel panel = Arsenal();
        panel.showListWin(null, 0);
        Engine.Run(3);
        UICamera.SimulateClick(panel.transform.Find("WeaponList/WeaponScroll").GetChild(1).gameObject);
        Assert.Equal(new[] { "MP5" }, Marked(panel));
        panel.showListWin(null, 0); // shown again, as after a make: its first card selected
        Engine.Run(3);
        // Only the AK47 is marked, so showing the list again cleared the MP5's earlier mark
        // instead of adding a second one.
        Assert.Equal(new[] { "AK47" }, Marked(panel));
    }

    [Fact]
    public void TheMainViewsReplaceButtonsOpenTheWeaponList()
    {
        ArsenalPanel panel = Arsenal();
        panel.OpenUI();
        // The main slot's replace button hides Main, opens WeaponList and marks the main weapon's
        // card.
        Click(panel, "Main/MainWeapon/Replace/bg");
        Engine.Run(3);
        Assert.False(panel.transform.Find("Main").gameObject.activeSelf);
        Assert.True(panel.transform.Find("WeaponList").gameObject.activeSelf);
        Assert.Equal(new[] { "AK47" }, Marked(panel));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ABreakThroughShowsTheBrokenModelOnTheStand()
    {
        ArsenalPanel panel = Arsenal();
        Transform model = GameObject.Find("GunModel").transform.Find("1020001");
        // Two children on the M16's model: one named with a "g" suffix that is visible before the
        // break, and one with "g_tupo" that replaces it after the break, as the asserts check.
        Make("1020001g", model.gameObject);
        Make("1020001g_tupo", model.gameObject);
        WeaponData m16 = weapons.GetWeaponByIdEx(1020001);
        weapons.addWeapon(m16);
        m16.Star = WeaponData.fullStarCount;
        PropManager.GetInstance().AddProp(10312, 1);
        Charge.coin = 5000;
        // With flag 3 the M16 is first in the list and selected, so the Break tab acts on the M16.
        panel.showListWin(null, 3); // the M16 first and selected
        Engine.Run(3);
        Click(panel, "WeaponEditor/BreakTab");
        Engine.Run(3);
        Assert.True(model.Find("1020001g").gameObject.activeSelf);
        Click(panel, "WeaponEditor/BreakUI/UpButton");
        Assert.True(m16.isBroken);
        Assert.True(model.Find("1020001g_tupo").gameObject.activeSelf);
        Assert.False(model.Find("1020001g").gameObject.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// Reads the title of the first ComDialogWin found. If no dialog is open, FindObjectOfType
    /// returns null and this helper throws.
    /// </summary>
    static string Prompt() { return UnityEngine.Object.FindObjectOfType<ComDialogWin>().transform.Find("View/Title").GetComponent<UILabel>().text; }

    [Fact]
    public void EditorMakesStarsUpAndBreaksThroughAtTheTableCostsAndPromptsTheShortfall()
    {
        ArsenalPanel panel = Arsenal();
        GameObject modelCamera = GameObject.Find("ModelCamera");
        panel.showListWin(null, 0);
        Engine.Run(3);
        Transform cards = panel.transform.Find("WeaponList/WeaponScroll");
        // The M16's card is found by its label, not by position, because the list's order depends
        // on which weapons are owned.
        Transform m16Card = cards.Cast<Transform>().First(c => c.Find("Name").GetComponent<UILabel>().text == "M16");
        UICamera.SimulateClick(m16Card.gameObject);
        // Thirty steps give the detail view time to show the model camera, which the next assert
        // checks.
        Engine.Run(30);
        Assert.True(modelCamera.activeSelf);
        Assert.Equal("M16", Text(panel, "WeaponEditor/TopName/CenterName"));
        Assert.Equal("0", Text(panel, "WeaponEditor/MakerUI/CostNum"));

        // gungrow 1020001, the guide's M4A1: its card 10301 x1 alone makes it. Without the card: the prompt.
        PropManager props = PropManager.GetInstance();
        Charge.coin = 1000;
        Click(panel, "WeaponEditor/MakerUI/UpButton");
        // Without card 10301 the make is refused, the materials prompt appears and the M16 stays
        // unowned.
        Assert.Equal("材料不足", Prompt());
        Assert.False(weapons.ifGetThisWeapon(1020001));

        props.AddProp(10301, 1);
        Click(panel, "WeaponEditor/MakerUI/UpButton");
        Assert.True(weapons.ifGetThisWeapon(1020001));
        Assert.Equal(1000, Charge.coin);
        // Making uses up the single card: its count goes from 1 to 0.
        Assert.Equal(0, props.GetPropData(10301).num);
        Assert.True(panel.transform.Find("WeaponEditor/PopWin/Make").gameObject.activeInHierarchy);
        Assert.False(panel.transform.Find("WeaponEditor/PopWin/Break").gameObject.activeSelf);
        Assert.False(modelCamera.activeSelf); // the popup hides the weapon model's camera, its close shows it again
        Engine.Run(3); // the list refreshes: the card is shown owned
        // An alpha of 1 on the card's Power label is the owned look. The list refresh in the step
        // above sets it.
        Assert.Equal(1f, m16Card.Find("Power").GetComponent<UILabel>().color.a);
        Click(panel, "WeaponEditor/PopWin/Make/Close");
        Assert.True(modelCamera.activeSelf);

        // Stars: the first is free, the second 750 coins; the third (1125) is short: the coin prompt.
        Click(panel, "WeaponEditor/StarTab");
        Engine.Run(3);
        // Three presses of the star button. Star 1 costs nothing. Star 2 costs 750 coins, leaving
        // 1000 − 750 = 250. Star 3 needs 1125, which is more than 250, so the coin prompt appears
        // and the star count stays at 2.
        for (int i = 0; i < 3; i++) { Click(panel, "WeaponEditor/StarUI/UpButton"); Engine.Run(3); }
        WeaponData m16 = weapons.getWeaponById(1020001);
        Assert.Equal(2, m16.Star);
        Assert.Equal(250, Charge.coin);
        Assert.Equal("金币不足", Prompt());

        // Break through at full stars: break card 10312 x1 and 5000 coins; the break popup follows.
        m16.Star = WeaponData.fullStarCount;
        props.AddProp(10312, 1);
        Charge.coin = 5000;
        Click(panel, "WeaponEditor/BreakTab");
        Engine.Run(3);
        Click(panel, "WeaponEditor/BreakUI/UpButton");
        Assert.True(m16.isBroken);
        // The break costs exactly the 5000 coins given above: 5000 − 5000 = 0.
        Assert.Equal(0, Charge.coin);
        Assert.True(panel.transform.Find("WeaponEditor/PopWin/Break").gameObject.activeInHierarchy);
        ForgetSingletons(typeof(PlayerWeaponDataManager)); // a restart reads the save
        PlayerWeaponDataManager.GetInstance().Init();
        Assert.True(PlayerWeaponDataManager.GetInstance().getWeaponById(1020001).isBroken);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>The guide's one clone on its overlay, once the frame has removed the step before.</summary>
    static GameObject Guided(int step)
    {
        // One step lets the guide remove the previous step's clone. Single then throws unless
        // exactly one "(Clone)" child remains on the overlay.
        Engine.Step();
        Assert.Equal(step, GuiderManager.GuideStep);
        GuiderBehavior guider = UnityEngine.Object.FindObjectOfType<GuiderBehavior>();
        return guider.transform.Cast<Transform>().Single(t => t.name.EndsWith("(Clone)")).gameObject;
    }

    [Fact]
    public void GuideLeadsFromTheM16CardThroughMakeEquipStarAndBreakToTheExit()
    {
        RegisterGuider();
        bool exitShown = false;
        // The handler only records that the exit event fired.
        EventManager.GetInstance().addEvent(EventKey.GuiderCloseArsenal, (o, i) => exitShown = true); // UI_MainAnim points at the exit (77)
        // The guide's make at step 66 needs card 10301, so the card is given here.
        PropManager.GetInstance().AddProp(10301, 1);
        // Step 63 is where the guide stands once the arsenal button has been tapped; opening the
        // list then moves it to 64.
        GuiderManager.GuideStep = 63; // the arsenal button tapped
        ArsenalPanel panel = Arsenal();
        panel.showListWin(null, 0);
        Engine.Run(6);
        // Step 64 highlights a copy of the M16's card, and clicking that copy advances the guide.
        Assert.Equal("M16", Guided(64).transform.Find("Name").GetComponent<UILabel>().text);
        UICamera.SimulateClick(Guided(64));
        Assert.Equal("MakerUI(Clone)", Guided(65).name);
        UICamera.SimulateClick(Guided(65));
        // At step 66 the UpButton inside the highlighted clone is clicked, not the clone itself,
        // and the M16 is made.
        UICamera.SimulateClick(Guided(66).transform.Find("UpButton").gameObject);
        Assert.True(weapons.ifGetThisWeapon(1020001));
        Engine.Run(3);
        Click(panel, "WeaponEditor/PopWin/Make/Close");
        // Closing the make popup leads to step 68, which highlights the main-slot equip button.
        Assert.Equal("LoadMainBtn(Clone)", Guided(68).name);
        UICamera.SimulateClick(Guided(68));
        Assert.Equal(1020001, weapons.getWeapon(WeaponData.LoadPos.main).id);
        Assert.Equal("StarTab(Clone)", Guided(70).name);
        UICamera.SimulateClick(Guided(70));
        UICamera.SimulateClick(Guided(71));
        // Step 72 stars the M16 up once, from 0 to 1. That is the first star, which is free.
        UICamera.SimulateClick(Guided(72).transform.Find("UpButton").gameObject);
        Assert.Equal(1, weapons.getWeaponById(1020001).Star);
        Assert.Equal("BreakTab(Clone)", Guided(74).name);
        UICamera.SimulateClick(Guided(74));
        Assert.Equal("WeaponScroll(Clone)", Guided(75).name);
        // At step 75 the guide moves on when the overlay's Cover is tapped, not the highlighted
        // WeaponScroll clone.
        UICamera.SimulateClick(UnityEngine.Object.FindObjectOfType<GuiderBehavior>().transform.Find("Cover").gameObject);
        Assert.Equal("BreakUI(Clone)", Guided(76).name);
        UICamera.SimulateClick(Guided(76));
        // After step 76 the guide raises GuiderCloseArsenal, which sets the flag registered above.
        Assert.True(exitShown);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheMenusArsenalButtonOpensTheArsenalOnTheEquippedWeaponsAndItsMainButtonGoesBackToTheLobby()
    {
        // With the guide over, the menu runs without any guide steps getting in the way.
        GuiderManager.GuideStep = (int)GuiderCfg.SeptDef.over;
        weapons.BuyAndLoadWeapon(1020002, WeaponData.LoadPos.back);
        // MainMenuScene builds the menu. The callback puts the arsenal panel on the scene's own
        // "Arsenal" object, reusing the GunModel stand where the scene has one.
        UI_MainAnim menu = MainMenuScene(root => Arsenal(root.transform.Find("Arsenal").gameObject));
        Engine.Run(2);

        UICamera.SimulateClick(GameObject.Find("gotoArsenal"));
        Engine.Run(40);
        menu.transform.position = new Vector3(0.5454897f, 1.61165f, 3.119638f); // the camera clip's stop at the arsenal
        Engine.Run(2);
        // A preState of 1 is the arsenal view and 0 the lobby, as the two halves of this test
        // show.
        Assert.Equal(1, menu.preState);
        Assert.True(menu.arsenalPanel.activeSelf);
        Assert.False(menu.playerPanel.activeSelf);
        Transform cards = menu.arsenalPanel.transform.Find("WeaponList/WeaponScroll");
        // Opening from the menu orders the cards the same way as flag 0: the main AK47 first, then
        // the owned MP5.
        Assert.Equal(new[] { "AK47", "MP5" }, cards.Cast<Transform>().Take(2).Select(c => c.Find("Name").GetComponent<UILabel>().text));

        UICamera.SimulateClick(GameObject.Find("gotoMain"));
        Engine.Run(40);
        menu.transform.position = new Vector3(0.2898593f, 1.61165f, 2.53146f); // the stop at the lobby
        Engine.Run(2);
        Assert.Equal(0, menu.preState);
        Assert.False(menu.arsenalPanel.activeSelf);
        // Going back to the lobby hides the arsenal panel again and shows the player panel.
        Assert.True(menu.playerPanel.activeSelf);
        Assert.Empty(Engine.Errors);
    }
}
