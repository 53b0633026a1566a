using UnityEngine;

public class Rotate : MonoBehaviour
{
	public Vector3 axis;
	public float rate;

	// Update is called once per frame
	void Update ()
	{
		// Scaling by deltaTime makes the rate degrees per second rather than per frame.
		transform.Rotate(axis * Time.deltaTime * rate);
	}
}
