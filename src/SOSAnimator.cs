/*
 * Turns the soldier's animation requests into Animator states and triggers, using SetAimState for
 * states and triggers for hits. Start reads shootingPlayerPos from the AILevelBasic on the same
 * object, which the soldier's Awake has already filled in. Posture codes 1 and 2 map to standing
 * and squatting variants in Aim and Shoot, 3 and 4 do nothing, and other values log an error. Dead
 * chooses a standing or squatting death from the current base-layer state name. Hit reactions are
 * skipped while the base layer is in Run or IsSOS.
 */
using UnityEngine;

public class SOSAnimator : EnemyAnimManager
{
    // Use this for initialization

    void Awake()
    {
        Anim = transform.GetComponent<Animator>();
    }

    void Start()
    {
        AIFather = this.GetComponent<AILevelBasic>();
        ShootTarget = AIFather.shootingPlayerPos;

        // The upper two layers get full weight only when the controller has exactly three layers.
        if (Anim.layerCount == 3)
        {
            Anim.SetLayerWeight(1, 1);
            Anim.SetLayerWeight(2, 1);
        }

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SOSResetAll()
    {
        // Once AIDead_Anim is set on death, a reset no longer overwrites the death state.
        if (AIDead_Anim)
        {
            return;
        }
        SetAimState(AnimState.NullState);
    }

    public void Dead_SOSResetAll()
    {
        Anim.SetInteger("AIBigHiteState", 0);
    }

    public override void Run(int a, float s)
    {
        // Both arguments are ignored, and only the Run state is set.
        SetAimState(AnimState.Run);
    }

    public override void Dead(int ab)
    {
        AnimatorStateInfo stateInfo = Anim.GetCurrentAnimatorStateInfo(0);

        // Code 2 always plays SubWayDead, whatever state the animator is in.
        if (ab == 2)
        {
            SetAimState(AnimState.SubWayDead);
            return;
        }



        // A soldier that is running or in a standing aim or shoot state gets a standing death. Any
        // other state counts as squatting.
        if (stateInfo.IsName("Run") || stateInfo.IsName("StandAim") || stateInfo.IsName("StandShoot"))
        {
            if (ab == 1)
            {
                SetAimState(AnimState.StandHeadDead);
            }
            else
            {
                SetAimState(AnimState.StandDead);
            }

            return;
        }
        else if (ab == 1)
        {
            SetAimState(AnimState.SquatHeadDead);
        }
        else
        {
            SetAimState(AnimState.SquatDead);
        }
    }

    public override void Aim(int index)
    {
        switch (index)
        {
            case 1:
                {
                    SetAimState(AnimState.StandAim);
                    break;
                }
            case 2:
                {
                    SetAimState(AnimState.SquatAim);
                    break;
                }
            case 3:
                {
                    break;
                }
            case 4:
                {

                    break;
                }
            default:
                {
                    Debuger.LogError("Aim Error" + index);
                }
                break;
        }
    }

    public override void Shoot(int shootKind)
    {
        switch (shootKind)
        {
            case 1:
                {
                    SetAimState(AnimState.StandShoot);
                    break;
                }
            case 2:
                {
                    SetAimState(AnimState.SquatShoot);
                    break;
                }
            case 3:
                {
                    break;
                }
            case 4:
                {

                    break;
                }
            default:
                {
                    Debuger.LogError("shootKind Error");
                }
                break;
        }
    }

    public override void Reload(int a)
    {
        // The argument is ignored, and every reload uses the squatting animation.
        SetAimState(AnimState.SquatReload);
    }

    public override void Hited(int hitedKind)
    {
        AnimatorStateInfo stateInfo = Anim.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.IsName("Run"))
        {
            return;
        }

        if (stateInfo.IsName("IsSOS"))
        {
            return;
        }

        // Kind 1 is a small hit, 2 a big hit and 3 a head hit. Any other value only logs an error.
        switch (hitedKind)
        {
            case 1:
                {
                    Anim.SetTrigger("HitedLittleTrigger");
                    break;
                }
            case 2:
                {
                    Anim.SetTrigger("HitedBigTrigger");
                    break;
                }
            case 3:
                {
                    Anim.SetTrigger("HeadHitedTrigger");
                    break;
                }
            default:
                {
                    Debuger.LogError("HitedKind Error");
                }
                break;
        }
    }
}
