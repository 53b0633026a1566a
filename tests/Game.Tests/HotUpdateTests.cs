// The hot update: the first run unpacks the shipped bundles, an update fetches the changed ones from a server folder on this machine.
using System.IO;
using UnityEngine;
using Xunit;

public class HotUpdateTests : GameTest
{
    static readonly string Server = Path.Combine(Path.GetTempPath(), "game-tests", "server");

    // The update server is a folder here; set before HotUpdateCfg reads it.
    static HotUpdateTests() { System.Environment.SetEnvironmentVariable("GAME_UPDATE_URL", "file://" + Server + "/"); }

    /// <summary>
    /// Empties dir by deleting and recreating it, then writes the remaining arguments as name/text
    /// pairs: even indexes are file names and odd ones their contents. Write(dir) with no pairs
    /// just leaves an empty folder.
    /// </summary>
    static void Write(string dir, params string[] nameAndText)
    {
        if (Directory.Exists(dir)) Directory.Delete(dir, true);
        Directory.CreateDirectory(dir);
        for (int i = 0; i < nameAndText.Length; i += 2) File.WriteAllText(Path.Combine(dir, nameAndText[i]), nameAndText[i + 1]);
    }

    /// <summary>
    /// Returns null for an absent file, so the asserts can tell a missing bundle from one with
    /// empty text.
    /// </summary>
    static string Local(string name)
    {
        string path = Path.Combine(Application.persistentDataPath, name);
        return File.Exists(path) ? File.ReadAllText(path) : null;
    }

    [Fact]
    public void FirstRunUnpacksTheBundlesAndAnUpdateFetchesOnlyTheChangedOnes()
    {
        // An empty persistent folder makes this a first run, with no local version list and no
        // bundles.
        Write(Application.persistentDataPath);
        Write(Application.streamingAssetsPath,
            "ABVersion.unity3d", "<root><Test md5=\"a1\" size=\"1\" path=\"Test.unity3d\"/><Gun md5=\"b1\" size=\"2\" path=\"gun.unity3d\"/></root>",
            "Test.unity3d", "test v1\0", "gun.unity3d", "gun v1");
        GameObject root = Make("UI Root", null, typeof(UIRoot));
        root.AddComponent<FirstRunGame>();
        // FirstRunGame is done once a TestAB component is on the root. By then both shipped
        // bundles are copied with their exact text, including Test's trailing NUL, and
        // firstrunflag is 1.
        Assert.True(Engine.RunUntil(() => root.GetComponent<TestAB>() != null, 100));
        Assert.Equal("test v1\0", Local("Test.unity3d"));
        Assert.Equal("gun v1", Local("gun.unity3d"));
        Assert.Equal(1, PlayerPrefs.GetInt("firstrunflag"));
        Assert.True(Engine.RunUntil(() => GameObject.Find("TestAB") != null, 10)); // the test bundle's prefab is shown

        // Against the shipped list, Test's md5 changes from a1 to a2, Gun's stays b1 and Map is
        // new. gun.unity3d holds different text on the server, so still reading gun v1 afterwards
        // shows that a bundle with an unchanged md5 is not fetched.
        Write(Server,
            "ABVersion.unity3d", "<root><Test md5=\"a2\" size=\"1\" path=\"Test.unity3d\"/><Gun md5=\"b1\" size=\"2\" path=\"gun.unity3d\"/><Map md5=\"c1\" size=\"3\" path=\"map.unity3d\"/></root>",
            "Test.unity3d", "test v2\0", "gun.unity3d", "gun on server", "map.unity3d", "map v1");
        root.AddComponent<HotUpdate>(); // what the "更新" button does
        Assert.True(Engine.RunUntil(() => Local("map.unity3d") != null && Local("Test.unity3d") == "test v2\0", 100));
        Assert.Equal("gun v1", Local("gun.unity3d"));
        // The local version list is now the server's, with Test at a2.
        Assert.Contains("md5=\"a2\"", Local("ABVersion.unity3d"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ABundleTheServerLacksIsLeftOutAndTheVersionListWaitsSoTheNextUpdateFetchesIt()
    {
        string v1 = "<root><Test md5=\"a1\" size=\"1\" path=\"Test.unity3d\"/></root>";
        string v2 = "<root><Test md5=\"a2\" size=\"1\" path=\"Test.unity3d\"/><Map md5=\"c1\" size=\"3\" path=\"map.unity3d\"/></root>";
        Write(Application.persistentDataPath, "ABVersion.unity3d", v1, "Test.unity3d", "test v1\0");
        // v2 lists Map, but the server folder has no map.unity3d.
        Write(Server, "ABVersion.unity3d", v2, "Test.unity3d", "test v2\0"); // map.unity3d not uploaded yet
        GameObject root = Make("UI Root", null, typeof(UIRoot));
        root.AddComponent<HotUpdate>();
        // After ten frames the reachable change is in and map.unity3d is absent. The local list is
        // still v1, so Map still counts as new on the next update.
        Engine.Run(10);
        Assert.Equal("test v2\0", Local("Test.unity3d"));
        Assert.Null(Local("map.unity3d"));
        Assert.Equal(v1, Local("ABVersion.unity3d"));

        File.WriteAllText(Path.Combine(Server, "map.unity3d"), "map v1");
        root.AddComponent<HotUpdate>();
        // With the file uploaded, a second HotUpdate fetches map.unity3d, and only then is v2
        // written locally.
        Assert.True(Engine.RunUntil(() => Local("map.unity3d") == "map v1", 100));
        Assert.Equal(v2, Local("ABVersion.unity3d"));
        Assert.Empty(Engine.Errors);
    }
}
