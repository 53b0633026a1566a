/*
 * Drives a path-following enemy soldier. iTween carries it from waypoint to waypoint, and at each
 * arrival a small state machine in moveToTargetPostion picks an action, aims, fires a burst
 * through AIGun and then moves on. Update runs that machine every frame unless the soldier is
 * dead, placing a bomb or reloading. The coroutines startAim and startShoot change the shared
 * state field when their waits end, and OnHit stops them on death. Tutorial steps in GuiderManager
 * advance on arrival, hit and death, and flagged soldiers throw grenades or SOS calls in place of
 * some bursts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AIGeneralSolider : AILevelBasic
{
    public float speedMax;

    float waitTime = 2f;
    float hideDelay = 2f;
    EnemyAnimManager animManager;
    /// <summary>
    /// Arrival state machine: -1 chooses an action and timings, 1 starts aiming or moves on, 2
    /// starts a burst, and 0 means a coroutine is running and the soldier only keeps facing the
    /// player.
    /// </summary>
    int state = -1;
    int actionId = -1;
    /// <summary>
    /// Counts aim starts since the last grenade or SOS throw; startAim compares it with 2 for
    /// grenades and with my_data.SOSTime for SOS calls.
    /// </summary>
    int aimCount;
    float aimTime = -1f;
    float shootTime = -1f;
    float spareTime = -1f;
    bool isHiding = false;
    bool isWaiting = false;
    float lastShootTime;
    bool isHit = false;
    /// <summary>
    /// Lets moveToTargetPostion start one tween per new waypoint; goToNextPos and goToPrePos set it
    /// again.
    /// </summary>
    bool needMove = true;
    bool isReloading = false;
    bool isPlacingBoom = false;
    float recordTime;
    Vector3 recordPosition;
    public GameObject muzzleFlashFront;
    public AIGun gun;
    Hashtable moveArgs = new Hashtable();
    Quaternion wujinRotation = Quaternion.identity;
    Vector3 fragTarget = Vector3.zero;
    public bool isflag = false;
    public bool isSOS = false;
    public GameObject frag;
    public GameObject Sos;
    /// <summary>
    /// Builds twenty empty run-point slots for the path, finds the player body to aim at and
    /// subscribes to the two sniper guide events that OnDestroy later removes.
    /// </summary>
    void Awake()
    {
        targetPostion = Vector3.zero;
        mTran = transform;
        nowRunPostion = Vector3.zero;
        runPointList = new AIRunPoint[20];
        for (int i = 0; i < 20; i++)
        {
            runPointList[i] = new AIRunPoint();
        }
        animManager = GetComponent<EnemyAnimManager>();
        _nowRunSpeed = 0;
        shootingPlayerPos = GameObject.FindGameObjectWithTag("PlayerBody").transform;
        gun = gameObject.GetComponent<AIGun>();
        isRemove = false;

        EventManager.GetInstance().addEvent(EventKey.sniper_aim, SniperAim);
        EventManager.GetInstance().addEvent(EventKey.guider_sniperopen, OpenSniperAim);
        AddColorEffect();
        muzzleFlashFront.SetActive(false);
    }
    void OnDestroy()
    {
        EventManager.GetInstance().removeEvent(EventKey.sniper_aim, SniperAim);
        EventManager.GetInstance().removeEvent(EventKey.guider_sniperopen, OpenSniperAim);
    }
    void GetCurrentAIAddProperty()
    {

    }
    public GameObject RedEfect;
    public GameObject PurpleEfect;
    public GameObject GreenEfect;
    public GameObject GoldEfect;
    public AICollisionChecker collidCheck;

    /// <summary>
    /// Several tint effects can be on at once, one for each property flag that is set.
    /// </summary>
    void AddColorEffect()
    {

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
    /// Reacts only when a living soldier stands at the last point of its path, and only once the
    /// tutorial has reached step 28.
    /// </summary>
    void SniperAim(object user, int gde)
    {
        if (nowRunIndex != runPathNum - 1 || blood <= 0)
        {
            return;
        }
        if (GuiderManager.StepCheck(28, 1, 1))
        {
            EventManager.GetInstance().dispath(EventKey.guider_sniperaim, transform, 0);
            GuiderManager.mainStep = 28;
        }
    }

    void OpenSniperAim(object user, int gde)
    {
        // Only the living are pointed at through the scope (step 30), as in SniperAim.
        if (blood <= 0)
        {
            return;
        }
        EventManager.GetInstance().dispath(EventKey.guider_sniperopen_callback, transform, gde);
    }
    public void setBurnTime(float time)
    {
        burnTime = time;
    }
    public float getBurnTime()
    {

        return burnTime;
    }

    /// <summary>
    /// Scales damage and health by the same bonus share: with damage 10, damageplus 2 and
    /// damageplus_total 4, the added part is 2*10/4 = 5, giving 15.
    /// </summary>
    public override void readAIData()
    {
        gun.BulletNumbers = (int)my_data.inClip;
        gun.curRoundBulletNumber = (int)my_data.inClip;
        gun.shootInfo.damage = my_data.damage + extenalProper.damageplus * my_data.damage / extenalProper.damageplus_total;
        blood = my_data.hp + extenalProper.damageplus * my_data.hp / extenalProper.damageplus_total;
        // Keeps the starting health so it can be compared later with what is left.
        realRecordBlood = blood;
        gun.ShootColdTime = my_data.fireRate;
        muzzleFlashFront.SetActive(false);
        bullets = (int)my_data.inClip;
        _nowRunSpeed = my_data.moveSpeed;
    }
    public void OnBecameVisible()
    {

    }
    void OnBecameInvisible()
    {
    }
    void Update()
    {
        // Stays 100 when there is no data; otherwise it is the remaining share of health, for
        // example 30 of 120 gives 0.25.
        float bloodRate = 100f;

        if (my_data != null)
        {

            bloodRate = blood / my_data.hp;
        }
        if (isDead || isPlacingBoom)
            return;

        if (bloodBar != null && blood >= 0)
        {
            bloodBar.updateRefresh(bloodPos.position, bloodRate, (int)AILevel);
        }
        // A reload freezes movement and the state machine until repickCallback clears the flag.
        if (isReloading == true)
            return;
        moveToTargetPostion();
    }


    /// <summary>
    /// Steps back one waypoint; at index 0 it stays put and sets no new target, so no tween starts.
    /// </summary>
    void goToPrePos()
    {
        nowRunIndex--;
        if (nowRunIndex < 0)
        {
            nowRunIndex = 0;
            return;
        }
        nowRunPostion = runPointList[nowRunIndex].mRunPosition;
        needMove = true;
    }
    /// <summary>
    /// The guard returns only once the index is already past the last point.
    /// </summary>
    void goToNextPos()
    {
        if (nowRunIndex > runPathNum - 1)
            return;
        nowRunIndex++;
        nowRunPostion = runPointList[nowRunIndex].mRunPosition;
        needMove = true;
    }
    void SmoothRotate(Vector3 direction)
    {
        Quaternion targetRotation = Quaternion.LookRotation(direction, Vector3.up);

        Quaternion smoothRotation = Quaternion.Lerp(transform.rotation, targetRotation, 15 * Time.deltaTime);

        mTran.rotation = smoothRotation;
    }
    void refreshShootObj()
    {

    }

    /// <summary>
    /// Plays the hide animation once and moves on after hideDelay; the flag is cleared when the
    /// soldier next travels.
    /// </summary>
    void hide()
    {
        if (isHiding == false)
        {
            animManager.Hide(1);
            Invoke("goToNextPos", hideDelay);
            isHiding = true;
        }
    }
    void addBoom()
    {
        isPlacingBoom = true;
        animManager.Place();
    }
    /// <summary>
    /// Called by iTween when the tween ends; making prePostion equal the target switches
    /// moveToTargetPostion from travel to the arrival branch.
    /// </summary>
    void RunEnd()
    {
        prePostion = nowRunPostion;
    }
    /// <summary>
    /// Called on every tween update, so a soldier killed mid-run stops where it is.
    /// </summary>
    void DeadStop()
    {
        if (isDead)
        {
            iTween.Stop(gameObject);
        }
    }
    void moveToTargetPostion()
    {
        // A zero target means there is no path yet, or the soldier has been removed, so nothing is
        // done.
        if (nowRunPostion == Vector3.zero)
            return;
        // prePostion differs from the target until RunEnd runs at the end of the tween, so this
        // branch covers the whole journey.
        if (prePostion != nowRunPostion)
        {
            muzzleFlashFront.SetActive(false);
            AddColorEffect();
            if (needMove)
            {
                needMove = false;
                moveArgs.Clear();
                if (extenalProper.isWujinMode)
                {
                    moveArgs.Add("easeType", iTween.EaseType.linear);
                }
                else
                {
                    moveArgs.Add("easeType", iTween.EaseType.linear);
                }
                // In wujin mode the speed is fixed at 3 and there is no look target; the heading
                // is instead locked to wujinRotation, worked out once from the start position.
                if (extenalProper.isWujinMode)
                {
                    moveArgs.Add("speed", 3);
                }
                else
                {
                    moveArgs.Add("speed", speedMax);
                    moveArgs.Add("looktarget", nowRunPostion);
                }
                moveArgs.Add("loopType", "none");
                moveArgs.Add("x", nowRunPostion.x);
                moveArgs.Add("y", nowRunPostion.y);
                moveArgs.Add("z", nowRunPostion.z);
                // DeadStop and RunEnd are called by name on this object by iTween, so renaming
                // them breaks the movement.
                moveArgs.Add("onupdate", "DeadStop");
                moveArgs.Add("oncomplete", "RunEnd");
                iTween.MoveTo(gameObject, moveArgs);
                muzzleFlashFront.SetActive(false);
                if (extenalProper.isWujinMode)
                {
                    animManager.WujinRewardRun();
                    wujinRotation = Quaternion.LookRotation((nowRunPostion - transform.position).normalized);
                }
                else
                {

                    animManager.Run(1, _nowRunSpeed);
                }
            }
            isHiding = false;
            move();
            if (extenalProper.isWujinMode)
            {
                transform.rotation = wujinRotation;
            }
            animManager.RunSpeed = _nowRunSpeed;
        }
        else
        {

            // Everything from here on runs every frame while the soldier stands at a waypoint.
            CheckGuider();
            _nowRunSpeed = 0;
            animManager.RunSpeed = _nowRunSpeed;

            if (state == -1)
            {
                muzzleFlashFront.SetActive(false);
                if (runPointList[nowRunIndex].actionNum == 0)
                {
                    actionId = -1;
                }
                else
                {
                    // Picks one of the point's actions at random; a point with no actions gives
                    // -1, which means "run on" rather than attack.
                    actionId = runPointList[nowRunIndex].actionIds[UnityEngine.Random.Range(0, runPointList[nowRunIndex].actionNum)];

                }
                // Frag thrower prefab instances, found by their clone name, use a fixed aim time
                // in place of the random one.
                aimTime = UnityEngine.Random.Range(my_data.aimTimeMin, my_data.aimTimeMax);
                if (transform.name == "AIFrag01Prefab(Clone)")
                {
                    aimTime = my_data.fragAimTime;
                }
                // The integer overload of Random.Range excludes the top value, so this is 6 or 7.
                shootTime = UnityEngine.Random.Range(6, 8);
                state = 1;
                if (extenalProper.isWujinMode)
                {
                    transform.rotation = wujinRotation;
                }
            }
            else if (state == 1)
            {
                if (actionId == -1)
                {
                    // Running on is not possible from the final point; in wujin mode the soldier
                    // instead removes itself as dead, and clearing the target makes later updates
                    // return early.
                    if (nowRunIndex == runPathNum - 1)
                    {
                        Debuger.LogError("最后一个点攻击方式不能为跑");
                        actionId = 1;
                        state = -1;
                        if (extenalProper.isWujinMode)
                        {
                            ShootInfo shootInfo = new ShootInfo();
                            shootInfo.index = 6;
                            isRemove = true;
                            father.AIdead(gameObject, shootInfo);
                            animManager.Dead(0);
                            nowRunPostion = Vector3.zero;
                            return;
                        }

                    }
                    else
                    {
                        // Running on skips aiming: the next waypoint is set and the state goes
                        // back to -1 for when the soldier arrives there.
                        goToNextPos();
                        state = -1;
                        if (extenalProper.isWujinMode)
                        {
                            transform.rotation = wujinRotation;
                        }
                        return;
                    }

                }

                muzzleFlashFront.SetActive(false);
                Quaternion aimRotation = Quaternion.LookRotation((shootingPlayerPos.position - transform.position).normalized);
                transform.rotation = aimRotation;
                animManager.Aim(actionId);
                aimCount++;
                // State 0 keeps this branch from starting a second coroutine; startAim sets the
                // next state when its wait ends.
                StartCoroutine(startAim(aimTime));
                state = 0;
            }
            else if (state == 2)
            {
                muzzleFlashFront.SetActive(true);
                Quaternion shootRotation = Quaternion.LookRotation((shootingPlayerPos.position - transform.position).normalized);
                transform.rotation = shootRotation;
                animManager.Shoot(actionId);
                // As with aiming, state 0 holds until startShoot finishes and sets -1.
                StartCoroutine(startShoot(shootTime));
                state = 0;
            }
            else if (state == 3)
            {
            }
            else if (state == 0)
            {
                Quaternion waitRotation = Quaternion.LookRotation((shootingPlayerPos.position - transform.position).normalized);
                transform.rotation = waitRotation;
            }


        }
    }
    /// <summary>
    /// Runs every frame while the soldier is at a waypoint and moves the tutorial on when the step,
    /// the point index, the soldier kind and the wave all match.
    /// </summary>
    void CheckGuider()
    {
        if (GuiderManager.isGuiderLevel == false)
        {
            return;
        }
        if (GuiderManager.mainStep == 7 && nowRunIndex == runPathNum - 1)
        {
            EventManager.GetInstance().dispath(EventKey.guider_shootnext_target, transform, 8);
            GuiderManager.mainStep = 8;
        }

        if (GuiderManager.mainStep == 17 && AIKind == 5 && nowRunIndex == 0)
        {
            EventManager.GetInstance().dispath(EventKey.guider_sos, bloodPos, 0);
            GuiderManager.mainStep = 18;
        }
        if (nowRunIndex == runPathNum - 1)
        {
            if (GuiderManager.mainStep == 18)
            {
                // Setting step 19 right after the throw keeps the grenade from being thrown again
                // on the next frame.
                throwFrag();
                GuiderManager.mainStep = 19;
            }
            if (GuiderManager.StepCheck(27, 1, 1) && waves == 1)
            {
                GuiderManager.ClearShootState();
                // Freezes the game while the guide for step 27 points at the back weapon and the
                // guide figure.
                Time.timeScale = 0.0f;
                List<string> itemNames = new List<string>();
                itemNames.Add("BackWeapon");
                itemNames.Add("GuiderRole");
                List<Vector3> offsets = new List<Vector3>();
                offsets.Add(new Vector3(-30, -15, 0));
                Vector3 roleOffset = new Vector3(-60, 100, 0);
                offsets.Add(roleOffset);
                GuiderManager.CheckGuid(27, itemNames, offsets, null, true);
            }
        }
        CheckAimNewTarget();
    }
    /// <summary>
    /// The SOS marker is removed after 2 seconds, and a scheduled task calls BeginAddBloodFun,
    /// which adds 50 health through father.
    /// </summary>
    void throwSos()
    {
        GameObject sosObject = Instantiate(Sos) as GameObject;
        sosObject.transform.position = transform.position;
        Destroy(sosObject, 2);
        if (PlanTool.SingleInstance != null)
        {
            PlanTool.SingleInstance.AddTimeTask("addallbloodspec", 1, BeginAddBloodFun, null, 1);
        }
    }
    void BeginAddBloodFun(object user)
    {
        father.AddBlood(50);
    }
    /// <summary>
    /// The target is the player's current hide point, read only when a blood bar exists; otherwise
    /// the previous fragTarget, zero at first, is used.
    /// </summary>
    void throwFrag()
    {
        if (bloodBar != null)
        {
            bloodBar.StartTimer(1);
            fragTarget = PlayCtro.moveTagerPositions[PlayCtro.nowHideIndex].transform.position;
        }
        animManager.ThrowFragPre();
        StartCoroutine(ThrowFragPreTime(1));
    }
    void CheckAvoidFrag()
    {
        if (GuiderManager.StepCheck(20, 1, 1))
        {
            Time.timeScale = 0.1f;
            EventManager.GetInstance().dispath(EventKey.guider_avoid, null, 0);
        }
    }
    /// <summary>
    /// After the one-second wind-up matching the bar timer, the throw animation is played.
    /// </summary>
    IEnumerator ThrowFragPreTime(float delay)
    {
        yield return new WaitForSeconds(delay);
        animManager.ThrowShoot();
    }

    /// <summary>
    /// Creates the grenade at the muzzle, marks it as thrown by the AI and launches it toward
    /// fragTarget from a start point that depends on which scene is loaded.
    /// </summary>
    void ThrowFragAnimCall()
    {
        GameObject fragObject = Instantiate(frag, muzzleFlashFront.transform.position, Quaternion.identity) as GameObject;
        Frag fragComponent = fragObject.GetComponent<Frag>();
        fragComponent.isAi = true;

        fragComponent.Shooter = gameObject;
        extenalProper.isFragActive = true;
        if (AudioManger.instance != null)

            AudioManger.instance.PlayGeneAudio(gameObject, AudioCfg.SystemAlarm.AudioFragShoot, false, false, 1f, false);

        if (Application.loadedLevel == 10)
        {
            fragComponent.go(fragTarget + transform.up * 1 + transform.forward * 0.5f, fragTarget);
        }
        else if (Application.loadedLevel == 11)
        {
            fragComponent.go(fragTarget + transform.up * 1, fragTarget);
        }
        else
            fragComponent.go(fragTarget - transform.forward * 2 - transform.up * 0.2f, fragTarget);
        // In the tutorial at step 20 this slows time to a tenth so the player can react to the
        // grenade.
        CheckAvoidFrag();
    }

    /// <summary>
    /// Aims for the given time and then sets state 2 to shoot; on every second aim a grenade
    /// thrower throws in place of shooting, and an SOS soldier calls for help on aim number
    /// SOSTime, both resetting to state 1.
    /// </summary>
    IEnumerator startAim(float time)
    {
        RunAim();
        if (isSOS)
        {
            if (aimCount == my_data.SOSTime)
            {
                if (bloodBar != null)
                {
                    bloodBar.StartTimer(time);
                }
            }
        }
        yield return new WaitForSeconds(time);

        state = 2;
        if (isflag)
        {
            if (aimCount == 2)
            {
                throwFrag();
                // Because aimCount is reset here, the SOS check below cannot also fire on the same
                // aim.
                state = 1;
                aimCount = 0;
            }
        }
        if (isSOS)
        {
            if (aimCount == my_data.SOSTime)
            {

                AddBloodCd(null);


            }
        }

    }

    /// <summary>
    /// Going back to state 1 makes the soldier aim again in place of shooting after the call.
    /// </summary>
    void AddBloodCd(object user)
    {
        throwSos();
        state = 1;
        aimCount = 0;
    }

    /// <summary>
    /// Turns a fifth of the way per second-scaled step toward the player, smoothing the turn over
    /// several frames.
    /// </summary>
    void RunAim()
    {

        Quaternion aimRotation = Quaternion.LookRotation((shootingPlayerPos.position - transform.position).normalized);
        if (aimRotation != Quaternion.Euler(0, 30, 0))
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, aimRotation, Time.deltaTime * 5);
        }
    }

    /// <summary>
    /// Fires one shot whenever more than 1/spurtNum seconds have passed since the last, so a
    /// spurtNum of 10 gives about ten shots a second.
    /// </summary>
    IEnumerator startShoot(float time)
    {
        lastShootTime = Time.time;
        int shotCount, realShotInterval;
        shotCount = 0;
        // Every shot whose count is a multiple of this interval goes through RealShoot, and the
        // others only FakeShoot. With spurtNum 10 and spurtRate 0.3 the interval is 3, so shots 0,
        // 3, 6 and 9 are real. If the product is below 1 the interval is held at 1, so every shot is real.
        realShotInterval = Mathf.Max(1, (int)(my_data.spurtNum * my_data.spurtRate));

        while (true)
        {

            if (Time.time - lastShootTime > 1f / my_data.spurtNum)
            {

                if (shotCount % realShotInterval == 0)
                {

                    shotCount++;
                    gun.RealShoot(1);
                }
                else
                {
                    shotCount++;
                    gun.FakeShoot();
                }
                lastShootTime = Time.time;
            }
            // The loop ends once the count exceeds spurtNum, so spurtNum 10 fires shots 0 to 10,
            // eleven in all.
            if (shotCount > my_data.spurtNum)
                break;
            else
                yield return 0;
        }
        gun.StopGunSound();
        // At the last point the soldier steps back one waypoint, and elsewhere it goes forward; in
        // both cases state -1 makes it choose again on arrival.
        if (nowRunIndex == runPathNum - 1)
        {
            goToPrePos();
            state = -1;

        }
        else
        {
            goToNextPos();
            state = -1;

        }
        muzzleFlashFront.SetActive(false);
    }

    void startRun()
    {
        state = 1;
    }
    /// <summary>
    /// Starts the reload animation only once; repickCallback ends the reload and refills the gun.
    /// </summary>
    public override void repick()
    {
        Debuger.Log("普通士兵子弹打完");
        muzzleFlashFront.SetActive(false);
        if (isReloading == false)
        {
            Debuger.Log("普通士兵换子弹");
            animManager.Reload(2);
            isReloading = true;
        }
    }
    public override void repickCallback()
    {
        isReloading = false;
        gun.RepickCallBack();
    }
    /// <summary>
    /// Outside wujin mode the soldier turns smoothly toward the waypoint while iTween moves it; in
    /// wujin mode the rotation is set by the caller.
    /// </summary>
    void move()
    {
        if (!extenalProper.isWujinMode)
        {

            Quaternion moveRotation = Quaternion.LookRotation((nowRunPostion - transform.position).normalized);
            if (moveRotation != Quaternion.Euler(0, 30, 0))
            {
                transform.rotation = Quaternion.Lerp(transform.rotation, moveRotation, Time.deltaTime * 5);
            }
        }
    }
    public override void hitCallback()
    {
        isHit = false;
    }

    int timesFxHit;
    /// <summary>
    /// Ignores hits once dead, so a soldier dies only once.
    /// </summary>
    public void OnHit(ShootInfo iDamage)
    {
        if (isDead)
        {
            return;
        }

        blood -= iDamage.damage;
        OnHitEffect();
        iDamage.isEffect = true;

        if (blood <= 0)
        {
            // Stopping the coroutines keeps a pending aim or burst from changing state or moving
            // the soldier after death.
            StopAllCoroutines();
            // The order matters: at step 30 the first check moves the step to 31, so
            // CheckSniperCloseGuide sends the close event on the same hit.
            CheckSniperOpenGuideOver();
            CheckSniperCloseGuide();
            GuiderEnableView();
            CheckReloadGuide();
            CheckSniperOpenGuide();
            if (collidCheck != null)
            {
                collidCheck.IsDead();
            }
            isDead = true;
            iDamage.isDead = true;
            // A headshot uses death animation 1, a shot with index 5 uses 2 and any other shot
            // uses 0.
            if (iDamage.iSheadShoot)
            {
                animManager.Dead(1);
            }
            else
            {
                if (iDamage.index == 5)
                {
                    animManager.Dead(2);
                }
                else
                {
                    animManager.Dead(0);
                }
            }
            isRemove = true;
            father.AIdead(gameObject, iDamage);
            SendAIAddProp();
            HideAllColorEffect();
            muzzleFlashFront.SetActive(false);
        }
        else
        {

            if (iDamage.index == 1)
            {
                animManager.Hited(2);
            }
            else
            {
                if (iDamage.bAwlay)
                {
                    animManager.Hited(1);
                }
                else
                {
                    // Hits that are not forced play a reaction only on every second one, so hits
                    // 2, 4 and 6 animate.
                    timesFxHit++;

                    if (timesFxHit % 2 == 0)
                    {
                        animManager.Hited(1);
                    }
                }
            }
            if (isHit == false)
            {
                isHit = true;

            }
        }
    }

    public void GuiderEnableView()
    {

        if (!GuiderManager.isGuiderLevel)
        {
            return;
        }
        if (GuiderManager.mainStep == 9 || GuiderManager.mainStep == 10 || GuiderManager.mainStep == 29)
        {
            EventManager.GetInstance().dispath(EventKey.guider_enableview, null, 2);
            EventManager.GetInstance().dispath(EventKey.guider_enableskillbtn, null, 0);
        }
        // Runs even when the step did not match, so the scheduled task for removing the headshot
        // view is always cancelled.
        PlanTool.SingleInstance.RemoveTask(PlanToolCfg.removeguiderviewforheadshoot);

    }

    public void CheckReloadGuide()
    {

        if (!GuiderManager.isGuiderLevel)
        {
            return;
        }

        // At step 12 the reload guide starts and a timed task later sends the forced-shot-over
        // event; at step 9, or at 12 when StepCheck fails, only a forced shot is asked for.
        if (GuiderManager.StepCheck(12, 1, 1))
        {

            PlanTool.SingleInstance.AddTimeTask("waitdeadana", 1, WaitDeadAna, null, 1);
            GuiderManager.isShootReload = true;
        }
        else if (GuiderManager.mainStep == 12 || GuiderManager.mainStep == 9)
        {
            EventManager.GetInstance().dispath(EventKey.guider_forceshoot, null, 0);
        }
    }
    void WaitDeadAna(object user)
    {

        EventManager.GetInstance().dispath(EventKey.guider_forceshootover, null, 0);

    }

    void CheckSniperOpenGuide()
    {
        if (!GuiderManager.isGuiderLevel)
        {
            return;
        }

        if (GuiderManager.StepCheck(30, 1, 1))
        {

            EventManager.GetInstance().dispath(EventKey.guider_sniperopen, null, 30);
            GuiderManager.mainStep = 30;
        }
    }

    void CheckSniperOpenGuideOver()
    {

        if (!GuiderManager.isGuiderLevel)
        {
            return;
        }

        if (GuiderManager.mainStep == 30)
        {
            EventManager.GetInstance().dispath(EventKey.guider_sniperopen_over, null, 0);
            GuiderManager.mainStep = 31;
            GuiderBehavior.enableitem = null;
        }
    }
    void CheckSniperCloseGuide()
    {

        if (!GuiderManager.isGuiderLevel)
        {
            return;
        }

        if (GuiderManager.mainStep == 31)
        {
            EventManager.GetInstance().dispath(EventKey.guider_sniperclose, null, 0);

        }
        // 以防万一----------
        if (GuiderManager.mainStep == 27)
        {
            GuiderManager.mainStep = 31;
        }
    }
    public void CheckAimNewTarget()
    {
        if (!GuiderManager.isGuiderLevel)
        {
            return;
        }

        // In wave 1 the guide points at this soldier as the new target and turns off UI touch
        // until the guide turns it on again.
        if (GuiderManager.StepCheck(11, 1, 2) && waves == 1)
        {
            EventManager.GetInstance().dispath(EventKey.guider_aimtarget, transform, 0);
            GuiderManager.mainStep = 11;
            UICamera.touchEnabled = false;
        }
    }
}
