// The menus' panels and the loading screens, reached as a player reaches them.
using System;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Adds a TweenScale that starts from a zero scale to the given object. The tests here ignore
    /// the returned tween.
    /// </summary>
    static TweenScale Tween(GameObject go) { TweenScale t = go.AddComponent<TweenScale>(); t.from = Vector3.zero; return t; }

    [Fact]
    public void GoingBackToTheMainMenuPassesThroughTheLoadingSceneWithATip()
    {
        // Going back to UIMain is expected to load the GameToMain scene first, within the limit of
        // 10 passed to RunUntil.
        Loading.GetInstance().loadSceneToMain("UIMain");
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "GameToMain", 10));
        // The loading screen's objects are made only after the scene switch, so they belong to the
        // scene that is now loaded.
        GameObject screen = Make("UI_GameToMain");
        UILabel tip = Make("Tips", screen, typeof(UILabel)).GetComponent<UILabel>();
        // The script is added last, so its Tips child already exists when the component wakes.
        screen.AddComponent<UI_GameToMain>();

        // One step lets the screen write its tip. The length check proves more than the "Tips:"
        // prefix was written.
        Engine.Step();
        Assert.StartsWith("Tips:", tip.text);
        Assert.True(tip.text.Length > 10);
        // With no further input, the screen must move on to UIMain within 500 steps and log no
        // errors.
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "UIMain", 500));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheLoginCounterGrowsByOneADayAndIsSaved()
    {
        UI_Login login = Make("Login").AddComponent<UI_Login>();
        Engine.Step();
        // mNowCount is static, so the test compares against the value the first step left rather
        // than a fixed number.
        int before = UI_Login.mNowCount;
        // Backdating the last login by one day makes the next steps see a new day.
        login.lastTime = DateTime.Now.AddDays(-1);
        Engine.Step();
        Engine.Step();
        // Two steps run, yet exactly one is added, so the counter must not grow a second time
        // within the same day.
        Assert.Equal(before + 1, UI_Login.mNowCount);
        // Reloading the prefs reads them back from storage, so this check proves the count was
        // saved and not only held in memory.
        Engine.ReloadPlayerPrefs();
        Assert.Equal(before + 1, PlayerPrefs.GetInt("mNowCount"));
    }

    [Fact]
    public void ATipShowsOnItsButtonWhilePressed()
    {
        Make("UI Root", null, typeof(UIRoot));
        GameObject prefab = new GameObject("UITips");
        GameObject tipObj = new GameObject("Tip");
        tipObj.transform.parent = prefab.transform;
        new GameObject("Name", typeof(UILabel)).transform.parent = tipObj.transform;
        // The tip view comes from the prefab registered as "UITips". Its Tip/Name label is where
        // the shown text is read back.
        Engine.RegisterPrefab("UITips", prefab);
        GameObject button = Make("button");
        button.transform.position = new Vector3(0.5f, 0.2f, 0);

        // addTips hooks the button and ShowTips sets the text. The tip must stay hidden until the
        // button is pressed.
        UI_Tip.addTips(button);
        UI_Tip.ShowTips("可以更换更强力的枪支", null);
        UI_Tip tip = UI_Tip.getInstance();
        Assert.False(tip.gameObject.activeSelf);
        // A press shows the tip at the button's own position with the given text, and a release
        // hides it again.
        button.SendMessage("OnPress", true);
        Assert.True(tip.gameObject.activeSelf);
        Assert.Equal(button.transform.position, tip.transform.position);
        Assert.Equal("可以更换更强力的枪支", tip.transform.Find("Tip/Name").GetComponent<UILabel>().text);
        button.SendMessage("OnPress", false);
        Assert.False(tip.gameObject.activeSelf);
    }

    [Fact]
    public void TheExitPanelClosesOnCancelAndQuitsOnConfirm()
    {
        GameObject panel = Make("ExitPanel");
        GameObject bg = Make("bg", panel);
        Tween(bg);
        GameObject cancel = Make("cancel", bg), confirm = Make("confirm", bg);
        panel.AddComponent<UI_ExitGame>();
        // Cancel is checked only after another 40 frames, while confirm's quit request is checked
        // at once with no frames run.
        Engine.Run(40);

        UICamera.SimulateClick(cancel);
        Engine.Run(40);
        Assert.False(panel.activeSelf);
        Assert.False(Engine.QuitRequested);

        // The cancel click hid the panel, so it is shown again by hand before confirm is clicked.
        panel.SetActive(true);
        UICamera.SimulateClick(confirm);
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void TheModePickerSendsTheMainMenuToLevelsOrEndless()
    {
        GameObject panel = Make("SelectModelPanel");
        GameObject left = Make("left", panel), right = Make("right", panel);
        panel.AddComponent<UI_SelectModel>();
        string chosen = null;
        // Both handlers write to the same variable, so each assertion shows which event the latest
        // click dispatched.
        EventManager.GetInstance().addEvent(EventKey.GotoLevel, (p, k) => chosen = "level");
        EventManager.GetInstance().addEvent(EventKey.GotoWujin, (p, k) => chosen = "wujin");
        Engine.Step();

        UICamera.SimulateClick(left);
        Assert.Equal("level", chosen);
        UICamera.SimulateClick(right);
        Assert.Equal("wujin", chosen);
    }

    [Fact]
    public void SettingsSwitchMusicAndSoundAndStepTheSensitivity()
    {
        AudioManger audio = Make("AudioManger").AddComponent<AudioManger>();
        // One background clip named bg gives PlayBackAudio something to play.
        audio.mBackAudio = new[] { new AudioClip { name = AudioCfg.BackMusic.bg } };
        GameObject panel = Make("ControlPanel");
        GameObject bg = Make("controlBG", panel);
        Tween(bg);
        Make("closeControl", bg);
        GameObject music = Make("music", bg), effect = Make("effect", bg), slider = Make("Slider", bg);
        GameObject musicOn = Make("musicOn", music), musicOff = Make("musicOff", music);
        GameObject effectOn = Make("effectOn", effect), effectOff = Make("effectOff", effect);
        GameObject plus = Make("lingminMax", slider), minus = Make("lingminMin", slider);
        GameObject bar = Make("lingminSlider", slider, typeof(UISprite), typeof(UISlider));
        UILabel shown = Make("lingminNum", Make("Thumb", bar), typeof(UILabel)).GetComponent<UILabel>();
        Make("about", bg);
        Make("AboutPanel", bg);
        panel.AddComponent<UI_Control>();
        Engine.Step();
        // Music starts after the panel's first step, so the music-off click must stop a source
        // that is playing.
        audio.PlayBackAudio(AudioCfg.BackMusic.bg);
        Assert.Equal("50", shown.text);

        UICamera.SimulateClick(musicOn);
        Assert.True(musicOff.activeSelf);
        Assert.False(musicOn.activeSelf);
        Assert.False(audio.GetComponent<AudioSource>().isPlaying);
        UICamera.SimulateClick(effectOn);
        Assert.True(effectOff.activeSelf);
        // Two plus clicks and one minus take 50 to 51, showing one step per click.
        UICamera.SimulateClick(plus);
        UICamera.SimulateClick(plus);
        UICamera.SimulateClick(minus);
        Assert.Equal("51", shown.text);

        // After the reload, both static switches read false and the sensitivity is stored as 0.51,
        // which is the shown 51 divided by 100, to 3 places.
        Engine.ReloadPlayerPrefs();
        Assert.False(AudioManger.isBackMusic);
        Assert.False(AudioManger.isSpeAudio);
        Assert.Equal(0.51f, PlayerPrefs.GetFloat("mlingminValue"), 3);
    }

    [Fact]
    public void ALevelIsReachedThroughTheLoadingSceneWithATipAndAFullBar()
    {
        // A level load is expected to pass through the GameLoading scene first.
        Loading.GetInstance().loadScene("wujin101");
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "GameLoading", 10));
        GameObject screen = Make("UI_GameLoading");
        // All three background textures exist, together with the bar and the tip, before the
        // script is added.
        foreach (string name in new[] { "bgNor", "bgWujin", "bgWujinGold" }) Make(name, screen, typeof(UITexture));
        UITexture bar = Make("progress_max", screen, typeof(UITexture)).GetComponent<UITexture>();
        UILabel tip = Make("Tips", screen, typeof(UILabel)).GetComponent<UILabel>();
        screen.AddComponent<UI_GameLoading>();

        Engine.Step();
        Assert.StartsWith("Tips:", tip.text);
        float filled = 0;
        // The predicate samples fillAmount on every step while the bar still exists. An object
        // that is gone tests false, so filled keeps the last value seen before the level arrives.
        Assert.True(Engine.RunUntil(() => { if (bar) filled = bar.fillAmount; return Application.loadedLevelName == "wujin101"; }, 500));
        Assert.True(filled >= 1f);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheStoryStepsBetweenTheSpeakersAndClosesAfterTheLastLine()
    {
        // Level 0 and step 0 select the first story's lines.
        LevelDataManager.GetInstance().levelInfo = 0;
        StoryData.step = 0;
        GameObject panel = Make("StroyPanel");
        GameObject next = Make("nextButton", panel);
        UILabel[] lines = new UILabel[2];
        UISprite[] heads = new UISprite[2];
        string[] sides = { "left", "right" };
        for (int i = 0; i < 2; i++)
        {
            GameObject side = Make(sides[i], panel, typeof(TweenPosition));
            heads[i] = Make(sides[i] + "Head", side, typeof(UISprite)).GetComponent<UISprite>();
            lines[i] = Make(sides[i] + "Label", side, typeof(UILabel)).GetComponent<UILabel>();
            Make(sides[i] + "HeadName", side, typeof(UISprite));
        }
        panel.AddComponent<UI_Story>();
        // Adding the panel pauses the game and puts the first line, with its "people" head sprite,
        // on the left side.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(StoryData.storyContent[0, 0], lines[0].text);
        Assert.Equal("people" + StoryData.storyHead[0, 0], heads[0].spriteName);

        // Lines alternate sides by step % 2: step 1 is on the right, step 2 on the left and step 3
        // on the right. The panel stays open through all of them.
        for (int step = 1; step <= 3; step++)
        {
            UICamera.SimulateClick(next);
            Assert.Equal(StoryData.storyContent[0, step], lines[step % 2].text);
            Engine.Step();
            Assert.True(panel.activeSelf);
        }
        // The click after the fourth line closes the panel and restores normal time.
        UICamera.SimulateClick(next);
        Engine.Step();
        Assert.False(panel.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheAboutPanelShowsTheVersionAndCloses()
    {
        GameObject panel = Make("AboutPanel");
        GameObject bg = Make("bg", panel);
        Tween(bg);
        GameObject exit = Make("exit", bg);
        UILabel version = Make("version", bg, typeof(UILabel)).GetComponent<UILabel>();
        UILabel state = Make("state", bg, typeof(UILabel)).GetComponent<UILabel>();
        panel.AddComponent<UI_About>();
        // The version text and the disabled state label are checked straight after AddComponent,
        // before any frame runs.
        Assert.Equal(" 版 本 号 ： 1.0", version.text);
        Assert.False(state.enabled);

        Engine.Run(40);
        UICamera.SimulateClick(exit);
        Engine.Run(40);
        Assert.False(panel.activeSelf);
    }
}
