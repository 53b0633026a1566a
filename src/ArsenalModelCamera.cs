/*
 * Shows or hides this camera object when ARSENAL_PLAY_SAOGUANG_EFFECT arrives, following the
 * event's bool, but keeps it hidden while the guider step is between 64 and 76, inclusive.
 */
using UnityEngine;

public class ArsenalModelCamera : MonoBehaviour
{
    void Awake()
    {
        EventManager.GetInstance().addEvent(EventKey.ARSENAL_PLAY_SAOGUANG_EFFECT, HandleCamera);
    }

    void OnDestroy()
    {
        EventManager.GetInstance().removeEvent(EventKey.ARSENAL_PLAY_SAOGUANG_EFFECT, HandleCamera);
    }

    void HandleCamera(object enable, int flag)
    {
        bool handle = (bool)enable;
        if (GuiderManager.curStep >= 64 && GuiderManager.curStep <= 76)
        {
            handle = false;
        }
        gameObject.SetActive(handle);
    }
}
