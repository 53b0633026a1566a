/*
 * Destroys its own game object in Awake, so it does not stay in the scene.
 */
using System;
using UnityEngine;

public class NcDontActive : NcEffectBehaviour
{
	private void Awake()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void OnEnable()
	{
	}
}
