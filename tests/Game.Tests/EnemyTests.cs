// The enemies: their data table, the level's waves and kills, the oil drum, the health bar and the supply drop.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks the enemies against the game's own data and the shared rocket level. The enemy table is
/// read by kind and level, then levels built by RocketLevel are stepped with Engine.Run until the
/// factory has released its men. The tests then hit the men with OnHit messages, set off an oil
/// drum, aim a camera, or drop supplies, and read the results from the men's fields, gl and
/// LevelAcount. Each test ends by asserting that the engine logged no errors.
/// </summary>
public class EnemyTests : GameTest
{
    [Fact]
    public void EnemyDataRowIsReadByKindAndLevel()
    {
        AIDataManager.LoadInfo();
        // The key is the kind (6) and the level (2).
        AIData rocketMan = AIDataManager.getData(new Vector2(6, 2));
        Assert.Equal(195f, rocketMan.blood);
        Assert.Equal(45f, rocketMan.dmg);
        Assert.Equal(1f, rocketMan.bullet);
        Assert.Equal(3.5f, rocketMan.moveSpeed);
        Assert.Equal(0.6f, rocketMan.hit);
        // Kind 6 has no row for level 17, so the lookup gives null rather than a default row.
        Assert.Null(AIDataManager.getData(new Vector2(6, 17)));
    }

    /// <summary>The shared level scene (RocketLevel) with the player's body a metre up and the rocket men at speed 100.</summary>
    static void MakeLevel()
    {
        RocketLevel().speedMax = 100;
        GameObject.Find("PlayerBody").transform.position = new Vector3(0, 1, 0);
    }

    /// <summary>
    /// Dead men still in the scene are found as well, so callers that want only living men filter
    /// on isDead.
    /// </summary>
    static AIRocket[] Men() { return GameObject.FindObjectsOfType<AIRocket>(); }

    [Fact]
    public void TheLevelsEnemiesComeWaveByWaveAndAKillStartsTheNextWave()
    {
        MakeLevel();
        Engine.Run(90);
        AIRocket[] wave = Men();
        // After 90 steps the factory has released the first wave of two men.
        Assert.Equal(2, wave.Length);
        Assert.Equal(1, gl.AIWaveIndex);

        // A damage of 1000 kills each man, and each kill adds one record to killEnemysStru.
        foreach (AIRocket man in wave) man.SendMessage("OnHit", new ShootInfo { damage = 1000 });
        Assert.Equal(2, LevelAcount.killEnemysStru.Count);
        Engine.Run(90);
        Assert.Equal(2, gl.AIWaveIndex);
        AIRocket[] next = Men().Where(m => !m.isDead).ToArray();
        // Sorting the kinds and health values makes the check independent of the order
        // FindObjectsOfType returns.
        Assert.Equal(new[] { 2f, 6f }, next.Select(m => m.AIKind).OrderBy(k => k));
        Assert.Equal(new[] { 130f, 150f }, next.Select(m => m.blood).OrderBy(b => b));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AnEnemyWhoseLayoutGivesAFractionalWaitComesAtTheNextWholeSecond()
    {
        MakeLevel();
        GameObject.Find("init").GetComponent<init>().LevelIndex = "46"; // a test route: the second man waits 1.5 s
        Engine.Run(50);
        // At 50 steps only the first man is out; the second one is out by step 95.
        Assert.Single(Men());
        Engine.Run(45);
        Assert.Equal(2, Men().Length);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheOilDrumBlowsUpAndHurtsTheEnemiesNearIt()
    {
        MakeLevel();
        Engine.Run(90);
        AIRocket near = Men()[0], far = Men()[1];
        GameObject drum = Make("oil", null, typeof(BoxCollider));
        drum.tag = "prop";
        // The drum sits one unit past the near man, on the side away from the far man. This puts
        // the far man one unit further from it than the near man is.
        drum.transform.position = near.transform.position + (near.transform.position - far.transform.position).normalized;
        oil barrel = drum.AddComponent<oil>();
        barrel.bombEfeect = Make("boom");
        barrel.boobRadius = 2;

        // The inactive gun serves as the shot's owner: a PlayerControl whose GunManager holds a
        // kind-2 gun.
        GameObject gun = new GameObject("PlayerGun");
        gun.SetActive(false);
        BasicPlayerGun sniper = gun.AddComponent<BasicPlayerGun>();
        sniper.Kind = 2;
        gun.AddComponent<GunManager>().gunTmp = sniper;
        gun.AddComponent<PlayerControl>().GM = gun.GetComponent<GunManager>();

        drum.SendMessage("OnHit", new ShootInfo { owner = gun });
        Engine.Step();
        // A destroyed Unity object compares false, so this checks that the blast removed the drum.
        Assert.False(drum);
        Assert.Equal(1, LevelAcount.AddExplosiveKillSpirit);
        Assert.Equal(65f, near.blood);
        Assert.Equal(100f, far.blood);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheEnemyAimedAtShowsItsHealthBar()
    {
        MakeLevel();
        Make("Camera", Make("UI Root", null, typeof(UIRoot)), typeof(Camera), typeof(UICamera));
        Engine.Run(90);
        AIRocket aimed = Men()[0], other = Men()[1];
        // The main camera is placed six units behind the aimed man and looks at him. Its raycast
        // component should then pick him, so only his bar shows Detail.
        GameObject eye = Make("FPScamra", null, typeof(Camera));
        eye.tag = "MainCamera";
        eye.transform.position = aimed.transform.position + new Vector3(0, 0, -6);
        eye.transform.LookAt(aimed.transform.position);
        eye.AddComponent<perFrameRaycast>();

        Engine.Step();
        Transform detail = aimed.bloodBar.transform.Find("Detail");
        Assert.True(detail.gameObject.activeSelf);
        Assert.Equal(gl.soldierTypeNames[0], detail.Find("Name").GetComponent<UILabel>().text);
        Assert.Equal("1", detail.Find("Level").GetComponent<UILabel>().text);
        Assert.False(other.bloodBar.transform.Find("Detail").gameObject.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ASupplyDropThatLandsUnshotIsNoKill()
    {
        RocketLevel();
        GameObject.Find("init").GetComponent<init>().LevelIndex = "04"; // 1-4: its second wave brings a supply drop (kind 15)
        GameObject prefab = new GameObject("AIParachutePrefab");
        Engine.RegisterPrefab("AIParachutePrefab", prefab);
        prefab.AddComponent<AIParachute>();
        Make("trigger", prefab, typeof(BoxCollider), typeof(ParachuteTigger)).GetComponent<BoxCollider>().isTrigger = true;
        AIFactory factory = Object.FindObjectOfType<AIFactory>();
        // Nine parachute copies are added to the factory's prefab list so that later entries, the
        // drop's among them, resolve to the parachute.
        factory.AIPrefabs = factory.AIPrefabs.Concat(Enumerable.Repeat(prefab, 9)).ToArray();
        // A wide ground box tagged Ground gives the drop something to land on.
        GameObject ground = Make("Ground", null, typeof(BoxCollider));
        ground.tag = "Ground";
        ground.GetComponent<BoxCollider>().size = new Vector3(100, 1, 100);
        GuiderManager.guiderState = 103; // the drops' guide is over
        Engine.Run(90);
        // Wave 0's two men are shot; wave 1's drop falls and lands unshot.
        foreach (AIRocket man in Men()) man.SendMessage("OnHit", new ShootInfo { damage = 1000 });
        AIParachute drop = null;
        // The drop is remembered once found, so its dead flag can be polled for up to 300 steps.
        Assert.True(Engine.RunUntil(() => (drop = drop ?? Object.FindObjectOfType<AIParachute>()) != null && drop.dead, 300));
        Assert.Equal(2, LevelAcount.killEnemysStru.Count); // wave 0's two men only
        Assert.Empty(Engine.Errors);
    }
}
