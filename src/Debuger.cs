using UnityEngine;

/// <summary>
/// 日志: the game's logger, writing through Debug.
/// </summary>
public class Debuger {
    public static void Log(object message) {
        Debug.Log(message);
    }

    public static void LogWarning(object message) {
        Debug.LogWarning(message);
    }

    public static void LogError(object message) {
        Debug.LogError(message);
    }
}
