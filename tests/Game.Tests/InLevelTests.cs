// In a level: start-up through SceneManage, the cover layout, the HUD, pause, the fail screen, the bomb and the coins.
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>
/// Level tests build their scenes from named objects, drive them with simulated clicks, dispatched
/// events and Engine frames, and most of them end by checking that Engine logged no errors.
/// </summary>
public class InLevelTests : LevelTest
{
    /// <summary>Objects under root at each path, with components by letter: S sprite, L label, T texture, a/p/s/h/w tweens of alpha, position, scale, height, width.</summary>
    static void Build(GameObject root, string spec)
    {
        // Spec entries are separated by spaces, and empty ones left by doubled spaces are dropped.
        // Each entry is a slash path, optionally followed by a colon and component letters.
        foreach (string entry in spec.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] parts = entry.Split(':');
            Transform at = root.transform;
            foreach (string name in parts[0].Split('/'))
                at = at.Find(name) ?? Make(name, at.gameObject).transform;
            // An entry without a colon only makes objects. Letters index into SLTapsh; w is not in
            // it, so IndexOf gives -1 and the default arm, TweenWidth, which any other unlisted
            // letter would also get.
            foreach (char c in parts.Length > 1 ? parts[1] : "")
                at.gameObject.AddComponent("SLTapsh".IndexOf(c) switch
                {
                    0 => typeof(UISprite), 1 => typeof(UILabel), 2 => typeof(UITexture), 3 => typeof(TweenAlpha),
                    4 => typeof(TweenPosition), 5 => typeof(TweenScale), 6 => typeof(TweenHeight), _ => typeof(TweenWidth)
                });
        }
    }

    /// <summary>The HUD panel (GamePanel) under the in-level UI root, with every widget UI_Game looks up, and its pause panel.</summary>
    internal static UI_Game MakeHud()
    {
        RegisterGuider();
        // The panel starts inactive, so UI_Game, added further down, gets no Awake or OnEnable
        // until every widget and field is set and the panel is activated last.
        GameObject panel = new GameObject("GamePanel");
        panel.SetActive(false);
        // The root is named like the clone that SceneManage makes from the UI Root_Game prefab in
        // the SceneManage test.
        panel.transform.parent = Make("UI Root_Game(Clone)", null, typeof(UIRoot)).transform;
        Build(panel, "TopLeft/playerblood:S TopLeft/playerblood/playerbloodNum:L ButtomRight/Shoot ButtomRight/Hide ButtomRight/Repick " +
            "TopLeft/Left:S TopRight/Right:S TopLeft/Pause Center/zoomShoot/smallzoom:S Center/zoomShootAim/smallzoomAim:S " +
            "Center/hide_Zoom/hideZoom:S Center/hide_Zoom/hideZoomAim:S Center/BigZoom:T Center/ShootCD:S Center/ShootCD/CD:L " +
            "Center/ShootCD/CDBack:S ButtomRight/Repick/bulletNum:L TopRight/ZhuWeapon:S TopRight/FuWeapon:S TopRight/change " +
            "Center/gameTime:S Center/gameTime/TimeLeft:L Center/SpecialEnemy:L Center/ShouleiTip:Sa Center/RocketTip:Sa Center/boomTip:S " +
            "TopLeft/enemy_head:S Center/multKillPanel:a Center/multKillPanel/multKill:S Center/multKillPanel/killemid:S " +
            "Center/multKillPanel/multKillScore:Lap Center/binggoPanel:a Center/binggoPanel/binggoKill:S Center/binggoPanel/kulou:S " +
            "Center/binggoPanel/binggoKillScore:Lap TopLeft/killMultNum/bkill:S TopLeft/killMultNum/killLabel:L " +
            "TopLeft/killMultNum/multKillSlider:S Center/showShouleiCD:S Center/showRocketCD:S Center/blood/blooding:Ta " +
            "Center/blood/bloodingBig:Ta Center/blood/bloodingSmall:Sa Center/useRocket:Sa Center/useShoulei:Sa Center/isLeftEnemy:S " +
            "Center/isRightEnemy:S Center/toastShow:Sa Center/toastShow/warnText:L TopLeft/playerbloodCutDown:S " +
            "Center/bloodRandom/random:Ta Center/bloodRandom/randomblood:Saph ButtomRight/Repick/wujinFree:S shouleiPos yiliaoPos RPGPos");
        // Six edge sprites for each kill panel: killedge1 to killedge6 and binggoedge1 to
        // binggoedge6.
        foreach (string kill in new[] { "multKillPanel/killedge", "binggoPanel/binggoedge" })
            for (int i = 1; i <= 6; i++) Build(panel, "Center/" + kill + i + ":S");
        // Each award tip gets a sprite, a scale tween and an alpha tween.
        foreach (string tip in new[] { "BloodTip", "DamageTip", "RPGTip", "ShouleiTip", "YiliaoTip" }) Build(panel, "Center/AwardTips/" + tip + ":Ssa");
        // The first entry names the button and its widgets, and the third names the gift label.
        // For the medkit these differ, which gives GiftYilaioNum beside btnYiliao.
        foreach (string[] prop in new[] { new[] { "Rocket", "Rocket", "Rocket" }, new[] { "Shoulei", "Shoulei", "Shoulei" }, new[] { "Yiliao", "Yiliao", "Yilaio" } })
        {
            string btn = "ButtomLeft/btn" + prop[0] + "/";
            // For Rocket this makes ButtomLeft/btnRocket with Rocketnum and GiftRocketNum as
            // labels and RocketCD and freeRocket as sprites.
            Build(panel, "ButtomLeft/btn" + prop[0] + " " + btn + prop[0] + "num:L " + btn + prop[0] + "CD:S " + btn + "free" + prop[0] + ":S " + btn + "Gift" + prop[2] + "Num:L");
        }
        UI_Game hud = panel.AddComponent<UI_Game>();
        // The four zoom sprites of each kind, and their four saved positions, are set straight on
        // the component rather than built by path.
        hud.zoomShoot = new UISprite[4];
        hud.zoomShootAim = new UISprite[4];
        for (int i = 0; i < 4; i++)
        {
            hud.zoomShoot[i] = Make("z" + i, panel, typeof(UISprite)).GetComponent<UISprite>();
            hud.zoomShootAim[i] = Make("za" + i, panel, typeof(UISprite)).GetComponent<UISprite>();
        }
        hud.oldPos = new Vector3[4];
        hud.oldPosAim = new Vector3[4];
        hud.multKillPanel = panel.transform.Find("Center/multKillPanel").gameObject;
        hud.binggoPanel = panel.transform.Find("Center/binggoPanel").gameObject;
        // The pause panel is a separate inactive object with no parent here; MakePause later
        // reparents it and fills it.
        hud.PausePanel = new GameObject("PausePanel");
        hud.PausePanel.SetActive(false);
        panel.SetActive(true);
        return hud;
    }

    /// <summary>
    /// Transform.Find gives null for a missing path, so a wrong path throws at this call and fails
    /// the test right there.
    /// </summary>
    static GameObject Child(Component c, string path) { return c.transform.Find(path).gameObject; }

    /// <summary>A level with its player and covers at x 4, 0 and -4 (the player starts at the first), the tutorial over, and the HUD.</summary>
    UI_Game StartLevelWithHud()
    {
        // Grenade, rocket and reload states an earlier level left behind.
        gl.isPickFrag = gl.isBthRepickFrag = gl.isCanRocket = gl.isLaunchRocket = gl.isReLoading = false;
        // Only x 12 is over 10, so it alone becomes the entry point. The points at 4, 0 and -4
        // become hide positions, and 4 is the first cover the player runs to.
        foreach (float x in new[] { 12f, 4f, 0f, -4f })
        {
            GameObject go = Make("cover" + x);
            go.tag = x > 10 ? "PlayerEnterPoint" : "PlayerHidePositions";
            go.transform.position = new Vector3(x, 0, 0);
        }
        MakeLevel(MakePlayerPrefab());
        Engine.Run(2);
        // Set after the level starts and before the HUD exists, so the HUD is made with the
        // tutorial already over.
        GuiderManager.GuideStep = (int)GuiderCfg.SeptDef.over;
        UI_Game hud = MakeHud();
        PlayerControl pc = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
        // The level counts as ready only once the body stands at x 4 and moveState is set, within
        // 300 frames.
        Assert.True(Engine.RunUntil(() => pc.body.transform.position.x == 4f && gl.moveState, 300));
        return hud;
    }

    [Fact]
    public void SceneManageCreatesTheFactoryTheGameUIAndThePropManagerAndMovesTheGuideToTheLevelsStep()
    {
        init level = MakeLevel(MakePlayerPrefab());
        // Level 02, with the guide set to step 23 below. Two frames later SceneManage has made its
        // three clones and the guide stands at 26.
        level.LevelIndex = "02";
        GameObject.Find("FPScamra").AddComponent<IsShow>();
        GameObject factory = Prefab("AIFactory");
        factory.tag = "AIFactroy";
        // SceneManage is added to the object loaded from Resources at test/SceneManager, and its
        // three prefabs are set right after, before any frame runs.
        SceneManage sm = ((GameObject)Resources.Load("test/SceneManager")).AddComponent<SceneManage>();
        sm.prefabAIFacroty = factory;
        sm.prefabUIGameMenu = Prefab("UI Root_Game");
        sm.propManager = Prefab("PropManager");
        GuiderManager.GuideStep = 23;
        Engine.Run(2);

        Assert.NotNull(GameObject.Find("AIFactory(Clone)"));
        Assert.NotNull(GameObject.Find("UI Root_Game(Clone)"));
        Assert.NotNull(GameObject.Find("PropManager(Clone)"));
        Assert.Equal(26, GuiderManager.GuideStep);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheCoverLayoutIsPlacedFromTheLevelsTableAndThePlayerRunsToTheFirstCover()
    {
        MakeLevel(MakePlayerPrefab());
        Engine.Run(2);
        CoverLayout();
        Engine.Run(2);

        Assert.Equal(3, SenceDateXML.barriers.Count);
        Assert.Equal(3, SenceDateXML.playerHidePositions.Count);
        Assert.Equal(1, GameObject.Find("Oil1(Clone)").GetComponent<oil>().oilkind);
        Assert.Equal(new Vector3(-12, 0, 0), GameObject.Find("Exit(Clone)").transform.position);
        // Every BarrierCtrol in the scene must sit at z 1.5, and there must be exactly three of
        // them.
        Assert.Equal(3, Array.FindAll(UnityEngine.Object.FindObjectsOfType<BarrierCtrol>(), b => b.transform.position.z == 1.5f).Length);
        // The player, refreshed onto the layout, runs from the entry point (x 12) to the first cover (x 4).
        PlayerControl pc = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
        Assert.True(Engine.RunUntil(() => pc.body.transform.position.x == 4f, 300));
        Assert.Empty(Engine.Errors);
    }

    /// <summary>The in-level UI's manager over the HUD, with its revive panel and the fail panel that follows it.</summary>
    internal static UIManage MakeUIManage(UI_Game hud)
    {
        // This is the UI Root_Game(Clone) object that MakeHud parented the panel to.
        GameObject root = hud.transform.parent.gameObject;
        Make("BloodBar", root);
        UIManage ui = Make("UIManage", root).AddComponent<UIManage>();
        ui.GamePanel = hud.gameObject;
        // uiCamera holds the GameObject; the bomb test reads its Camera component for
        // UICamera.mainCamera.
        ui.uiCamera = Make("UI_Camera", root, typeof(Camera));
        ui.FuhuoPanel = Make("FuhuoPanel", root, typeof(TweenScale));
        ui.FuhuoPanel.SetActive(false);
        // The revive panel's children are the fuhuo buy button, fuhuoExit, and a label carrying a
        // UILabel and a scale tween.
        Build(ui.FuhuoPanel, "fuhuo fuhuoExit label:Ls");
        UI_Fuhuo revive = ui.FuhuoPanel.AddComponent<UI_Fuhuo>();
        revive.label = Child(revive, "label").GetComponent<UILabel>();
        // The fail panel starts inactive; the countdown test waits for it to become active.
        revive.FailPanel = Make("FailPanel", root);
        revive.FailPanel.SetActive(false);
        return ui;
    }

    /// <summary>An enemy's shot takes the last of the player's health: the level is lost and the revive panel opens.</summary>
    static void KillPlayer()
    {
        Engine.Run(60); // past the player's start-up protection
        // The shot names an enemy ten units ahead as its source and a loss of 100000, meant to end
        // the player in one hit.
        ShootInfo shot = new ShootInfo { to = MakeEnemy(new Vector3(0, 0, 10)).gameObject, playerLoss = 100000 };
        GameObject.FindGameObjectWithTag("Player").SendMessage("OnHit", shot);
        // One frame lets the death open the revive panel before the caller checks it.
        Engine.Step();
    }

    [Fact]
    public void AnUnpaidBuyOnTheRevivePanelGoesOnAsACancelAndItsCountdownEndsOnTheFailScreen()
    {
        UIManage ui = MakeUIManage(StartLevelWithHud());
        RegisterCommonPop();
        // An MMSDK object for the purchase to go through; the two frames after the click are for
        // the billing's unpaid answer.
        Make("MMSDK", null, typeof(MMSDK));
        KillPlayer();
        Charge.cash = 3000;
        // The revive panel's buy button opens a CommonPop, and its BuyBtn starts the purchase.
        UICamera.SimulateClick(Child(ui.FuhuoPanel.transform, "fuhuo"));
        UICamera.SimulateClick(GameObject.Find("CommonPop(Clone)/View/BuyBtn"));
        Engine.Run(2); // the billing answers unpaid

        // An unpaid buy changes nothing: the prop flag stays off and the 3000 cash is not spent.
        Assert.False(gl.PropIsFromNian);
        Assert.Equal(3000, Charge.cash);
        // RunUntil allows 240 frames for the countdown to end and the fail panel to show.
        Assert.True(Engine.RunUntil(() => ui.FuhuoPanel.GetComponent<UI_Fuhuo>().FailPanel.activeSelf, 240)); // six seconds, then the panel closes
        Assert.False(ui.FuhuoPanel.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ARevivePutsTheLevelBackInPlaySoItsClockRunsAndItsEndLosesTheLevel()
    {
        UIManage ui = MakeUIManage(StartLevelWithHud());
        KillPlayer();
        Assert.True(ui.FuhuoPanel.activeSelf);
        // With 10000 cash the revive button revives, and the panel closes within 30 frames.
        Charge.cash = 10000;
        UICamera.SimulateClick(Child(ui.FuhuoPanel.transform, "fuhuo"));
        Assert.True(Engine.RunUntil(() => !ui.FuhuoPanel.activeSelf, 30));

        // A clock that falls over 30 frames shows the level is back in play. Setting it to 0.01
        // then ends it within three frames with failReason 2, which reopens the revive panel.
        float left = gl.Time;
        Engine.Run(30);
        Assert.True(gl.Time < left);
        gl.Time = 0.01f;
        Engine.Run(3);
        Assert.Equal(2, gl.failReason);
        Assert.True(ui.FuhuoPanel.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheHudMovesThePlayerSpendsGiftPropsFirstShowsHealthAndAmmoAndTheClocksEndLosesTheLevel()
    {
        UI_Game hud = StartLevelWithHud();
        UIManage ui = MakeUIManage(hud);
        PlayerControl pc = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
        pc.blood = Prefab("heal");
        // Console output is captured so the toast text, which goes to stdout, can be searched; the
        // original writer is put back before that check.
        var console = new System.IO.StringWriter();
        System.IO.TextWriter stdout = Console.Out;
        Console.SetOut(console);

        // Right slides to the next cover.
        UICamera.SimulateClick(Child(hud, "TopRight/Right"));
        // nowHideIndex must go from 0 to 1, and the wait also needs isCanReShoot before the next
        // step goes on.
        Assert.True(Engine.RunUntil(() => pc.nowHideIndex == 1 && gl.isCanReShoot, 200));

        // The medkit: the gift first, then the wallet's, then a toast.
        gl.playerBlood = 100;
        gl.yiliaoGiftNum = 1;
        Charge.yiliaoCharge = 1;
        GameObject medkit = Child(hud, "ButtomLeft/btnYiliao");
        UICamera.SimulateClick(medkit);
        Engine.Run(2);
        Assert.Equal(0, gl.yiliaoGiftNum);
        Assert.Equal(1, Charge.yiliaoCharge);
        Assert.Equal(100 + PlayerDataManager.instance.AddBlood, gl.playerBlood);
        // yiliaoTime times 30 frames, plus five, waits out the medkit's cooldown before the next
        // tap.
        Engine.Run((int)(gl.yiliaoTime * 30) + 5);
        // The second tap, with no gift left, spends the paid medkit. The third, with none of
        // either, only shows the toast.
        UICamera.SimulateClick(medkit);
        Assert.Equal(0, Charge.yiliaoCharge);
        Engine.Run((int)(gl.yiliaoTime * 30) + 5);
        UICamera.SimulateClick(medkit);
        Console.SetOut(stdout);
        Assert.Contains("Toast: 数量不足，无法使用", console.ToString());

        // The grenade: the gift first; the player takes it up, and the aim window's end throws it.
        gl.shouleiGiftNum = 1;
        Charge.shouleiCharge = 2;
        UICamera.SimulateClick(Child(hud, "ButtomLeft/btnShoulei"));
        Assert.Equal(0, gl.shouleiGiftNum);
        Assert.Equal(2, Charge.shouleiCharge);
        Animator anim = pc.body.GetComponent<Animator>();
        // A frame later the body's Animator has isWillThrow set; after shouleiTime times 30
        // frames, plus five, isThrow is set too.
        Engine.Step();
        Assert.True(anim.GetBool("isWillThrow"));
        Engine.Run((int)(gl.shouleiTime * 30) + 5);
        Assert.True(anim.GetBool("isThrow"));

        // Health, ammo and the clock are shown; the clock's end loses the level (time out) and opens the revive panel.
        Assert.Equal(((int)gl.playerBlood).ToString(), Child(hud, "TopLeft/playerblood/playerbloodNum").GetComponent<UILabel>().text);
        // The clip label reads current over maximum, here 30/30.
        Assert.Equal("30/30", Child(hud, "ButtomRight/Repick/bulletNum").GetComponent<UILabel>().text);
        // Starting from 31, 45 frames bring the clock under 30 seconds, so the label reads 0:29
        // and the warning toast shows.
        gl.Time = 31;
        Engine.Run(45);
        Assert.Equal("0:29", Child(hud, "Center/gameTime/TimeLeft").GetComponent<UILabel>().text);
        Assert.Equal("您的时间只剩30秒了,请尽快消灭敌人!", Child(hud, "Center/toastShow/warnText").GetComponent<UILabel>().text);
        gl.Time = 0.01f;
        Engine.Run(3);
        Assert.Equal(2, gl.failReason);
        Assert.True(ui.FuhuoPanel.activeSelf);
        // Time is stopped while the revive panel is open.
        Assert.Equal(0f, Time.timeScale);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheReloadButtonRefillsTheClipAndRunsTheReloadRing()
    {
        UI_Game hud = StartLevelWithHud();
        AutoShootGun ak = (AutoShootGun)GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>().GM.gunTmp;
        // A partial clip of 10. Within two frames the Repick button refills it to BulletNumbers,
        // shows the reload ring and its label, and locks shooting.
        ak.bulletNumbers = 10;
        UICamera.SimulateClick(Child(hud, "ButtomRight/Repick"));
        Engine.Run(2);

        Assert.Equal(ak.BulletNumbers, ak.bulletNumbers);
        Assert.True(Child(hud, "Center/ShootCD").GetComponent<UISprite>().enabled);
        Assert.NotEqual("", Child(hud, "Center/ShootCD/CD").GetComponent<UILabel>().text);
        Assert.True(gl.isShootLocked);
        Assert.True(Engine.RunUntil(() => !gl.isReLoading, 300));
        // The ring is hidden and the lock lifted only a frame after isReLoading clears.
        Engine.Step();
        Assert.False(Child(hud, "Center/ShootCD").GetComponent<UISprite>().enabled);
        Assert.False(gl.isShootLocked);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EachLevelStartsWithAFullClockInPlayAndFreeToShoot()
    {
        // Stale values from an earlier level; MakeLevel resets the clock to 300, basePanelState to
        // 0 and isAllowShoot to true.
        gl.Time = 0;
        gl.basePanelState = 4;
        gl.isAllowShoot = false;
        MakeLevel(MakePlayerPrefab());
        Engine.Run(2);

        Assert.Equal(300f, gl.Time);
        Assert.Equal(0, gl.basePanelState);
        Assert.True(gl.isAllowShoot);
    }

    /// <summary>The HUD's pause panel, with the widgets UI_Pause looks up.</summary>
    internal static UI_Pause MakePause(UI_Game hud)
    {
        GameObject pause = hud.PausePanel;
        // The pause panel is moved under the UI root beside the HUD and then given the widgets
        // that UI_Pause looks up.
        pause.transform.parent = hud.transform.parent;
        Build(pause, "Global/Exit Global/Goto Global/lingminMax Global/lingminMin Global/lingminNum:L Global/lingminSlider:S " +
            "normal/levelName:L normal/task/pause_task1:L normal/task/pause_task2:L normal/task/pause_task3:L wujinSpecial");
        // The sensitivity slider needs a UISlider on top of its sprite.
        Child(pause.transform, "Global/lingminSlider").AddComponent<UISlider>();
        UI_Pause up = pause.AddComponent<UI_Pause>();
        up.PausePanel = pause;
        up.star = new[] { Make("s1", pause, typeof(UISprite)).GetComponent<UISprite>(), Make("s2", pause, typeof(UISprite)).GetComponent<UISprite>(), Make("s3", pause, typeof(UISprite)).GetComponent<UISprite>() };
        return up;
    }

    [Fact]
    public void PauseStopsTimeShowsTheLevelAndItsTasksResumesSetsTheSensitivityAndExitsToTheMenu()
    {
        UI_Game hud = StartLevelWithHud();
        UI_Pause up = MakePause(hud);
        GameObject pause = up.gameObject;
        // With sensitivity at 0.5, one tap on lingminMax shows 51 in both LingminShow and the
        // label.
        gl.Lingmin = 0.5f;

        // Pause: after one frame time has stopped, and the panel is up with the level name from
        // ptArr and the first task of level 1, with the first star off.
        UICamera.SimulateClick(Child(hud, "TopLeft/Pause"));
        Engine.Step();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(pause.activeSelf);
        Assert.Equal(LevelDataManager.ptArr[0, 0], Child(pause.transform, "normal/levelName").GetComponent<UILabel>().text);
        Assert.Equal(LevelTaskManager.getTaskDes(LevelTaskManager.getLevelTaskData(1)[0]), Child(pause.transform, "normal/task/pause_task1").GetComponent<UILabel>().text);
        Assert.False(up.star[0].enabled);

        UICamera.SimulateClick(Child(pause.transform, "Global/lingminMax"));
        Assert.Equal(51f, gl.LingminShow);
        Assert.Equal("51", Child(pause.transform, "Global/lingminNum").GetComponent<UILabel>().text);
        gl.Lingmin = 0.5f; // the saved default, which gl keeps cached past a reset of the saved values

        // Goto resumes: timeScale is back to 1 and the panel is closed.
        UICamera.SimulateClick(Child(pause.transform, "Global/Goto"));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(pause.activeSelf);

        UICamera.SimulateClick(Child(hud, "TopLeft/Pause"));
        // Exit from a fresh pause queues UIMain and sets timeScale back to 1.
        UICamera.SimulateClick(Child(pause.transform, "Global/Exit"));
        Assert.Equal("UIMain", SceneManager.GetInstance().nextScene);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheFailScreenShowsTheReasonRetriesTheLevelGoesBackAndItsUnpaidGiftGrantsNothing()
    {
        // The fail panel is built inactive so that UI_Fail starts only when the panel is
        // activated, after failReason has been set to 2.
        GameObject fail = new GameObject("FailPanel");
        fail.SetActive(false);
        Build(fail, "fail_button/fail_main fail_button/fail_again levelName:L failReason:L fail_ui/fail_title:Ts fail_ui/fail_light:Tw " +
            "TuisongGoldPanel/buyGoldButton TuisongWeaponPanel/TuisongLeft:Tp TuisongWeaponPanel/TuisongRight:Tp " +
            "TuisongWeaponPanel/TuisongRight/buyYinButton TuisongWeaponPanel/failTuisongText2:Ss TuisongPropPanel/buyPropButton");
        UI_Fail uf = fail.AddComponent<UI_Fail>();
        uf.TuisongGoldPanel = Child(fail.transform, "TuisongGoldPanel");
        uf.TuisongWeaponPanel = Child(fail.transform, "TuisongWeaponPanel");
        uf.TuisongPropPanel = Child(fail.transform, "TuisongPropPanel");
        gl.failReason = 2;
        int gold = Charge.gold;
        fail.SetActive(true);
        Engine.Step();

        Assert.Equal("失败原因:时间结束", Child(fail.transform, "failReason").GetComponent<UILabel>().text);
        // The level name here comes from nameAre, not from the ptArr table the pause panel uses.
        Assert.Equal(LevelDataManager.nameAre[0, 0], Child(fail.transform, "levelName").GetComponent<UILabel>().text);
        // Buying the gold offer without payment leaves gold unchanged and its button still
        // showing.
        UICamera.SimulateClick(Child(fail.transform, "TuisongGoldPanel/buyGoldButton"));
        Engine.Step();
        Assert.Equal(gold, Charge.gold);
        Assert.True(Child(fail.transform, "TuisongGoldPanel/buyGoldButton").activeSelf);

        // Retry queues level1_1, and the main-menu button queues UIMain.
        UICamera.SimulateClick(Child(fail.transform, "fail_button/fail_again"));
        Assert.Equal("level1_1", SceneManager.GetInstance().nextScene);
        UICamera.SimulateClick(Child(fail.transform, "fail_button/fail_main"));
        Assert.Equal("UIMain", SceneManager.GetInstance().nextScene);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ABombCountsDownFromItsPlantBlowsUpInSlowMotionAndTheHudLosesTheLevel()
    {
        UI_Game hud = StartLevelWithHud();
        UIManage ui = MakeUIManage(hud);
        // UICamera.mainCamera is pointed at the Camera component on the UI camera object.
        UICamera.mainCamera = ui.uiCamera.GetComponent<Camera>();
        boomCount bomb = Make("boomCount").AddComponent<boomCount>();
        bomb.boomCountDown = Make("countDown", null, typeof(UISprite)).GetComponent<UISprite>();
        bomb.boomCD = Make("cd", null, typeof(UILabel)).GetComponent<UILabel>();
        bomb.BoomAls = Prefab("blast");
        bomb.SlowCamera = Prefab("SlowCamera");
        bomb.SlowCamera.AddComponent<SlowCamera>();
        bomb.BoomPos = new Vector3(0, 0, 20);
        // A three-second countdown; 15 frames in, the label reads 2.
        gl.aiAirTime = 3;
        bomb.isBoom = true; // the bomber's plant
        Engine.Run(15);
        Assert.Equal("2", bomb.boomCD.text);

        // Within 100 frames the blast appears at BoomPos, time slows to 0.1 and a SlowCamera clone
        // is made.
        Assert.True(Engine.RunUntil(() => GameObject.Find("blast(Clone)") != null, 100));
        Assert.Equal(0.1f, Time.timeScale);
        Assert.Equal(bomb.BoomPos, GameObject.Find("blast(Clone)").transform.position);
        Assert.NotNull(GameObject.Find("SlowCamera(Clone)"));
        // The level is lost: the bomb went off.
        Engine.Step();
        Assert.True(ui.FuhuoPanel.activeSelf);
        Assert.Equal(3, gl.failReason);
        gl.aiAirTime = 10; // the countdown's length as the game starts
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void CoinsFlyFromAKillToTheEndlessCounterOnAddGlod()
    {
        // A camera tagged MainCamera is named FPScamra, and the coin counter wujinMoney sits at
        // (5, 5, 0) under the UI root.
        Make("FPScamra", null, typeof(Camera)).tag = "MainCamera";
        GameObject root = Make("UI Root", null, typeof(UIRoot));
        Make("UI_Camera", root, typeof(Camera));
        GameObject counter = Make("wujinMoney", root);
        counter.transform.position = new Vector3(5, 5, 0);
        GameObject coins = Make("coins", root);
        Make("Sprite", coins, typeof(UISprite));
        coins.AddComponent<CoinFlyManager>();
        // bBeKill starts false and must be set by the time the coin is gone.
        gl.bBeKill = false;
        GameObject dead = Make("deadSoldier");
        dead.transform.position = new Vector3(0, 0, 10);

        // The addGlod event, carrying the dead soldier's transform, makes a glod clone one unit
        // above it at (0, 1, 10) and an active CoinFly under coins.
        EventManager.GetInstance().dispath(EventKey.addGlod, dead.transform);
        Assert.Equal(new Vector3(0, 1, 10), GameObject.Find("glod(Clone)").transform.position);
        CoinFly coin = coins.GetComponentInChildren<CoinFly>();
        Assert.True(coin.gameObject.activeSelf);
        Engine.Run(15);
        // Fifteen frames in, the coin is still flying. Unity's null comparison turns true once it
        // is destroyed, which must happen within 40 more frames.
        Assert.NotNull(coin);
        Assert.True(Engine.RunUntil(() => coin == null, 40));
        Assert.True(gl.bBeKill);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheGuideStepsSentByTheLevelReachTheHud()
    {
        // The guide is on at step 19 before the HUD exists; after one frame the Right and medkit
        // buttons are hidden.
        GuiderManager.IsOpenGuid = true;
        GuiderManager.GuideStep = 19;
        UI_Game hud = MakeHud();
        // The Hide button's collider starts disabled so the scope-close step can be seen turning
        // it on.
        BoxCollider hide = Child(hud, "ButtomRight/Hide").AddComponent<BoxCollider>();
        hide.enabled = false;
        Engine.Step();
        Assert.False(Child(hud, "TopRight/Right").activeSelf);
        Assert.False(Child(hud, "ButtomLeft/btnYiliao").activeSelf);
        EventManager events = EventManager.GetInstance();

        events.dispath(EventKey.guider_avoid, null, 0);          // a grenadier throws (step 20)
        Assert.True(Child(hud, "TopRight/Right").activeSelf);
        events.dispath(EventKey.UseFragEffect, null, 0);         // the grenades are handed over (22)
        Assert.Equal(GuiderCfg.throwFrag, GuiderBehavior.sourceEvent);
        events.dispath(EventKey.ChangeWeapon, null);             // the back gun is given (27)
        Assert.True(gl.isHide);
        events.dispath(EventKey.guider_sniperclose, null, 0);    // close the scope (32)
        Assert.True(hide.enabled);
        events.dispath(EventKey.guiderbloodmedical, null, 1);    // hurt: the screen flashes, the medkit flies in (36)
        Assert.False(Child(hud, "ButtomLeft/btnYiliao").activeSelf);
        events.dispath(EventKey.UseMedicalBox, null);            // ... and is pointed at
        Assert.True(Child(hud, "ButtomLeft/btnYiliao").activeSelf);
        events.dispath(EventKey.SHOW_GUIDER_AVOID_AD, null, 0); // avoid the air raid (105)
        Assert.Equal(105, GuiderManager.IfGuiderADPanel);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ReachingACoverSetsTheLookLimitsOfThatCoverFromTheLevelTable()
    {
        // An entry point at x 12 and two covers; the trigger below sits on the first cover, at x
        // 4.
        foreach (float x in new[] { 12f, 4f, 0f })
        {
            GameObject go = Make("cover" + x);
            go.tag = x > 10 ? "PlayerEnterPoint" : "PlayerHidePositions";
            go.transform.position = new Vector3(x, 0, 0);
        }
        MakeLevel(MakePlayerPrefab());
        Engine.Run(2);
        BoxCollider trigger = Make("ViewClamp", null, typeof(BoxCollider)).GetComponent<BoxCollider>();
        trigger.isTrigger = true;
        trigger.transform.position = new Vector3(4, 0, 0);
        trigger.gameObject.AddComponent<PlayerViewClamp>();
        PlayerControl pc = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
        // All four limits are zeroed, so a nonzero LeftViewCamp shows that the trigger has set
        // them.
        pc.LeftViewCamp = pc.RightViewCamp = pc.UptViewCamp = pc.DownViewCamp = 0;

        // The run from the entry point ends in the first cover's trigger: its limits are the table's first cover's.
        Assert.True(Engine.RunUntil(() => pc.LeftViewCamp != 0, 300));
        Assert.Equal(0, pc.nowHideIndex);
        // Still at hide index 0, the limits are the table's first-cover values: -40 and 40 for
        // left and right, -20 and 20 for up and down.
        Assert.Equal(new[] { -40f, 40f, -20f, 20f }, new[] { pc.LeftViewCamp, pc.RightViewCamp, pc.UptViewCamp, pc.DownViewCamp });
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheCoverLayoutIsPlacedAlikeOnADeviceWhoseNumbersUseADecimalComma()
    {
        // The culture in force is kept so that the finally block restores it even if an assert
        // fails.
        CultureInfo before = CultureInfo.CurrentCulture;
        // de-DE writes 1.5 as 1,5, yet the layout must still make three covers and put every one
        // at z 1.5.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            MakeLevel(MakePlayerPrefab());
            Engine.Run(2);
            CoverLayout();
            Engine.Run(2);
            Assert.All(SenceDateXML.barriers, b => Assert.Equal(1.5f, b.GetComponent<BarrierCtrol>().transform.position.z));
            Assert.Equal(3, SenceDateXML.barriers.Count);
        }
        finally { CultureInfo.CurrentCulture = before; }
    }
}
