/*
 * Keeps one analytics object alive across scene loads. It reports a resume at start, alternates
 * pause and resume reports on each pause callback starting with a pause, and reports process exit
 * on quit.
 */
using UnityEngine;

/// <summary>
/// 友盟统计管理系统
/// </summary>
public class UmengManager : MonoBehaviour
{
    private bool isResume = true;

    void Start()
    {
        GameObject.DontDestroyOnLoad(transform.gameObject);
        Umeng.Analytics.onResume(Umeng.Analytics.activityA, Umeng.Analytics.appKeyA);
    }

    void OnApplicationPause()
    {
        if (isResume)
            Umeng.Analytics.onPause();
        else
            Umeng.Analytics.onResume(Umeng.Analytics.activityA, Umeng.Analytics.appKeyA);
        isResume = !isResume;
    }

    void OnApplicationQuit()
    {
        Umeng.Analytics.onKillProcess();
    }
}
