// Stand-in for FXMaker's NsEffectManager: passes a speed or an activation to every effect script under an object.
using UnityEngine;

public class NsEffectManager
{
    public static void AdjustSpeedRuntime(GameObject target, float fSpeedRate)
    {
        foreach (NcEffectBehaviour e in target.GetComponentsInChildren<NcEffectBehaviour>(true)) e.OnUpdateEffectSpeed(fSpeedRate, true);
    }

    public static void SetActiveRecursively(GameObject target, bool bActive)
    {
        foreach (NcEffectBehaviour e in target.GetComponentsInChildren<NcEffectBehaviour>(true)) e.OnSetActiveRecursively(bActive);
        target.SetActiveRecursively(bActive);
    }
}
