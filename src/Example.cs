/*
 * Starts the analytics SDK with an app key and channel, turns on its logging, and draws two
 * buttons that report the start and finish of one named level.
 */
using UnityEngine;


/// <summary>
/// 友盟统计
/// </summary>
public class Example : MonoBehaviour
{
    void Start()
    {
        Umeng.Analytics.StartWithAppKeyAndChannelId("app key", "App Store");
        Umeng.Analytics.SetLogEnabled(true);
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(150, 100, 500, 100), "StartLevel"))
        {
            Umeng.GA.StartLevel("your level name");
        }

        if (GUI.Button(new Rect(150, 300, 500, 100), "FinishLevel"))
        {
            Umeng.GA.FinishLevel("your level name");
        }
    }
}
