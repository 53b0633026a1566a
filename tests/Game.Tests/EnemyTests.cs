// The enemies: their data table, and (with the cycle) the level's waves, kills, the oil drum and the health bar.
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
    [Fact]
    public void EnemyDataRowIsReadByKindAndLevel()
    {
        AIDataManager.LoadInfo();
        AIData rocketMan = AIDataManager.getData(new Vector2(6, 2));
        Assert.Equal(195f, rocketMan.blood);
        Assert.Equal(45f, rocketMan.dmg);
        Assert.Equal(1f, rocketMan.bullet);
        Assert.Equal(3.5f, rocketMan.moveSpeed);
        Assert.Equal(0.6f, rocketMan.hit);
        Assert.Null(AIDataManager.getData(new Vector2(6, 9)));
    }
}
