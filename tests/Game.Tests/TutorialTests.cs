// The tutorial in the levels: a new player's first level from the swipe to the win, and level 1-3's air raid.
using UnityEngine;
using Xunit;

public class TutorialTests : LevelTest
{
    [Fact]
    public void Level3sAirRaidStopsTimeShowsItsStepAndTimeRunsAgainOnceThePlayerTakesCover()
    {
        ForgetSingletons(typeof(PlanTool));
        Make("GameThread", null, typeof(GameThread));
        MakeLevel(MakePlayerPrefab()).LevelIndex = "03";
        LevelDataManager.GetInstance().levelInfo = 2;
        Engine.Run(2);
        GuiderManager.GuideStep = (int)GuiderCfg.SeptDef.over;
        UI_Game hud = InLevelTests.MakeHud();
        UICamera.mainCamera = InLevelTests.MakeUIManage(hud).uiCamera.GetComponent<Camera>();

        // Five seconds in, the game stops on the air raid's step (104).
        Assert.True(Engine.RunUntil(() => Time.timeScale == 0, 200));
        Transform guide = GameObject.Find("Guider(Clone)").transform;
        Assert.Equal(GuiderCfg.AvoidStep1, guide.Find("GuiderRole/Words").GetComponent<UILabel>().text);
        // A tap on the overlay ends it: time runs, and a second later step 105 stops it again on the cover button.
        UICamera.SimulateClick(guide.Find("Cover").gameObject);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Engine.RunUntil(() => Time.timeScale == 0, 60));
        Assert.Equal(105, GuiderManager.IfGuiderADPanel);
        // The player takes cover through the guide's copy of the button: time runs again.
        UICamera.SimulateClick(guide.Find("Hide(Clone)").gameObject);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(gl.isHide);
        Assert.False(guide.gameObject.activeSelf);
        Assert.Equal(106, GuiderManager.IfGuiderADPanel);
        Engine.Run(200);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Engine.Errors);
    }
}
