// The endless run on the game's own layouts: a battle's kill scores, an animal shot in the gold stage pays, and the account
// screen loads the next battle.
using System.Linq;
using UnityEngine;
using Xunit;

public partial class EndlessTests
{
    /// <summary>
    /// An endless scene after its start-up: the in-level UI with the HUD, its coin counter and the account screen; the init (a
    /// battle's picks its layout, the gold stage's scene gives it levelIndex); the player; the enemy factory with a rocket man for
    /// every kind and an animal for kinds 11-13; and the player's AK47 (gun), whose camera is the main camera.
    /// </summary>
    static UIManage EndlessScene(string levelIndex, out AutoShootGun gun)
    {
        UIManage ui = EndlessUI();
        Hud(ui.WujinPanel);
        Tree(ui.WujinPanel, "coins/Sprite:UISprite").transform.Find("coins").gameObject.AddComponent<CoinFlyManager>();
        init level = Make("init").AddComponent<init>();
        level.enabled = false;
        if (levelIndex != null) level.LevelIndex = levelIndex;
        glFuncion.Init();
        Make("Player").tag = "Player";
        Make("PlayerBody").tag = "PlayerBody";
        RegisterBloodBar();
        GameObject man = new GameObject("AIRocketPrefab"), animal = new GameObject("AIAnimalPrefab");
        Engine.RegisterPrefab("AIRocketPrefab", man);
        Engine.RegisterPrefab("AIAnimalPrefab", animal);
        man.AddComponent<Rigidbody>();
        RocketMan(man).gameObject.AddComponent<AIGun>();
        man.AddComponent<EnemyHUD>().HUDTarget = Make("head", man).transform;
        animal.AddComponent<Rigidbody>();
        Make("ColliderBody", animal, typeof(BoxCollider)).tag = "enemy";
        animal.AddComponent<Animator>();
        animal.AddComponent<AIAnimal>();
        AIFactory factory = Make("AIFactory").AddComponent<AIFactory>();
        factory.AIPrefabs = Enumerable.Range(0, 14).Select(kind => kind >= 11 ? animal : man).ToArray();
        factory.BloodSplatters = Make("blood");

        GameObject cam = Make("FPScamra", null, typeof(Camera));
        cam.tag = "MainCamera";
        GameObject ak = new GameObject("AK47");
        ak.SetActive(false);
        gun = ak.AddComponent<AutoShootGun>();
        gun.GunConfigId = 1020003;
        gun.MFireObj = Make("fire", ak);
        gun.CameraObj = cam.GetComponent<Camera>();
        gun.CLM = Make("shake", ak, typeof(cameraLongShake)).GetComponent<cameraLongShake>();
        gun.CLM.player = ak;
        gun.HitEffect = gun.dankePrefab = Make("effect");
        gun.dankePos = ak.transform;
        Make("EeffectPool", null, typeof(PathologicalGames.SpawnPool)).GetComponent<PathologicalGames.SpawnPool>().prefabs["InstantBullet"] =
            Make("InstantBullet", null, typeof(FakeBullet)).transform;
        ak.SetActive(true);
        Engine.Run(10);   // the factory releases the first enemies, and the gun is ready
        return ui;
    }

    /// <summary>The AK's shot at the first enemy of the layout of kind T, left with one point of health.</summary>
    static T ShootFirst<T>(AutoShootGun gun) where T : AILevelBasic
    {
        T target = Object.FindObjectsOfType<T>().First(e => e.waves == 0 && e.getBurnTime() == 0);
        target.blood = 1;
        gun.CameraObj.transform.LookAt(target.transform.position);
        gun.Shoot();
        return target;
    }

    [Fact]
    public void OnTheShippedLayoutsAKillScoresAndRaisesTheBestScoreAGoldStageAnimalPaysItsCoinsAndTheAccountScreenLoadsTheNextBattle()
    {
        StartRun();
        gl.removeScore = 100;   // the best score so far
        AutoShootGun gun;
        UIManage ui = EndlessScene(null, out gun);
        Assert.Contains(GameObject.Find("init").GetComponent<init>().LevelIndex, new[] { "26", "27", "28" });

        // The player's body shot kills the first man: the kill scores, and the score is the best now.
        AIRocket man = ShootFirst<AIRocket>(gun);
        Assert.True(man.isRemove);
        Assert.InRange(gl.killAICurrentScore, 295, 405);
        Assert.Equal(gl.killAICurrentScore, gl.removeScore);
        Engine.Step();
        Assert.Equal(gl.killAICurrentScore.ToString(), Text(ui.WujinPanel, "topItem/wujinScore"));

        // The battle cleared, the go-to-reward screen's confirm loads the gold stage, whose scene gives its init level 32.
        gl.basePanelState = 1;
        Engine.Run(2);
        Click(ui.WujinGotoAwardPanel, "confirm");
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == Loading.GameLoading, 10));
        Application.LoadLevel(SceneManager.GetInstance().nextScene);
        Engine.Step();
        Assert.Equal("wujin_jiangli", Application.loadedLevelName);
        ui = EndlessScene("32", out gun);

        // A rabbit (kind 11) shot: its coin flies to the counter and pays 40 into the wallet and the run's coins.
        int coins = Charge.Money;
        AIAnimal rabbit = ShootFirst<AIAnimal>(gun);
        Assert.Equal(11, (int)rabbit.AIKind);
        Assert.False(rabbit.gameObject.activeSelf);
        Assert.True(Engine.RunUntil(() => Charge.Money == coins + 40, 60));
        Assert.Equal(40, gl.stWujinMoneyNum);
        Engine.Step();
        Assert.Equal("40", Text(ui.WujinPanel, "wujinMoney/wujinMoneyNum"));

        // The gold stage cleared, the account screen's confirm loads the run's 2nd battle, wujin102, on one of its own layouts.
        gl.basePanelState = 1;
        Engine.Run(2);
        Click(ui.WujinAccountPanel, "confirm");
        Assert.False(gl.isWujinOver);
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == Loading.GameLoading, 10));
        Assert.Equal("wujin102", SceneManager.GetInstance().nextScene);
        Application.LoadLevel("wujin102");
        Engine.Step();
        EndlessScene(null, out gun);
        Assert.Contains(GameObject.Find("init").GetComponent<init>().LevelIndex, new[] { "29", "30", "31" });
        Assert.Contains(Object.FindObjectsOfType<AIRocket>(), e => e.waves == 0);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ASecondRunFromTheMenuStartsItsStreakAtZero()
    {
        // The last run ended with 5 head shots and a streak of 13.
        gl.allHitValue = gl.currentHitKindValue = 5;
        gl.allHitKindValue = gl.maxHitKindValue = 13;
        StartRun();
        AutoShootGun gun;
        UIManage ui = EndlessScene(null, out gun);
        Engine.Step();
        Assert.Equal(new[] { "0", "0" }, new[] { Text(ui.WujinPanel, "topItem/wujinBinggoKill"), Text(ui.WujinPanel, "topItem/wujinMultKill") });

        // Its first kill, a body shot, scores about 300 + 100 and starts the streak at 1.
        ShootFirst<AIRocket>(gun);
        Assert.InRange(gl.killAICurrentScore, 395, 405);
        Assert.Equal(new[] { 0, 1, 1 }, new[] { gl.allHitValue, gl.allHitKindValue, gl.maxHitKindValue });
        Assert.Empty(Engine.Errors);
    }
}
