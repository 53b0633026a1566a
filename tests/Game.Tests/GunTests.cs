// The laser and sniper guns in the player's hands, fired through PlayerControl and GunManager.
using UnityEngine;
using Xunit;

public class GunTests : LevelTest
{
    /// <summary>The player prefab with the laser (slot 10) and the Barrett sniper (slot 4), the level holding main, and the effect pool.</summary>
    static PlayerControl HoldInLevel(int weaponId)
    {
        GameObject player = MakePlayerPrefab();
        GunManager gm = player.transform.Find("guns").GetComponent<GunManager>();
        Camera gunCam = ((AutoShootGun)gm.guns[3]).CameraObj;
        BasicPlayerGun[] guns = new BasicPlayerGun[11];
        System.Array.Copy(gm.guns, guns, gm.guns.Length);
        laserGun laser = Make("laser", gm.gameObject).AddComponent<laserGun>();
        laser.shootPos = laser.transform;
        laser.CameraObj = gunCam;
        laser.CLM = player.transform.Find("CameraShake").GetComponent<cameraLongShake>();
        guns[10] = laser;
        sniperGun sniper = Make("sniper", gm.gameObject).AddComponent<sniperGun>();
        sniper.cameraShake = laser.CLM.GetComponent<Shake>();
        sniper.shakeTime_ = new float[] { 0.5f };
        guns[4] = sniper;
        foreach (BasicPlayerGun gun in new BasicPlayerGun[] { laser, sniper })
        {
            gun.GunConfigId = gun == laser ? 1020010 : 1020004;
            gun.MFireObj = Make("fire", gun.gameObject);
            gun.GUIGunManager = gm;
            gun.HitEffect = Prefab("hitBlood");
        }
        for (int i = 5; i < 10; i++) guns[i] = guns[1]; // no weapon of their own
        gm.guns = guns;
        Make("EeffectPool", null, typeof(PathologicalGames.SpawnPool)).GetComponent<PathologicalGames.SpawnPool>().prefabs["jiguangBullet"] =
            Prefab("jiguangBullet").AddComponent<FakeBullet>().transform;
        PathologicalGames.PoolManager.Pools["EeffectPool"].prefabs["bulletHoleOne"] = Prefab("bulletHoleOne").transform;
        PlayerWeaponDataManager.GetInstance().Init();
        PlayerWeaponDataManager.GetInstance().BuyAndLoadWeapon(weaponId, WeaponData.LoadPos.main);
        Make("PlayerEnterPoint").tag = "PlayerEnterPoint";
        Make("PlayerHidePositions").tag = "PlayerHidePositions";
        // A fresh launch: no buff, no rocket raised, no scope, the run not yet made.
        GlobalValue.isBuffDoubleDamge = false;
        gl.isCanRocket = false;
        gl.isSinperLine = false;
        GameConst.IsRunFinished = false;
        MakeLevel(player);
        Engine.Run(2);
        PlayerControl pc = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
        Assert.Empty(Engine.Errors);
        Assert.True(Engine.RunUntil(() => gl.isCanReShoot && pc.GM.gunTmp.GunConfigId == weaponId, 200));
        pc.CAM.Anim.SetCurrentAnimatorStateInfo(0, new AnimatorStateInfo("Base Layer.idle"));
        Engine.Step();
        gl.isClickShoot = true; // the first tap raises the scope
        Engine.Run(40);
        Assert.True(gl.isSinperLine);
        return pc;
    }

    /// <summary>Concrete cover five units in front, its first block the one in the line of fire.</summary>
    static BarrierCtrol Cover()
    {
        BarrierCtrol cover = Make("cover").AddComponent<BarrierCtrol>();
        cover.BarrierBlock = new GameObject[6];
        for (int i = 0; i < 6; i++) cover.BarrierBlock[i] = Make("block" + i, cover.gameObject);
        cover.BarrierBlock[0].AddComponent<BoxCollider>().tag = "shuinidun";
        cover.BarrierBlock[0].transform.position = new Vector3(0, 0, 5);
        cover.ShootedEffect = Prefab("shot");
        cover.DirtPrefab = Prefab("dirt");
        return cover;
    }

    [Fact]
    public void HeldFireOfTheAutomaticGunBringsDownTheConcreteBlockInFront()
    {
        PlayerControl pc = HoldInLevel(1020003);
        AutoShootGun gun = (AutoShootGun)pc.GM.gunTmp;
        PathologicalGames.PoolManager.Pools["EeffectPool"].prefabs["InstantBullet"] = Prefab("InstantBullet").AddComponent<FakeBullet>().transform;
        // Held fire at the empty sky: the tracers fly on ahead, not back to the world's origin.
        gl.isOpenLong = true;
        Engine.Run(6);
        Assert.Contains(Object.FindObjectsOfType<FakeBullet>(), b => b.transform.position.z > 20);
        gl.isCloseLong = true;
        Engine.Run(60);

        // Taps at a bird under the double-damage buff: each takes 1.5 times the gun's damage (1.2 more on a crit), no more on the next.
        AIRocket bird = MakeEnemy(new Vector3(0, 0, 5));
        bird.transform.Find("ColliderBody").tag = "Bird";
        gun.HitEffectBird = Prefab("birdHit");
        bird.blood = 1000000;
        GlobalValue.isBuffDoubleDamge = true;
        for (int tap = 0; tap < 3; tap++)
        {
            float before = bird.blood;
            gl.isClickShoot = true;
            Engine.Step();
            Assert.InRange(before - bird.blood, gun.ShootDamage * 1.5f * 0.99f, gun.ShootDamage * 1.5f * 1.21f);
            Engine.Run(10);
        }
        bird.gameObject.SetActive(false);

        BarrierCtrol cover = Cover();
        gl.isOpenLong = true;
        Assert.True(Engine.RunUntil(() => !cover.BarrierBlock[0].activeSelf, 100));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LaserTapsHitForTheGunsDamageEachTimeAndHeldFireRunsTheClipDownToAReload()
    {
        PlayerControl pc = HoldInLevel(1020010);
        laserGun laser = (laserGun)pc.GM.gunTmp;
        AIRocket enemy = MakeEnemy(new Vector3(0, 0, 5));
        enemy.blood = 1000000;
        // The level's double-damage buff: each hit takes 1.5 times the gun's damage, and no more on the next shot.
        GlobalValue.isBuffDoubleDamge = true;
        for (int tap = 0; tap < 2; tap++)
        {
            float before = enemy.blood;
            gl.isClickShoot = true;
            Engine.Step();
            Assert.InRange(before - enemy.blood, laser.ShootDamage * 1.5f * 0.95f, laser.ShootDamage * 1.5f * 1.25f);
            Assert.Equal((int)gl.GunType.laser, laser.ressulData.Kind);
            Engine.Run(3);
        }
        Assert.Equal(laser.BulletNumbers - 2, laser.bulletNumbers);
        Assert.Contains(Object.FindObjectsOfType<FakeBullet>(), b => b.name.StartsWith("jiguangBullet"));

        // Held fire casts a ray each fire interval until the clip is empty; the reload then refills it and stops the fire.
        float held = enemy.blood;
        gl.isOpenLong = true;
        Engine.Run(30);
        Assert.True(GlobalValue.isGunFiring);
        Assert.InRange(laser.bulletNumbers, laser.BulletNumbers - 2 - 18, laser.BulletNumbers - 2 - 10);
        Assert.True(enemy.blood < held);
        Assert.True(Engine.RunUntil(() => !GlobalValue.isGunFiring, 200));
        Assert.Equal(laser.BulletNumbers, laser.bulletNumbers);

        // Concrete cover in front takes the ray's hit: its hit block falls.
        enemy.gameObject.SetActive(false);
        BarrierCtrol cover = Cover();
        gl.isOpenLong = true;
        Assert.True(Engine.RunUntil(() => !cover.BarrierBlock[0].activeSelf, 60));

        // With nothing in front, a tap's tracer and held fire's fly on ahead, not back to the world's origin.
        gl.isCloseLong = true;
        cover.gameObject.SetActive(false);
        Engine.Run(60);
        gl.isClickShoot = true;
        Engine.Run(6);
        Assert.Contains(Object.FindObjectsOfType<FakeBullet>(), b => b.transform.position.z > 20);
        Engine.Run(60);
        gl.isOpenLong = true;
        Engine.Run(6);
        Assert.Contains(Object.FindObjectsOfType<FakeBullet>(), b => b.transform.position.z > 20);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SniperShotHitsTheBodyOrForMoreTheHeadShakesTheCameraLeavesAHoleAndReloads()
    {
        PlayerControl pc = HoldInLevel(1020004);
        sniperGun sniper = (sniperGun)pc.GM.gunTmp;
        AIRocket enemy = MakeEnemy(new Vector3(0, 0, 5));
        enemy.blood = 1000000;
        System.Func<float> shoot = () =>
        {
            Engine.Run(35); // the fire interval
            float before = enemy.blood;
            if (!gl.isSinperLine) { gl.isClickShoot = true; Engine.Step(); }
            gl.isClickShoot = true;
            Engine.Step();
            return before - enemy.blood;
        };
        float body = shoot();
        Assert.InRange(body, sniper.ShootDamage * 0.95f - 5, sniper.ShootDamage * 1.25f);
        Assert.True(sniper.cameraShake.isShakeFinish); // the shot's shake runs
        // The head: any box of the enemy's other than its body.
        enemy.transform.Find("ColliderBody").name = "ColliderHead";
        float head = shoot();
        Assert.InRange(head, 1.5f * (sniper.ShootDamage * 0.95f - 5), 1.5f * sniper.ShootDamage * 1.25f);
        Assert.Equal(3, sniper.bulletNumbers);

        // A wall behind: the shot leaves a hole from the effect pool; the last shot of the clip reloads it.
        enemy.gameObject.SetActive(false);
        BoxCollider wall = Make("wall", null, typeof(BoxCollider)).GetComponent<BoxCollider>();
        wall.tag = "Scene";
        wall.transform.position = new Vector3(0, 0, 20);
        wall.size = new Vector3(10, 10, 1);
        sniper.HitEffectWall = Prefab("wallDust");
        for (int shot = 0; shot < 3; shot++) shoot();
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name.StartsWith("bulletHoleOne") && t.gameObject.activeSelf);
        Assert.Equal(sniper.BulletNumbers, sniper.bulletNumbers);
        Assert.Empty(Engine.Errors);
    }
}
