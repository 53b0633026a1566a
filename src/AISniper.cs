/*
 * Drives a sniper enemy that travels a list of path points with iTween and, at each point, runs a
 * shooting cycle held in whatDo: -1 picks the animation and aim time from the point's data, 1
 * faces the player and starts the laser and aim coroutine, 2 fires, and 0 waits for a coroutine to
 * set the next state. Movement and aiming share nowRunPostion and prePostion: a leg starts while
 * they differ, and RunEnd makes them equal when the tween ends, which switches Update to aiming.
 * After firing, startShoot advances to the next point, or at the last point steps back one point,
 * so the enemy moves between the last two points. GuiderManager steps 33 to 35 raise events and,
 * for AIKind 6 at the last point, turn the next aim into a rocket launch. OnHit applies damage,
 * plays hit or death animations and, on death, stops the coroutines and clears the movement
 * target.
 */
using UnityEngine;
using System.Collections;

public class AISniper : AILevelBasic
{
    /// <summary>
    /// Set on a non-lethal hit and cleared again by hitCallback.
    /// </summary>
    bool enemyZiBao = false;
    /// <summary>
    /// Set by addBoom; once true, Update only refreshes the blood bar.
    /// </summary>
    bool arrive = false;

    public float speedMax;
    /// <summary>
    /// Receives aimTime in ShootRocket before aimTime is shortened, and is written back to aimTime
    /// once the rocket is prepared in startAim.
    /// </summary>
    float aimTimeCache = 0;

    /// <summary>
    /// Player position captured by RPGTips when the warning plays; the rocket flies to this point,
    /// not to where the player is at launch.
    /// </summary>
    Vector3 playerPosition;

    EnemyAnimManager anim;

    /// <summary>
    /// Stops hide from scheduling its delayed advance more than once; cleared on every frame of a
    /// leg.
    /// </summary>
    bool judge = false;
    /// <summary>
    /// While true, Update skips movement and aiming; set by repick and cleared by repickCallback.
    /// </summary>
    bool isRePicking = false;

    public AIGun gun;

    public LaserLineManger LC;

    public GameObject muzzleFlashFront;//枪口火花

    /// <summary>
    /// Set by ShootRocket so the aim step starts no laser and state 2 returns to -1 without firing.
    /// </summary>
    bool isStopLaser = false;
    /// <summary>
    /// True once the rocket has been prepared, which stops ShootRocket from arming again; live
    /// clears it.
    /// </summary>
    bool isAttack = false;

    public bool isRocket = false;
    public GameObject rocket; //火箭预设

    init initObj;
    public GameObject RocketShooter;
    public GameObject SniperGun;

    public GameObject RedEfect;
    public GameObject PurpleEfect;
    public GameObject GreenEfect;
    public GameObject GoldEfect;

    /// <summary>
    /// Lets only one iTween.MoveTo start per leg; goToNextPos and goToPrePos set it again.
    /// </summary>
    bool startMove = true;

    /// <summary>
    /// Counts ordinary hits so that only every second one plays a hit reaction.
    /// </summary>
    int hitCount = 0;

    float hideTime = 2f;
    /// <summary>
    /// Shooting state: -1 choose, 1 start aiming, 2 fire, 0 wait for a coroutine.
    /// </summary>
    int whatDo = -1;
    /// <summary>
    /// Animation index for aim and shot at the current point; -1 means the point is passed without
    /// shooting.
    /// </summary>
    int nextAnim = -1;
    float aimTime = -1f;
    float shootTime = -1f;
    /// <summary>
    /// A leg sets this to 3 and each aim start adds one, so the first aim after arriving makes it
    /// 4, the value startAim checks with isRocket; the rocket path then sets it to 0.
    /// </summary>
    int shootCount = 3;

	/// <summary>
	/// Allocates 20 empty path slots, picks SniperAnimator unless the tag is RocketAI, caches the
	/// player body through init, links the laser to it, and leaves the object inactive until live
	/// shows it.
	/// </summary>
	void Awake()
    {
        runStartPostion = Vector3.zero;
        selfTransform = transform;
        nowRunPostion = Vector3.zero;
        nowRunInfo = new AIRunPoint[20];
        for (int i = 0; i < 20; i++)
        {
            nowRunInfo[i] = new AIRunPoint();
        }

        if (transform.tag != "RocketAI")
        {
            anim = GetComponent<SniperAnimator>();
        }
        else
        {
            anim = GetComponent<EnemyAnimManager>();
        }

        rushSpeedHosting = 0f;

        initObj = GameObject.Find("init").GetComponent<init>(); 
        init();

        this.AddColorEffect();

        gun = gameObject.GetComponent<AIGun>();

        // Must follow init(), which is where shootingPlayerPos is assigned.
        LC.Player = shootingPlayerPos.gameObject;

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

    public void setBurnTime(float burnTime)
    {
        burnTimeLeft = burnTime;
    }

    public float getBurnTime()
    {
        return burnTimeLeft;
    }

    /// <summary>
    /// Runs every frame from moveToTargetPostion, so a change to any property flag shows on the
    /// next frame.
    /// </summary>
    private void AddColorEffect()
    {
        this.HideAllColorEffect();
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

    private void HideAllColorEffect()
    {
        RedEfect.SetActive(false);
        PurpleEfect.SetActive(false);
        GreenEfect.SetActive(false);
        GoldEfect.SetActive(false);
    }

    /// <summary>
    /// Points nowRunPostion at the first path slot; because startMove is set, the next Update
    /// starts the first leg.
    /// </summary>
    public void live()
    {
        isAttack = false;
        glFuncion.Hide(gameObject, true);
        nowPathIndex = 0;
        nowRunPostion = nowRunInfo[nowPathIndex].runPoint;        
    }

    /// <summary>
    /// The blood bar is refreshed before the dead, arrived and reloading checks, so it keeps
    /// following the enemy when nothing else runs; with no my_data the percentage stays 100.
    /// </summary>
    void Update()
    {               
        float bloodPercent = 100;
        if (my_data != null)
        {
            bloodPercent = blood / my_data.HP;
        }

        if (bloodBar != null)
        {
            bloodBar.updateRefresh(bloodPos.position, bloodPercent, (int)AILevel);
        }

        if (isDead || arrive)
        {
            return;
        }

        if (isRePicking)
        {
            return;
        }

        moveToTargetPostion();
    }

    /// <summary>
    /// Steps back one point and starts a new leg; at index 0 it stays put and starts no movement.
    /// </summary>
    private void goToPrePos()
    {
        nowPathIndex--;
        if (nowPathIndex < 0)
        {
            nowPathIndex = 0;
            return;
        }
        nowRunPostion = nowRunInfo[nowPathIndex].runPoint;
        startMove = true;
    }

    /// <summary>
    /// The guard is tested before the increment; startShoot, HideRocketDelay and the no-shot branch
    /// check for the last point before calling, and move back or re-aim there instead.
    /// </summary>
    private void goToNextPos()
    {
        if (nowPathIndex > runPointCount - 1)
        {
            return;
        }
        nowPathIndex++;
        nowRunPostion = nowRunInfo[nowPathIndex].runPoint;
        startMove = true;
    }

    /// <summary>
    /// LookRotation treats targetPos as a direction; the factor 15 * deltaTime moves a quarter of
    /// the way per frame at 60 frames per second.
    /// </summary>
    private void SmoothRotate(Vector3 targetPos)
    {
        Quaternion tempAngle = Quaternion.LookRotation(targetPos, Vector3.up);
        Quaternion solution = Quaternion.Lerp(transform.rotation, tempAngle, 15 * Time.deltaTime);
        selfTransform.rotation = solution;
    }

    void refreshShootObj()
    {
    }

    /// <summary>
    /// Plays the hide animation and advances to the next point after hideTime seconds; judge keeps
    /// the Invoke from being queued again each frame.
    /// </summary>
    void hide()
    {
        if (!judge)
        {
            anim.Hide(1);
            Invoke("goToNextPos", hideTime);//hide等动作播完
            judge = true;
        }
    }

    void addBoom()
    {
        arrive = true;
        anim.Place();
    }

    /// <summary>
    /// iTween onupdate callback that stops the tween once the enemy is dead, so a body does not
    /// keep sliding to its target.
    /// </summary>
    void DeadStop()
    {
        if (isDead)
        {
            iTween.Stop(gameObject);
        }
    }

    /// <summary>
    /// iTween oncomplete callback; setting prePostion to the target is what switches
    /// moveToTargetPostion to the aiming branch.
    /// </summary>
    void RunEnd()
    {
        prePostion = nowRunPostion;
        transform.position = nowRunPostion;
    }

    void moveToTargetPostion()
    {
        // A zero target means there is nowhere to go; OnHit sets it on death.
        if (nowRunPostion == Vector3.zero)
        {
            return;
        }
        this.AddColorEffect();

        // Runs on every frame of a leg, not only the first.
        if (prePostion != nowRunPostion)
        {
            if (startMove)
            {
                startMove = false;
                // iTween takes speed in units per second and calls RunEnd and DeadStop by name on
                // this object.
                Hashtable hash = new Hashtable();
                hash.Add("easeType", iTween.EaseType.linear);
                hash.Add("speed", speedMax);
                hash.Add("looktarget",nowRunPostion);
                hash.Add("loopType", "none");
                hash.Add("position", nowRunPostion);
                hash.Add("oncomplete", "RunEnd");
                hash.Add("onupdate", "DeadStop");
	            iTween.MoveTo(gameObject, hash);
                if (transform.tag != "RocketAI")
                {
                    move();
                }
            }

            shootCount = 3;
            // Rocket enemies switch back to the sniper gun and call move on every frame of the
            // leg; others call move only when the tween starts.
            if (transform.tag == "RocketAI")
            {
                RocketShooter.SetActive(false);
                SniperGun.SetActive(true);
                move();
            }
            judge = false;
            muzzleFlashFront.SetActive(false);
        }
        else// 瞄准
        {
            // Runs every frame at a point, before the state switch, so guider changes apply on the
            // same frame.
            SniperTeXie();
            this.CheckGuider();

            rushSpeedHosting = 0f;

            if (whatDo == -1)
            {
                muzzleFlashFront.SetActive(false);
                if (nowRunInfo[nowPathIndex].shootType == 0)
                {
                    nextAnim = -1;
                }
                else
                {
                    // Integer Random.Range excludes its upper bound: with shootType 2,
                    // shootAnimArray[0] or [1] is chosen.
                    nextAnim = nowRunInfo[nowPathIndex].shootAnimArray[
                                   UnityEngine.Random.Range(0,
                                        nowRunInfo[nowPathIndex].shootType)
                        ];
                }

                // Float Random.Range includes both ends, so aimTime lies between SpaceTime[0] and
                // SpaceTime[1].
                aimTime = UnityEngine.Random.Range
                    (
                        nowRunInfo[nowPathIndex].SpaceTime[0],
                        nowRunInfo[nowPathIndex].SpaceTime[1]
                    );

                whatDo = 1;               
                shootTime = my_data.shootSpace;
            }
            else if (whatDo == 1)
            {
                muzzleFlashFront.SetActive(false);
                Quaternion tempAngle = Quaternion.LookRotation((shootingPlayerPos.position - transform.position).normalized);
                transform.rotation = tempAngle;
                if (nextAnim == -1)
                {
                    // There is no next point to run to at the last point, so it logs an error and
                    // goes back to -1 to choose again.
                    if (nowPathIndex == runPointCount - 1)
                    {
                        Debuger.LogError("最后一个点攻击方式不能为跑");
                        nextAnim = 1;
                        whatDo = -1;
                    }
                    else
                    {
                        goToNextPos();
                        whatDo = -1;
                    }
                    return;
                }
                if (transform.tag == "RocketAI")
                {
                    RocketShooter.SetActive(false);
                    SniperGun.SetActive(true);
                }

                if (isStopLaser)
                {
                    
                }
                else
                {
                    LC.RandomLaserLineMode = true;
                    // The laser lock time equals the delay passed to startAim, so lock and shot
                    // end together.
                    LC.FindPlayerTime = aimTime;//准心锁定时间
                    LC.StartRandomLaserLineMode();//光线
                }
                
                anim.Aim(nextAnim);//动画开始

                // Set before the coroutine starts so the following frames wait; startAim sets 2
                // after aimTime.
                whatDo = 0;
                StartCoroutine(startAim(aimTime));//攻击


                shootCount++;
            }
            else if (whatDo == 2)
            {
                // When the laser was held back for the rocket, no bullet is fired; the flag is
                // cleared and a new cycle begins.
                if (isStopLaser)
                {
                    isStopLaser = false;
                    whatDo = -1;
                }
                else
                {
                    muzzleFlashFront.SetActive(true);
                    Quaternion tempAngle = Quaternion.LookRotation((shootingPlayerPos.position - transform.position).normalized);
                    transform.rotation = tempAngle;
                    anim.Shoot(nextAnim);
                    LC.CloseLaserLine();

                    // The flash is hidden after 0.3 seconds; startShoot fires now and moves on
                    // after shootTime.
                    StartCoroutine(MuzzleDelayHide(0.3F));
                    StartCoroutine(startShoot(shootTime));


                    whatDo = 0;
                }
            }
            else if (whatDo == 0 && shootCount != 0)
            {
                Quaternion tempAngle = Quaternion.LookRotation((shootingPlayerPos.position - transform.position).normalized);
                transform.rotation = tempAngle;
            }
        }
    }

    private void CheckGuider()
    {
    }

    IEnumerator MuzzleDelayHide(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        muzzleFlashFront.SetActive(false);
    }

    private void SniperTeXie()
    {
        // Both guider steps need the enemy alive and at a given point: 33 at the second-to-last
        // point, 34 at the last point for AIKind 6.
        if (blood > 0 && GuiderManager.guiderID == 33 && nowPathIndex == runPointCount - 2)
        {
            EventManager.GetInstance().dispath(EventKey.CreatePlayerForces, bloodPos, 0);
            GuiderManager.guiderID = 34;
        }

        if (blood > 0 && GuiderManager.guiderID == 34 && nowPathIndex == runPointCount - 1 && AIKind == 6)
        {
            EventManager.GetInstance().dispath(EventKey.CreatePlayerForces, bloodPos, 0);
            GuiderManager.guiderID = 35;
        }

        this.ShootRocket();
    }

    /// <summary>
    /// Arms the rocket at guider step 35 at the last point; because SniperTeXie runs before the
    /// state switch, the 0.1 aim time is used on the frame whatDo is 1, after state -1 has drawn a
    /// new aimTime.
    /// </summary>
    private void ShootRocket()
    {
        if (blood > 0 && GuiderManager.guiderID == 35 && nowPathIndex == runPointCount - 1 && AIKind == 6)
        {
            if (!isAttack)
            {//准备射击
                isStopLaser = true;
                shootCount = 4;
                aimTimeCache = aimTime;
                aimTime = 0.1f;
                GuiderBehavior.obj = this.transform;
            }
        }
    }

    /// <summary>
    /// After the delay it sets state 2, but for a rocket enemy with shootCount 4 it instead swaps
    /// to the launcher, starts the 1.8 second bar timer and wind-up animation, and puts state back
    /// to 0, so no bullet is fired.
    /// </summary>
    IEnumerator startAim(float delayTime)
    {
        RunAim();
        if (!isRocket)
        {
            if (bloodBar != null)
            {
                bloodBar.StartTimer(delayTime);
            }
        }
       
        if (!StyleManager.isRPC)
        {
            Quaternion tempAngle = Quaternion.LookRotation((shootingPlayerPos.position - transform.position).normalized);
            transform.rotation = tempAngle;
        }

        yield return new WaitForSeconds(delayTime);
        whatDo = 2;

        if (isRocket && shootCount == 4)
        {
            if (transform.tag == "RocketAI")
            {
                RocketShooter.SetActive(true);
                SniperGun.SetActive(false);
            }

            if (bloodBar != null)
            {
                bloodBar.StartTimer(1.8F);
            }
            anim.RocketPre();
            shootCount = 0;
            whatDo = 0;
            isAttack = true;
            aimTime = aimTimeCache;
            LC.CloseLaserLine();
            this.RPGTips();
        }
    }

    /// <summary>
    /// Setting StyleManager.isRPC makes startAim stop turning to the player; the warning sound
    /// plays on the Bip01 child.
    /// </summary>
    public void RPGTips()
    {
        StyleManager.isRPC = true;
        if (AudioManger.instance != null)
        {
            AudioManger.instance.PlayGeneAudio(gameObject.transform.Find("Bip01").gameObject, AudioCfg.SystemAlarm.warn_RPG, false, false, 1F, false);
        }
        playerPosition = shootingPlayerPos.position;
    }

    /// <summary>
    /// Spawns the rocket at the muzzle flash with the enemy's rotation, sends it to the stored
    /// playerPosition, then lets HideRocketDelay move on.
    /// </summary>
    public void ShootRocketAnimCallBack()
    {
        GameObject obj = Instantiate(rocket, muzzleFlashFront.transform.position, transform.rotation) as GameObject;
        Projectile oPro = obj.GetComponent<Projectile>();
        oPro.shooter = gameObject;
        oPro.smoke.SetActive(true);
        oPro.go(playerPosition, true);

        StartCoroutine("HideRocketDelay");
    }

    /// <summary>
    /// At the last point it aims again with the same animation; elsewhere it advances and chooses
    /// anew.
    /// </summary>
    IEnumerator HideRocketDelay()
    {
        yield return new WaitForSeconds(0.8F);

        if (nowPathIndex == runPointCount - 1)
        {
            whatDo = 1;
        }
        else
        {
            goToNextPos();
            whatDo = -1;
        }
    }

    void RunAim()
    {
    }

    /// <summary>
    /// At the last point it steps back and sets state 1 instead of -1; legs leave whatDo alone, so
    /// on arrival it aims at once with the previous animation and aim time.
    /// </summary>
    IEnumerator startShoot(float shootSpace)
    {
        shoot();
        Quaternion tempAngle = Quaternion.LookRotation((shootingPlayerPos.position - transform.position).normalized);
        transform.rotation = tempAngle;
        yield return new WaitForSeconds(shootSpace);

        if (nowPathIndex == runPointCount - 1)
        {
            goToPrePos();
            whatDo = 1;
        }
        else
        {
            goToNextPos();
            whatDo = -1;
        }
    }

    void startRun()
    {
        whatDo = 1;
    }

    void shoot()//模型射击动画，AI控制统一的射击
    {
        gun.RealShoot(3);
    }

    /// <summary>
    /// Plays the reload animation once; Update pauses until repickCallback, but coroutines already
    /// running keep going.
    /// </summary>
    public override void repick()
    {
        if (!isRePicking)
        {
            anim.Reload(2);
            isRePicking = true;
        }
    }

    public override void repickCallback()
    {
        isRePicking = false;
        gun.RepickCallBack();
    }

    /// <summary>
    /// Turns toward the next point by 5 * deltaTime of the remaining angle and plays the run
    /// animation with rushSpeedHosting.
    /// </summary>
    private void move()
    {
        Quaternion tempAngle = Quaternion.LookRotation((nowRunPostion - transform.position).normalized);
        if (tempAngle != Quaternion.Euler(0, 30, 0))
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, tempAngle, Time.deltaTime * 5f);
        }
        anim.Run(1, rushSpeedHosting);
    }

    public override void hitCallback()
    {
        enemyZiBao = false;
    }

    /// <summary>
    /// The hit effect plays even when damage is ignored; at guider step 35, an AIKind 6 enemy only
    /// takes damage from key 4.
    /// </summary>
    public void OnHit(ShootInfo info)//AI受到伤害
    {
        if (isDead)
        {
            muzzleFlashFront.SetActive(false);
            return;
        }
        info.hitEffect = true;
        OnHitEffect();

        if (GuiderManager.guiderID == 35 && info.key != 4 && AIKind == 6)
        {
            return;
        }

        blood -= info.damageNumber; 
        if (blood <= 0)
        {
            whatDo = 0;
            // Stops any pending aim, shot or advance coroutine so none moves the enemy after
            // death.
            StopAllCoroutines();
            //--死亡
            anim.SetIsDead_Animator();
            anim.AIDead_Anim = true;
            info.isDead = true;
            if (info.isHitHead)
            {
                anim.Dead(1);
            }
            else
            {
                if (info.key == 5)
                {
                    anim.Dead(2);
                }
                else
                {
                    anim.Dead(0);
                }
            }
            isDead = true;
            nowRunPostion = Vector3.zero;//让自己死亡后不继续走
            LC.CloseLaserLine();

            if (AudioManger.instance != null)
            {
                AudioManger.instance.StopGeneAudio(gameObject.transform.Find("Bip01").gameObject);
            }
            isRemove = true;//死亡之后销毁
            father.AIdead(gameObject,info);
            delBloodBar();
            SendAIAddProp();

            HideAllColorEffect();
            muzzleFlashFront.SetActive(false);
        }
        else
        {
            //--受到伤害动画
            if (info.isHitHead)
            {
                if (info.key == 1)//临时处理
                {
                    anim.HitHead();
                }
                else if (info.isBird)
                {
                    anim.HitHead();
                }
                else
                {
                    // Only even counts react: the second and fourth ordinary hits animate, the
                    // first and third do not.
                    hitCount++;
                    if (hitCount % 2 == 0)
                    {
                        anim.HitHead();
                    }
                }
            }
            else
            {
                //--临时处理
                if (info.key == 1)
                {
                    anim.Hited(2);
                }
                else if (info.isBird)
                {
                    anim.Hited(1);
                }
                else
                {
                    hitCount++;
                    if (hitCount % 2 == 0)
                    {
                        anim.Hited(1);
                    }
                }
            }
            if (!enemyZiBao)
            {
                enemyZiBao = true;
            }
        }
    }
}
