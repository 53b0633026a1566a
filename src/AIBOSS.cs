/*
 * Drives a boss along a list of waypoints, alternating between running to a point and standing
 * there to attack. Update refreshes the health bar and then runs moveToTargetPostion, a state
 * machine keyed on IsIDLEOrMove. Its states pick a skill, aim, attack, make a close attack after a
 * forced step back, or wait while a coroutine runs. The coroutines finish by moving
 * nowRunPostionCount with goToNextPos or goToPrePos and resetting the state. A new target that
 * differs from prePostion starts an iTween run, and its RunEnd callback marks the boss as arrived.
 */
using UnityEngine;
using System.Collections;

public class AIBOSS : AILevelBasic
{

    /// <summary>
    /// Delay in seconds before hide() moves the boss on to the next waypoint.
    /// </summary>
    float nextUseTime = 2f;
    /// <summary>
    /// Behaviour state read each frame by moveToTargetPostion: -1 choose a skill, 1 aim, 2 attack,
    /// 3 close attack after stepping back, 0 wait for a coroutine while facing the player.
    /// </summary>
    int IsIDLEOrMove = -1;
    int NowUseSkill = -1;
    float IDleTime = -1;
    /// <summary>
    /// Random wait in seconds, drawn between my_data.attackBeginColdTime and attackEndColdTime,
    /// that startAim spends aiming before the attack.
    /// </summary>
    float NowSkillCD = -1;
    /// <summary>
    /// Passed to startShoot; the grenade, rifle and hand-gun cases overwrite it with ReadCDTime.
    /// </summary>
    float MoveCD = -1;
    bool isHitting;
    bool isRemoving;
    public float speedMax;
    float nextTime;
    float nextTime1;
    Vector3 gameobPosition;
    EnemyAnimManager enemyAnimCtl;
    BOSSAnimCtrol m_Animation_CTRL;
    bool isSafe;
    bool isReloading;
    public GameObject muzzleFlashFront;
    public BOSSAIGun gun;
    public bool isflag;
    public bool isSOS;
    public GameObject frag;
    public GameObject Sos;
    /// <summary>
    /// Skill chosen for the current waypoint, compared against SkillType values; -1 means the point
    /// lists no move types and the boss only runs on.
    /// </summary>
    int NowSkillType;
    bool isAction;
    public GameObject SlowCamera;

    /// <summary>
    /// Static, so every instance shares these flags; Awake clears them all, and
    /// CheckBOSSEventTrigger marks the index of the waypoint where an event fired.
    /// </summary>
    static bool[] isForget = new bool[15];
    bool isRunning = true;                        //移动锁 true为没在移动 false为在移动
    PlayerControl thePlayer;
    bool isOutSideTrigger = true;                  //是否已经触发需要放在这里的BOSS事件
    /// <summary>
    /// Counts slowed runs in scene 6; on every second one SlowCamera is spawned and the count goes
    /// back to 0.
    /// </summary>
    int slowCount;
    /// <summary>
    /// AttackMove and AttackSkill are set when a coroutine ends with isNextUse pending; state 3
    /// waits for either one before its close attack.
    /// </summary>
    bool AttackMove;
    bool AttackSkill;
    /// <summary>
    /// Set by CheckBOSSEventTrigger and consumed by whichever coroutine finishes next, which then
    /// steps back one waypoint instead of carrying on.
    /// </summary>
    bool isNextUse;
    bool isTrigger;                            //跑步触发boss移动事件
    Vector3 FragTagert = Vector3.zero;

    //=================================基础方法=======================================
    void Awake()
    {   

        g_Vec3_NextmovePos = Vector3.zero;
        m_OwnTransform = transform;
        nowRunPostion = Vector3.zero;
        // Twenty waypoint slots are allocated up front; NowRunPointsCount bounds the ones
        // goToNextPos may reach.
        nextRunPoint = new AIRunPoint[20];
        for (int i = 0; i < 20; i++)
        {
            nextRunPoint[i] = new AIRunPoint();
        }
        enemyAnimCtl = GetComponent<EnemyAnimManager>();
        m_Animation_CTRL = transform.GetComponent<BOSSAnimCtrol>();
        speed = 0;
        // Find and FindGameObjectWithTag return null when nothing matches, so the scene needs an
        // object named init and objects tagged PlayerBody and Player, or Awake throws on
        // GetComponent.
        init ma = GameObject.Find("init").GetComponent<init>();
        shootingPlayerPos = GameObject.FindGameObjectWithTag("PlayerBody").transform;
        gun = gameObject.GetComponent<BOSSAIGun>();
        isRemove = false;
        // The boss starts with the real left hand shown; BOSSAnimCtrol shows the other hand during
        // GunAttack.
        m_Animation_CTRL.RealLeftHand.SetActive(true);
        m_Animation_CTRL.OtherLeftHand.SetActive(false);
        for (int i = 0; i < isForget.Length; i++)
        {
            isForget[i] = false;
        }

        thePlayer = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();

        levelState.isfeedBack = true;
    }

    public void setBurnTime(float _time)
    {
        burnTime = _time;
    }

    public float getBurnTime()
    {

        return burnTime;
    }

    //初始化数据
    public override void readAIData()
    {
             // Copies the configured magazine size, damage and cooldown into gun, which Awake must
             // already have fetched; the same bullet count also seeds the boss's own bullets.
             gun.BulletNumbers = (int)my_data.bulletConut;
             gun.m_n_BulletCount = (int)my_data.bulletConut;
             gun.m_st_ShootInfo.ShootDamage = my_data.bulletDamage;
             gun.ShootColdTime = my_data.shootColdTime;
             muzzleFlashFront.SetActive(false);
            blood = my_data.blood;
        Debuger.Log("blood="+blood);
            bullets = (int)my_data.bulletConut;
            speed = my_data.movingSpeed;
     }
    #region 所有内部流程
    void Update()
    {
        // Health fraction for the bar: current blood over the configured maximum, or 100 before
        // my_data is set.
        float aiBloodValue = 100; //血条初始化
        if (my_data != null)
            aiBloodValue = blood / my_data.blood;
        // The bar is refreshed before the death and reload checks, so it keeps updating after the
        // boss dies.
        if (bloodBar != null)
            bloodBar.updateRefresh(bloodPos.position, aiBloodValue, (int)AILevel);

        if (isDead || isRemoving) return;
        if (isReloading) return;
        moveToTargetPostion();
       
    }


    //移动到跑动走完的区域
    void goToPrePos()
    {
        // Steps back one waypoint; at index 0 the count is clamped and nowRunPostion is left
        // unchanged, so no run starts.
        nowRunPostionCount--;
        if (nowRunPostionCount < 0)
        {
            nowRunPostionCount = 0;
            return;
        }
        nowRunPostion = nextRunPoint[nowRunPostionCount].runPoint;
        // Releases the movement lock so moveToTargetPostion can start the run to the earlier
        // point.
        isRunning = true;
    }
    //移动到跑动未走完的区域
    void goToNextPos()
    {
        // Steps forward one waypoint and clamps at the last one. For example, with 4 points at
        // index 3 the count becomes 4, is set back to 3, and the boss stays put.
        nowRunPostionCount++;
        if (nowRunPostionCount > NowRunPointsCount - 1)
        {
            nowRunPostionCount = NowRunPointsCount - 1;
            return;
        }
        nowRunPostion = nextRunPoint[nowRunPostionCount].runPoint;

    }
    


    void SmoothRotate(Vector3 look)
    {
        Quaternion rotGoal = Quaternion.LookRotation(look, Vector3.up);
        // Lerp factor 15 × deltaTime: at 60 fps about a quarter of the remaining turn is covered
        // each frame.
        Quaternion rot = Quaternion.Lerp(this.transform.rotation, rotGoal, 15f * Time.deltaTime);
        m_OwnTransform.rotation = rot;
    }
    void refreshShootObj()
    {
    }
    /// <summary>
    /// 开火动画后 开始藏下去
    /// </summary>
    void hide()
    {

        // isSafe makes the hide animation and the delayed goToNextPos happen only once.
        if (!isSafe)
        {
            enemyAnimCtl.Hide(1);
            Invoke("goToNextPos", nextUseTime);
            isSafe = true;
        }


    }

    /// <summary>
    /// 爆炸
    /// </summary>
    void addBoom()
    {

        // Setting isRemoving stops Update from running the state machine.
        isRemoving = true;
        enemyAnimCtl.Place();
    }

    //跑动区间走完
    void RunEnd()
    {
        // iTween calls this when a run ends. Copying nowRunPostion into prePostion makes
        // moveToTargetPostion treat the boss as arrived, and resetting isRunning lets the next
        // target start a new run; when levelInfo is 2 normal time is also restored after the
        // slowed run.
        if (LevelDataManager.GetInstance().levelInfo == 2)
        {
            prePostion = nowRunPostion;
            m_Animation_CTRL.WalkSpeed = 0;
            m_Animation_CTRL.Idle();
            Time.timeScale = 1.0f;
            isRunning = true;
        }
        else
        {
            prePostion = nowRunPostion;
            m_Animation_CTRL.WalkSpeed = 0;
            m_Animation_CTRL.Idle();
            isRunning = true;
        }
    }

    void DeadStop()
    {
        if (isDead)
        {
            // iTween calls this on every update of the run, so the tween stops as soon as the boss
            // is dead.
            iTween.Stop(this.gameObject);
        }
    }
    //itween路径跑动
    void ItweenMove()
    {
        // Runs at 2.5 units per second with sine easing while facing the target; iTween calls
        // RunEnd and DeadStop on this GameObject by name.
        Hashtable hash = new Hashtable();
        hash.Add("easeType", iTween.EaseType.easeInOutSine);
        hash.Add("speed", 2.5f);
        hash.Add("looktarget", nowRunPostion);
        hash.Add("loopType", "none");
        hash.Add("Position", nowRunPostion);
        hash.Add("oncomplete", "RunEnd");
        hash.Add("onupdate", "DeadStop");
        iTween.MoveTo(this.gameObject, hash);
    }
    //方向转换
    void moveToTargetPostion()
    {
        //判断轨道点是否为空
        if (nowRunPostion == Vector3.zero)
            return;

        // A target that differs from prePostion means a run is pending; RunEnd makes them equal
        // again on arrival, which hands control to the attack states below.
        if (prePostion != nowRunPostion)
        {
            muzzleFlashFront.SetActive(false);
            gun.StopGunSound();
            // In scene 6 each run plays at 0.3 time scale and turns off levelState.isBossEvents;
            // other scenes set levelState.isBossOrBombEvent once, on the first run.
            if (UnityEngine.Application.loadedLevel == 6)
            {
                if (isRunning)
                {
                    isRunning = false;
                    //右侧冲刺奔跑自动射击失效
                    levelState.isBossEvents = false;

                    Time.timeScale = 0.3f;
                    // move() only nudges the position and starts the walk animation; the iTween
                    // started next carries the run itself.
                    move();
                    ItweenMove();
                    slowCount++;
                    if (slowCount == 2)
                    {
                        EventManager.GetInstance().dispath(EventKey.BOSS_SLOW_DOWN, null);
                        GameObject.Instantiate(SlowCamera, GameObject.FindGameObjectWithTag("MainCamera").transform.position + Vector3.up * 3, GameObject.FindGameObjectWithTag("MainCamera").transform.rotation);
                        slowCount = 0;
                    }
                }
            }
            else
            {
                if (isRunning)
                {
                    if (isOutSideTrigger)
                    {
                        isOutSideTrigger = false;
                        levelState.isBossOrBombEvent = true;
                    }
                    isRunning = false;
                    move();
                    ItweenMove();
                }
            }
        }
        else
        {
            // Arrived at the waypoint: the boss stands still while the states below pick, aim and
            // fire.
            speed = 0;
            if (IsIDLEOrMove == -1)
            {
                
                muzzleFlashFront.SetActive(false);
                // A point with no move types gets -1, which state 1 treats as run on.
                if (nextRunPoint[nowRunPostionCount].NextMoveNums == 0)
                {
                    NowSkillType = -1;
                }
                else
                {
                    NowSkillType = nextRunPoint[nowRunPostionCount].m_n_NextMoveType[Random.Range(0,nextRunPoint[nowRunPostionCount].NextMoveNums)];
                }
                NowSkillCD = Random.Range(my_data.attackBeginColdTime, my_data.attackEndColdTime);
                MoveCD = Random.Range(5, 6);
                IsIDLEOrMove = 1;
            }
            else if (IsIDLEOrMove == 1)
            {
                gun.StopGunSound();
                if (NowSkillType == -1)
                {
                    // At the last waypoint the boss cannot run further, so outside scene 6 it
                    // steps back one point; in scene 6 the state stays 1 and this check repeats
                    // every frame.
                    if (nowRunPostionCount == NowRunPointsCount - 1)
                    {
                        Debuger.LogError("最后一个点攻击方式不能为跑");
                        if (UnityEngine.Application.loadedLevel == 6)
                        {

                        }
                        else if (UnityEngine.Application.loadedLevel == 8)
                        {
                           goToPrePos();
                           IsIDLEOrMove = -1;
                        }
                        else
                        {
                           goToPrePos();
                           IsIDLEOrMove = -1;
                        }
                        return;
                    }
                        goToNextPos();
                        IsIDLEOrMove = -1;
                    return;
                }
                muzzleFlashFront.SetActive(false);
                // Snaps to face the player, then startAim waits NowSkillCD seconds while state 0
                // keeps the facing updated.
                Quaternion tempRot = Quaternion.LookRotation((shootingPlayerPos.position - transform.position).normalized);
                transform.rotation = tempRot;
                m_Animation_CTRL.Idle();
                 AttackMove = false;
                StartCoroutine(startAim(NowSkillCD));               
                IsIDLEOrMove = 0;
            }
            
            else if (IsIDLEOrMove == 2)
            {

                muzzleFlashFront.SetActive(true);
                Quaternion tempRot = Quaternion.LookRotation((shootingPlayerPos.position - transform.position).normalized);
                transform.rotation = tempRot;
                // Each case plays its attack. When the point's last listed move type is 9, a coin
                // flip (integer Random.Range(0, 2) yields 0 or 1) decides whether the WhitAttack
                // lead-in plays first.
                switch (NowSkillType)
                {
                    case (int)SkillType.throwGraan:
                        {
                            // ReadCDTime(1) gives 2.42526 here.
                            MoveCD = ReadCDTime(1);
                            if (nextRunPoint[nowRunPostionCount].m_n_NextMoveType[nextRunPoint[nowRunPostionCount].NextMoveNums - 1] == 9)
                            {
                                int aa = UnityEngine.Random.Range(0, 2);
                                if (aa == 1)
                                {
                                    m_Animation_CTRL.GrenadeAttack(true);
                                }
                                else
                                {
                                    m_Animation_CTRL.GrenadeAttack(false);
                                }
                            }
                            else
                            {
                                m_Animation_CTRL.GrenadeAttack(false);
                            }
                        }
                        break;
                    case (int)SkillType.SubmachineGun:
                        {
                            if (nextRunPoint[nowRunPostionCount].m_n_NextMoveType[nextRunPoint[nowRunPostionCount].NextMoveNums - 1] == 9)
                            {
                                int aa = UnityEngine.Random.Range(0, 2);
                                if (aa == 1)
                                {
                                    m_Animation_CTRL.GunAttack(true);
                                }
                                else
                                {
                                    m_Animation_CTRL.GunAttack(false);
                                }
                            }
                            else
                            {
                                m_Animation_CTRL.GunAttack(false);
                            }
                        }
                        break;
                    case (int)SkillType.Rifle:
                        {
                            if (nextRunPoint[nowRunPostionCount].m_n_NextMoveType[nextRunPoint[nowRunPostionCount].NextMoveNums - 1] == 9)
                            {
                                int aa = UnityEngine.Random.Range(0, 2);
                                if (aa == 1)
                                {
                                    m_Animation_CTRL.RocketAttack(true);
                                }
                                else
                                {
                                    m_Animation_CTRL.RocketAttack(false);
                                }
                            }
                            else
                            {
                                m_Animation_CTRL.RocketAttack(false);
                            }
                            MoveCD = ReadCDTime(2);
                        }
                        break;
                    case (int)SkillType.HandGun:
                        {
                            if (nextRunPoint[nowRunPostionCount].m_n_NextMoveType[nextRunPoint[nowRunPostionCount].NextMoveNums - 1] == 9)
                            {
                                int aa = UnityEngine.Random.Range(0, 2);
                                if (aa == 1)
                                {
                                    m_Animation_CTRL.HandAttack(true);
                                }
                                else
                                {
                                    m_Animation_CTRL.HandAttack(false);
                                }
                            }
                            else
                            {
                                m_Animation_CTRL.HandAttack(false);
                            }

                            MoveCD = ReadCDTime(3);
                        }
                        break;
                    // RunAway plays nothing but still goes on to BossSkillAtt, which then moves
                    // the boss to another point.
                    case (int)SkillType.RunAway:
                        break;
                    default:
                        Debuger.LogError("BOSS攻击方式错误！");
                        break;
                }
                 AttackSkill = false;
                 // Submachine-gun bursts are timed by startShoot; every other skill waits 2 or 3
                 // seconds in BossSkillAtt, since integer Random.Range excludes the 4.
                 if (NowSkillType == (int)SkillType.SubmachineGun)
                 {
                     StartCoroutine(startShoot(MoveCD));
                 }
                 else
                 {
                     StartCoroutine(BossSkillAtt(Random.Range(2, 4)));
                 }
                // State 0 hands control to the coroutine, which later sets the state back to -1.
                IsIDLEOrMove = 0;
            }
            else if (IsIDLEOrMove == 3)
            {
                // This branch acts only after a coroutine has consumed isNextUse and stepped back
                // one waypoint.
                if (AttackMove || AttackSkill)
                {
                    Quaternion tempRot = Quaternion.LookRotation((shootingPlayerPos.position - transform.position).normalized);
                    transform.rotation = tempRot;
                    // After a successful goToPrePos, index + 1 is the waypoint the boss just left,
                    // and its NextMoveTypeFirst[1] picks the close attack; each attack here uses
                    // the WhitAttack lead-in.
                    switch (nextRunPoint[nowRunPostionCount+1].NextMoveTypeFirst[1])        //BOSS走动之后的近身攻击方式
                    {
                        case (int)SkillType.throwGraan:
                            m_Animation_CTRL.GrenadeAttack(true);
                            break;
                        case (int)SkillType.SubmachineGun:
                            m_Animation_CTRL.GunAttack(true);
                            break;
                        case (int)SkillType.Rifle:
                            m_Animation_CTRL.RocketAttack(true);
                            break;
                        case (int)SkillType.HandGun:
                            m_Animation_CTRL.HandAttack(true);
                            break;
                        default:
                            break;
                    }
                    // With float arguments Random.Range gives any duration from 3 to 5 seconds.
                    StartCoroutine(BossSkillAtt(Random.Range(3f, 5f)));
                    IsIDLEOrMove = 0;
                }
            }
            else if (IsIDLEOrMove == 0)
            {
                // Waiting state: keeps facing the player while startAim, BossSkillAtt or
                // startShoot runs.
                Quaternion tempRot = Quaternion.LookRotation((shootingPlayerPos.position - transform.position).normalized);
                transform.rotation = tempRot;
            }

        }
    }
    /// <summary>
    /// The comparisons are exact. The first holds only when blood is exactly 90 (90 / 100f equals
    /// 0.9f), the second only when CurrentAttakckPoint is exactly 80. Those two step back and queue
    /// the close attack; the running trigger only queues it and leaves the step back to the
    /// coroutine that consumes isNextUse.
    /// </summary>
    public void CheckBOSSEventTrigger()
    {
        if ((blood / 100f) == 0.9f)
        {
            goToPrePos();
            IsIDLEOrMove = 3;
            isNextUse = true;
            isForget[nowRunPostionCount] = true;
        }
        if (levelState.CurrentAttakckPoint == 80f)
        {
            goToPrePos();
            IsIDLEOrMove = 3;
            isNextUse = true;
            isForget[nowRunPostionCount] = true;
        }
        if (isTrigger)                                    //跑步中触发事件
        {
            isTrigger = false;
            isNextUse = true;
            IsIDLEOrMove = 3;
            isForget[nowRunPostionCount] = true;
        }
    }

    /// <summary>
    /// Takes one two-digit group of allData per type and scales it to seconds as group / 100 × 10.
    /// Float division keeps the lower digits, so type 1 gives 242526 / 10000 = 24.2526, then
    /// 2.42526. Type 2 gives 2526 / 100 = 25.26, then 2.526. Type 3 gives 26, then 2.6. Any other
    /// type returns 0.
    /// </summary>
    float ReadCDTime(int type)
    {
        float allData = 242526;
        float time = 0;
        float data = 0;
        switch (type)
        {
            case 1:
                data = allData / 10000;
                time = (data / 100) * 10;
                break;
            case 2:
                data = (allData % 10000) / 100;
                time = (data / 100) * 10;
                break;
            case 3:
                data = (allData % 10000) % 100;   //得到 26
                time = (data / 100) * 10;
                break;
            default:         
                break;
        }
        return time;
    }
    ///Grenade
    void throwSos()
    {
    }
    /// <summary>
    /// 手榴弹预设
    /// </summary>
    void throwFrag()
    {
        // Spawns the frag prefab at the muzzle and aims it at the player's current hide point,
        // passed as both arguments of go.
        GameObject vc_Frag = GameObject.Instantiate(frag, muzzleFlashFront.transform.position, Quaternion.identity) as GameObject;
        Frag vv_Frag = vc_Frag.GetComponent<Frag>();
        vv_Frag.Shooter = this.gameObject;
        FragTagert = PlayCtro.moveTagerPositions[PlayCtro.nowHideIndex].transform.position;
        vv_Frag.go(FragTagert, FragTagert);
    }

    /// <summary>
    /// Waits the aiming cooldown. If an event set isNextUse meanwhile, it clears it, flags
    /// AttackMove and steps back for the close attack. Otherwise it draws a fresh skill from the
    /// current point, replacing the one chosen in state -1, and moves to state 2.
    /// </summary>
    IEnumerator startAim(float bossCDTime)
    {
        Quaternion tempRot = Quaternion.LookRotation((shootingPlayerPos.position - transform.position).normalized);
        transform.rotation = tempRot;
        yield return new WaitForSeconds(bossCDTime);
        if (isNextUse)
        {
            isNextUse = false;
            AttackMove = true;
            goToPrePos();
        }
        else
        {
            NowSkillType = nextRunPoint[nowRunPostionCount].m_n_NextMoveType[Random.Range(0,nextRunPoint[nowRunPostionCount].NextMoveNums)];
            IsIDLEOrMove = 2;
        }
    }

    void RunAim()
    {
        Quaternion tempRot = Quaternion.LookRotation((shootingPlayerPos.position - transform.position).normalized);
        // The turn is skipped only when the goal equals exactly a 30 degree yaw; otherwise 5 ×
        // deltaTime of the remaining turn is covered per call.
        if (tempRot != Quaternion.Euler(0, 30, 0))
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, tempRot, Time.deltaTime * 5.0f);
        }
    }
    /// <summary>
    /// After custunTime seconds it either steps back for a queued close attack, or idles and
    /// advances. At the last waypoint it steps back instead, so the boss then moves between the
    /// last two points.
    /// </summary>
    IEnumerator BossSkillAtt(float custunTime)
    {
        Quaternion tempRot = Quaternion.LookRotation((shootingPlayerPos.position - transform.position).normalized);
        transform.rotation = tempRot;
        yield return new WaitForSeconds(custunTime);
        if (isNextUse)
        {
            isNextUse = false;
            AttackSkill = true;
            goToPrePos();         //进行近身攻击
        }
        else
        {
            m_Animation_CTRL.Idle();
            if (nowRunPostionCount == NowRunPointsCount - 1)
            {
                goToPrePos();
                IsIDLEOrMove = -1;
            }
            else
            {
                goToNextPos();
                IsIDLEOrMove = -1;
            }
        }
    }

    /// <summary>
    /// Fires one shot every 0.5 s and faces the player every frame. limiteBullets starts at 0, so
    /// the first shot is real, then every fakeBulletEver-th; with an interval of 3, shots 0, 3, 6
    /// and 9 are real and the rest fake.
    /// </summary>
    IEnumerator startShoot(float bossfireCDTime)
    {
        nextTime1 = Time.time;
        int limiteBullets = 0;
        // The cast truncates toward zero, so 10 × 0.35 = 3.5 gives a real-shot interval of 3; below
        // 1 every shot is real.
        int fakeBulletEver = Mathf.Max(1, (int)(my_data.continuseShootBulletCount * my_data.fakeBulletRate));
        while (true)
        {
            Quaternion tempRot = Quaternion.LookRotation((shootingPlayerPos.position - transform.position).normalized);
            transform.rotation = tempRot;

            if (Time.time - nextTime1 > 0.5f)
            {
                if (limiteBullets % fakeBulletEver == 0)
                {
                    limiteBullets++;
                    gun.RealShoot(1);
                }
                else
                {
                    limiteBullets++;
                    gun.FakeShoot();
                }

                nextTime1 = Time.time;
            }

            // The test is strict, so count + 1 shots go out: with continuseShootBulletCount 10 the
            // burst ends after the 11th shot.
            if (limiteBullets > my_data.continuseShootBulletCount)
            {
                m_Animation_CTRL.Idle();
                if (isNextUse)
                {
                    isNextUse = false;
                    AttackSkill = true;
                    goToPrePos();         //进行近身攻击
                }
                else
                {
                    if (nowRunPostionCount == NowRunPointsCount - 1)
                    {
                        goToPrePos();
                        IsIDLEOrMove = -1;
                    }
                    else
                    {
                        goToNextPos();
                        IsIDLEOrMove = -1;
                    }
                    isNextUse = false;
                }
                yield break;
            }
            else
            {
                // Resumes on the next frame.
                yield return 0;
            }
        }
    }

    void startRun()
    {
        // State 1 makes the next frame at a waypoint aim and attack.
        IsIDLEOrMove = 1;
    }

    public override void repick()
    {
        Debuger.Log("普通士兵子弹打完");
        if (!isReloading)
        {
            Debuger.Log("普通士兵换子弹");
            isReloading = true;
        }
        // The boss has no reload clip to call back, so the reload ends at once as the soldiers' do.
        repickCallback();
    }

    public override void repickCallback()
    {
        isReloading = false;
        gun.RepickCallBack();
    }

    void move()
    {
        // A single Lerp step of speed × deltaTime; move runs once per run start, so it only nudges
        // the boss before iTween takes over.
        m_OwnTransform.position = Vector3.Lerp(m_OwnTransform.position, nowRunPostion, Time.deltaTime * speed);
        Quaternion tempRot = Quaternion.LookRotation((nowRunPostion - transform.position).normalized);
        if (tempRot != Quaternion.Euler(0, 30, 0))
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, tempRot, Time.deltaTime * 5.0f);
        }
        // Walk(3) sets BOSSAnimCtrol.WalkSpeed, which scales the forward drift while the Walk
        // state plays.
        m_Animation_CTRL.Walk(3f);
    }

    public override void hitCallback()
    {
        isHitting = false;
    }
    public void OnHit(ShootInfo shootInfo)
    {
        if (isDead)
            return;
        m_Animation_CTRL.HitLittle();
        // When blood reaches 0 or less, Dead plays, the state machine is parked at 0 and the kill
        // is reported to father.
        blood -= shootInfo.ShootDamage;
        LevelAcount.RecordHurtBoss(shootInfo.bodypart);
        OnHitEffect();
        if (blood <= 0)
        {
            m_Animation_CTRL.Dead();
            isRemove = true;
            isDead = true;
            IsIDLEOrMove = 0;
            father.AIdead(gameObject, shootInfo);
        }
        else
        {
            // isHitting is set here and cleared by hitCallback.
            if (!isHitting)
            {
                isHitting = true;

            }
        }
    }
    #endregion
}
