/*
 * Controls a character's Animator, which switches between two run variants, a squat, a XieChi
 * state and death, and moves the character forward by hand while a run state plays. Run picks a
 * variant at random and, when leaving Squat_BaoTou, fires triggers instead of setting bools.
 * DeadCallBack forwards to the AILevelBasic component fetched in Start.
 */
using System;
using UnityEngine;

public class RenZhiAnimCtrol : MonoBehaviour
{
	private Animator anim;
	private GameObject body;
	private AILevelBasic m_AILevelBasic;
	private int IsDead = Animator.StringToHash("IsDead");
	private int IsRun = Animator.StringToHash("IsRun");
	private int IsRunBaoTou = Animator.StringToHash("IsRunBaoTou");
	private int IsXieChi = Animator.StringToHash("IsXieChi");
	private int IsSquatBaoTou = Animator.StringToHash("IsSquatBaoTou");
	public float RunSpeedAdjust = 1f;

	private void Start()
	{
		this.anim = base.transform.GetComponent<Animator>();
		this.body = base.gameObject;
		this.m_AILevelBasic = base.GetComponent<AILevelBasic>();
	}

	private void Update()
	{
		AnimatorStateInfo currentAnimatorStateInfo = this.anim.GetCurrentAnimatorStateInfo(0);
		if (currentAnimatorStateInfo.IsName("Run") || currentAnimatorStateInfo.IsName("Run_BaoTou"))
		{
			if (this.anim)
			{
				Vector3 zero = Vector3.zero;
				zero = this.body.transform.position + this.anim.GetFloat("RunSpeed") * this.RunSpeedAdjust * Time.deltaTime * this.body.transform.forward;
				this.body.transform.position = zero;
			}
		}
	}

	private void OnGUI()
	{
	}

	public void Run()
	{
		// Range with int arguments excludes the maximum, so num is 1 or 2 with equal odds.
		int num = UnityEngine.Random.Range(1,3);
		if (this.anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Squat_BaoTou"))
		{
			this.anim.SetBool("IsSquatBaoTou",false);
			if(num == 1)
			{
				this.anim.SetTrigger("RunAgain");
			}else
			{
				this.anim.SetTrigger("RunAgainBao");
			}
		}else
		{
			if(num == 1)
			{
				this.anim.SetBool("IsRun",true);
			}
			else
			{
				this.anim.SetBool("IsRunBaoTou",true);
			}
		}
	}
	
	public void CatherDeadRun()
	{
		this.anim.SetBool("IsSquatBaoTou",false);
		this.anim.SetTrigger("CatherDeadRun");
	}
	
	public void SquatBaoTou()
	{
		// Both run bools are cleared because Run may have raised either one.
		this.anim.SetBool("IsRun",false);
		this.anim.SetBool("IsRunBaoTou",false);
		this.anim.SetBool("IsSquatBaoTou",true);
	}
	
	public void BeiXieChi()
	{
		this.anim.SetBool("IsSquatBaoTou",false);
		this.anim.SetBool("IsXieChi",true);
	}
	
	public void Dead()
	{
		this.anim.SetBool("IsDead",true);
	}
	
	public void DeadCallBack()
	{
		this.anim.SetBool("IsDead",false);
		this.m_AILevelBasic.deadCallback();
	}

	private Vector3 XieChiPosition = new Vector3(0.5f,0f,0.3f);
	public Vector3 GetAIXieCiPosion()
	{
		// The offset is in world space and ignores rotation: a character at (2, 0, 5) gives (2.5,
		// 0, 5.3).
		Vector3 vector = this.transform.position + this.XieChiPosition;
		return vector;
	}

	public void PauseAnim(bool pause)
	{
		if(pause)
		{
			// Speed 0 freezes the Animator, and 1 restores normal playback rather than any earlier
			// custom speed.
			this.anim.speed = 0f;
		}else
		{
			this.anim.speed = 1f;
		}
	}
}
