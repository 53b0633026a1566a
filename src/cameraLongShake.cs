/*
 * Applies firing recoil and hit reactions to the player object with named iTween tweens.
 * recordOriginTransform saves the local rotation and starts a looping "shoot" shake. reset stops
 * that tween by name and restores the saved rotation, so the two calls work as a pair. singleShake
 * plays one non-looping shake only while isShaking is false. clearItween and pasueShake are the
 * only methods that clear isShaking again. The shake amplitude comes from GetReactValue, which
 * reads the current weapon's config.
 */
using UnityEngine;

public class cameraLongShake : MonoBehaviour {
    Quaternion originRotation;
    float range = 0.4f;
    float slerpun = 0.1f;
    Transform origin;

    bool isShaking = false;
    public float shootColdTime;
    /// <summary>
    /// A property view over the public shootColdTime field; both names reach the same value.
    /// </summary>
    public float m_shakeTime { get { return shootColdTime; } set { shootColdTime = value; } }
    public GameObject player;
    void Start()
    {
        origin = transform;
    }
    public void beHitShake()
    {
         // Punches the rotation of the player's root object, not the player itself, and ignores
         // time scale so it still plays while the game is paused.
         iTween.PunchRotation(player.transform.root.gameObject, iTween.Hash("name", "behit", 
                                                                           "x", 0.1f, 
                                                                           "y", 0.1f, 
                                                                           "islocal", true,  
                                                                           "time", 0.1f, 
                                                                           "easeType", iTween.EaseType.linear,
                                                                           "ignoretimescale", true));
         
    }
    public static float GetReactValue()
    {
        // The config id is G.usingGun plus 1020000. Example: gun 2 with attk_speed 400 gives 0.08
        // + 400/2000 = 0.28. A missing config gives 0, which means no shake.
        WeaponCfgData weapon = PlayerWeaponDataManager.GetInstance().getWeaponCfgById(G.usingGun + 1020000);
        if (weapon !=null)
        {
            float ret = 0.08f;
            if(weapon != null )
            {
                ret += weapon.attk_speed / 2000f;
            }
            
            return ret;
            
        }
        else
        {
            return 0;
        }
    }

    void startLongShake( )
    {
        iTween.ShakeRotation(player, iTween.Hash("name", "shoot", "x", GetReactValue(), "islocal", true, "time", slerpun, "ignoretimescale", true, "looptype", iTween.LoopType.loop));
        isShaking = true;
    }
    public void singleShake()
    {
        // isShaking stays true after this one-shot tween ends, so later calls play nothing until
        // clearItween or pasueShake runs.
        if(!isShaking)
        {
            iTween.ShakeRotation(player, iTween.Hash("name", "shoot", "x", GetReactValue(), "islocal", true, "time", slerpun, "ignoretimescale", true));
            isShaking = true;
        }
    }
    public void clearItween(string key ="shoot")
    {
        iTween.StopByName(player, key);
        isShaking = false;
    }
    public void recordOriginTransform()
    {
        Debuger.Log("记录原来位置");
        originRotation = player.transform.localRotation;
        startLongShake();
    }
    public void reset()
    {
        clearItween("shoot");
        player.transform.localRotation = originRotation;
    }
    public void pasueShake()
    {
        // Stops every iTween on the player, not just the "shoot" one, then allows shaking again.
        iTween.Stop(player);
        isShaking = false;
    }
}
