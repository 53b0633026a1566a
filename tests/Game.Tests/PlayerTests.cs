// The player in a level: covers, aim, grenade, rocket and damage, run as a level scene runs them.
using System;
using UnityEngine;
using Xunit;

/// <summary>A level scene (build index 4 = level1_1) with what its "init" object and the player prefab hold.</summary>
public abstract class LevelTest : GameTest
{
    protected LevelTest()
    {
        Engine.SceneNames.Clear();
        Engine.SceneNames.AddRange(new[] { "MainLoading", "UIMain", "GameLoading", "GameToMain", "level1_1", "level1_2" });
        // A fresh launch of the game by a new player: its static state as the process starts.
        ForgetSingletons(typeof(PlayerWeaponDataManager), typeof(PropManager), typeof(LevelDataManager));
        PlayerWeaponDataManager.mWeaponCfgDataList.Clear();
        GuiderManager.GuideStep = 0;
        gl.canCreate = false;
        gl.IsGameStart = 0;
        gl.isDizziness = false;
        gl.basePanelState = 0;
        gl.MyselfState = 0;
        Application.LoadLevel("level1_1");
        Engine.Step();
    }

    /// <summary>A prefab root: kept out of the scene, its components waking only in its copies.</summary>
    protected static GameObject Prefab(string name)
    {
        GameObject go = new GameObject(name);
        Engine.RegisterPrefab("test/" + name, go);
        return go;
    }

    /// <summary>The scene's "init" and "FPScamra" objects, and the game manager prefab with the player prefab.</summary>
    protected static init MakeLevel(GameObject playerPrefab)
    {
        GameObject cam = Make("FPScamra", null, typeof(Camera), typeof(perFrameRaycast));
        cam.tag = "MainCamera";
        GameObject manager = Prefab("GameManager");
        manager.tag = "gameManager";
        GameManage gm = manager.AddComponent<GameManage>();
        gm.PlayerPrefabs = playerPrefab;
        gm.SceneManagerPrefabs = Prefab("SceneManager");
        init level = Make("init").AddComponent<init>();
        level.GameManagerPrefabs = manager;
        level.LevelIndex = "01";
        return level;
    }

    /// <summary>The scene's cover loader ("SenceDate") with its cover, oil drum, hide spot and run point prefabs.</summary>
    protected static SenceDateXML CoverLayout()
    {
        SenceDateXML layout = Make("SenceDate").AddComponent<SenceDateXML>();
        layout.BarrierPrefab = Prefab("Barrier");
        layout.BarrierPrefab.AddComponent<BarrierCtrol>().BarrierBlock = new GameObject[0];
        layout.OilPrefab_0 = Prefab("Oil0");
        layout.OilPrefab_0.AddComponent<oil>();
        layout.OilPrefab_1 = Prefab("Oil1");
        layout.OilPrefab_1.AddComponent<oil>();
        layout.PlayerHidePrefab = Prefab("Hide");
        layout.PlayerHidePrefab.tag = "PlayerHidePositions";
        layout.PlayerRunEnterPrefab = Prefab("Enter");
        layout.PlayerRunEnterPrefab.tag = "PlayerEnterPoint";
        layout.PlayerRunExitPrefab = Prefab("Exit");
        return layout;
    }

    /// <summary>A rocket soldier as the enemy factory releases it, its body box tagged "enemy".</summary>
    protected static AIRocket MakeEnemy(Vector3 at, int level = 1)
    {
        GameObject go = new GameObject("AIRocket");
        go.SetActive(false);
        go.AddComponent<Rigidbody>();
        AIRocket ai = RocketMan(go);
        ai.my_data = AIDataManager.getData(new Vector2(1, level));
        go.transform.position = at;
        go.SetActive(true);
        go.SetActiveRecursively(true);
        ai.readAIData();
        ai.live();
        return ai;
    }

    /// <summary>The player prefab: body with its animator, camera shake, gun manager with the main gun, grenade and rocket prefabs.</summary>
    protected static GameObject MakePlayerPrefab()
    {
        GameObject player = Prefab("Player");
        player.tag = "Player";
        GameObject body = Make("body", player, typeof(Animator));
        GameObject shake = Make("CameraShake", player, typeof(cameraLongShake), typeof(Shake));
        shake.GetComponent<cameraLongShake>().player = shake;
        GameObject guns = Make("guns", player);
        GunManager gm = guns.AddComponent<GunManager>();
        gm.rocket = Make("rocket", guns);
        // One gun a weapon, at the weapon's number (id less 1020000); slot 0 has no weapon of its own.
        gm.guns = new BasicPlayerGun[5];
        for (int i = 1; i < gm.guns.Length; i++)
        {
            BasicPlayerGun gun = (BasicPlayerGun)Make("gun" + i, guns).AddComponent(i == 3 ? typeof(AutoShootGun) : typeof(BasicPlayerGun));
            gun.GunConfigId = 1020000 + i;
            gun.MFireObj = Make("fire", gun.gameObject);
            gun.GUIGunManager = gm;
            gm.guns[i] = gun;
        }
        gm.guns[0] = gm.guns[1];
        // Gun 3, the AK47 a new player holds, is the automatic gun: it aims with the gun camera, drops shells, shakes the camera.
        AutoShootGun ak = (AutoShootGun)gm.guns[3];
        ak.CameraObj = Make("GunCamera", body, typeof(Camera)).GetComponent<Camera>();
        ak.CLM = shake.GetComponent<cameraLongShake>();
        ak.HitEffect = Prefab("hitBlood");
        ak.dankePrefab = Prefab("danke");
        ak.dankePos = ak.transform;
        PlayerControl pc = player.AddComponent<PlayerControl>();
        pc.CAM = body.AddComponent<PlayerAnimManager>();
        pc.CAM.Anim = body.GetComponent<Animator>();
        pc.body = body;
        pc.CameraShake = shake;
        pc.GM = gm;
        pc.shooter = body;
        pc.fuhuoTexiao = Make("fuhuo", player);
        pc.FragPostion = Make("FragPostion", body);
        pc.RocketPostion = Make("RocketPostion", body);
        Make("PlayerBody", body, typeof(BoxCollider)).tag = "PlayerBody";
        GameObject blast = Prefab("blast");
        Frag frag = Prefab("frag").AddComponent<Frag>();
        frag.bombEfeect = blast;
        frag.speed = 1;
        frag.objspeed = 20;
        pc.frag = frag.gameObject;
        Projectile rocket = Prefab("rpg").AddComponent<Projectile>();
        rocket.bombEfeect = blast;
        rocket.smoke = Make("smoke", rocket.gameObject);
        pc.rocket = rocket.gameObject;
        pc.rocketFireEffect = Prefab("rocketFire");
        return player;
    }
}

public class PlayerTests : LevelTest
{
    static GameObject Marker(string tag, float x)
    {
        GameObject go = Make(tag + x);
        go.tag = tag;
        go.transform.position = new Vector3(x, 0, 0);
        return go;
    }

    [Fact]
    public void PlayerRunsToCoverSlidesAimsThrowsFiresARocketAndTakesDamage()
    {
        Marker("PlayerEnterPoint", 20);
        Marker("PlayerHidePositions", 10);
        Marker("PlayerHidePositions", 0);
        MakeLevel(MakePlayerPrefab());
        Engine.Run(2);
        PlayerControl pc = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
        Animator anim = pc.body.GetComponent<Animator>();
        Camera cam = GameObject.Find("FPScamra").GetComponent<Camera>();

        // The run from the entry point ends at the first cover (largest x).
        Assert.True(Engine.RunUntil(() => pc.body.transform.position.x == 10f, 200));

        // The HUD's right button slides to the next cover.
        gl.isRightMove = 1;
        Engine.Step();
        Assert.False(gl.isCanReShoot);
        Assert.True(Engine.RunUntil(() => gl.isCanReShoot, 200));
        Assert.Equal(0f, pc.body.transform.position.x, 2);
        Assert.Equal(1, pc.nowHideIndex);

        // A tap from the idle pose raises the scope: the camera zooms to the level's rifle field of view.
        anim.SetCurrentAnimatorStateInfo(0, new AnimatorStateInfo("Base Layer.idle"));
        Engine.Step();
        gl.isClickShoot = true;
        Engine.Run(60);
        Assert.True(gl.isSinperLine);
        Assert.True(anim.GetBool("IsStandAim"));
        Assert.Equal(SenceDateJSON.getGunFov(1, 0), cam.fieldOfView, 1);

        // A grenade thrown at the enemy in the crosshair takes 70% of its health.
        AIRocket enemy = MakeEnemy(new Vector3(0, 0, 10));
        gl.isPickFrag = true;
        Engine.Step();
        gl.isPickFrag = false; // the button let go throws
        gl.isBthRepickFrag = true;
        Engine.Step();
        Assert.True(anim.GetBool("isThrow"));
        pc.CAM.ThrowCallback();
        Assert.True(Engine.RunUntil(() => enemy.blood < 100, 100));
        Assert.Equal(30f, enemy.blood);

        // Scoped again, a tap fires the AK through the gun manager at a tougher rocket man in front: the tracer comes from
        // the scene's effect pool, the body shot takes the gun's damage off his health, and a reload refills the clip.
        Make("EeffectPool", null, typeof(PathologicalGames.SpawnPool)).GetComponent<PathologicalGames.SpawnPool>()
            .prefabs["InstantBullet"] = Prefab("InstantBullet").AddComponent<FakeBullet>().transform;
        AIRocket tough = MakeEnemy(new Vector3(0, 0, 5), 3);
        float full = tough.blood;
        AutoShootGun ak = (AutoShootGun)pc.GM.gunTmp;
        Engine.Run(10); // the throw's end frees the hands
        for (int tap = 0; tap < 2; tap++)
        {
            gl.isClickShoot = true;
            Engine.Step();
        }
        Assert.InRange(full - tough.blood, ak.ShootDamage * 0.95f, ak.ShootDamage * 1.25f);
        Assert.Equal(ak.BulletNumbers - 1, ak.bulletNumbers);
        gl.isBtnClickRepickKey = true;
        Engine.Step();
        Assert.Equal(ak.BulletNumbers, ak.bulletNumbers);

        // A drag to the right turns the view up to the cover's right limit, onto a wall.
        BoxCollider wall = Make("wall", null, typeof(BoxCollider)).GetComponent<BoxCollider>();
        wall.tag = "Scene";
        wall.transform.position = new Vector3(15, 0, 15);
        wall.size = new Vector3(2, 10, 40);
        pc.LeftViewCamp = -40; pc.RightViewCamp = 40; pc.UptViewCamp = -20; pc.DownViewCamp = 20;
        Engine.Run(10);
        Input.touches = new[] { new Touch { position = new Vector2(300, 300), deltaPosition = new Vector2(400, 0), phase = TouchPhase.Moved } };
        Engine.Run(30);
        Input.touches = new Touch[0];
        Assert.Equal(40f, cam.transform.eulerAngles.y, 0);

        // A rocket fired at the wall blows up there, out of the enemy's reach.
        gl.isCanRocket = true;
        Engine.Step();
        gl.isLaunchRocket = true;
        Engine.Step();
        Assert.True(anim.GetBool("isRocketShoot"));
        pc.CAM.RocketFinish();
        Assert.NotNull(GameObject.Find("rpg(Clone)"));
        Engine.Run(40);
        Assert.Null(GameObject.Find("rpg(Clone)"));
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == "blast(Clone)" && t.position.x > 13);
        Assert.Equal(30f, enemy.blood);

        // The enemy's shot takes its damage, less the armour, off the player's health.
        GuiderManager.GuideStep = (int)GuiderCfg.SeptDef.over;
        ShootInfo shot = new ShootInfo();
        shot.to = enemy.gameObject;
        shot.playerLoss = enemy.my_data.dmg;
        pc.SendMessage("OnHit", shot);
        Assert.Equal(991f, gl.playerBlood);

        Assert.Empty(Engine.Errors);
    }
}
