// The dog, the bomber, the animals and the two bosses, released by the enemy factory from their level's route.
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests : LevelTest
{
    /// <summary>
    /// Level 01's scene with its player run to the first cover (x 10, facing the enemies), and an enemy factory reading route
    /// "AIPATH/AiPath{route}" whose prefab for every kind is prefab (for the rabbit, kind 11, animal if given).
    /// </summary>
    static PlayerControl Level(string route, GameObject prefab, GameObject animal = null)
    {
        foreach (float x in new[] { 20f, 10f, 0f, -10f })
        {
            GameObject marker = Make("marker" + x);
            marker.tag = x == 20 ? "PlayerEnterPoint" : "PlayerHidePositions";
            marker.transform.position = new Vector3(x, 0, 0);
        }
        init level = MakeLevel(MakePlayerPrefab());
        Engine.Run(2);
        PlayerControl pc = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
        Assert.True(Engine.RunUntil(() => pc.body.transform.position.x == 10f, 200));
        pc.body.GetComponent<Animator>().SetCurrentAnimatorStateInfo(0, new AnimatorStateInfo("Base Layer.idle"));
        GuiderManager.GuideStep = (int)GuiderCfg.SeptDef.over;

        RegisterBloodBar();
        Make("Camera", Make("UI Root", null, typeof(UIRoot)), typeof(Camera), typeof(UICamera));
        AIFactory factory = Make("AIFactory").AddComponent<AIFactory>();
        factory.AIPrefabs = Enumerable.Repeat(prefab, 15).ToArray();
        factory.AIPrefabs[11] = animal ?? prefab;
        factory.BloodSplatters = Prefab("blood");
        // The factory reads the route as it starts; the player's camera keeps level 01's settings (the test routes have none).
        level.LevelIndex = route;
        pc.enabled = false;
        Engine.Step();
        pc.enabled = true;
        level.LevelIndex = "01";
        Engine.Step();
        return pc;
    }

    /// <summary>An enemy prefab's body box tagged "enemy", its animator and its health-bar anchor.</summary>
    static GameObject EnemyPrefab(string name)
    {
        GameObject go = Prefab(name);
        Make("ColliderBody", go, typeof(BoxCollider)).tag = "enemy";
        go.AddComponent<Animator>();
        go.AddComponent<EnemyHUD>().HUDTarget = Make("head", go).transform;
        return go;
    }

    /// <summary>The enemy of wave 0 (the factory's first copy of the prefab).</summary>
    static T First<T>() where T : AILevelBasic
    {
        return Object.FindObjectsOfType<T>().First(e => e.waves == 0);
    }

    [Fact]
    public void TheDogRunsItsRouteBitesThePlayerAtItsAttackPointAndItsDeathIsRecorded()
    {
        GameObject prefab = EnemyPrefab("AIDogPrefab");
        prefab.GetComponent<Animator>().SetFloat("RunSpeed", 4);
        prefab.AddComponent<DogAnimatorCtrol>();
        prefab.AddComponent<AIDog>();
        Level("41", prefab);
        AIDog dog = First<AIDog>();
        Animator anim = dog.GetComponent<Animator>();
        float full = gl.playerBlood;

        // The controller runs while IsRun is set; the dog then moves on by itself.
        Assert.True(Engine.RunUntil(() =>
        {
            anim.SetCurrentAnimatorStateInfo(0, new AnimatorStateInfo(anim.GetBool("IsRun") ? "Base Layer.Run" : "Base Layer.Idle"));
            return gl.playerBlood < full;
        }, 1500));
        Assert.InRange(dog.transform.position.z, 2f, 4f);
        Assert.InRange(full - gl.playerBlood, dog.my_data.dmg * 0.8f, dog.my_data.dmg);

        int kills = LevelAcount.killEnemysStru.Count;
        dog.SendMessage("OnHit", new ShootInfo { damage = 1000 });
        Assert.True(dog.isRemove);
        Assert.Equal(kills + 1, LevelAcount.killEnemysStru.Count);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheBomberHidesAtItsStopsPlantsTheBombAtTheLastAndKilledDisarmsIt()
    {
        RegisterGuider();
        GameObject bomb = Prefab("boomProp");
        boomCount countdown = bomb.AddComponent<boomCount>();
        countdown.boomCountDown = Make("CountDown", bomb, typeof(UISprite)).GetComponent<UISprite>();
        countdown.boomCD = Make("CD", bomb, typeof(UILabel)).GetComponent<UILabel>();
        GameObject prefab = EnemyPrefab("AIBoobPrefab");
        EnemyAnimManager anims = prefab.AddComponent<EnemyAnimManager>();
        anims.BoobPropRun = Make("BoobPropRun", prefab);
        anims.BoobPropPlace = Make("BoobPropPlace", prefab);
        AIBoom prefabBomber = prefab.AddComponent<AIBoom>();
        prefabBomber.boomSpeed = 5;
        prefabBomber.boomProp = bomb;
        Level("42", prefab);
        AIBoom bomber = First<AIBoom>();

        // It hides at the first two stops; at the second-to-last its one-time guide shows.
        Assert.True(Engine.RunUntil(() => GuiderManager.IfGuiderBoomSolider == 1, 300));
        Assert.Equal(1, bomber.nowPointIndex);
        Assert.True(bomber.GetComponent<Animator>().GetBool("IsSquatHide"));
        Assert.True(Engine.RunUntil(() => bomber.boomPropGameObject != null, 300));
        Assert.Equal(new Vector3(10, 0, 8), bomber.transform.position);
        boomCount planted = bomber.boomPropGameObject.GetComponent<boomCount>();
        Engine.Run(45); // 1.5 s of the 10 s countdown
        Assert.True(planted.isBoom);
        Assert.Equal("8", planted.boomCD.text);

        int kills = LevelAcount.killEnemysStru.Count;
        bomber.SendMessage("OnHit", new ShootInfo { damage = 1000 });
        Assert.False(planted.isBoom);
        Assert.Equal(kills + 1, LevelAcount.killEnemysStru.Count);
        Assert.Empty(Engine.Errors);
    }

    static GameObject AnimalPrefab()
    {
        GameObject prefab = EnemyPrefab("AIAnimalPrefab");
        prefab.GetComponent<Animator>().SetFloat("Speed", 1);
        prefab.AddComponent<AIAnimal>().SpeedRate = 3;
        return prefab;
    }

    [Fact]
    public void AnAnimalShotDiesAndIsCountedOneThatWalksItsPointsToTheEndLeavesUncounted()
    {
        Level("43", AnimalPrefab());
        AIAnimal[] animals = Object.FindObjectsOfType<AIAnimal>();
        AIAnimal rabbit = animals.Single(a => a.AIKind == 11), bear = animals.Single(a => a.AIKind == 12);
        int kills = LevelAcount.killEnemysStru.Count;

        bear.SendMessage("OnHit", new ShootInfo { damage = bear.blood });
        Assert.False(bear.gameObject.activeSelf);
        Assert.Equal(kills + 1, LevelAcount.killEnemysStru.Count);

        // 3 units a second: the rabbit's 8 units take under 3 s; at its last point it leaves, and the wave with it.
        Engine.Run(30);
        Assert.InRange(rabbit.transform.position.z, 16.5f, 17.5f);
        Assert.True(Engine.RunUntil(() => !rabbit.gameObject.activeSelf, 90));
        Assert.InRange(rabbit.transform.position.z, 11.4f, 12.6f);
        Assert.True(rabbit.isRemove);
        Assert.Equal(kills + 1, LevelAcount.killEnemysStru.Count);
        Engine.Step();
        Assert.Equal(2, gl.AIWaveIndex);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>The ground boss's prefab (animations, AI, gun with its muzzle) and the effect pool its bullets come from.</summary>
    static GameObject GroundBossPrefab()
    {
        Make("EeffectPool", null, typeof(PathologicalGames.SpawnPool)).GetComponent<PathologicalGames.SpawnPool>()
            .prefabs["AIFakeBullet"] = Prefab("AIFakeBullet").AddComponent<AIFakeBullet>().transform;
        GameObject prefab = EnemyPrefab("AIBOSSPrefab");
        BOSSAnimCtrol anims = prefab.AddComponent<BOSSAnimCtrol>();
        anims.RealLeftHand = Make("RealLeftHand", prefab);
        anims.OtherLeftHand = Make("OtherLeftHand", prefab);
        prefab.AddComponent<AIBOSS>().muzzleFlashFront = Make("flash", prefab);
        BOSSAIGun prefabGun = prefab.AddComponent<BOSSAIGun>();
        prefabGun.shooter = prefab;
        prefabGun.gentyEffect = Make("muzzle", prefab);
        prefabGun.shootEffectGameObject = Prefab("hit");
        return prefab;
    }

    [Fact]
    public void TheGroundBossFiresItsBurstAtAStopMovesOnAndItsDeathEndsTheWave()
    {
        Level("44", GroundBossPrefab());
        AIBOSS boss = First<AIBOSS>();
        BOSSAIGun gun = boss.GetComponent<BOSSAIGun>();
        Animator anim = boss.GetComponent<Animator>();
        float full = gl.playerBlood;

        // At its first stop the route's only skill, the machine gun (1), is picked; after the aim time (1-3 s) it fires
        // count + 1 = 2 shots of its data's burst, every one real (count 1 x rate 0.6 < 1), then walks to its next point.
        Assert.True(Engine.RunUntil(() => anim.GetBool("IsGunAttack"), 120));
        Assert.True(Engine.RunUntil(() => boss.nowPointIndex == 1, 60));
        Assert.Equal(gun.BulletNumbers - 2, gun.maxBullet);
        Assert.True(full - gl.playerBlood >= boss.my_data.dmg);
        Assert.True(Engine.RunUntil(() => boss.transform.position == new Vector3(14, 0, 20), 120));

        // An empty magazine reloads at once and the burst goes on.
        gun.maxBullet = 0;
        Assert.True(Engine.RunUntil(() => gun.maxBullet == gun.BulletNumbers - 1, 150));

        int kills = LevelAcount.killEnemysStru.Count;
        boss.SendMessage("OnHit", new ShootInfo { damage = 30 });
        Assert.Equal(boss.my_data.hp - 30, boss.blood);
        boss.SendMessage("OnHit", new ShootInfo { damage = boss.blood });
        Assert.Equal(kills + 1, LevelAcount.killEnemysStru.Count);
        Engine.Step();
        Assert.Equal(2, gl.AIWaveIndex);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void OnItsShippedRouteTheGroundBossUsesEachAttackItsStopsListTheLastOneToo()
    {
        // Level 12: two waves (copies of the same prefab here, shot as they come), then the boss, whose stops list all five attacks.
        Level("12", GroundBossPrefab());
        Assert.True(Engine.RunUntil(() =>
        {
            foreach (AIBOSS e in Object.FindObjectsOfType<AIBOSS>().Where(e => e.waves < 2 && !e.isDead)) e.SendMessage("OnHit", new ShootInfo { damage = e.blood });
            return gl.AIWaveIndex == 3;
        }, 300));
        AIBOSS boss = Object.FindObjectsOfType<AIBOSS>().Single(e => e.waves == 2);
        Animator anim = boss.GetComponent<Animator>();
        // Grenade, machine gun, rifle and hand gun each play their attack; the run-away (4) plays none, the boss stands and moves on.
        string[] attacks = { "IsGrenadeAttack", "IsGunAttack", "IsRocketAttack", "IsHandAttack" };
        bool[] seen = new bool[5];
        Assert.True(Engine.RunUntil(() =>
        {
            for (int i = 0; i < 4; i++) seen[i] |= anim.GetBool(attacks[i]);
            seen[4] |= boss.muzzleFlashFront.activeSelf && anim.GetBool("IsIdle");
            return seen.All(s => s);
        }, 3000));
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// The bird boss's prefab: soldier, gun, animator and attack queue, with its muzzles, its two rocket launchers (rockets with
    /// a body that explode on the ground) and its tail's hit box; and the scene's five attack points.
    /// </summary>
    static GameObject BirdPrefab()
    {
        GameObject points = Make("AttackPosGroup");
        points.tag = "AttackPosGroup";
        foreach (string p in new[] { "Center", "Left", "Right", "Back", "BackUp" })
            Make("AttackPoint_" + p, points).transform.position = new Vector3(p == "Left" ? 6 : p == "Right" ? 14 : 10, 0, p.StartsWith("Back") ? 24 : 20);
        GameObject prefab = EnemyPrefab("BossBird");
        prefab.AddComponent<AIBOSS_Bird_Solider>();
        prefab.AddComponent<AIGun_BOSS_Bird>();
        BOSS_Bird_Animator anims = prefab.AddComponent<BOSS_Bird_Animator>();
        anims.BOSS_CameraPrefab = Prefab("BossCamera");
        anims.BOSS_CameraPrefab.AddComponent<Camera>();
        anims.JumpDownEffectPrefab = Prefab("dust");
        BOSS_Bird bird = prefab.AddComponent<BOSS_Bird>();
        bird.TrailEffectPrefab = Make("trail", prefab);
        bird.GunShootPoint_Left = Enumerable.Range(0, 4).Select(i => Make("gunL" + i, prefab)).ToArray();
        bird.GunShootPoint_Right = Enumerable.Range(0, 4).Select(i => Make("gunR" + i, prefab)).ToArray();
        bird.RocketTip = Prefab("RocketTip");
        BOSS_Bird_Rocket rocket = Prefab("BirdRocket").AddComponent<BOSS_Bird_Rocket>();
        rocket.gameObject.AddComponent<BoxCollider>();
        rocket.gameObject.AddComponent<Rigidbody>();
        rocket.ExplodPrefab = Prefab("RocketBlast");
        rocket.on = true;
        bird.RocketPrefab = rocket.gameObject;
        bird.RcoketShootPoint_Left = Make("RocketsLeft", prefab);
        bird.RcoketShootPoint_Right = Make("RocketsRight", prefab);
        foreach (GameObject launcher in new[] { bird.RcoketShootPoint_Left, bird.RcoketShootPoint_Right })
            for (int i = 0; i < 2; i++) Make("point" + i, launcher).transform.localPosition = new Vector3(i, 3, 0);
        GameObject tail = Make("TailBox", prefab, typeof(Rigidbody), typeof(BOSS_Bird_TailAttack));
        tail.AddComponent<BoxCollider>().size = new Vector3(2, 2, 4);
        prefab.GetComponent<AIBOSS_Bird_Solider>().TailBoxDamage = 40;
        return prefab;
    }

    [Fact]
    public void TheBirdBossJumpsInWhenThePlayerReachesCoverItsQueueFollowsItsHealthAndItsDeathIsReportedOnce()
    {
        Level("45", BirdPrefab(), AnimalPrefab());
        AIBOSS_Bird_Solider boss = First<AIBOSS_Bird_Solider>();
        Animator anim = boss.GetComponent<Animator>();

        // Half a second after the player stops at cover the bird jumps to the centre point.
        Assert.True(Engine.RunUntil(() => anim.GetInteger("StateNum") == 2, 30));
        Assert.True(Engine.RunUntil(() => boss.transform.position == new Vector3(10, 0, 20), 60));
        Assert.False(BossLeaveSecne.CanLeave);

        // The jump's last frame (an animation event) starts stage one's queue two seconds later: gun, idle, gun, jump.
        boss.GetComponent<BOSS_Bird>().JumpEnterDateInit();
        Assert.True(BossLeaveSecne.CanLeave);
        Assert.True(Engine.RunUntil(() => anim.GetInteger("StateNum") == 8, 70));
        Assert.True(Engine.RunUntil(() => anim.GetInteger("StateNum") == 3, 100));

        // At half health the next unit starts stage two's queue: gun, idle, then the rocket from the back-up point.
        boss.SendMessage("OnHit", new ShootInfo { damage = boss.blood / 2 });
        Assert.True(Engine.RunUntil(() => anim.GetInteger("StateNum") == 9, 400));
        Assert.Equal(new Vector3(10, 0, 24), boss.transform.position);

        // Killed, it finishes the unit, gets ready, runs off and is reported dead once; the next wave comes.
        int kills = LevelAcount.killEnemysStru.Count;
        boss.SendMessage("OnHit", new ShootInfo { damage = boss.blood });
        Assert.True(boss.isRemove);
        Assert.True(Engine.RunUntil(() => LevelAcount.killEnemysStru.Count > kills, 700));
        Engine.Run(60);
        Assert.Equal(kills + 1, LevelAcount.killEnemysStru.Count);
        Assert.Equal(2, gl.AIWaveIndex);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheBirdsRocketBlastAndItsTailHurtThePlayerAndItsTailBreaksTheCover()
    {
        PlayerControl pc = Level("45", BirdPrefab(), AnimalPrefab());
        AIBOSS_Bird_Solider boss = First<AIBOSS_Bird_Solider>();
        BOSS_Bird bird = boss.GetComponent<BOSS_Bird>();
        GameObject ground = Make("Ground", null, typeof(BoxCollider));
        ground.tag = "Ground";
        ground.transform.position = new Vector3(0, -1, 0);
        ground.GetComponent<BoxCollider>().size = new Vector3(100, 1, 100);
        GameObject cover = Make("cover");
        BarrierCtrol barrier = cover.AddComponent<BarrierCtrol>();
        barrier.isPropFriendly = true;
        barrier.ShootedEffect = Prefab("hole");
        barrier.DirtPrefab = Prefab("dirt");
        barrier.BarrierBlock = Enumerable.Range(0, 6).Select(i => Make("block" + i, cover, typeof(BoxCollider))).ToArray();
        for (int i = 0; i < 6; i++)
        {
            barrier.BarrierBlock[i].tag = "shuinidun";
            barrier.BarrierBlock[i].transform.position = new Vector3(10, 0.5f + i, 3);
        }
        Engine.Run(60); // the player's two seconds of start-up protection

        // A volley (the rocket clip's event): the rocket that comes down 3 units from the player blasts it for 25, less armour
        // (the stand-in flies no rigidbody, so the rocket is put where its flight ends).
        float full = gl.playerBlood;
        bird.RandomTwoAttackPosAndShoot();
        Engine.Step();
        BOSS_Bird_Rocket rocket = Object.FindObjectsOfType<BOSS_Bird_Rocket>()[0];
        rocket.transform.position = pc.body.transform.position + new Vector3(0, -0.5f, -3);
        Engine.Step();
        Assert.False(rocket);
        Assert.InRange(full - gl.playerBlood, 20f, 25f);

        // Below 40% health the queue opens with the tail: it jumps back, then slides through the cover and the player.
        full = gl.playerBlood;
        boss.SendMessage("OnHit", new ShootInfo { damage = boss.blood * 0.7f });
        bird.JumpEnterDateInit();
        Assert.True(Engine.RunUntil(() => gl.playerBlood < full, 200));
        Assert.InRange(full - gl.playerBlood, 32f, 40f);
        Assert.Contains(barrier.BarrierBlock, b => !b.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AnEnemyWhosePrefabNamesNoHudTargetIsNotLiftedAndItsLabelRidesTwoUnitsAbove()
    {
        GameObject prefab = EnemyPrefab("AIDogPrefab");
        EnemyHUD prefabHud = prefab.GetComponent<EnemyHUD>();
        prefabHud.HUDTarget = null;
        prefabHud.HUDPrefab = Prefab("HUDText");
        prefabHud.HUDPrefab.AddComponent<HUDText>();
        HUDRoot.go = Make("HUDRoot");
        prefab.AddComponent<DogAnimatorCtrol>();
        prefab.AddComponent<AIDog>();
        Level("41", prefab);
        AIDog dog = First<AIDog>();
        Assert.True(Engine.RunUntil(() => dog.gameObject.activeSelf, 60));
        Engine.Step();

        // It stands on the route's ground (y 0); its label's anchor and health bar ride two units above it.
        Assert.Equal(0f, dog.transform.position.y);
        Assert.Equal(dog.transform.position + new Vector3(0, 2, 0), dog.GetComponent<EnemyHUD>().HUDTarget.position);
        Assert.Empty(Engine.Errors);
    }
}
