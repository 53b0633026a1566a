// Level start-up and the in-level flow: init, the game manager and the player; the win and loss panels.
using UnityEngine;
using Xunit;

public class LevelTests : LevelTest
{
    /// <summary>
    /// Each test builds its own scene on the fresh engine that LevelTest's constructor leaves, with
    /// level1_1 already loaded.
    /// </summary>
    [Fact]
    public void StartUpLoadsTheTablesAndCreatesTheGameManagerAndThePlayer()
    {
        MakeLevel(MakePlayerPrefab());
        Engine.Run(2);

        Assert.Empty(Engine.Errors);
        // The game manager prefab is kept out of the scene, so a single tagged object means
        // exactly one copy was spawned; a second spawn would fail here.
        Assert.Single(GameObject.FindGameObjectsWithTag("gameManager"));
        Assert.NotNull(GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>());
        // Level 1 player (1000) with no strengthening, holding the new player's main gun, the AK47.
        Assert.Equal(1000f, gl.playerMaxblood);
        Assert.Equal(1000f, gl.playerBlood);
        // Gun 3 is the AutoShootGun (id 1020003) that MakePlayerPrefab puts in slot 3.
        Assert.Equal(3, G.usingGun);
    }

    /// <summary>
    /// Unlike Make, it needs a non-null parent and returns the object inactive.
    /// </summary>
    static GameObject Panel(string name, GameObject parent, params System.Type[] components)
    {
        GameObject go = new GameObject(name);
        // The object is turned off before components are added, so they stay unwoken until the
        // panel is shown.
        go.SetActive(false);
        go.transform.parent = parent.transform;
        foreach (System.Type t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>The in-level UI prefab: game panel, blood bar, success and revive panels, and the gift panel beside them.</summary>
    internal static UIManage MakeGameUI()
    {
        RegisterGuider();
        GameObject root = Make("UI Root_Game(Clone)", null, typeof(UIRoot));
        Make("UI_Camera", root, typeof(Camera));
        Make("BloodBar", root);
        Make("TuisongPanel", root, typeof(TweenScale)).SetActive(false);

        GameObject success = Panel("SuccessPanel", root);
        Make("success_exit", success);
        Make("success_goto", success);
        foreach (string label in new[] { "levelName", "task/success_task1", "task/success_task2", "task/success_task3", "playerLevel/playerLV", "success_ui/getEXP", "success_ui/getMoney", "levelScore" })
        {
            GameObject parent = success;
            string[] path = label.Split('/');
            // A two-part label finds or creates its group once, so labels such as the three tasks
            // share one "task" child; only a single level of grouping is handled.
            if (path.Length > 1) parent = success.transform.Find(path[0]) ? success.transform.Find(path[0]).gameObject : Make(path[0], success);
            Make(path[path.Length - 1], parent, typeof(UILabel));
        }
        // These three lines rely on the "playerLevel" and "success_ui" groups that the loop above
        // created, so they must come after it.
        Make("playerEXP", success.transform.Find("playerLevel").gameObject, typeof(UISprite));
        Make("success_light", success.transform.Find("success_ui").gameObject, typeof(UISprite), typeof(TweenWidth));
        Make("success_title", success.transform.Find("success_ui").gameObject, typeof(UISprite), typeof(TweenScale));
        UI_Success us = success.AddComponent<UI_Success>();
        us.star = new[] { Make("star1", success, typeof(UISprite)).GetComponent<UISprite>(), Make("star2", success, typeof(UISprite)).GetComponent<UISprite>(), Make("star3", success, typeof(UISprite)).GetComponent<UISprite>() };
        us.LevelUpPanel = Panel("LevelUpPanel", root, typeof(TweenScale));
        us.newLight = Make("newLight", success);
        us.propReward = Make("propReward", success, typeof(UISprite)).GetComponent<UISprite>();

        GameObject fuhuo = Panel("FuhuoPanel", root, typeof(TweenScale));
        Make("fuhuo", fuhuo);
        Make("fuhuoExit", fuhuo);
        UI_Fuhuo uf = fuhuo.AddComponent<UI_Fuhuo>();
        uf.label = Make("label", fuhuo, typeof(UILabel), typeof(TweenScale)).GetComponent<UILabel>();
        // The same FailPanel object is handed to UIManage below, so the revive panel and the UI
        // manager share one fail screen.
        uf.FailPanel = Panel("FailPanel", root);

        UIManage ui = Make("UIManage", root).AddComponent<UIManage>();
        ui.GamePanel = Make("GamePanel", root);
        ui.uiCamera = root.transform.Find("UI_Camera").gameObject;
        ui.SuccessPanel = success;
        ui.FuhuoPanel = fuhuo;
        ui.FailPanel = uf.FailPanel;
        return ui;
    }

    [Fact]
    public void AWinOpensTheSuccessScreenWhichPaysTheRewardAddsExperienceAndUnlocksTheNextLevel()
    {
        MakeLevel(MakePlayerPrefab());
        UIManage ui = MakeGameUI();
        Engine.Run(2);
        // The guide is put at its over step so the tutorial is past before the win is handed over.
        GuiderManager.GuideStep = (int)GuiderCfg.SeptDef.over;
        // Gold and experience are read before the win, so the asserts check only what it adds: 500
        // coins and 50 experience.
        int gold = Charge.gold, exp = pl.exp;

        // The victory animation's end hands over to the UI.
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>().CAM.VictoryUICallback();
        Engine.Run(20);

        Assert.True(ui.SuccessPanel.activeSelf);
        Assert.Equal(gold + 500, Charge.gold);
        Assert.Equal(exp + 50, pl.exp);
        Assert.Equal("500", ui.SuccessPanel.transform.Find("success_ui/getMoney").GetComponent<UILabel>().text);
        // A 0 in levelIsLock marks a level open; [0, 1] is the entry just after level1_1, and [1,
        // 0] below is chapter 2's first.
        Assert.Equal(0, LevelDataManager.GetInstance().levelIsLock[0, 1]);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheLastStageOfAChapterPaysTheRewardItsScreenShowsNotTheNextChapters()
    {
        // LevelTest's constructor cut the scene list to six names without level1_8, so the full
        // list is restored before loading it.
        Engine.SceneNames.Clear();
        Engine.SceneNames.AddRange(Scenes);
        Application.LoadLevel("level1_8");
        Engine.Step();
        // levelInfo is set to 7 alongside the loaded level1_8.
        LevelDataManager.GetInstance().levelInfo = 7;
        GuiderManager.GuideStep = (int)GuiderCfg.SeptDef.over;
        UIManage ui = MakeGameUI();
        int gold = Charge.gold, lv = pl.lv;
        // Starting from 0 experience makes the trace exact: 0 + 120 fills level 1's 100 and leaves
        // 20 on the next level.
        pl.exp = 0;

        // The success panel is switched on directly, with no player or game manager, so only the
        // panel's own start-up pays the reward.
        ui.SuccessPanel.SetActive(true);
        Engine.Run(20);

        // 1-8 shows and pays 1200 coins and 120 experience (level 1's 100 filled, 20 over), and opens chapter 2.
        Assert.Equal("1200", ui.SuccessPanel.transform.Find("success_ui/getMoney").GetComponent<UILabel>().text);
        Assert.Equal(gold + 1200, Charge.gold);
        Assert.Equal((lv + 1, 20), (pl.lv, pl.exp));
        Assert.Equal(0, LevelDataManager.GetInstance().levelIsLock[1, 0]);
        Assert.Empty(Engine.Errors);
        // Without this reset, the raised level would carry into later tests.
        pl.lv = lv; // the player's level outlives the engine's reset
        pl.exp = 0;
    }

    [Fact]
    public void ALossOpensTheRevivePanelWhereRevivingCosts10000CoinsOrPromptsToBuy()
    {
        MakeLevel(MakePlayerPrefab());
        UIManage ui = MakeGameUI();
        // The shortfall prompt is spawned from the "CommonPop" prefab, so it is registered before
        // the revive button is clicked.
        RegisterCommonPop();
        Engine.Run(70);
        GuiderManager.GuideStep = (int)GuiderCfg.SeptDef.over;

        // An enemy's shot takes the last of the player's health.
        ShootInfo shot = new ShootInfo();
        shot.to = MakeEnemy(new Vector3(0, 0, 10)).gameObject;
        shot.playerLoss = 100000;
        // 100000 far exceeds the player's 1000 health, so this one hit is fatal.
        GameObject.FindGameObjectWithTag("Player").SendMessage("OnHit", shot);
        Engine.Step();
        Assert.True(ui.FuhuoPanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // Its six-second countdown runs in real time while the game is frozen.
        Engine.Run(15);
        Assert.True(ui.FuhuoPanel.activeSelf);
        // Fifteen frames after the freeze, the six-second countdown label reads "5".
        Assert.Equal("5", ui.FuhuoPanel.GetComponent<UI_Fuhuo>().label.text);

        // Short of 10000 coins: the buy prompt for coins opens and nothing is taken.
        Charge.cash = 3000;
        // 3000 is short of the 10000 price, so this click must open the prompt and leave the cash
        // as it was.
        UICamera.SimulateClick(ui.FuhuoPanel.transform.Find("fuhuo").gameObject);
        Assert.Equal("金币不足", GameObject.Find("CommonPop(Clone)/View/Title").GetComponent<UILabel>().text);
        Assert.Equal(3000, Charge.cash);
        UICamera.SimulateClick(GameObject.Find("CommonPop(Clone)/View/CancelBtn"));

        // With 12000 coins the revive takes 10000 and the player is back in the game.
        Charge.cash = 12000;
        UICamera.SimulateClick(ui.FuhuoPanel.transform.Find("fuhuo").gameObject);
        Engine.Run(30);
        // 12000 less the 10000 price leaves 2000.
        Assert.Equal(2000, Charge.cash);
        Assert.False(ui.FuhuoPanel.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        // The revive returns the player with 300 health, not the full 1000.
        Assert.Equal(300f, gl.playerBlood);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheWinPlaysTheVictoryInPlaceWhenNoCoverStandsNearForTheVault()
    {
        MakeLevel(MakePlayerPrefab());
        Engine.Run(2);
        PlayerControl pc = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();

        // The last kill's hand-back picks the vault over the cover (seed 2), but no cover stands within 2 units.
        UnityEngine.Random.seed = 2;
        pc.CameraBulletCallback();
        Assert.True(pc.CAM.Anim.GetBool("IsVictory"));
        // The root motion stays off and the speed is 1, so the victory plays where the player
        // stands.
        Assert.False(pc.CAM.Anim.applyRootMotion);
        Assert.Equal(1f, pc.CAM.Anim.speed);
        Assert.Empty(Engine.Errors);
    }
}
