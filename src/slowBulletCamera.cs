/*
 * Plays a slow-motion shot sequence. go() freezes game time, then starts iTween tweens that set
 * ignoretimescale, so the bullet flies to shootTarget while this camera follows it, keeps looking
 * at it and narrows its field of view. The tweens share the bulletArgs and cameraArgs tables and
 * call back into this component by method name through onupdate and oncomplete. When the bullet
 * arrives, PeopleDeadShak spawns the bloodflower, holds a short slowed pause, and
 * shootFinishCallback restores normal time and notifies the target and the player. gameOver then
 * destroys this object's root hierarchy. A second chain, entered at BulletParentMove01, moves the
 * bullet in three stages and reaches the same ending.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class slowBulletCamera : MonoBehaviour
{
	public Transform bullet;
	public float distance;		
	public float RSpeed;
	private Hashtable extraArgs;
	/// <summary>
	/// World point the bullet flies to and where the bloodflower spawns; in test mode Start copies
	/// it from RealTargetPosition.
	/// </summary>
	public Vector3 shootTarget;
	public float SpeedAdd=0.01f;
	/// <summary>
	/// Must carry an AILevelBasic component, since shootFinishCallback calls into it.
	/// </summary>
	public GameObject RealTargetPosition;
	public GameObject BulletMoveEffect;
	public GameObject huohuaTest;
	
	private Vector3 bulletOffset;
	private Vector3 bulletStartPosition = Vector3.zero;
	private GameObject spawnedEffect;
	private bool isRunning;
	public bool IsTest;
	private int stepCount;
	
	public GameObject bloodflower;
	private Transform targetTransform;
	
	/// <summary>
	/// Argument tables reused across tween stages; CamerMove02 and BulletParentMove03 clear them
	/// instead of allocating, so an earlier stage must have created them.
	/// </summary>
	private Hashtable bulletArgs;
	private Hashtable cameraArgs;
	private Hashtable rotateArgs;
	private iTweenPath bulletPath;
	private float elapsedTime;
	
	/// <summary>
	/// Start-to-target distance set in go(), used for the 20% threshold in BulletMoveAllUpdate.
	/// </summary>
	private float totalDistance;
	
    void  Start ()
    {
		gl.zo = false;
		// Unparenting keeps world positions, so the tweens move these objects in world space and
		// no parent carries them along.
		transform.parent=null;
		bullet.transform.parent = null;
		huohuaTest.transform.parent = null;
		
		if(IsTest)
		{
			shootTarget = RealTargetPosition.transform.position;
		}
    }
	
	void Update()
	{
	
	}	
	public void go()
	{
		// Freezes game time; every tween below sets ignoretimescale so that it still runs while
		// the rest of the scene stands still.
		Time.timeScale =0;
		huohuaScale01();	
		
		// Recorded before the move tween starts, as the origin for the distance check.
		bulletStartPosition=bullet.transform.position;
		totalDistance=Vector3.Distance(bulletStartPosition,shootTarget);
			
		
		BulletMoveAll();
		CamerMove03();
		CameraFileChange03();		
		BulletParentRoation01();
		
		// Plays the last-flight sound 2.5 s in, shortly before the 3 s bullet tween ends.
		PlanTool.Instance.AddTimeTask("playlastbulletsound",2.5f,PlayBulletSound,null,1);
	}
	
	
	
	void PlayBulletSound(object state)
	{
		if(AudioManger.Instance!=null)
			AudioManger.Instance.PlayGeneAudio(gameObject, AudioCfg.EventSount.Lastfly, false, false, 1, false);
	}
		

	void BulletMoveAll()
	{
		// easeInExpo keeps the bullet near its start for most of the 3 s and accelerates sharply
		// at the end.
		bulletArgs=new Hashtable();
		bulletArgs.Add("position",shootTarget);
		bulletArgs.Add("time",3f);
		bulletArgs.Add("easeType",iTween.EaseType.easeInExpo);
		bulletArgs.Add("ignoretimescale",true);
		bulletArgs.Add("oncomplete","BulletMoveAllEnd");
		bulletArgs.Add("oncompletetarget",gameObject);
		bulletArgs.Add("onupdate","BulletMoveAllUpdate");
		bulletArgs.Add("onupdatetarget",gameObject);
		iTween.MoveTo(bullet.transform.gameObject,bulletArgs);
	}
	
	/// <summary>
	/// With totalDistance 50, the trail turns on once the bullet is more than 10 units from its
	/// start and stays on until BulletMoveAllEnd.
	/// </summary>
	void BulletMoveAllUpdate()
	{
	   if(Vector3.Distance(bullet.transform.position,bulletStartPosition)>totalDistance*0.2f)//当子弹走了预定距离的20%才开启特效,不然出发位置的baodian黄赖
		{  
		BulletMoveEffect.SetActive(true);
		}
	}
	
	/// <summary>
	/// Runs when the bullet reaches shootTarget: widens the view from its current value, 20 once
	/// CameraFileChange03 has finished, to 33 over 0.3 s; in test mode the sequence stops here
	/// without the ending.
	/// </summary>
	void BulletMoveAllEnd()
	{
		BulletMoveEffect.SetActive(false);
		Destroy(huohuaTest);
		Hashtable ht=new Hashtable();
		ht.Add("from",camera.fieldOfView);
		ht.Add("to",33f);
		ht.Add("time",0.3f);
		ht.Add("easeType",iTween.EaseType.easeInExpo);
		ht.Add("ignoretimescale",true);
		ht.Add("onupdate","CameraFileupdate03");
		iTween.ValueTo(transform.gameObject,ht);
		
		if(!IsTest)
		{
		PeopleDeadShak();
		}
	
	}
	
	void CamerMove03()
	{
		cameraArgs= new Hashtable();
		cameraArgs.Add("name","CamerMove03");
		// Camera ends 1 unit above and 3 units along +z from the target; its 3.4 s is longer than
		// the bullet's 3 s flight, so it is still closing in when the bullet lands.
		cameraArgs.Add("position",shootTarget+new Vector3(0,1,3));
		cameraArgs.Add("time",3.4f);
		cameraArgs.Add("easeType",iTween.EaseType.easeInCubic);
		cameraArgs.Add("onupdate","CamerMove03update");
		cameraArgs.Add("onupdatetarget",gameObject);
		cameraArgs.Add("ignoretimescale",true);
		iTween.MoveTo(transform.gameObject,cameraArgs);
	}
	
	void CamerMove03update()
	{
		// Unity's bool check on bullet also fails once the object is destroyed, so the look-at
		// stops then.
		if(bullet)
		{
		transform.LookAt(bullet.transform.position);
		}
	}
	
	void CameraFileChange03()
	{
		Hashtable ht=new Hashtable();
		// Starts from the current field of view, so the zoom to 20 begins wherever the camera is.
		ht.Add("from",camera.fieldOfView);
		ht.Add("to",20f);
		ht.Add("time",2.3f);
		ht.Add("easeType",iTween.EaseType.easeInExpo);
		ht.Add("ignoretimescale",true);
		ht.Add("onupdate","CameraFileupdate03");
		iTween.ValueTo(transform.gameObject,ht);
	}
	
	/// <summary>
	/// Receives each interpolated value from the ValueTo tween; iTween calls it by the onupdate
	/// string, so the name must match exactly.
	/// </summary>
	void CameraFileupdate03(float bebe)
	{
		camera.fieldOfView=bebe ;
	}
	
	void BulletParentMove01()
	{
		bulletArgs=new Hashtable();
		bulletArgs.Add("name","BulletParentMove01");
		bulletArgs.Add("position",bullet.transform.position+bullet.transform.forward*0.3f);
		bulletArgs.Add("time",2f);
		bulletArgs.Add("easeType",iTween.EaseType.easeInCubic);
		bulletArgs.Add("ignoretimescale",true);
		bulletArgs.Add("onupdate","BulletParentMove01update");
		bulletArgs.Add("onupdatetarget",gameObject);
		bulletArgs.Add("oncomplete","BulletParentMove01End");
		bulletArgs.Add("oncompletetarget",gameObject);
		iTween.MoveTo(bullet.transform.gameObject,bulletArgs);
	}
	
	public void BulletParentMove01End()
	{
	BulletParentMove02();
	CamerMove02();
	}
	
    void CamerMove01()
	{
		cameraArgs= new Hashtable();
		cameraArgs.Add("name","CamerMove01");
		cameraArgs.Add("position",bullet.transform.position+bullet.transform.forward*0.5f);
		cameraArgs.Add("time",5f);
		cameraArgs.Add("easeType",iTween.EaseType.linear);
		cameraArgs.Add("onupdate","CamerMove01update");
		cameraArgs.Add("onupdatetarget",gameObject);
		cameraArgs.Add("oncompletetarget",gameObject);
		cameraArgs.Add("ignoretimescale",true);
		iTween.MoveTo(transform.gameObject,cameraArgs);
	}
	
	void CamerMove01update()
	{
		transform.LookAt(bullet.transform.position);
	}
	
	void BulletParentRoation01()
	{
		Hashtable ht=new Hashtable();
		ht.Add("z",180f);
		ht.Add("time",3f);
		ht.Add("easeType",iTween.EaseType.linear);
		// Turns the bullet to 180 degrees on z over 3 s and restarts each loop, spinning it for
		// the rest of the flight.
		ht.Add("loopType",iTween.LoopType.loop);
		ht.Add("ignoretimescale",true);
		ht.Add("oncompletetarget",gameObject);		
		iTween.RotateTo(bullet.transform.gameObject,ht);
	}
	
	void huohuaScale01()
	{

		Hashtable ht=new Hashtable();
		// Absolute target scale, not a multiplier: the object reaches (0.02, 0.01, 0.05) in 0.6 s.
		ht.Add("z",0.05);
		ht.Add("x",0.02);
		ht.Add("y",0.01);
		ht.Add("time",0.6f);
		ht.Add("easeType",iTween.EaseType.linear);
		ht.Add("ignoretimescale",true);
		ht.Add("oncompletetarget",gameObject);		
		iTween.ScaleTo(huohuaTest.transform.gameObject,ht);
	}
	void CameraFileChange02()
	{
		Hashtable ht=new Hashtable();
		ht.Add("from",camera.fieldOfView);
		// Widens the view by 60 degrees, e.g. from 20 to 80, over 0.8 s.
		ht.Add("to",camera.fieldOfView+60);
		ht.Add("time",0.8f);
		ht.Add("easeType",iTween.EaseType.easeInQuad);
		ht.Add("ignoretimescale",true);
		ht.Add("onupdate","CameraFileupdate02");
		iTween.ValueTo(transform.gameObject,ht);
	}
	void CameraFileupdate02(float bebe)
	{
		camera.fieldOfView=bebe ;
	}
	void CamerMove02()
	{
	// Clear() needs cameraArgs to exist, so CamerMove01 or CamerMove03 must have run first; only z
	// is given, so x and y stay where they are.
	cameraArgs.Clear();
	cameraArgs.Add("name","CamerMove02");
	cameraArgs.Add("z",bullet.transform.position.z+0.3f);
	cameraArgs.Add("time",3f);
	cameraArgs.Add("easeType",iTween.EaseType.linear);
	cameraArgs.Add("onupdate","CamerMove02update");
	cameraArgs.Add("onupdatetarget",gameObject);
	cameraArgs.Add("oncompletetarget",gameObject);
	cameraArgs.Add("ignoretimescale",true);
	iTween.MoveTo(transform.gameObject,cameraArgs);
	}
	void CamerMove02update()
	{transform.LookAt(bullet.transform.position);}
	void BulletParentMove02()
	{

		bulletArgs=new Hashtable();
		bulletArgs.Add("position",bullet.transform.position+bullet.transform.forward*0.2f);
		bulletArgs.Add("time",0.4f);
		bulletArgs.Add("easeType",iTween.EaseType.easeInSine);
		bulletArgs.Add("ignoretimescale",true);
		bulletArgs.Add("oncomplete","BulletParentMove02End");
		bulletArgs.Add("oncompletetarget",gameObject);
		iTween.MoveTo(bullet.transform.gameObject,bulletArgs);
	   }
	void BulletParentMove02End()
	{
		// Starts the final stage: zoom to 20, bullet to the target over 2.5 s, and the named
		// camera approach that BulletParentMove03End can stop.
		CameraFileChange03();
		BulletParentMove03();
		CamerMove03();
	}
	void BulletParentMove03()
	{
		BulletMoveEffect.SetActive(true);
		
		bulletArgs.Clear();
		bulletArgs.Add("position",shootTarget);
		bulletArgs.Add("time",2.5f);
		bulletArgs.Add("easeType",iTween.EaseType.easeOutQuad);
		bulletArgs.Add("ignoretimescale",true);
		bulletArgs.Add("oncomplete","BulletParentMove03End");
		bulletArgs.Add("oncompletetarget",gameObject);
		bulletArgs.Add("onupdate","BulletParentMove03Update");
		bulletArgs.Add("onupdatetarget",gameObject);
		iTween.MoveTo(bullet.transform.gameObject,bulletArgs);
	
	}
	void BulletParentMove03Update()
	{
	  // Measured against RealTargetPosition, not shootTarget; the trail turns off within 3 units
	  // of it.
	  if(Vector3.Distance(bullet.transform.position,RealTargetPosition.transform.position)<=3f)
		{  
		 BulletMoveEffect.SetActive(false);
		}
	}
	
	void BulletParentMove03End()
	{
		// Stops the camera approach early, since CamerMove03 takes 3.4 s and this stage only 2.5
		// s.
		iTween.StopByName(transform.gameObject,"CamerMove03");
		BulletMoveEffect.SetActive(false);
		PeopleDeadShak();

	}
		
	public void PeopleDeadShak()
	{
		// Time is slowed rather than frozen for the hit; the bloodflower is turned to face the
		// camera.
		Time.timeScale = 0.3f;
		
		GameObject flower= (GameObject)Instantiate(bloodflower,shootTarget,Quaternion.identity);
		flower.transform.LookAt(transform.position);
		
		StartCoroutine(waitTime());
	}
	
	IEnumerator waitTime()
	{
		// At timeScale 0.3 this scaled wait lasts about 0.4 / 0.3 ≈ 1.33 real seconds.
		yield return new WaitForSeconds(0.4f);
		
		shootFinishCallback();
	}
	
	public void shootFinishCallback()
	{		
		Time.timeScale = 1;
		
		// Disables only the Camera component; the object stays alive until gameOver destroys its
		// root.
		gameObject.GetComponent<Camera>().enabled = false;
		
		gl.ࣇ=false;
		
		Debuger.Log("射击完成");
		
		AILevelBasic targetAI=RealTargetPosition.GetComponent<AILevelBasic>();
		// Ends the target's slowed state through its AILevelBasic.
		targetAI.SetSlow_EAM(false);
		gl.isBulletCameraMoving=false;
		
		Time.timeScale = 1;
		
		gl.wz = true;
		
		StartCoroutine(gameOver());			
	}
	

	IEnumerator gameOver()
	{
		Debuger.Log("start gameOver");
		
		glFuncion.Hide(gameObject,false);
		
		// Time runs at scale 1 again, so this waits one second before control goes back to the
		// player.
		yield return new WaitForSeconds(1);
		
		// Requires an object tagged Player that carries a PlayerControl.
		PlayerControl player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
		player.CameraBulletCallback();
		
		// Destroys the whole hierarchy this camera belongs to, which ends this coroutine with it.
		Destroy(gameObject.transform.root.gameObject);
	}
}
