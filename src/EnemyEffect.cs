/*
 * Drives a rim-light hit effect on every child renderer whose material uses the Custom/Bianyuan
 * shader. ShowHitEffect turns _ShowEffect on and sets _RimPower, keeping the smallest value passed
 * since the effect began (smaller is brighter). Update turns the effect off once delayTime real
 * seconds have passed since the start time and resets lastTime to initTime, ready for the next
 * hit.
 */
using UnityEngine;

/// <summary> 敌人的特殊效果控制组件
/// </summary>
public class EnemyEffect : MonoBehaviour {

    float _showTime;                    // 特效显示结束时间
    public static float delayTime=0.1f; // 特效时间 
    public static float initTime = 4f;  // 初始时间
    public static float timeScale = 0.5f;

    // 边缘光强度：瞄准时弱，被击中时强（数值越小越亮）
    public static class EHitConst {
        public const float EHC_AIMED = 2f;
        public const float EHC_BEHIT = 0.5f;
    }

    public bool showNow = false;        // 是否显示中
    float lastTime = initTime;

    void Update() {
        if ( Time.realtimeSinceStartup - _showTime > delayTime && showNow) {
            HideHitEffect();
            lastTime = initTime;
        }
    }

    // 显示被击中特效
    public void ShowHitEffect(float time) {
	    // The start time is taken only on the first call since the last reset, so later hits
	    // within the window don't extend it. A time above initTime leaves lastTime unchanged, so
	    // each such call restarts the window.
	    if (lastTime == initTime)
        {
            _showTime = Time.realtimeSinceStartup;
        }
        
        showNow = true;
        // Reading .material gives each renderer its own material instance, so the float changes
        // affect only this enemy.
        Renderer[] childs = transform.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < childs.Length; i++)
        {
            if (!childs[i].material.shader.name.Equals("Custom/Bianyuan"))
            {
                continue;
            }
            childs[i].material.SetFloat("_ShowEffect", 1);

            // For example, aimed (2) then hit (0.5) applies 0.5. Hit (0.5) then aimed (2) keeps
            // 0.5 until the effect is hidden.
            if (time <= lastTime)
            {
                childs[i].material.SetFloat("_RimPower", time);
                lastTime = time;
            }
            
        }
    }

    public void HideHitEffect()
    {
        showNow = false;
        Renderer[] childs = transform.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < childs.Length; i++)
        {
            if (!childs[i].material.shader.name.Equals("Custom/Bianyuan"))
            {
                continue;
            }
            childs[i].material.SetFloat("_ShowEffect", 0);
        }

    }
}
