/*
 * Variant of EnemyAnimManager whose overrides drive the animator through the StateNum integer by
 * way of SetAimState instead of the base class's bools, while Hited fires string triggers. Anim is
 * fetched in Awake and again in Start, and Start also finds the AILevelBasic and copies
 * ShootTarget from it.
 */
using UnityEngine;

public class RocketAnimator : EnemyAnimManager
{
    void Awake()
    {
        Anim = (Animator)transform.GetComponent<Animator>();
    }

    void Start()
    {
        Anim = (Animator)transform.GetComponent<Animator>();
        AIFather = GetComponent<AILevelBasic>();
        ShootTarget = AIFather.shootingPlayerPos;

        // Only a three-layer animator has layers 1 and 2 forced to full weight; a two-layer one
        // keeps its controller weights.
        if (Anim.layerCount == 3)
        {
            Anim.SetLayerWeight(1, 1f);
            Anim.SetLayerWeight(2, 1f);
        }
    }

    void Update()
    {
    }

    /// <summary>
    /// Returns StateNum to 0 unless AIDead_Anim is set, so a death state is kept;
    /// Dead_MachineResetAll zeroes it unconditionally.
    /// </summary>
    public void MachineResetAll()
    {
        if (AIDead_Anim)
        {
            return;
        }
        SetAimState(AnimState.NullState);
    }

    public void Dead_MachineResetAll()
    {
        Anim.SetInteger(StateNum, 0);
    }

    /// <summary>
    /// Both arguments are ignored and RunSpeed is not stored; every call selects the Run state.
    /// </summary>
    public override void Run(int RunKind, float RunSpeed)
    {
        SetAimState(AnimState.Run);
    }

    /// <summary>
    /// Same posture split as the base Dead, but RocketShoot and StandShootUp are not in the
    /// standing list, so dying during RocketShoot picks the squat variants. No bools are reset
    /// before the death state is written.
    /// </summary>
    public override void Dead(int HeadKind)
    {
        AnimatorStateInfo CurState = Anim.GetCurrentAnimatorStateInfo(0);

        if (HeadKind == 2)
        {
            SetAimState(AnimState.SubWayDead);
            return;
        }
        else if (CurState.IsName("Run") || CurState.IsName("StandAim") || CurState.IsName("StandShoot"))
        {
            if (HeadKind == 1)
            {
                SetAimState(AnimState.StandHeadDead);
            }
            else
            {
                SetAimState(AnimState.StandDead);
            }
        }
        else
        {
            if (HeadKind == 1)
            {
                SetAimState(AnimState.SquatHeadDead);
            }
            else
            {
                SetAimState(AnimState.SquatDead);
            }
        }
    }

    public override void Aim(int AimKind)
    {
        // Kinds 3 and 4 are accepted but change nothing; other values are only logged.
        switch (AimKind)
        {
            case 1:
                SetAimState(AnimState.StandAim);
                break;
            case 2:
                SetAimState(AnimState.SquatAim);
                break;
            case 3:
                break;
            case 4:
                break;
            default:
                Debuger.LogError("Aim Error" + AimKind);
                break;
        }
    }

    public override void Shoot(int ShootKind)
    {
        switch (ShootKind)
        {
            case 1:
                SetAimState(AnimState.StandShoot);
                break;
            case 2:
                SetAimState(AnimState.SquatShoot);
                break;
            case 3:
                break;
            case 4:
                break;
            default:
                Debuger.LogError("shootKind Error");
                break;
        }
    }
    public override void Hited(int HitedKind)
    {
        if (AIDead_Anim)
        {
            return;
        }
        AnimatorStateInfo CurState = Anim.GetCurrentAnimatorStateInfo(0);

        // Hits are ignored while dead, running or firing a rocket; kind 3 plays the head-hit
        // trigger.
        if (CurState.IsName("Run") || CurState.IsName("RocketShoot"))
        {
            return;
        }

        switch (HitedKind)
        {
            case 1:
                Anim.SetTrigger("HitedLittleTrigger");
                break;
            case 2:
                Anim.SetTrigger("HitedBigTrigger");
                break;
            case 3:
                Anim.SetTrigger("HeadHitedTrigger");
                break;
            default:
                Debuger.LogError("HitedKind Error");
                break;
        }

    }

}
