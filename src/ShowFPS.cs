/*
 * Counts frames in Update and, once per f_UpdateInterval seconds of real time, turns the count
 * into frames per second, which OnGUI draws in red at the top-left corner.
 */
using UnityEngine;

public class ShowFPS : MonoBehaviour {

    public float f_UpdateInterval = 0.5f; //刷新时间  0.5f; 
    private float lastTime;
    private int fpsCount;
    private float fps;
    private GUIStyle myGUIStyle;

    void Start()
    {
        myGUIStyle = new GUIStyle();
        myGUIStyle.fontSize = 30;
        myGUIStyle.normal.textColor = Color.red;
        lastTime = Time.realtimeSinceStartup;
        fpsCount = 0;
    }

    void OnGUI()
    {
        GUI.color = Color.red;
        GUI.Label(new Rect(1, 1, 100, 100), fps.ToString("f2"), myGUIStyle);
    }

    void Update()
    {
        fpsCount++;
        if (Time.realtimeSinceStartup > lastTime + f_UpdateInterval)
        {
            // Real time ignores timeScale. For example, 31 frames over 0.52 s gives about 59.6.
            fps = fpsCount / (Time.realtimeSinceStartup - lastTime);
            fpsCount = 0;
            lastTime = Time.realtimeSinceStartup;
        }
    }
}
