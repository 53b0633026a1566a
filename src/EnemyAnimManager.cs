/*
 * Translates enemy AI commands such as Aim, Shoot, Run, Reload, Dead and Hited into Animator
 * parameters. Most of these are bools on hashed names, plus the StateNum integer that SetAimState
 * writes. Most entry points call ResetAll first so that only the new pose bool is left on, and the
 * posture they choose is recorded in anim_state_move. Completion callbacks clear the action bool,
 * switch that recorded pose back on and, for reload and death, report to the AILevelBasic on the
 * same object. Update turns a pending hit into a trigger once the base layer is in an aim or shoot
 * state, and steers the WalkShootBlend angle toward ShootTarget.
 */
using UnityEngine;

public class EnemyAnimManager : MonoBehaviour
{
    public Animator Anim;
    /// <summary>
    /// Hashes are computed once, when the class is first used, and shared by every instance, so
    /// each Set call passes an int instead of hashing a string.
    /// </summary>
    public static int IsRun = Animator.StringToHash("IsRun");
    public static int IsWalk = Animator.StringToHash("IsWalk");

    public static int IsStandAim = Animator.StringToHash("IsStandAim");
    public static int IsStandShoot = Animator.StringToHash("IsStandShoot");
    public static int IsStandReload = Animator.StringToHash("IsStandReload");
    public static int IsStandDead = Animator.StringToHash("IsStandDead");
    public static int IsStandHeadDead = Animator.StringToHash("IsStandHeadDead");
    public static int IsStandHited01 = Animator.StringToHash("IsStandHited01");
    public static int IsStandHited02 = Animator.StringToHash("IsStandHited02");

    public static int IsSquatAim = Animator.StringToHash("IsSquatAim");
    public static int IsSquatShoot = Animator.StringToHash("IsSquatShoot");
    public static int IsSquatReload = Animator.StringToHash("IsSquatReload");
    public static int IsSquatDead = Animator.StringToHash("IsSquatDead");
    public static int IsSquatHeadDead = Animator.StringToHash("IsSquatHeadDead");
    public static int IsSubWayDead = Animator.StringToHash("IsSubWayDead");
    public static int IsSquatHide = Animator.StringToHash("IsSquatHide");

    public static int IsThrow = Animator.StringToHash("IsThrow");
    public static int IsSquatPlace = Animator.StringToHash("IsSquatPlace");

    public static int IsWalkShoot = Animator.StringToHash("IsWalkShoot");
    public static int Angles = Animator.StringToHash("Angles");

    public static int IsSquatLeftAim = Animator.StringToHash("IsSquatLeftAim");
    public static int IsSquatLeftShoot = Animator.StringToHash("IsSquatLeftShoot");
    public static int IsSquatRightAim = Animator.StringToHash("IsSquatRightAim");
    public static int IsSquatRightShoot = Animator.StringToHash("IsSquatRightShoot");

    public static int IsRocketPre = Animator.StringToHash("IsRocketPre");
    public static int IsRocketShoot = Animator.StringToHash("IsRocketShoot");
    public static int IsThrowFragPre = Animator.StringToHash("IsThrowFragPre");
    public static int IsThrowFrag = Animator.StringToHash("IsThrowFrag");

    public static int IsJieChiRenZhi = Animator.StringToHash("IsJieChiRenZhi");
    public static int IsHitedBig = Animator.StringToHash("IsHitedBig");
    public static int IsHitedLittle = Animator.StringToHash("IsHitedLittle");
    public static int IsTaoPao = Animator.StringToHash("IsTaoPao");
    public static int IsStandIdel = Animator.StringToHash("IsStandIdel");
    public static int IsSOS = Animator.StringToHash("IsSoS");

    /// <summary>
    /// StateNum is the single integer parameter; SetAimState writes it, and the Rocket and Sniper
    /// subclasses drive their animators through it instead of through the bools.
    /// </summary>
    public static int StateNum = Animator.StringToHash("StateNum");

    /// <summary>
    /// Filled from AIFather.shootingPlayerPos in Start; Update reads its position every frame the
    /// base layer is in WalkShootBlend, so it must be set by then.
    /// </summary>
    public Transform ShootTarget;

    /// <summary>
    /// Set only by SetIsDead_Animator; ResetAll never clears it.
    /// </summary>
    private static int IsDead = Animator.StringToHash("IsDead");

    /// <summary>
    /// Found on the same GameObject in Start; DeadCallback, HitedCallBack and ReloadCallBack all
    /// call into it, so the object needs an AILevelBasic component.
    /// </summary>
    public AILevelBasic AIFather;
    GameObject Loop;
    /// <summary>
    /// Set by HitStand, then consumed or dropped by Update, which turns it into IsHitedBig or
    /// IsHitedLittle depending on the posture in that frame.
    /// </summary>
    bool isHitedPending;

    /// <summary>
    /// Start shows BoobPropRun and hides BoobPropPlace for the object named AIBoobPrefab(Clone);
    /// Place swaps them, so both must be assigned before Place runs.
    /// </summary>
    public GameObject BoobPropRun;
    public GameObject BoobPropPlace;
    public float RunSpeed = 1f;
    public float WalkShootSpeed = 1f;
    private int anim_state = 1; //1代表站着瞄准，2.射击状态
    /// <summary>
    /// Written by Aim(1)=4, Aim(2)=1, Shoot(1)=5, Shoot(2)=2 and Hide(1)=3; ReloadCallBack,
    /// RocketShootCallBack and ThrowShootCallBack read it to switch the matching pose bool back on.
    /// </summary>
    private int anim_state_move = 1; //1.蹲瞄准 2.蹲射击 3.蹲藏 4.站立瞄准 5.站立射击
    /// <summary>
    /// Read only by ThrowCallback, where 1 restores IsSquatAim and 2 restores IsSquatHide; Aim
    /// kinds 2, 3 and 4 set it to 1.
    /// </summary>
    private int anims_state_tp = 1; //1代表扔手榴弹后蹲瞄准 2代表扔手榴弹后蹲藏
    /// <summary>
    /// RocketAnimator checks it in MachineResetAll and Hited, and SniperAnimator in SniperResetAll,
    /// so that those calls are ignored after death.
    /// </summary>
    public bool AIDead_Anim = false;

    RenZhiAnimCtrol RenZhiCtrol;

    //********************************************
    #region AnimState
    //动画州态ID
    public enum AnimState
    {
        /// <summary>
        /// Each value equals the integer SetAimState writes to StateNum; for example, SquatReload
        /// is written as 13.
        /// </summary>
        NullState = 0,
        Idle = 1,
        Run = 2,
        Walk = 3,
        StandAim = 4,
        StandShoot = 5,
        SquatAim = 6,
        SquatShoot = 7,
        SquatHide = 8,
        SquatLeftAim = 9,
        SquatLeftShoot = 10,
        SquatRightAim = 11,
        SquatRightShoot = 12,
        SquatReload = 13,
        SlidingMove = 14,
        DeadReady = 15,
        StandDead = 16,
        StandHeadDead = 17,
        SquatDead = 18,
        SquatHeadDead = 19,
        SubWayDead = 20,
        IsSOS = 21,
        RocketShoot = 22,
    }
    //设置动画自动状态机参数 
    public void SetAimState(AnimState State)
    {
        // Each case writes the enum's own numeric value, so StateNum mirrors the AnimState
        // numbering; a value outside the enum hits default and leaves StateNum unchanged, so
        // (AnimState)99 does nothing.
        switch (State)
        {
            case AnimState.NullState:
                Anim.SetInteger(StateNum, 0);
                break;
            case AnimState.Idle:
                Anim.SetInteger(StateNum, 1);
                break;
            case AnimState.Run:
                Anim.SetInteger(StateNum, 2);
                break;
            case AnimState.Walk:
                Anim.SetInteger(StateNum, 3);
                break;
            case AnimState.StandAim:
                Anim.SetInteger(StateNum, 4);
                break;
            case AnimState.StandShoot:
                Anim.SetInteger(StateNum, 5);
                break;
            case AnimState.SquatAim:
                Anim.SetInteger(StateNum, 6);
                break;
            case AnimState.SquatShoot:
                Anim.SetInteger(StateNum, 7);
                break;
            case AnimState.SquatHide:
                Anim.SetInteger(StateNum, 8);
                break;
            case AnimState.SquatLeftAim:
                Anim.SetInteger(StateNum, 9);
                break;
            case AnimState.SquatLeftShoot:
                Anim.SetInteger(StateNum, 10);
                break;
            case AnimState.SquatRightAim:
                Anim.SetInteger(StateNum, 11);
                break;
            case AnimState.SquatRightShoot:
                Anim.SetInteger(StateNum, 12);
                break;
            case AnimState.SquatReload:
                Anim.SetInteger(StateNum, 13);
                break;
            case AnimState.SlidingMove:
                Anim.SetInteger(StateNum, 14);
                break;
            case AnimState.DeadReady:
                Anim.SetInteger(StateNum, 15);
                break;
            case AnimState.StandDead:
                Anim.SetInteger(StateNum, 16);
                break;
            case AnimState.StandHeadDead:
                Anim.SetInteger(StateNum, 17);
                break;
            case AnimState.SquatDead:
                Anim.SetInteger(StateNum, 18);
                break;
            case AnimState.SquatHeadDead:
                Anim.SetInteger(StateNum, 19);
                break;
            case AnimState.SubWayDead:
                Anim.SetInteger(StateNum, 20);
                break;
            case AnimState.IsSOS:
                Anim.SetInteger(StateNum, 21);
                break;
            case AnimState.RocketShoot:
                Anim.SetInteger(StateNum, 22);
                break;
            default:
                break;

        }
    }
    #endregion
    public virtual void Aim(int AimKind)
    {
        // ResetAll clears the pose and action bools but not the left/right squat flags,
        // IsWalkShoot, or the rocket and frag bools, so the cases below set some of those
        // explicitly.
        ResetAll();
        switch (AimKind)
        {
            case 1:
                Anim.SetBool(IsStandAim, true);
                //站立瞄准;
                if (transform.name == "AIMachinePrefab(Clone)")
                { //机枪伙计跑起来瞄准动画修正
                    // The check matches the exact instance name, including the (Clone) suffix
                    // Unity appends on Instantiate; ResetAll does not clear IsWalkShoot, so it is
                    // switched off here for that object.
                    Anim.SetBool(IsWalkShoot, false);
                }
                anim_state = 1;
                anim_state_move = 4;
                break;
            case 2:
                Anim.SetBool(IsSquatAim, true);
                //蹲瞄准;
                anim_state_move = 1;
                anims_state_tp = 1;
                break;
            case 3:
                // Left and right aim both sit on top of IsSquatHide; the shoot flag for the same
                // side is cleared because it survives ResetAll.
                Anim.SetBool(IsSquatHide, true);
                Anim.SetBool(IsSquatLeftAim, true);
                Anim.SetBool(IsSquatLeftShoot, false);
                //左蹲瞄准;
                anims_state_tp = 1;
                break;
            case 4:
                Anim.SetBool(IsSquatHide, true);
                Anim.SetBool(IsSquatRightAim, true);
                Anim.SetBool(IsSquatRightShoot, false);
                //右蹲瞄准;
                anims_state_tp = 1;
                break;
            default:
                // An unknown kind still leaves the animator reset by ResetAll, with no pose bool
                // set at all.
                Debuger.LogError("Aim Error" + AimKind);
                break;
        }
    }

    /// <summary>
    /// Clears the aim bools and IsStandShoot without calling ResetAll, so IsRun, the reload bools
    /// and the left/right flags are left untouched.
    /// </summary>
    private void AimCallback()
    {
        Anim.SetBool(IsStandAim, false);
        Anim.SetBool(IsSquatAim, false);
        Anim.SetBool(IsSquatHide, false);

        Anim.SetBool(IsStandShoot, false);
    }

    public virtual void Shoot(int ShootKind)
    {
        ResetAll();
        switch (ShootKind)
        {
            case 1:
                Anim.SetBool(IsStandShoot, true);
                anim_state = 2;
                anim_state_move = 5;
                // For the object named AISniper, shooting keeps IsStandAim on alongside
                // IsStandShoot, and ShootCallback sets it again afterwards.
                if (transform.name == "AISniper")
                {
                    Anim.SetBool(IsStandAim, true);
                }
                break;
            case 2:
                Anim.SetBool(IsSquatShoot, true);
                //蹲射击;
                anim_state_move = 2;
                break;
            case 3:
                // Moves from the Aim(3) pose to left shooting; IsSquatLeftAim survives ResetAll,
                // so it is cleared here.
                Anim.SetBool(IsSquatLeftShoot, true);
                Anim.SetBool(IsSquatHide, false);
                Anim.SetBool(IsSquatLeftAim, false);
                //左蹲射击
                break;
            case 4:
                Anim.SetBool(IsSquatRightShoot, true);
                Anim.SetBool(IsSquatHide, false);
                Anim.SetBool(IsSquatRightAim, false);
                //右蹲射击;
                break;
            default:
                Debuger.LogError("shootKind Error");
                break;
        }
    }



    /// <summary>
    /// Turns off the shoot bools without restoring a pose, except for the AISniper object, which is
    /// put back into IsStandAim.
    /// </summary>
    private void ShootCallback()
    {
        Anim.SetBool(IsStandShoot, false);
        Anim.SetBool(IsSquatShoot, false);
        Anim.SetBool(IsStandShoot, false);
        if (transform.name == "AISniper")
        {
            Anim.SetBool(IsStandAim, true);
            Debuger.Log("ShootCallback");
        }
    }

    public void WujinRewardRun()
    {
        // IsTaoPao is outside ResetAll, so it stays on until WujinRewardRunReset clears it.
        Anim.SetBool(IsTaoPao, true);
    }

    public void WujinRewardRunReset()
    {
        Anim.SetBool(IsTaoPao, false);
    }
    public virtual void Run(int RunKind, float RunSpeed)
    {
        ResetAll();
        // The argument is stored into the field of the same name on every call, whatever RunKind
        // is.
        this.RunSpeed = RunSpeed;
        AnimatorStateInfo CurState = Anim.GetCurrentAnimatorStateInfo(0);
        switch (RunKind)
        {
            case 1:
                Anim.SetBool(IsRun, true);
                break;
            // Kind 0 keeps only the ResetAll result, so the character drops every action bool and
            // leaves IsRun off.
            case 0:
                break;
            default:
                Debuger.LogError("RunKind Error");
                break;
        }
    }

    public void RunReset()
    {
        Anim.SetBool(IsRun, false);
    }

    public void SetIsDead_Animator()
    {
        // This bool is separate from the posture death bools.
        Anim.SetBool(IsDead, true);
    }


    public virtual void Dead(int HeadKind)
    {
        // Objects tagged Machine, Sniper or RocketAI keep their current bools; every other tag is
        // reset first, so the death bool set below is the only one on.
        if (transform.tag == "Machine" || transform.tag == "Sniper" || transform.tag == "RocketAI")
        {


        }
        else
        {
            ResetAll();
        }

        // The base-layer state at this moment decides between the standing and squatting death.
        AnimatorStateInfo CurState = Anim.GetCurrentAnimatorStateInfo(0);

        // HeadKind 2 fires IsSubWayDeadTrigger whatever the posture and skips the death bools.
        if (HeadKind == 2)
        {
            Anim.SetTrigger("IsSubWayDeadTrigger");

            return;
        }
        else if (CurState.IsName("Run") || CurState.IsName("StandAim") || CurState.IsName("StandShoot") || CurState.IsName("RocketShoot")
            || CurState.IsName("StandShootUp"))
        {
            // HeadKind 1 selects the head-shot variant; any other value except 2 selects the body
            // variant.
            if (HeadKind == 1)
            {
                Anim.SetBool(IsStandHeadDead, true);
            }
            else
            {
                Anim.SetBool(IsStandDead, true);
            }
        }
        else
        {
            // Any state not in the standing list lands here; for example, Dead(1) while in
            // SquatHide sets IsSquatHeadDead.
            if (HeadKind == 1)
            {
                Anim.SetBool(IsSquatHeadDead, true);
            }
            else
            {
                Anim.SetBool(IsSquatDead, true);
            }
        }

    }

    public void DeadCallback()
    {
        // The four death bools are cleared only for objects not tagged Machine, Sniper, RocketAI
        // or SOSAI; AIFather is notified in every case, so it must be set or the call throws.
        if (transform.tag == "Machine" || transform.tag == "Sniper" || transform.tag == "RocketAI" || transform.tag == "SOSAI")
        {


        }
        else
        {
            Anim.SetBool(IsStandDead, false);
            Anim.SetBool(IsStandHeadDead, false);
            Anim.SetBool(IsSquatDead, false);
            Anim.SetBool(IsSquatHeadDead, false);
        }

        AIFather.deadCallback();
    }

    void SetAngles(Vector3 Pos)
    {
        Vector3 dir = Pos - transform.position;
        // Vector3.Distance from zero is the length of the cross product of two unit vectors, which
        // is the sine of the angle between them, so Asin yields 0 to 90 degrees. A target 120
        // degrees off forward gives sin 120 = 0.87 and comes back as 60 degrees. A target at the
        // character's own position gives 0.
        float angle = Mathf.Asin(Vector3.Distance(Vector3.zero, Vector3.Cross(transform.forward.normalized, dir.normalized))) * Mathf.Rad2Deg;
        Vector3 direction = Vector3.Cross(transform.forward, dir);
        // The sign of the cross product's y gives the side; angle / 60 maps ±60 degrees to ±1,
        // e.g. 30 degrees gives 0.5.
        if (direction.y < 0)
        {
            angle *= -1f;
        }
        Anim.SetFloat("Angles", angle / 60f);
    }

    public void WalkShoot()
    {
        ResetAll();
        // IsWalkShoot is not part of ResetAll, so it stays on until WalkShootCallback runs, or
        // until Aim(1) runs on the AIMachinePrefab(Clone) object.
        Anim.SetBool(IsWalkShoot, true);
    }

    public void WalkShootCallback()
    {
        Anim.SetBool(IsWalkShoot, false);
    }

    public void Throw()
    {
        ResetAll();
        // IsThrow is cleared by the next ResetAll; ThrowCallback only switches on the pose chosen
        // by anims_state_tp and leaves IsThrow as it is.
        Anim.SetBool(IsThrow, true);
    }

    public void ThrowProEvent()
    {
        Anim.SetBool(IsThrowFragPre, false);
    }

    public void ThrowCallback()
    {
        // Values other than 1 or 2 restore no pose.
        if (anims_state_tp == 1)
        {
            Anim.SetBool(IsSquatAim, true);
        }
        else if (anims_state_tp == 2)
        {
            Anim.SetBool(IsSquatHide, true);
        }
    }


    public void Place()
    {
        // The carried prop is swapped for the placed one before IsSquatPlace starts; both prop
        // references must be assigned or SetActive throws.
        ResetAll();
        BoobPropRun.SetActive(false);
        BoobPropPlace.SetActive(true);
        Anim.SetBool(IsSquatPlace, true);
    }

    public virtual void Hide(int HideKind)
    {
        ResetAll();
        switch (HideKind)
        {
            // Kind 1 also clears all four left/right squat flags, which ResetAll leaves alone, so
            // plain hide is the only pose on; kind 2 and any other value only reset.
            case 1:
                Anim.SetBool(IsSquatHide, true);
                Anim.SetBool(IsSquatLeftAim, false);
                Anim.SetBool(IsSquatRightAim, false);
                Anim.SetBool(IsSquatLeftShoot, false);
                Anim.SetBool(IsSquatRightShoot, false);
                anim_state_move = 3;
                break;
            case 2:
                break;
        }
    }

    /// <summary>
    /// Unlike Hide(1), it keeps the left/right squat flags as they were and does not update
    /// anim_state_move.
    /// </summary>
    public void HideBoom()
    {
        ResetAll();
        Anim.SetBool(IsSquatHide, true);
    }

    public void HideCallback()
    {
        Anim.SetBool(IsSquatHide, false);
    }

    public virtual void HitStand(int HitedKind)
    {
        // Both kinds only mark a hit as pending; Update later picks IsHitedBig or IsHitedLittle
        // from the posture, so the kind value does not choose the animation.
        switch (HitedKind)
        {
            case 1:
                isHitedPending = true;
                break;
            case 2:
                isHitedPending = true;
                break;
            default:
                Debuger.LogError("HitedKind Error");
                break;
        }
    }


    private void HitedCallBack()
    {
        AIFather.hitCallback();
    }

    public void SquatHideCallBack()
    {
        Anim.SetBool(IsSquatHide, false);
    }

    public void JieChiRenZhi()
    {
        // This fires a trigger named by a string; the IsJieChiRenZhi bool that ResetAll clears is
        // a separate parameter.
        Anim.SetTrigger("JieChiRenZhi Trigger");
    }

    public virtual void Reload(int ReloadKind)
    {
        ResetAll();
        switch (ReloadKind)
        {
            case 1:
                Anim.SetBool(IsStandReload, true);
                break;
            case 2:
                // The squat reload runs on top of IsSquatHide, and ReloadCallBack does not turn
                // the hide bool off.
                Anim.SetBool(IsSquatHide, true);
                Anim.SetBool(IsSquatReload, true);
                break;
            default:
                Debuger.LogError("ReloadKind Error");
                break;
        }
    }

    /// <summary>
    /// Example: after Aim(2), anim_state_move is 1; Reload(2) resets, then sets hide and reload,
    /// and this callback clears the reload bools and switches IsSquatAim back on before calling
    /// AIFather.repickCallback.
    /// </summary>
    public void ReloadCallBack()
    {
        Anim.SetBool(IsStandReload, false);
        Anim.SetBool(IsSquatReload, false);
        switch (anim_state_move)
        {
            case 1:
                Anim.SetBool(IsSquatAim, true);
                break;
            case 2:
                Anim.SetBool(IsSquatShoot, true);
                break;
            case 3:
                Anim.SetBool(IsSquatHide, true);
                break;
            case 4:
                Anim.SetBool(IsStandAim, true);
                break;
            case 5:
                Anim.SetBool(IsStandShoot, true);
                break;
            default:
                break;
        }
        AIFather.repickCallback();
    }

    /// <summary>
    /// Clears the run, stand, squat, throw, place and IsJieChiRenZhi bools. It leaves alone the
    /// left/right squat flags, IsWalkShoot, IsTaoPao, the rocket and frag bools, the hit bools,
    /// IsDead and StateNum.
    /// </summary>
    public void ResetAll()
    {
        Anim.SetBool(IsRun, false);

        Anim.SetBool(IsStandAim, false);
        Anim.SetBool(IsStandShoot, false);
        Anim.SetBool(IsStandReload, false);
        Anim.SetBool(IsStandDead, false);
        Anim.SetBool(IsStandHeadDead, false);
        Anim.SetBool(IsStandHited01, false);
        Anim.SetBool(IsStandHited02, false);

        Anim.SetBool(IsSquatAim, false);
        Anim.SetBool(IsSquatShoot, false);
        Anim.SetBool(IsSquatReload, false);
        Anim.SetBool(IsSquatDead, false);
        Anim.SetBool(IsSquatHeadDead, false);
        Anim.SetBool(IsThrow, false);
        Anim.SetBool(IsSquatHide, false);
        Anim.SetBool(IsSquatPlace, false);
        Anim.SetBool(IsJieChiRenZhi, false);
    }
    public bool isHasAnim()
    {
        // Unity's overloaded == also treats a destroyed Animator as null, so a destroyed Animator
        // returns false as well.
        if (Anim == null)
            return false;
        else
            return true;
    }

    //************Rocket Animator*************
    public void RocketPre()
    {
        Anim.SetBool(IsRocketPre, true);
    }
    public void RocketPreCallBack()
    {
        Anim.SetBool(IsRocketPre, false);
    }
    public void RocketShoot()
    {
        // The rocket shot is driven through StateNum value 22 rather than a bool;
        // RocketShootCallBack clears IsRocketShoot but does not reset StateNum.
        SetAimState(AnimState.RocketShoot);
    }
    /// <summary>
    /// Ends the rocket sequence in one call by clearing the pre bool and running the shot callback,
    /// which restores the recorded pose.
    /// </summary>
    public void RocketFinish()
    {
        Anim.SetBool(IsRocketPre, false);
        RocketShootCallBack();
    }

    public void RocketAIShootCall()
    {
    }
    /// <summary>
    /// Same pose restore as ReloadCallBack but without notifying AIFather; anim_state_move values
    /// outside 1 to 5 restore nothing.
    /// </summary>
    public void RocketShootCallBack()
    {
        Anim.SetBool(IsRocketShoot, false);
        switch (anim_state_move)
        {
            case 1:
                Anim.SetBool(IsSquatAim, true);
                break;
            case 2:
                Anim.SetBool(IsSquatShoot, true);
                break;
            case 3:
                Anim.SetBool(IsSquatHide, true);
                break;
            case 4:
                Anim.SetBool(IsStandAim, true);
                break;
            case 5:
                Anim.SetBool(IsStandShoot, true);
                break;
            default:
                break;
        }
    }

    //*********ThrowFrag*********
    public void ThrowFragPre()
    {
        Anim.SetBool(IsThrowFragPre, true);
    }

    public void ThrowFragPreCallBack()
    {
        Anim.SetBool(IsThrowFragPre, false);
    }
    public void ThrowShoot()
    {
        // The wind-up bool is cleared in the same call that starts the throw.
        Anim.SetBool(IsThrowFragPre, false);
        Anim.SetBool(IsThrowFrag, true);
    }

    public void ThrowShootCallBack()
    {
        // Same pose restore as RocketShootCallBack, keyed on anim_state_move.
        Anim.SetBool(IsThrowFrag, false);
        switch (anim_state_move)
        {
            case 1:
                Anim.SetBool(IsSquatAim, true);
                break;
            case 2:
                Anim.SetBool(IsSquatShoot, true);
                break;
            case 3:
                Anim.SetBool(IsSquatHide, true);
                break;
            case 4:
                Anim.SetBool(IsStandAim, true);
                break;
            case 5:
                Anim.SetBool(IsStandShoot, true);
                break;
            default:
                break;
        }
    }


    void Start()
    {
        // Overwrites any Animator assigned in the Inspector with the one on this object.
        Anim = (Animator)transform.GetComponent<Animator>();
        AIFather = GetComponent<AILevelBasic>();
        // Needs an AILevelBasic on the same object; ShootTarget is read once here, so later
        // changes to shootingPlayerPos are not picked up.
        ShootTarget = AIFather.shootingPlayerPos;
        // Extra layers are forced to full weight; animators with one layer, or more than three,
        // keep their controller weights.
        if (Anim.layerCount == 2)
        {
            Anim.SetLayerWeight(1, 1f);
        }
        else if (Anim.layerCount == 3)
        {
            Anim.SetLayerWeight(1, 1f);
            Anim.SetLayerWeight(2, 1f);
        }
        if (transform.name == "AIBoobPrefab(Clone)")
        {
            BoobPropRun.SetActive(true);
            BoobPropPlace.SetActive(false);
        }
    }

    void Update()
    {
        // Only base layer 0 is inspected.
        AnimatorStateInfo CurState = Anim.GetCurrentAnimatorStateInfo(0);
        // With a single-layer animator this block is skipped and a pending hit stays set.
        if (Anim.layerCount >= 2)
        {
            // A pending hit becomes IsHitedBig in the standing aim or shoot states and
            // IsHitedLittle in the squatting ones; in any other state it is dropped, so a hit
            // taken while running or hiding never plays later.
            if (CurState.IsName("Base Layer.StandAim") || CurState.IsName("Base Layer.StandShoot"))
            {
                if (isHitedPending)
                {
                    Anim.SetTrigger(IsHitedBig);
                    isHitedPending = false;
                }
            }

            if (CurState.IsName("Base Layer.SquatAim") || CurState.IsName("Base Layer.SquatShoot"))
            {
                if (isHitedPending)
                {
                    Anim.SetTrigger(IsHitedLittle);
                    isHitedPending = false;
                }
            }
            else
            {
                isHitedPending = false;
            }
        }
        // While the base layer is in WalkShootBlend, the Angles parameter is recomputed every
        // frame toward ShootTarget.
        if (CurState.IsName("WalkShootBlend"))
        {
            SetAngles(ShootTarget.position);
        }

    }






    public virtual void Hited(int HitedKind)
    {
        // Hits are ignored while the base layer is in Run.
        if (Anim.GetCurrentAnimatorStateInfo(0).IsName("Run"))
        {
            return;
        }

        // Kinds 1 and 2 set hit bools that ResetAll does not clear; any other kind does nothing.
        if (HitedKind == 1)
        {
            Anim.SetBool(IsHitedLittle, true);
        }
        if (HitedKind == 2)
        {
            Anim.SetBool(IsHitedBig, true);
        }
    }

    public virtual void HitHead()
    {

        // Fires whatever the current state is, unlike Hited, which skips Run.
        Anim.SetTrigger("HeadHitedTrigger");
    }

    /// <summary>
    /// Unpausing sets the speed to exactly 1, so any other playback speed set before the pause is
    /// not restored.
    /// </summary>
    public void PauseAnim(bool Flag)
    {
        if (Flag)
        {
            Anim.speed = 0f;
        }
        else
        {
            Anim.speed = 1f;
        }
    }
}
