// The story levels the build holds (scenes 4-19, levels 01-16): each starts from its shipped layout and covers, and its waves come.
using System.Linq;
using UnityEngine;
using Xunit;

public class StoryLevelTests : LevelTest
{
    /// <summary>
    /// The build's scenes up to the story levels (level1_1 is scene 4), and the prefabs a level scene spawns: the game manager with the
    /// player (its camera "FPScamra" on it, kept with it from level to level), and the scene manager with the enemy factory (a rocket
    /// man for every kind, the given prefab for the given kind), the in-level UI and the prop manager.
    /// </summary>
    static GameObject Prefabs(int kind = 0, GameObject special = null)
    {
        Engine.SceneNames.Clear();
        Engine.SceneNames.AddRange(new[] { "MainLoading", "UIMain", "GameLoading", "GameToMain" });
        for (int c = 1; c <= 2; c++)
            for (int s = 1; s <= 8; s++) Engine.SceneNames.Add("level" + c + "_" + s);
        GameObject player = MakePlayerPrefab();
        Make("FPScamra", player, typeof(Camera), typeof(perFrameRaycast), typeof(IsShow)).tag = "MainCamera";
        RegisterBloodBar();
        GameObject man = Enemy(Prefab("AIRocketPrefab"));
        RocketMan(man);
        man.AddComponent<AIGun>();
        GameObject factory = Prefab("AIFactory");
        factory.tag = "AIFactroy";
        AIFactory f = factory.AddComponent<AIFactory>();
        f.AIPrefabs = Enumerable.Repeat(man, 16).ToArray();
        f.AIPrefabs[kind] = special ?? man;
        f.BloodSplatters = Prefab("blood");
        GameObject ui = Prefab("UI Root_Game");
        ui.AddComponent<UIRoot>();
        ui.AddComponent<HUDRoot>();
        Make("UI_Camera", ui, typeof(Camera), typeof(UICamera));
        SceneManage sm = Prefab("SceneManager").AddComponent<SceneManage>();
        sm.prefabAIFacroty = factory;
        sm.prefabUIGameMenu = ui;
        sm.propManager = Prefab("PropManager");
        GameObject manager = Prefab("GameManager");
        manager.tag = "gameManager";
        GameManage gm = manager.AddComponent<GameManage>();
        gm.PlayerPrefabs = player;
        gm.SceneManagerPrefabs = sm.gameObject;
        GuiderManager.GuideStep = (int)GuiderCfg.SeptDef.over;
        return manager;
    }

    /// <summary>An enemy prefab's damage numbers over its head.</summary>
    static GameObject Enemy(GameObject prefab)
    {
        EnemyHUD hud = prefab.AddComponent<EnemyHUD>();
        hud.HUDTarget = Make("head", prefab).transform;
        hud.HUDPrefab = Prefab("HUDText");
        hud.HUDPrefab.AddComponent<HUDText>();
        return prefab;
    }

    /// <summary>
    /// Loads the story level's scene as the game does and builds what it holds: init with its level index and the cover layout
    /// loader; returns the player once it stands at the level's first cover.
    /// </summary>
    static PlayerControl StartLevel(GameObject manager, int level)
    {
        Application.LoadLevel(3 + level);
        Engine.Step();
        init start = Make("init").AddComponent<init>();
        start.GameManagerPrefabs = manager;
        start.LevelIndex = level.ToString("00");
        SenceDateXML layout = CoverLayout();
        layout.BarrierPrefab.tag = "Barriers";
        Make("LefttHandTarget", layout.BarrierPrefab);
        layout.PlayerRunExitPrefab.tag = "PlayerExitPoint";
        Engine.Step();
        PlayerControl pc = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
        Assert.True(Engine.RunUntil(() => gl.moveState && pc.body.transform.position == pc.moveTagerPositions[0].transform.position, 300), "level " + level);
        return pc;
    }

    static AILevelBasic[] Wave(int wave)
    {
        return Object.FindObjectsOfType<AILevelBasic>().Where(e => e.waves == wave).ToArray();
    }

    [Fact]
    public void EveryStoryLevelStartsWithThePlayerAtItsFirstCoverAndItsWavesComeUntilTheLastIsKilledWhichMeetsItsKillTask()
    {
        GameObject manager = Prefabs();
        LevelTaskManager.LoadInfo();
        // Level after level, as the success screen's next button plays them: the player and the game manager go on.
        for (int level = 1; level <= 16; level++)
        {
            StartLevel(manager, level);
            Assert.Equal(3, SenceDateXML.playerHidePositions.Count);
            int waves = Wave(0)[0].Allwave;
            for (int w = 0; w < waves; w++)
            {
                // A wave's men come within its burn times (at most 2 s apart) and wake in the frame after.
                Assert.True(Engine.RunUntil(() => gl.AIWaveIndex == w + 1 && Wave(w).Length > 0, 300), "level " + level + " wave " + w);
                Engine.Run(100);
                Assert.All(Wave(w), e => Assert.Equal(level, e.my_data.level));
                // Killed by a rocket, the last of them ends the level without the bullet camera.
                foreach (AILevelBasic e in Wave(w)) e.SendMessage("OnHit", new ShootInfo { damage = 100000, WeaponTye = 5 });
            }
            Assert.All(Object.FindObjectsOfType<AILevelBasic>(), e => Assert.True(e.isRemove));
            // Its kill task (消灭N个敌人, the first of its three) is one its route's kills meet.
            Assert.Equal(1, LevelAcount.CheckTaskState(LevelTaskManager.getLevelTaskData(level)[0], 0));
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void TheDogsLevelReleasesTheDogWhoseBiteWhileThePlayerIsScopedShowsTheDogsEffect()
    {
        GameObject prefab = Enemy(Prefab("AIDogPrefab"));
        prefab.AddComponent<Animator>().SetFloat("RunSpeed", 4);
        prefab.AddComponent<DogAnimatorCtrol>();
        prefab.AddComponent<AIDog>();
        StartLevel(Prefabs(3, prefab), 6);

        // Level 1-6 opens with a dog (kind 3) at its level's strength; it runs its route and bites the scoped player.
        AIDog dog = null;
        Assert.True(Engine.RunUntil(() => (dog = Object.FindObjectsOfType<AIDog>().FirstOrDefault(d => d.my_data != null)) != null, 90));
        Assert.Equal(315f, dog.blood);
        Animator anim = dog.GetComponent<Animator>();
        float full = gl.playerBlood;
        gl.isSinperLine = true;
        gl.isShowDog = false;
        Assert.True(Engine.RunUntil(() =>
        {
            anim.SetCurrentAnimatorStateInfo(0, new AnimatorStateInfo(anim.GetBool("IsRun") ? "Base Layer.Run" : "Base Layer.Idle"));
            return gl.playerBlood < full;
        }, 1500));
        Assert.True(gl.isShowDog);
        Assert.Empty(Engine.Errors);
    }
}
