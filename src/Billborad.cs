/*
 * Turns this object to face the main camera about its vertical axis, and slerps it back to its
 * starting rotation once the camera is 10 or more units away.
 */
using UnityEngine;

public class Billborad : MonoBehaviour
{
	public Camera cameraToLookAt;

	public float slerpValue = 20f;

	public float maxdistance = 20f;

	private Quaternion orignRt;

	private float dis;

	private void Start()
	{
		this.cameraToLookAt = Camera.main;
		this.orignRt = base.transform.rotation;
	}

	private void Update()
	{
		Vector3 vector = this.cameraToLookAt.transform.position - base.transform.position;
		// This leaves only the height difference, so the target is (camera.x, own.y, camera.z) and
		// the object never tilts.
		vector.x = (vector.z = 0f);
		base.transform.LookAt(this.cameraToLookAt.transform.position - vector);
		this.dis = Vector3.Distance(this.cameraToLookAt.gameObject.transform.position, base.transform.position);
		if ((double)this.dis >= 10.0)
		{
			Debuger.Log("子弹飞过指定距离");
			base.transform.rotation = Quaternion.Slerp(base.transform.rotation, this.orignRt, Time.deltaTime * this.slerpValue);
		}
	}
}
