// The start: builds the game's first scene as the engine would from it (the loading screen and the persistent
// audio manager), then runs frames until the main menu scene "UIMain" is loaded.
using System;
using UnityEngine;

public static class Program
{
    // The scenes in the build, in build order.
    public static readonly string[] Scenes = { "MainLoading", "UIMain", "GameLoading", "GameToMain", "wujin101", "wujin102", "wujin_jiangli" };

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
