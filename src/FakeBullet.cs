/*
 * Moves a pooled bullet to a point with iTween at a constant speed. When it arrives it can spawn
 * one bullet-hole effect, then returns itself to the "EeffectPool" pool 0.1 seconds later. Update
 * hides the object on every frame while the shared gl.isHideAllGun flag is set, and the recycle
 * step clears that flag.
 */
using UnityEngine;
using System.Collections;

public class FakeBullet : BasicBullet 
{
	bool isAnimite;
	public Vector3 targetPostion;
	Hashtable args;
    PathologicalGames.SpawnPool petEffectPool;
	public bool isCreatEffect;
	public bool isHideSelf;
	private float speedRate = 1;
	
    void OnDespawned()
    {
    }

    void OnSpawned()
    {
    }
	
	public void Run(Vector3 v3, bool isGo)
	{
		// args is reused across spawns and emptied only in onceShakeCallback, so Run expects the
		// previous move to have finished first.
		if(args == null)
			args = new Hashtable();
		args.Add("speed", 400f);
		args.Add ("easeType", iTween.EaseType.linear);
		if(isGo)
			args.Add("position", v3);
		else
			args.Add("position", v3);
		// iTween calls this method by name on this game object when the move ends.
		args.Add("oncomplete", "onceShakeCallback");
		iTween.MoveTo(gameObject, args);
	}

	//every bullet should create a bullet hole after bullet die
	//bullet's death effect
	void createBulletHole(Transform pos)
	{
		Transform myobj = PathologicalGames.PoolManager.Pools["EeffectPool"].Spawn("bulletHoleOne");
		myobj.position = pos.position;
		
		if(Camera.main == null) {
			return ;
		}
		// The hole is turned to face the camera and then moved to the bullet's own position.
		// Without a main camera it stays at pos with its spawned rotation.
		myobj.LookAt(Camera.main.transform.position);
		myobj.position = transform.position;
	}

    public void onceShakeCallback()
    {	
		args.Clear();
		//create bullet hole
		if(isCreatEffect)
		{
			// Cleared first, so each arming of the flag produces a single hole.
			isCreatEffect = false;		
			createBulletHole (transform);
		}		
		StartCoroutine(WaitAndRecycle(0.1f));
    }

	/*remove the bullet*/
    IEnumerator WaitAndRecycle(float waitTime)
    {
		
        yield return new WaitForSeconds(waitTime);
		gl.isHideAllGun = false;

		PathologicalGames.PoolManager.Pools["EeffectPool"].Despawn(transform);
    }

    void Update()
    {
		if(gl.isHideAllGun)
			glFuncion.Hide(gameObject, false);
    }
	
}
