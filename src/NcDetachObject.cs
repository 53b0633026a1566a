/*
 * Ties a separate effect object to its owner: Create attaches this component and sets that object,
 * speed changes reach it only when bAni is true, and activation passes to it when one is set.
 */
using UnityEngine;

public class NcDetachObject : NcEffectBehaviour 
{
 	public GameObject detachObject = null;	// 떼어낼 오브젝트.

	public static NcDetachObject Create(GameObject go, GameObject detach)
	{
		NcDetachObject ncObject = go.AddComponent<NcDetachObject>();
		ncObject.detachObject = detach;
		return ncObject;
	}

	public override void OnUpdateEffectSpeed(float speed, bool bAni)
	{
		if (bAni)
		{
			NsEffectManager.AdjustSpeedRuntime(detachObject, speed);
		}
	}

	public override void OnSetActiveRecursively(bool bActive)
	{
		if (detachObject != null)
		{
			NsEffectManager.SetActiveRecursively(detachObject, bActive);
		}
	}

}
