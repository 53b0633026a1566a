/*
 * Drives a boss enemy as a timed loop of attack steps. Once the jump-end event fires and
 * JumpEnterDateInit runs, StepOver picks an AttackUnit from the current stage's dictionary by
 * attUnitIndex. ExecuteAttUnit hands that unit to a method that triggers animator calls and chains
 * coroutines, and each chain ends in DelayTime, which advances the index and calls StepOver again.
 * Update recomputes the stage from the health ratio every frame, and the loop picks up a change on
 * its next step. PostPos records where the last move left the boss, so a unit can add a
 * repositioning jump first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Start reads AIGun, AIBOSS_Bird_Solider and BOSS_Bird_Animator from the same GameObject, and the
/// unit methods depend on all three.
/// </summary>
public class BOSS_Bird : MonoBehaviour {
    public GameObject RocketPrefab;
    public GameObject RcoketShootPoint_Left;
    public GameObject RcoketShootPoint_Right;
    public GameObject RocketTip;
    public GameObject LaserPoint;
    public GameObject LaserStoragePrefab;//储能特效
    public GameObject LsaerLinePrefab;//光束
    public GameObject LsaerBurnPrefab;//地面燃烧
    public GameObject LaserGroundPrefab;
    public GameObject LAttbox;//laser 的射线碰撞镖
    public GameObject[] GunShootPoint_Left;
    public GameObject[] GunShootPoint_Right;
    private AIGun myAIGun;
    private AIBOSS_Bird_Solider mySolider;
    private BOSS_Bird_Animator myAnimator;
    public GameObject TrailEffectPrefab;
    /// <summary>
    /// The stage queues are static, so all instances share them. Start fills them with Add and
    /// OnDestroy clears them; because Add rejects an existing key, they must be empty when Start
    /// runs. Keys run from 0 to Count-1, so StepOver can look a unit up directly by attUnitIndex.
    /// </summary>
    static private Dictionary<int, AttackUnit> StageOneDict = new Dictionary<int, AttackUnit>();
    static private Dictionary<int, AttackUnit> StageTwoDict = new Dictionary<int, AttackUnit>();
    static private Dictionary<int, AttackUnit> StageThreeDict = new Dictionary<int, AttackUnit>();
    //当前位置
    AttackUnit.BossCurrentPos CurrentPos;
    /// <summary>
    /// Position the boss's last move left it in, which units compare against before deciding
    /// whether to jump first. CurrentPos is only written in JumpEnterDateInit.
    /// </summary>
    AttackUnit.BossCurrentPos PostPos;
    public enum BOSSAttackStage {
        stage_one,
        stage_two,
        stage_three
    }
    /// <summary>
    /// Step within the current stage queue; DelayTime increments it and StepOver wraps or resets
    /// it.
    /// </summary>
    public int attUnitIndex;
    /// <summary>
    /// Stage the previous StepOver ran with; when NowBossAttStage differs from it, StepOver
    /// restarts the new queue at index 0.
    /// </summary>
    private BOSSAttackStage stageFlag = BOSSAttackStage.stage_one;
    public BOSSAttackStage NowBossAttStage = BOSSAttackStage.stage_one;
    private float bossActureHP = 0;
    GameObject laser1;//激光的预制物
    GameObject LaserLine;
    GameObject groundLaser;
    /// <summary>
    /// While true, LaserRayHit keeps casting the ray every frame; DeleteLL clears it to end that
    /// loop.
    /// </summary>
    bool laserRayShow = false;
    int num = 0;
    /// <summary>
    /// Counts the frames in which the laser ray hit ground since LaserAttUnit last reset it, and
    /// times the ground and burn effects.
    /// </summary>
    int laserBoom = 0;
    private AIFakeBullet fakeBullet;
    private Vector3 targetPosition;
    private ShootInfo shootInfo = new ShootInfo();
    private BarrierInfo barrierInfo = new BarrierInfo();
	// Use this for initialization
	void Start () {
        // The trail effect starts hidden and is shown only between TailAttEffectShow and
        // TailAtteffectHide.
        TrailEffectPrefab.SetActive(false);
        myAIGun = this.gameObject.GetComponent<AIGun>();
        mySolider = this.gameObject.GetComponent<AIBOSS_Bird_Solider>();
        myAnimator = this.gameObject.GetComponent<BOSS_Bird_Animator>();
        // HideMuzzleFlash indexes 0 to 3 of both shoot point arrays, so each array needs at least
        // four entries.
        HideMuzzleFlash(true);
        InitstageAttDict();
        // The handler is removed again in OnDestroy, so the event manager stops calling it once
        // the boss is destroyed.
        EventManager.GetInstance().addEvent(EventKey.BossBird_JumpEnd, JumpEvent);
    }

    void OnDestroy()
    {
        EventManager.GetInstance().removeEvent(EventKey.BossBird_JumpEnd, JumpEvent);
        StageOneDict.Clear();
        StageTwoDict.Clear();
        StageThreeDict.Clear();
    }
	// Update is called once per frame
	void Update () {
        bossHPScan();
        // AllGunAttack turns the muzzle flashes on, and this turns them off as soon as the
        // animator leaves the GunAttack state.
        if (!myAnimator.animatorStateInfo.IsName("GunAttack"))
        {
            HideMuzzleFlash(true);
        }
        // In these two states the boss keeps its current heading instead of turning toward the
        // player each frame.
        if (myAnimator.animatorStateInfo.IsName("LaserAttack0")||myAnimator.animatorStateInfo.IsName("DeadDown"))
        {
            //不追踪玩家
        }
        else
        {
            this.transform.LookAt(mySolider.shootingPlayerPos.transform);
        }
    }
    void OnGUI()
    {
    }
    /// <summary>
    /// 用于进场动作
    /// </summary>
    /// <param name="o">O.</param>
    /// <param name="a">The alpha component.</param>
    public void JumpEvent(object o=null,int a = 0)
    {
        myAnimator.JumpEnterSence();
    }
    /// <summary>
    /// Resets the stage and position to the start of a fight, finds the player by tag, and starts
    /// the attack loop two seconds later. It must run before StepOver, because the unit methods
    /// read the mySolider.PlayCtro and shootingPlayerPos values set here.
    /// </summary>
    public void JumpEnterDateInit()
    {

        stageFlag = BOSSAttackStage.stage_one;
        NowBossAttStage = stageFlag;
        CurrentPos = AttackUnit.BossCurrentPos.Center;
        PostPos = CurrentPos;
        mySolider.shootingPlayerPos = GameObject.FindGameObjectWithTag("PlayerBody").transform;
        mySolider.PlayCtro = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
        myAnimator.JumpEnd();
        StartCoroutine(DelayStart(2));
    }
    /// <summary>
    /// 跳入场景动作调用
    /// </summary>
    /// <returns>The start.</returns>
    /// <param name="time">Time.</param>
    IEnumerator DelayStart(float time)
    {
        yield return new WaitForSeconds(time);
        StepOver();
    }

    public void bossHPScan()
    {
        // Ratio of current to maximum health; a ratio of 0.5, for example, falls in stage two.
        // Below 0.2 no branch matches, so the stage stays as it last was.
        bossActureHP = mySolider.blood / mySolider.my_data.hp_max;
        if (bossActureHP>=0.8)
        {
            NowBossAttStage = BOSSAttackStage.stage_one;
        }
        if (bossActureHP>=0.4&&bossActureHP<0.8)
        {
            NowBossAttStage = BOSSAttackStage.stage_two;
        }
        if (bossActureHP >= 0.2 && bossActureHP < 0.4)
        {
            NowBossAttStage = BOSSAttackStage.stage_three;
        }
    }

    //初始化一、二、三阶boss的攻击队列

     void InitstageAttDict()
    {
        stageOneAttDictInit();
        stageTwoAttDictInit();
        stageThreeAttDictInit();
    }
    //一阶队列初始化
    void stageOneAttDictInit()
    {
        // Stage one cycles gun attack, Idel, gun attack, then a side jump.
        AttackUnit StageOneAtt0 = new AttackUnit();
        StageOneAtt0.CurrState = AttackUnit.BossCurrAttackState.GunAttack;

        StageOneDict.Add(0, StageOneAtt0);

        AttackUnit StageOneAtt1 = new AttackUnit();
        StageOneAtt1.CurrState = AttackUnit.BossCurrAttackState.Idel;
        StageOneDict.Add(1, StageOneAtt1);

        AttackUnit StageOneAtt2 = new AttackUnit();
        StageOneAtt2.CurrState = AttackUnit.BossCurrAttackState.GunAttack;
        StageOneDict.Add(2, StageOneAtt2);
        AttackUnit StageOneAtt3 = new AttackUnit();
        StageOneAtt3.CurrState = AttackUnit.BossCurrAttackState.Jump;
        StageOneDict.Add(3, StageOneAtt3);
    }
    //二阶队列初始化
    void stageTwoAttDictInit()
    {
        // Stage two adds a rocket attack and a tail charge, each followed by a side jump.
        AttackUnit StageTwoAtt0 = new AttackUnit();
        StageTwoAtt0.CurrState = AttackUnit.BossCurrAttackState.GunAttack;
        StageTwoDict.Add(0, StageTwoAtt0);
        AttackUnit StageTwoAtt1 = new AttackUnit();
        StageTwoAtt1.CurrState = AttackUnit.BossCurrAttackState.Idel;
        StageTwoDict.Add(1, StageTwoAtt1);
            
        AttackUnit StageTwoAtt2 = new AttackUnit();
        StageTwoAtt2.CurrState = AttackUnit.BossCurrAttackState.RocketAttack;
        StageTwoDict.Add(2, StageTwoAtt2);
        AttackUnit StageTwoAtt3 = new AttackUnit();
        StageTwoAtt3.CurrState = AttackUnit.BossCurrAttackState.Jump;
        StageTwoDict.Add(3, StageTwoAtt3);
        AttackUnit StageTwoAtt4 = new AttackUnit();
        StageTwoAtt4.CurrState = AttackUnit.BossCurrAttackState.CollideAttack;
        StageTwoDict.Add(4, StageTwoAtt4);
        AttackUnit StageTwoAtt5 = new AttackUnit();
        StageTwoAtt5.CurrState = AttackUnit.BossCurrAttackState.Jump;
        StageTwoDict.Add(5, StageTwoAtt5);
    }
    void stageThreeAttDictInit()
    {
        // Stage three cycles tail charge, Idel, laser attack, then a side jump.
        AttackUnit StageThreeAtt0 = new AttackUnit();
        StageThreeAtt0.CurrState = AttackUnit.BossCurrAttackState.CollideAttack;;
        StageThreeDict.Add(0, StageThreeAtt0);
        AttackUnit StageThreeAtt1 = new AttackUnit();
        StageThreeAtt1.CurrState = AttackUnit.BossCurrAttackState.Idel;
        StageThreeDict.Add(1, StageThreeAtt1);


        AttackUnit StageThreeAtt2 = new AttackUnit();
        StageThreeAtt2.CurrState = AttackUnit.BossCurrAttackState.LaserAttack;
        StageThreeDict.Add(2, StageThreeAtt2);
        AttackUnit StageThreeAtt3 = new AttackUnit();
        StageThreeAtt3.CurrState = AttackUnit.BossCurrAttackState.Jump;
        StageThreeDict.Add(3, StageThreeAtt3);
    }
    //下一个状态
    void StepOver()
    {
        // Once the soldier reports isBreak, the loop ends here: DeadJump runs and no further unit
        // is scheduled.
        if (mySolider.isBreak)
        {
            DeadJump();
            return;
        }
        // A stage change restarts the new queue from its first unit rather than continuing at the
        // old index.
        if (NowBossAttStage!=stageFlag)
        {
            attUnitIndex = 0;
            stageFlag = NowBossAttStage;
        }
        switch (NowBossAttStage)
        {
            case BOSSAttackStage.stage_one:
                // Wraps the index. For example, after unit 5 of stage two, DelayTime raises the
                // index to 6, which is then reset to 0.
                if (attUnitIndex >= StageOneDict.Count)
                {
                    attUnitIndex = 0;
                }
                AttackUnit attunit = StageOneDict[attUnitIndex];
                ExecuteAttUnit(attunit);
                break;
            case BOSSAttackStage.stage_two:
                if (attUnitIndex >= StageTwoDict.Count)
                {
                    attUnitIndex = 0;
                }
                attunit = StageTwoDict[attUnitIndex];
                ExecuteAttUnit(attunit);
                break;
            case BOSSAttackStage.stage_three:
                if (attUnitIndex >= StageThreeDict.Count)
                {
                    attUnitIndex = 0;
                }
                attunit = StageThreeDict[attUnitIndex];
                ExecuteAttUnit(attunit);
                break;
            default:
                break;
        }

    }
    /// <summary>
    /// 执行动作
    /// </summary>
    /// <param name="currunit">当前行为.</param>
    void ExecuteAttUnit(AttackUnit currunit)
    {
        switch (currunit.CurrState)
        {
            case AttackUnit.BossCurrAttackState.Idel:
                IdleUnit();
                break;
            case AttackUnit.BossCurrAttackState.Jump:
                GunJumpUnit();
                break;
            case AttackUnit.BossCurrAttackState.GunAttack:
                GunAttUnit();
                break;
            case AttackUnit.BossCurrAttackState.RocketAttack:
                RocketAttUnit();
                break;
            case AttackUnit.BossCurrAttackState.LaserAttack:
                LaserAttUnit();
                break;
            // Dead is routed to the same tail charge as CollideAttack.
            case AttackUnit.BossCurrAttackState.CollideAttack:
                TailAttUnit();
                break;
            case AttackUnit.BossCurrAttackState.Dead:
                TailAttUnit();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 死亡之前的跳动
    /// </summary>
    void DeadJump()
    {
        // From the back-up spot, the boss first jumps to the centre and waits one second before
        // the death sequence begins.
        if (PostPos==AttackUnit.BossCurrentPos.BackUp)
        {
            myAnimator.CenterJump();
            StartCoroutine(DeadJumpDelay(1));
        }
        else
        {
            DeadUnit();
        }

    }
    IEnumerator DeadJumpDelay(float time)
    {
        yield return new WaitForSeconds(time);
        DeadUnit();
    }

    /// <summary>
    /// 死亡准备动作并逃跑
    /// </summary>
    void DeadUnit()
    {
        myAnimator.DeadReady();
        // The run-away step starts 4.2 seconds after the death-ready animation.
        StartCoroutine(DeadReadyDelay(4.2f));

    }
    /// <summary>
    /// 死亡准备延时
    /// </summary>
    /// <returns>The ready delay.</returns>
    /// <param name="time">Time.</param>
    IEnumerator DeadReadyDelay(float time)
    {
        yield return new WaitForSeconds(time);
        if (AudioManger.Instance!=null)
        {
            AudioManger.Instance.PlayGeneAudio(gameObject, AudioCfg.Player.Sbird_LaH,false,false,1.0f,false);
        }
        // Turns the root toward the player's current hide position and runs to a point 8 units
        // from it along negative world z.
        this.transform.root.transform.rotation = Quaternion.LookRotation(mySolider.PlayCtro.moveTagerPositions[mySolider.PlayCtro.nowHideIndex].transform.position- this.transform.root.transform.position);
        myAnimator.DeadRun(mySolider.PlayCtro.moveTagerPositions[mySolider.PlayCtro.nowHideIndex].transform.position-Vector3.forward*8);

    }
    /// <summary>
    /// 跳跃动作（左右）
    /// </summary>
    void GunJumpUnit()
    {
        // Alternates sides: from Left the boss jumps right, and from any other position it jumps
        // left. It then waits three seconds before the next step.
        if (PostPos == AttackUnit.BossCurrentPos.Left)
        {
            myAnimator.RightJump();
            PostPos = AttackUnit.BossCurrentPos.Right;
            StartCoroutine(DelayTime(3));
        }
        else
        {
            myAnimator.LeftJump();
            PostPos = AttackUnit.BossCurrentPos.Left;
            StartCoroutine(DelayTime(3));
        }
        
    }
    /// <summary>
    /// 直接瞬移并发射子弹的动作特效
    /// </summary>
    void IdleUnit()
    {

        myAnimator.IdleCrazy();
        StartCoroutine(DelayTime(3));


    }
    /// <summary>
    /// 瞬移到左右位置上停顿发射子弹
    /// </summary>
    void GunAttUnit()
    {
        myAnimator.GunAttack();
        StartCoroutine(DelayTime(3));

    }
    /// <summary>
    /// 火箭攻击
    /// </summary>
    void RocketAttUnit()
    {
        // If the boss is not at the back-up spot, it jumps there first and fires two seconds
        // later, so the unit takes six seconds instead of four. PostPos is set to BackUp either
        // way.
        if (PostPos != AttackUnit.BossCurrentPos.BackUp)
        {
            myAnimator.BackUpJump();
            StartCoroutine(RocketJump(2));
        
        }
        else
        {
            myAnimator.RocketAttack();
            StartCoroutine(DelayTime(4));
        }

        PostPos = AttackUnit.BossCurrentPos.BackUp;
    }
    
    /// <summary>
    /// 激光攻击
    /// </summary>
    void LaserAttUnit()
    {
        // Resets the laser counters, so the ground-effect and burn timing in LaserCreateRay start
        // over for this attack.
        num = 0;
        laserBoom = 0;
        if (PostPos != AttackUnit.BossCurrentPos.Center)
        {
            myAnimator.CenterJump();
            StartCoroutine(LaserJump(2));
        }
        else
        {
            // Random.Range with int bounds excludes the maximum, so this picks variant 0 or 1 with
            // equal chance.
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                myAnimator.LaserAttack0();
            }
            else
            {
                myAnimator.LaserAttack1();
            }

            StartCoroutine(DelayTime(7));

        }
        PostPos = AttackUnit.BossCurrentPos.Center;

    }
    /// <summary>
    /// 尾撞攻击
    /// </summary>
    void TailAttUnit()
    {
        // PostPos is never set to Back in this class, so this branch runs each time. The chain
        // lasts 2 + 1.5 + 7.1 + 1 + 0.5 = 12.1 seconds: jump back, slide toward the player's hide
        // position, tail attack, jump to centre, then DelayTime.
        if (PostPos != AttackUnit.BossCurrentPos.Back)
        {
            myAnimator.BackJump();
            StartCoroutine(TailAttJump(2));

        }
    }
    IEnumerator TailAttJump(float time)
    {
        yield return new WaitForSeconds(time);
        myAnimator.SlidingMove(mySolider.PlayCtro.moveTagerPositions[mySolider.PlayCtro.nowHideIndex].transform.position - Vector3.forward*8);
        StartCoroutine(TailAttMove(1.5f));
    }
    IEnumerator TailAttMove(float time)
    {
        yield return new WaitForSeconds(time);

        myAnimator.TailAttack();
        StartCoroutine(TailAtt(7.1f));
    }
    IEnumerator TailAtt(float time)
    {
        yield return new WaitForSeconds(time);
       
        myAnimator.CenterJump();
        // Because of this centre jump, the next unit sees PostPos as Center.
        PostPos = AttackUnit.BossCurrentPos.Center;
        StartCoroutine(TailAttBackJump(1));
    }
    IEnumerator TailAttBackJump(float time)
    {
        yield return new WaitForSeconds(time);
        // Waits a further half second before the next step.
        StartCoroutine(DelayTime(0.5f));
    }
    public void TailAttEffectShow()
    {
        TrailEffectPrefab.SetActive(true);
    }
    public void TailAtteffectHide()
    {
        TrailEffectPrefab.SetActive(false);
    }
    IEnumerator LaserJump(float time)
    {
        yield return new WaitForSeconds(time);
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            myAnimator.LaserAttack0();
        }
        else
        {
            myAnimator.LaserAttack1();
        }

        StartCoroutine(DelayTime(7));
    }
    IEnumerator RocketJump(float time)
    {
        yield return new WaitForSeconds(time);
        myAnimator.RocketAttack();
        StartCoroutine(DelayTime(4));
    }
    /// <summary>
    /// Every unit chain ends here, and this is the only place attUnitIndex is incremented and the
    /// loop continues.
    /// </summary>
    IEnumerator DelayTime(float time)
    {
        yield return new WaitForSeconds(time);
        attUnitIndex += 1;
        StepOver();
    }
    void ShootGroupRocket(GameObject group,GameObject target)
    {
        // GetComponentsInChildren includes the group's own Transform first, so the loop starts at
        // 1 to fire only from the child points.
        Transform[] shootpoints = group.transform.GetComponentsInChildren<Transform>();
        for (int i = 1; i < shootpoints.Length; i++)
        {
            GameObject rocket=(GameObject)Instantiate(RocketPrefab, shootpoints[i].transform.position, shootpoints[i].rotation);
            rocket.GetComponent<BOSS_Bird_Rocket>().targetpoint = target;
            rocket.GetComponent<BOSS_Bird_Rocket>().DemageValue = 25;
            rocket.GetComponent<BOSS_Bird_Rocket>().Shooter = this.transform.root.gameObject;
            // Each rocket is parented to its shoot point, and only the first rocket of a group
            // gets showEffect.
            rocket.transform.parent = shootpoints[i].transform;
            if (i==1)
            {
                rocket.GetComponent<BOSS_Bird_Rocket>().showEffect = true;
            }
        }
    }
    /// <summary>
    /// Fires two rocket groups at two different hide positions out of 0 to 2, one of them the
    /// player's current position, and marks both with a RocketTip. For index 0, sec is 1 or 2; for
    /// index 2, sec is 0 or 1; for index 1, a coin flip picks 0 or 2. Any other index fires
    /// nothing.
    /// </summary>
    public void RandomTwoAttackPosAndShoot()
    {
        int sec = 0;
        switch (mySolider.PlayCtro.nowHideIndex)
        {
            case 0:
                sec = UnityEngine.Random.Range(1, 3);
                // At index 0, the right group targets the player's spot and the left group targets
                // the other spot.
                Instantiate(RocketTip, mySolider.PlayCtro.moveTagerPositions[mySolider.PlayCtro.nowHideIndex].transform.position, Quaternion.identity);
                Instantiate(RocketTip, mySolider.PlayCtro.moveTagerPositions[sec].transform.position, Quaternion.identity);
                ShootGroupRocket(RcoketShootPoint_Right, mySolider.PlayCtro.moveTagerPositions[mySolider.PlayCtro.nowHideIndex]);
                ShootGroupRocket(RcoketShootPoint_Left, mySolider.PlayCtro.moveTagerPositions[sec]);
                break;
            case 1:
                sec = UnityEngine.Random.Range(0, 2);
                if (sec==0)
                {
                    Instantiate(RocketTip, mySolider.PlayCtro.moveTagerPositions[mySolider.PlayCtro.nowHideIndex].transform.position, Quaternion.identity);
                    Instantiate(RocketTip, mySolider.PlayCtro.moveTagerPositions[0].transform.position, Quaternion.identity);
                    ShootGroupRocket(RcoketShootPoint_Right, mySolider.PlayCtro.moveTagerPositions[0]);
                    ShootGroupRocket(RcoketShootPoint_Left, mySolider.PlayCtro.moveTagerPositions[mySolider.PlayCtro.nowHideIndex]);
                }
                else
                {
                    Instantiate(RocketTip, mySolider.PlayCtro.moveTagerPositions[mySolider.PlayCtro.nowHideIndex].transform.position, Quaternion.identity);
                    Instantiate(RocketTip, mySolider.PlayCtro.moveTagerPositions[2].transform.position, Quaternion.identity);
                    ShootGroupRocket(RcoketShootPoint_Left, mySolider.PlayCtro.moveTagerPositions[2]);
                    ShootGroupRocket(RcoketShootPoint_Right, mySolider.PlayCtro.moveTagerPositions[mySolider.PlayCtro.nowHideIndex]);
                }
                break;
            case 2:
                sec = UnityEngine.Random.Range(0, 2);
                Instantiate(RocketTip, mySolider.PlayCtro.moveTagerPositions[mySolider.PlayCtro.nowHideIndex].transform.position, Quaternion.identity);
                Instantiate(RocketTip, mySolider.PlayCtro.moveTagerPositions[sec].transform.position, Quaternion.identity);
                ShootGroupRocket(RcoketShootPoint_Left, mySolider.PlayCtro.moveTagerPositions[mySolider.PlayCtro.nowHideIndex]);
                ShootGroupRocket(RcoketShootPoint_Right, mySolider.PlayCtro.moveTagerPositions[sec]);
                break;

        }
       
    }
    //储能特效
    public void InitLaserStorageEffect()
    {
        // The storage effect is parented to LaserPoint so it follows the boss; DeleteLS destroys
        // it.
        laser1 = (GameObject)Instantiate(LaserStoragePrefab, LaserPoint.transform.position, Quaternion.identity);
        laser1.transform.parent = LaserPoint.transform;
    }
    public void DeleteLS()
    {
        Destroy(laser1);
    }
    /// <summary>
    /// 激光光效
    /// </summary>
    public void InitLaserLineEffect()
    {
        // The beam is parented to LaserPoint, and starting it also starts the per-frame ray loop.
        LaserLine = (GameObject)Instantiate(LsaerLinePrefab, LaserPoint.transform.position, LaserPoint.transform.rotation);
        LaserLine.transform.parent = LaserPoint.transform;
        laserRayShow = true;
        StartCoroutine(LaserRayHit());
    }
    public void DeleteLL()
    {
         Destroy(LaserLine);
        laserRayShow = false;
        // Returns the laser hitbox to its parent's origin once the beam ends.
        LAttbox.transform.localPosition = Vector3.zero;
         StopCoroutine("LaserRayHit");
    }
    IEnumerator LaserRayHit()
    {
        while (laserRayShow)
        {
            RaycastHit hit;
            LaserCreateRay(LaserPoint.transform.position, LaserPoint.transform.forward, out hit);
            // Yields one frame per cast, so the ray follows LaserPoint as the beam moves.
            yield return 0;
        }
    }
    //检测矩阵点是否在地面上飞
    public void LaserCreateRay(Vector3 startPoint,Vector3 dirction,out RaycastHit hit)
    {
        // Casts against every layer except these three, up to 100 units.
        LayerMask layer = 1 << LayerMask.NameToLayer("Ememy") | 1 << LayerMask.NameToLayer("listhenLayer") | 1 << LayerMask.NameToLayer("Ignore Ray");
        layer = ~layer;
        //来自gameobject开始位置的向前射线
        if (Physics.Raycast(startPoint, dirction, out hit, 100, layer.value))
        {
            
            // Only hits on objects tagged Ground drive the effects; other hits leave the hitbox
            // where it was.
            if (hit.collider.CompareTag("Ground"))
            {
                laserBoom++;
                // On the third ground hit, a ground effect spawns and is destroyed after six
                // seconds. From then on it is moved to each new hit point.
                if (laserBoom==3)
                {
                     groundLaser = (GameObject)Instantiate(LaserGroundPrefab, hit.point, Quaternion.identity);
                    Destroy(groundLaser,6);
                }
              
                if (laserBoom>=3)
                {
                    groundLaser.transform.position = hit.point + Vector3.up * 0.02f;
                }
                // The hitbox, like the ground effect, is lifted 0.02 above the hit point.
                LAttbox.transform.position = hit.point + Vector3.up * 0.02f;
                // A burn mark spawns on every third ground hit: 3, 6, 9 and so on.
                if (laserBoom%3==0)
                {
                    GameObject lburn=(GameObject)Instantiate(LsaerBurnPrefab,hit.point,Quaternion.identity);
                }
            }
        }
    }
    void GunShootOneGroup(GameObject[] group)
    {
        // The loop starts at 1, so the first point of each group never shoots. Each point fires a
        // fake shot, and a real shot follows only when a draw from 0 to 3 equals the index. That
        // gives points 1 to 3 a one-in-four chance and later points none.
        for (int i = 1; i < group.Length; i++)
        {
            myAIGun.FakeShoot(group[i].gameObject);
            int num = UnityEngine.Random.Range(0, 4);
            if (i == num)
            {
                myAIGun.RealShoot(group[i].gameObject);
            }
           
        }
    }
    public void HideMuzzleFlash(bool hideFlag)
    {
        for (int i = 0; i < 4; i++)
        {
            GunShootPoint_Left[i].SetActive(!hideFlag);
            GunShootPoint_Right[i].SetActive(!hideFlag);
        }
    }
    public void AllGunAttack()
    {
        HideMuzzleFlash(false);
        // Finds the player body again before each volley and gives it to the gun as its target.
        mySolider.shootingPlayerPos = GameObject.FindGameObjectWithTag("PlayerBody").transform;
        myAIGun.target = mySolider.shootingPlayerPos;
        GunShootOneGroup(GunShootPoint_Right);
        GunShootOneGroup(GunShootPoint_Left);
    }
    //计算夹角
    float angle_360(Vector3 fromDir, Vector3 toDir)
    {
        // 第一步：叉乘求出垂直于 v1、v2 的向量 axis
        Vector3 axis = Vector3.Cross(fromDir, toDir);
        // 第二步：带入夹角公式求出夹角
        //判断负值
        if (axis.z > 0f)
        {
            return Vector3.Angle(fromDir, toDir);
        }
        return 180 - Vector3.Angle(fromDir, toDir);
    }
}
