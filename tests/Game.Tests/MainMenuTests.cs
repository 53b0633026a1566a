// The main menu (UIMain) and its panels, the coin and energy shops, the gift offers and the level-up panel, run through the game's own classes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
    // Toasts go to the log: the test reads what the player was shown there.
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    public MainMenuTests()
    {
        ForgetSingletons(typeof(LevelDataManager), typeof(PlayerTaskDataManager), typeof(PlanTool));
        Console.SetOut(log);
    }

    public override void Dispose()
    {
        Console.SetOut(console);
        // The player's level and strengthening are cached in statics that outlive the engine's reset.
        pl.lv = 1;
        Charge.lv = 0;
        Charge.cpl = 0;
        base.Dispose();
    }

    /// <summary>The object at path under root, made with its parents where missing, holding the given components.</summary>
    static GameObject At(GameObject root, string path, params Type[] components)
    {
        Transform t = root.transform;
        foreach (string part in path.Split('/'))
            t = t.Find(part) ?? Make(part, t.gameObject).transform;
        foreach (Type c in components)
            if (t.GetComponent(c) == null) t.gameObject.AddComponent(c);
        return t.gameObject;
    }

    static string Text(GameObject root, string path) { return root.transform.Find(path).GetComponent<UILabel>().text; }

    static void Click(GameObject root, string path) { UICamera.SimulateClick(root.transform.Find(path).gameObject); }

    static GameObject BuyPanel(Type panel)
    {
        GameObject go = Make(panel.Name);
        for (int i = 0; i < 4; i++) At(go, "MoneyPanelview/Money/Grid/moneyBuy" + i);
        At(go, "MoneyPanelview/closeMoneyPanel");
        At(go, "MoneyPanelview", typeof(TweenScale));
        go.AddComponent(panel);
        return go;
    }

    [Fact]
    public void EachCoinAndEnergyTierAsksForItsProductAndOnlyAPaidAnswerAddsItsAmount()
    {
        Make("UI Root", null, typeof(UIRoot));
        Make("MMSDK", null, typeof(MMSDK));
        PropManager.GetInstance().Init();
        RegisterCommonPop();
        GameObject coins = BuyPanel(typeof(UI_MoneyBuy)), energy = BuyPanel(typeof(UI_EnergyBuy));
        Engine.Step();
        Charge.Money = 1000;
        Charge.mEnergest = 50;

        foreach (GameObject panel in new[] { coins, energy })
            for (int i = 0; i < 4; i++)
            {
                Click(panel, "MoneyPanelview/Money/Grid/moneyBuy" + i);
                UICamera.SimulateClick(GameObject.Find("CommonPop(Clone)/View/BuyBtn"));
                Engine.Run(2);
            }
        Assert.Equal(new[] { MM.COIN_2, MM.COIN_4, MM.COIN_6, MM.COIN_8, MM.ENG_1, MM.ENG_2, MM.ENG_3, MM.ENG_4 }, MM.Bought);
        Assert.Equal(1000, Charge.Money);
        Assert.Equal(50, Charge.mEnergest);
        Assert.Contains("Toast: 支付结果：失败", log.ToString());

        foreach (string tier in new[] { "MoneyBuy/MoneyPanelview/Money/Grid/moneyBuy2", "EnergyBuy/MoneyPanelview/Money/Grid/moneyBuy3" })
        {
            MM.PayNextForTest();
            UICamera.SimulateClick(GameObject.Find("UI_" + tier));
            UICamera.SimulateClick(GameObject.Find("CommonPop(Clone)/View/BuyBtn"));
            Engine.Run(2);
        }
        Assert.Equal(1000 + 180000, Charge.Money);
        Assert.Equal(50 + 40000, Charge.mEnergest);
    }

    [Fact]
    public void TheLevelUpPanelShowsTheOldLevelsStatsAgainstTheNewOnes()
    {
        GameObject panel = Make("LevelUpPanel");
        panel.SetActive(false);
        foreach (string stat in new[] { "Baoji", "Def", "Hp", "LV", "Move", "Rocket", "Shoulei", "Yiliao" })
        {
            At(panel, "olditem/old" + stat, typeof(UILabel));
            At(panel, "newitem/new" + stat, typeof(UILabel));
        }
        At(panel, "gotoSuccess");
        At(panel, "itemTexiao", typeof(UISprite), typeof(TweenScale));
        UI_LevelUp levelUp = panel.AddComponent<UI_LevelUp>();
        levelUp.newLight = Make("newLight");
        levelUp.itemTexiao = Make("effect");
        Charge.lv = 0;

        // The success screen's experience fill raises the level, then opens the panel.
        pl.lv = 2;
        panel.SetActive(true);
        Engine.Run(40);

        Assert.Equal(new[] { "1", "1000", "100", "100", "300" }, new[] { "LV", "Hp", "Def", "Rocket", "Yiliao" }.Select(s => Text(panel, "olditem/old" + s)));
        Assert.Equal(new[] { "2", "1040", "110", "110", "312" }, new[] { "LV", "Hp", "Def", "Rocket", "Yiliao" }.Select(s => Text(panel, "newitem/new" + s)));
        Assert.True(levelUp.itemTexiao.activeSelf);
        Click(panel, "gotoSuccess");
        Assert.False(panel.activeSelf);
        Assert.False(levelUp.newLight.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>The success screen as the in-level UI prefab holds it, under root, not yet shown.</summary>
    static GameObject SuccessScreen(GameObject root)
    {
        GameObject success = Make("SuccessPanel", root);
        success.SetActive(false);
        At(success, "success_exit");
        At(success, "success_goto");
        foreach (string label in new[] { "levelName", "task/success_task1", "task/success_task2", "task/success_task3", "playerLevel/playerLV", "success_ui/getEXP", "success_ui/getMoney", "levelScore" })
            At(success, label, typeof(UILabel));
        At(success, "playerLevel/playerEXP", typeof(UISprite));
        At(success, "success_ui/success_light", typeof(UISprite), typeof(TweenWidth));
        At(success, "success_ui/success_title", typeof(UISprite), typeof(TweenScale));
        UI_Success us = success.AddComponent<UI_Success>();
        us.star = Enumerable.Range(1, 3).Select(i => Make("star" + i, success, typeof(UISprite)).GetComponent<UISprite>()).ToArray();
        us.LevelUpPanel = Make("LevelUpPanel", root);
        us.LevelUpPanel.SetActive(false);
        us.newLight = Make("newLight", success);
        us.propReward = Make("propReward", success, typeof(UISprite)).GetComponent<UISprite>();
        return success;
    }

    /// <summary>A gift offer panel (UI_Tuisong or UI_TuisongSuccess) under root, not yet shown.</summary>
    static GameObject Offer(GameObject root, Type offer)
    {
        GameObject panel = Make("TuisongPanel", root, typeof(TweenScale));
        panel.SetActive(false);
        At(panel, "BuyGotoGame/charge", typeof(UISprite));
        At(panel, "stillGotoGame");
        At(panel, "exit");
        At(panel, "tuisongGoldBG", typeof(UITexture));
        At(panel, "tuisongYinBG", typeof(UITexture));
        panel.AddComponent(offer);
        return panel;
    }

    [Fact]
    public void AFirstWinGivesStrengthenChancesAndTheGiftOfferAsksForItsProductGrantsNothingUnpaidAndTheNextLevelStillStarts()
    {
        Make("MMSDK", null, typeof(MMSDK));
        GuiderManager.GuideStep = (int)GuiderCfg.SeptDef.over;
        GameObject root = Make("UI Root_Game(Clone)", null, typeof(UIRoot));
        GameObject offer = Offer(root, typeof(UI_TuisongSuccess));
        GameObject success = SuccessScreen(root);
        int chances = Charge.cpl;
        success.SetActive(true);
        Engine.Step();
        int gold = Charge.gold;
        // A level won for the first time gives two strengthen chances (the guide's words, GuiderCfg.OpenPros1).
        Assert.Equal(chances + 2, Charge.cpl);

        Click(success, "success_goto");
        Engine.Step();
        Assert.True(offer.activeSelf);
        Assert.Equal("15元", offer.transform.Find("BuyGotoGame/charge").GetComponent<UISprite>().spriteName);
        Click(offer, "BuyGotoGame");
        Engine.Run(40);

        Assert.Equal(new[] { MM.buyXingyouGift }, MM.Bought);
        Assert.Equal(0, TuisongData.sil_buytime);
        Assert.Equal(gold, Charge.gold);
        Assert.Equal("level1_2", SceneManager.GetInstance().nextScene);
        Assert.Equal("GameLoading", Application.loadedLevelName);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AnalyticsStartWithTheAppIdAndRecordTheLogin()
    {
        Make("MyUmeng", null, typeof(MyUmeng));
        Engine.Step();
        Assert.Contains("StartWithAppKeyAndChannelId(YOUR_UMENG_APP_KEY_1,1002)", Umeng.Analytics.Recorded);
        Assert.Contains("login_1,,,0,", MM.Events);
    }

    [Fact]
    public void TheTimerSelfCheckRunsItsTaskAndStopsIt()
    {
        Make("GameThread", null, typeof(GameThread));
        Make("TestPlanTool", null, typeof(TestPlanTool));
        Engine.Run(62);
        Assert.True(PlanTool.Instance.HasTask("test"));
        Engine.Run(30);
        Assert.False(PlanTool.Instance.HasTask("test"));
    }

    [Fact]
    public void TheAwardListHoldsOneRowPerTask()
    {
        PlayerTaskDataManager.Init();
        GameObject list = Make("TaskAward");
        Make("AwardUnion", list);
        Make("Scroll", list, typeof(UIScrollView), typeof(UIGrid));
        TaskAwardScro awards = list.AddComponent<TaskAwardScro>();
        List<TaskData> daily = PlayerTaskDataManager.GetInstance().mDailyTask;

        awards.RefreshList(daily);
        Engine.Step();
        Transform scroll = list.transform.Find("Scroll");
        Assert.Equal(daily.Count, scroll.childCount);
        Assert.Equal(daily.Select(t => t.mAwards[0].id), Enumerable.Range(0, scroll.childCount).Select(i => scroll.GetChild(i).GetComponent<PropUnion>().mCurPropData.id));
        awards.RefreshList(daily.Take(1).ToList());
        Assert.Equal(1, scroll.childCount);
    }
}
