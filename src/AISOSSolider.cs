/*
 * Drives an enemy soldier that walks a chain of run points with iTween, then aims and fires bursts
 * at the player at each point before moving on. Some soldiers also throw a grenade or an SOS item
 * that heals the parent AI. Update calls moveToTargetPostion each frame, which stops while the
 * soldier is dead or has placed a bomb. At each point the integer shootingBpType acts as a state
 * value: -1 picks posture and timers, 1 starts aiming, 2 starts a burst, and 0 waits while the
 * coroutine startAim or startShoot sets the next state. OnHit lowers blood, picks hit or death
 * animations, and reports a death to father.
 */
using UnityEngine;
using System.Collections;

public class AISOSSolider : AILevelBasic
{
    /// <summary>
    /// Delay in seconds before hide() moves the soldier on to the next point.
    /// </summary>
    private float time_1 = 2f;
    private float time_2 = 2f;

    private bool Ready_Hide = false;
    private bool Ready_Boom = false;
    public float speedMax;
    /// <summary>
    /// Holds the posture drawn from the current run point's bptype list, which is passed to Aim and
    /// Shoot. A value of -1 means the soldier runs on without shooting.
    /// </summary>
    private int deadtimes = -1;
    /// <summary>
    /// State value for the arrival branch of moveToTargetPostion. The meanings are -1 set up, 1
    /// aim, 2 fire and 0 wait, and a coroutine moves it from 0 to the next state.
    /// </summary>
    private int shootingBpType = -1;
    private float meanShootTime = -1f;
    private float meanShootTimeLast = -1f;
    private float shootWaitTime = -1f;
    public float MoveSpeed = 3;
    /// <summary>
    /// Set to true by goToNextPos and goToPrePos and cleared once iTween.MoveTo has been issued, so
    /// each new target starts exactly one tween.
    /// </summary>
    private bool UseiTweenMove = true;
    float DeadTime = 0;
    Hashtable TempHashTable = new Hashtable();
    Quaternion Temp_Quaternion = Quaternion.identity;
    public GameObject muzzleFlashFront;
    public AIGun gun;
    private EnemyAnimManager myAnimManager;
    private bool startHitEffect = false;
    private bool Ready_Change = false;
    /// <summary>
    /// Counts ordinary hits, head and body together, so that only every second one plays a hit
    /// animation.
    /// </summary>
    private int count = 0;
    public bool isflag = false;
    public bool isSOS = false;
    public GameObject frag;
    public GameObject Sos;
    /// <summary>
    /// Counts aim cycles and is not reset when moving between points, so it can reach 2 on the next
    /// point. At 2 it triggers the grenade or SOS action in startAim.
    /// </summary>
    private int shootSubIndex = 0;
    private bool Ready_ThrowFragAnim = false;
    public GameObject RedEfect;
    public GameObject PurpleEfect;
    public GameObject GreenEfect;
    public GameObject GoldEfect;

    public AICollisionChecker collidCheck;

    void Awake()
    {
        shootingPosition = Vector3.zero;
        ThisTransform = transform;
        nowRunPostion = Vector3.zero;
        // Room for 20 run points is allocated up front, and curRunPosIndex indexes into this
        // array.
        runpoints = new AIRunPoint[20];
        for (int i = 0; i < 20; i++)
        {
            runpoints[i] = new AIRunPoint();
        }

        myAnimManager = this.GetComponent<SOSAnimator>();
        run_speed = 0;
        shootingPlayerPos =
            GameObject.FindGameObjectWithTag("PlayerBody").transform;
        gun = this.gameObject.GetComponent<AIGun>();
        isRemove = false;
        AddColorEffect();
        muzzleFlashFront.SetActive(false);
    }

    private void GetCurrentAIAddProperty()
    {
        
    }

    /// <summary>
    /// Switches each of the four colour effects on or off to match its inherited property flag, so
    /// several can show at once. It runs in Awake and on every frame while moving.
    /// </summary>
    private void AddColorEffect()
    {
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

    //清空属性特效
    private void HideAllColorEffect()
    {
        RedEfect.SetActive(false);
        PurpleEfect.SetActive(false);
        GreenEfect.SetActive(false);
        GoldEfect.SetActive(false);
    }

    public void setBurnTime(float _burnTime)
    {
        this.Burn_Life = _burnTime;
    }
    public float getBurnTime()
    {
        return Burn_Life;
    }

    public override void readAIData()
    {
        // The magazine, both current and total, is filled from danjia, and bullets is set from the
        // same value below.
        gun.BulletNumbers = (int)my_data.danjia;
        gun.TotalBulletNumber = (int)my_data.danjia;
        gun.ShootColdTime = my_data.att_jiange1;
        // Damage and health scale with the stage: base + extblood * base / evblood. For example, hp=100,
        // extblood=2, evblood=4 gives 100 + 200/4 = 150. If evblood is zero with integer fields, this division
        // throws.
        gun.myINT.ShootDamage = my_data.dmg + curStage_Data.extblood *
                     my_data.dmg / curStage_Data.evblood;
        blood = my_data.hp + curStage_Data.extblood *
                     my_data.hp / curStage_Data.evblood;
        realRecordBlood = blood;
        muzzleFlashFront.SetActive(false);
        bullets = (int)my_data.danjia;
        // run_speed is passed to the Run animation and to myAnimManager.RunSpeed while moving.
        run_speed = my_data.SubAITime;
    }

    public void OnBecameVisible()
    {
    }

    void OnBecameInvisible()
    {
    }

    void Update()
    {
        // Falls back to 100 when my_data is not set yet. Otherwise it is a 0..1 fraction, e.g.
        // blood 75 of hp 100 gives 0.75.
        float bloodPerNow = 100;

        if (my_data != null)
        {
            bloodPerNow = (float)blood / (float)my_data.hp;
        }

        if (isdead || Ready_Boom)
        {
            muzzleFlashFront.SetActive(false);
            return;
        }

        // The bar is refreshed only while blood is not negative.
        if (bloodBar != null)
        {
            if (blood >= 0)
            {
                bloodBar.updateRefresh(bloodPos.position, bloodPerNow, (int)AILevel);
            }

        }

        // While a reload is flagged, both movement and the shooting states pause.
        if (Ready_Change)
        {
            return;
        }

        moveToTargetPostion();
    }

    /// <summary>
    /// Steps back one run point. At index 0 it clamps and returns without setting UseiTweenMove, so
    /// no new movement starts.
    /// </summary>
    private void goToPrePos()
    {
        curRunPosIndex--;
        if (curRunPosIndex < 0)
        {
            curRunPosIndex = 0;
            return;
        }
        else
        {
            nowRunPostion = runpoints[curRunPosIndex].position;
        }
        UseiTweenMove = true;
    }

    /// <summary>
    /// Advances the target to the next run point and re-arms UseiTweenMove so that
    /// moveToTargetPostion starts a fresh tween.
    /// </summary>
    private void goToNextPos()
    {
        if (curRunPosIndex > this.TotalRunPosNum - 1)
        {
            return;
        }

        curRunPosIndex++;
        nowRunPostion = runpoints[curRunPosIndex].position;
        UseiTweenMove = true;
    }

    private void SmoothRotate(Vector3 FacingPostion)
    {
        Quaternion _lookRotation = Quaternion.LookRotation(FacingPostion, Vector3.up);
        Quaternion transQuaternion = Quaternion.Lerp(this.transform.rotation, _lookRotation, 15.0f * Time.deltaTime);
        ThisTransform.rotation = transQuaternion;
    }

    private void refreshShootObj()
    {
    }

    void hide()
    {
        // Ready_Hide keeps a second call from queuing another delayed goToNextPos.
        // moveToTargetPostion clears it while the soldier moves.
        if (!Ready_Hide)
        {
            myAnimManager.Hide(1);
            Invoke("goToNextPos", time_2);
            this.Ready_Hide = true;
        }
    }
    void addBoom()
    {
        // Ready_Boom makes Update return early on every later frame.
        this.Ready_Boom = true;
        myAnimManager.Place();
    }

    /// <summary>
    /// iTween oncomplete callback. Copying the target into prePostion makes moveToTargetPostion
    /// switch to its arrival and shooting branch.
    /// </summary>
    void RunEnd()
    {
        prePostion = nowRunPostion;

    }
    /// <summary>
    /// iTween onupdate callback that stops the movement tween once the soldier is dead.
    /// </summary>
    void DeadStop()
    {
        if (isdead)
        {
            iTween.Stop(gameObject);
        }
    }
  
    private void moveToTargetPostion()
    {
        // A zero target means there is nowhere to go, which is also how the end-of-path removal in
        // stage Mode parks the soldier.
        if (nowRunPostion == Vector3.zero) { return; }
        // prePostion differs from the target until RunEnd fires, so this branch covers the whole
        // walk.
        if (prePostion != nowRunPostion)
        {
            muzzleFlashFront.SetActive(false);
            AddColorEffect();

            if (UseiTweenMove)
            {
                UseiTweenMove = false;
                TempHashTable.Clear();
                // Both branches use a linear ease.
                if (curStage_Data.Mode == true)
                {
                    TempHashTable.Add("easeType", iTween.EaseType.linear);
                }
                else
                {
                    TempHashTable.Add("easeType", iTween.EaseType.linear);
                }

                // In stage Mode the speed is fixed at 3 and the facing is set once toward the
                // target. Otherwise speedMax is used, iTween's looktarget turns the soldier, and
                // move() lerps the rotation further.
                if (curStage_Data.Mode == true)
                {
                    TempHashTable.Add("speed", 3);
                }
                else
                {
                    TempHashTable.Add("speed", speedMax);
                    TempHashTable.Add("looktarget", nowRunPostion);
                }
                TempHashTable.Add("loopType", "none");
                TempHashTable.Add("x", nowRunPostion.x);
                TempHashTable.Add("y", nowRunPostion.y);
                TempHashTable.Add("z", nowRunPostion.z);
                TempHashTable.Add("onupdate", "DeadStop");
                TempHashTable.Add("oncomplete", "RunEnd");
                iTween.MoveTo(this.gameObject, TempHashTable);
                muzzleFlashFront.SetActive(false);
             
                if (curStage_Data.Mode == true)
                {
                    myAnimManager.WujinRewardRun();
                    Temp_Quaternion =
                   Quaternion.LookRotation((nowRunPostion -
                    this.transform.position).normalized);
                }
                else
                {
                    myAnimManager.Run(1, run_speed);
                }

            }

            this.Ready_Hide = false;
            move();
            if(curStage_Data.Mode == true)
            {
                // In stage Mode the rotation is reapplied on every frame so that nothing else
                // turns the soldier while it walks.
                transform.rotation = Temp_Quaternion;
            }
            myAnimManager.RunSpeed = run_speed;
        }
        else
        {
            run_speed = 0;
            myAnimManager.RunSpeed = run_speed;
            #region 跑完之后的攻击方式
            //1是站立，2是蹲
            if (this.shootingBpType == -1)
            {
                muzzleFlashFront.SetActive(false);
                // Random.Range with int arguments excludes the upper bound. For example, bpcnt 3
                // picks bptype[0], bptype[1] or bptype[2], and bpcnt 0 gives -1, which means run
                // on.
                if (runpoints[curRunPosIndex].bpcnt == 0)
                {
                    this.deadtimes = -1;
                }
                else
                {
                    this.deadtimes = runpoints[curRunPosIndex].bptype[UnityEngine.Random.Range(0, runpoints[curRunPosIndex].bpcnt)];
                }

                // The aim time is a random float between aim_time1 and aim_time2, and it is later
                // passed to startAim as its wait.
                this.meanShootTime =
                    UnityEngine.Random.Range(my_data.aim_time1, my_data.aim_time2);

                // Grenade prefabs use the fixed att_time1 delay instead of a random aim time. The check
                // relies on the exact instance name.
                if (transform.name == "AIFrag01Prefab(Clone)")
                {
                    this.meanShootTime = my_data.att_time1;
                }

                // The int overload of Random.Range gives 6 or 7.
                this.shootWaitTime =
                    UnityEngine.Random.Range(6, 8);//AI开枪后第二次开枪时间
                this.shootingBpType = 1;

                if (curStage_Data.Mode == true)
                {
                    transform.rotation = Temp_Quaternion;
                }
            }
            else if (this.shootingBpType == 1)
            {
                // With posture -1 the soldier runs on. At the last point it logs an error and
                // forces posture 1. In stage Mode it then removes itself as a death with judge 6;
                // otherwise it falls through and aims standing.
                if (this.deadtimes == -1)
                {
                    if (this.curRunPosIndex == this.TotalRunPosNum - 1)
                    {
                        Debuger.LogError("最后一个点攻击方式不能为跑");
                        this.deadtimes = 1;
                        this.shootingBpType = -1;
                        if(curStage_Data.Mode == true)
                        {
                            ShootInfo info=new ShootInfo();
                            info.judge = 6;
                            isRemove = true;
                            father.AIdead(this.gameObject,info);
                            myAnimManager.Dead(0);
                            nowRunPostion = Vector3.zero;
                            
                            return;
                        }
                    }
                    else
                    {
                        // Returning here skips aiming at this point. The state -1 takes effect
                        // again on arrival at the next point.
                        goToNextPos();
                        this.shootingBpType = -1;
                        if (curStage_Data.Mode == true)
                        {
                            transform.rotation = Temp_Quaternion;
                        }
                        return;
                    }
                }
                // Aim starts once per point. The soldier snaps to face the player, shootSubIndex
                // counts the cycle, and state 0 keeps this from running again while startAim
                // waits.
                muzzleFlashFront.SetActive(false);
                Quaternion _lookRotation =
                   Quaternion.LookRotation((shootingPlayerPos.position -
                    this.transform.position).normalized);
                this.transform.rotation = _lookRotation;
                this.myAnimManager.Aim(this.deadtimes);
                this.shootSubIndex++;
                StartCoroutine(startAim(this.meanShootTime));
                this.shootingBpType = 0;
            }
            else if (this.shootingBpType == 2)
            {
                // The muzzle flash is shown for the whole burst, and state 0 stops a second
                // startShoot from starting.
                muzzleFlashFront.SetActive(true);
                Quaternion _lookRotation =
                  Quaternion.LookRotation((shootingPlayerPos.position -
                   this.transform.position).normalized);
                this.transform.rotation = _lookRotation;
                this.myAnimManager.Shoot(this.deadtimes);
                StartCoroutine(startShoot(this.shootWaitTime));
                this.shootingBpType = 0;
            }
            else if (this.shootingBpType == 3)
            {

            }
            else if (this.shootingBpType == 0)
            {
                // While a coroutine runs, the soldier keeps snapping to face the player on every
                // frame.
                Quaternion _lookRotation =
                  Quaternion.LookRotation((shootingPlayerPos.position -
                   this.transform.position).normalized);
                this.transform.rotation = _lookRotation;
            }
            #endregion
        }

    }

    void throwSos()
    {
        // The spawned SOS object is destroyed after 2 seconds. The heal is scheduled 1 second
        // later through PlanTool, but only if PlanTool.staticRef exists.
        GameObject go = Instantiate(Sos) as GameObject;
        go.transform.position = this.transform.position;
        Destroy(go, 2f);
        if (PlanTool.staticRef != null)
        {
            PlanTool.staticRef.AddTimeTask("addallbloodspec", 1.0f, BeginAddBloodFun, null, 1);
        }
       
    }

    void BeginAddBloodFun(object param)
    {
        // Heals the parent AI by a fixed 50.
        father.AddBlood(50);
    }

    private Vector3 TGTPOS = Vector3.zero;
    //投掷炸弹
    void throwFrag()
    {
        // The grenade target is refreshed from the player's current hide position only when a
        // blood bar exists. Otherwise it keeps its last value, which starts at zero.
        if (bloodBar != null)
        {
            bloodBar.StartTimer(1f);
            TGTPOS = PlayCtro.moveTagerPositions[PlayCtro.nowHideIndex].transform.position;
        }
        myAnimManager.ThrowFragPre();
        // The 1-second timer shown on the bar matches the 1-second wait before the throw animation
        // starts.
        StartCoroutine(ThrowFragPreTime(1f));
    }

    IEnumerator ThrowFragPreTime(float time1)
    {
        yield return new WaitForSeconds(time1);
        myAnimManager.ThrowShoot();
    }

    //动画回调函数
    private void ThrowFragAnimCall()
    {
        //投掷实例化道具
        GameObject FragssObj = Instantiate(frag, muzzleFlashFront.transform.position,
            Quaternion.identity) as GameObject;
        // Marks the grenade as thrown by an AI, records this soldier as its shooter and sets
        // FragShootHead on the stage data.
        Frag FragObj = FragssObj.GetComponent<Frag>();
        FragObj.isAi = true;
        FragObj.Shooter = this.gameObject;
        curStage_Data.FragShootHead = true;

        if (AudioManger.Instance != null)
        {
            AudioManger.Instance.PlayGeneAudio(gameObject, AudioCfg.SystemAlarm.name_2, false, false, 1f, false);
        }
        // The launch point depends on the loaded scene index. In scenes other than 10 and 11 it
        // sits 2 units behind the target along this soldier's forward and 0.2 below it, and the
        // grenade flies from there to TGTPOS.
        if (Application.loadedLevel == 10)
        {
            FragObj.go(TGTPOS + transform.up * 1f +
                 transform.forward * 0.5f, TGTPOS);
        }
        else if (Application.loadedLevel == 11)
        {
            FragObj.go(TGTPOS + transform.up * 1f, TGTPOS);
        }
        else
        {
            FragObj.go(TGTPOS - transform.forward * 2
                        - transform.up * 0.2f, TGTPOS);
        }
    }

    private IEnumerator startAim(float waitTime)
    {
        // RunAim turns the soldier only once, on the frame the coroutine starts.
        RunAim();

        // For SOS soldiers the bar timer is shown only when shootSubIndex equals att_time1.
        if (isSOS && shootSubIndex == my_data.att_time1)
        {
            if (bloodBar != null)
            {
                bloodBar.StartTimer(waitTime);
            }
        }
        yield return new WaitForSeconds(waitTime);
        // After the aim wait the state becomes 2 so the next frame fires. The grenade and SOS
        // checks below replace that with 1, which starts another aim instead of a burst.
        this.shootingBpType = 2;
        // For example, with isflag the first aim at a point fires normally. The aim at the
        // following point makes shootSubIndex 2, so a grenade is thrown and the counter is reset
        // to 0.
        if (isflag && shootSubIndex == 2)
        {
            throwFrag();
            this.shootingBpType = 1;
            shootSubIndex = 0;
        }
        if (isSOS && shootSubIndex == 2)
        {
            AddBloodCd(null);
        }
    }

    /// <summary>
    /// The parameter is not read. The method throws the SOS item, sends the soldier back to aiming
    /// and resets the aim counter.
    /// </summary>
    private void AddBloodCd(object _params)
    {
        throwSos();
        this.shootingBpType = 1;
        shootSubIndex = 0;
    }

    private void RunAim()
    {
        // Makes one Lerp step of 5 times deltaTime toward the player, not a full turn.
        Quaternion _rotation =
                   Quaternion.LookRotation((shootingPlayerPos.position -
                    this.transform.position).normalized);
        if (_rotation != Quaternion.Euler(0, 30, 0))
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, _rotation, Time.deltaTime * 5f);
        }
    }

    private float tempTimer = 0;
    private IEnumerator startShoot(float AI_FirstShootTime)
    {
        // The timer starts at the current time, so the first shot comes only after one interval.
        tempTimer = Time.time;
        int shootIndex = 0;
        // Every shootedNum-th shot is real and the others are visual only. For example, att_speed=5 and
        // hit=0.4 give shootedNum 2: shots 0, 2 and 4 are real. If att_speed*hit is below 1, shootedNum is
        // raised to 1 and every shot is real.
        int shootedNum = Mathf.Max(1, (int)(my_data.att_speed * my_data.hit));
        while (true)
        {
            // Shots are spaced 1/att_speed seconds apart. The loop ends after att_speed+1 shots.
            if (Time.time - tempTimer > 1 / my_data.att_speed)
            {
                if (shootIndex % shootedNum == 0)
                {
                    shootIndex += 1;
                    gun.RealShoot(1);
                }
                else
                {
                    shootIndex += 1;
                    gun.FakeShoot();
                }
                tempTimer = Time.time;
            }
            if (shootIndex > my_data.att_speed)
            {
                // After the burst, a soldier at the last point steps back one point; any other
                // soldier advances one. In both cases the state returns to -1, so at the end of
                // the path it moves back and forth between the last two points.
                gun.StopGunSound();
                if (this.curRunPosIndex == this.TotalRunPosNum - 1)
                {
                    goToPrePos();
                    this.shootingBpType = -1;
                }
                else
                {
                    goToNextPos();
                    //重新掩体点的攻击方式
                    this.shootingBpType = -1;
                }

                break;
            }
            yield return 0;
        }
    }

    void startRun()
    {
        // Sends the state machine back to aiming from state 1.
        this.shootingBpType = 1;
    }

    public override void repick()
    {
        Debuger.Log("普通士兵子弹打完");
        // The reload animation starts only if no reload is flagged. repickCallback runs in every
        // case, clears the flag and refills the gun.
        if (!Ready_Change)
        {
            Debuger.Log("普通士兵换子弹");
            myAnimManager.Reload(2);
            Ready_Change = true;
        }

        repickCallback();
    }

    public override void repickCallback()
    {
        Ready_Change = false;
        gun.RepickCallBack();
    }

    void move()
    {
        if (!curStage_Data.Mode)
        {
            Quaternion _rotation =
                Quaternion.LookRotation((nowRunPostion - transform.position).normalized);
            if (_rotation != Quaternion.Euler(0, 30, 0))
            {
                transform.rotation = Quaternion.Lerp(transform.rotation, _rotation, Time.deltaTime * 5f);
            }
        }
    }

    public override void hitCallback()
    {
        startHitEffect = false;
    }

    public void OnHit(ShootInfo other)
    {
        // Hits on a dead soldier are ignored apart from hiding the flash.
        if (isdead)
        {
            muzzleFlashFront.SetActive(false);
            return;
        }

        blood -= other.ShootDamage;
        other.hited = true;
        OnHitEffect();

        if (blood <= 0)
        {
            // StopAllCoroutines halts any aim or burst in progress. Setting state 0 keeps the
            // arrival branch from starting new ones.
            this.shootingBpType = 0;
            StopAllCoroutines();
            myAnimManager.SetIsDead_Animator();
            myAnimManager.AIDead_Anim = true;
            if (this.collidCheck != null)
            {
                this.collidCheck.IsDead();
            }
            isdead = true;
            other.aiIsdie = true;

            // The death animation is 1 for a headshot, 2 when judge is 5 (which SOSAnimator plays
            // as SubWayDead) and 0 otherwise.
            if (other.head)
            {
                myAnimManager.Dead(1);
            }
            else if (other.judge == 5)
            {
                myAnimManager.Dead(2);
            }
            else
            {
                myAnimManager.Dead(0);
            }
            isRemove = true;
            father.AIdead(this.gameObject,other);
            delBloodBar();

            SendAIAddProp();
            HideAllColorEffect();
            muzzleFlashFront.SetActive(false);
        }
        else
        {
            // Hits with judge 1 and grenade hits always animate. Other hits animate only on every
            // second count. For example, three ordinary body hits play Hited(1) only on the
            // second.
            if (other.head)
            {
                if (other.judge == 1)
                {
                    myAnimManager.HitHead();
                }
                else if (other.isShotGrenade)
                {
                    myAnimManager.HitHead();
                }
                else
                {
                    count++;
                    if (count % 2 == 0)
                    {
                        myAnimManager.HitHead();//头部
                    }
                }
            }
            else
            {
                if (other.judge == 1)
                {
                    myAnimManager.Hited(2);//身体
                }
                else if (other.isShotGrenade)
                {
                    myAnimManager.Hited(1);//身体 被炸弹
                }
                else
                {
                    count++;
                    if (count % 2 == 0)
                    {
                        myAnimManager.Hited(1);//身体
                    }
                }
            }

            if (startHitEffect == false)
            {
                startHitEffect = true;
            }
        }
    }
}
