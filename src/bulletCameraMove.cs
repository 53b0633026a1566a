/*
 * Flies a bullet camera toward targetPosition while game time is frozen, then hands control back
 * to the player. Start sets the shared gl.isBulletCameraMoving flag, hides the NGUI object and
 * starts IceWorld, which sets Time.timeScale to 0 and disables the FPScamra camera. willStartRun
 * then starts the startRun loop once. Each frame that loop steers, spins and advances the object
 * until it is within 2 units of the target. It then unpauses the AI, restores time scale and runs
 * gameOver, which notifies PlayerControl and destroys the whole hierarchy.
 */
using UnityEngine;
using System.Collections;

public class bulletCameraMove : MonoBehaviour
{
	public float speed;
	public float rotateSpeed;
	public float mohuSpeed;
	
	Transform _myTransform;
	public MotionBlur MB;
	
	float _PingPongTime;
	public float nowRotateSpeed;
	public float nowSpeed;
	public float RotateSpeedGlowSpeed;
	public float SpeedGlowSpeed;
	public float aaaSpeedMax;
	float _xuliTime;
	
	public aaa myaaa;
	public bool live;
	
	public float totalAngle;
	public Vector3 targetPosition;
	public Transform RealTargetPosition;
	AIFactory myAIFactory;

	public bool IsRun;
	Hashtable _hash;
	
	/// <summary>
	/// The small SpeedGlowSpeed makes nowSpeed build up only slowly in startRun.
	/// </summary>
	IEnumerator IceWorld(float waitTime)
	{
		//减慢子弹时间
		Time.timeScale=0;
		SpeedGlowSpeed=0.01f;
		
		Camera curCamera= GameObject.Find("FPScamra").GetComponent<Camera>();
		curCamera.enabled=false;
		if (IsRun)
		{
			Debuger.Log("is run");
			yield return null;
		}
		yield return null;
	}

	public void willStartRun()
	{
		// IsRun keeps repeat calls from starting a second movement coroutine.
		if (!IsRun) {
			IsRun = true;
			StartCoroutine(startRun());
			
		}
	}

	void inGunTime()
	{
	}


	IEnumerator startRun(){


		// Start sets gl.isBulletCameraMoving true; the arrival branch clears it, ending the loop after that frame.
		while (gl.isBulletCameraMoving) {
			dir ();
			// Frame time comes from RealTime rather than Time.deltaTime, which a time scale of 0
			// would zero. With RotateSpeedGlowSpeed 2 and a 0.02 s frame, t is 0.04, so 4% of the
			// gap closes per frame.
			nowRotateSpeed=Mathf.Lerp(nowRotateSpeed,rotateSpeed,RotateSpeedGlowSpeed*RealTime.deltaTime);
			_myTransform.Rotate(0,0,nowRotateSpeed);

			nowSpeed=Mathf.Lerp(nowSpeed,speed,SpeedGlowSpeed*RealTime.deltaTime);

			// The step is nowSpeed units each frame, not scaled by frame time.
			_myTransform.position=_myTransform.position+_myTransform.forward*nowSpeed;
			
			Debuger.Log("距离为"+Vector3.Distance(_myTransform.position,targetPosition));
			if(Vector3.Distance(_myTransform.position,targetPosition)<2)
			{
				Debuger.Log("停止跟踪");

				myaaa.stopFollow();
				AILevelBasic cifalien =  RealTargetPosition.GetComponent<AILevelBasic>();
				myAIFactory.setAllAIPauesStates(false);
				
				gl.isBulletCameraMoving=false;
				// Time scale must be back to 1 before gameOver, or its one-second wait would not
				// elapse.
				Time.timeScale=1;
				StartCoroutine(gameOver());

			}
			yield return 0;
			
		}
	}

	IEnumerator gameOver()
	{
		Debuger.Log ("start gameOver");

		glFuncion.Hide(gameObject,false);
		yield return new WaitForSeconds(1);
		PlayerControl Pc= GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
		Pc.CameraBulletCallback();
		// Destroying the root also removes this object, so nothing runs after it.
		Destroy(gameObject.transform.root.gameObject);

	}
	public void  dir(){
		
		Quaternion l1 = Quaternion.LookRotation((targetPosition-transform.position).normalized);
		// A 0.02 s frame gives factor 0.1, turning a tenth of the remaining way each frame.
		transform.rotation = Quaternion.Lerp(transform.rotation, l1, RealTime.deltaTime * 5f);
		
	}
								
	void Start () {
		_myTransform=transform;
		myAIFactory=GameObject.FindGameObjectWithTag ("AIFactroy").GetComponent<AIFactory> ();
		live = true;
		gl.isBulletCameraMoving = true;
		_hash = new Hashtable();
		
		GameObject.FindGameObjectWithTag("NGUI").SetActive(false);

		StartCoroutine(IceWorld(inTime));
	}
	public float timeSpeed=0.4f;
	public float inTime=2;
	public float distance=500;
	public void Run(Vector3 vec1,Vector3 vec2){
		// Hashtable.Add throws on a duplicate key, so the table is cleared before each refill.
		_hash.Clear();
		
		_hash.Add("time",0.5f);
		_hash.Add("looptype",iTween.LoopType.pingPong);
		_hash.Add("easeType",iTween.EaseType.easeInOutSine);
		_hash.Add("amount",new Vector3(0.4f,0,0));
		
		iTween.MoveTo(gameObject, _hash);
	}
}
