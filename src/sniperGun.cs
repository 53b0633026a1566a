/*
 * A sniper gun built on BasicPlayerGun. Awake creates the shot and barrier info and then loads
 * cooldown, damage and ammo through InitGunStates. Shoot checks the cooldown and ammo and casts a
 * ray from the screen centre along the camera's forward. createRay fills the shared shootInfo or
 * barrierInfo and dispatches by collider tag. Shoot then shakes the camera and either starts a
 * reload or schedules a camera reset. Update copies the aiming state and ammo counts into Global
 * each frame, which FixedUpdate uses to add shake noise.
 */
using System;
using PathologicalGames;
using UnityEngine;

public class sniperGun : BasicPlayerGun
{
	public bool bJuji = false;

	public float[] shakeTime_;

	public int shakeIndex = 0;

	private float shootDis = 60f;

	private int holeIndex;

	public Shake cameraShake;

	private float CameraShakeTimeRate = 0.5f;

	/// <summary>
	/// Reused for every barrier hit; each hit overwrites its fields.
	/// </summary>
	private BarrierInfo barrierInfo;

	/// <summary>
	/// Set false in InitGunStates; FixedUpdate adds noise only while it is false.
	/// </summary>
	private bool isCameraShake;

	public void Awake()
	{
		base.Awake();
		this.shootInfo = new ShootInfo();
		this.shootInfo.isSameAiKind = true;
		this.barrierInfo = new BarrierInfo();
		// InitGunStates writes shootInfo.from and shootInfo.hurt, so it must run after shootInfo
		// is created above.
		this.InitGunStates();
	}

	public override void InitGunStates()
	{
		// Only when the loaded scene index is 6, 11, 16 or 19 is the single-shake range set to
		// 0.2; other scenes keep the cameraShake value.
		if ((Application.loadedLevel == 6 || Application.loadedLevel == 11 || Application.loadedLevel == 16 || Application.loadedLevel == 19))
	    {
			this.cameraShake.OnceshakeRange = 0.2f;
		}
		// Shaking stays off until Update copies Global.IsInAiming into this flag.
		Global.bCanShake = false;
		this.shootTimer = Time.time;
		WeaponData weaponData = this._Weapon;
		this.ShootColdTime = weaponData.weaponShootColdTime;
		this.shootTimer = Time.time;
		this.ShootDamage = weaponData.shootDamage;
		this.shootInfo.from = this.shooter;
		this.shootInfo.hurt = weaponData.shootDamage;
		if (Global.InfinitBullet)
		{
			this.BulletLeft = 100000;
			this.bulletReload = 100000;
			this.BulletNumbers = 100000;
		}
		else
		{
			// A bulletReload of 0 counts as unset and falls back to maxAmmo, so a nonzero value
			// survives re-initialisation. With maxAmmo 5 and bulletReload 0, BulletLeft and
			// BulletNumbers both become 5.
			if (this.bulletReload == 0)
			{
				this.bulletReload = weaponData.maxAmmo;
			}
			this.BulletLeft = this.bulletReload;
			this.BulletNumbers = weaponData.maxAmmo;
		}
		this.arrowGui.SetActive(false);
		this.cam = Camera.main;
		if (this.weaponAwayPos == null)
		{
			this.weaponAwayPos = base.transform;
		}
		this.isCameraShake = false;
	}

	public override void stopGunStates()
	{
	}

	public override void IsHide(bool bIsHide)
	{
		base.IsHide(bIsHide);
	}

	/// <summary>
	/// Places a pooled hole at the hit point with the hit object's rotation, not the surface
	/// normal, then moves it 0.5 units along its own forward.
	/// </summary>
	private void createBulletHole(RaycastHit hit)
	{
		Transform transform = PoolManager.Pools["EeffectPool"].Spawn("bulletHoleOne");
		// When the pool returns nothing, no hole is placed.
		if (transform == null)
		{
			return;
		}
		transform.position = hit.point;
		transform.rotation = hit.transform.rotation;
		transform.position = transform.position + transform.forward * 0.5f;
	}

	/// <summary>
	/// Refills only when Global.needToPick is set, and clears the flag so a repeated call does
	/// nothing.
	/// </summary>
	public override void repick()
	{
		if (Global.needToPick)
		{
			if (AudioManger.Instance != null)
			{
				AudioManger.Instance.PlayGeneAudio(base.gameObject, AudioCfg.Gun.SniperLoad, false, false, 1f, false);
			}
			this.BulletLeft = this.BulletNumbers;
			Global.needToPick = false;
		}
	}

	private void RepickCallBack()
	{
		this.weaponCtr.startrepick();
	}

	private void createRay(Vector3 pos, Vector3 dir)
	{
		RaycastHit raycastHit;
		int layerMask = 32768;
		// Builds a mask of the two named layers and inverts it, so the 500-unit ray hits every
		// layer except those two.
		LayerMask layerMask2 = 1 << LayerMask.NameToLayer("talkRangerLayer") | 1 << LayerMask.NameToLayer("listhenLayer");
		layerMask2 = ~layerMask2.value;
		if (Physics.Raycast(pos, dir, out raycastHit, 500f, layerMask2.value))
		{
			// shootInfo is shared between shots, so its flags and damage are reset before each hit
			// is handled. Damage becomes ShootDamage plus AdjustGunHurt of it.
			this.shootInfo.isHeadShoot = false;
			this.shootInfo.hurtType = 1;
			this.shootInfo.animType = 2;
			this.shootInfo.isShowBlood = true;
			this.shootInfo.hurt = this.ShootDamage;
			this.shootInfo.hurt += BasicPlayerGun.AdjustGunHurt(this.shootInfo.hurt);
			// The tag checks are separate ifs, not else-ifs, so each one is tested on every hit.
			if (raycastHit.collider.tag.CompareTo("enemy") == 0)
			{
				Debuger.Log("打中敌人+" + raycastHit.collider.gameObject.name);
				// The integer Range excludes its maximum, so this adds -5 to 4. A damage of 100
				// becomes 95 to 104.
				this.shootInfo.hurt += UnityEngine.Random.Range(-5, 5);
				// An enemy without a rigidbody takes no damage; the shot is only logged.
				if (raycastHit.rigidbody != null)
				{
					// Only a collider named ColliderBody counts as the body. Any other collider is
					// a head: the shot is flagged, 100 to 999 challenge points are added, and
					// damage is multiplied by 1.5 (100 becomes 150).
					if (raycastHit.collider.name == "ColliderBody")
					{
						Debuger.Log("打中身子");
					}
					else
					{
						Debuger.Log("打中头");
						this.shootInfo.isHeadShoot = true;
						Global.challengeScore += UnityEngine.Random.Range(100, 1000);
						this.shootInfo.hurt *= 1.5f;
					}
					AILevelBasic aILevelBasic = raycastHit.transform.root.GetComponent<AILevelBasic>();
					// The buff is applied after the head multiplier, so it works on the multiplied
					// damage.
					this.shootInfo.hurt = this.AddGunDamageBuf(this.shootInfo.hurt, aILevelBasic, this.shootInfo);
					this.shootInfo.hit_point = raycastHit.point;
					this.shootInfo.hit_dir = raycastHit.transform.forward.normalized;
					raycastHit.transform.root.SendMessage("OnHit", this.shootInfo, SendMessageOptions.DontRequireReceiver);
					Quaternion rotation = Quaternion.Euler(raycastHit.transform.forward.normalized);
					UnityEngine.Object obj = UnityEngine.Object.Instantiate(this.getHurtParticle, raycastHit.point, rotation);
					// The hurt particle is removed after 0.5 seconds.
					UnityEngine.Object.Destroy(obj, 0.5f);
				}
				else
				{
					Debuger.Log("我已经死了，不要鞭尸");
				}
			}
			// Barriers take the raw ShootDamage plus the buff, without the adjustment or random
			// spread, and receive OnRayHit instead of OnHit.
			if (raycastHit.collider.tag.CompareTo("shuinidun") == 0)
			{
				this.barrierInfo.isHitCarSpeedDown = false;
				this.barrierInfo.HitObject = raycastHit;
				this.barrierInfo.hurt = this.ShootDamage;
				Debuger.Log("打到一个道具,伤害为" + this.ShootDamage);
				this.barrierInfo.hurt = this.AddGunDamageBuf(this.barrierInfo.hurt, null, null);
				raycastHit.transform.SendMessageUpwards("OnRayHit", this.barrierInfo, SendMessageOptions.DontRequireReceiver);
				this.createBulletHole(raycastHit);
			}
			// This branch requires a receiver for OnHit. After the hit it destroys this gun's own
			// game object and sets Global.HaveDestroyGun.
			if (raycastHit.collider.tag.CompareTo("EnemyHead") == 0)
			{
				AILevelBasic aILevelBasic2 = raycastHit.transform.root.GetComponent<AILevelBasic>();
				this.shootInfo.hurt = this.AddGunDamageBuf(this.shootInfo.hurt, aILevelBasic2, this.shootInfo);
				raycastHit.transform.SendMessageUpwards("OnHit", this.shootInfo, SendMessageOptions.RequireReceiver);
				Quaternion rotation2 = Quaternion.Euler(raycastHit.transform.forward.normalized);
				UnityEngine.Object obj2 = UnityEngine.Object.Instantiate(this.getHurtParticle, raycastHit.point, rotation2);
				UnityEngine.Object.Destroy(obj2, 0.5f);
				UnityEngine.Object.Destroy(base.gameObject);
				Global.HaveDestroyGun = true;
			}
			if (raycastHit.collider.tag.CompareTo("prop") == 0)
			{
				Debuger.Log("打到一个道具");
				this.shootInfo.hurt = this.AddGunDamageBuf(this.shootInfo.hurt, null, null);
				raycastHit.transform.SendMessageUpwards("OnHit", this.shootInfo, SendMessageOptions.DontRequireReceiver);
				this.createBulletHole(raycastHit);
			}
			// These branches run only when the particle prefab is assigned. The particle takes the
			// hit object's rotation.
			if (raycastHit.collider.tag.CompareTo("Scene") == 0 && this.hitSceneParticle)
			{
				Quaternion rotation3 = Quaternion.Euler(raycastHit.transform.forward.normalized);
				UnityEngine.Object obj3 = UnityEngine.Object.Instantiate(this.hitSceneParticle, raycastHit.point, raycastHit.transform.rotation);
				UnityEngine.Object.Destroy(obj3, 0.5f);
				this.createBulletHole(raycastHit);
			}
			if (raycastHit.collider.tag.CompareTo("Ground") == 0 && this.hitGroundParticle)
			{
				Quaternion rotation4 = Quaternion.Euler(raycastHit.transform.forward.normalized);
				UnityEngine.Object obj4 = UnityEngine.Object.Instantiate(this.hitGroundParticle, raycastHit.point, raycastHit.transform.rotation);
				UnityEngine.Object.Destroy(obj4, 0.5f);
				this.createBulletHole(raycastHit);
			}
			// Contains matches any tag that includes Bird, not just an exact tag.
			if (raycastHit.collider.tag.Contains("Bird"))
			{
				this.shootInfo.hit_point = raycastHit.point;
				this.shootInfo.hit_dir = raycastHit.transform.forward.normalized;
				AILevelBasic aILevelBasic3 = raycastHit.transform.root.GetComponent<AILevelBasic>();
				this.shootInfo.hurt = this.AddGunDamageBuf(this.shootInfo.hurt, aILevelBasic3, this.shootInfo);
				raycastHit.transform.root.SendMessage("OnHit", this.shootInfo, SendMessageOptions.DontRequireReceiver);
				Quaternion rotation5 = Quaternion.Euler(raycastHit.transform.forward.normalized);
				UnityEngine.Object obj5 = UnityEngine.Object.Instantiate(this.hitBirdParticle, raycastHit.point, rotation5);
				if (AudioManger.Instance != null)
				{
					AudioManger.Instance.PlayGeneAudio(raycastHit.transform.gameObject, AudioCfg.Player.EnemyDying, false, false, 1f, false);
				}
				UnityEngine.Object.Destroy(obj5, 0.5f);
			}
		}
	}

	public override void Shoot()
	{
		if (Global.bForbidShoot)
		{
			return;
		}
		// Fires only after more than ShootColdTime seconds and only with ammo left. With a
		// cooldown of 1.5 and a last shot at 10.0, the next shot can fire after 11.5.
		if (Time.time - this.shootTimer > this.ShootColdTime && this.BulletLeft > 0)
		{
			if (AudioManger.Instance != null)
			{
                string str;
				if (this.bJuji)
				{
					str = AudioCfg.Gun.SniperShoot;
				}
				else
				{
					str = AudioCfg.Gun.SniperSingle;
				}
                string path = str;
				AudioManger.Instance.PlayGeneAudio(base.gameObject, path, false, true, 1f, false);
			}
			if (this.cam == null)
			{
				// When no camera is cached, falls back to the object named FPScamra.
				this.cam = GameObject.Find("FPScamra").GetComponent<Camera>();
			}
			// A screen depth of 0 places the ray origin at the camera itself.
			Vector3 vector = this.cam.camera.ScreenToWorldPoint(new Vector3((float)(Screen.width / 2), (float)(Screen.height / 2), 0f));
			Debuger.Log("发出子弹");
			this.createRay(vector, this.cam.gameObject.transform.forward);
			this.cameraShake.cameraShake();
			// The timer and ammo change only on a shot that actually fired.
			this.shootTimer = Time.time;
			this.BulletLeft--;
			// An empty gun resets the shake and asks weaponCtr to reload. Otherwise the camera
			// position is reset by a named task 0.5 seconds later.
			if (this.BulletLeft == 0)
			{
				Debuger.Log("换子弹");
				this.cameraShake.reboot();
                this.cameraShake.ResetPos();
				this.RepickCallBack();
			}
			else
			{
				PlanTool.ZZCoroutines.AddTimeTask("snipergunresetpos",
                    0.5f, new PlanTaskBase.TaskCallBack(ResetPos),
                    null, 1);
			}
		}
	}

	/// <summary>
	/// Callback for the timed task; its parameter is not used.
	/// </summary>
	private void ResetPos(object param)
	{
		this.cameraShake.ResetPos();
	}

	private void FixedUpdate()
	{
		// Noise needs the aiming flag set by Update, at least one shakeTime_ entry, and
		// isCameraShake false.
		if (Global.bCanShake && this.shakeTime_.Length > 0 && !this.isCameraShake)
		{
			this.cameraShake.Noise();
		}
	}

	private void Update()
	{
		// Runs every frame, so the shake flag and the ammo counts in Global follow this gun.
		Global.bCanShake = Global.IsInAiming;
		Global.BulletMax = this.BulletNumbers;
		Global.BulletLeft = this.BulletLeft;
	}

	/// <summary>
	/// Only logs; this gun has no long-shot behaviour.
	/// </summary>
	public override void startLongshoot()
	{
		Debuger.Log("basic startLongshoot");
	}

	public override void stopLongshoot()
	{
		Debuger.Log("basic stopLongshoot");
	}
}
