/*
 * A grenade flies toward a target and then sends OnHit to objects inside a sphere of radius
 * boobRadius. A grenade thrown by the player explodes on its first trigger contact with anything
 * that is not tagged as the player, or once it is within 3 units of the target. A grenade thrown
 * by an AI explodes only after it touches ground-type colliders: it plays a countdown sound, waits
 * two seconds, and shows a marker at the throw point until the explosion. Nothing moves until go
 * sets isSatrtOK.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Frag : MonoBehaviour
{
	public   float boobRadius = 5;
	public   float damager = 1;	
	
	private Vector3 targetPos;	
	
	public float speed;	
	public float objspeed;			 
	private float sTocLen;
	private Transform myTransform;
	
	public bool isSatrtOK;
	private float time;
	private Vector3 curTarget;
	public GameObject bombEfeect;
	public GameObject Shooter;
	
	public bool isAi;
	public GameObject FragTips;
	private bool AIisHitGround;
	private ShootInfo shootInfo;
	private GameObject AI;
	private Transform FragTipsRealPos;
	
	private PlayerControl _playerControlScript;
	   
	private int birdNum_Fishreward;


	void Awake()
	{
		shootInfo = new ShootInfo ();
		myTransform = transform;

		//evever at time use the humen attack value
		damager = PlayerDataManager.Instance._AttackValue;

		// In level 10 the radius is halved, for example from 5 to 2.5.
		if(Application.loadedLevel == 10)
			boobRadius = boobRadius * 0.5f;
	}
	
	public void go(Vector3 target, Vector3 plePos)
	{		
		//fly	
		transform.parent = null;                                     //如果不add这一句话，手雷是iAmbo的子物体，iAmbo移动是也会移动

		// Guide step 22 overrides the damage and radius set in Awake.
		if (GuiderManager.currenRuning == 22) {
			//used for guider
			damager = 10000;
			boobRadius = 3;		
		}


		glFuncion.Hide (gameObject, true);
		targetPos = target;
		// The starting distance, which Update uses to scale the grenade's pitch as it closes in.
		sTocLen = Vector3.Distance(transform.position, targetPos);  //得到炸弹离目标的距离
		isSatrtOK = true;
			
		if(isAi)
		{
			AI = GameObject.FindGameObjectWithTag("Player");
			_playerControlScript = AI.GetComponent<PlayerControl>();
			FragTipsRealPos = Instantiate(FragTips.transform, plePos + new Vector3(0, 0.05f, 0), Quaternion.identity) as Transform;
		}
	}

	void OnTriggerEnter(Collider other) {
		
		if(isAi)
		{
			// These contacts only set a flag; Update starts the fuse on a later frame.
			if(other.CompareTag("Ground"))
			{
				AIisHitGround = true;
			}
			if(other.CompareTag("shuinidun"))
			{
				AIisHitGround = true;
			}
			if(other.CompareTag("Scene"))
			{
				AIisHitGround = true;
			}		
		}
		else if(other.tag == "Player" || other.tag == "PlayerHidePositions")
		{
			// don't do anything	
		}
		else
		{
			goWithNoGra();
		}
	}
		
	//test
	void test()
	{
		time+=0.01f;
		curTarget = myTransform.transform.position;
		// Used only when targetPos is zero. time grows by 0.01 on every call, so each vertical
		// step shrinks until speed*0.5236 < 4.9*time, which happens after about 0.107*speed, and
		// the grenade then moves downward.
		curTarget.y = curTarget.y + (speed*Mathf.Asin(0.5f) - (9.8f*time)/2) / 10;
		myTransform.transform.position = curTarget;
		myTransform.Translate(Vector3.forward * speed);
	}		
	
	void goWithNoGra()
	{
		isSatrtOK = false; //bomb has been done
		
		//damange
		GameObject bombEfec_obj = Instantiate(bombEfeect, transform.position, Quaternion.Euler(-90,0,0)) as GameObject;
		if(AudioManger.instance != null)
			AudioManger.instance.PlayGeneAudio(bombEfec_obj, AudioCfg.SystemAlarm.BOOM_EFFC, false, false, 1f);

		if (GuiderManager.currenRuning == 22) {
			EventManager.GetInstance().dispath(EventKey.ON_HUMEN_HIT, null, 2);
		}

		// Base damage example: a damager of 1 gives (int)1.25 = 1, and 10000 gives 12500.
		Collider[] cols = Physics.OverlapSphere(transform.position, boobRadius);
		shootInfo.hitPartId = 4;
		shootInfo.weaponSlot = 5;
		shootInfo.damage = (int)(damager/2 * 2.5f);
		shootInfo.sender = Shooter; 
		shootInfo.isSameAiKind = !isAi;
		birdNum_Fishreward = 0;
		// hitRoots makes an AI grenade hit each player root once, even when several PlayerBody
		// colliders overlap the sphere.
		HashSet<Transform> hitRoots = new HashSet<Transform>();
		foreach(Collider col in cols)
		{
			// The damage is reset for each collider because AdjustDemageValue overwrites the
			// shared shootInfo for the previous target.
			shootInfo.damage = (int)(damager/2 * 2.5f);
			if(isAi)
			{
				if(col.tag.Equals("PlayerBody") && hitRoots.Add(col.transform.root))
				{
					AdjustDemageValue(col, shootInfo);
					col.transform.root.SendMessage("OnHit", shootInfo,SendMessageOptions.DontRequireReceiver);
					if(!gl.isShootPlayer && isAi)
						gl.palyerIsBeAttackByAi = true;

				}
			}
			else
			{
				if(col.name.Equals("ColliderBody"))
				{
					AdjustDemageValue(col, shootInfo);
					col.transform.root.SendMessage("OnHit", shootInfo ,SendMessageOptions.DontRequireReceiver);
				}			

                if (col.tag.Contains("Bird"))
                {
                    birdNum_Fishreward++;
                    // Only the first Bird collider in the sphere receives OnHit for each
                    // explosion.
                    if (birdNum_Fishreward == 1)
                    {
                        col.transform.root.SendMessage("OnHit", shootInfo, SendMessageOptions.DontRequireReceiver);
                    }
                }
			}
		}
		if(isAi)
		{
			// Only the AI path created the marker in go.
			Destroy(FragTipsRealPos.gameObject);
		}
		Destroy(gameObject);
	}
	void AdjustDemageValue(Collider col, ShootInfo shootInfo)
	{
		// For a PlayerControl root, the damage is 30% of _ModifyAttackValue. An AILevelBasic on
		// the same root would then override that value.
		PlayerControl pc = col.transform.root.GetComponent<PlayerControl> ();
		if (pc != null) {
			float baseValue = PlayerDataManager.Instance._ModifyAttackValue;
			shootInfo.damage = baseValue * 0.3f;
		}

		AILevelBasic ai = col.transform.root.GetComponent<AILevelBasic> ();
		if (ai != null) {
			if (ai.my_data != null) {
				float baseValue = ai.my_data.hp;
				float boobDemageRate;

				if(ai.AIKind == 14)
					boobDemageRate = 0.1f;
				else
					boobDemageRate = 0.7f;
				shootInfo.damage = baseValue * boobDemageRate;
				//add the Demage value
				float offsetValue = shootInfo.damage * ai.my_data.offsets * 0.01f * Random.Range(-5, 5);
				shootInfo.damage = (int)(shootInfo.damage * (1f - ai.my_data.offsets * 0.01f) + offsetValue);
			}
		}
	}

	void Update()
	{
		if(isSatrtOK)
		{
			if(targetPos == Vector3.zero)
			{
				test();
			}
			else
			{
				Vector3 realPos1 = targetPos;		
				myTransform.LookAt(realPos1 + (new Vector3(0, -1, 1) * 1));
				// ang drops from 45 to 0 as the grenade approaches. It is clamped to -30, so the
				// grenade starts pitched 30 degrees up and levels out near the target.
				float ang = Mathf.Min(1f, ((Vector3.Distance(myTransform.position, realPos1) / sTocLen))) * 45f;
				myTransform.rotation = transform.rotation * Quaternion.Euler(Mathf.Clamp(-ang, -30, 30) , 0, 0);
				float dis = Vector3.Distance(myTransform.position, targetPos);
				// A step is capped at the remaining distance before it is multiplied by speed.
				myTransform.Translate(Vector3.forward * (Mathf.Min(objspeed*Time.deltaTime, dis) * speed));
				if(isAi)
				{
					if(AIisHitGround)
					{
						isSatrtOK = false; 
						if(AudioManger.instance != null)
							AudioManger.instance.PlayGeneAudio(gameObject, AudioCfg.SystemAlarm.BEGIN_BOOM_COUNT, false, false, 1f);
						StartCoroutine(Delayboom());
					}
				}
				else
				{
					if(dis < 3f)
					{
						goWithNoGra();
					}					
				}
			}
		}
	}
	
	/// <summary>
	/// This is the two-second fuse for AI grenades.
	/// </summary>
	IEnumerator Delayboom()
	{
		yield return new WaitForSeconds(2);
		goWithNoGra();
	}
	
	/// <summary>
	/// Works like Delayboom, but with a four-second delay.
	/// </summary>
	IEnumerator StartDelayboom()
	{
		
		yield return new WaitForSeconds(4);
		goWithNoGra();
	}
	
}
