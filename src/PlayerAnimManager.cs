/*
 * Drives the player's Animator through bool and trigger parameters, and moves the player for its
 * scripted runs, walks, slides and victory vault. Public methods set parameters. Update polls the
 * base layer each frame to move the transform, to fire queued upper-layer triggers, and to end the
 * rocket, vault and victory-run states. iTween calls the run and slide helpers back by name, and
 * the methods named as callbacks report finished actions to the PlayerControl on the root object.
 * State is shared with other code through GameConst flags such as IsRunFinished and
 * IsPlayerWaitingRocket.
 */
using System.Collections;
using UnityEngine;

public class PlayerAnimManager : MonoBehaviour
{
    public Animator Anim;

    private GameObject gameObj;

    private float moveSpeed;

    /// <summary>
    /// Per-frame movement in the Run state multiplies this by the animator's RunSpeed float.
    /// GameStartRunItween also uses it as the iTween speed. Finishing a run sets it to 0, and
    /// starting one sets it to 5.
    /// </summary>
    public float RunSpeed = 5f;

    public float RunSpeedAdjust = 1f;

    public float WalkSpeedAdjust = 1f;

    public float SlideingLenght = 3f;

    public float SlideingSpeed = 3f;

    public float SomerSaultSpeed = 4f;

    private Vector3 OldPostion = Vector3.zero;

    private Vector3 _targetPosition;

    private int testint = 1;

    private PlayerControl mPalyerControl;

    /// <summary>
    /// Picks the slide variant for SlideRuning: 1 triggers a somersault within 2 units of the
    /// target, and 2 starts sliding within 3.5 units.
    /// </summary>
    private int _runChangeGun;

    /// <summary>
    /// Requests made by RunChangeGun and RunChangeReload. Update turns each into a single trigger
    /// and then clears it.
    /// </summary>
    private bool runChangeGunFlag;

    private bool runchangeReloadFlag;

    /// <summary>
    /// Set by VictoryJumpRun; while it is true, the Run state checks the distance to the exit
    /// point.
    /// </summary>
    private bool PlayerVictoryRunFlg;

    private bool JumpBarrier;

    /// <summary>
    /// Holds the end position passed to GameStartRun.
    /// </summary>
    private Vector3 gsstartpos;

    /// <summary>
    /// Left-hand match target for the barrier vault. VictoryJumpRun sets it before the JumpBarrier
    /// state can run.
    /// </summary>
    private Transform barrierlefthand;

    /// <summary>
    /// Hit requests from outside. Update plays them only while the base layer is in an aim or shoot
    /// state, and otherwise discards them so they cannot fire later.
    /// </summary>
    public bool IsHitedBigflg;

    public bool IsHitedLittleflg;

    //动画状态信息
    public AnimatorStateInfo stateinfo;

    /// <summary>
    /// Parameter names are hashed once. Some calls pass the string name instead, and both forms
    /// reach the same parameter, so names such as "isThrow" must match the controller exactly,
    /// including case.
    /// </summary>
    private int isIdle = Animator.StringToHash("IsIdle");

    private int isSildeRun = Animator.StringToHash("IsSlideRun");

    private int isSomerSault = Animator.StringToHash("IsSomerSault");

    private int isStandAim = Animator.StringToHash("IsStandAim");

    private int isStandShoot = Animator.StringToHash("IsStandShoot");

    private int isStandIdle = Animator.StringToHash("IsStandIdle");

    private int isSquatReload = Animator.StringToHash("IsSquatReload");

    private int isStandDead = Animator.StringToHash("IsStandDead");

    private int isVictory = Animator.StringToHash("IsVictory");

    private int isRun = Animator.StringToHash("IsRun");

    private int isWalk = Animator.StringToHash("IsWalk");

    private int isThrow = Animator.StringToHash("isThrow");

    private int isWillThrow = Animator.StringToHash("isWillThrow");

    private int isLongShoot = Animator.StringToHash("isLongShoot");

    private int isRokcetWati = Animator.StringToHash("isRokcetWati");

    private int isRocketShoot = Animator.StringToHash("isRocketShoot");

    private int isRunChangGun = Animator.StringToHash("IsRunChangGun");

    private int isRunReload = Animator.StringToHash("IsRunReload");

    private int IsHitedBig = Animator.StringToHash("IsHitedBig");

    private int IsHitedLittle = Animator.StringToHash("IsHitedLittle");

    private int IsAnyStateToIdle = Animator.StringToHash("IsAnyStateToIdle");

    private int RunTrigger = Animator.StringToHash("RunTrigger");

    private int barrierTrigger = Animator.StringToHash("JumpBarrierTrigger");

    public void resetTest()
    {
    }

    /// <summary>
    /// Starts at IdleStateNumber, so the first StandIdleAnimEvent pushes it to 3 and fires the
    /// alternate idle. After that the count goes 0, 1, 2, 3, so every third event fires it.
    /// </summary>
    private int IdleState = 2;

    //闲暇状态值
    private const int IdleStateNumber = 2;

    private void Awake()
    {
        // Awake caches the Animator and PlayerControl that every other method uses.
        Anim = GetComponent<Animator>();
        gameObj = base.gameObject;
        mPalyerControl = base.transform.root.GetComponent<PlayerControl>();
        // stateinfo has not been read yet, so the idle-state check inside hide does not return
        // early here.
        hide();
        // Layers 1 and 2 are used only when the controller has at least three layers. The same
        // check gates the run-time gun change and reload triggers.
        if (Anim.layerCount >= 3)
        {
            Anim.SetLayerWeight(1, 1f);
            Anim.SetLayerWeight(2, 1f);
        }
    }

    public void PauseAnim(bool a)
    {
        if (a)
        {
            // A speed of 0 freezes every layer. Resuming always sets 1, which overrides any speed
            // set elsewhere, such as the 0 set when the victory run ends.
            Anim.speed = 0f;
        }
        else
        {
            Anim.speed = 1f;
        }
    }

    private void OnGUI()
    {
        GUI.backgroundColor = new Color(0f, 0f, 1f);
        GUI.color = new Color(1f, 0f, 0f);
    }

    public void ResetAnyStateToIdle()
    {
        Anim.SetTrigger("IsAnyStateToIdle");
    }

    public void ResetAnyStateToStandIdle()
    {
        Anim.SetTrigger("IsAnyStateToStandIdle");
    }

    /// <summary>
    /// Ends a run the same way GameStartRunEnd does: it stops the speed, clears all bools, returns
    /// to idle and marks the run finished.
    /// </summary>
    public void BrithRunFinish()
    {
        RunSpeed = 0f;
        ResetAll();
        ResetAnyStateToIdle();
        GameConst.IsRunFinished = true;
    }

    /// <summary>
    /// stateinfo is cached here and also read by Aim, Shoot and hide, so those methods see the
    /// state from the most recent Update.
    /// </summary>
    private void Update()
    {
        //动画状态信息
        stateinfo = Anim.GetCurrentAnimatorStateInfo(0);
        if (Anim.layerCount >= 3)
        {
            // Queued triggers fire only once the upper layers exist, and each flag is cleared so
            // the trigger is sent once.
            if (runChangeGunFlag)
            {
                Anim.SetTrigger("IsRunChangGun");
                runChangeGunFlag = false;
            }
            if (runchangeReloadFlag)
            {
                Anim.SetTrigger(isRunReload);
                runchangeReloadFlag = false;
            }
            if ((stateinfo.IsName("Base Layer.StandAim") ||
                 stateinfo.IsName("Base Layer.StandShoot") ||
                 stateinfo.IsName("Base Layer.longshoot")))
            {
                if (IsHitedBigflg)
                {
                    Hited(2);
                    IsHitedBigflg = false;
                }
                if (IsHitedLittleflg)
                {
                    Hited(1);
                    IsHitedLittleflg = false;
                }
            }
            else
            {
                IsHitedBigflg = false;
                IsHitedLittleflg = false;
            }
        }

        if (stateinfo.IsName("Run"))
        {
            if (Anim)
            {
                Vector3 vector = Vector3.zero;
                // The position advances along facing by the animator float times RunSpeed times
                // the frame time. For example, 1 × 5 × 0.02 gives 0.1 units in a frame.
                vector = gameObj.transform.position + Anim.GetFloat("RunSpeed") * RunSpeed * Time.deltaTime * gameObj.transform.forward;
                gameObj.transform.position = vector;
            }
            // Once the player is within 2 units of the exit point, the victory run stops: speed
            // and animator go to 0, root motion is switched off and PlayerControl is told.
            if (PlayerVictoryRunFlg && Vector3.Distance(this.transform.position, GameObject.FindGameObjectWithTag("PlayerExitPoint").transform.position) <= 2)
            {
                GameConst.IsRunFinished = true;
                RunSpeed = 0f;
                Anim.speed = 0f;
                PlayerVictoryRunFlg = false;
                this.Anim.applyRootMotion = false;
                mPalyerControl.VictoryCallback();
            }
        }
        if (stateinfo.IsName("Base Layer.JumpBarrier"))
        {
            // During the vault, time runs at 0.7 and the left hand is pulled to the barrier target
            // between 20% and 70% of the clip, with position fully weighted and rotation weight 0.
            Time.timeScale = 0.7f;
            Anim.MatchTarget(barrierlefthand.position, barrierlefthand.rotation, AvatarTarget.LeftHand, new MatchTargetWeightMask(new Vector3(1f, 1f, 1f), 0f), 0.2f, 0.7f);
            // Near the clip's end, normal time and run speed return and Run is triggered. This
            // repeats each frame until the state actually changes.
            if (stateinfo.normalizedTime > 0.98f)
            {
                Time.timeScale = 1f;
                RunSpeed = 5f;
                Anim.SetTrigger(RunTrigger);
            }
        }
        if (stateinfo.IsName("Walk") && Anim)
        {
            Vector3 position = base.transform.position;
            // Walking moves only along world z, not along facing, and the rotation is copied from
            // the animator's root rotation.
            position.z += Anim.GetFloat("WalkSpeed") * WalkSpeedAdjust * Time.deltaTime;
            base.transform.position = position;
            base.transform.rotation = Anim.rootRotation;
        }
        if (stateinfo.IsName("Base Layer.StandAim"))
        {
            if (this.stateinfo.normalizedTime > 0.08f)
            {
                AimCallback();
            }
        }
        if (stateinfo.IsName("Base Layer.RocketShoot"))
        {
            // After the clip has played through, the player turns toward yaw 270 each frame and
            // goes back to idle.
            if ((stateinfo.normalizedTime >= 1f))
            {
                base.transform.rotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(new Vector3(0f, 270f, 0f)), Time.deltaTime * 10f);
                ResetAll();
                ResetAnyStateToIdle();
            }
        }
        if (this.stateinfo.IsName("Base Layer.SquatReload"))
        {
            // A pending stand-shoot request is consumed here and cancels the squat reload and the
            // aim.
            if (GameConst.IsStandShoot)
            {
                GameConst.IsStandShoot = false;
                Anim.SetBool(this.isSquatReload, false);
                Anim.SetBool(this.isStandAim, false);
            }
        }
    }

    /// <summary>
    /// Only queues the change; the trigger fires in the next Update when the controller has the
    /// extra layers.
    /// </summary>
    public void RunChangeGun()
    {
        Debuger.Log("跑动中换枪");
        if (Anim.layerCount >= 3)
        {
            runChangeGunFlag = true;
        }
    }

    public void SquatHideCallBack()
    {
    }

    public void RunChangeReload()
    {
        if (Anim.layerCount >= 3)
        {
            runchangeReloadFlag = true;
        }
    }

    public void ArriveTargetCallBack()
    {
    }

    private void SlideSomerSaultCallBack()
    {
        mPalyerControl.sliderFininshCallback();
    }

    public void ResetAll()
    {
        Anim.SetBool(isSildeRun, false);
        Anim.SetBool(isStandAim, false);
        Anim.SetBool(isStandShoot, false);
        Anim.SetBool(isSquatReload, false);
        Anim.SetBool(isStandDead, false);
        Anim.SetBool(isVictory, false);
        Anim.SetBool(isRun, false);
        Anim.SetBool(isWalk, false);
        Anim.SetBool(isIdle, false);
        Anim.SetBool(isSomerSault, false);
        Anim.SetBool(isLongShoot, false);
        Anim.SetBool(isRokcetWati, false);
        Anim.SetBool(isRocketShoot, false);
        Anim.SetBool(isThrow, false);
        Anim.SetBool(isStandIdle, false);
    }

    public void IsLongShootStart()
    {
        Anim.SetBool(isLongShoot, true);
    }

    public void IsLongShootStop()
    {
        Anim.SetBool(isLongShoot, false);
    }

    public void Run(int ran, float speed)
    {
        // Every bool is cleared first, so only the chosen movement is active: 1 fires the run
        // trigger, 0 sets walking, and other values only log an error.
        ResetAll();
        RunSpeed = 5f;
        switch (ran)
        {
            case 1:
                Anim.SetTrigger(RunTrigger);
                break;

            case 0:
                Anim.SetBool(isWalk, true);
                break;

            default:
                Debuger.LogError("RunKind Error");
                break;
        }
    }

    public void StandIdle()
    {
        Anim.SetBool(isIdle, false);
        Anim.SetBool(isStandIdle, true);
    }

    public void Aim(int ran)
    {
        this.Anim.SetBool(this.isIdle, false);
        this.Anim.SetBool(this.isStandAim, true);
        this.Anim.SetBool(this.isStandShoot, false);
        // The bools are already set, so returning here only skips the aim sound when the player is
        // already aiming or shooting.
        if (this.stateinfo.IsName("Base Layer.StandAim") || this.stateinfo.IsName("Base Layer.StandShoot") || this.stateinfo.IsName("Base Layer.longshoot"))
        {
            return;
        }
        ///播放音效
        if (AudioManger.Instance != null)
        {
            AudioManger.Instance.PlayGeneAudio(gameObject, AudioCfg.Player.ctid, false, false, 1f, false);
        }
    }

    private void AimCallback()
    {
    }

    public void Shoot(int ran)
    {
        // Compares the short state name, unlike the full "Base Layer." paths used elsewhere.
        if (!this.stateinfo.IsName("StandShoot"))
        {
            this.Anim.SetBool(this.isStandAim, false);
            this.Anim.SetBool(this.isStandShoot, true);
            this.Anim.SetBool(this.isStandAim, false);
        }
    }

    public void ShootCallback()
    {
        // If hide has set idle meanwhile, the shot ends without going back to aim and without
        // notifying PlayerControl.
        if (this.Anim.GetBool(this.isIdle))
        {
            this.Anim.SetBool(this.isStandAim, false);
            return;
        }
        this.mPalyerControl.ShootCallback();
        this.Anim.SetBool(this.isStandAim, true);
        this.Anim.SetBool(this.isStandShoot, false);
        // When the guide id equals 28, the player does not go back to aiming after the shot.
        if (GuiderManager.GID == 28)
        {
            this.Anim.SetBool(this.isStandAim, false);
        }
    }

    public void Reload()
    {
        // The player faces yaw 270 before the squat reload starts.
        base.transform.rotation = Quaternion.Euler(new Vector3(0f, 270f, 0f));
        ///播放音效
        if (AudioManger.Instance != null)
        {
            AudioManger.Instance.PlayGeneAudio(gameObject, AudioCfg.Gun.playerReload, false, false, 1f, false);
        }
        Debuger.Log("reload start");
        this.Anim.SetBool(this.isSquatReload, true);
        this.Anim.SetBool(this.isStandAim, false);
    }

    public void ReloadCallBack()
    {
        Debuger.Log("reload finish");
        this.Anim.SetBool(this.isStandAim, false);
    }

    public void Dead(int ran)
    {
        // Only kind 1 plays a death animation. Kinds 2 to 4 only clear the bools, and other kinds
        // also log an error.
        ResetAll();
        switch (ran)
        {
            case 1:
                Anim.SetBool(isStandDead, true);
                break;

            case 2:
                break;

            case 3:
                break;

            case 4:
                break;

            default:
                Debuger.LogError("DeadKind Error");
                break;
        }
    }

    public void willRocket()
    {
        // The bool is set only if it is not already true, so repeated calls change nothing.
        if (!this.Anim.GetBool(this.isRokcetWati))
        {
            this.Anim.SetBool(this.isRokcetWati, true);
        }
    }

    public void Rocket()
    {
        if (!this.Anim.GetBool(this.isRocketShoot))
        {
            this.Anim.SetBool(this.isRocketShoot, true);
        }
    }

    public void RocketFinish()
    {
        // Clears the global waiting flag before passing the finish on to PlayerControl.
        GameConst.IsPlayerWaitingRocket = false;
        this.mPalyerControl.RocketFinish();
    }

    public void RockFinishEndflgUI()
    {
        GameConst.RockFinishEndflg = true;
    }

    public bool inWaitSocket()
    {
        // Reads the rocket-wait bool that willRocket sets.
        return this.Anim.GetBool(this.isRokcetWati);
    }

    public void Throw()
    {
        Anim.SetBool(isThrow, true);
        if (AudioManger.Instance != null)
        {
            AudioManger.Instance.PlayGeneAudio(gameObject, AudioCfg.Player.Grenade, false, false, 1f, false);
        }
    }

    public void willThrow()
    {
        if (!Anim.GetBool(this.isWillThrow))
        {
            this.Anim.SetBool(this.isWillThrow, true);
        }
    }

    public bool inWaitThrowing()
    {
        // Reads the bool that willThrow sets and ThrowCallback clears.
        return this.Anim.GetBool(this.isWillThrow);
    }

    public void ThrowCallback()
    {
        // Both throw bools are cleared, so the next throw starts from the wait step again.
        this.Anim.SetBool(this.isThrow, false);
        this.Anim.SetBool(this.isWillThrow, false);
        this.mPalyerControl.throwFinish();
    }

    public void DeadCallback()
    {
        this.Anim.SetBool(this.isStandDead, false);
    }

    public void Hited(int kind)
    {
        // Kind 1 plays the small hit and 2 plays the big hit; other values do nothing.
        if (kind == 1)
        {
            this.Anim.SetBool(this.IsHitedLittle, true);
        }
        if (kind == 2)
        {
            this.Anim.SetBool(this.IsHitedBig, true);
        }
    }

    public void HitedCallBack()
    {
        // Clears both hit bools whichever one was played.
        this.Anim.SetBool(this.IsHitedLittle, false);
        this.Anim.SetBool(this.IsHitedBig, false);
    }

    public void GameStartRun(Vector3 startpos, Vector3 endpos)
    {
        ///播放音效
        if (AudioManger.Instance != null)
        {
            AudioManger.Instance.PlayGeneAudio(this.gameObject, AudioCfg.Player.startWalk, false, false, 1f, false);
        }
        // The root object jumps to the start. iTween then moves this transform to the end at
        // RunSpeed units per second and calls GameStartRunEnd when it arrives.
        gsstartpos = endpos;
        this.transform.root.transform.position = startpos;
        this.Anim.SetTrigger(this.RunTrigger);
        this.GameStartRunItween(endpos);
    }

    /// <summary>
    /// 停止跑步声音
    /// </summary>
    private void StopRunSound()
    {
        // Stops whatever audio is playing on this object through the audio manager.
        if (AudioManger.Instance != null)
        {
            AudioManger.Instance.StopGeneAudio(gameObject);
        }
    }

    public void GameStartRunItween(Vector3 walkToPos)
    {
        // Callbacks are passed by method name, so renaming GameStartRunEnd or
        // GameStartRunItweenUpdate breaks them.
        Hashtable args = new Hashtable();
        args.Add("easeType", iTween.EaseType.linear);
        args.Add("speed", RunSpeed);
        args.Add("looktarget", walkToPos);
        args.Add("loopType", "none");
        args.Add("onupdate", "GameStartRunItweenUpdate");
        args.Add("onupdatetarget", base.transform.gameObject);
        args.Add("oncomplete", "GameStartRunEnd");
        args.Add("oncompletetarget", this.transform.gameObject);
        args.Add("position", walkToPos);
        iTween.MoveTo(this.transform.gameObject, args);
    }

    private void GameStartRunEnd()
    {
        // Ends the opening run: idle, finished flag, facing yaw 270, running sound off, then the
        // boss jump event half a second later.
        RunSpeed = 0f;
        ResetAll();
        ResetAnyStateToIdle();
        GameConst.IsRunFinished = true;
        // 跑到掩体后恢复镜头操作
        gl.moveState = true;
        this.transform.rotation = Quaternion.Euler(new Vector3(0f, 270f, 0f));
        StopRunSound();
        StartCoroutine(DelayBossJump(0.5f));
    }

    /// <summary>
    /// 延迟触发Boss跳跃事件
    /// </summary>
    private IEnumerator DelayBossJump(float delayTime)
    {
        // WaitForSeconds uses scaled time, so a changed timeScale changes the real delay.
        yield return new WaitForSeconds(delayTime);
        EventManager.GetInstance().dispath(EventKey.BOSS_STATE_JUMP, null, 0);
    }

    /// <summary>
    /// Picks the first barrier within 2 units to get its left-hand target for the vault. If none is
    /// that close, the in-place victory plays instead.
    /// </summary>
    public void VictoryJumpRun()
    {
        GameObject[] array = GameObject.FindGameObjectsWithTag("Barriers");
        Transform transform = null;
        for (int i = 0; i < array.Length; i++)
        {
            if (Vector3.Distance(this.transform.position, array[i].transform.position) <= 2)
            {
                transform = array[i].transform;
                break;
            }
        }
        if (transform == null)
        {
            this.Anim.SetBool(this.isVictory, true);
            return;
        }
        // Root motion drives the vault. The barrier root must have a child named exactly
        // "LefttHandTarget", and the player is turned toward the exit point before the trigger.
        this.Anim.applyRootMotion = true;
        this.barrierlefthand = transform.root.transform.FindChild("LefttHandTarget");
        this.transform.rotation = Quaternion.LookRotation(GameObject.FindGameObjectWithTag("PlayerExitPoint").transform.position - this.transform.position);
        this.Anim.SetTrigger(this.barrierTrigger);
        this.PlayerVictoryRunFlg = true;
    }

    public void Victory()
    {
        GameConst.IsPlayerWaitingRocket = false;
        GameConst.IsRunFinished = false;
        // With an exclusive upper bound this gives 1 or 2: 1 celebrates in place and 2 tries the
        // vault run.
        int num = UnityEngine.Random.Range(1, 3);

        // In these scene indices, or when player running is disabled, the in-place victory is
        // always used.
        if (UnityEngine.Application.loadedLevel == 6 || UnityEngine.Application.loadedLevel == 9 || UnityEngine.Application.loadedLevel == 11 || UnityEngine.Application.loadedLevel == 14 || UnityEngine.Application.loadedLevel == 15 || UnityEngine.Application.loadedLevel == 17 || UnityEngine.Application.loadedLevel == 18)
        {
            num = 1;
        }
        if (GameConst.Disable_PlayerRun)
        {
            num = 1;
        }

        if (num == 1)
        {
            this.Anim.SetBool(this.isVictory, true);
        }
        if (num == 2)
        {
            this.VictoryJumpRun();
        }
    }

    public void VictoryCallback()
    {
        this.Anim.SetBool(this.isIdle, false);
        this.Anim.SetBool(this.isVictory, false);
    }

    public void VictoryUICallback()
    {
        // Passes the victory UI step on to PlayerControl.
        mPalyerControl.VictoryCallback();
    }

    public void Slide(Vector3 pos)
    {
        _targetPosition = pos;
        gameObj.transform.rotation = Quaternion.LookRotation(_targetPosition - gameObj.transform.position);
        // The variant is set to 2 right after the random pick, so SlideRuning uses the slide
        // branch.
        this._runChangeGun = UnityEngine.Random.Range(1, 3);
        this._runChangeGun = 2;
        ///播放音效
        if (AudioManger.Instance != null)
        {
            AudioManger.Instance.PlayGeneAudio(gameObject, AudioCfg.Player.qbqh, false, false, 1f, false);
        }
        // iTween moves the player to the target at 10 units per second, calling SlideRuning on
        // each update and RunEnd at the end.
        this.SlideRunItween(_targetPosition, 10f);
        Anim.SetBool("IsSlideRun", true);
    }

    private void SlideRunItween(Vector3 walkToPos, float speed)
    {
        Hashtable args = new Hashtable();
        args.Add("easeType", iTween.EaseType.linear);
        args.Add("speed", (object)speed);
        args.Add("looktarget", walkToPos);
        args.Add("loopType", "none");
        args.Add("position", walkToPos);
        args.Add("onupdate", "SlideRuning");
        args.Add("onupdatetarget", this.gameObj);
        args.Add("oncomplete", "RunEnd");
        args.Add("oncompletetarget", this.gameObj);
        iTween.MoveTo(gameObject, args);
    }

    private void SlideRuning()
    {
        // For variant 2 at 3.5 units, sliding starts; within 1 unit it stops and the turn trigger
        // fires on every update still that close.
        AnimatorStateInfo animatorStateInfo = Anim.GetCurrentAnimatorStateInfo(0);
        if (this._runChangeGun == 1 &&
            animatorStateInfo.IsName("SlideRun") &&
            Vector3.Distance(this.gameObj.transform.position, this._targetPosition) <= 2)
        {
            Anim.SetTrigger("IsSomerSault");
        }
        if (this._runChangeGun == 2 &&
            animatorStateInfo.IsName("SlideRun"))
        {
            if (Vector3.Distance(this.gameObj.transform.position, this._targetPosition) <= 3.5f)
            {
                Anim.SetBool("IsSlideing", true);
            }
        }
        if (Vector3.Distance(this.gameObj.transform.position, this._targetPosition) <= 1)
        {
            Anim.SetBool("IsSlideing", false);
            Anim.SetTrigger("IsSlideTurn");
        }
    }

    private void RunEnd()
    {
        // Reports the finished slide to PlayerControl.
        this.SlideSomerSaultCallBack();
    }

    public void hide()
    {
        // Switches to idle and faces yaw 270; the waiting sound is skipped only if the base layer
        // is already in idle.
        this.Anim.SetBool(this.isStandIdle, false);
        this.Anim.SetBool(this.isStandShoot, false);
        this.Anim.SetBool(this.isStandAim, false);
        this.Anim.SetBool(this.isIdle, true);
        this.transform.rotation = Quaternion.Euler(new Vector3(0f, 270f, 0f));
        if (stateinfo.IsName("Base Layer.idle"))
        {
            return;
        }
        ///播放音效
        if (AudioManger.Instance != null)
        {
            AudioManger.Instance.PlayGeneAudio(gameObject, AudioCfg.Player.waitState, false, false, 1f, false);
        }
    }

    public void SlideCallback()
    {
        // Clears the bool that Slide sets.
        this.Anim.SetBool("IsSlideRun", false);
    }

    /// <summary>
    /// 闲暇动作回调
    /// </summary>
    public void StandIdleAnimEvent()
    {
        // Counts idle events and fires the alternate idle trigger when the count passes
        // IdleStateNumber, then starts again from 0.
        this.IdleState += 1;
        if (this.IdleState > IdleStateNumber)
        {
            this.IdleState = 0;
            this.Anim.SetTrigger("IsStandIdle02Trigger");
        }
    }
}
