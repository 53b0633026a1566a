// Stand-in for NGUI's UIRoot: the UI's top object, listed while enabled, scaled so that one unit of its children is one pixel of its height.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	/// <summary>
	/// The enabled roots, in the order they were enabled.
	/// </summary>
	static public List<UIRoot> list = new List<UIRoot>();

	public int manualHeight = 720;

	/// <summary>
	/// The height in pixels that the UI is laid out for (the stand-in's screen is always at the fixed height).
	/// </summary>
	public int activeHeight { get { return manualHeight; } }

	static UIRoot () { Engine.OnReset += list.Clear; }

	void OnEnable () { list.Add(this); }
	void OnDisable () { list.Remove(this); }

	// The whole height spans two world units, as under NGUI's UI camera.
	void Update ()
	{
		float s = 2f / activeHeight;
		transform.localScale = new Vector3(s, s, s);
	}
}
