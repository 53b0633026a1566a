// The endless mode: the battle HUD, the prepare shop, the reward panels, and a run from the menu's start to its finish.
using System;
using UnityEngine;
using Xunit;

public partial class EndlessTests : GameTest
{
    public EndlessTests()
    {
        ForgetSingletons(typeof(PlayerWeaponDataManager), typeof(PropManager), typeof(LevelDataManager), typeof(PlanTool));
        PlayerWeaponDataManager.mWeaponCfgDataList.Clear();
        GuiderManager.GuideStep = (int)GuiderCfg.SeptDef.over;
        Make("GameThread", null, typeof(GameThread));
        Make("UI Root", null, typeof(UIRoot));
        RegisterCommonPop();
    }

    public override void Dispose()
    {
        // The run's state is static and outlives the engine's reset.
        gl.isEndlessMode = gl.isWujinOver = gl.isLookAt = gl.isWujinAnger = gl.stAngeringIsWork = false;
        gl.curWave = 1;
        gl.killAICurrentScore = gl.stWujinMoneyNum = gl.KillAIMaxNumber = gl.basePanelState = gl.allHitValue = gl.allHitKindValue = gl.currentHitKindValue = gl.maxHitKindValue = 0;
        base.Dispose();
    }


    /// <summary>A hidden panel under parent with its children, its script waking when it is shown.</summary>
    static GameObject Panel(GameObject parent, string name, Type script, params string[] specs)
    {
        GameObject go = Make(name, parent);
        go.SetActive(false);
        Tree(go, specs);
        if (script != null) go.AddComponent(script);
        return go;
    }

    static GameObject Find(GameObject root, string path) { return root.transform.Find(path).gameObject; }
    static void Click(GameObject root, string path) { UICamera.SimulateClick(Find(root, path)); }
    static string Text(GameObject root, string path) { return Find(root, path).GetComponent<UILabel>().text; }
    static string Sprite(GameObject root, string path) { return Find(root, path).GetComponent<UISprite>().spriteName; }

    static string[] RewardPanel()
    {
        var specs = new System.Collections.Generic.List<string> { "rewardPanel:TweenScale", "rewardPanel/exit", "rewardPanel/score:UILabel", "rewardPanel/score0:UILabel" };
        for (int i = 1; i <= 3; i++)
            foreach (string part in new[] { "getButton:UISprite", "bgGray:UISprite", "bgKuang:UISprite", "bgKuangGray:UISprite", "prop:UISprite", "propText:UILabel", "score:UILabel" })
                specs.Add("rewardPanel/rewardPart" + i + "/" + part);
        return specs.ToArray();
    }

    /// <summary>The menu's endless screen (UI_Wujin) with its prepare shop, its two reward panels and the reward popup beside them.</summary>
    static GameObject WujinScreen(GameObject parent = null)
    {
        GameObject screen = Tree(Make("WujinPanel", parent), "leftEarth:UISprite,TweenPosition", "leftEarth/Sl:Renderer", "leftEarth/wujinProgress:UISprite",
            "rightPart:UIWidget,TweenAlpha", "rightPart/challengeAward", "rightPart/everydayAward", "rightPart/wujinScore:UILabel", "rightPart/wujinScore0:UILabel");
        foreach (string c in new[] { "redCircle1", "redCircle2", "yellowCircle1", "yellowCircle2" }) Tree(screen, "leftEarth/" + c + ":UISprite,TweenScale,TweenAlpha");
        GameObject prepare = Panel(screen, "WujinPrepare", null, "WujinProp:UIWidget,TweenAlpha");
        prepare.AddComponent<TweenPosition>();
        foreach (string p in new[] { "WujinRPG", "WujinShoulei", "WujinYiliao", "WujinTiaoguan" }) Tree(prepare, "WujinProp/" + p + "/buy", "WujinProp/" + p + "/nowNum:UILabel");
        prepare.AddComponent<UI_WujinPre>();
        Panel(screen, "WujinChallengeReward", typeof(UI_WujinChallenge), RewardPanel());
        Panel(screen, "WujinEveryReward", typeof(UI_WujinEvery), RewardPanel());
        Panel(screen, "GetReward", typeof(TweenScale), "getButton", "Des:UILabel", "Icon:UISprite", "RWHD/Beijing:Renderer", "RWHD/Xian:Renderer", "RWHD/ZiTi:Renderer").AddComponent<UI_WujinGetReward>();
        UI_Wujin wujin = screen.AddComponent<UI_Wujin>();
        wujin.ChallRewardPanel = Find(screen, "WujinChallengeReward/rewardPanel");
        wujin.EveryRewardPanel = Find(screen, "WujinEveryReward/rewardPanel");
        return screen;
    }

    /// <summary>The main menu scene (UIMain) with its endless screen, woken.</summary>
    static UI_MainAnim Menu()
    {
        UI_MainAnim menu = MainMenuScene(root => WujinScreen(root));
        Engine.Run(2);
        return menu;
    }

    /// <summary>The menu's way to its endless screen: the GotoWujin event, then the camera clip's stop there.</summary>
    static void ToEndlessScreen(UI_MainAnim menu)
    {
        EventManager.GetInstance().dispath(EventKey.GotoWujin);
        Engine.Run(40);
        menu.transform.position = new Vector3(3.054543f, 2.298968f, 0.005009197f);
        Engine.Run(2);
    }

    [Fact]
    public void TheMenusPlayButtonOpensThePrepareShopWhereGrenadesRocketsAndMedkitsAreBoughtAndAShortfallPrompts()
    {
        PropManager.GetInstance().Init();
        UI_MainAnim menu = Menu();
        ToEndlessScreen(menu);
        Assert.True(menu.WujinPanel.activeSelf);

        // Not ready yet: the play button opens the prepare shop instead of starting.
        UICamera.SimulateClick(GameObject.Find("gotoLevel"));
        Engine.Run(2);
        GameObject shop = Find(menu.WujinPanel, "WujinPrepare");
        Assert.True(shop.activeSelf);
        Charge.Money = 4000;
        int grenades = Charge.ShouleiNum, rockets = Charge.RocketNum, medkits = Charge.YiliaoNum;
        Click(shop, "WujinProp/WujinShoulei/buy");  // 3 at 300
        Click(shop, "WujinProp/WujinYiliao/buy");   // 2 at 500
        Engine.Step();
        Assert.Equal(2100, Charge.Money);
        Assert.Equal((grenades + 3).ToString(), Text(shop, "WujinProp/WujinShoulei/nowNum"));
        Assert.Equal(medkits + 2, Charge.YiliaoNum);

        // Five rockets cost 2500: short of it, the prompt for coins opens and nothing is taken.
        Click(shop, "WujinProp/WujinRPG/buy");
        Engine.Step();
        Assert.Equal(2100, Charge.Money);
        Assert.Equal(rockets, Charge.RocketNum);
        Assert.Equal("金币不足", GameObject.Find("CommonPop(Clone)/View/Title").GetComponent<UILabel>().text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TodaysScoreAndTheBestScoreUnlockTheirRewardsEachClaimedOnceAndKeptAndThePopupShowsTheGrant()
    {
        PropManager.GetInstance().Init();
        GameObject screen = WujinScreen();
        Engine.Step();
        // Kept from today's runs (after the first heartbeat's new day, which clears today's score).
        gl.wujinScoreToday = 35000;
        gl.removeScore = 180000;
        int coins = Charge.Money, frags = new PropData(10311).num;

        // Today's 35000 reaches the first two daily rewards (10000 and 30000), not the third (70000).
        Click(screen, "rightPart/everydayAward");
        Engine.Run(3);
        GameObject daily = Find(screen, "WujinEveryReward");
        Assert.Equal("领取按钮-up", Sprite(daily, "rewardPanel/rewardPart2/getButton"));
        Assert.Equal("未达到领取要求", Sprite(daily, "rewardPanel/rewardPart3/getButton"));
        Click(daily, "rewardPanel/rewardPart1/getButton");
        Click(daily, "rewardPanel/rewardPart1/getButton");
        Click(daily, "rewardPanel/rewardPart3/getButton");
        Engine.Step();
        Assert.Equal(coins + 5000, Charge.Money);
        Assert.Equal("10201", Sprite(screen, "GetReward/Icon"));
        Assert.Equal("已领取", Sprite(daily, "rewardPanel/rewardPart1/getButton"));

        // The best score of 180000 reaches the second challenge reward: one more 10311.
        Click(screen, "rightPart/challengeAward");
        Engine.Run(3);
        GameObject challenge = Find(screen, "WujinChallengeReward");
        Assert.Equal("180000", Text(challenge, "rewardPanel/score"));
        Click(challenge, "rewardPanel/rewardPart2/getButton");
        Click(challenge, "rewardPanel/rewardPart3/getButton");
        Engine.Step();
        Assert.Equal(frags + 1, new PropData(10311).num);
        Assert.Equal("10311", Sprite(screen, "GetReward/Icon"));

        // The claims are kept.
        Engine.ReloadPlayerPrefs();
        Assert.Equal(new[] { 1, 0, -1 }, new[] { WujinData.WJstate, WujinData.WujinKillerNumState, WujinData.WujinMoneyNumState });
        Assert.Equal(new[] { 0, 1, -1 }, new[] { WujinData.getReward1, WujinData.getReward2, WujinData.getReward3 });
        Assert.Empty(Engine.Errors);
    }

    /// <summary>The battle scene's enemies as AIFactory finds them (level 01's waves of rocket men), and the HUD on the in-level UI.</summary>
    static GameObject BattleWithHud()
    {
        RocketLevel();
        return Hud(Make("WujinPanel", Make("UI Root_Game")));
    }

    /// <summary>The endless HUD (UI_WujinGame) on panel, with the award tips and the corner it looks up on the UI root.</summary>
    static GameObject Hud(GameObject panel)
    {
        GameObject root = panel.transform.root.gameObject;
        foreach (string tip in new[] { "BloodTip", "DamageTip", "RPGTip" }) Tree(root, "GamePanel/Center/AwardTips/" + tip + ":UISprite,TweenScale,TweenAlpha");
        Tree(root, "GamePanel/TopRight");
        GameObject hud = Tree(panel, "wujinWave/wujinWaveNum:UILabel", "topItem/wujinBinggoKill:UILabel", "topItem/wujinMultKill:UILabel", "topItem/wujinScore:UILabel",
            "wujinBuff:UISprite", "wujinMoney:TweenScale", "wujinMoney/wujinMoneyNum:UILabel", "WujinKuang/WujinAnger:UISprite", "WujinKuang/WujinAnger/wujinNuqi",
            "WujinKuang/WujinAnger/WujinAngerNum:UILabel", "wujinQiliu:UISprite", "Tips/angerTip:UIWidget,TweenAlpha", "Tips/angerTip/anger:UISprite,TweenScale",
            "Tips/angerTip/bg:UISprite,TweenWidth", "shootNuqi", "getMoney:UISprite,TweenAlpha,TweenScale", "getMoney/moneyNum:UILabel");
        hud.AddComponent<UI_WujinGame>();
        return hud;
    }

    [Fact]
    public void TheBattleHudShowsTheWaveAndWhatKillsScoreHealsOnAPickupRagesForTenSecondsAndPaysGoldStageCoinsByKind()
    {
        gl.isEndlessMode = true;
        gl.curWave = 2;
        GameObject hud = BattleWithHud();
        Engine.Run(90);

        // A head shot and a body shot kill the first wave's two men in a row.
        AIRocket[] men = UnityEngine.Object.FindObjectsOfType<AIRocket>();
        men[0].SendMessage("OnHit", new ShootInfo { damage = 1000, isArrowHit = true, isSameAiKind = true });
        men[1].SendMessage("OnHit", new ShootInfo { damage = 1000, isSameAiKind = true });
        Engine.Step();
        // The next wave is the level's 2nd of 2, in the run's 2nd battle: wave 2 + (2 - 1) * 2.
        Assert.Equal("第4波", Text(hud, "wujinWave/wujinWaveNum"));
        Assert.Equal("1", Text(hud, "topItem/wujinBinggoKill"));
        Assert.Equal("2", Text(hud, "topItem/wujinMultKill"));
        Assert.InRange(gl.killAICurrentScore, 1090, 1110);
        Assert.Equal(gl.killAICurrentScore.ToString(), Text(hud, "topItem/wujinScore"));
        Assert.Equal(gl.killAICurrentScore, gl.removeScore);

        // A pickup heals 30% of the player's health.
        gl.playerMaxblood = 1000;
        gl.playerBlood = 500;
        gl.stGetIcom2 = true;
        Engine.Step();
        Assert.Equal(800f, gl.playerBlood);

        // Ten kills fill the rage bar: rage for ten seconds, and the count starts over.
        gl.KillAIMaxNumber = 10;
        Assert.True(Engine.RunUntil(() => gl.isWujinAnger, 110));
        Engine.Step();
        Assert.Equal(0, gl.KillAIMaxNumber);
        Engine.Run(285);
        Assert.True(gl.isWujinAnger);
        Assert.True(Engine.RunUntil(() => !gl.isWujinAnger, 30));

        // In the gold stage a kind-12 animal's coin pays 30 into the wallet and the run's coins.
        gl.isWujinOver = true;
        int coins = Charge.Money;
        gl.WUjinSpecialHostageKind = 12;
        gl.isKilledWEJinSpecialHostage = gl.bBeKill = true;
        Engine.Run(2);
        Assert.Equal(coins + 30, Charge.Money);
        Assert.Equal("30", Text(hud, "wujinMoney/wujinMoneyNum"));
        Assert.Equal("30", Text(hud, "getMoney/moneyNum"));
        Assert.Empty(Engine.Errors);
    }

    /// <summary>The in-level UI of an endless scene: UIManage with the HUD, the revive panel and the endless end screens.</summary>
    static UIManage EndlessUI()
    {
        RegisterGuider();
        GameObject root = Make("UI Root_Game(Clone)", null, typeof(UIRoot));
        Make("BloodBar", root);
        GameObject manager = Make("UIManage", root);
        manager.SetActive(false);
        UIManage ui = manager.AddComponent<UIManage>();
        ui.GamePanel = Make("GamePanel", root);
        ui.uiCamera = Make("UI_Camera", root, typeof(Camera));
        ui.WujinPanel = Panel(root, "WujinPanel", null);
        ui.WujinGotoAwardPanel = Panel(root, "WujinGotoAward", typeof(UI_WujinGotoAward), "UI/kuang/score:UILabel", "UI/kuang/earth:UISprite", "UI/bg:UITexture",
            "title:UISprite", "title/ wave:UILabel", "confirm", "blackBG");
        ui.WujinAwardFailPanel = Panel(root, "WujinAwardFail", typeof(UI_WujinAwardFail), "UI/kuang/money:UILabel", "UI/kuang/needMoney:UILabel", "UI/kuang/jinbi:UISprite",
            "UI/kuang/time:UISprite", "UI/bg:UITexture", "UI/money:UISprite", "title:UISprite", "confirm", "cancel", "blackBG");
        ui.WujinAccountPanel = Panel(root, "WujinAccount", typeof(UI_WujinAccount), " wave:UILabel", "score:UILabel", "confirm");
        ui.WujinFinishPanel = Panel(root, "WujinFinish", typeof(UI_WujinFinish), "historyScore:UILabel", "money:UILabel", "totalScore:UILabel", "wave:UILabel", "confirm", "blackBG");
        ui.FuhuoPanel = Panel(root, "FuhuoPanel", typeof(TweenScale), "fuhuo", "fuhuoExit", "label:UILabel,TweenScale");
        UI_Fuhuo revive = ui.FuhuoPanel.AddComponent<UI_Fuhuo>();
        revive.label = Find(ui.FuhuoPanel, "label").GetComponent<UILabel>();
        revive.WujinFinishPanel = ui.WujinFinishPanel;
        revive.FailPanel = ui.FailPanel = Panel(root, "FailPanel", null);
        manager.SetActive(true);
        // The battle's start (glFuncion.Init) sets time going and the panel state to playing.
        Time.timeScale = 1;
        gl.basePanelState = 0;
        Engine.Run(2);
        return ui;
    }

    /// <summary>The menu's endless start: its play button opens the prepare shop, a second tap goes in, and the door loads wujin101.</summary>
    static void StartRun()
    {
        UI_MainAnim menu = Menu();
        ToEndlessScreen(menu);
        UICamera.SimulateClick(GameObject.Find("gotoLevel"));   // the prepare shop
        Engine.Run(2);
        UICamera.SimulateClick(GameObject.Find("gotoLevel"));   // ready: into the game
        Engine.Run(40);
        menu.transform.position = new Vector3(4.107305f, 1.61165f, 7.016432f);   // the camera clip's stop at the door
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == Loading.GameLoading, 10));
        Assert.Equal("wujin101", SceneManager.GetInstance().nextScene);
        Application.LoadLevel("wujin101");
        Engine.Step();
    }

    [Fact]
    public void ARunFromTheMenuGoesThroughTheGoldStageAndItsTimeOutToTheNextBattleAndADeathEndsItOnTheFinishScreen()
    {
        StartRun();
        UIManage ui = EndlessUI();
        Assert.True(ui.WujinPanel.activeSelf);

        // The battle is cleared on its 3rd wave of 10 with 150 points: the go-to-reward screen, whose confirm loads the gold stage.
        gl.killAICurrentScore = 150;
        gl.AIWaveIndex = 3;
        gl.AIWaveIndexALL = 10;
        gl.basePanelState = 1;
        Engine.Run(2);
        Assert.True(ui.WujinGotoAwardPanel.activeSelf);
        Click(ui.WujinGotoAwardPanel, "blackBG");
        Engine.Step();
        Assert.Equal("150", Text(ui.WujinGotoAwardPanel, "UI/kuang/score"));
        Assert.Equal("3", Text(ui.WujinGotoAwardPanel, "title/ wave"));
        Click(ui.WujinGotoAwardPanel, "confirm");
        Assert.True(gl.isWujinOver);
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == Loading.GameLoading, 10));
        Assert.Equal("wujin_jiangli", SceneManager.GetInstance().nextScene);
        Application.LoadLevel("wujin_jiangli");
        Engine.Step();
        ui = EndlessUI();

        // 250 coins in, the gold stage's clock runs out: 40 s more for 500, then the way on to the next battle.
        gl.stWujinMoneyNum = 250;
        Charge.Money = 600;
        gl.Time = 0;
        Engine.Run(2);
        Assert.True(ui.WujinAwardFailPanel.activeSelf);
        Assert.False(ui.FuhuoPanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Click(ui.WujinAwardFailPanel, "blackBG");
        Engine.Step();
        Assert.Equal("250", Text(ui.WujinAwardFailPanel, "UI/kuang/money"));
        Assert.Equal("500", Text(ui.WujinAwardFailPanel, "UI/kuang/needMoney"));
        Click(ui.WujinAwardFailPanel, "confirm");
        Assert.Equal(100, Charge.Money);
        Assert.Equal(40f, gl.Time);
        Assert.False(ui.WujinAwardFailPanel.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Engine.Run(2);
        Assert.Equal(0, gl.basePanelState);
        gl.Time = 0;
        Engine.Run(2);
        Click(ui.WujinAwardFailPanel, "cancel");
        Assert.False(gl.isWujinOver);
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == Loading.GameLoading, 10));
        Assert.Equal("wujin102", SceneManager.GetInstance().nextScene);
        Application.LoadLevel("wujin102");
        Engine.Step();
        ui = EndlessUI();

        // Killed on the 2nd wave with 400 points: revive is offered, and letting it go opens the finish screen.
        gl.killAICurrentScore = 400;
        gl.AIWaveIndex = 2;
        gl.basePanelState = -1;
        Engine.Step();
        Assert.True(ui.FuhuoPanel.activeSelf);
        Assert.False(ui.WujinAwardFailPanel.activeSelf);
        Click(ui.FuhuoPanel, "fuhuoExit");
        Engine.Run(30);
        Assert.True(ui.WujinFinishPanel.activeSelf);
        Assert.Equal("12", Text(ui.WujinFinishPanel, "wave"));
        Click(ui.WujinFinishPanel, "blackBG");
        Engine.Step();
        Assert.Equal(new[] { "400", "0", "250" }, new[] { Text(ui.WujinFinishPanel, "totalScore"), Text(ui.WujinFinishPanel, "historyScore"), Text(ui.WujinFinishPanel, "money") });

        // Its confirm keeps the run's score as today's and goes back to the menu, where time runs again.
        Click(ui.WujinFinishPanel, "confirm");
        Assert.Equal(400, gl.wujinScoreToday);
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == Loading.GameToMain, 10));
        Assert.Equal("UIMain", SceneManager.GetInstance().nextScene);
        Application.LoadLevel("UIMain");
        Engine.Step();
        Menu();
        Assert.Equal(1f, Time.timeScale);
        // The next run starts from the first wave with no score and no coins.
        Assert.Equal(new[] { 1, 0, 0 }, new[] { gl.curWave, gl.killAICurrentScore, gl.stWujinMoneyNum });
        Assert.Empty(Engine.Errors);
    }
}
