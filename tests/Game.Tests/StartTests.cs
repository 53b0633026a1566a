// The start, the audio manager and the event system, run as the first scene runs them.
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void LoadingScreenCountsToHundredAndOpensTheMainMenu()
    {
        // Builds the children UI_MainLoading looks up by name under the screen: the progress bar
        // sprite, the percent label and the circle.
        GameObject screen = Make("UI_MainLoading");
        UISprite bar = Make("progress_max", screen, typeof(UISprite)).GetComponent<UISprite>();
        UILabel percent = Make("jindu", screen, typeof(UILabel)).GetComponent<UILabel>();
        Make("bigCircle", screen);
        screen.AddComponent<UI_MainLoading>();

        // Five frames are enough for the screen to load the MainLoading level and set
        // GlobalData.isBackMain.
        Engine.Run(5);
        Assert.Equal("MainLoading", Application.loadedLevelName);
        Assert.True(GlobalData.isBackMain);

        string last = null;
        // Polls for up to 500 frames. Each frame it copies the label's text while the label still
        // exists, because a destroyed Unity object tests false. So last ends as the final text
        // shown before UIMain loaded.
        Assert.True(Engine.RunUntil(() => { if (percent) last = percent.text; return Application.loadedLevelName == "UIMain"; }, 500));
        Assert.Equal("100%", last);
        // Unity's destroyed-object check: the loading screen itself must be gone once UIMain is
        // loaded.
        Assert.False(screen);
        Assert.Empty(Engine.Errors);
    }

    static AudioManger MakeAudio()
    {
        AudioManger audio = Make("AudioManger").AddComponent<AudioManger>();
        // Two clips named after the config names so PlayBackAudio can find them by name. The Step
        // lets the component start up, so that AudioManger.instance is usable.
        audio.mBackAudio = new[] { new AudioClip { name = AudioCfg.BackMusic.bg }, new AudioClip { name = AudioCfg.BackMusic.bg_loading } };
        Engine.Step();
        return audio;
    }

    [Fact]
    public void BackgroundMusicPlaysByItsNameAndStaysSilentWhenSwitchedOff()
    {
        AudioManger audio = MakeAudio();
        AudioManger.instance.PlayBackAudio(AudioCfg.BackMusic.bg_loading);
        AudioSource source = audio.GetComponent<AudioSource>();
        Assert.True(source.isPlaying);
        Assert.Equal("game_loading", source.clip.name);

        audio.SetBackMusic(false);
        Assert.False(source.isPlaying);
        // Reloading the prefs proves the switch was saved, not just held in memory.
        Engine.ReloadPlayerPrefs();
        Assert.False(AudioManger.isBackMusic);
        // While music is switched off, a play request leaves the source silent. Switching music
        // back on resumes playback with the clip that the MAIN request maps to, checked below as
        // bg.
        audio.PlayBackAudio(AudioCfg.BackMusic.MAIN);
        Assert.False(source.isPlaying);

        audio.SetBackMusic(true);
        Assert.True(source.isPlaying);
        Assert.Equal(AudioCfg.BackMusic.bg, source.clip.name);
    }

    [Fact]
    public void EffectSoundsStopOnTheStopEventAndAreMutedBySwitch()
    {
        AudioManger audio = MakeAudio();
        audio.mGeneAudion = new[] { new AudioClip { name = "shot" } };
        GameObject gun = Make("gun");
        // The effect plays through an AudioSource on the given object, which is why the source is
        // fetched from gun and not from the manager.
        audio.PlayGeneAudio(gun, "shot", true);
        AudioSource source = gun.GetComponent<AudioSource>();
        Assert.True(source.isPlaying);

        EventManager.GetInstance().dispath(EventKey.StopGameAudio);
        Assert.False(source.isPlaying);

        audio.SetGeneSound(false);
        audio.PlayGeneAudio(gun, "shot", true);
        Assert.False(source.isPlaying);
    }

    [Fact]
    public void EventsReachTheirListenerUntilRemoved()
    {
        int got = 0;
        object param = null;
        // The listener adds each dispatched int to got and keeps the last parameter.
        EventManager.EventCallBack listener = (p, k) => { got += k; param = p; };
        EventManager.GetInstance().addEvent(EventKey.PauseGame, listener);
        // Added twice, yet one dispatch of 2 leaves got at 2, so a duplicate add registers the
        // listener only once.
        EventManager.GetInstance().addEvent(EventKey.PauseGame, listener);
        EventManager.GetInstance().dispath(EventKey.PauseGame, "x", 2);
        Assert.Equal(2, got);
        Assert.Equal("x", param);

        EventManager.GetInstance().removeEvent(EventKey.PauseGame, listener);
        EventManager.GetInstance().dispath(EventKey.PauseGame, "y", 2);
        Assert.Equal(2, got);
    }
}
