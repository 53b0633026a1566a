/*
 * Drives one enemy AI that travels along a queue of run points and, at each stop, aims at and
 * fires on the object tagged PlayerBody before moving on. Update refreshes the health bar and
 * calls moveToTargetPostion each frame. While the target point differs from prePostion, move
 * starts one iTween leg, either running or walking while firing. On arrival, the isPassbyStatus
 * state machine picks a random action, waits in startAim, then fires in startShoot until time runs
 * out and another point is chosen. OnHit subtracts damage and plays hit or death animations, and
 * the two event handlers added in Awake are removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;

public class AIMachine : AILevelBasic 
{

    public float speedMax;
    Vector3 targetPostion;
    EnemyAnimManager enemy_anim;//AI身上的动画组件

    bool isWalking;
    bool isShoting;
    bool isHiding;
    bool isHiting;
    bool isTimeout;
    /// <summary>
    /// Set only by addBoom; once true, Update returns before even the health bar is refreshed.
    /// </summary>
    bool _AIDead = false;

    public GameObject muzzleFlashFront;
    float nextFireTime = 0;
    AIGun aigun;
    /// <summary>
    /// Makes the setup part of move run once per leg; it is cleared again on each arrival frame.
    /// </summary>
    bool do_checkwall = false;
    int dir;
    /// <summary>
    /// Guards the run tween so iTween.MoveTo is issued once per leg; goToNextPos, goToPrePos,
    /// RunEnd and WalkEnd set it back to true.
    /// </summary>
    bool isPlayingRun = true;
    int runmode_iswalk1;
    /// <summary>
    /// Despite the name, startShoot keeps firing only while this is true, so clearing it ends the
    /// firing loop on its next frame.
    /// </summary>
    bool isNotToShoot;

    public GameObject RedEfect   ;
    public GameObject PurpleEfect;
    public GameObject GreenEfect ;
    public GameObject GoldEfect  ;

    /// <summary>
    /// Plays the role of isPlayingRun for walking legs, so the walk tween is started only once.
    /// </summary>
    bool isRunEndToAim = true;
    /// <summary>
    /// Shared by head and body hits, so plain hits of either kind alternate between playing and
    /// skipping a reaction.
    /// </summary>
    int hitRandomCount;

    float runInterval = 2f;
    /// <summary>
    /// -1 means the current point has no action, and the AI moves straight on to the next point.
    /// </summary>
    int action_Index = -1;
    float aim_time = -1f;
    float realtime_to_shoot = -1f;
    /// <summary>
    /// One argument table reused for every iTween call; it is cleared before each use so keys from
    /// the previous leg cannot clash.
    /// </summary>
    Hashtable aHash = new Hashtable();
 

    void Awake()
    {
        isAIDead = false;
        direction = Vector3.zero;
        myTransform = transform;

        nowRunPostion = Vector3.zero ;
        // Fixed capacity of 20 points; countRunPoints gives how many of them are in use.
        runPointsQueue = new AIRunPoint[20] ;
        
        for (int i = 0; i < 20; i++)
        {     
            runPointsQueue[i] = new AIRunPoint();          
        }

        enemy_anim = GetComponent<EnemyAnimManager>();
        passby_anim_speed = 0;
        // Every aim and facing calculation uses this transform; FindGameObjectWithTag returns null
        // when no object has the tag, and reading .transform then throws.
        shootingPlayerPos = GameObject.FindGameObjectWithTag("PlayerBody").transform;
        aigun = gameObject.GetComponent<AIGun>();
        
        // The AI starts inactive; WaittoStartFire ignores events until the object is activated.
        gameObject.SetActive(false);
        muzzleFlashFront.SetActive(false);

        runmode_iswalk1 = getRandomRunMode(true);
        AddColorEffect() ;
        isWalking = false;
        
        
        isRemove = false ;
       
        do_checkwall = false ;
        isNotToShoot = false ;
        muzzleFlashFront.SetActive(false);
        // Both handlers are removed in OnDestroy, so the event manager does not keep calling into
        // a destroyed object.
        EventManager.GetInstance().addEvent(EventKey.FragAimTargets, FragAimTarget);
        EventManager.GetInstance().addEvent(EventKey.WaitStartFire, WaittoStartFire);
    }
    

    void OnDestroy()
    {
        EventManager.GetInstance().removeEvent(EventKey.FragAimTargets, FragAimTarget);
        EventManager.GetInstance().removeEvent(EventKey.WaitStartFire, WaittoStartFire);
    }

    void AddColorEffect()
    {
        // Each effect object follows one inherited flag independently, so several colours can show
        // at once.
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

    //摩托车AI狙击枪 分享给真实玩家的地方
    void FragAimTarget(object param, int id)
    {
        // Answers only while alive and on a valid run point, and hands its own transform out as
        // the aim target.
        if(blood<=0 || currRunIndex<0)  return;
        EventManager.GetInstance().dispath(EventKey.DeliverAimTarget, myTransform,0);
    }

    int getRandomRunMode(bool a_bFirst)
    {
        if (a_bFirst)
        {
            return Random.Range(0, 1);
        }
        else 
        {
            // A later call flips the stored mode: 0 gives 1, and any other value gives 0.
            if (runmode_iswalk1==0)
                return 1;
            return 0;
        }
    }

    public void setBurnTime(float burntimes)
    {
        burntime = burntimes;
    }

    public float getBurnTime()
    { 
        return  burntime;
    }

    public override void readAIData()
    {
        aigun.BulletNumbers = (int)my_data.AIBulletNumbers;
        aigun.totalBulletNumbers = (int)my_data.AIBulletNumbers;
        aigun.ShootColdTime = my_data.AIShootColdTime;
        // Damage grows with progress: power 10, KillNumber 20 and CurKillNum 10 give 10 + 10*10/20
        // = 15. Blood below scales the same way.
        aigun.tempshootinfo.damage = my_data.AIShootPower + level_basic_data.CurKillNum * my_data.AIShootPower / level_basic_data.KillNumber;
        blood = my_data.AIBlood + level_basic_data.CurKillNum * my_data.AIBlood / level_basic_data.KillNumber;
        // Keeps the scaled starting health.
        realRecordBlood = blood;
        muzzleFlashFront.SetActive(false);
        Debuger.Log((object)("blood=" + blood));
        bullets = (int)my_data.AIBulletNumbers;
        passby_anim_speed = my_data.AIPassbyAnimSpeed ; // 旁路动画
    }

    void Update()
    {
        if (_AIDead) return;
        if (isAIDead) return;
        // The fraction is taken against the unscaled my_data.AIBlood, not against the scaled
        // starting blood.
        float blood_percent = blood / my_data.AIBlood;
        
        if (bloodBar != null)
        {
            bloodBar.updateRefresh(bloodPos.position, blood_percent, (int)AILevel);
        }
        // While timed out, the bar still refreshes but the AI stops moving and acting.
        if(isTimeout) return;
        moveToTargetPostion();
    }

    void goToPrePos()
    {
        // At index 0 the index is clamped back to 0 and the target is left unchanged, so no new
        // leg starts.
        currRunIndex--;
        if(currRunIndex<0)
        {
            currRunIndex = 0 ;
            return ;   
        }
        nowRunPostion = runPointsQueue[currRunIndex].targetPos ;    
        isPlayingRun=true;
    }
    void goToNextPos()
    {

        currRunIndex++;
        // Clamps at the last point without changing the target, so stepping past the end starts no
        // new leg.
        if(currRunIndex>countRunPoints-1)
        {
            currRunIndex = countRunPoints -1 ;
            return ;
        }
        nowRunPostion = runPointsQueue[currRunIndex].targetPos ;   
        isPlayingRun=true;
    }

    void SmoothRotate(Vector3 dir)
    {
        Quaternion toward = Quaternion.LookRotation(dir, Vector3.up);
        // With a factor of 15*deltaTime, at 60 fps each frame covers a quarter of the remaining
        // turn.
        Quaternion rotation = Quaternion.Lerp(transform.rotation, toward, 15 * Time.deltaTime);
        myTransform.rotation = rotation;
    }
    void refreshShootObj()
    {
    }

    void hide()
    {
        // The flag stops repeated calls from queuing more than one delayed goToNextPos;
        // moveToTargetPostion clears it while moving.
        if (!isHiding)
        {
            enemy_anim.Hide(1);
            Invoke("goToNextPos", runInterval);
            isHiding = true;
        }
    }

    void addBoom()
    {
        _AIDead = true;
        enemy_anim.Place();
    }

    void CheckMechineGuider()
    {
        if (!GuiderManager.isGuideScene)
        {
            return; 
        }

        // Runs once per guide: setting the step to 13 makes later arrivals skip the dispatch.
        if (GuiderManager.GuideStep < 13)
        {
            Transform headpos = GetComponent<EnemyHUD>().HUDTarget;
            EventManager.GetInstance().dispath(EventKey.GuideFirAppearAIMac, headpos, 0);
            GuiderManager.GuideStep = 13;
        }
    }

    void CheckGuidThrowFrag()
    {
        // This is only called when currRunIndex is 0, so it can only go on when countRunPoints is
        // 3.
        if (currRunIndex != countRunPoints - 3)
        {
            return;
        }

        if (GuiderManager.StepCheck(22, 1, 1))
        {
            level_basic_data.isNeedShowguide = true;
            EventManager.GetInstance().dispath(EventKey.GudieShowThrowFrag, null, 0);
            GuiderManager.GuideStep = 22;
        }     
    }

    void RunEnd()
    {
        // Called as the iTween oncomplete. Making prePostion equal nowRunPostion is what
        // moveToTargetPostion reads as arrival.
        prePostion = nowRunPostion;
        isPlayingRun = true;
        isRunEndToAim = true;
        transform.rotation = Quaternion.LookRotation((shootingPlayerPos.position - transform.position).normalized);
    }

    void WalkEnd()
    {
        prePostion = nowRunPostion;
        isPlayingRun = true;
        isRunEndToAim = true;
        // Unlike RunEnd, this also switches to the aim animation.
        enemy_anim.Aim(1);
        transform.rotation = Quaternion.LookRotation((shootingPlayerPos.position - transform.position).normalized);
    }

    void DeadStop()
    {
        // Called on every tween update, so a leg in progress is stopped as soon as the AI dies.
        if (isAIDead)
        {
            iTween.Stop(gameObject);
            
        }

    }

    void moveToTargetPostion()
    {  
        // A zero vector means no target has been set yet, so nothing happens.
        if (nowRunPostion == Vector3.zero)     return;

        if (prePostion != nowRunPostion)
        {
            AddColorEffect();

            muzzleFlashFront.SetActive(false);
            isHiding = false;
            move();
            passby_anim_speed = Mathf.Lerp(passby_anim_speed, speedMax, Time.time);
        }
        else
        { //AI已经到达目标点   
            // The guide checks run only at the first point.
            if ( currRunIndex == 0 )
            { 
                CheckMechineGuider();

                //新手周 扔雷的地方
                CheckGuidThrowFrag();
            }
          
            passby_anim_speed = 0;
            enemy_anim.WalkShootSpeed = passby_anim_speed;
            enemy_anim.RunSpeed = passby_anim_speed;

            do_checkwall = false ;
            // isPassbyStatus values: -1 chooses an action, 1 acts on it, 0 waits while facing the
            // player, 2 starts firing, and 3 does nothing.
            if(isPassbyStatus == -1)//没有做事情
            {
                isNotToShoot = false;
                muzzleFlashFront.SetActive(false);
                if (runPointsQueue[currRunIndex].countActionIndex == 0)
                {
                    action_Index = -1;
                }
                else 
                {
                    // The int Random.Range excludes its upper bound, so a count of 3 picks entry
                    // 0, 1 or 2.
                    action_Index = runPointsQueue[currRunIndex].actionIndexs[Random.Range(0 , runPointsQueue[currRunIndex].countActionIndex) ];
                }
                
                aim_time = Random.Range(my_data.AI_Aim_Min_Time, my_data.AI_Aim_Max_Time);
                realtime_to_shoot = Random.Range(5, 6);
                isPassbyStatus = 1;
            }
            else if(isPassbyStatus == 1) //转到瞄准的状态
            {
                if (action_Index == -1)
                {
                    // With no next point to run to, the status stays 1 and this branch runs again
                    // on every frame.
                    if (currRunIndex == countRunPoints - 1)
                    {
                        Debuger.LogError("最后一个点攻击方式不能为跑");
                        isPassbyStatus = 1;
                    }
                    else
                    {
                        goToNextPos();
                        isPassbyStatus = -1;
                    }
                    
                }
                else
                {
                    isNotToShoot = false;
                    muzzleFlashFront.SetActive(false);
                    Quaternion toward = Quaternion.LookRotation((shootingPlayerPos.position - transform.position).normalized);
                    transform.rotation = toward;
                    enemy_anim.Aim(1);
                    // In a guide scene up to step 15, aiming waits for the WaitStartFire event
                    // instead. The status still becomes 0, so the AI holds and faces the player.
                    if (!GuiderManager.isGuideScene || GuiderManager.GuideStep > 15)
                    {
                        StartCoroutine(startAim(aim_time));
                    }
                    isPassbyStatus = 0;
                }
                    
               
            }else if(isPassbyStatus==2){  //进入射击状态
                
                Quaternion toward = Quaternion.LookRotation((shootingPlayerPos.position - transform.position).normalized);
                transform.rotation = toward;
                isNotToShoot = true;
                enemy_anim.Shoot(1);
                muzzleFlashFront.SetActive(true);
                // Status 2 is set by startAim. Dropping back to 0 right away makes sure only one
                // firing coroutine is started.
                StartCoroutine(startShoot(realtime_to_shoot));
                isPassbyStatus = 0;
                
            }else if(isPassbyStatus == 3) { //正在处理中

            }else if(isPassbyStatus == 0)
            {
                Quaternion toward = Quaternion.LookRotation((shootingPlayerPos.position - transform.position).normalized);
                transform.rotation = toward;
            }
        }

    }
    int isPassbyStatus = -1;
    void WaittoStartFire(object e,int str)
    {
        // StartCoroutine cannot run on an inactive object, so events received before activation
        // are dropped.
        if (!gameObject.activeSelf)
        {
            return;
        }
        StartCoroutine(startAim(aim_time));
    }

    IEnumerator startAim(float time)
    {
        if (bloodBar != null)
        {
            // The bar timer runs for the same time as the wait, so it shows when firing will
            // begin.
            bloodBar.StartTimer(time);
        }
        yield return new WaitForSeconds(time);
        isPassbyStatus = 2;
    }

    public void ShowMuzzleFlash()
    {
        muzzleFlashFront.SetActive(true);
    }

    //暂时停用

    void RunAim()
    {
        Quaternion toward = Quaternion.LookRotation((shootingPlayerPos.position - transform.position).normalized);
        if (toward != Quaternion.Euler(0, 30, 0))
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, toward, Time.deltaTime * 5);
        }
        
    }

    IEnumerator startShoot(float time)
    {
        // Starting from now means the first shot waits one full interval.
        nextFireTime = Time.time;
        int fireCount = 0;
        // Every fireCountLerp-th shot is real and the rest are fake. For example, 10 shots per
        // second times 0.3 gives 3, so shots 0, 3 and 6 hit. A product below 1 is raised to 1,
        // so every shot is real.
        int fireCountLerp = Mathf.Max(1, (int) (my_data.AIShootPerSecondBullet * my_data.AIShootPerSecondBulletLerp ));
        float startTime = Time.time ;
        // Death ends this loop through StopAllCoroutines rather than through the flag.
        while (isNotToShoot)
        {
            Quaternion toward = Quaternion.LookRotation((shootingPlayerPos.position - transform.position).normalized);
            transform.rotation = toward;
            // One shot per interval of 1/AIShootPerSecondBullet seconds: at 10 per second, a shot
            // fires once more than 0.1 s has passed.
            if (Time.time - nextFireTime > 1f / my_data.AIShootPerSecondBullet)
            {
                if (fireCount % fireCountLerp == 0)
                {
                    fireCount += 1;
                    aigun.RealShoot(1);
                }
                else
                {
                    fireCount += 1;
                    aigun.FakeShoot();
                }
                nextFireTime = Time.time;
            }
            // When the firing time runs out, the AI steps back one point from the last point and
            // forward from any other, then returns to status -1 to choose again.
            if (Time.time - startTime > time)
            {
                aigun.StopGunSound();
                Debuger.Log("超出射击时间");
                isNotToShoot = false;
                if (currRunIndex == countRunPoints - 1)
                {
                    Debuger.Log("超出1");
                    goToPrePos();
                    isPassbyStatus = -1;
                }
                else
                {
                    goToNextPos();
                    Debuger.Log("超出2");
                    isPassbyStatus = -1;
                }
                yield break;
            }
            // Yielding 0 waits one frame, so aim and timing are checked every frame.
            yield return 0;
        }
    }

    void startRun()
    {
        isPassbyStatus = 1;    
    }

    override public void repick()
    {
        // While timed out the call is ignored; otherwise the gun's repick is completed at once.
        if (!isTimeout)  repickCallback();
    }

    override public void repickCallback()
    {  

        isTimeout = false;
        aigun.RepickCallBack();
    }

    void move()
    {
        // Called every frame until arrival. The turn below eases toward the target at 5*deltaTime
        // per frame.
        Quaternion toward = Quaternion.LookRotation((nowRunPostion - transform.position).normalized);

        if (toward != Quaternion.Euler(0, 30, 0))
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, toward, Time.deltaTime * 5);
        }

        if (!do_checkwall)
        {
            AIRunPoint tempRunPoint = runPointsQueue[currRunIndex];
            // A walking point fires while moving. After 10 seconds startShoot advances the run
            // index just as it does at a stop.
            if (tempRunPoint.isWalk)
            {
                isNotToShoot = true;
                StartCoroutine(startShoot(10f));
                Debuger.Log("走跑的逻辑" + realtime_to_shoot);
                passby_anim_speed = 1;
                enemy_anim.WalkShootSpeed = passby_anim_speed;
                if (isRunEndToAim)
                {
                    isRunEndToAim = false;

                    aHash.Clear();
                    aHash.Add("easeType", iTween.EaseType.linear);
                    // Walking legs use a fixed speed of 4, while running legs below use speedMax.
                    aHash.Add("speed", 4);
                    aHash.Add("looktarget", nowRunPostion);
                    aHash.Add("loopType", "none");
                    aHash.Add("Position", nowRunPostion);
                    aHash.Add("oncomplete", "WalkEnd");
                    aHash.Add("onupdate", "DeadStop");
                    iTween.MoveTo(gameObject, aHash);
                }

                
            }
            else {
                isNotToShoot = false;
                enemy_anim.Run(1, passby_anim_speed);
                passby_anim_speed = 4 ;
                enemy_anim.RunSpeed = passby_anim_speed;
                if (isPlayingRun)
                {
                    isPlayingRun = false ;
                    aHash.Clear();
                    aHash.Add("easeType", iTween.EaseType.linear);
                    aHash.Add("speed", speedMax);
                    aHash.Add("looktarget", nowRunPostion);
                    aHash.Add("loopType", "none");
                    aHash.Add("Position", nowRunPostion);
                    aHash.Add("oncomplete", "RunEnd");
                    aHash.Add("onupdate", "DeadStop");
                    iTween.MoveTo(gameObject, aHash);
                }
                
            }
            // Marks setup done so later frames of the same leg only rotate.
            do_checkwall = true;
        }

    }

    public override void hitCallback()
    {
        isHiting = false;
    }

    public void OnHit(ShootInfo shootinfo)
    {
        if (isAIDead)
        {
            isHiting = false;
            return;
        }

        OnHitEffect();

        // In a guide scene before step 14, hits do no damage.
        if (GuiderManager.isGuideScene && GuiderManager.GuideStep < 14)
        {
            shootinfo.damage = 0;
        }

        blood -= shootinfo.damage;

        if (blood <= 0)
        {
            isPassbyStatus = 0;
            // Stops the aim and firing coroutines so a dead AI cannot move on to status 2 or keep
            // shooting.
            StopAllCoroutines();
            enemy_anim.SetIsDead_Animator();
            enemy_anim.AIDead_Anim = true;
            muzzleFlashFront.SetActive(false);
            // Marking the ShootInfo tells the caller that this hit killed the AI.
            shootinfo.isAIDead = true;
            shootinfo.isdead = true;
            isPassbyStatus = 0;
            // Death animation: a headshot plays 1, weaponID 5 plays 2, and anything else plays 0.
            if (shootinfo.isHeadshot)
            {
                enemy_anim.Dead(1);
            }
            else if (shootinfo.weaponID == 5)
            {
                enemy_anim.Dead(2);
            }
            else
            {
                enemy_anim.Dead(0);
            }
            isAIDead = true;
            isRemove = true ;
            isNotToShoot = false;

            //打死AI       进行对应的金币，血量操作
            father.AIdead(gameObject, shootinfo);
            
            //动画没打完之前 这里一定要先删除，
            delBloodBar();

            //将道具加成发送给服务器，由服务器进行加成存储
            SendAIAddProp();

            HideAllColorEffect();
        }
        else 
        {
            // Hit reactions: weaponID 1 plays 2, a dull hit plays 3 on the head or 1 on the body,
            // and other hits play a reaction only on every second such hit.
            if (shootinfo.isHeadshot)
            {
                if (shootinfo.weaponID == 1)
                {
                    enemy_anim.Hited(2);
                }
                else if (shootinfo.isDull)
                {
                    enemy_anim.Hited(3);
                }
                else
                {
                    hitRandomCount += 1;
                    if (hitRandomCount % 2 == 0)
                    {
                        enemy_anim.Hited(3);
                    }
                }
            }
            else if (shootinfo.weaponID == 1)
            {
                enemy_anim.Hited(2);
            }
            else if (shootinfo.isDull)
            {
                enemy_anim.Hited(1); 
            } 
            else
            {
                hitRandomCount += 1;
                if (hitRandomCount % 2 == 0)
                {
                    enemy_anim.Hited(1);                    
                }
            }
            // Cleared again by hitCallback.
            if (isHiting == false)
            {
                isHiting = true;
            }
        }
    }




}
