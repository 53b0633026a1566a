/*
 * Maps the machine soldier's AI requests onto animator states inherited from the shared enemy
 * base. Aim, Shoot and Run each write a state through SetAimState; kinds 1 and 2 select the
 * standing or squatting variant, and kinds 3 and 4 do nothing. Dead picks a standing or squatting
 * death from the current base layer state. Hited fires a hit trigger only while that state carries
 * the Stand tag.
 */
using UnityEngine;

public class MachineSoldierAnimator : EnemyAnimManager
{

    // Use this for initialization
    void Awake()
    {
        // Cached in Awake so Start and the overrides find it ready.
        Anim = transform.GetComponent<Animator>();
    }

    void Start()
    {

        AIFather = GetComponent<AILevelBasic>();
        ShootTarget = AIFather.shootingPlayerPos;

        // Only a three-layer controller gets layers 1 and 2 set to full weight; any other
        // controller keeps its own weights.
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

    public void MachineResetAll()
    {
        // Once AIDead_Anim is set this reset does nothing, while Dead_MachineResetAll writes 0
        // regardless.
        if (AIDead_Anim)
        {
            return;
        }

        SetAimState(AnimState.NullState);
    }

    public void Dead_MachineResetAll()
    {
        Anim.SetInteger(animState, 0);
    }

    public override void Aim(int kind)
    {
        switch (kind)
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
                // Any kind other than 1 to 4 is logged with its value and changes no state.
                Debuger.LogError("Aim Error" + kind);
                break;
        }
    }

    public override void Shoot(int shootKind)
    {
        switch (shootKind)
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

    public override void Run(int state, float speed)
    {
        // Both arguments are ignored; every call writes the same Run state.
        SetAimState(AnimState.Run);
    }

    public override void Dead(int whichKind)
    {
        AnimatorStateInfo info = Anim.GetCurrentAnimatorStateInfo(0);

        // Kind 2 always gives SubWayDead, whatever the current state.
        if (whichKind == 2)
        {
            SetAimState(AnimState.SubWayDead);
        }
        else if (info.IsName("Run") || info.IsName("StandAim") || info.IsName("StandShoot"))
        {
            // A current state of Run, StandAim or StandShoot counts as standing; kind 1 picks the
            // head death.
            if (whichKind == 1)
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
            // Any other current state counts as squatting.
            if (whichKind == 1)
            {
                SetAimState(AnimState.SquatHeadDead);
            }
            else
            {
                SetAimState(AnimState.SquatDead);
            }
        }
    }

    public override void Hited(int whichKind)
    {
        // Hits outside a Stand-tagged state play no reaction.
        if (!Anim.GetCurrentAnimatorStateInfo(0).IsTag("Stand"))
        {
            return;
        }

        switch (whichKind)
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

    // The animator integer that the other enemy animators call StateNum.
    static int animState { get { return StateNum; } }
}
