/*
 * Drives the bird boss's animator and its movement between fixed attack points. Each public action
 * writes one AnimState value into the integer parameter StateNum, and jump actions also start an
 * iTween move toward a child of the object tagged AttackPosGroup. iTween's oncomplete callbacks
 * call ToGround, JumpShake or DeadDown_oncomplete by name to add landing sound, dust and camera
 * shake. A separate boss camera is created hidden in Start, shown by JumpEnterSence and hidden by
 * JumpEnd, which also toggle BossLeaveSecne.CanLeave. The death path runs DeadRun's 4 s move,
 * waits a further 4 s, then reports the death to the parent AI.
 */
using System.Collections;
using UnityEngine;

public class BOSS_Bird_Animator : MonoBehaviour
{
    /// <summary>
    /// Each member's integer is its declaration order, NullState 0 through DeadDown 17, so
    /// reordering or inserting members changes which animator transition a call triggers.
    /// </summary>
    enum AnimState
    {
        NullState,
        Idle,
        JumpEnterSence,
        IdleCrazy,
        FrontJump,
        BackJump,
        LeftJump,
        RightJump,
        GunAttack,
        RocketAttack,
        TailAttack,
        LaserAttack0,
        LaserAttack1,
        GunAttackEnd,
        SlidingMove,
        DeadReady,
        DeadRun,
        DeadDown
    };

    private Animator anim;
    /// <summary>
    /// Refreshed from base layer 0 on every Update, so readers see the state as of the current
    /// frame.
    /// </summary>
    public AnimatorStateInfo animatorStateInfo;

    public GameObject BOSS_CameraPrefab;
    private GameObject BOSS_Camera;

    private GameObject attpos;
    private GameObject AttackPos_Center;
    private GameObject AttackPos_Left;
    private GameObject AttackPos_Right;
    private GameObject AttackPos_Back;
    private GameObject AttackPos_BackUp;

    private AIBOSS_Bird_Solider boss;
    public GameObject bossbip;

    public GameObject JumpDownEffectPrefab;

    /// <summary>
    /// Entrance move time and start delay in seconds, passed to MoveToTargetPoint_itween.
    /// </summary>
    private float AnimEnterScendTime = 0.6f;
    private float AnimEnterInterval = 0.8f;


    /// <summary>
    /// Hashed once so each SetInteger call skips the string lookup.
    /// </summary>
    static int animState = Animator.StringToHash("StateNum");

    // Use this for initialization
    void Start()
    {
        boss = gameObject.GetComponent<AIBOSS_Bird_Solider>();
        anim = transform.GetComponent<Animator>();


        // Start needs an object tagged AttackPosGroup with all five named children; if any is
        // absent, these lookups throw.
        attpos = GameObject.FindGameObjectWithTag("AttackPosGroup");
        AttackPos_Center = attpos.transform.FindChild("AttackPoint_Center").gameObject;
        AttackPos_Left = attpos.transform.FindChild("AttackPoint_Left").gameObject;
        AttackPos_Right = attpos.transform.FindChild("AttackPoint_Right").gameObject;
        AttackPos_Back = attpos.transform.FindChild("AttackPoint_Back").gameObject;
        AttackPos_BackUp = attpos.transform.FindChild("AttackPoint_BackUp").gameObject;


        // The camera copy takes the prefab's own world pose and stays inactive until the entrance
        // jump.
        BOSS_Camera = (GameObject)GameObject.Instantiate(BOSS_CameraPrefab, BOSS_CameraPrefab.transform.position, BOSS_CameraPrefab.transform.rotation);

        BOSS_Camera.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        animatorStateInfo = anim.GetCurrentAnimatorStateInfo(0);

        if (animatorStateInfo.IsName("Base Layer.JumpEnterSence"))
        {
        }


    }

    void OnGUI()
    {
    }

    public void ResetAimState()
    {
        // Writes 0, the NullState value.
        anim.SetInteger(animState, (int)AnimState.NullState);
    }

    private void SetAimState(AnimState astate)
    {
        // Each case writes the enum's own integer, for example BackJump writes 5; GunAttackEnd has
        // no case, so it falls to default and leaves the parameter unchanged.
        switch (astate)
        {
            case AnimState.NullState:
                anim.SetInteger(animState, (int)AnimState.NullState);
                break;
            case AnimState.Idle:
                anim.SetInteger(animState, (int)AnimState.Idle);
                break;
            case AnimState.JumpEnterSence:
                anim.SetInteger(animState, (int)AnimState.JumpEnterSence);
                break;
            case AnimState.IdleCrazy:
                anim.SetInteger(animState, (int)AnimState.IdleCrazy);
                break;
            case AnimState.FrontJump:
                anim.SetInteger(animState, (int)AnimState.FrontJump);
                break;
            case AnimState.BackJump:
                anim.SetInteger(animState, (int)AnimState.BackJump);
                break;
            case AnimState.LeftJump:
                anim.SetInteger(animState, (int)AnimState.LeftJump);
                break;
            case AnimState.RightJump:
                anim.SetInteger(animState, (int)AnimState.RightJump);
                break;
            case AnimState.GunAttack:
                anim.SetInteger(animState, (int)AnimState.GunAttack);
                break;
            case AnimState.RocketAttack:
                anim.SetInteger(animState, (int)AnimState.RocketAttack);
                break;
            case AnimState.TailAttack:
                anim.SetInteger(animState, (int)AnimState.TailAttack);
                break;
            case AnimState.LaserAttack0:
                anim.SetInteger(animState, (int)AnimState.LaserAttack0);
                break;
            case AnimState.LaserAttack1:
                anim.SetInteger(animState, (int)AnimState.LaserAttack1);
                break;
            case AnimState.SlidingMove:
                anim.SetInteger(animState, (int)AnimState.SlidingMove);
                break;
            case AnimState.DeadReady:
                anim.SetInteger(animState, (int)AnimState.DeadReady);
                break;
            case AnimState.DeadRun:
                anim.SetInteger(animState, (int)AnimState.DeadRun);
                break;
            case AnimState.DeadDown:
                anim.SetInteger(animState, (int)AnimState.DeadDown);
                break;
            default:
                break;
        }
    }

    public void Idle()
    {
        SetAimState(AnimState.Idle);
    }

    public void IdleCrazy()
    {
        SetAimState(AnimState.IdleCrazy);
    }

    public void PlayCrazySound()
    {

        if (AudioManger.Instance != null)
        {
            // The sound is attached to the child named Bip02, which must exist directly under this
            // object.
            AudioManger.Instance.PlayGeneAudio(transform.Find("Bip02").gameObject, AudioCfg.Player.CrazySound, false);
      
        }
    }

    public void PlayTailSound()
    {
        if (AudioManger.Instance != null)
        {
            AudioManger.Instance.PlayGeneAudio(transform.Find("Bip02").gameObject, AudioCfg.Player.TailSound, false);
        }
    }

    public void JumpEnterSence()
    {
        BOSS_Camera.SetActive(true);

        // The leave flag stays false for the whole entrance; JumpEnd sets it back, so the two
        // calls have to come as a pair.
        BossLeaveSecne.CanLeave = false;

        SetAimState(AnimState.JumpEnterSence);
        // Movement starts 0.8 s after the call and reaches the center point 0.6 s later, about 1.4
        // s in all.
        MoveToTargetPoint_itween(AttackPos_Center, AnimEnterScendTime, AnimEnterInterval);
    }

   

    private void MoveToTargetPoint_itween(GameObject targetObj,float time,float delaytime)
    {
        Hashtable hashtable = new Hashtable();
        hashtable.Add("easeType", iTween.EaseType.easeInSine);
        hashtable.Add("time", time);
        hashtable.Add("delay", delaytime);
        hashtable.Add("position", targetObj.transform);
        hashtable.Add("loopType", "none");
        // iTween finds ToGround by name on this object, so renaming the method drops the landing
        // sound, effect and shake.
        hashtable.Add("oncomplete", "ToGround");
        iTween.MoveTo(gameObject, hashtable);
    }

    private void ToGround()
    {
        if (AudioManger.Instance != null)
        {
            AudioManger.Instance.PlayGeneAudio(this.gameObject, AudioCfg.Player.ToGround, false);
        }

        GameObject.Instantiate(JumpDownEffectPrefab, transform.position, Quaternion.identity);

        // The camera shake lags the landing effect by 0.15 s.
        StartCoroutine(DelayGroundShake(0.15f));
    }

    IEnumerator DelayGroundShake(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        // Shakes 15 degrees about the camera's x axis for 0.3 s.
        ShakeRoation_itween(new Vector3(15, 0, 0), 0.3f);
    }


    private void ShakeRoation_itween(Vector3 shakeAmount,float time)
    {
        Hashtable hashtable = new Hashtable();
        hashtable.Add("time", time);
        hashtable.Add("amount", shakeAmount);
        hashtable.Add("loopType", "none");
        iTween.ShakeRotation(BOSS_Camera.gameObject, hashtable);
    }

    public void JumpEnd()
    {
        // Hides the camera again and lets the boss leave, closing what JumpEnterSence opened.
        BOSS_Camera.SetActive(false);
        BossLeaveSecne.CanLeave = true;
    }

    /// <summary>
    /// Shared by the four directional jumps: a 0.3 s delay, a 0.6 s linear move, then JumpShake on
    /// arrival.
    /// </summary>
    private void JumpToPosition_itween(GameObject targetObj, float time, float delaytime)
    {
        Hashtable hashtable = new Hashtable();
        hashtable.Add("easeType", iTween.EaseType.linear);
        hashtable.Add("time", time);
        hashtable.Add("delay", delaytime);
        hashtable.Add("position", targetObj.transform);
        hashtable.Add("loopType", "none");
        hashtable.Add("oncomplete", "JumpShake");
        iTween.MoveTo(gameObject, hashtable);
    }

    /// <summary>
    /// Same timing and landing callback as the directional jumps, but aimed at a world position
    /// instead of an attack point transform.
    /// </summary>
    private void TailAttMoveToPosition_itween(Vector3 targetpos, float time, float delaytime)
    {
        Hashtable hashtable = new Hashtable();
        hashtable.Add("easeType", iTween.EaseType.linear);
        hashtable.Add("time", time);
        hashtable.Add("delay", delaytime);
        hashtable.Add("position", targetpos);
        hashtable.Add("loopType", "none");
        hashtable.Add("oncomplete", "JumpShake");
        iTween.MoveTo(gameObject, hashtable);
    }

    private void DeadMove_itween(Vector3 targetpos, float time, float delaytime)
    {
        Hashtable hashtable = new Hashtable();
        hashtable.Add("easeType", iTween.EaseType.linear);
        hashtable.Add("time", time);
        hashtable.Add("delay", delaytime);
        hashtable.Add("position", targetpos);
        hashtable.Add("loopType", "none");
        // The move's completion starts the final wait before the death report.
        hashtable.Add("oncomplete", "DeadDown_oncomplete");
        iTween.MoveTo(gameObject, hashtable);
    }

    public void DeadDown_oncomplete()
    {
        // With DeadRun's 0.3 s delay and 4 s move, this wait puts the death report about 8.3 s
        // after DeadRun is called.
        StartCoroutine(BossHeadUp(4f));
    }

    IEnumerator BossHeadUp(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        ShootInfo shootInfo;
        shootInfo = new ShootInfo();
        shootInfo.mKind = ATKKind.AIRoleBoss;

        shootInfo.AIdead = true;
        shootInfo.IsBoss = true;

        // The boss joins father's list before AIdead is raised, so the list already holds it when
        // the death is handled.
        boss.father.AddBOSSTOList(gameObject);

        boss.father.AIdead(gameObject, shootInfo);
    }

    private void JumpShake()
    {
        if (AudioManger.Instance != null)
        {
            AudioManger.Instance.PlayGeneAudio(transform.Find("Bip02").gameObject, AudioCfg.Player.Thud, false);
        }

        GameObject.Instantiate(JumpDownEffectPrefab, transform.position, Quaternion.identity);

        // A shorter 0.2 s shake with no delay, unlike the entrance landing in ToGround.
        ShakeRoation_itween(new Vector3(15, 0, 0), 0.2f);
    }

    public void CameraFiedChange()
    {
        Hashtable hashtable = new Hashtable();
        // The tween starts from the current field of view and ends at 20 over 0.6 s.
        hashtable.Add("from", BOSS_Camera.camera.fieldOfView);
        hashtable.Add("to", 20f);
        hashtable.Add("time", 0.6f);
        hashtable.Add("easeType", iTween.EaseType.easeInOutSine);
        hashtable.Add("onupdate", "CameraFileupdate");
        // iTween runs on the camera but sends each interpolated value to CameraFileupdate on this
        // object.
        hashtable.Add("onupdatetarget", transform.gameObject);
        iTween.ValueTo(BOSS_Camera.gameObject, hashtable);
    }

    void CameraFileupdate(float u)
    {
        BOSS_Camera.camera.fieldOfView = u;
    }

    public void CenterJump()
    {
        SetAimState(AnimState.FrontJump);
        JumpToPosition_itween(AttackPos_Center,0.6f,0.3f);
    }

    public void BackUpJump()
    {
        SetAimState(AnimState.BackJump);
        JumpToPosition_itween(AttackPos_BackUp, 0.6f, 0.3f);
    }

    public void BackJump()
    {
        SetAimState(AnimState.BackJump);
        JumpToPosition_itween(AttackPos_Back, 0.6f, 0.3f);
    }

    public void LeftJump()
    {
        SetAimState(AnimState.LeftJump);
        JumpToPosition_itween(AttackPos_Left, 0.6f, 0.3f);
    }

    public void RightJump()
    {
        SetAimState(AnimState.RightJump);
        JumpToPosition_itween(AttackPos_Right, 0.6f, 0.3f);
    }

    public void SlidingMove(Vector3 pos)
    {
        // Plays the FrontJump state, and the move ends in JumpShake like the other jumps.
        SetAimState(AnimState.FrontJump);
        TailAttMoveToPosition_itween(pos, 0.6f, 0.3f);
    }

    public void GunAttack()
    {
        SetAimState(AnimState.GunAttack);
    }

    public void RocketAttack()
    {
        SetAimState(AnimState.RocketAttack);
    }

    public void TailAttack()
    {
        SetAimState(AnimState.TailAttack);
    }

    public void LaserAttack0()
    {
        SetAimState(AnimState.LaserAttack0);
    }

    public void LaserAttack1()
    {
        SetAimState(AnimState.LaserAttack1);
    }

    public void DeadReady()
    {
        SetAimState(AnimState.DeadReady);
    }

    public void DeadRun(Vector3 pos)
    {
        SetAimState(AnimState.DeadRun);
        // Starts the 4 s run whose completion leads on to DeadDown_oncomplete.
        DeadMove_itween(pos, 4f, 0.3f);
    }
}
