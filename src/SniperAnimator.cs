/*
 * Variant of EnemyAnimManager whose Aim, Shoot, Reload, Run and Dead overrides set the StateNum
 * integer through SetAimState. Hide still sets the IsSquatHide bool, and Hited fires triggers only
 * in states tagged Stand. Awake fetches the Animator, and Start relies on it being set there
 * before it reads layerCount.
 */
using UnityEngine;

public class SniperAnimator : EnemyAnimManager
{
    void Awake()
    {
        Anim = (Animator)transform.GetComponent<Animator>();
    }

    void Start()
    {
        AIFather = GetComponent<AILevelBasic>();
        ShootTarget = AIFather.shootingPlayerPos;

        // Only a three-layer animator has layers 1 and 2 forced to full weight.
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
    /// Ignored once AIDead_Anim is set; Dead_SniperResetAll returns StateNum to 0 regardless.
    /// </summary>
    public void SniperResetAll()
    {
        if (AIDead_Anim)
        {
            return;
        }

        SetAimState(AnimState.NullState);
    }

    public void Dead_SniperResetAll()
    {
        SetAimState(AnimState.NullState);

    }

    /// <summary>
    /// There is no ResetAll and no StateNum change here, so kind 1 only adds the hide bool on top
    /// of the current state; other kinds do nothing.
    /// </summary>
    public override void Hide(int HideKind)
    {

        switch (HideKind)
        {
            case 1:
                Anim.SetBool(IsSquatHide, true);
                break;
            case 2:
                break;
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

    /// <summary>
    /// Both kinds map to the squat reload state 13, so a standing reload request also plays the
    /// squat reload.
    /// </summary>
    public override void Reload(int ReloadKind)
    {
        switch (ReloadKind)
        {
            case 1:
                SetAimState(AnimState.SquatReload);
                break;
            case 2:
                SetAimState(AnimState.SquatReload);
                break;
            default:
                Debuger.LogError("ReloadKind Error");
                break;
        }
    }

    /// <summary>
    /// Both arguments are ignored; every call selects the Run state.
    /// </summary>
    public override void Run(int RunKind, float RunSpeed)
    {
        SetAimState(AnimState.Run);
    }

    public override void Dead(int HeadKind)
    {
        AnimatorStateInfo CurState = Anim.GetCurrentAnimatorStateInfo(0);

        // Kind 2 picks SubWayDead whatever the posture. Otherwise Run, StandAim or StandShoot
        // select the standing death and any other state the squatting one, so Dead(0) in SquatAim
        // sets StateNum to 18.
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
    public override void Hited(int HitedKind)
    {
        AnimatorStateInfo CurState = Anim.GetCurrentAnimatorStateInfo(0);

        // IsTag checks the tag set on the current base-layer state, so a hit in any state not
        // tagged Stand plays nothing.
        if (!CurState.IsTag("Stand"))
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
