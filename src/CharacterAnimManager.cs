/*
 * Drives a character's Animator through boolean parameters and moves the character by hand while
 * the base layer plays Run or Walk. Run, Aim, Shoot, Reload and Dead call ResetAll before raising
 * one flag, and the matching callbacks lower that flag again. OnGUI offers debug buttons that call
 * these methods directly. Start caches the Animator that Update and every action method use.
 */
using UnityEngine;

public class CharacterAnimManager : MonoBehaviour
{
	private Animator anim;
	public GameObject body;
	/// <summary>
	/// Parameter names are hashed once, so the SetBool calls here pass ints instead of strings.
	/// </summary>
	private int IsIdle = Animator.StringToHash("IsIdle");
	private int IsSlide = Animator.StringToHash("IsSlide");
	private int IsStandAim = Animator.StringToHash("IsStandAim");
	private int IsStandShoot = Animator.StringToHash("IsStandShoot");
	private int IsSquatReload = Animator.StringToHash("IsSquatReload");
	private int IsStandDead = Animator.StringToHash("IsStandDead");
	private int IsVictory = Animator.StringToHash("IsVictory");
	private int IsRun = Animator.StringToHash("IsRun");
	private int IsWalk = Animator.StringToHash("IsWalk");
	public float RunSpeedAdjust = 1f;
	public float WalkSpeedAdjust = 1f;

	private void Start()
	{
		this.anim = base.transform.GetComponent<Animator>();
	}

	private void Update()
	{
		// Only layer 0 is checked, and movement is per frame: RunSpeed 4, RunSpeedAdjust 1 and a
		// 0.02 s frame move body 0.08 units along its own forward.
		AnimatorStateInfo currentAnimatorStateInfo = this.anim.GetCurrentAnimatorStateInfo(0);
		if (currentAnimatorStateInfo.IsName("Run") && this.anim)
		{
			Vector3 zero = Vector3.zero;
			zero = this.body.transform.position + this.anim.GetFloat("RunSpeed") * this.RunSpeedAdjust * Time.deltaTime * this.body.transform.forward;
			this.body.transform.position = zero;
		}
		if (currentAnimatorStateInfo.IsName("Walk") && this.anim)
		{
			// Walk moves this object, not body, along world z whatever its facing, and copies the
			// Animator's root rotation onto it.
			Vector3 position = base.transform.position;
			position.z += this.anim.GetFloat("WalkSpeed") * this.WalkSpeedAdjust * Time.deltaTime;
			base.transform.position = position;
			base.transform.rotation = this.anim.rootRotation;
		}
	}

	private void OnGUI()
	{
		// Buttons sit at fixed pixel rects with a blue background and red labels, and each click
		// calls one action method with a kind its switch handles.
		GUI.backgroundColor = new Color(0f, 0f, 1f);
		GUI.color = new Color(1f, 0f, 0f);
		if (GUI.Button(new Rect(90f, 85f, 80f, 30f), "跑"))
		{
			this.Run(1,0);
		}
		if (GUI.Button(new Rect(90f, 125f, 80f, 30f), "idle"))
		{
			this.ResetAll();
		}
		if (GUI.Button(new Rect(5f, 85f, 80f, 30f), "走"))
		{
			this.Run(0,0);
		}
		if (GUI.Button(new Rect(5f, 125f, 80f, 30f), "站立瞄准"))
		{
			this.Aim(1);
		}
		if (GUI.Button(new Rect(5f, 165f, 80f, 30f), "站立射击"))
		{
			this.Shoot(1);
		}
		if (GUI.Button(new Rect(5f, 205f, 80f, 30f), "蹲下装弹"))
		{
			this.Reload(2);
		}
		if (GUI.Button(new Rect(175f, 45f, 80f, 30f), "滑步"))
		{
			this.Slide(1);
		}
		if (GUI.Button(new Rect(175f, 85f, 80f, 30f), "死亡"))
		{
			this.Dead(1);
		}
		if (GUI.Button(new Rect(175f, 125f, 80f, 30f), "胜利"))
		{
			this.Victory();
		}
	}

	/// <summary>
	/// Clears eight state flags but not IsIdle; the idle button calls only this.
	/// </summary>
	public void ResetAll()
	{
		this.anim.SetBool(this.IsSlide,false);
		this.anim.SetBool(this.IsStandAim,false);
		this.anim.SetBool(this.IsStandShoot,false);
		this.anim.SetBool(this.IsSquatReload,false);
		this.anim.SetBool(this.IsStandDead,false);
		this.anim.SetBool(this.IsVictory,false);
		this.anim.SetBool(this.IsRun,false);
		this.anim.SetBool(this.IsWalk,false);
	}
	
	/**移动，1为跑，0为走；*/
	public void Run(int RunKind , float Speed)
	{
		this.ResetAll();
		// Kind 1 raises IsRun and 0 raises IsWalk; any other value is logged and leaves every flag
		// cleared.
		switch(RunKind)
		{
		case 1:
			this.anim.SetBool(this.IsRun,true);
			break;
		case 0:
			this.anim.SetBool(this.IsWalk,true);
			break;
		default:
			Debuger.LogError("RunKind Error");
			break;
		}
	}
	
	/** 瞄准 */
	public void Aim(int kind)
	{
		this.ResetAll();
		// Kind 2 raises no flag, so it only clears the current state, like the empty cases in
		// Shoot, Reload and Dead.
		switch(kind)
		{
		case 1:
			this.anim.SetBool(this.IsStandAim,true);
			break;
		case 2:
			break;
		default:
			Debuger.LogError("Aim Error");
			break;
		}
	}
	
	/// <summary>
	/// Lowers only IsStandAim and leaves every other flag as it is.
	/// </summary>
	private void AimCallback()
	{
		this.anim.SetBool(this.IsStandAim,false);
		
	}
	
	public void Shoot(int ShootKind)
	{
		this.ResetAll();
		switch(ShootKind)
		{
		case 1:
			this.anim.SetBool(this.IsStandShoot,true);
			break;
		case 2:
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
	
	private void ShootCallback()
	{
		this.anim.SetBool(this.IsStandShoot,false);
		
	}

	public void Reload(int ReloadKind)
	{
		this.ResetAll();
		switch(ReloadKind)
		{
		case 1:
			break;
		case 2:
			this.anim.SetBool(this.IsSquatReload,true);
			break;
		default:
			Debuger.LogError("ReloadKind Error");
			break;
		
		}
	}
	
	public void ReloadCallBack()
	{
		this.anim.SetBool(this.IsSquatReload,false);
	}

	public void Dead(int DeadKind)
	{
		this.ResetAll();
		switch(DeadKind)
		{
		case 1:
			this.anim.SetBool(this.IsStandDead,true);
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
	
	public void DeadCallback()
	{
		this.anim.SetBool(this.IsStandDead,false);
	}

	/// <summary>
	/// Unlike Run or Aim, Victory and Slide raise their flag without calling ResetAll, so flags
	/// raised earlier stay set alongside it.
	/// </summary>
	public void Victory()
	{
		this.anim.SetBool(this.IsVictory,true);
	}
	
	public void VictoryCallback()
	{
		this.anim.SetBool(this.IsVictory,false);
	}

	public void Slide(int SlideKind)
	{
		this.anim.SetBool(this.IsSlide,true);
	}

	public void SlideCallback()
	{
		this.anim.SetBool(this.IsSlide,false);
	}
}
