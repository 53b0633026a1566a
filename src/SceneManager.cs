using UnityEngine;


public class SceneManager
{
    private static SceneManager instance;

    private string prefPath;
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
