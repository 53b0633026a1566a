/*
 * Drives a rocket-carrying enemy soldier that walks a pool of up to 20 patrol points and runs an
 * attack state machine against the player at each point. Update stops when the soldier is dead or
 * refilling, then calls moveToTargetPostion. That method either starts an iTween move to the
 * current point or, once RunEnd marks arrival, steps through roll, aim, fire and wait states. The
 * coroutines startAim, startShoot and HideRocketDelay advance that state after their delays and
 * choose the next point. A rocket is armed when attackState reads 4, announced by RPGTips and
 * launched from an animation event. AIRunPoint holds each point's data under many alias names.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using LitJson;

/// <summary>
/// Point index, point count, blood, target positions and the colour flags used below are inherited
/// members, not declared in this class.
/// </summary>
public class AIRocket : AILevelBasic
{

    /// <summary>
    /// Stops hide() from queueing a second delayed goToNextPos; it is cleared on every frame of a
    /// move.
    /// </summary>
    private bool hasHide = false;
    /// <summary>
    /// Set by addBoom; once true, Update stops running movement and attacks.
    /// </summary>
    private bool isReadyToRemove = false;
    public float speedMax;
    /// <summary>
    /// Holds the rolled aim time while ShootRocket forces a 0.1-second aim; startAim restores it
    /// after the rocket is armed.
    /// </summary>
    private float preShootTime;
    /// <summary>
    /// Player position captured by RPGTips; the rocket flies to this point, not to where the player
    /// is when it spawns.
    /// </summary>
    private Vector3 nowPlayerPostion = new Vector3(0, 0, 0);

    private EnemyAnimManager mAnimationModel;
    private bool isBeHit;
    /// <summary>
    /// Blocks Update while true; repick sets it and repickCallback clears it again within the same
    /// call.
    /// </summary>
    private bool isWaitForShoot;
    public AIGun gun;
    public LaserLineManger LC;

    public GameObject muzzleFlashFront;
    public GameObject RocketShootPoint;
    private bool iShooting;
    /// <summary>
    /// True once a rocket is armed; ShootRocket will not force another while it is set, and live()
    /// clears it.
    /// </summary>
    private bool iAiminging;
    public bool isRocket;
    public GameObject rocket;
    private init MainInit;
    //骨骼
    public GameObject RocketShooter;
    //狙击枪准镜
    public GameObject SniperGun;
    //颜色光效
    public GameObject RedEfect;
    public GameObject PurpleEfect;
    public GameObject GreenEfect;
    public GameObject GoldEfect;
    /// <summary>
    /// Set by ShootRocket; the next time state 2 runs it consumes the flag and restarts at -1
    /// instead of firing.
    /// </summary>
    private bool iSniperStart;
    /// <summary>
    /// Counts ordinary hits so weaker shots play a hit animation only on every second hit.
    /// </summary>
    private int hitNum;
    /// <summary>
    /// Seconds hide() waits before moving on to the next point.
    /// </summary>
    float delayTime = 2;
    /// <summary>
    /// Attack state at the current point: -1 rolls the attack, 1 aims, 2 fires, 0 waits for a
    /// coroutine to move it on.
    /// </summary>
    private int mAttackState = -1;
    /// <summary>
    /// Attack kind rolled for the point; -1 means the point has no attack and the soldier walks on.
    /// </summary>
    private int mThrowNum = -1;
    /// <summary>
    /// Seconds to hold the aim, rolled between SpaceTime[0] and SpaceTime[1].
    /// </summary>
    private float aimTime = -1f;
    /// <summary>
    /// Each aim adds 1, and startAim launches a rocket when it reads 4. The first aim of a rocket
    /// soldier takes it from 3 to 4 and fires a rocket. The launch resets it to 0, so later aims
    /// read 1, 2 and so on and fire plain shots.
    /// </summary>
    private int attackState = 3;
    /// <summary>
    /// Seconds to wait after firing before leaving the point, rolled between SpaceTime[2] and
    /// SpaceTime[3].
    /// </summary>
    private float shootTime = -1f;
    /// <summary>
    /// True when a new target point is set and its move tween has not been started yet.
    /// </summary>
    private bool isFirstFlag = true;
    
     public AIRocket()
     { }

    // Use this for initialization  
    void Awake()
    {
        startPostion = Vector3.zero;
        myTransform = transform;
        nowRunPostion = Vector3.zero;
        // Fixed pool of 20 points, so every point index used below must stay under 20.
        runPoints = new AIRunPoint[20];
        for (int i = 0; i < 20; i++)
        {
            runPoints[i] = new AIRunPoint();
        }
        mAnimationModel = GetComponent<RocketAnimator>();
        mTempVar = 0;
        MainInit = GameObject.Find("init").GetComponent<init>();
        init();
        AddColorEffect();
        gun = gameObject.GetComponent<AIGun>();
        // The soldier starts inactive until it is spawned.
        gameObject.SetActiveRecursively(false);
        muzzleFlashFront.SetActive(false);
    }

    void init()
    {
        shootingPlayerPos = GameObject.FindGameObjectWithTag("PlayerBody").transform;
        gameObject.SetActiveRecursively(false);
        muzzleFlashFront.SetActive(false);
        isRemove = false;
    }

    void AddColorEffect()
    {
        // Each glow is shown exactly when its flag is set; moveToTargetPostion calls this every
        // frame, so flag changes show at once.
        HideAllColorEffect();
        if (isRedProperty)
        {
            RedEfect.SetActive(true);
        }
        else
        {
            RedEfect.SetActive(false);
        }
        if (isPurpleProperty)
        {
            PurpleEfect.SetActive(true);
        }
        else
        {
            PurpleEfect.SetActive(false);
        }
        if (isGreenProperty)
        {
            GreenEfect.SetActive(true);
        }
        else
        {
            GreenEfect.SetActive(false);
        }
        if (isGoldProperty)
        {
            GoldEfect.SetActive(true);
        }
        else
        {
            GoldEfect.SetActive(false);
        }
    }

    void HideAllColorEffect()
    {
        RedEfect.SetActive(false);
        PurpleEfect.SetActive(false);
        GreenEfect.SetActive(false);
        GoldEfect.SetActive(false);
    }


    /// <summary>
    /// 设置燃烧持续
    /// </summary>
    /// <param name="t">燃烧持续时间</param>
    public void setBurnTime(float t)
    {
        BurnTime = t;
    }

    /// <summary>
    /// 获得燃烧持续时间
    /// </summary>
    /// <returns>燃烧持续时间</returns>
    public float getBurnTime()
    {
        return BurnTime;
    }

    /// <summary>
    /// 重生
    /// </summary>
    public void live()
    {

        iAiminging = false;
        glFuncion.Hide(this.gameObject, true);
        // Restarts from point 0. moveToTargetPostion does nothing while nowRunPostion is
        // Vector3.zero, so the first point must not be the origin.
        nowPoint = 0;
        nowRunPostion = runPoints[nowPoint].RunPoint;

    }

    // Update is called once per frame  
    //每帧刷新  
    void Update()
    {
        float bolPercent = 100f;
        if (my_data != null)
        {
            // This is the blood fraction of my_data.hp. The default 100 is used only when there is
            // no data.
            bolPercent = blood / my_data.hp;
        }
        if (bloodBar != null)
        {
            bloodBar.updateRefresh(bloodPos.position, bolPercent, (int)AILevel);
        }
        // The health bar keeps updating after death; only movement and attacks stop.
        if (isDead || isReadyToRemove)
        {
            return;
        }
        if (isWaitForShoot)
        {
            return;
        }
        moveToTargetPostion();
    }

    void goToPrePos()
    {

        // Steps back one point; at point 0 the index is clamped and the target is left as it was,
        // so no new move starts.
        nowPoint--;
        if (nowPoint < 0)
        {
            nowPoint = 0;
            return;
        }

        nowRunPostion = runPoints[nowPoint].RunPoint;
        isFirstFlag = true;
    }
    //向下个位置移动
    void goToNextPos()
    {
        if (nowPoint > TotalPoints - 1)
        {
            return;
        }
        nowPoint++;

        nowRunPostion = runPoints[nowPoint].RunPoint;
        // Raising isFirstFlag makes moveToTargetPostion start one tween toward the new point on
        // the next frame.
        isFirstFlag = true;
    }

    void SmoothRotate(Vector3 dir) //移动函数  
    {
        //计算对象应朝向方向的方向,距离增量,计算夹角方向向量  
        Quaternion newRotation = Quaternion.LookRotation(dir, Vector3.up);
        // Moves 15 × deltaTime of the way each call; at 60 fps that is 0.25 of the remaining angle
        // per frame.
        Quaternion fromRotation = Quaternion.Lerp(gameObject.transform.rotation, newRotation, 15 * Time.deltaTime);
        myTransform.rotation = fromRotation;//将对象逐渐向目标方向转动  
    }

    void refreshShootObj()
    {

    }

    /// <summary>
    /// 隐藏
    /// </summary>
    void hide()
    {
        if (!hasHide)
        {
            mAnimationModel.Hide(1);
            Invoke("goToNextPos", delayTime);
            hasHide = true;

        }
    }

    void addBoom()
    {
        // Stops Update from driving this soldier any further.
        isReadyToRemove = true;
        mAnimationModel.Place();
    }

    void DeadStop()
    {
        // iTween calls this on every update of the move, so the tween stops as soon as the soldier
        // is dead.
        if (isDead)
        {
            iTween.Stop(gameObject);
        }
    }

    void RunEnd()
    {
        // iTween completion handler: copying the target into prePostion switches
        // moveToTargetPostion from moving to attacking.
        prePostion = nowRunPostion;
        transform.position = nowRunPostion;
    }

    //根据移动终点判断朝向出生点  
    void moveToTargetPostion()
    {
        // Zero means no target; OnHit sets it on death.
        if (nowRunPostion == Vector3.zero)
        {
            return;
        }

        AddColorEffect();
        if (prePostion != nowRunPostion)
        {
            // The tween starts only once per target; later frames of the move only reset hasHide
            // and the muzzle flash.
            if (isFirstFlag)
            {
                isFirstFlag = false;

                Hashtable args = new Hashtable();
                args.Add("easeType", iTween.EaseType.linear);
                args.Add("speed", speedMax);
                // speed makes the move's duration depend on distance, and looktarget turns the
                // soldier toward the point while it moves.
                args.Add("looktarget", nowRunPostion);
                args.Add("loopType", "none");
                args.Add("position", nowRunPostion);
                args.Add("oncomplete", "RunEnd");
                args.Add("onupdate", "DeadStop");
                iTween.MoveTo(gameObject, args);

                move();
            }
            hasHide = false;

            muzzleFlashFront.SetActive(false);
        }
        else
        {
            // Guide checks run before the state machine, so ShootRocket can set attackState to 4
            // before an aim reads it.
            SniperTeXie();
            mTempVar = 0;


            if (mAttackState == -1)
            {
                muzzleFlashFront.SetActive(false);
                if (runPoints[nowPoint].AttackNum == 0)
                {
                    mThrowNum = -1;
                }
                else
                {
                    // Integer Random.Range excludes its upper bound, so AttackNum 3 picks index 0,
                    // 1 or 2. AttackNum must not exceed AttackKindArr's length.
                    mThrowNum = runPoints[nowPoint].AttackKindArr[UnityEngine.Random.Range(0, runPoints[nowPoint].AttackNum)];
                }
                // Float Random.Range includes both bounds; SpaceTime {1, 2, 0.5, 1} gives an aim
                // of 1–2 s and a wait after firing of 0.5–1 s.
                aimTime = UnityEngine.Random.Range(runPoints[nowPoint].SpaceTime[0], runPoints[nowPoint].SpaceTime[1]);
                shootTime = UnityEngine.Random.Range(runPoints[nowPoint].SpaceTime[2], runPoints[nowPoint].SpaceTime[3]);
                mAttackState = 1;
            }
            else if (mAttackState == 1)
            {
                muzzleFlashFront.SetActive(false);
                Quaternion rotation = Quaternion.LookRotation((shootingPlayerPos.position - transform.position).normalized);
                transform.rotation = rotation;
                {
                    // No attack means walk on. At the last point there is nowhere to go, so the
                    // error is logged and the state returns to -1, which rolls again next frame.
                    if (mThrowNum == -1)
                    {
                        if (nowPoint == TotalPoints - 1)
                        {
                            Debuger.LogError("最后一个点攻击方式不能为跑");
                            this.mThrowNum = 1;
                            mAttackState = -1;
                        }
                        else
                        {
                            goToNextPos();
                            mAttackState = -1;
                        }
                        return;
                    }
                    mAnimationModel.Aim(mThrowNum);
                    mAttackState = 0;
                    attackState++;
                    // State 0 holds until startAim sets 2 or arms a rocket.
                    StartCoroutine(startAim(aimTime));
                }
            }
            else if (mAttackState == 2)
            {
                // A pending forced rocket cancels this shot and starts over at -1.
                if (iSniperStart)
                {
                    iSniperStart = false;
                    mAttackState = -1;
                }
                else
                {
                    muzzleFlashFront.SetActive(true);
                    Quaternion shoot = Quaternion.LookRotation((shootingPlayerPos.position - transform.position).normalized);
                    transform.rotation = shoot;
                    mAnimationModel.Shoot(1);
                    // The flash stays for 0.3 s; startShoot then waits shootTime before leaving
                    // the point.
                    StartCoroutine(MuzzleDelayHide(0.3f));
                    StartCoroutine(startShoot(shootTime));
                    mAttackState = 0;
                }
            }
            else if (mAttackState == 0)
            {
                // While waiting, the soldier keeps facing the player, except after a rocket
                // launch, which resets attackState to 0.
                if (attackState != 0)
                {
                    Quaternion shoot = Quaternion.LookRotation((shootingPlayerPos.position - transform.position).normalized);
                    transform.rotation = shoot;
                }

            }


        }
    }

    //射击闪光延时隐藏
    [System.Diagnostics.DebuggerHidden]
    IEnumerator MuzzleDelayHide(float delay)
    {
        float waitTime = delay;
        yield return new WaitForSeconds(waitTime);
        muzzleFlashFront.SetActive(false);
    }

    void SniperTeXie()
    {
        // At the second-to-last point, step 33 opens the guide and becomes 34. For AIKind 6 the
        // step-34 check passes in the same call, so the guide opens twice and the step reaches 35.
        if (blood > 0 && GuiderManager.GuiderStep == 33)
        {
            if (nowPoint == TotalPoints - 2)
            {
                EventManager.GetInstance().dispath(EventKey.OPEN_UIGUIDER, bloodPos);
                GuiderManager.GuiderStep = 34;
            }
        }

        if (blood > 0 && GuiderManager.GuiderStep == 34)
        {
            if (nowPoint == TotalPoints - 2)
            {
                if (AIKind == 6f)
                {
                    EventManager.GetInstance().dispath(EventKey.OPEN_UIGUIDER, bloodPos);
                    GuiderManager.GuiderStep = 35;
                    UICamera.Dn = false;
                }
            }
        }
        ShootRocket();
    }


    void ShootRocket()
    {
        // At step 35 on the last point, an AIKind 6 soldier with no rocket armed gets attackState
        // 4 and a 0.1 s aim. This runs on every arrival frame, so 4 is set again until the aim
        // ends.
        if (blood > 0 && GuiderManager.GuiderStep == 35)
        {
            if (nowPoint == TotalPoints - 1)
            {
                if (AIKind == 6f)
                {

                    if (!iAiminging)
                    {
                        iSniperStart = true;
                        attackState = 4;
                        preShootTime = aimTime;
                        aimTime = 0.1f;
                        GuiderBehavior.targetTrans = gameObject.transform;
                    }
                }
            }
        }
    }


    [System.Diagnostics.DebuggerHidden]
    IEnumerator startAim(float delayAim)
    {
        RunAim();

        // Only plain shooters start the aim timer here; rocket soldiers get a 1.8 s timer when the
        // rocket is armed.
        if (!isRocket && bloodBar != null)
        {
            this.bloodBar.StartTimer(delayAim);
        }

        // gl.isRocket is a shared flag set by RPGTips; while it is set, the soldier is not turned
        // toward the player here.
        if (!gl.isRocket)
        {
            Quaternion shoot = Quaternion.LookRotation((shootingPlayerPos.position - transform.position).normalized);
            transform.rotation = shoot;
        }
        yield return new WaitForSeconds(delayAim);
        if (isRocket && attackState == 4)
        {
            if (bloodBar != null)
                this.bloodBar.StartTimer(1.8f);
            this.mAnimationModel.RocketShoot();
            attackState = 0;
            mAttackState = 0;
            iAiminging = true;
            // Restores the aim time that ShootRocket replaced with 0.1.
            aimTime = preShootTime;
            RPGTips();
        }
        else
        {
            mAttackState = 2;
        }

    }


    /// <summary>
    /// 发射火箭CD
    /// </summary>
    [System.Diagnostics.DebuggerHidden]
    IEnumerator HideRocketDelay()
    {
        // Started from the launch animation event; after 4 s the soldier aims again at the last
        // point or moves on.
        yield return new WaitForSeconds(4);

        if (nowPoint == TotalPoints - 1)
        {
            // State 1 reuses the attack kind already rolled and skips the roll in state -1.
            mAttackState = 1;
        }
        else
        {
            goToNextPos();
            mAttackState = -1;
        }


    }
    /// <summary>
    /// 准备发射火箭
    /// </summary>
    public void RPGTips()
    {
        gl.isRocket = true;
        if (AudioManger.Instance != null)
        {
            // The warning sound plays on the child named Bip01, which must exist.
            AudioManger.Instance.PlayGeneAudio(gameObject.transform.Find("Bip01").gameObject, AudioCfg.SystemAlarm.ROCKET_WARN, false, false, 1.0f, false);
        }
        nowPlayerPostion = shootingPlayerPos.position;
    }

    /// <summary>
    /// 火箭发射动画事件
    /// </summary>
    public void ShootRocketAnimCallBack()
    {
        // Spawned at RocketShootPoint with the soldier's facing, then sent to the position saved
        // by RPGTips.
        GameObject gb = (GameObject)Instantiate(rocket, RocketShootPoint.transform.position, transform.rotation);
        Projectile pj = gb.GetComponent<Projectile>();
        pj.owner = this.gameObject;
        pj.smoke.SetActive(true);
        pj.go(nowPlayerPostion, true);
        // Starts the 4 s wait before the soldier aims again or moves on.
        StartCoroutine("HideRocketDelay");
    }

    void RunAim()
    {
    }


    [System.Diagnostics.DebuggerHidden]
    IEnumerator startShoot(float delayShoot)
    {
        shoot();
        Quaternion rotation = Quaternion.LookRotation((shootingPlayerPos.position - transform.position).normalized);
        transform.rotation = rotation;

        yield return new WaitForSeconds(delayShoot);
        // The last point has nowhere further to go, so the soldier steps back one point. Its next
        // attack or walk sends it forward again, so it shuttles between the last two points.
        if (nowPoint == TotalPoints - 1)
        {
            goToPrePos();
            mAttackState = -1;
        }
        else
        {
            goToNextPos();
            mAttackState = -1;
        }

    }

    void startRun()
    {
        mAttackState = 1;
    }

    void shoot()
    {
        gun.RealShoot(3);
    }




    public override void repick()
    {
        // Because repickCallback clears the flag at once, the wait does not outlast this call.
        if (!isWaitForShoot)
        {
            isWaitForShoot = true;
            Debug.Log("恢复子弹数量");
            repickCallback();
        }
    }
    public override void repickCallback()
    {
        isWaitForShoot = false;
        gun.RepickCallBack();
    }


    private void move()
    {
        Quaternion shoot = Quaternion.LookRotation((nowRunPostion - transform.position).normalized);
        // Called once when a tween starts, so this is a single partial turn; iTween's looktarget
        // handles the rest of the facing.
        if (shoot != Quaternion.Euler(0, 30, 0))
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, shoot, Time.deltaTime * 5);


        }
        mAnimationModel.Run(1, mTempVar);
    }

    public override void hitCallback()
    {
        isBeHit = false;
    }

    //遇到伤害
    public void OnHit(ShootInfo hi)
    {
        if (isDead == true)
            return;

        hi.focusHit = true;
        OnHitEffect();
        // During guide step 35, an AIKind 6 soldier takes damage only from shots of Kind 4, but
        // the hit effect still plays.
        if (GuiderManager.GuiderStep == 35)
        {
            if (hi.Kind != 4)
            {
                if (AIKind == 6f)
                {
                    return;
                }
            }
        }
        blood -= hi.damage;
        if (blood <= 0)
        {
            mAttackState = 0;
            // Stops startAim, startShoot and HideRocketDelay, so no pending step moves or fires
            // after death.
            this.StopAllCoroutines();
            mAnimationModel.SetIsDead_Animator();
            mAnimationModel.AIDead_Anim = true;
            hi.kill_target = true;
            attackState = 0;
            // A head kill plays Dead(1); otherwise Kind 5 plays Dead(2) and any other kind plays
            // Dead(0).
            switch (hi.isHeadDead)
            {
                case true:
                    mAnimationModel.Dead(1);
                    break;
                default:
                    switch (hi.Kind)
                    {
                        case 5:
                            mAnimationModel.Dead(2);
                            break;
                        default:
                            mAnimationModel.Dead(0);
                            break;
                    }
                    break;
            }
            isDead = true;
            // A zero target stops moveToTargetPostion.
            nowRunPostion = Vector3.zero;
            isRemove = true;
            father.AIdead(this.gameObject, hi);
            SendAIAddProp();
            HideAllColorEffect();
            muzzleFlashFront.SetActive(false);
        }
        else
        {
            if (hi.isHeadDead)
            {
                if (hi.Kind == 1)
                {
                    mAnimationModel.HitHead();
                }
                else if (hi.isSuperShooter)
                {
                    mAnimationModel.HitHead();
                }
                else
                {
                    // hitNum is shared by head and body hits, so counts 1, 2, 3, 4 play the
                    // animation on 2 and 4 only.
                    hitNum++;

                    if (hitNum % 2 == 0)
                        mAnimationModel.HitHead();
                }
            }
            else
            {
                switch (hi.Kind)
                {
                    case 1:
                        mAnimationModel.Hited(2);
                        break;
                    default:
                        if (hi.isSuperShooter)
                        {
                            mAnimationModel.Hited(1);
                        }
                        else
                        {
                            hitNum++;

                            if (hitNum % 2 == 0)
                                mAnimationModel.Hited(1);
                        }
                        break;
                }
            }
            if (!isBeHit)
            {
                isBeHit = true;
            }
        }
    }
}

/// <summary>
/// Plain data for one patrol point. The properties below are aliases that read and write the same
/// few fields, so setting one changes all its aliases.
/// </summary>
public class AIRunPoint  //单个巡逻点属性  
{
    public Vector3 RunPoint;  //位置  
    public bool canHide1;  //朝向1  
    public bool canHide2;  //朝向2  
    public bool canHide3;  //朝向3  
    public bool canHide4; //朝向4  
    public float addInfo;  //参数，根据不同的环境，对应不同含义
    public int kind; //出巡逻点环境种类  
    /// <summary>
    /// Defaults to gl.MAXThrowKind entries; AIRocket picks only from the first AttackNum of them.
    /// </summary>
    public int[] AttackKindArr = new int[gl.MAXThrowKind];
    public int AttackNum;  //攻击种类数量  
    /// <summary>
    /// AIRocket reads indices 0 and 1 as the aim-time range and 2 and 3 as the wait after firing.
    /// </summary>
    public float[] SpaceTime = new float[4];//攻击动作1延时和2延时
    public int[] SmokeAni = new int[5];   //烟雾动画状态
    public int[] SmokeKind = new int[6];   //可以投的烟雾弹类型
    public float GrenadeTime;//手雷攻击延时时间
    public bool isGrenad;//是否巡逻点扔手雷
    public float dangerDist;//危险距离

    // 关卡路径表（AIFactory）和AILevelBasic对同一属性的叫法
    public ref Vector3 myUnityPostion { get { return ref RunPoint; } }
    /// <summary>
    /// Like myUnityPostion, this returns RunPoint by reference, so a caller can change its
    /// components in place.
    /// </summary>
    public ref Vector3 transform { get { return ref RunPoint; } }
    public Vector3 point { get { return RunPoint; } set { RunPoint = value; } }
    public int[] myAttckmode { get { return AttackKindArr; } set { AttackKindArr = value; } }
    public int attckMode { get { return AttackNum; } set { AttackNum = value; } }
    /// <summary>
    /// Array setters replace the array itself, not its contents.
    /// </summary>
    public float[] attckWaitTime { get { return SpaceTime; } set { SpaceTime = value; } }
    /// <summary>
    /// The hostage names map onto pointWaitTime and isCatch.
    /// </summary>
    public float hostageWaiteTime { get { return pointWaitTime; } set { pointWaitTime = value; } }
    public bool hostageCatchedFlag { get { return isCatch; } set { isCatch = value; } }
    public int[] parachuteKind = new int[6];   //空投物品种类
    public int[] BossAttachEvent = new int[6];   //BOSS事件
    public float DogEvent_OnattackWaitTime;   //狗攻击等待时间
    public int trackKind;   //点的种类
    public float[] sootAngle = new float[2];
    public float[] bodyPorSAngle = new float[2];
    public float[] runPointSAngle = new float[2];
    public float pointMoveSpeed;
    public int attckTimeKind;
    public float pointWaitTime;   //在该点等待的时间
    public bool isCatch;   //人质在该点被挟持

    public AIRunPoint()
    {
        
    }

    // The soldiers' names for the position, the attack kinds and their count; a walking-fire point is pointKind 1 (the sniper reads its aim window as SpaceTime, the dog has aimTime)
    public Vector3 mRunPosition { get { return RunPoint; } set { RunPoint = value; } }
    public Vector3 targetPos { get { return RunPoint; } set { RunPoint = value; } }
    public Vector3 position { get { return RunPoint; } set { RunPoint = value; } }
    public Vector3 runPoint { get { return RunPoint; } set { RunPoint = value; } }
    public int actionNum { get { return AttackNum; } set { AttackNum = value; } }
    public int countActionIndex { get { return AttackNum; } set { AttackNum = value; } }
    public int bpcnt { get { return AttackNum; } set { AttackNum = value; } }
    public int shootType { get { return AttackNum; } set { AttackNum = value; } }
    public int[] actionIds { get { return AttackKindArr; } set { AttackKindArr = value; } }
    public int[] actionIndexs { get { return AttackKindArr; } set { AttackKindArr = value; } }
    public int[] bptype { get { return AttackKindArr; } set { AttackKindArr = value; } }
    public int[] shootAnimArray { get { return AttackKindArr; } set { AttackKindArr = value; } }
    /// <summary>
    /// Read-only and true only when trackKind is 1; isAttackPoint below exposes the same field as
    /// an int.
    /// </summary>
    public bool isWalk { get { return trackKind == 1; } }
    // The dog's and the ground boss's names for the same point data
    public Vector3 positon { get { return RunPoint; } set { RunPoint = value; } }
    public int attachModeNumber { get { return AttackNum; } set { AttackNum = value; } }
    public int NextMoveNums { get { return AttackNum; } set { AttackNum = value; } }
    public int[] shootMode { get { return AttackKindArr; } set { AttackKindArr = value; } }
    public int[] m_n_NextMoveType { get { return AttackKindArr; } set { AttackKindArr = value; } }
    public int isAttackPoint { get { return trackKind; } set { trackKind = value; } }
    /// <summary>
    /// Maps to BossAttachEvent, and aimTime maps to the dog's wait time, not to SpaceTime.
    /// </summary>
    public int[] NextMoveTypeFirst { get { return BossAttachEvent; } set { BossAttachEvent = value; } }
    public float aimTime { get { return DogEvent_OnattackWaitTime; } set { DogEvent_OnattackWaitTime = value; } }
}
