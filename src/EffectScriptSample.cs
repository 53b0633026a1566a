/*
 * Empty Unity message handlers on an NcEffectBehaviour subclass; none of them does anything.
 */
using UnityEngine;

public class EffectScriptSample : NcEffectBehaviour
{
	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void FixedUpdate()
	{
	}

	public void LateUpdate()
	{
	}

	private void OnDrawGizmos()
	{
	}
}
