using UnityEngine;

/// <summary>
/// 全局状态: flags shared between scenes.
/// </summary>
public class GlobalData {
    // 从开始界面进入主界面
    public static bool isBackMain = false;
    // uimenu: seconds left that UI_Medal's countdown shows
    public static float openRemainSeconds = 0;
}
