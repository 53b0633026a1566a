using UnityEngine;

/// <summary>
/// 场景切换: sends the game through a loading scene, which then loads SceneManager's nextScene.
/// </summary>
public class Loading {
    // 加载界面场景
    public const string GameLoading = "GameLoading";
    public const string GameToMain = "GameToMain";
    private static Loading instance;

    public static Loading GetInstance() {
        if (instance == null) {
            instance = new Loading();
        }
        return instance;
    }

    // 进入关卡, through the loading screen with tips and a bar (UI_GameLoading)
    public void loadScene(string name) {
        SceneManager.GetInstance().nextScene = name;
        Application.LoadLevel(GameLoading);
    }

    // 返回主界面, through the plain loading screen (UI_GameToMain)
    public void loadSceneToMain(string name) {
        SceneManager.GetInstance().nextScene = name;
        Application.LoadLevel(GameToMain);
    }
}
