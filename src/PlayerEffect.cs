/*
 * Flashes a rim-colored hit highlight on this object and on its child renderers that use the
 * Custom/Bianyuannormal shader. Update turns the highlight off once the requested delay has passed
 * on the real-time clock.
 */
using UnityEngine;

public class PlayerEffect : MonoBehaviour
{
    public static float effectTimes = 4.0f;
    private float hitTime ;
    public bool showNow = false;
    public float curEffectShowTime = 0.1f;

    void Update()
    {
        // Real time ignores Time.timeScale, so the highlight still clears while the game is paused
        // or slowed; showNow keeps the hide from repeating every frame.
        if (Time.realtimeSinceStartup - hitTime > curEffectShowTime && showNow)
        {
            HideHitEffect();
        }
    }

    public void ShowEffect(Color color, float delay)
    {
        hitTime = Time.realtimeSinceStartup;
        curEffectShowTime = delay;

        showNow = true;
            Renderer[] renderers = transform.GetComponentsInChildren<Renderer>();
            for (int i = 0; i < renderers.Length; i++)
            {
                if (renderers[i].material.shader.name.Equals("Custom/Bianyuannormal"))
                {
                    renderers[i].material.SetFloat("_ShowEffect", 1.0f);
                    renderers[i].material.SetColor("_RimColor",color);                  
                }
            }
      

    }
    public void HideHitEffect()
    {
        showNow = false;

        Renderer[] renderers = transform.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            if (renderers[i].material.shader.name.Equals("Custom/Bianyuannormal"))
            {
                // Only _ShowEffect is reset; _RimColor keeps the last color until the next
                // ShowEffect sets it.
                renderers[i].material.SetFloat("_ShowEffect", 0f);
            }
        }
    }
}
