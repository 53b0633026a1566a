// Stand-in for FXMaker's NcEffectBehaviour: the base of its effect scripts, with the hooks that NsEffectManager calls.
using UnityEngine;

public class NcEffectBehaviour : MonoBehaviour
{
    public virtual void OnUpdateEffectSpeed(float fSpeedRate, bool bRuntime) { }

    public virtual void OnSetActiveRecursively(bool bActive) { }
}
