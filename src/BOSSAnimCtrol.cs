/*
 * Drives the boss Animator through boolean parameters: each action method clears all flags with
 * ResetAll and then sets one, so only one state is requested at a time. Attack methods take a flag
 * that routes them through the WhitAttack lead-in. Update watches that lead-in and sets the real
 * attack's flag once it passes a per-attack point. It also moves the boss forward during Run and
 * Walk and swaps the left-hand model during GunAttack, and the CallBack methods clear flags or
 * return to idle.
 */
using UnityEngine;

public class BOSSAnimCtrol : MonoBehaviour
{
    Animator m_Animator;
    GameObject m_Boss;
    /// <summary>
    /// Attack type stored by the last attack call (6 grenade, 7 hand, 8 rocket, 10 gun); Update
    /// reads it while WhitAttack plays.
    /// </summary>
    int whitAttackType;
    public GameObject RealLeftHand;
    public GameObject OtherLeftHand;
    AILevelBasic m_Ai;

    /// <summary>
    /// Parameter hashes; the methods below pass the names as strings.
    /// </summary>
    int hashIdle = Animator.StringToHash("IsIdle");
    int hashRun = Animator.StringToHash("IsRun");
    int hashWalk = Animator.StringToHash("IsWalk");
    int hashDead = Animator.StringToHash("IsDead");
    int hashEscape = Animator.StringToHash("IsEscape");
    int hashGrenadeAttack = Animator.StringToHash("IsGrenadeAttack");
    int hashHandAttack = Animator.StringToHash("IsHandAttack");
    int hashRocketAttack = Animator.StringToHash("IsRocketAttack");
    int hashWhitAttack = Animator.StringToHash("ISWhitAttack");
    int hashGunAttack = Animator.StringToHash("IsGunAttack");
    int hashHitBig = Animator.StringToHash("IsHitBig");
    int hashHitLittle = Animator.StringToHash("IsHitLittle");
    int hashIsIdle2 = Animator.StringToHash("IsIsIdle2");

    public float RunSpeed = 1.0f;
    public float WalkSpeed = 1.0f;


    // Use this for initialization
    void Start()
    {
        m_Animator = transform.GetComponent<Animator>();
        m_Boss = gameObject;
        // The dead callbacks forward to this AI component on the same object.
        m_Ai = GetComponent<AILevelBasic>();

    }

    // Update is called once per frame
    void Update()
    {
        AnimatorStateInfo Current = m_Animator.GetCurrentAnimatorStateInfo(0);
        // normalizedTime is the fraction of the clip played, so the grenade is requested at 34%,
        // the hand attack at 40%, the rocket at 30% and the gun at 95%; type 9 chains nothing.
        if (Current.IsName("WhitAttack"))
        {
            switch (whitAttackType)
            {
                case 6:
                    if (Current.normalizedTime >= 0.34f)
                    {
                        m_Animator.SetBool("IsGrenadeAttack", true);
                    }
                    break;
                case 7:
                    if (Current.normalizedTime >= 0.4f)
                    {
                        m_Animator.SetBool("IsHandAttack", true);
                    }
                    break;
                case 8:
                    if (Current.normalizedTime >= 0.3f)
                    {
                        m_Animator.SetBool("IsRocketAttack", true);
                    }
                    break;
                case 9:

                    break;
                case 10:
                    RealLeftHand.SetActive(false);
                    OtherLeftHand.SetActive(true);
                    if (Current.normalizedTime >= 0.95f)
                    {
                        m_Animator.SetBool("IsGunAttack", true);

                    }
                    break;
                default:
                    break;
            }

        }
        if (Current.IsName("Run") && m_Animator)
        {
            Vector3 vel = transform.position;
            // Moves along forward by the Animator's RunSpeed value × RunSpeed × deltaTime and
            // takes the Animator's root rotation.
            vel = transform.position + m_Animator.GetFloat("RunSpeed") * RunSpeed * Time.deltaTime * transform.forward;
            transform.position = vel;
            transform.rotation = m_Animator.rootRotation;
        }
        if (Current.IsName("Walk") && m_Animator)
        {
           
            Vector3 vel = transform.position;
            // WalkSpeed is 0 after Idle, so there is no drift until Walk sets it again.
            vel = transform.position + m_Animator.GetFloat("WalkSpeed") * WalkSpeed * Time.deltaTime * transform.forward;
            transform.localPosition = vel;
            transform.rotation = m_Animator.rootRotation;
        }
        // The hand spins at 800 degrees per second about local z only in GunAttack; every other
        // state restores the real hand each frame.
        if (Current.IsName("GunAttack"))
        {
            RealLeftHand.SetActive(false);
            OtherLeftHand.SetActive(true);
            OtherLeftHand.transform.Rotate(new Vector3(0, 0, 1), -Time.deltaTime * 800);
        }
        else
        {
            RealLeftHand.SetActive(true);
            OtherLeftHand.SetActive(false);
        }
    }
    void OnGUI()
    {
        GUI.color = Color.white;
    }


    /// <summary>
    /// Clears every bool, but not the IsWalkTrigger trigger used by Walk.
    /// </summary>
    public void ResetAll()
    {
        m_Animator.SetBool("IsIdle", false);
        m_Animator.SetBool("IsRun", false);
        m_Animator.SetBool("IsWalk", false);
        m_Animator.SetBool("IsDead", false);
        m_Animator.SetBool("IsEscape", false);
        m_Animator.SetBool("IsGrenadeAttack", false);
        m_Animator.SetBool("IsHandAttack", false);
        m_Animator.SetBool("IsRocketAttack", false);
        m_Animator.SetBool("ISWhitAttack", false);
        m_Animator.SetBool("IsGunAttack", false);
        m_Animator.SetBool("IsHitBig", false);
        m_Animator.SetBool("IsHitLittle", false);
        m_Animator.SetBool("IsIsIdle2", false);
    }

    // Idle
    public void Idle()
    {
        ResetAll();
        // Zeroing WalkSpeed stops the Walk drift in Update.
        WalkSpeed = 0;
        m_Animator.SetBool("IsIdle", true);
    }
    public void IdleCallBack()
    {
        m_Animator.SetBool("IsIdle", false);
    }

    // Run
    public void Run()
    {
        ResetAll();
        m_Animator.SetBool("IsRun", true);
    }
    public void RunCallBack()
    {
        m_Animator.SetBool("IsRun", false);
    }

    // Walk
    public void Walk(float walkSpeed)
    {
        // Fires the IsWalkTrigger trigger and never sets IsWalk, which WalkCallBack clears.
        WalkSpeed = walkSpeed;
        ResetAll();
        m_Animator.SetTrigger("IsWalkTrigger");
    }
    public void WalkCallBack()
    {
        m_Animator.SetBool("IsWalk", false);
    }

    //  Dead
    public void Dead()
    {
        ResetAll();
        m_Animator.SetBool("IsDead", true);
    }
    public void DeadCalBack()
    {
        // Both dead callbacks forward to the AI's deadCallback; this one also clears IsDead.
        m_Animator.SetBool("IsDead", false);
        m_Ai.deadCallback();
    }
    public void DeadCallBackDestr()
    {
        m_Ai.deadCallback();
    }

    //  Escape
    public void Escape()
    {
        ResetAll();
        m_Animator.SetBool("IsEscape", true);
    }
    public void EscapeCallBack()
    {
        m_Animator.SetBool("IsEscape", false);
    }

    //  WhitAttack
    public void WhitAttack()
    {
        ResetAll();
        m_Animator.SetBool("ISWhitAttack", true);
    }
    public void WhitAttackCallBack()
    {
        m_Animator.SetBool("ISWhitAttack", false);
    }

    //  BOSSGunAttack
    public void GunAttack(bool isWhitAttack)
    {
        // With isWhitAttack the lead-in plays and Update requests IsGunAttack at 95%; otherwise
        // the gun attack starts at once.
        ResetAll();
        whitAttackType = 10;
        if (!isWhitAttack)
        {
            m_Animator.SetBool("IsGunAttack", true);
        }
        else
        {
            WhitAttack();
        }
    }
    public void GunAttackCallBack()
    {
        // Attack callbacks return the boss to idle rather than only clearing the attack flag.
        ResetAll();
        m_Animator.SetBool("IsIdle", true);
    }

    //  RocketAttack
    public void RocketAttack(bool isWhitAttack)
    {
        ResetAll();
        whitAttackType = 8;
        if (!isWhitAttack)
        {
            m_Animator.SetBool("IsRocketAttack", true);
        }
        else
        {
            WhitAttack();
        }
        
    }
    public void RocketAttackCallBack()
    {
        ResetAll();
        m_Animator.SetBool("IsIdle", true);
    }

    //  HandAttack
    public void HandAttack(bool isWhitAttack)
    {
        ResetAll();
        whitAttackType = 7;
        if (!isWhitAttack)
        {
            m_Animator.SetBool("IsHandAttack", true);
        }
        else
        {
            WhitAttack();
        }
        
    }
    public void HandAttackCallBack()
    {
        ResetAll();
        m_Animator.SetBool("IsIdle", true);
    }

    //  GrenadeAttack
    public void GrenadeAttack(bool isWhitAttack)
    {
        ResetAll();
        whitAttackType = 6;
        if (!isWhitAttack)
        {
            m_Animator.SetBool("IsGrenadeAttack", true);
        }
        else
        {
            WhitAttack();
        }
        
    }
    public void GrenadeAttackCallBack()
    {
        ResetAll();
        m_Animator.SetBool("IsIdle", true);
    }

    //  HitBig
    public void HitBig()
    {
        ResetAll();
        m_Animator.SetBool("IsHitBig", true);
    }
    public void HitBigCallBack()
    {
        m_Animator.SetBool("IsHitBig", false);
    }

    //  HitLittle
    public void HitLittle()
    {
        ResetAll();
        m_Animator.SetBool("IsHitLittle", true);
    }
    public void HitLittleCallBack()
    {
        m_Animator.SetBool("IsHitLittle", false);
    }

    //  Idle2
    public void Idle2()
    {
        ResetAll();
        m_Animator.SetBool("IsIsIdle2", true);
    }
    public void Idle2CallBack()
    {
        m_Animator.SetBool("IsIsIdle2", false);
    }

    public void PauseAnim(bool isPause)
    {
            // Speed 0 freezes the current clip in place; 1 resumes normal playback.
            if (isPause)
            {
                m_Animator.speed = 0;
            }
            else
            {
                m_Animator.speed = 1;
            }
    }
}
