/*
 * Lazily created singleton that shares scene-loading data. GetInstance builds the instance on the
 * first call and returns the same one afterwards.
 */
using UnityEngine;


public class SceneManager
{
    private static SceneManager instance;

    private string prefPath;
    // 加载界面要进入的场景, set by Loading
    public string nextScene;
    public string PrefPath
    {
        get { return prefPath; }
        set { prefPath = value; }
    }
    public static SceneManager GetInstance()
    {
        if (instance == null)
        {
            instance = new SceneManager();
        }

        return instance;
    }
}
