/*
 * Moves a dog enemy along its waypoints and bites the player from marked attack points. live
 * resolves the dog's stats and separates the attack points from the run route. Update then calls
 * moveToTargetPostion every frame; it walks toward the target and, on arrival, steps ShootStatus
 * through choosing a mode (-1), aiming (1), waiting (0) and attacking (2). The startAim and
 * startShoot coroutines advance the state after their delays. startShoot sends OnHit to the player
 * and then moves the dog to the attack point chosen by the player's nowHideIndex.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AIDog : AILevelBasic
{

    //站立状态 
    //===============================================================新状态参数
    private int ShootStatus;
    /// <summary>
    /// -1 means the waypoint has no attack modes, and the dog runs on to the next one.
    /// </summary>
    private int shootMode;
    private float attackPointAimTime;
    private DogAnimatorCtrol dm1;
    private float[] attackTimes;
    /// <summary>
    /// Holds the randomly chosen att_time value, which startShoot uses as a multiplier of cd_skill
    /// for its pause rather than as damage.
    /// </summary>
    private float thisAttackDamage;
    /// <summary>
    /// Indices of waypoints marked 1, in route order; slots at or past attackPlayerPointMax stay 0.
    /// </summary>
    private int[] isAttackPlayerPoint;
    private int attackPlayerPointMax;
    private float lastAttackTime;
    private int[] isAttackHostagePoint;
    private int attackHostagePointMax;
    private PlayerControl playerControl;
    public ShootInfo shootIF;
    /// <summary>
    /// Stops the hit animation from restarting until OnHitCallback clears the flag.
    /// </summary>
    private bool isHited;
    /// <summary>
    /// Target run speed; it also sets the arrival radius, because RunSpeedAdjust serves as both.
    /// </summary>
    private float dogMoveSlowSpeed = 1;

    /// <summary>
    /// Only logs the requested state; the dog's speed is not changed here.
    /// </summary>
    public override void SetSlow_EAM(bool dmSlow)
    {
        Debuger.Log("状态为" + dmSlow);
    }
    private void Awake()
    {
        dir = Vector3.zero;
        ctransform = transform;
        nowRunPostion = Vector3.zero;
        shellPosition = new AIRunPoint[20];
        isAttackPlayerPoint = new int[20];
        isAttackHostagePoint = new int[20];
        for (int i = 0; i < 20; i++)
        {
            shellPosition[i] = new AIRunPoint();
        }
        dm1 = GetComponent<DogAnimatorCtrol>();
        runSpeed = 0;
        // An object named init and objects tagged PlayerBody and Player must exist at Awake, or
        // these lookups throw.
        init initScript = GameObject.Find("init").GetComponent<init>();
        shootingPlayerPos = GameObject.FindGameObjectWithTag("PlayerBody").transform;
        isRemove = false;
        attackTimes = new float[3];
        shootIF = new ShootInfo();
        shootIF.to = gameObject;
        playerControl = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
        ShootStatus = -1;
    }

    public override void live()
    {
        glFuncion.Hide(gameObject,true);
        if (bloodBar != null)
            bloodBar.gameObject.SetActive(true);
        nowRunPostionIndex = 0;
        // Must run before the first target is read, because it also shortens runPointIndexMax.
        getTheSpcPoint();//工作点的初始化
        nowRunPostion = shellPosition[nowRunPostionIndex].positon;
        // Returns null if no row matches, and the att_time reads below would then throw.
        my_data = AIDataManager.getData(new Vector2(AIKind, AILevel));
        readAIData();
    //=================================================================新引用
        attckTime = new float[3];
        attckTime[0] = my_data.att_time1;
        attckTime[1] = my_data.att_time2;
        attckTime[2] = my_data.att_time3;
    }

    /// <summary>
    /// 初始化各种工作的点
    /// 被攻击的状态为2，攻击的状态为1
    /// </summary>
    void getTheSpcPoint()
    {
        // Scans runPointIndexMax + 1 points, then subtracts the attack points so goToNextPos never
        // walks onto them. This only works when they sit at the end: runPointIndexMax 6 with
        // points 5 and 6 marked 1 gives isAttackPlayerPoint {5, 6} and a run route of 0 to 4.
        for (int i = 0; i < runPointIndexMax + 1; i++)
        {
            Debuger.Log("点的种类为" + shellPosition[i].isAttackPoint);
            if (shellPosition[i].isAttackPoint == 1)
            {
                isAttackPlayerPoint[attackPlayerPointMax] = i;
                attackPlayerPointMax++;
            }
            if (shellPosition[i].isAttackPoint == 2)
            {
                isAttackHostagePoint[attackHostagePointMax] = i;
                attackHostagePointMax++;
            }
        }
        Debuger.Log("attackPlayerPointMax=" + attackPlayerPointMax);
        Debuger.Log("attackHostagePointMax=" + attackHostagePointMax);
        runPointIndexMax = runPointIndexMax - attackPlayerPointMax - attackHostagePointMax;
        Debuger.Log("runPointIndexMax=" + runPointIndexMax);
        
    }
    private void Update()
    {
        //刷新血条
        float hpRate = blood / 100f;
        if (bloodBar != null && blood >= 0)
        {
            bloodBar.updateRefresh(bloodPos.position, hpRate, (int)AILevel);
        }
        if (isDead)
        {
            return;
        }
        moveToTargetPostion();
    }

    private void goToAttackPos()
    {
        if (attackPlayerPointMax > 0)
        {
            // nowHideIndex picks the nth attack point. An index at or past attackPlayerPointMax
            // reads an unfilled slot and sends the dog to waypoint 0. With no attack points at
            // all, the target is left unchanged.
            nowRunPostionIndex = isAttackPlayerPoint[playerControl.nowHideIndex];
            nowRunPostion = shellPosition[nowRunPostionIndex].positon;
        }
    }

    private void goToNextPos()
    {
        if (nowRunPostionIndex > runPointIndexMax - 1)
        {
            return;
        }
        nowRunPostionIndex++;
        nowRunPostion = shellPosition[nowRunPostionIndex].positon;
    }

    private void move()
    {
        Quaternion aimRotation = Quaternion.LookRotation((nowRunPostion - transform.position).normalized);
        if (aimRotation != Quaternion.Euler(0, 30, 0))//解决脚本控制transform旋转能看到闪屏的问题
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, aimRotation, Time.deltaTime * 5F);
        }
        dm1.Run(runSpeed);
    }

    /// <summary>
    /// 新状态判定
    /// <para>各个状态的数值</para>
    ///<para> -1   初始状态,0   只是站立，1   瞄准，2   开枪，3     被击杀</para>
    /// </summary>
    private void moveToTargetPostion()
    {
        if (nowRunPostion == Vector3.zero)//如果目标点为零
        {
            return;
        }
        //如果到目的点时，走下一个点
        if (prePostion != nowRunPostion)
        {
            // The arrival radius is the current speed. Arrival copies the target into prePostion,
            // which selects the else branch on the next frame.
            if (Vector3.Distance(transform.position, nowRunPostion) < dm1.RunSpeedAdjust)
            {
                prePostion = nowRunPostion;
                Debuger.Log("开始换一个点");
            }
            move();
            // Lerp clamps t to 1, so once Time.time passes one second the speed jumps straight to
            // dogMoveSlowSpeed; at Time.time 0.5, starting from 0, it would be 0.5.
            runSpeed = Mathf.Lerp(runSpeed, dogMoveSlowSpeed, Time.time);
            dm1.RunSpeedAdjust = runSpeed;
        }
        else
        {
            runSpeed = 0.0f;
            dm1.RunSpeedAdjust = runSpeed;
            if (ShootStatus == -1)//初始状态
            {
                Debuger.Log("初次的射击状态");
                //======================================================射击选择
                //点分类：射击形式0：runAndShoot，1：standAndShoot，2：run 
                //警惕：射击形式0：idle，1：waihouIdle，2：yuanyuanIdle
                //射击形式：0：直射，1：曲射，2：出杆射
                //状态：0：待机状态，1：瞄准状态，2：射击状态
                if (shellPosition[nowRunPostionIndex].attachModeNumber == 0)
                {
                    Debuger.Log("射击状态为0");
                    shootMode = -1;
                }
                else
                {
                    // Random.Range with int arguments excludes the upper bound, so one of the
                    // first attachModeNumber entries is chosen.
                    shootMode = shellPosition[nowRunPostionIndex].shootMode[Random.Range(0, shellPosition[nowRunPostionIndex].attachModeNumber)];
                }
                Debuger.Log("attachModeNumber=" + shellPosition[nowRunPostionIndex].attachModeNumber);
                attackPointAimTime = shellPosition[nowRunPostionIndex].aimTime;
                attackTimes[0] = my_data.att_time1;
                attackTimes[1] = my_data.att_time2;
                attackTimes[2] = my_data.att_time3;
                // Picks index 0, 1 or 2 of the three att_time values.
                int randomIndex = Random.Range(0, 3);
                thisAttackDamage = attackTimes[randomIndex];
                ShootStatus = 1;
            }
            else if (ShootStatus == 1)//瞄准状态
            {
                Debuger.Log("瞄准状态");
                if (shootMode == -1)//直接移动到下一个点
                {
                    // On the last run point, a run-only waypoint is swapped for an attack point,
                    // and shootMode is forced to 1 so that the next arrival aims instead of
                    // running. With no attack points, the dog aims where it stands.
                    if (nowRunPostionIndex == runPointIndexMax - 1)
                    {
                        goToAttackPos();
                        Debuger.LogError("最后一个点攻击方式不能为跑");
                        ShootStatus = 1;
                        shootMode = 1;
                    }
                    else
                    {
                        Debuger.Log("跑到下一个点");
                        goToNextPos();
                        ShootStatus = -1;
                    }
                    return;
                }
                Debuger.Log("待机状态");
                //第一个状态待机动作
                Quaternion aimRotation = Quaternion.LookRotation((shootingPlayerPos.position - transform.position).normalized);
                transform.rotation = aimRotation;
                dm1.Idle();
                // Started by name. State 0 keeps this branch from starting it again, and after
                // attackPointAimTime startAim sets state 2.
                StartCoroutine("startAim", attackPointAimTime);
                ShootStatus = 0;
            }
            else if (ShootStatus == 2)//射击状态
            {
                Debuger.Log("攻击");
                Quaternion aimRotation = Quaternion.LookRotation((shootingPlayerPos.position - transform.position).normalized);
                transform.rotation = aimRotation;
                dm1.Attack();
                // State 0 holds the dog idle in this branch until startShoot finishes and sets the
                // state back to -1.
                StartCoroutine("startShoot", thisAttackDamage);
                ShootStatus = 0;
            }
            else if (ShootStatus == 3)
            {

            }
            else if (ShootStatus == 0)
            {

            }
        }
    }

    IEnumerator startAim(float aimTime)
    {
        yield return new WaitForSeconds(aimTime);
        ShootStatus = 2;
    }

    IEnumerator startShoot(float damage)
    {
        Debuger.Log("开始进攻");
        // The attack only hits if more than 1/att_speed has passed since the last bite.
        for (int i = 0; i < 1; i ++)
        {
            if (Time.time - lastAttackTime > 1/my_data.att_speed)
            {
                shootIF.damageNumber = my_data.dmg;
                shootingPlayerPos.root.SendMessage("OnHit", shootIF, SendMessageOptions.DontRequireReceiver);
                lastAttackTime = Time.time;
                dm1.Attack();
            }
            // The pause after the bite is the chosen att_time times cd_skill, for example 2 × 1.5
            // = 3 seconds.
            yield return new WaitForSeconds(damage*my_data.cd_skill);
        }
        Debuger.Log("进攻结束");
        ShootStatus = -1;
        // Returns to state -1 at the attack point matching the player's current hide index; if
        // that is the same point, the dog picks a mode and attacks again from there.
        goToAttackPos();
       
    }

    //接到子弹伤害
    public void OnHitCallback()
    {
        isHited = false;
    }
    public void OnHit(ShootInfo info)
    {
        Debuger.Log("狗被打中了");
        if (isDead)
        {
            return;
        }
        OnHitEffect();
        // Blood falls by the raw damageNumber. At zero or below, the dog is marked dead and
        // removable, and it is reported to father with burnOff set.
        blood -= info.damageNumber;
        if (blood <= 0)
        {
            info.burnOff = true;
            isDead = true;
            dm1.Dead();
            isRemove = true;
            father.AIdead(gameObject, info);
        }
        else
        {
            if (!isHited)
            {
                dm1.Hited();
                isHited = true;
            }
        }
    }
}
