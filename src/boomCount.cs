/*
 * Runs a bomb countdown over an AI's position. While isBoom is set, Update drains a radial sprite
 * over gl.aiAirTime seconds, shows the whole seconds left and sounds an alarm on each new second.
 * When under 0.1 s remains, it ends the game, slows time, spawns the explosion and a slow-motion
 * camera, then clears isBoom. While isBoom is clear, it keeps the display hidden and refilled.
 */
using UnityEngine;

public class boomCount : MonoBehaviour
{
    public UISprite boomCountDown;
    public UILabel boomCD;
    private float allDown;

    /// <summary>
    /// Holds the last whole second the alarm sounded for; starting at 0 makes the first counting
    /// frame sound it.
    /// </summary>
    private int nextSecond = 0;

    public bool isBoom = false;

    public Vector3 aiPos;//root位置

    public GameObject BoomAls;
    public Vector3 BoomPos;
    public GameObject SlowCamera;
    public bool IsDeadAnim = false;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isBoom)
        {
            boomCountDown.enabled = true;
            boomCD.enabled = true;
            boomCountDown.transform.position = glFuncion.WorldToUI(aiPos);
            // Time.deltaTime is scaled, so after timeScale drops to 0.1 a countdown drains ten
            // times slower.
            boomCountDown.fillAmount -= Time.deltaTime / gl.aiAirTime;
            // A fill of 0.5 with aiAirTime 5 leaves 2.5 s, which is shown as 2.
            allDown = boomCountDown.fillAmount * gl.aiAirTime;
            if (allDown > 0.1)
            {
                boomCD.text = (int)allDown + "";
                if ((int)allDown != nextSecond)
                {
                    if (AudioManger.me != null)
                    {
                        AudioManger.me.PlayGeneAudio(this.gameObject, AudioCfg.SystemAlarm.Alarm1);
                    }
                    nextSecond = (int)allDown;
                }
            }
            else
            {
                glFuncion.ClearShootState();

                EventManager.GetInstance().dispath(EventKey.all_game_over, null);

                if (AudioManger.me != null)
                {
                    AudioManger.me.PlayGeneAudio(this.gameObject, AudioCfg.SystemAlarm.Alarm2);
                }
                boomCountDown.fillAmount = 1;
                IsDeadAnim = true;
                Time.timeScale = 0.1f;
                GameObject boomOBJ = GameObject.Instantiate(BoomAls, BoomPos, Quaternion.identity) as GameObject;
                gl.CanBeCounter = false;
                // Needs an object tagged MainCamera; the slow camera starts at that camera's pose
                // and looks at the explosion.
                GameObject SlowCameraOBJ = GameObject.Instantiate(SlowCamera, GameObject.FindGameObjectWithTag("MainCamera").transform.position, GameObject.FindGameObjectWithTag("MainCamera").transform.rotation) as GameObject;
                SlowCameraOBJ.GetComponent<SlowCamera>().LookPos = boomOBJ;
                Debug.Log("IsDeadAnim:" + IsDeadAnim);
                boomCD.text = "";
                boomCountDown.enabled = false;
                boomCD.enabled = false;
                // Clearing the flag sends the next frame into the else branch, which hides the
                // display and refills it.
                isBoom = false;
            }
        }
        else
        {
            boomCD.text = "";
            boomCountDown.enabled = false;
            boomCD.enabled = false;
            boomCountDown.fillAmount = 1;

        }
    }
}
