// The tutorial: the guided levels 1-1 and 1-2 from their first step to the win, level 1-3's air raid, and the menu's steps
// from level 1-2's win to the guide's end.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class TutorialTests : LevelTest
{
    [Fact]
    public void LeavingLevel3ByThePauseScreenBeforeItsAirRaidLeavesTheMenuRunning()
    {
        ForgetSingletons(typeof(PlanTool));
        Make("GameThread", null, typeof(GameThread));
        Make("FPScamra", null, typeof(Camera)).tag = "MainCamera";
        Make("Player").tag = "Player";
        LevelDataManager.GetInstance().levelInfo = 2;
        GuiderManager.GuideStep = (int)GuiderCfg.SeptDef.over;
        UI_Game hud = InLevelTests.MakeHud();
        UICamera.mainCamera = InLevelTests.MakeUIManage(hud).uiCamera.GetComponent<Camera>();
        UI_Pause pause = InLevelTests.MakePause(hud);
        Engine.Run(30);

        UICamera.SimulateClick(hud.transform.Find("TopLeft/Pause").gameObject);
        UICamera.SimulateClick(pause.transform.Find("Global/Exit").gameObject);
        Application.LoadLevel("UIMain"); // as the way-back screen does
        Engine.Step();
        Make("GameThread", null, typeof(GameThread)); // the menu's own
        Engine.Run(300);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Level3sAirRaidStopsTimeShowsItsStepAndTimeRunsAgainOnceThePlayerTakesCover()
    {
        ForgetSingletons(typeof(PlanTool));
        Make("GameThread", null, typeof(GameThread));
        MakeLevel(MakePlayerPrefab()).LevelIndex = "03";
        LevelDataManager.GetInstance().levelInfo = 2;
        Engine.Run(2);
        GuiderManager.GuideStep = (int)GuiderCfg.SeptDef.over;
        UI_Game hud = InLevelTests.MakeHud();
        UICamera.mainCamera = InLevelTests.MakeUIManage(hud).uiCamera.GetComponent<Camera>();

        // Five seconds in, the game stops on the air raid's step (104).
        Assert.True(Engine.RunUntil(() => Time.timeScale == 0, 200));
        Transform guide = GameObject.Find("Guider(Clone)").transform;
        Assert.Equal(GuiderCfg.AvoidStep1, guide.Find("GuiderRole/Words").GetComponent<UILabel>().text);
        // A tap on the overlay ends it: time runs, and a second later step 105 stops it again on the cover button.
        UICamera.SimulateClick(guide.Find("Cover").gameObject);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Engine.RunUntil(() => Time.timeScale == 0, 60));
        Assert.Equal(105, GuiderManager.IfGuiderADPanel);
        // The player takes cover through the guide's copy of the button: time runs again.
        UICamera.SimulateClick(guide.Find("Hide(Clone)").gameObject);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(gl.isHide);
        Assert.False(guide.gameObject.activeSelf);
        Assert.Equal(106, GuiderManager.IfGuiderADPanel);
        Engine.Run(200);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Engine.Errors);
    }

    Transform Guide;
    readonly Dictionary<FieldInfo, object> before = new Dictionary<FieldInfo, object>();

    public TutorialTests()
    {
        // What earlier levels leave behind: the scope, the bullet camera, the grenade, rocket and reload states.
        gl.isSinperLine = gl.isCameraBullet = gl.isPickFrag = gl.isBthRepickFrag = gl.isCanRocket = gl.isLaunchRocket = gl.isReLoading = false;
        foreach (System.Type t in new[] { typeof(gl), typeof(Charge), typeof(pl), typeof(TaskAchieve) })
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsInitOnly && !f.IsLiteral && f.FieldType != t) before[f] = f.GetValue(null); // a singleton stays: a new one would listen twice
    }

    /// <summary>The game's shared state is left as it was found (the back gun in hand, the scope, the props, the wallet).</summary>
    public override void Dispose()
    {
        foreach (var field in before) field.Key.SetValue(null, field.Value);
        base.Dispose();
    }

    /// <summary>A tap on the guide's copy of a button, found by the button's name.</summary>
    void Tap(string button) { UICamera.SimulateClick(Guide.Find(button + "(Clone)").gameObject); }

    /// <summary>The player keeps the view on the target (the crosshair's ray meets it) until the game stops on the fire button.</summary>
    static void AimUntilStopped(Component target)
    {
        Assert.True(Engine.RunUntil(() => { Camera.main.transform.LookAt(target.transform.position); return Time.timeScale == 0; }, 300));
    }

    static T Next<T>(int wave) where T : AILevelBasic
    {
        T ai = null;
        Assert.True(Engine.RunUntil(() => (ai = SoldierTests.Live<T>().FirstOrDefault(a => a.waves == wave && a.AIKind != 5)) != null, 300));
        return ai;
    }

    /// <summary>A guided level as the player enters it at the given guide step: its layout, the enemies of the guided layouts
    /// (soldier 1, machine gunner 2, grenadier 5, rocket man 6), the oil drum, the enemy factory and then the level's UI.</summary>
    UIManage GuidedLevel(string index, int levelInfo, int step)
    {
        ForgetSingletons(typeof(PlanTool));
        Make("GameThread", null, typeof(GameThread));
        // The layout: the entry, two covers each behind its barrier, and the exit.
        foreach (float x in new[] { 12f, 4f, 0f, -12f })
        {
            GameObject go = Make("cover" + x);
            go.tag = x > 10 ? "PlayerEnterPoint" : x < -10 ? "PlayerExitPoint" : "PlayerHidePositions";
            go.transform.position = new Vector3(x, 0, 0);
            GameObject barrier = Make("barrier");
            barrier.tag = "Barriers";
            barrier.transform.position = new Vector3(x, 0, 1.5f);
        }
        MakeLevel(MakePlayerPrefab()).LevelIndex = index;
        Engine.Run(70);
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>().blood = Prefab("heal");
        LevelDataManager.GetInstance().levelInfo = levelInfo;
        GuiderManager.GuideStep = step;
        SpawnPool pool = Make("EeffectPool", null, typeof(SpawnPool)).GetComponent<SpawnPool>();
        pool.prefabs["AIFakeBullet"] = Prefab("AIFakeBullet").AddComponent<AIFakeBullet>().transform;
        HUDRoot.go = Make("HUDRoot");
        AIGeneralSolider grenadier = SoldierTests.Grenadier();
        GameObject drum = Make("oil", null, typeof(BoxCollider), typeof(oil));
        drum.tag = "prop";
        drum.transform.position = new Vector3(-4, 0, 23);
        // SceneManage makes the enemy factory before the level's UI.
        AIFactory factory = Make("AIFactory").AddComponent<AIFactory>();
        factory.AIPrefabs = new GameObject[7];
        factory.AIPrefabs[1] = SoldierTests.Soldier<AIGeneralSolider>("AISoldier", typeof(EnemyAnimManager)).gameObject;
        factory.AIPrefabs[2] = SoldierTests.Soldier<AIMachine>("AIMachinePrefab", typeof(MachineSoldierAnimator)).gameObject;
        factory.AIPrefabs[5] = grenadier.gameObject;
        GameObject rocketMan = Prefab("AIRocketPrefab");
        RocketMan(rocketMan).speedMax = 100;
        rocketMan.AddComponent<AIGun>();
        EnemyHUD hud = rocketMan.AddComponent<EnemyHUD>();
        hud.HUDTarget = Make("head", rocketMan).transform;
        hud.HUDPrefab = Prefab("HUDText");
        hud.HUDPrefab.AddComponent<HUDText>();
        factory.AIPrefabs[6] = rocketMan;
        factory.BloodSplatters = Prefab("blood");
        factory.addBloodSpec = Prefab("addBlood");
        UIManage ui = LevelTests.MakeGameUI();
        ui.GamePanel = InLevelTests.MakeHud().gameObject;
        ui.GamePanel.transform.parent = ui.transform;
        UICamera.mainCamera = ui.uiCamera.GetComponent<Camera>();
        RegisterBloodBar(); // the scene's health-bar prefab, which UIManage's own empty one stood for
        ((GameObject)Resources.Load("Guider")).transform.Find("TeXie").gameObject.AddComponent<UILabel>(); // the close-up's caption
        Engine.Step();
        Guide = UIRoot.list[0].transform.Find("Guider(Clone)");
        return ui;
    }

    [Fact]
    public void ANewPlayersFirstLevelGuideRunsFromTheSwipeToTheGrenadeAndTheLevelIsWon()
    {
        // The new player pressed fight on level 1-1 (step 5): the level runs its guide layout.
        UIManage ui = GuidedLevel("01", 0, (int)GuiderCfg.SeptDef.enterlevelone);

        // Step 6: the overlay asks for a swipe and input is held; the swipe (step 7) closes it, gives input back and the first man comes.
        Assert.True(Guide.gameObject.activeSelf);
        Assert.False(UICamera.handleInput);
        Input.touches = new[] { new Touch { position = new Vector2(300, 300), deltaPosition = new Vector2(40, 0), phase = TouchPhase.Moved } };
        Engine.Step();
        Input.touches = new Touch[0];
        Assert.True(UICamera.handleInput);
        Assert.False(Guide.gameObject.activeSelf);

        // Steps 8-10: at his stop the guide points at him; aimed at, the game waits on the fire button.
        AIGeneralSolider man = Next<AIGeneralSolider>(0);
        Assert.True(Engine.RunUntil(() => GuiderManager.GuideStep == 8, 300));
        AimUntilStopped(man.GetComponentInChildren<BoxCollider>());
        Tap("Shoot");
        Assert.Equal(1f, Time.timeScale);
        man.SendMessage("OnHit", new ShootInfo { damage = 1000 });

        // Steps 11-12: the second wave's man is pointed at and shot; the reload follows, then the held wave comes.
        man = Next<AIGeneralSolider>(1);
        Assert.True(Engine.RunUntil(() => GuiderManager.GuideStep == 11, 300));
        AimUntilStopped(man.GetComponentInChildren<BoxCollider>());
        Tap("Shoot");
        man.SendMessage("OnHit", new ShootInfo { damage = 1000 });
        Assert.True(Engine.RunUntil(() => GuiderManager.GuideStep == 12, 60));
        Engine.Run(90); // a few seconds to find the button
        Tap("Repick");
        Assert.Equal(1f, Time.timeScale);

        // Steps 13-15: the machine gunner's close-up, then his kind tag and his skill bar.
        AIMachine gunner = Next<AIMachine>(2);
        Assert.True(Engine.RunUntil(() => GuiderManager.GuideStep == 13, 300));
        Assert.True(Engine.RunUntil(() => GuiderManager.GuideStep == 14, 300));
        Assert.Equal(GuiderCfg.DescMachine, Guide.Find("TeXie").GetComponent<UILabel>().text);
        Tap("Type");
        Tap("Time");
        Assert.Equal(1f, Time.timeScale);
        gunner.SendMessage("OnHit", new ShootInfo { damage = 1000 });

        // Steps 16-17: the guide points at the oil drum; aimed at, the game waits on the fire button.
        AimUntilStopped(GameObject.Find("oil").GetComponent<BoxCollider>());
        Tap("Shoot");
        Assert.Equal(1f, Time.timeScale);
        man = Next<AIGeneralSolider>(3);
        man.SendMessage("OnHit", new ShootInfo { damage = 1000 });

        // Steps 18-21: the grenadier's close-up; his grenade slows time on the dodge step until the player moves right.
        AIGeneralSolider thrower = null;
        Assert.True(Engine.RunUntil(() => (thrower = SoldierTests.Live<AIGeneralSolider>().FirstOrDefault(a => a.AIKind == 5)) != null, 300));
        Assert.True(Engine.RunUntil(() => GuiderManager.GuideStep == 18, 300));
        Assert.True(Engine.RunUntil(() => thrower.GetComponent<Animator>().GetBool("IsThrowFrag"), 600));
        Assert.Equal(GuiderCfg.GreandSolider, Guide.Find("TeXie").GetComponent<UILabel>().text);
        thrower.SendMessage("ThrowFragAnimCall");
        Tap("Right");
        Assert.Equal(1f, Time.timeScale);
        thrower.SendMessage("OnHit", new ShootInfo { damage = 1000 });

        // Step 22, the level's last: the last machine gunner comes up, the game stops while grenades are handed over, then
        // the grenade button is pointed at.
        gunner = Next<AIMachine>(4);
        Assert.True(Engine.RunUntil(() => GuiderManager.GuideStep == 22, 300));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Engine.RunUntil(() => Guide.Find("btnShoulei(Clone)") != null, 100));
        Assert.Equal(GuiderCfg.TaozhBoomGuidStep1, Guide.Find("GuiderRole/Words").GetComponent<UILabel>().text);
        Tap("btnShoulei");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(gl.useShouleiing); // a handed-over grenade in hand
        // The grenade kills him: the level is won, and the success screen points at the next level.
        gunner.SendMessage("OnHit", new ShootInfo { damage = 1000, WeaponTye = 4 });
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>().CAM.VictoryUICallback();
        Engine.Run(20);
        Assert.True(ui.SuccessPanel.activeSelf);
        Assert.NotNull(Guide.Find("success_goto(Clone)"));
        Assert.Equal(GuiderCfg.ShowNextLevel, Guide.Find("GuiderRole/Words").GetComponent<UILabel>().text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Level2sGuideHandsOverTheBackGunThenRunsTheScopeCoverRocketManMedkitAndRocketStepsToTheWin()
    {
        // From level 1-1's success screen (step 26) the player enters level 1-2; its warm-up wave falls.
        Application.LoadLevel("level1_2");
        Engine.Step();
        UIManage ui = GuidedLevel("02", 1, (int)GuiderCfg.SeptDef.enterleveltwo);
        Engine.Run(200);
        foreach (AILevelBasic ai in SoldierTests.Live<AILevelBasic>()) ai.SendMessage("OnHit", new ShootInfo { damage = 1000 });

        // Step 27: the back gun is handed over and the game waits on the swap button.
        Assert.True(Engine.RunUntil(() => Guide.Find("change(Clone)") != null, 600));
        Assert.Equal(0f, Time.timeScale);
        Tap("change");
        Assert.Equal(1f, Time.timeScale);
        // Steps 28-31: with the swapped gun each man left is pointed at; aimed at, the game waits on the fire button.
        foreach (int step in new[] { 28, 30 })
        {
            Assert.Equal(step, GuiderManager.GuideStep);
            AILevelBasic man = GuiderBehavior.aimFirst.GetComponent<AILevelBasic>();
            AimUntilStopped(man.GetComponentInChildren<BoxCollider>());
            Tap("Shoot");
            Assert.Equal(1f, Time.timeScale);
            man.SendMessage("OnHit", new ShootInfo { damage = 1000 });
        }
        // Step 32: taking cover lets the held wave come: the rocket man's close-ups (33-35).
        Tap("Hide");
        Assert.True(Engine.RunUntil(() => GuiderManager.GuideStep == 35, 600));
        Engine.Run(150);
        // His rocket hits: the medkit step (36) hands three over to a player with none of his own, and its button spends one;
        // then the rocket is handed over (37-38) and the game waits on its button (39).
        AIRocket rocketMan = Object.FindObjectOfType<AIRocket>();
        Charge.yiliaoCharge = 0;
        UILabel medkits = ui.GamePanel.transform.Find("ButtomLeft/btnYiliao/GiftYilaioNum").GetComponent<UILabel>();
        var console = new System.IO.StringWriter();
        System.IO.TextWriter stdout = System.Console.Out;
        System.Console.SetOut(console);
        GameObject.FindGameObjectWithTag("Player").SendMessage("OnHit", new ShootInfo { to = rocketMan.gameObject, playerLoss = 100 });
        Assert.True(Engine.RunUntil(() => Guide.Find("btnYiliao(Clone)") != null, 100));
        Engine.Step();
        Assert.Equal("3", medkits.text);
        Tap("btnYiliao");
        Engine.Step();
        System.Console.SetOut(stdout);
        Assert.Equal("2", medkits.text);
        Assert.DoesNotContain("Toast", console.ToString());
        Assert.True(Engine.RunUntil(() => Guide.Find("btnRocket(Clone)") != null, 200));
        Assert.Equal(39, GuiderManager.GuideStep);
        Tap("btnRocket");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(gl.isRocketing); // the handed-over rocket in hand
        // The rocket kills him: the level is won and the success screen points back to the menu (step 40).
        rocketMan.SendMessage("OnHit", new ShootInfo { damage = 1000, Kind = 4, WeaponTye = 4 });
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>().CAM.VictoryUICallback();
        Engine.Run(20);
        Assert.True(ui.SuccessPanel.activeSelf);
        Assert.Equal(40, GuiderManager.GuideStep);
        Assert.NotNull(Guide.Find("success_exit(Clone)"));
        Assert.Empty(Engine.Errors);
    }

    /// <summary>Once the menu's camera has reached its stop and the guide the step, the player taps what it points at: its one copy
    /// on the overlay, or what path names there (a button on the copy, the overlay's cover).</summary>
    static void TapGuide(int step, string path = null)
    {
        UI_MainAnim menu = Object.FindObjectOfType<UI_MainAnim>();
        if (menu != null) MainMenuTests.Settle(menu);
        Transform copy = null;
        Assert.True(Engine.RunUntil(() => GuiderManager.GuideStep == step &&
            (copy = Object.FindObjectOfType<GuiderBehavior>()?.transform.Cast<Transform>().LastOrDefault(t => t && t.name.EndsWith("(Clone)"))) != null, 300));
        UICamera.SimulateClick((path == null ? copy : copy.parent.Find(path)).gameObject);
    }

    /// <summary>A guided level played to its win, level 1-3's air raid on the way (the overlay tapped, then the guide's copy
    /// of the cover button); the success screen's exit, pointed at (step), leads back to the menu with the guide's panels.</summary>
    static UI_MainAnim WinAndBackToTheMenu(int levelInfo, int step)
    {
        Application.LoadLevel("level1_" + (levelInfo + 1)); // as the loading screen does
        Engine.Step();
        Make("GameThread", null, typeof(GameThread));
        Make("FPScamra", null, typeof(Camera)).tag = "MainCamera";
        Make("Player").tag = "Player";
        LevelDataManager.GetInstance().levelInfo = levelInfo;
        UIManage ui = LevelTests.MakeGameUI();
        ui.GamePanel = InLevelTests.MakeHud().gameObject;
        UICamera.mainCamera = ui.uiCamera.GetComponent<Camera>();
        if (levelInfo == 2)
            foreach (string tap in new[] { "Cover", "Hide(Clone)" })
            {
                Assert.True(Engine.RunUntil(() => Time.timeScale == 0, 200));
                UICamera.SimulateClick(GameObject.Find("Guider(Clone)/" + tap));
            }
        gl.basePanelState = 1; // the player's victory animation is over
        TapGuide(step);
        Engine.Step();
        Application.LoadLevel("UIMain"); // as the way-back screen does
        Engine.Step();
        GameObject tasks = null;
        UI_MainAnim menu = MainMenuTests.MainMenu(root =>
        {
            (tasks = TaskTests.TaskPanelObjects(root)).SetActive(false);
            ArsenalTests.Arsenal(root.transform.Find("Arsenal").gameObject);
        });
        menu.taskPanel = tasks;
        ShopTests.Lottery(GameObject.Find("LotteryPanel"));
        return menu;
    }

    [Fact]
    public void AfterLevel2TheGuideTakesAPlayerWhoPaysNothingThroughTasksStrengthLevel3TheLotteryAndTheArsenalToItsEnd()
    {
        // A fresh save, the billing unpaid, that levels 1-1 and 1-2 took through their guides up to level 1-2's win (39).
        Engine.SceneNames.Clear();
        Engine.SceneNames.AddRange(Scenes);
        ForgetSingletons(typeof(PlayerTaskDataManager), typeof(PlanTool));
        foreach (System.Type t in new[] { typeof(Charge), typeof(TaskAchieve) })
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic)) if (f.FieldType == typeof(int)) f.SetValue(null, 0);
        pl.lv = 1;
        PlayerWeaponDataManager.GetInstance().Init(); // the new player's AK47 (step 1)
        GuiderManager.GuideStep = 39;

        // Back in the menu (40): the tasks, the achievement tab, the finished achievement and the first box its points reach
        // (their rewards shown and closed), the close, the profile's attributes and the strengthen, the play button, the left
        // door, level 1-3's card and the start button.
        UI_MainAnim menu = WinAndBackToTheMenu(1, 40);
        foreach (int step in new[] { 41, 42, 43, 45, 47, 48, 49, 50, 52, 53, 54, 55, 55 })
        {
            TapGuide(step);
            if (step == 43 || step == 45) UICamera.SimulateClick(menu.taskPanel.transform.Find("PopWin/Button").gameObject);
        }
        Assert.Equal(1, Charge.lv);
        MainMenuTests.Settle(menu);
        Assert.Equal("level1_3", SceneManager.GetInstance().nextScene);

        // Level 1-3 won (57): the lottery's free draw (the M4A1's card), then the arsenal: the M4A1 made (its popup closed),
        // equipped and starred up, the break tab, its list and materials, and the exit (77) back to the lobby.
        menu = WinAndBackToTheMenu(2, 57);
        foreach (int step in new[] { 58, 59, 61, 62, 63, 64, 65 }) TapGuide(step);
        TapGuide(66, "MakerUI(Clone)/UpButton");
        Engine.Run(3);
        UICamera.SimulateClick(GameObject.Find("WeaponEditor/PopWin/Make/Close"));
        foreach (int step in new[] { 68, 70, 71 }) TapGuide(step);
        TapGuide(72, "StarUI(Clone)/UpButton");
        TapGuide(74);
        TapGuide(75, "Cover");
        TapGuide(76);
        TapGuide(77);
        MainMenuTests.Settle(menu);
        Assert.Equal((int)GuiderCfg.SeptDef.over, GuiderManager.GuideStep);
        Assert.Equal(0, menu.preState);
        Assert.Equal(1020001, PlayerWeaponDataManager.GetInstance().getWeapon(WeaponData.LoadPos.main).id);
        Assert.Equal(1, PlayerWeaponDataManager.GetInstance().getWeaponById(1020001).Star);
        Assert.Empty(MM.Bought);
        Assert.Empty(Engine.Errors);
    }
}
