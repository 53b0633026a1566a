// Stand-in for NGUI's NGUITools and RealTime: the helpers the game calls, and time that runs on while the game is paused.
using UnityEngine;

static public class NGUITools
{
	/// <summary>
	/// A copy of the prefab under the parent, at its origin with scale one, on the parent's layer.
	/// </summary>
	static public GameObject AddChild (GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	static public void SetActive (GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	/// <summary>
	/// The first camera that sees the layer.
	/// </summary>
	static public Camera FindCameraForLayer (int layer)
	{
		int mask = 1 << layer;
		foreach (Camera cam in Object.FindObjectsOfType<Camera>())
			if ((cam.cullingMask & mask) != 0) return cam;
		return null;
	}

	/// <summary>
	/// A random int from min to max, both included.
	/// </summary>
	static public int RandomRange (int min, int max)
	{
		if (min == max) return min;
		return Random.Range(min, max + 1);
	}
}

/// <summary>
/// Time that ignores Time.timeScale.
/// </summary>
static public class RealTime
{
	static public float time { get { return Time.unscaledTime; } }
	static public float deltaTime { get { return Time.unscaledDeltaTime; } }
}
