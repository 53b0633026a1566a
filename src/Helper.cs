using UnityEngine;

/// <summary>
/// 工具: the Android toast, shown here as a log line.
/// </summary>
public class Helper {
    public static void ToastShow(string message) {
        Debug.Log("Toast: " + message);
    }
    // The toast at a position on the screen (the arsenal's)
    public static void ToastShow(string message, Vector3 pos) {
        ToastShow(message);
    }
}
