// The start: builds the game's first scene as the engine would from it (the loading screen and the persistent
// audio manager), then runs frames until the main menu scene "UIMain" is loaded.
using System;
using UnityEngine;

public static class Program
{
    // The scenes in the build, in build order.
    public static readonly string[] Scenes = { "MainLoading", "UIMain", "GameLoading", "GameToMain",
        "level1_1", "level1_2", "level1_3", "level1_4", "level1_5", "level1_6", "level1_7", "level1_8",
        "level2_1", "level2_2", "level2_3", "level2_4", "level2_5", "level2_6", "level2_7", "level2_8",
        "wujin101", "wujin102", "wujin_jiangli" };   // the endless battles at 20 and 21, where init.Awake picks their layouts

    public static int Main()
    {
        Engine.SceneNames.AddRange(Scenes);
        Engine.Reset();

        GameObject audio = new GameObject("AudioManger");
        audio.AddComponent<AudioManger>();

        GameObject loading = new GameObject("UI_MainLoading");
        new GameObject("progress_max", typeof(UISprite)).transform.parent = loading.transform;
        new GameObject("jindu", typeof(UILabel)).transform.parent = loading.transform;
        new GameObject("bigCircle").transform.parent = loading.transform;
        UILabel percent = loading.transform.Find("jindu").GetComponent<UILabel>();
        loading.AddComponent<UI_MainLoading>();

        string shown = null;
        bool loaded = Engine.RunUntil(() =>
        {
            if (percent != null && percent.text != shown && !string.IsNullOrEmpty(percent.text)) { shown = percent.text; Console.WriteLine("loading " + shown); }
            return Application.loadedLevelName == "UIMain";
        }, 3000);
        Console.WriteLine(loaded ? "scene \"UIMain\" loaded" : "UIMain was not reached");
        return loaded ? 0 : 1;
    }
}
