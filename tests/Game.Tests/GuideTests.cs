// The tutorial: the step the guide reaches is saved, and a restart rewinds it to its checkpoint.
using System.Reflection;
using UnityEngine;
using Xunit;

public class GuideTests : GameTest
{
    public GuideTests() { Restart(); }

    /// <summary>A restart of the game: its statics start over and the saved values are read back.</summary>
    static void Restart()
    {
        typeof(GuiderManager).GetField("guideStep_", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
        Engine.ReloadPlayerPrefs();
    }

    [Fact]
    public void StepReachedIsSavedAndARestartRewindsItToTheCheckpoint()
    {
        RegisterGuider();
        Make("UI Root", null, typeof(UIRoot));
        GameObject task = Make("TaskBtn", null, typeof(UISprite));
        bool opened = false;
        UIEventListener.Get(task).onClick = go => opened = true;

        GameObject clone = GuiderManager.CheckGuidClone(42, task);
        UICamera.SimulateClick(clone);
        Assert.True(opened);
        Restart();
        Assert.Equal(42, PlayerPrefs.GetInt("newplayerguiderstep"));

        GuiderManager.StartGuid();
        Restart();
        Assert.Equal(40, GuiderManager.GuideStep);
        Assert.False(GuiderManager.IsFinishGuide());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void GuideLeftAtItsLastStepCountsAsFinishedAfterARestart()
    {
        GuiderManager.GuideStep = (int)GuiderCfg.SeptDef.closearsenal;
        Restart();
        GuiderManager.StartGuid();
        Restart();
        Assert.True(GuiderManager.IsFinishGuide());
    }
}
