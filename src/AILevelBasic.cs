/*
 * A base MonoBehaviour holds an enemy's health, state flags and a waypoint route, and runs its
 * life from spawn to removal. The route is filled slot by slot with AddPoint, and live() then
 * resets the AI to the first waypoint and loads its AIData by kind and level through the virtual
 * readAIData, which subclasses such as AIHostage replace. setBurnTime creates the hidden health
 * bar that showBloodBar later reveals and that drives the tutorial guide checks. On death,
 * deadCallback either pauses every AI (last-alive case) or starts HideAI, which hides the object
 * after a delay, disables its scripts and destroys its colliders. The many properties near the end
 * are aliases that read and write these same fields.
 */
using UnityEngine; 
using System.Collections;

public class AILevelBasic : MonoBehaviour {

	//下面是基础属性	  
	public float speedNow = 1;
	public float blood = 100;
	public int bullets = 0;
	public int waves = 0;
	public int Allwave = 0;
	
	public bool isDead = false;
	/// <summary>
	/// Index into runRoad of the waypoint being headed for; live() resets it to 0.
	/// </summary>
	public int nowPointIndex = 0;
	
	/// <summary>
	/// Count of filled runRoad slots. AddPoint writes at this index and then increments it, so it
	/// is also the next free slot.
	/// </summary>
	public int numbersOfPoint = 0;
	private int nowLevel  = 0 ;
	public AIRunPoint[] runRoad;
	public Transform [] ShootPoint;
	/// <summary>
	/// Position currently moved toward. AIHostage treats Vector3.zero here as having no target and
	/// does not move.
	/// </summary>
	public Vector3 nowRunPostion;
	/// <summary>
	/// Last waypoint position reached; AIHostage moves while this differs from nowRunPostion and
	/// handles the waypoint's wait once they match.
	/// </summary>
	public Vector3 prePostion;   
	public bool isWaitReturn = false; //熟在死亡的时候需要进行进一步的处理
	private AIGun aiGun;
	private GameObject gunObj;
	
	//--------------------    
	public Vector3 targetPostion = Vector3.zero;
	public bool isCatching = false; 
	public bool burningNow = false;  
    
	public bool isBombNow = false; 
    public bool isElecNow = false;
    
	public bool isRedProperty = false; 
	public bool isPurpleProperty = false; 
	public bool isGreenProperty = false;
	public bool isGoldProperty = false;
	public int[] ParachuteKind;

	public BloodBar bloodBar;  
	public string name;    
	public GameObject bloodObj;
	public float [] attckTime;
	public Transform myTransform;
	public Transform bloodPos;
	public GameObject GO_myCenterTransfrom;
	public float Burntime=0;
	public Transform shootingPlayerPos;
	public GameObject colliderBody;
	
	
	
	public AIFactory father;
    
	/// <summary>
	/// Set once the AI is removed by death or escape; addBlood does nothing while it is true.
	/// </summary>
	public bool isRemove = false;  
    
	public int headPoint;     
	public int deathPoint;
	/// <summary>
	/// AIKind and AILevel together form the key passed to AIDataManager.getData in live(), and
	/// AIKind also selects the bar style, death sound and the kinds excluded from a health bar.
	/// </summary>
	public float AILevel = 0;
	public float AIKind =0;

	public AIData my_data; 
	
	//owner func   
	private EnemyAnimManager animCtrol;
	//BOSSAnimCtrol for boss
	private BOSSAnimCtrol bossAnimCtrol;
    
    private RenZhiAnimCtrol myrenzhiAnimCtrol;
	/// <summary>
	/// Set by deadCallback when DataBank.lastAIStillLive keeps this AI from being hidden.
	/// </summary>
	public bool isWaitDead = false;

	//hit effect
	public Transform beHitPostion;

    public EnemyEffect enemyEffect;

    //for showing player
    public PlayerControl PlayCtro;

    public GameObject AIShadow;

    public float realRecordBlood;   

    // 各个敌人脚本对同一属性的叫法
    public AIRunPoint[] runPoints { get { return runRoad; } set { runRoad = value; } }
    public AIRunPoint[] points { get { return runRoad; } set { runRoad = value; } }
    public int nowPoint { get { return nowPointIndex; } set { nowPointIndex = value; } }
    public int offsetCountr { get { return nowPointIndex; } set { nowPointIndex = value; } }
    public int TotalPoints { get { return numbersOfPoint; } set { numbersOfPoint = value; } }
    public float mTempVar { get { return speedNow; } set { speedNow = value; } }
    public float BurnTime { get { return Burntime; } set { Burntime = value; } }
    public Transform transCache { get { return myTransform; } set { myTransform = value; } }
    public bool dead { get { return isDead; } set { isDead = value; } }
    public Vector3 startPostion;
    public Vector3 nullVector;
    public bool isBoss;
	// Use this for initialization
	void Start () {
		// The health bar follows the EnemyHUD's target when one exists; otherwise bloodPos keeps
		// its inspector value.
		if(gameObject.GetComponent<EnemyHUD>() != null)
			bloodPos = gameObject.GetComponent<EnemyHUD>().HUDTarget;

		animCtrol = GetComponent<EnemyAnimManager>();
		bossAnimCtrol = GetComponent<BOSSAnimCtrol>();
        enemyEffect = transform.GetComponent<EnemyEffect>();
        // Adding EnemyEffect when missing means AimTarget and OnHitEffect find one on any AI that
        // has passed Start.
        if(enemyEffect == null)
        {
            enemyEffect = transform.gameObject.AddComponent<EnemyEffect>();
        }

        myrenzhiAnimCtrol = GetComponent<RenZhiAnimCtrol>();

        // Requires an object tagged Player with a PlayerControl component in the scene.
        PlayCtro = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
        	
	}  

	/// <summary>
	/// Copies the point's values into the existing object in the next free slot, rather than
	/// storing the reference. runRoad must already hold an AIRunPoint at index numbersOfPoint
	/// (AIHostage's Awake allocates 20), and that slot's arrays must be at least as long as the
	/// source's, or the loops and CopyTo calls throw.
	/// </summary>
	public void AddPoint(AIRunPoint point) {	
		runRoad[numbersOfPoint].myUnityPostion.x = point.myUnityPostion.x;
		runRoad[numbersOfPoint].myUnityPostion.y = point.myUnityPostion.y;
		runRoad[numbersOfPoint].myUnityPostion.z = point.myUnityPostion.z;;
		for(int i=0;i<point.sootAngle.Length;i++) {
			runRoad[numbersOfPoint].sootAngle[i] = point.sootAngle[i];
		}
		for(int i=0;i<point.bodyPorSAngle.Length;i++) {
			runRoad[numbersOfPoint].bodyPorSAngle[i] = point.bodyPorSAngle[i];
		}
		runRoad[numbersOfPoint].pointMoveSpeed = point.pointMoveSpeed;
		for(int i=0;i<point.runPointSAngle.Length;i++) {
			runRoad[numbersOfPoint].runPointSAngle[i] = point.runPointSAngle[i];
		}
		runRoad[numbersOfPoint].attckTimeKind = point.attckTimeKind; 
		runRoad[numbersOfPoint].pointWaitTime = point.pointWaitTime;
		runRoad[numbersOfPoint].isCatch = point.isCatch;
		runRoad[numbersOfPoint].AttackNum = point.AttackNum;
		point.AttackKindArr.CopyTo(runRoad[numbersOfPoint].AttackKindArr, 0);
		point.SpaceTime.CopyTo(runRoad[numbersOfPoint].SpaceTime, 0);
		runRoad[numbersOfPoint].trackKind = point.trackKind;
		runRoad[numbersOfPoint].DogEvent_OnattackWaitTime = point.DogEvent_OnattackWaitTime;
		point.BossAttachEvent.CopyTo(runRoad[numbersOfPoint].BossAttachEvent, 0);
		numbersOfPoint++;
	}
	
	//read ai data from db
	public virtual void readAIData() {  
        Debuger.Log("AILEVELBASIC_readAIData");
		// Base health plus a DataBank share of it; the multiplication runs before the division.
		// Example: base 100, extblood 20, evblood 100 gives 100 + 20*100/100 = 120.
		blood = my_data.blood + DataBank.extblood * my_data.blood / DataBank.evblood;
        // Keeps the scaled starting health after hits start lowering blood.
        realRecordBlood = blood;
        Debuger.Log("blood=" + blood);

		bullets = (int)my_data.bullet;
		speedNow = my_data.moveSpeed;

        Debuger.Log("move_speed=" + speedNow);
	}     
	
	public void AimTarget()
	{
		if(enemyEffect != null)
		{
			enemyEffect.ShowHitEffect(EnemyEffect.EHitConst.EHC_AIMED);
		}
	}
	public void OnHitEffect()
	{
		if(enemyEffect != null)
		{
			enemyEffect.ShowHitEffect(EnemyEffect.EHitConst.EHC_BEHIT);
		}
	}
	              
	/// <summary>
	/// Builds the bar from the UI template, lets BloodBar set it up with the kind and property
	/// colour, then leaves it inactive until showBloodBar.
	/// </summary>
	private void initBloodObj()
	{
		//设置掉血对象
		GameObject temp = Instantiate(UIManage.bloodBarTemplate) as GameObject;
		temp.SetActive(true);		
		bloodBar = temp.AddComponent<BloodBar>();  
		bloodBar.initShow((int)AIKind,HandleBloodColor());   
		temp.SetActive(false);		
	}

	/// <summary>
	/// The first set property wins: red, then purple, green, gold, else white. The purple colour is
	/// (1, 0, about 0.95, 1).
	/// </summary>
	private Color HandleBloodColor()
	{
		if(isRedProperty)
			return Color.red;
		if(isPurpleProperty)
			return new Color(255f / 255f, 0, 242f / 255f, 255f / 255f);
		if(isGreenProperty)
			return Color.green;
		if(isGoldProperty)
			return Color.yellow;
		return Color.white;
	}

	/// <summary>
	/// Without a bar (for instance before setBurnTime, or for the excluded kinds) neither the aim
	/// effect nor the guide check runs.
	/// </summary>
	public void showBloodBar()
	{
		if(bloodBar != null) {
			bloodBar.showBloodBar(); 
			AimTarget();
			CheckAimGuide();
		}
	}

	/// <summary>
	/// Acts only while a guide runs and this AI's transform is the guide's current aim target.
	/// </summary>
	private void CheckAimGuide()
	{
		if(!GuiderManager.isGuiding)
			return;
		// Step 22 completes on aiming and clears the target, so the event is dispatched once.
		if(GuiderManager.guideIndexFlag == 22)
		{
			if(GuiderBehavior.s_curAimAI != null)
			{
				if(GuiderBehavior.s_curAimAI == this.transform)
				{
					EventManager.GetInstance().dispath(EventKey.PLAYER_AIM_AI_OK,null, 0);
					GuiderBehavior.s_curAimAI = null;
				}
			}
		}
		else if(GuiderManager.guideIndexFlag == 38)
		{
			if(GuiderBehavior.s_curAimAI != null)
			{
				if(GuiderBehavior.s_curAimAI == this.transform)
				{
					EventManager.GetInstance().dispath(EventKey.GUIDE_GUIDE_AI_APPEAR_OK, null, 0);
					EventManager.GetInstance().dispath(EventKey.DOUDONG_SEC_FINISH, null, 0);
				}
			}
		}
		else
		{
			if(GuiderBehavior.s_curAimAI != null)
			{
				if(GuiderBehavior.s_curAimAI == this.transform)
				{
					// The remaining steps need the AI to have reached its last waypoint and
					// stopped (speedNow exactly 0).
					if(nowPointIndex >= numbersOfPoint-1 && speedNow == 0)
					{
						if(GuiderManager.guideIndexFlag == 8 || GuiderManager.guideIndexFlag == 28)
						{
							EventManager.GetInstance().dispath(EventKey.SHOW_BIG_PROPS,null, 0);
							UICamera.lockFlag = true;         
							// Step 28 moves on to 29, which also keeps the check below for 11/30
							// from matching in the same call.
							if(GuiderManager.guideIndexFlag == 28)
							{
								GuiderManager.guideIndexFlag = 29;
							}
							GuiderBehavior.s_curAimAI = null;
						}
						if(GuiderManager.guideIndexFlag == 11 || GuiderManager.guideIndexFlag == 30)  //添加一个引导，第二波的BOSS
						{
							EventManager.GetInstance().dispath(EventKey.GUIDER_OPEN_CHOOSE_GUN, null, 0);
							UICamera.lockFlag = true;
							if(GuiderManager.guideIndexFlag == 30)
							{
								GuiderManager.guideIndexFlag = 31;
							}
							GuiderBehavior.s_curAimAI = null;
						}
					}
				}
			}
		}
		
	}

	/// <summary>
	/// Besides storing the burn time, this is where the health bar is created, so it must run
	/// before showBloodBar can show anything.
	/// </summary>
	public void  setBurnTime(float burnTime) {
		Burntime = burnTime;

        // Kinds 11 to 13 and 15 return before a bar is built and so never get one.
        if (this.AIKind >= 11 && this.AIKind <= 13)
        {
            return;
        }
        if (this.AIKind == 15)
        {
            return;
        }
		initBloodObj(); 

	}
	public float getBurnTime() {				
		return Burntime;
	}
	
	public void noShootModeOnlyRun() {
	}
	
	//ai init when change model
	public virtual void live(){  
		
		if(gameObject.GetComponent<Animator>())
			gameObject.GetComponent<Animator>().enabled = true;
		
		glFuncion.Hide(gameObject,true);
		nowPointIndex = 0;				
		nowRunPostion = runRoad[nowPointIndex].myUnityPostion;
		my_data = AIDataManager.getData(new Vector2(AIKind,AILevel));		 
		readAIData();     
		// Three timings from the data: attack speed, move time and use time, in that order.
		attckTime = new float[3];
		
		attckTime[0] = my_data.attackSpeed;
		attckTime[1] = my_data.moveTime;
		attckTime[2] = my_data.userTime;
		
		if(bloodBar != null)
			bloodBar.ShowAllInfo(false);

	}   

	/// <summary>
	/// The addBlood argument is not read. Healing is a fixed 3/5 of the data's maximum, clamped to
	/// that maximum, and res is the amount actually added. Example: max 100, blood 70: 60 is added,
	/// blood 130 is clamped to 100 and res becomes 60 - 130 + 100 = 30.
	/// </summary>
	public virtual void addBlood(int addBlood, GameObject effectObj) {

		if (my_data == null)
			return;          
		
		//isrenzhi killer,not repick
		if(!isRemove)
		{			
			float tempAddBlood = my_data.blood * 3 / 5.0f;
			int res = (int)tempAddBlood;
			
			blood += tempAddBlood;
		    if (blood >= my_data.blood)
		    {
			 res = res - (int)blood + (int)my_data.blood;			
		    blood = my_data.blood;		
			}


			// The actual gain goes to every SosAddBlood handler on this object.
			base.gameObject.SendMessage("SosAddBlood", res);

			// The effect copy is destroyed after one second; kind 7 gets none.
			if (effectObj != null&&this.AIKind!=7)
			{
				GameObject effect = Instantiate(effectObj, transform.position, Quaternion.Euler(Vector3.zero)) as GameObject;
				Destroy(effect, 1.0f);				
			}			
		}
	}
	
	//
	public virtual void repick() {
	}
	public virtual void repickCallback(){
	}
	
	public void delBloodBar() {		
		if(bloodBar!=null){
		 	Destroy(bloodBar.gameObject);
		}
	}
	//isStop = ture is stop
	public virtual void SetSlow_EAM(bool isStop)
	{
		Debuger.Log("状态为"+isStop);       

        if (transform.CompareTag("BOSS"))
        {
            bossAnimCtrol.PauseAnim(isStop);
        }
        else if (transform.CompareTag("RenZhi"))
        {
            myrenzhiAnimCtrol.PauseAnim(isStop);
        }      
        else
        {
            animCtrol.PauseAnim(isStop);
        }
	}          
	
        public void deadCallback(){

		if (AudioManger.Instance != null)
		{
			AudioManger.Instance.PlayGeneAudio(gameObject, AudioCfg.GetDeadSound((int)AIKind), false,true);  
		}

		// While DataBank.lastAIStillLive is set the body stays: the bar is removed, every AI is
		// paused through the factory, and HideAI never starts for this call.
		if(DataBank.lastAIStillLive)
		{
			Debuger.Log("不能死,你是最后一个");
			isWaitDead = true;    
			delBloodBar();   
			father.setAllAIPauesStates(true);
			return;
		}
		// The bar is destroyed at once while the body lingers for HideAI's delay.
		StartCoroutine(HideAI());
		if (bloodBar != null)
		    Destroy(bloodBar.gameObject);	

	} 
	//隐藏残留
	IEnumerator HideAI()
	{
		// Bosses stay visible three seconds after death and others two, giving the death animation
		// time to play.
		if (transform.CompareTag("BOSS"))
		   yield return new WaitForSeconds(3.0f);            
		else
           yield return new WaitForSeconds(2.0f);
		
		//隐藏角色，关闭脚本
		glFuncion.Hide(gameObject, false);  
		ClearScripts();
		//销毁碰撞体
		if(this.bloodBar!=null)
		{
			this.bloodBar.gameObject.SetActive(false);
		}
		// Destroying every collider in the hierarchy stops the hidden body from taking further
		// hits.
		Collider [] colliders = gameObject.GetComponentsInChildren<Collider>();
		foreach (var collider in colliders)
		{
			Destroy(collider);
		}  

        
		
	}    
	public virtual void hitCallback(){
	}    
	
	//when die we have pro occur
	public virtual void  SendAIAddProp() {
		// Each set property raises its own DataBank flags, so an AI with several properties sets
		// several pairs. Gold sets none.
		if(isRedProperty) {
			DataBank.recordIsTroll = true;
			DataBank.isRed = true;
		}
        if (isPurpleProperty) {
			DataBank.isPuzzle = true;
			DataBank.isPurple = true;
		}
		if(isGreenProperty) {
			DataBank.isSpeedUP = true;
			DataBank.isGreen = true;
		}				
	}    


    public void ClearScripts()
    {
        // Includes inactive children. Each object holding a MonoBehaviour, this one included, has
        // a script disabled and is deactivated, so the whole hierarchy ends up inactive.
        MonoBehaviour[] components = gameObject.GetComponentsInChildren<MonoBehaviour>(true); //先销毁其他；
        for (int i = 0; i < components.Length; i++) //隐藏其他相关联对象；
        {
            var ctrl = components[i].GetComponent<MonoBehaviour>();
            ctrl.enabled = false;
            components[i].gameObject.SetActive(false);
        }
    }
	

    // The rifleman's, machine gunner's, medic's and sniper's names for the route, its index and length, speed, transform, burn time, dead flag and spare vector
    public AIRunPoint[] runPointList { get { return runRoad; } set { runRoad = value; } }
    public AIRunPoint[] runPointsQueue { get { return runRoad; } set { runRoad = value; } }
    public AIRunPoint[] runpoints { get { return runRoad; } set { runRoad = value; } }
    public AIRunPoint[] nowRunInfo { get { return runRoad; } set { runRoad = value; } }
    public int nowRunIndex { get { return nowPointIndex; } set { nowPointIndex = value; } }
    public int currRunIndex { get { return nowPointIndex; } set { nowPointIndex = value; } }
    public int curRunPosIndex { get { return nowPointIndex; } set { nowPointIndex = value; } }
    public int nowPathIndex { get { return nowPointIndex; } set { nowPointIndex = value; } }
    public int runPathNum { get { return numbersOfPoint; } set { numbersOfPoint = value; } }
    public int countRunPoints { get { return numbersOfPoint; } set { numbersOfPoint = value; } }
    public int TotalRunPosNum { get { return numbersOfPoint; } set { numbersOfPoint = value; } }
    public int runPointCount { get { return numbersOfPoint; } set { numbersOfPoint = value; } }
    public float _nowRunSpeed { get { return speedNow; } set { speedNow = value; } }
    public float passby_anim_speed { get { return speedNow; } set { speedNow = value; } }
    public float run_speed { get { return speedNow; } set { speedNow = value; } }
    public float rushSpeedHosting { get { return speedNow; } set { speedNow = value; } }
    public Transform mTran { get { return myTransform; } set { myTransform = value; } }
    public Transform ThisTransform { get { return myTransform; } set { myTransform = value; } }
    public Transform selfTransform { get { return myTransform; } set { myTransform = value; } }
    public float burnTime { get { return Burntime; } set { Burntime = value; } }
    public float burntime { get { return Burntime; } set { Burntime = value; } }
    public float Burn_Life { get { return Burntime; } set { Burntime = value; } }
    public float burnTimeLeft { get { return Burntime; } set { Burntime = value; } }
    public bool isAIDead { get { return isDead; } set { isDead = value; } }
    public bool isdead { get { return isDead; } set { isDead = value; } }
    /// <summary>
    /// direction, shootingPosition and runStartPostion all share startPostion, so a write through
    /// any one changes the others.
    /// </summary>
    public Vector3 direction { get { return startPostion; } set { startPostion = value; } }
    public Vector3 shootingPosition { get { return startPostion; } set { startPostion = value; } }
    public Vector3 runStartPostion { get { return startPostion; } set { startPostion = value; } }
    /// <summary>
    /// isCatchContactable is the catching flag itself.
    /// </summary>
    public bool isCatchContactable { get { return isCatching; } set { isCatching = value; } }
    // The dog's, bomber's, animals' and bosses' names for the same route, speed, transform, burn time and dead flag
    public AIRunPoint[] shellPosition { get { return runRoad; } set { runRoad = value; } }
    public AIRunPoint[] way { get { return runRoad; } set { runRoad = value; } }
    public AIRunPoint[] nextRunPoint { get { return runRoad; } set { runRoad = value; } }
    public AIRunPoint[] m_run_position { get { return runRoad; } set { runRoad = value; } }
    public int nowRunPostionIndex { get { return nowPointIndex; } set { nowPointIndex = value; } }
    public int nowRunPostion_idx { get { return nowPointIndex; } set { nowPointIndex = value; } }
    public int nowRunPostionCount { get { return nowPointIndex; } set { nowPointIndex = value; } }
    public int runPointIndexMax { get { return numbersOfPoint; } set { numbersOfPoint = value; } }
    public int Way_Num { get { return numbersOfPoint; } set { numbersOfPoint = value; } }
    public int NowRunPointsCount { get { return numbersOfPoint; } set { numbersOfPoint = value; } }
    public float runSpeed { get { return speedNow; } set { speedNow = value; } }
    public float speed { get { return speedNow; } set { speedNow = value; } }
    /// <summary>
    /// dir, pre_player_pos and g_Vec3_NextmovePos all share targetPostion.
    /// </summary>
    public Vector3 dir { get { return targetPostion; } set { targetPostion = value; } }
    public Vector3 pre_player_pos { get { return targetPostion; } set { targetPostion = value; } }
    public Vector3 g_Vec3_NextmovePos { get { return targetPostion; } set { targetPostion = value; } }
    public Transform ctransform { get { return myTransform; } set { myTransform = value; } }
    public Transform tr { get { return myTransform; } set { myTransform = value; } }
    public Transform m_OwnTransform { get { return myTransform; } set { myTransform = value; } }
    public float burnOffTime { get { return Burntime; } set { Burntime = value; } }
    /// <summary>
    /// AIStart and isBreak are isDead, so setting either to true marks the AI dead, and AIHostage's
    /// Update then stops moving it.
    /// </summary>
    public bool AIStart { get { return isDead; } set { isDead = value; } }
    public bool isBreak { get { return isDead; } set { isDead = value; } }
    public float RunToOtherKind;
}
