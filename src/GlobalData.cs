using UnityEngine;

/// <summary>
/// 全局状态: flags shared between scenes.
/// </summary>
public class GlobalData {
    // 从开始界面进入主界面
    public static bool isBackMain = false;

    // The pause panel's names for the sensitivity, the endless values and the pause and in-game flags that gl keeps
    public static float CTRL { get { return gl.Lingmin; } set { gl.Lingmin = value; } }
    public static float CTRLValue { get { return gl.LingminShow; } set { gl.LingminShow = value; } }
    public static bool isTeshu { get { return gl.SpecialWujin; } set { gl.SpecialWujin = value; } }
    public static int score { get { return gl.wujinScore; } set { gl.wujinScore = value; } }
    public static int wujinBestWave { get { return gl.wujinWaveTotal; } set { gl.wujinWaveTotal = value; } }
    public static int wujinCount { get { return gl.curWave; } set { gl.curWave = value; } }
    public static int everyWujinOffWave { get { return gl.LevelStatusCount; } set { gl.LevelStatusCount = value; } }
    public static bool isPause { get { return gl.isPause; } set { gl.isPause = value; } }
    public static bool isInGame { get { return gl.is_game; } set { gl.is_game = value; } }
    public static bool isTempWujin { get { return gl.isWujinOver; } set { gl.isWujinOver = value; } }
    // The bomber's guide is skipped when the guide is off
    public static bool isGuideSkipped { get { return !GuiderManager.IsOpenGuid; } set { GuiderManager.IsOpenGuid = !value; } }
    // Seconds left that UI_Medal's countdown shows
    public static float openRemainSeconds = 0;
}
