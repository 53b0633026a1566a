using UnityEngine;

/// <summary>
/// Holds a target reference only; Update does nothing each frame.
/// </summary>
public class cameraBulletTransform : MonoBehaviour {

	public Transform target;

	// Update is called once per frame
	void Update () {
	
	}
}
