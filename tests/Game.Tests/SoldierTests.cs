// The soldiers, the sniper and the hostage as the level's enemy factory releases them, and the cover they shoot through.
using System;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class SoldierTests : LevelTest
{
    /// <summary>A level (01 by default) with its player at its first cover, the effect pool, the health-bar and HUD prefabs, and an enemy
    /// factory that releases the given prefab for every kind in the level's route file (the hostage's for kind 9).</summary>
    static AIFactory StartLevel(GameObject prefab, string level = "01", GameObject hostage = null)
    {
        Make("cover").tag = "PlayerHidePositions";
        GameObject entry = Make("entry");
        entry.tag = "PlayerEnterPoint";
        entry.transform.position = new Vector3(5, 0, 0);
        Make("Camera", Make("UI Root", null, typeof(UIRoot)), typeof(Camera), typeof(UICamera));
        MakeLevel(MakePlayerPrefab()).LevelIndex = level;
        Engine.Run(70);
        GuiderManager.GuideStep = (int)GuiderCfg.SeptDef.over;
        SpawnPool pool = Make("EeffectPool", null, typeof(SpawnPool)).GetComponent<SpawnPool>();
        foreach (string bullet in new[] { "AIFakeBullet", "AISniperBullet" })
            pool.prefabs[bullet] = Prefab(bullet).AddComponent<AIFakeBullet>().transform;
        RegisterBloodBar();
        HUDRoot.go = Make("HUDRoot");

        AIFactory factory = Make("AIFactory").AddComponent<AIFactory>();
        factory.AIPrefabs = Enumerable.Repeat(prefab, 11).ToArray();
        factory.AIPrefabs[9] = hostage ?? prefab;
        factory.BloodSplatters = Prefab("blood");
        factory.addBloodSpec = Prefab("addBlood");
        Engine.Step();
        return factory;
    }

    /// <summary>A soldier prefab: its animator and AI script, then its gun (which reads the AI script as it wakes), its HUD,
    /// its body box tagged "enemy", the muzzle flash and the colour effects.</summary>
    internal static T Soldier<T>(string name, Type animator) where T : AILevelBasic
    {
        GameObject go = Prefab(name);
        Make("ColliderBody", go, typeof(BoxCollider)).tag = "enemy";
        go.AddComponent<Animator>();
        go.AddComponent(animator);
        T ai = go.AddComponent<T>();
        foreach (string field in new[] { "muzzleFlashFront", "RedEfect", "PurpleEfect", "GreenEfect", "GoldEfect" })
            typeof(T).GetField(field).SetValue(ai, Make(field, go));
        typeof(T).GetField("speedMax").SetValue(ai, 100f);
        AIGun gun = go.AddComponent<AIGun>();
        gun.shooter = go;
        gun.gentyEffect = Make("muzzle", go);
        gun.gentyEffect.transform.localPosition = new Vector3(0, 1, 0.8f);
        gun.shootEffectGameObject = Prefab("hit");
        EnemyHUD hud = go.AddComponent<EnemyHUD>();
        hud.HUDTarget = Make("head", go).transform;
        hud.HUDPrefab = Prefab("HUDText");
        hud.HUDPrefab.AddComponent<HUDText>();
        return ai;
    }

    internal static T[] Live<T>() where T : AILevelBasic
    {
        return GameObject.FindObjectsOfType<T>().Where(s => s.my_data != null && !s.isDead).ToArray();
    }

    /// <summary>The grenadier prefab: a soldier with its grenade.</summary>
    internal static AIGeneralSolider Grenadier()
    {
        AIGeneralSolider grenadier = Soldier<AIGeneralSolider>("AIFrag01Prefab", typeof(EnemyAnimManager));
        grenadier.isflag = true;
        grenadier.frag = Prefab("AIFrag");
        Frag frag = grenadier.frag.AddComponent<Frag>();
        frag.bombEfeect = Prefab("fragBlast");
        frag.speed = 1;
        frag.objspeed = 20;
        frag.FragTips = Prefab("FragTips");
        return grenadier;
    }

    [Fact]
    public void TheGrenadierRunsAimsFiresABurstAtThePlayerReloadsThrowsAGrenadeAndItsDeathMovesTheWaveOn()
    {
        AIGeneralSolider prefab = Grenadier();
        StartLevel(prefab.gameObject);
        AIGeneralSolider man = Live<AIGeneralSolider>().Single();
        float full = gl.playerBlood;

        // At its first stop it aims, then fires a burst of which every sixth shot is real: the player loses health.
        Assert.True(Engine.RunUntil(() => gl.playerBlood < full, 300));
        Assert.Equal(new Vector3(-6, 0, 24), man.transform.position);

        // Every second aim is a grenade thrown at the player's cover, released by the throw animation's event.
        Animator anim = man.GetComponent<Animator>();
        Assert.True(Engine.RunUntil(() => anim.GetBool("IsThrowFrag"), 600));
        man.SendMessage("ThrowFragAnimCall");
        Assert.True(GameObject.FindObjectsOfType<Frag>().Single(f => f.gameObject.activeInHierarchy).isAi);

        // An empty clip starts the reload; the reload animation's end refills it from the table's magazine.
        Assert.True(Engine.RunUntil(() => anim.GetBool("IsSquatReload"), 1500));
        Assert.Equal(0, man.gun.maxBullet);
        man.GetComponent<EnemyAnimManager>().ReloadCallBack();
        Assert.Equal(30, man.gun.maxBullet);

        // Both men of the first wave shot dead: the kills are recorded and the second wave comes.
        Engine.Run(30);
        foreach (AIGeneralSolider soldier in Live<AIGeneralSolider>()) soldier.SendMessage("OnHit", new ShootInfo { damage = 1000 });
        Assert.Equal(2, LevelAcount.killEnemysStru.Count);
        Assert.True(Engine.RunUntil(() => gl.AIWaveIndex == 2, 200));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheMachineGunnerTakesDamageOnceTheGuideIsOverFiresLongBurstsAndFiresAsItWalks()
    {
        StartLevel(Soldier<AIMachine>("AIMachinePrefab", typeof(MachineSoldierAnimator)).gameObject, "02");
        AIMachine gunner = null;
        Assert.True(Engine.RunUntil(() => (gunner = Live<AIMachine>().SingleOrDefault(m => m.AIKind == 2)) != null, 60));
        Assert.Equal(225f, gunner.blood);
        Engine.Step();
        gunner.SendMessage("OnHit", new ShootInfo { damage = 30 });
        Assert.Equal(195f, gunner.blood);

        // At its first stop it aims and fires for five seconds, reloading as it goes.
        Animator anim = gunner.GetComponent<Animator>();
        float full = gl.playerBlood;
        Assert.True(Engine.RunUntil(() => anim.GetInteger("StateNum") == 5, 300));
        Assert.Equal(new Vector3(-2, 0, 24), gunner.transform.position);
        Assert.True(Engine.RunUntil(() => gunner.nowPointIndex == 1, 300));
        Assert.True(full - gl.playerBlood >= 18 * 5);

        // The next leg is a walking one (point kind 1): it fires on the way.
        float before = gl.playerBlood;
        Assert.True(Engine.RunUntil(() => gl.playerBlood < before, 30));
        Assert.NotEqual(new Vector3(-1, 0, 22), gunner.transform.position);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheMedicsSecondAimThrowsAFirstAidKitThatHealsItsWaveMatesASecondLater()
    {
        AISOSSolider prefab = Soldier<AISOSSolider>("AISOSPrefab", typeof(SOSAnimator));
        prefab.tag = "SOSAI";
        prefab.isSOS = true;
        prefab.Sos = Prefab("Sos");
        ForgetSingletons(typeof(PlanTool)); // no timed task left from another level
        Make("GameThread", null, typeof(GameThread));
        StartLevel(prefab.gameObject);
        // The first man of the wave is a plain soldier; the second, released a second later, is a medic (kind 7).
        AISOSSolider mate = Live<AISOSSolider>().Single();
        mate.isSOS = false;
        AISOSSolider medic = GameObject.FindObjectsOfType<AISOSSolider>().Single(s => s != mate && s.waves == 0);
        medic.AIKind = 7;
        Assert.True(Engine.RunUntil(() => medic.my_data != null, 60));
        Assert.Equal(120f, medic.blood);

        mate.blood = 40;
        Assert.True(Engine.RunUntil(() => GameObject.Find("Sos(Clone)") != null, 600));
        Assert.Equal(40f, mate.blood);
        Engine.Run(35);
        Assert.Equal(100f, mate.blood);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheSniperSweepsItsLaserSightThenFiresOneShotAndALethalHitKillsIt()
    {
        AISniper prefab = Soldier<AISniper>("AISniper", typeof(SniperAnimator));
        prefab.GetComponent<AIGun>().ShootDamage = 50;
        prefab.GetComponent<AIGun>().BulletNumbers = 5;
        prefab.LC = Make("laser", prefab.gameObject).AddComponent<LaserLineManger>();
        prefab.LC.LaserLine = Prefab("LaserLine");
        StartLevel(prefab.gameObject);
        AISniper sniper = Live<AISniper>().Single();
        // The level's first man released again as the factory releases a sniper (kind 8).
        sniper.AIKind = 8;
        ((AILevelBasic)sniper).live();
        Assert.Equal(100f, sniper.blood);

        // At its stop the laser sight sweeps for the aim time, then a single shot costs the player the gun's damage.
        float full = gl.playerBlood;
        Assert.True(Engine.RunUntil(() => sniper.LC.laslin != null, 60));
        Assert.Equal(full, gl.playerBlood);
        Assert.True(Engine.RunUntil(() => gl.playerBlood < full, 90));
        Assert.InRange(full - gl.playerBlood, 45f, 50f); // less the player's armour
        Assert.Null(sniper.LC.laslin);

        sniper.SendMessage("OnHit", new ShootInfo { damage = 100, key = 5 });
        Assert.True(sniper.isDead);
        Assert.Equal(20, sniper.GetComponent<Animator>().GetInteger("StateNum"));
        Assert.Empty(Engine.Errors);
    }

    /// <summary>The hostage prefab: its animator and animation script, its AI script, its HUD and its body box.</summary>
    static AIHostage Hostage()
    {
        GameObject go = Prefab("AIHostagePrefab");
        go.tag = "RenZhi";
        Make("ColliderBody", go, typeof(BoxCollider));
        go.AddComponent<Animator>();
        go.AddComponent<RenZhiAnimCtrol>();
        AIHostage hostage = go.AddComponent<AIHostage>();
        EnemyHUD hud = go.AddComponent<EnemyHUD>();
        hud.HUDTarget = Make("head", go).transform;
        hud.HUDPrefab = Prefab("HUDText");
        hud.HUDPrefab.AddComponent<HUDText>();
        return hostage;
    }

    [Fact]
    public void TheHostageWaitsAtEachWaypointOnceAndTheLevelIsLostWhenThePlayerShootsIt()
    {
        StartLevel(Soldier<AIGeneralSolider>("AISoldierPrefab", typeof(EnemyAnimManager)).gameObject, "03", Hostage().gameObject);
        AIHostage hostage = Live<AIHostage>().Single();
        Assert.Equal(200f, hostage.blood);

        // Carried to its first waypoint by its walk, it crouches there half a second, then heads for the next one only.
        hostage.transform.position = new Vector3(4, 0, 26);
        Engine.Run(10);
        Assert.Equal(0, hostage.nowPointIndex);
        Assert.True(hostage.GetComponent<Animator>().GetBool("IsSquatBaoTou"));
        Engine.Run(20);
        Assert.Equal(1, hostage.nowPointIndex);
        Engine.Run(30);
        Assert.Equal(1, hostage.nowPointIndex);

        // A soldier's stray shot does it no harm; the player's shot kills it and loses the level for that reason.
        hostage.SendMessage("OnHit", new ShootInfo { hurt = 300, shooter = Live<AIGeneralSolider>()[0].gameObject });
        Assert.Equal(200f, hostage.blood);
        Assert.Equal(0, gl.basePanelState);
        hostage.SendMessage("OnHit", new ShootInfo { hurt = 300, shooter = GameObject.FindGameObjectWithTag("Player") });
        Assert.True(hostage.isDead);
        Assert.Equal(-1, gl.basePanelState);
        Assert.Equal("人质死亡", gl.reasons[gl.failReason]);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheCoverBlocksHoldTheLevelsHitPointsAndFallToTheEnemysShotsButNotToThePlayers()
    {
        init level = Make("init").AddComponent<init>();
        level.enabled = false;
        level.LevelIndex = "01";
        SenceDateJSON.LoadPropDateFromJSON("01");
        Make("Player").tag = "Player";
        GameObject body = Make("PlayerBody", null, typeof(BoxCollider));
        body.tag = "PlayerBody";
        Make("EeffectPool", null, typeof(SpawnPool)).GetComponent<SpawnPool>().prefabs["AIFakeBullet"] = Prefab("AIFakeBullet").AddComponent<AIFakeBullet>().transform;

        // The player's cover, its first block between the player and a gunman six units away.
        BarrierCtrol cover = Make("cover").AddComponent<BarrierCtrol>();
        cover.isPropFriendly = true;
        cover.ShootedEffect = Prefab("hole");
        cover.DirtPrefab = Prefab("dirt");
        cover.BarrierBlock = Enumerable.Range(0, 6).Select(i => Make("block" + i, cover.gameObject, typeof(BoxCollider))).ToArray();
        for (int i = 0; i < 6; i++)
        {
            cover.BarrierBlock[i].tag = "shuinidun";
            cover.BarrierBlock[i].transform.position = new Vector3(3 * i, 0, 3);
        }
        GameObject gunman = Make("gunman");
        gunman.transform.position = new Vector3(0, 0, 6);
        gunman.AddComponent<AILevelBasic>().shootingPlayerPos = body.transform;
        AIGun gun = gunman.AddComponent<AIGun>();
        gun.gentyEffect = gunman;
        gun.shootEffectGameObject = Prefab("hit");
        gun.shootInfo.ShootDamage = 100;
        gun.maxBullet = 30;
        Engine.Step();

        // Level 1's friendly cover: 300 + 50 a block (PropDate), so the fourth shot of 100 brings the block down.
        for (int shot = 0; shot < 3; shot++) gun.RealShoot();
        Assert.True(cover.BarrierBlock[0].activeSelf);
        // A shot of the player's own side (not an enemy's) leaves it standing.
        cover.BarrierBlock[0].SendMessageUpwards("OnRayHit", new BarrierInfo { hurt = 1000, isEnemy = false });
        Assert.True(cover.BarrierBlock[0].activeSelf);
        gun.RealShoot();
        Assert.False(cover.BarrierBlock[0].activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ADropThatLandsOnTheGroundDiesWithoutGivingItsItem()
    {
        Make("Player").tag = "Player";
        GameObject drop = Make("AIParachute");
        AIParachute parachute = drop.AddComponent<AIParachute>();
        GameObject factory = Make("AIFactory");
        factory.SetActive(false);
        parachute.father = factory.AddComponent<AIFactory>();
        GameObject trigger = Make("trigger", drop, typeof(BoxCollider), typeof(ParachuteTigger));
        trigger.GetComponent<BoxCollider>().isTrigger = true;
        drop.transform.position = new Vector3(0, 5, 0);
        GameObject ground = Make("Ground", null, typeof(BoxCollider));
        ground.tag = "Ground";
        ground.GetComponent<BoxCollider>().size = new Vector3(20, 1, 20);
        gl.LastDropProp = 0;
        GuiderManager.guiderState = 103; // the drops' guide is over
        parachute.live();

        Assert.True(Engine.RunUntil(() => !drop.activeSelf, 60));
        Assert.True(parachute.dead);
        Assert.InRange(drop.transform.position.y, 0.5f, 1.5f);
        Assert.Equal(0, gl.LastDropProp);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheTrapPlaneCostsThePlayerATenthOfItsHealthAndASoldierHalfOfIts()
    {
        StartLevel(Soldier<AIGeneralSolider>("AISoldierPrefab", typeof(EnemyAnimManager)).gameObject);
        gl.AdvState = 0;
        AIGeneralSolider man = Live<AIGeneralSolider>().Single();
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        GameObject[] traps = new[] { player, man.gameObject }.Select(target => Make("trap", target, typeof(BoxCollider), typeof(ADVTrigger))).ToArray();
        foreach (GameObject trap in traps) trap.GetComponent<BoxCollider>().isTrigger = true;
        Engine.Step();
        float full = gl.playerBlood;
        foreach (GameObject trap in traps)
        {
            GameObject plane = Make("AdvPlane", null, typeof(BoxCollider));
            plane.tag = "AdvPlane";
            plane.transform.position = trap.transform.position;
        }
        Engine.Step();

        Assert.InRange(full - gl.playerBlood, 90f, gl.playerMaxblood / 10); // less the player's armour
        Assert.Equal(50f, man.blood);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AHostageGrabbedAtItsCatchPointRunsOnWhenItsCaptorDiesAndEscapesAtTheRoutesEnd()
    {
        AIGeneralSolider captor = Soldier<AIGeneralSolider>("AISoldierPrefab", typeof(EnemyAnimManager));
        captor.collidCheck = Make("checker", captor.gameObject, typeof(BoxCollider)).AddComponent<AICollisionChecker>();
        captor.collidCheck.enemyAna = captor.GetComponent<EnemyAnimManager>();
        captor.collidCheck.aiGenSolider = captor;
        AIHostage hostage = Hostage();
        hostage.transform.Find("ColliderBody").localPosition = new Vector3(0, 1.5f, 0);
        AICollisionChecker held = Make("checker", hostage.gameObject, typeof(BoxCollider)).AddComponent<AICollisionChecker>();
        held.aiHostage = hostage;
        held.hostageAna = hostage.GetComponent<RenZhiAnimCtrol>();
        foreach (AICollisionChecker checker in new[] { captor.collidCheck, held }) checker.GetComponent<BoxCollider>().isTrigger = true;
        StartLevel(captor.gameObject, "03", hostage.gameObject);
        AIGeneralSolider man = Live<AIGeneralSolider>().Single();
        hostage = Live<AIHostage>().Single();

        // The hostage walks to its catch point (the second waypoint) and waits there.
        hostage.transform.position = new Vector3(4, 0, 26);
        Assert.True(Engine.RunUntil(() => hostage.nowPointIndex == 1, 30));
        hostage.transform.position = new Vector3(4, 0, 22);
        Engine.Step();

        // Its captor, come to it while aiming, takes it.
        Assert.True(Engine.RunUntil(() => man.transform.position == new Vector3(-6, 0, 24), 30));
        man.transform.position = new Vector3(4.5f, 0, 22);
        Engine.Step();
        Assert.True(hostage.GetComponent<Animator>().GetBool("IsXieChi"));
        Assert.True(man.GetComponent<Animator>().GetBool("JieChiRenZhi Trigger"));
        Assert.Equal(1, hostage.nowPointIndex);

        // The captor shot dead, the hostage runs on before its wait is over, and leaves at its route's end: no kill, no loss.
        man.SendMessage("OnHit", new ShootInfo { damage = 1000 });
        Assert.Equal(2, hostage.nowPointIndex);
        int kills = LevelAcount.killEnemysStru.Count;
        hostage.transform.position = new Vector3(6, 0, 18);
        Assert.True(Engine.RunUntil(() => !hostage.gameObject.activeSelf, 5));
        Assert.True(hostage.isDead);
        Assert.Equal(kills, LevelAcount.killEnemysStru.Count);
        Assert.Equal(0, gl.basePanelState);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void OnADeviceWithADecimalCommaTheHostageStillWaitsHalfASecondAtItsWaypoint()
    {
        System.Globalization.CultureInfo was = System.Globalization.CultureInfo.CurrentCulture;
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            StartLevel(Soldier<AIGeneralSolider>("AISoldierPrefab", typeof(EnemyAnimManager)).gameObject, "03", Hostage().gameObject);
            AIHostage hostage = Live<AIHostage>().Single();
            // Level 03's layout gives its first waypoint a wait of 0.5 s, written with a point.
            hostage.transform.position = new Vector3(4, 0, 26);
            Engine.Run(30);
            Assert.Equal(1, hostage.nowPointIndex);
            Assert.Empty(Engine.Errors);
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentCulture = was;
        }
    }
}
