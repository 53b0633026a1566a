using UnityEngine;
using System.Collections;

/// <summary>
/// Hostage enemy that walks the route in runRoad, may crouch at waypoints, and ends the round with
/// a loss condition when its health reaches zero.
/// </summary>
public class AIHostage : AILevelBasic
{

	public float speedMax = 0;
	private RenZhiAnimCtrol myAnimCtrol;
	private Animator animator;
	// Use this for initialization
	void Awake ()
	{
		targetPostion = Vector3.zero;
		myTransform = transform;
		nowRunPostion = Vector3.zero;
		// Fixed 20 slots, because AddPoint writes into existing entries by index and never
		// allocates; a route longer than 20 points would run past the end.
		runRoad = new AIRunPoint[20];
		for(int i=0;i<20;i++) {
			runRoad[i] = new AIRunPoint();
		}
		myAnimCtrol = GetComponent<RenZhiAnimCtrol>();
		speedNow = 0;
		isRemove=false;
		animator = transform.GetComponent<Animator>();
		
	}
	
	public void live(){
		
		glFuncion.Hide(gameObject,true);
		nowPointIndex = 0;  			
		nowRunPostion = runRoad[nowPointIndex].myUnityPostion;

		
	}
	public override void readAIData ()
	{
		blood = my_data.blood; 
		bullets = (int)my_data.bullet;
		speedNow = my_data.moveSpeed;

	}
	// Update is called once per frame
	void Update(){
		// Fraction of health left, e.g. 30 of 120 gives 0.25; the 100 is only used while my_data
		// is null.
		float aimBlood = 100;  
		if(my_data != null)
			aimBlood = (float)blood/(float)my_data.blood;  
		if(bloodBar != null)
			bloodBar.updateRefresh(bloodPos.position, aimBlood, (int)AILevel);
		// The health bar keeps following even after death; only movement stops.
		if(isDead)
		{
			return; 
		}
		moveToTargetPostion();
	} 
	public void CatherDeadRunAgain()
	{
		myAnimCtrol.CatherDeadRun ();
		goToNextPos ();
	}
	private void goToNextPos () {
		// After the last waypoint the hostage is gone: reported with part 6 as an animal's escape
		// (TreatMonster), which is not counted a kill, and without the loss that OnHit sets.
		if(nowPointIndex < numbersOfPoint -1) {
			nowPointIndex++;
			PlayerHostageSound();
			nowRunPostion = runRoad[nowPointIndex].myUnityPostion;
		}
		else {
			blood = 0;
			isDead = true;
			isRemove=true;
			ShootInfo info = new ShootInfo();
			info.shootPart = 6;
			info.mKind = ATKKind.TreatMonster;
			father.AIdead(gameObject, info);
			gameObject.SetActive(false);
		}
	}
	void PlayerHostageSound(){
		// Range(1,100) with ints returns 1..99, so values 1..9 give about a 9-in-99 chance of a
		// cry per waypoint.
		int index = UnityEngine.Random.Range(1,100);
		if(index<10&& AudioManger.Instance!=null)
		{
			AudioManger.Instance.PlayGeneAudio(gameObject,AudioCfg.Player.Hostage,false,false,1.0f,false);
			return;
		}
	}
	
	void SmoothRotate(Vector3 forward)  
	{  
		//四元数  
		Quaternion rotation = Quaternion.LookRotation(forward,Vector3.up);
		rotation = Quaternion.Lerp(transform.rotation,rotation,15*Time.deltaTime);
		myTransform.rotation = rotation;
	}
	
	//move to target;
	private void moveToTargetPostion () {
		// A zero target means no route has been set yet, so the hostage stays put.
		if(nowRunPostion == Vector3.zero) 
			return ;
		if(prePostion != nowRunPostion ) {
			// Arrival means within 0.5 units; prePostion then equals the target, and the next
			// frame takes the wait-or-advance branch.
			if(Vector3.Distance(transform.position,nowRunPostion)<0.5f) {
				prePostion = nowRunPostion;
			}
			move ();	 
			speedNow = speedMax;
			
		}
		else {
			
			//wait ,or goTo nextPostion
			AIRunPoint nowPoint = runRoad[nowPointIndex];
			// This branch runs every frame while the hostage stays at the waypoint; the wait starts
			// once per waypoint.
			if(nowPoint.pointWaitTime  > 0) {
				if(waitIndex == nowPointIndex)
					return;
				waitIndex = nowPointIndex;
				myAnimCtrol.SquatBaoTou();
				StartCoroutine(waitFor(nowPoint.pointWaitTime));   
			}
			else {
				goToNextPos();
			}
		}
	}
	public bool NowCanCatched()
	{
		if (nowPointIndex >= 0 && nowPointIndex < runRoad.Length)
			return runRoad[nowPointIndex].isCatch;
		return false;
	}
	int waitIndex = -1;
	IEnumerator  waitFor(float waitTime) {
		int index = nowPointIndex;
		yield return new WaitForSeconds(waitTime);
		// isWaitReturn blocks moving on when the wait ends, and so does an earlier move on (the
		// captor's death).
		if(!isWaitReturn && index == nowPointIndex)
		{
			goToNextPos();
		}
	}
	private void move ()  {
		Quaternion tempSpeed = Quaternion.LookRotation((nowRunPostion- transform.position).normalized);   
		// Turns toward the target smoothly at a rate of 5 per second rather than snapping to it.
		if (tempSpeed != Quaternion.Euler(0, 30, 0))
		{
			transform.rotation = Quaternion.Lerp(transform.rotation, tempSpeed, Time.deltaTime * 5);    
		}
		myAnimCtrol.Run();				    	
		   
	} 
	public void OnHit(ShootInfo info)
	{
		if(isDead)
			return; 
		if(info.toTransform == null || !info.toTransform.tag.Equals("Player"))
			return ;
		if(my_data == null)
			return;
		int tHurt=0;   
		
		if(info.shootPart == 0)
		{
			// Only head and body hits subtract reduceHurt; legs and arms only scale by their rate.
			tHurt=(int)((info.hurt-my_data.reduceHurt)*my_data.headRate);
		}
		if(info.shootPart == 1)
		{
			tHurt=(int)((info.hurt-my_data.reduceHurt)*my_data.bodyRate);
		}
		if(info.shootPart == 2)
		{
			tHurt=(int)((info.hurt)*my_data.legRate);
		}
		if(info.shootPart == 3)
		{
			tHurt=(int)((info.hurt)*my_data.armRate);
		}
		// Health drops by the raw info.hurt, so the tHurt values above do not change the damage
		// taken.
		blood -= info.hurt;  
		OnHitEffect();  
		if(blood <= 0) {
			isDead = true;
			myAnimCtrol.Dead();
			isRemove=true;
			father.AIdead(gameObject, info);
			// Killing a hostage loses the level, for its reason (人质死亡), as the bomb's blast does for its own.
			DataBank.toWinCondition = 1;
			gl.failReason = 1;
			gl.basePanelState = -1;
			DataBank.iissIDDead = -1;
		}
	}
}
