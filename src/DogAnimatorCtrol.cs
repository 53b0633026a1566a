/*
 * Drives a dog's Animator through named bool parameters and pushes the dog forward each frame
 * while its base layer is in the Run state. Each state method clears all five flags before raising
 * its own. The callbacks either return the flags to idle or clear them, and HitedCallBack also
 * notifies the AIDog component fetched in Start.
 */
using UnityEngine;

public class DogAnimatorCtrol : MonoBehaviour
{
	private Animator anim;
	private GameObject body;
	private AIDog m_AIDog;
	private int IsDead = Animator.StringToHash("IsDead");
	private int IsIdle = Animator.StringToHash("IsIdle");
	private int IsHit = Animator.StringToHash("IsHit");
	private int IsRun = Animator.StringToHash("IsRun");
	private int IsAttack = Animator.StringToHash("IsAttack");
	public float RunSpeedAdjust = 1f;

	private void Start()
	{
		this.anim = base.transform.GetComponent<Animator>();
		this.body = base.gameObject;
		this.m_AIDog = base.GetComponent<AIDog>();
	}

	private void Update()
	{
		AnimatorStateInfo currentAnimatorStateInfo = this.anim.GetCurrentAnimatorStateInfo(0);
		if (currentAnimatorStateInfo.IsName("Run") && this.anim)
		{
			Vector3 zero = Vector3.zero;
			// Displacement is RunSpeed times RunSpeedAdjust times frame time along the dog's
			// forward, e.g. 3 × 1 × 0.02 = 0.06 units.
			zero = this.body.transform.position + this.anim.GetFloat("RunSpeed") * this.RunSpeedAdjust * Time.deltaTime * this.body.transform.forward;
			this.body.transform.position = zero;
		}
	}

    

	private void OnGUI()
	{
	}

	public void ResetAll()
	{
		this.anim.SetBool("IsDead",false);
		this.anim.SetBool("IsIdle",false);
		this.anim.SetBool("IsHit",false);
		this.anim.SetBool("IsRun",false);
		this.anim.SetBool("IsAttack",false);
	}
	
	public void Idle()
	{
		this.ResetAll();
		this.anim.SetBool("IsIdle",true);
	}
	
	public void Run(float sp)
	{
		this.ResetAll();
		this.anim.SetBool("IsRun",true);
	}
	
	public void AttackCallBack()
	{
		this.ResetAll();
		this.anim.SetBool("IsIdle",true);
	}
	
	public void Attack()
	{
		this.ResetAll();
		this.anim.SetBool("IsAttack",true);
	}
	
	public void Hited()
	{
		this.ResetAll();
			this.anim.SetBool("IsHit",true);
	}
    
	public void HitedCallBack()
	{
		// Flags are cleared before m_AIDog.OnHitCallback runs, so a state it raises is not wiped
		// afterwards; the final line only lowers IsHit.
		this.ResetAll();
		this.m_AIDog.OnHitCallback();
		this.anim.SetBool("IsHit",false);
	}
    
	public void Dead()
	{
		this.ResetAll();
		this.anim.SetBool("IsDead",true);    
	}
    
	public void DeadCallBack()
	{
		this.ResetAll();
	}
}
