// The weapon service: a new player's weapon, buying, equipping and swapping, making, starring up and breaking through.
using UnityEngine;
using Xunit;

public class WeaponTests : GameTest
{
    /// <summary>
    /// Each test gets a new player: the cached service instances are dropped, so every GetInstance
    /// below builds a fresh one.
    /// </summary>
    public WeaponTests()
    {
        // A new player: the services hold nothing from an earlier test.
        ForgetSingletons(typeof(PlayerWeaponDataManager), typeof(PropManager), typeof(ArsenalGrowCfgMag));
        // This static list outlives the test instance, so it is emptied here or an earlier test's
        // entries would carry over.
        PlayerWeaponDataManager.mWeaponCfgDataList.Clear();
        GuiderManager.GuideStep = 0;
    }

    [Fact]
    public void NewPlayerGetsTheStartingGunThenBuysSwapsMakesStarsAndBreaksAtTheTableCosts()
    {
        PropManager props = PropManager.GetInstance();
        props.Init();
        PlayerWeaponDataManager weapons = PlayerWeaponDataManager.GetInstance();
        weapons.Init();
        // gl.ScreenWeaponID follows the main slot and gl.MirrorWeaponID the back slot, each as the
        // weapon id's last digit: main 1020003 gives 3.
        Assert.Equal(1020003, weapons.getWeapon(WeaponData.LoadPos.main).id);
        Assert.Equal(3, gl.ScreenWeaponID);

        weapons.BuyAndLoadWeapon(1020002, WeaponData.LoadPos.back);
        weapons.exchangeWeaponPos();
        Assert.Equal(1020002, weapons.getWeapon(WeaponData.LoadPos.main).id);
        Assert.Equal(1020003, weapons.getWeapon(WeaponData.LoadPos.back).id);
        Assert.Equal(3, gl.MirrorWeaponID);

        // gungrow 1020001 (the guide's M4A1): its card 10301 x1 alone to make; 500 coins and 5 energy a star, x1.5 a star;
        // break card 10312 x1 and 5000 coins to break through.
        WeaponData m16 = weapons.GetWeaponByIdEx(1020001);
        Charge.coin = 19000;
        Charge.energy = 0;
        // With no card and no energy, the check reports the missing card: prop 10301, one short.
        WeaponGrowCheck check = m16.CheckMake();
        Assert.Equal(WeaponConditionCheck.makecard, check.errorCode);
        Assert.Equal(10301, check.prop);
        Assert.Equal(1, check.dif);

        props.AddProp(10301, 1);
        Assert.True(m16.CanMake());
        m16.PayMake();
        weapons.addWeapon(m16);
        weapons.loadWeapon(1020001, WeaponData.LoadPos.back);
        Assert.Equal(1020001, weapons.getWeapon(WeaponData.LoadPos.back).id);
        Assert.Equal(1, gl.MirrorWeaponID);
        Assert.Equal(0, props.GetPropData(10301).num);
        // Making spends only the card, so the coins are untouched.
        Assert.Equal(19000, Charge.coin);

        // The test raises Star itself after each payment; the two stars come to 750 coins in all.
        for (int star = 0; star < 2; star++) { m16.PayUpStar(); m16.Star++; }
        Assert.Equal(19000 - 750, Charge.coin);
        check = m16.CheckUpStar();
        Assert.Equal(WeaponConditionCheck.energy, check.errorCode);
        // At 0 energy the next star is 11 energy short.
        Assert.Equal(11, check.dif);

        Charge.energy = 100;
        // Each star costs 1.5 times the last in coins, 750 to 1125 to 1687 to 2531, with 11, 16
        // and 25 energy; at star 5 CanUpStar turns false.
        while (m16.CanUpStar()) { m16.PayUpStar(); m16.Star++; }
        Assert.Equal(5, m16.Star);
        Assert.Equal(100 - 11 - 16 - 25, Charge.energy);
        Assert.Equal(WeaponConditionCheck.breakcard, m16.CheckBreak().errorCode);

        props.AddProp(10312, 1);
        int power = m16.huolizhi;
        Assert.True(m16.CanBreak());
        m16.PayBreak();
        // PayBreak only charges; the test marks the weapon broken, after which CheckBreak reports
        // already.
        m16.isBroken = true;
        Assert.Equal(0, props.GetPropData(10312).num);
        Assert.Equal(19000 - 750 - 1125 - 1687 - 2531 - 5000, Charge.coin);
        Assert.True(m16.huolizhi > power);
        Assert.Equal(WeaponConditionCheck.already, m16.CheckBreak().errorCode);
    }
}
