/*
 * Each frame, casts a ray from the world point under the screen centre along this object's forward
 * direction and records whether it hit an "enemy"-tagged collider. Enemy and "Bird" hits show the
 * target's blood bar. Oil props and parachute objects can raise tutorial events. The aim flag is
 * published to gl.isAimOnEnemy, and getObj reads the stored enemy position.
 */
using UnityEngine;
using System;

public class perFrameRaycast : MonoBehaviour
{
	public perFrameRaycast()
	{
	}

	private void Awake()
	{
		cachedTransform = this.transform;
		mainCamera = Camera.main;
	}

	private void Update()
	{
		// Returning here leaves gl.isAimOnEnemy at its value from the last completed frame.
		if (Camera.main == null)
		{
			return;
		}
		mainCamera = Camera.main;
		if (!mainCamera.enabled)
		{
			return;
		}
		// Cleared before the cast so a miss or non-enemy hit reports false at the end.
		isAimingAtEnemy = false;
		rayOrigin = default(Vector3);
		rayOrigin.x = (float)(Screen.width / 2);
		rayOrigin.y = (float)(Screen.height / 2);
		// Depth zero puts the origin on the camera's own position plane.
		rayOrigin.z = 0f;
		rayOrigin = mainCamera.ScreenToWorldPoint(rayOrigin);
		hitInfo = default(RaycastHit);
		if (UnityEngine.Physics.Raycast(rayOrigin, cachedTransform.forward, out hitInfo))
		{
			if (hitInfo.collider.tag.CompareTo("enemy") == 0)
			{
				isAimingAtEnemy = true;
				enemyPosition = hitInfo.collider.transform.position;
				targetAI = hitInfo.collider.transform.root.gameObject.GetComponent<AILevelBasic>();
				targetAI.showBloodBar();
			}
			if (hitInfo.collider.tag.Contains("Bird"))
			{
				targetAI = hitInfo.collider.transform.root.gameObject.GetComponent<AILevelBasic>();
				targetAI.showBloodBar();
			}
			if (hitInfo.collider.tag.Contains("prop"))
			{
				oil oilProp = hitInfo.transform.GetComponent<oil>();
				if (oilProp != null)
				{
					CheckOilGuider();
				}
			}
			if (hitInfo.transform.root.GetComponent<AIParachute>() != null)
			{
				CheckGoodsGuider();
			}
		}
		gl.isAimOnEnemy = isAimingAtEnemy;
	}

	private void CheckGoodsGuider()
	{
		if (GuiderManager.IfGuiderGoodsMaterials == 101)
		{
			EventManager.GetInstance().dispath(EventKey.GuiderShootGoods, null, 0);
			GuiderBehavior.aimFirst = null;
		}
	}

	private void CheckOilGuider()
	{
		if (GuiderManager.IsOpenGuid && GuiderManager.GuideStep == 16)
		{
			EventManager.GetInstance().dispath(EventKey.GuiderOilBoxShoot, null, 0);
		}
	}

	public Vector3 getObj()
	{
		if (isAimingAtEnemy)
		{
			// enemyPosition is only refreshed on enemy hits, but the per-frame flag keeps stale
			// values from being returned.
			return enemyPosition;
		}
		return Vector3.zero;
	}
	private RaycastHit hitInfo;
	private Transform cachedTransform;
	private Camera mainCamera;
	private Vector3 rayOrigin;
	private bool isAimingAtEnemy;
	private Vector3 enemyPosition;
	private AILevelBasic targetAI;
}
