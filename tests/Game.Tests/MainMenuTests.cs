// The main menu (UIMain) and its panels, the coin and energy shops, the gift offers and the level-up panel, run through the game's own classes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds the scene objects a screen looks up by path, adds the game's component last,
/// then drives it with simulated clicks and engine steps. It checks the wallet in Charge, the
/// billing records in MM, the guide step and the scene chosen next, and ends with Engine.Errors
/// empty where asserted.
/// </summary>
public class MainMenuTests : GameTest
{
    // Toasts go to the log: the test reads what the player was shown there.
    readonly StringWriter log = new StringWriter();
    /// <summary>
    /// Kept so that Dispose can put the real console back after the constructor points Console.Out
    /// at log.
    /// </summary>
    readonly TextWriter console = Console.Out;

    public MainMenuTests()
    {
        // Cached singleton instances are dropped, so every test gets fresh level, task, timer,
        // weapon and prop managers rather than the ones an earlier test changed.
        ForgetSingletons(typeof(LevelDataManager), typeof(PlayerTaskDataManager), typeof(PlanTool), typeof(PlayerWeaponDataManager), typeof(PropManager));
        // The weapon config list is static and outlives the singleton, so it is emptied here as
        // well; otherwise an earlier test's entries would carry over.
        PlayerWeaponDataManager.mWeaponCfgDataList.Clear();
        // A fresh launch: the strengthen table not read yet.
        typeof(PlayerStrengthenManager).GetField("mDatas", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, new List<PlayerStrengthenData>());
        // Step 0 is a new player still in the guide; tests that need the guide out of the way set
        // SeptDef.over themselves.
        GuiderManager.GuideStep = 0;
        // From here on anything written to Console, toasts included, is collected in log for the
        // asserts.
        Console.SetOut(log);
    }

    public override void Dispose()
    {
        // Restored first, so that output from later tests and from the base teardown reaches the
        // real console.
        Console.SetOut(console);
        // The chained assignment clears all four static mode flags in one statement.
        gl.isEndlessMode = gl.isLookAt = gl.levelInit = gl.levelSlectComplete = false;
        // The player's level and strengthening are cached in statics that outlive the engine's reset.
        pl.lv = 1;
        pl.exp = 0;
        Charge.lv = 0;
        Charge.strenthenedNum = 0;
        base.Dispose();
    }

    /// <summary>The object at path under root, made with its parents where missing, holding the given components.</summary>
    static GameObject At(GameObject root, string path, params Type[] components)
    {
        // The walk starts at root and moves one path segment at a time.
        Transform t = root.transform;
        foreach (string part in path.Split('/'))
            t = t.Find(part) ?? Make(part, t.gameObject).transform;
        // A component that is already present is not added twice, so calling At again on the same
        // path changes nothing.
        foreach (Type c in components)
            if (t.GetComponent(c) == null) t.gameObject.AddComponent(c);
        return t.gameObject;
    }

    /// <summary>
    /// Finds by path under root; a missing path or missing label surfaces as a
    /// NullReferenceException, which fails the test.
    /// </summary>
    static string Text(GameObject root, string path) { return root.transform.Find(path).GetComponent<UILabel>().text; }

    static void Click(GameObject root, string path) { UICamera.SimulateClick(root.transform.Find(path).gameObject); }

    /// <summary>
    /// The panel component is added only after its four tier buttons and close button exist,
    /// because Unity runs Awake as soon as a component is added.
    /// </summary>
    static GameObject BuyPanel(Type panel)
    {
        // The object takes the type's name, e.g. "UI_MoneyBuy", which is how the second loop of
        // the shop test finds it globally.
        GameObject go = Make(panel.Name);
        for (int i = 0; i < 4; i++) At(go, "MoneyPanelview/Money/Grid/moneyBuy" + i);
        At(go, "MoneyPanelview/closeMoneyPanel");
        // TweenScale sits on MoneyPanelview itself, the node the panel scales when it opens and
        // closes.
        At(go, "MoneyPanelview", typeof(TweenScale));
        go.AddComponent(panel);
        return go;
    }

    [Fact]
    public void EachCoinAndEnergyTierAsksForItsProductAndOnlyAPaidAnswerAddsItsAmount()
    {
        // The root and the billing object have to exist before the panels start, since the buy
        // prompt and the payment requests go through them.
        Make("UI Root", null, typeof(UIRoot));
        Make("MMSDK", null, typeof(MMSDK));
        PropManager.GetInstance().Init();
        // Registers the prompt prefab whose clone, "CommonPop(Clone)", carries the BuyBtn that the
        // test presses.
        RegisterCommonPop();
        GameObject coins = BuyPanel(typeof(UI_MoneyBuy)), energy = BuyPanel(typeof(UI_EnergyBuy));
        // One step lets the panels run Start before the wallet is set, so the later balances come
        // only from purchases.
        Engine.Step();
        Charge.Money = 1000;
        Charge.mEnergest = 50;

        // Goes through eight buys: coins tiers 0–3, then energy tiers 0–3. Each tier opens the
        // prompt, BuyBtn confirms it, and two steps let the billing answer arrive.
        foreach (GameObject panel in new[] { coins, energy })
            for (int i = 0; i < 4; i++)
            {
                Click(panel, "MoneyPanelview/Money/Grid/moneyBuy" + i);
                UICamera.SimulateClick(GameObject.Find("CommonPop(Clone)/View/BuyBtn"));
                Engine.Run(2);
            }
        // The products must be requested in click order, which shows that each tier maps to its
        // own product.
        Assert.Equal(new[] { MM.COIN_2, MM.COIN_4, MM.COIN_6, MM.COIN_8, MM.ENG_1, MM.ENG_2, MM.ENG_3, MM.ENG_4 }, MM.Bought);
        Assert.Equal(1000, Charge.Money);
        Assert.Equal(50, Charge.mEnergest);
        // No payment was marked as paid, so each request fails, the balances stay as set, and the
        // failure toast appears in log.
        Assert.Contains("Toast: 支付结果：失败", log.ToString());

        foreach (string tier in new[] { "MoneyBuy/MoneyPanelview/Money/Grid/moneyBuy2", "EnergyBuy/MoneyPanelview/Money/Grid/moneyBuy3" })
        {
            // Marks only the next request as paid, so each of the two clicks below succeeds on its
            // own.
            MM.PayNextForTest();
            UICamera.SimulateClick(GameObject.Find("UI_" + tier));
            UICamera.SimulateClick(GameObject.Find("CommonPop(Clone)/View/BuyBtn"));
            Engine.Run(2);
        }
        // Coins tier 2 adds 180000 and energy tier 3 adds 40000, taking the balances from 1000 to
        // 181000 and from 50 to 40050.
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
        // With no strengthening, both stat columns come only from the level table.
        Charge.lv = 0;

        // The success screen's experience fill raises the level, then opens the panel.
        pl.lv = 2;
        panel.SetActive(true);
        // Forty steps give the panel's tweens and its effect time to play out before the labels
        // are read.
        Engine.Run(40);

        // With pl.lv at 2, the old column shows level 1 and the new column shows level 2, e.g. Hp
        // 1000 to 1040, Def 100 to 110, Yiliao 300 to 312.
        Assert.Equal(new[] { "1", "1000", "100", "100", "300" }, new[] { "LV", "Hp", "Def", "Rocket", "Yiliao" }.Select(s => Text(panel, "olditem/old" + s)));
        Assert.Equal(new[] { "2", "1040", "110", "110", "312" }, new[] { "LV", "Hp", "Def", "Rocket", "Yiliao" }.Select(s => Text(panel, "newitem/new" + s)));
        Assert.True(levelUp.itemTexiao.activeSelf);
        // The continue button hides both the panel and the glow.
        Click(panel, "gotoSuccess");
        Assert.False(panel.activeSelf);
        Assert.False(levelUp.newLight.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>The success screen as the in-level UI prefab holds it, under root, not yet shown.</summary>
    static GameObject SuccessScreen(GameObject root)
    {
        GameObject success = Make("SuccessPanel", root);
        // Hidden, so that UI_Success's show logic runs only when a test activates it, after every
        // field below has been set.
        success.SetActive(false);
        At(success, "success_exit");
        At(success, "success_goto");
        foreach (string label in new[] { "levelName", "task/success_task1", "task/success_task2", "task/success_task3", "playerLevel/playerLV", "success_ui/getEXP", "success_ui/getMoney", "levelScore" })
            At(success, label, typeof(UILabel));
        At(success, "playerLevel/playerEXP", typeof(UISprite));
        At(success, "success_ui/success_light", typeof(UISprite), typeof(TweenWidth));
        At(success, "success_ui/success_title", typeof(UISprite), typeof(TweenScale));
        UI_Success us = success.AddComponent<UI_Success>();
        // There are three star sprites, star1 to star3, one per task of the level.
        us.star = Enumerable.Range(1, 3).Select(i => Make("star" + i, success, typeof(UISprite)).GetComponent<UISprite>()).ToArray();
        // The level-up panel sits under root, beside the success screen, and stays hidden until a
        // level is gained.
        us.LevelUpPanel = Make("LevelUpPanel", root, typeof(TweenScale));
        us.LevelUpPanel.SetActive(false);
        us.newLight = Make("newLight", success);
        us.propReward = Make("propReward", success, typeof(UISprite)).GetComponent<UISprite>();
        return success;
    }

    /// <summary>A gift offer panel (UI_Tuisong or UI_TuisongSuccess) under root, not yet shown.</summary>
    static GameObject Offer(GameObject root, Type offer)
    {
        GameObject panel = Make("TuisongPanel", root, typeof(TweenScale));
        // Hidden until the success or level-start flow opens it; tests then read its price sprite
        // and press BuyGotoGame.
        panel.SetActive(false);
        // The charge sprite's name is the price that is shown, and the tests compare it with the
        // asserted string.
        At(panel, "BuyGotoGame/charge", typeof(UISprite));
        At(panel, "stillGotoGame");
        At(panel, "exit");
        At(panel, "tuisongGoldBG", typeof(UITexture));
        At(panel, "tuisongYinBG", typeof(UITexture));
        // The offer component is added last so that its lookups find the children built above.
        panel.AddComponent(offer);
        return panel;
    }

    [Fact]
    public void AFirstWinGivesStrengthenChancesAndTheGiftOfferAsksForItsProductGrantsNothingUnpaidAndTheNextLevelStillStarts()
    {
        Make("MMSDK", null, typeof(MMSDK));
        // A finished guide keeps the guide from taking over the success screen's buttons.
        GuiderManager.GuideStep = (int)GuiderCfg.SeptDef.over;
        GameObject root = Make("UI Root_Game(Clone)", null, typeof(UIRoot));
        GameObject offer = Offer(root, typeof(UI_TuisongSuccess));
        GameObject success = SuccessScreen(root);
        // Read before the screen is shown, so the assert can measure the award relative to this
        // value whatever the starting count.
        int chances = Charge.strenthenedNum;
        success.SetActive(true);
        // One step lets the screen's show logic run and grant the rewards.
        Engine.Step();
        int gold = Charge.gold;
        // A level won for the first time gives two strengthen chances (the guide's words, GuiderCfg.OpenPros1).
        Assert.Equal(chances + 2, Charge.strenthenedNum);

        Click(success, "success_goto");
        Engine.Step();
        Assert.True(offer.activeSelf);
        Assert.Equal("15元", offer.transform.Find("BuyGotoGame/charge").GetComponent<UISprite>().spriteName);
        // No payment was marked as paid, so the gift request fails; the asserts check that nothing
        // was granted and the level still goes ahead.
        Click(offer, "BuyGotoGame");
        Engine.Run(40);

        Assert.Equal(new[] { MM.buyXingyouGift }, MM.Bought);
        Assert.Equal(0, TuisongData.sil_buytime);
        Assert.Equal(gold, Charge.gold);
        // The next level is queued anyway, and the loading scene opens to load it.
        Assert.Equal("level1_2", SceneManager.GetInstance().nextScene);
        Assert.Equal("GameLoading", Application.loadedLevelName);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AnalyticsStartWithTheAppIdAndRecordTheLogin()
    {
        Make("MyUmeng", null, typeof(MyUmeng));
        // One step lets the analytics object's Start run. It must record the start call with the
        // app key and channel 1002, and a login event.
        Engine.Step();
        Assert.Contains("StartWithAppKeyAndChannelId(YOUR_UMENG_APP_KEY_1,1002)", Umeng.Analytics.Recorded);
        Assert.Contains("login_1,,,0,", MM.Events);
    }

    [Fact]
    public void TheTimerSelfCheckRunsItsTaskAndStopsIt()
    {
        Make("GameThread", null, typeof(GameThread));
        Make("TestPlanTool", null, typeof(TestPlanTool));
        // After 62 steps the timer thread has registered the test task.
        Engine.Run(62);
        Assert.True(PlanTool.Instance.HasTask("test"));
        // Thirty more steps let the task run and then be removed.
        Engine.Run(30);
        Assert.False(PlanTool.Instance.HasTask("test"));
    }

    [Fact]
    public void TheAwardListHoldsOneRowPerTask()
    {
        // Loads the task tables that mDailyTask is read from.
        PlayerTaskDataManager.Init();
        GameObject list = Make("TaskAward");
        Make("AwardUnion", list);
        // The scroll view's grid is where RefreshList puts one row per task.
        Make("Scroll", list, typeof(UIScrollView), typeof(UIGrid));
        TaskAwardScro awards = list.AddComponent<TaskAwardScro>();
        List<TaskData> daily = PlayerTaskDataManager.GetInstance().mDailyTask;

        // Fills the grid; one step lets the grid and the rows' labels settle.
        awards.RefreshList(daily);
        Engine.Step();
        Transform scroll = list.transform.Find("Scroll");
        Assert.Equal(daily.Count, scroll.childCount);
        // Each row's PropUnion holds the first award of its task, in task order.
        Assert.Equal(daily.Select(t => t.mAwards[0].id), Enumerable.Range(0, scroll.childCount).Select(i => scroll.GetChild(i).GetComponent<PropUnion>().mCurPropData.id));
        // Refreshing with a single task leaves exactly one row, so old rows do not pile up.
        awards.RefreshList(daily.Take(1).ToList());
        Assert.Equal(1, scroll.childCount);
    }

    // ---- The main menu scene (UIMain) ----

    /// <summary>
    /// The main menu scene as the game enters it: the objects kept from the start (audio, billing, the timer thread, the guide's
    /// and the prompt's prefabs), the shared scene with the real profile, level select and endless panel, the camera at the lobby stop.
    /// </summary>
    internal static UI_MainAnim MainMenu(Action<GameObject> more = null)
    {
        // The guide's and the prompt's prefabs are registered before the scene, because the menu
        // may open either as it starts.
        RegisterGuider();
        RegisterCommonPop();
        AudioManger audio = Make("AudioManger").AddComponent<AudioManger>();
        // The clip is named after the main menu track, which is how the first test checks which
        // music plays.
        audio.mBackAudio = new[] { new AudioClip { name = AudioCfg.BackMusic.MainMenu } };
        Make("MMSDK", null, typeof(MMSDK));
        Make("GameThread", null, typeof(GameThread));
        // The shared scene is built first and already holds Arsenal, which PlayerPanel looks up;
        // the callback then adds the three panels and any extra objects the caller asks for.
        UI_MainAnim menu = MainMenuScene(root =>
        {
            PlayerPanel(root);
            LevelPanel(root);
            WujinPanel(root);
            more?.Invoke(root);
        });
        // The camera starts at stop 0, the lobby, as if its intro clip had ended.
        menu.transform.position = Stops(menu)[0];
        return menu;
    }

    static GameObject Hidden(string name, GameObject parent, params Type[] components)
    {
        GameObject go = Make(name, parent);
        // Deactivated before any component is added, so their Awake waits until the menu shows the
        // panel.
        go.SetActive(false);
        foreach (Type c in components) go.AddComponent(c);
        return go;
    }

    /// <summary>The profile (UI_PlayerInfo) with its info and attribute pages and the strengthen popup (UI_PlayerStrengthen).</summary>
    static void PlayerPanel(GameObject root)
    {
        GameObject panel = Make("PlayerPanel", root);
        // Each entry is a path, optionally followed by ':' and the components to put on that node.
        Tree(panel, "playerTop:TweenPosition", "playerTop/exitPlayerInfo", "playerRight:TweenPosition", "playerRight/closePlayer",
            "playerRight/playerInfoData/playerFight2:UILabel", "playerRight/playerInfoData/playerLV2:UILabel", "playerRight/playerInfoData/playerLVSlider2:UISprite",
            "playerRight/playerAttribute:UISprite", "playerRight/playerAttribute/redTip2:UISprite", "playerRight/playerInfoBtn:UISprite",
            "playerRight/playerAttributeData/strenNum:UILabel", "playerRight/playerAttributeData/energyNum:UILabel", "playerRight/playerAttributeData/moneyNum:UILabel",
            "playerRight/playerAttributeData/strength", "playerRight/playerAttributeData/help", "playerRight/playerAttributeData/StrengthenPanel/bg:TweenScale",
            "playerRight/playerAttributeData/StrengthenPanel/bg/exit", "infoPanel/Check", "infoPanel/NoCheck", "infoPanel/redTip1:UISprite", "gunPanel/Check", "gunPanel/NoCheck",
            "lottery/lotteryEffect", "lottery/lotteryNum:UISprite");
        // Builds two columns of five stat labels: the current values and those after the next
        // strengthen.
        foreach (string page in new[] { "now", "next" })
            foreach (string stat in new[] { "binggo", "def", "hp", "level", "speed" })
                At(panel, "playerRight/playerAttributeData/" + page + "/" + stat, typeof(UILabel));
        // The strengthen popup is hidden under playerRight and opens after a successful
        // strengthen.
        GameObject levelUp = Hidden("levelUp", panel.transform.Find("playerRight").gameObject);
        Tree(levelUp, "bg:TweenPosition", "bg/widget/binggo:UILabel", "bg/widget/def:UILabel", "bg/widget/hp:UILabel", "bg/widget/level:UILabel", "bg/widget/goon");
        levelUp.AddComponent<UI_PlayerStrengthen>();
        // Its fields are set right after it is added, before the next engine step runs its Start.
        UI_PlayerInfo info = panel.AddComponent<UI_PlayerInfo>();
        info.PlayerPanel = panel;
        info.playerTop = panel.transform.Find("playerTop").gameObject;
        info.playerRight = panel.transform.Find("playerRight").gameObject;
        info.arsenalPanel = root.transform.Find("Arsenal").gameObject;
    }

    /// <summary>The level select (UI_Level, hidden in the lobby): its card template (UI_LevelInfo), the right-hand details, the paging and difficulty buttons, and its gift offer (UI_Tuisong).</summary>
    static void LevelPanel(GameObject root)
    {
        GameObject panel = Hidden("LevelPanel", root);
        Tree(panel, "LevelIndexR:TweenAlpha,TweenAlpha", "LevelIndexR/chapterName:UILabel", "LevelIndexR/LevelLeft/LevelInfo:UIScrollView", "LevelIndexR/LevelLeft/LevelInfo/LevelGrid:UIGrid",
            "LevelIndexR/ButtonSelectLevel/LastLevel", "LevelIndexR/ButtonSelectLevel/NextLevel", "LevelIndexR/starTotal/starTotalNum:UILabel",
            "LevelIndexR/indexLockPanel/indexLock:UITexture", "LevelIndexR/indexLockPanel/indexLock/lockchapterName:UILabel",
            "LeveBottomPanel/LevelBottom:TweenPosition", "LeveBottomPanel/LevelBottom/levelStartGame", "LeveBottomPanel/LevelBottom/level-nor/lock:UISprite",
            "LeveBottomPanel/LevelBottom/level-hard/lock:UISprite", "LeveBottomPanel/LevelBottom/level-nightmare/lock:UISprite",
            "LevelRight:TweenPosition", "LevelRight/describe:UILabel", "LevelRight/nameE:UILabel", "LevelRight/chapter:UILabel", "LevelRight/chapterStars:UILabel",
            "LevelRight/left:UISprite", "LevelRight/right:UISprite", "LevelRight/last:UISprite", "LevelRight/next:UISprite", "LevelRight/now:UILabel", "LevelRight/advised:UILabel");
        // The chapter index keeps pulsing in a loop rather than fading once.
        panel.transform.Find("LevelIndexR").GetComponent<TweenAlpha>().style = UITweener.Style.Loop;
        // Cleared so that the tests can tell whether a level was chosen: it stays null when a
        // locked stage is refused.
        SceneManager.GetInstance().nextScene = null;
        Transform right = panel.transform.Find("LevelRight");
        // The one card built here; the tests later find eight cards under LevelGrid.
        GameObject card = Tree(Make("levelPrefab", panel.transform.Find("LevelIndexR/LevelLeft/LevelInfo").gameObject, typeof(UISprite), typeof(UIToggle)),
            "name:UILabel", "select:UISprite", "lock:UISprite", "star0:UISprite", "star1:UISprite", "star2:UISprite");
        // Toggles in the same group are exclusive, so selecting one card clears the others.
        card.GetComponent<UIToggle>().group = 1;
        UI_LevelInfo info = card.AddComponent<UI_LevelInfo>();
        info.levelName = card.transform.Find("name").GetComponent<UILabel>();
        info.select = card.transform.Find("select").GetComponent<UISprite>();
        info.levelLock = card.transform.Find("lock").GetComponent<UISprite>();
        info.starLightLeft = Enumerable.Range(0, 3).Select(i => card.transform.Find("star" + i).GetComponent<UISprite>()).ToArray();
        // Stars are built twice: three on the card itself and three in the right-hand details.
        info.starLightRight = Enumerable.Range(0, 3).Select(i => Make("star" + i, right.gameObject, typeof(UISprite)).GetComponent<UISprite>()).ToArray();
        // Labels task1 to task3 hang under LevelRight, where the tests read the selected level's
        // task text.
        UILabel[] tasks = Enumerable.Range(1, 3).Select(i => Make("task" + i, right.gameObject, typeof(UILabel)).GetComponent<UILabel>()).ToArray();
        info.levelTask1 = tasks[0];
        info.levelTask2 = tasks[1];
        info.levelTask3 = tasks[2];
        info.LevelRight = right.gameObject;
        info.levelDescribe = right.Find("describe").GetComponent<UILabel>();
        info.levelNameE = right.Find("nameE").GetComponent<UILabel>();
        info.chapterName = right.Find("chapter").GetComponent<UILabel>();
        info.thisChapterStarNum = right.Find("chapterStars").GetComponent<UILabel>();
        info.selectLeft = right.Find("left").GetComponent<UISprite>();
        info.selectRight = right.Find("right").GetComponent<UISprite>();
        info.LastLevel = right.Find("last").GetComponent<UISprite>();
        info.NextLevel = right.Find("next").GetComponent<UISprite>();
        info.nowFirePower = right.Find("now").GetComponent<UILabel>();
        info.tuijianFirePower = right.Find("advised").GetComponent<UILabel>();
        UI_Level level = panel.AddComponent<UI_Level>();
        level.levelPanel = panel;
        level.levelBottom = panel.transform.Find("LeveBottomPanel/LevelBottom").gameObject;
        level.levelRight = right.gameObject;
        // The level select gets its own offer panel, a UI_Tuisong, which opens when a level is
        // started.
        level.TuisongPanel = Offer(root, typeof(UI_Tuisong));
    }

    /// <summary>The endless panel (UI_Wujin) with its prepare page.</summary>
    static void WujinPanel(GameObject root)
    {
        GameObject panel = Hidden("WujinPanel", root);
        Tree(panel, "leftEarth:UISprite,TweenPosition", "leftEarth/Sl", "leftEarth/wujinProgress:UISprite", "rightPart:UIWidget,TweenAlpha", "rightPart/challengeAward", "rightPart/everydayAward",
            "rightPart/wujinScore:UILabel", "rightPart/wujinScore0:UILabel", "WujinPrepare:TweenPosition", "WujinPrepare/WujinProp:UIWidget,TweenAlpha", "WujinChallengeReward", "WujinEveryReward");
        // Each circle has a sprite with scale and alpha tweens; the endless test checks
        // redCircle2's scale start at 0.5.
        foreach (string circle in new[] { "redCircle1", "redCircle2", "yellowCircle1", "yellowCircle2" })
            Tree(panel, "leftEarth/" + circle + ":UISprite,TweenScale,TweenAlpha");
        // Added last, after every child it looks up exists.
        panel.AddComponent<UI_Wujin>();
    }

    /// <summary>The camera's stops, where its animation clips end (index = the screen: 0 lobby, 2 shop, 3 level select, 4 the door, 5 endless).</summary>
    static Vector3[] Stops(UI_MainAnim menu)
    {
        // enShanPos is private, so it is read by reflection; the array returned is the component's
        // own, not a copy.
        return (Vector3[])typeof(UI_MainAnim).GetField("enShanPos", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(menu);
    }

    /// <summary>Lets the bars' tweens finish; then, if a camera move was started, ends its clip at the stop, as the Animator would.</summary>
    internal static void Settle(UI_MainAnim menu)
    {
        // Thirty-five steps let the bars' tweens finish whether or not the camera moves.
        Engine.Run(35);
        // A targetIndex of -1 means no move was started, as after a refused locked level.
        if (menu.targetIndex != -1)
        {
            // Puts the camera at the target stop, e.g. index 3 for level select, where UI_MainAnim
            // treats the move as done and sets preState.
            menu.transform.position = Stops(menu)[menu.targetIndex];
            // A second run lets the panels the new screen opens finish their tweens.
            Engine.Run(35);
        }
    }

    /// <summary>
    /// The title sprite's name identifies the current screen.
    /// </summary>
    static UISprite Title() { return GameObject.Find("globalTitle").GetComponent<UISprite>(); }

    [Fact]
    public void TheMainMenuStartsOnANewPlayersFirstFrameShowingTheWalletMusicRedDotsAndWallGuns()
    {
        GuiderManager.GuideStep = 0;
        Charge.Money = 1234;
        Charge.mEnergest = 56;
        UI_MainAnim menu = MainMenu();
        // Two steps let Start and the first Update run.
        Engine.Run(2);

        Assert.Empty(Engine.Errors);
        Assert.Equal("1234", GameObject.Find("realmoneyNum").GetComponent<UILabel>().text);
        Assert.Equal("56", GameObject.Find("realenergyNum").GetComponent<UILabel>().text);
        Assert.Equal("主角", Title().spriteName);
        AudioSource music = GameObject.Find("AudioManger").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Assert.Equal(AudioCfg.BackMusic.MainMenu, music.clip.name);
        // The arsenal's red dot is shown exactly when the weapon manager says a gun can be
        // handled.
        Assert.Equal(PlayerWeaponDataManager.GetInstance().CanHandle(), GameObject.Find("gotoArsenal").transform.Find("Red").gameObject.activeSelf);
        Transform wall = GameObject.Find("GunModel").transform;
        Assert.True(wall.Find("0").gameObject.activeSelf);
        // On the gun wall, a new player's first gun is shown and the fourth is hidden.
        Assert.False(wall.Find("3").gameObject.activeSelf);
        // The profile: the level and power of a new player from the player and strengthen tables.
        GameObject profile = GameObject.Find("PlayerPanel");
        Assert.Equal("1", Text(profile, "playerRight/playerInfoData/playerLV2"));
        // Power is filled in one step later than the level, so it is read only after this step.
        Engine.Step();
        Assert.Equal("1200", Text(profile, "playerRight/playerInfoData/playerFight2"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ThePlayButtonsLeftDoorLeadsToLevelSelectWhoseStartLoadsTheLevelThroughTheLoadingScreen()
    {
        UI_MainAnim menu = MainMenu();
        // The intro tweens must finish before buttons respond.
        Engine.Run(35);
        // The play button opens the mode picker, and its left door leads to level select.
        UICamera.SimulateClick(GameObject.Find("gotoLevel"));
        UICamera.SimulateClick(GameObject.Find("SelectModelPanel/left"));
        Settle(menu);

        Assert.Equal(3, menu.preState);
        Assert.Equal("选关", Title().spriteName);
        Assert.True(menu.levelPanel.activeSelf);
        Assert.False(menu.playerPanel.activeSelf);
        Assert.False(menu.SelectModelPanel.activeSelf);
        // Starting a level with level 1-1 selected by default queues its scene.
        UICamera.SimulateClick(GameObject.Find("levelStartGame"));
        Engine.Run(35);
        Settle(menu);
        Assert.Equal("level1_1", SceneManager.GetInstance().nextScene);
        Assert.Equal("GameLoading", Application.loadedLevelName);
        // The analytics name uses a hyphen, level1-1, while the scene name uses an underscore.
        Assert.Contains("GA.StartLevel(level1-1)", Umeng.Analytics.Recorded);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EndlessOpensItsPanelThenItsPreparePageAndStartsWujin101WithTheEndlessFlag()
    {
        UI_MainAnim menu = MainMenu();
        Engine.Run(35);
        UICamera.SimulateClick(GameObject.Find("gotoLevel"));
        UICamera.SimulateClick(GameObject.Find("SelectModelPanel/right"));
        Settle(menu);
        Assert.Equal(5, menu.preState);
        Assert.Equal("无尽挑战", Title().spriteName);
        Assert.True(menu.WujinPanel.activeSelf);
        // The panel heard it was shown (WujinPanelChanged as showUI) and played its circles.
        Assert.Equal(Vector3.one * 0.5f, menu.WujinPanel.transform.Find("leftEarth/redCircle2").GetComponent<TweenScale>().from);

        // Play, not yet prepared: the endless panel opens its prepare page; exit closes it and stays.
        GameObject prepare = menu.WujinPanel.transform.Find("WujinPrepare").gameObject;
        // On the endless screen the play button first opens the prepare page and sets the
        // endless-mode flag.
        UICamera.SimulateClick(GameObject.Find("gotoLevel"));
        Assert.True(prepare.activeSelf);
        Assert.True(gl.isWujinMode);
        // Exit closes only the prepare page, clears the flag and keeps the endless screen.
        UICamera.SimulateClick(GameObject.Find("globalExit"));
        Assert.False(gl.isWujinMode);
        Assert.Equal(5, menu.preState);

        // Pressing twice opens the prepare page again and then starts the endless level.
        UICamera.SimulateClick(GameObject.Find("gotoLevel"));
        UICamera.SimulateClick(GameObject.Find("gotoLevel"));
        Settle(menu);
        Assert.True(gl.isEndlessMode);
        Assert.Equal("wujin101", SceneManager.GetInstance().nextScene);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AfterAWinTheWayBackLandsInTheLobbyAndLevelSelectOpensAtTheNewlyUnlockedLevel()
    {
        // Level select's cards show firepower from the player's gun, so the weapon data has to be
        // loaded.
        PlayerWeaponDataManager.GetInstance().Init(); // the gun the guide gave the new player
        GuiderManager.GuideStep = (int)GuiderCfg.SeptDef.over;
        GameObject root = Make("UI Root_Game(Clone)", null, typeof(UIRoot));
        Offer(root, typeof(UI_TuisongSuccess));
        GameObject success = SuccessScreen(root);
        success.SetActive(true);
        Engine.Step();
        // Leaving through success_exit, rather than the continue button, returns to the menu.
        Click(success, "success_exit");
        Engine.Step();
        Application.LoadLevel("UIMain");
        Engine.Step();

        // Level three won in the guide: back in the menu it points at the gold boom (step 58, on the profile's lottery).
        GuiderManager.GuideStep = (int)GuiderCfg.SeptDef.levelthreeoverconfirm;
        UI_MainAnim menu = MainMenu();
        Engine.Step();
        // One step moves the guide from confirming level three to pointing at the main menu's
        // boom.
        Assert.Equal((int)GuiderCfg.SeptDef.clickmainboom, GuiderManager.GuideStep);
        Settle(menu);
        Assert.Equal(0, menu.preState);
        Assert.True(menu.playerPanel.activeSelf);

        // The play button's left door: level select, at the newly unlocked level.
        UICamera.SimulateClick(GameObject.Find("gotoLevel"));
        UICamera.SimulateClick(GameObject.Find("SelectModelPanel/left"));
        Settle(menu);
        Assert.Equal(3, menu.preState);
        Assert.True(menu.levelPanel.activeSelf);
        Transform cards = GameObject.Find("LevelGrid").transform;
        Assert.Equal(8, cards.childCount);
        // With level 1-1 won, the second card is the one preselected, and levelInfo holds its
        // index, 1.
        Assert.True(cards.GetChild(1).GetComponent<UIToggle>().value);
        Assert.Equal(1, LevelDataManager.GetInstance().levelInfo);

        // The exit button goes back to the lobby.
        UICamera.SimulateClick(GameObject.Find("globalExit"));
        Settle(menu);
        Assert.Equal(0, menu.preState);
        Assert.Equal("主角", Title().spriteName);
        Assert.True(menu.playerPanel.activeSelf);
        Assert.False(menu.levelPanel.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void StrengtheningSpendsItsCostAndAChanceAndRaisesTheLevelShownWhileTheGuideGoesFromStep48To53()
    {
        // The guide is placed at the task panel's close step, so the menu passes it on.
        GuiderManager.GuideStep = (int)GuiderCfg.SeptDef.clickclosetask;
        Charge.Money = 5000;
        Charge.mEnergest = 500;
        Charge.strenthenedNum = 2;
        // At level 1 the cap is 100, so 50 experience fills the bar halfway, 50/100 = 0.5.
        pl.exp = 50;
        UI_MainAnim menu = MainMenu();
        Engine.Run(2);
        // The task panel's step hands over to the profile (step 48).
        Assert.Equal(48, GuiderManager.GuideStep);
        GameObject profile = GameObject.Find("PlayerPanel");
        Assert.Equal(0.5f, profile.transform.Find("playerRight/playerInfoData/playerLVSlider2").GetComponent<UISprite>().fillAmount);

        // Opens the profile's info page, then its attribute page, where the strengthen costs are
        // shown.
        Click(profile, "infoPanel");
        Click(profile, "playerRight/playerAttribute");
        Engine.Step();
        // The first strengthen costs 2000 coins and no energy (the coins the guide's first achievement box pays).
        Assert.Equal(new[] { "100", "105", "2", "2000", "0" }, new[] { "now/binggo", "next/binggo", "strenNum", "moneyNum", "energyNum" }.Select(l => Text(profile, "playerRight/playerAttributeData/" + l)));
        Click(profile, "playerRight/playerAttributeData/strength");
        // Forty steps let the strengthen and the popup's tween run.
        Engine.Run(40);
        // Money goes 5000 − 2000 = 3000, energy stays at 500, chances go from 2 to 1, and the
        // strengthen level goes from 0 to 1.
        Assert.Equal(new[] { 3000, 500, 1, 1 }, new[] { Charge.Money, Charge.mEnergest, Charge.strenthenedNum, Charge.lv });
        GameObject levelUp = profile.transform.Find("playerRight/levelUp").gameObject;
        // The popup shows the values after this strengthen: 105, 1020 and level 1.
        Assert.Equal(new[] { "105", "1020", "1" }, new[] { "binggo", "hp", "level" }.Select(l => Text(levelUp, "bg/widget/" + l)));
        Assert.Equal(52, GuiderManager.GuideStep);
        Click(levelUp, "bg/widget/goon");
        Assert.False(levelUp.activeSelf);
        // The popup's step goes on to the play button (step 53).
        Assert.Equal(53, GuiderManager.GuideStep);

        // Short of energy for the next strengthening: the buy prompt, and nothing spent.
        Click(profile, "playerRight/playerAttributeData/strength");
        // The second strengthen needs more energy than the 500 held, so the prompt opens instead.
        Assert.Equal("能量不足", GameObject.Find("CommonPop(Clone)/View/Title").GetComponent<UILabel>().text);
        Assert.Equal(new[] { 3000, 500, 1, 1 }, new[] { Charge.Money, Charge.mEnergest, Charge.strenthenedNum, Charge.lv });
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BeforeALevelTheGiftOfferAsksForItsProductGrantsNothingUnpaidAndTheLevelStillStarts()
    {
        PlayerWeaponDataManager.GetInstance().Init(); // the gun the guide gave the new player
        GuiderManager.GuideStep = (int)GuiderCfg.SeptDef.over;
        // Clearing this lock opens chapter one's fourth stage, so it can be selected below.
        LevelDataManager.GetInstance().levelIsLock[0, 3] = 0;
        UI_MainAnim menu = MainMenu();
        Engine.Run(35);
        // The mode picker's left door.
        EventManager.GetInstance().dispath(EventKey.ENTER_LEVEL, null, 0);
        Settle(menu);
        // Setting the toggle directly selects the fourth card; one step lets the details update.
        GameObject.Find("LevelGrid").transform.GetChild(3).GetComponent<UIToggle>().value = true;
        Engine.Step();
        UICamera.SimulateClick(GameObject.Find("levelStartGame"));
        // Looked up after the click, since the offer panel is active only after level start opens
        // it.
        GameObject offer = GameObject.Find("TuisongPanel");
        Engine.Step();
        Assert.Equal("15元", offer.transform.Find("BuyGotoGame/charge").GetComponent<UISprite>().spriteName);
        int gold = Charge.gold;

        Click(offer, "BuyGotoGame");
        Engine.Run(35);
        Settle(menu);
        Assert.Equal(new[] { MM.buyXingyouGift }, MM.Bought);
        Assert.Equal(0, TuisongData.sil_buytime);
        Assert.Equal(gold, Charge.gold);
        // The fourth card of chapter one maps to level1_4.
        Assert.Equal("level1_4", SceneManager.GetInstance().nextScene);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LevelSelectShowsAChaptersCardsAndPagesThemLockedStagesToastAndTheDifficultyButtonsFollowTheChapter()
    {
        PlayerWeaponDataManager.GetInstance().Init(); // the new player's gun, whose firepower the cards show
        UI_MainAnim menu = MainMenu();
        LevelDataManager data = LevelDataManager.GetInstance();
        // Completing one task of 1-1 lights only the first of its three card stars.
        data.levelTask[0, 0, 0] = 1;  // 1-1's first task done
        // Opening chapter two's hard difficulty lets the hard button change state when the pages
        // switch.
        data.isLevelHard[1] = 2;      // chapter two's hard difficulty open
        Engine.Run(35);
        EventManager.GetInstance().dispath(EventKey.ENTER_LEVEL, null, 0);
        Settle(menu);

        Transform cards = GameObject.Find("LevelGrid").transform;
        Transform first = cards.GetChild(0);
        UISprite[] stars = Enumerable.Range(0, 3).Select(i => first.Find("star" + i).GetComponent<UISprite>()).ToArray();
        LevelUnlock hard = GameObject.Find("level-hard").GetComponent<LevelUnlock>();
        Assert.Equal(8, cards.childCount);
        Assert.Equal("1-1", first.Find("name").GetComponent<UILabel>().text);
        Assert.Equal(new[] { true, false, false }, stars.Select(s => s.enabled));
        Assert.False(first.Find("lock").GetComponent<UISprite>().enabled);
        Assert.True(cards.GetChild(1).Find("lock").GetComponent<UISprite>().enabled);
        Assert.Equal("消灭4个敌人", GameObject.Find("LevelRight/task1").GetComponent<UILabel>().text);
        // In chapter one the hard button is in the unlock state; in chapter two it turns
        // hasUnLocked, and it goes back when paging back.
        Assert.Equal(LevelUnlock.LevelState.unlock, hard.m_curState);

        // A locked stage: a toast, and nothing loads.
        cards.GetChild(1).GetComponent<UIToggle>().value = true;
        Assert.Equal(1, data.levelInfo);
        UICamera.SimulateClick(GameObject.Find("levelStartGame"));
        Engine.Run(40);
        Assert.Contains("Toast: 关卡未解锁", log.ToString());
        Assert.Equal(-1, menu.targetIndex);
        Assert.Null(SceneManager.GetInstance().nextScene);

        // The next page: chapter two, locked, its recommended power, its hard difficulty open.
        UICamera.SimulateClick(GameObject.Find("NextLevel"));
        Engine.Run(10);
        Assert.Equal(1, data.levelIndex);
        Assert.Equal("2-1", first.Find("name").GetComponent<UILabel>().text);
        Assert.NotNull(GameObject.Find("indexLock"));
        Assert.Equal("第二章", GameObject.Find("lockchapterName").GetComponent<UILabel>().text);
        Assert.Equal("战力3400+火力1700", GameObject.Find("LevelRight/advised").GetComponent<UILabel>().text);
        Assert.Equal(LevelUnlock.LevelState.hasUnLocked, hard.m_curState);

        UICamera.SimulateClick(GameObject.Find("LastLevel"));
        Engine.Run(10);
        Assert.Equal(0, data.levelIndex);
        Assert.Equal("1-1", first.Find("name").GetComponent<UILabel>().text);
        // GameObject.Find sees only active objects, so null here means the chapter lock cover is
        // hidden or gone.
        Assert.Null(GameObject.Find("indexLock"));
        Assert.Equal(LevelUnlock.LevelState.unlock, hard.m_curState);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ALevelUpOnTheSuccessScreenKeepsTheExperienceOverTheOldCap()
    {
        GuiderManager.GuideStep = (int)GuiderCfg.SeptDef.over;
        GameObject root = Make("UI Root_Game(Clone)", null, typeof(UIRoot));
        Offer(root, typeof(UI_TuisongSuccess));
        GameObject success = SuccessScreen(root);
        pl.lv = 1;
        pl.exp = 80; // level 1 (cap 100) winning level 1-1's 50: old 80 + 50 - 100 = 30
        success.SetActive(true);
        // The success screen's experience fill raises the level while these frames run.
        Engine.Run(20);
        Assert.Equal(2, pl.lv);
        Assert.Equal(30, pl.exp);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AfterEndlessTheShopsFirstExitGoesBackToTheLobby()
    {
        // The shop objects are added through the menu's extra-objects hook.
        UI_MainAnim menu = MainMenu(root => ShopTests.ShopObjects(root));
        Engine.Run(35);
        UICamera.SimulateClick(GameObject.Find("gotoLevel"));
        UICamera.SimulateClick(GameObject.Find("SelectModelPanel/right"));
        Settle(menu);
        // The prepare page opens and is closed at once, leaving the endless screen as the previous
        // one.
        UICamera.SimulateClick(GameObject.Find("gotoLevel")); // the endless prepare page, closed again
        UICamera.SimulateClick(GameObject.Find("globalExit"));
        UICamera.SimulateClick(GameObject.Find("gotoShop"));
        Settle(menu);
        Assert.Equal(2, menu.preState);
        // Exiting the shop returns to the lobby (0), not to the endless screen the player came
        // from.
        UICamera.SimulateClick(GameObject.Find("globalExit"));
        Settle(menu);
        Assert.Equal(0, menu.preState);
        Assert.Empty(Engine.Errors);
    }
}
