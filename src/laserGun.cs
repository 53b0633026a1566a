/*
 * A laser gun built on BasicPlayerGun, with a single-shot mode and a held-fire mode. Shoot casts
 * one ray from the screen center through createRay and launches a pooled tracer. startLongshoot
 * sets isLongShooting, which makes Update fire one ray per cooldown while rounds remain, and
 * starts the CLM looping shake and the loop sound. stopLongshoot undoes all three. Both modes use
 * BulletRestCount and call GM.startrepick when it reaches 0, and repick refills it only while
 * G.repicking is set. Damage goes out as OnHit or OnRayHit messages, chosen by the hit collider's
 * tag.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class laserGun : BasicPlayerGun {

    public float coneAngle = 0.5f;
	
	bool isLongShooting = false;
	private float rayShootTime;
	bool isHide = false;
	Vector3 shootPoint;
	public Transform shootPos;
    bool isKeepState = false;

    public BarrierInfo baInfo; 
    /// <summary>
    /// ressulData must exist before InitGunStates, because InitGunStates writes its Origin and
    /// hurt.
    /// </summary>
    public void Awake( )
    {
        base.Awake();
        ressulData = new ShootInfo();
        ressulData.isSameAiKind = true;
        InitGunStates();
        showBullet.SetActive(false);
        baInfo = new BarrierInfo();
    }
    void Start () 
	{
        // The field of view depends on this gun's type and the current scene type; GunManager's
        // getFov and setFov read and write it.
        guessFov = SenceDateJSON.getGunFov( ShootObj.Type, G.scenceType);
    }
	public override void InitGunStates()
	{
        shootPoint = new Vector3(0, 0, 0);
        G.isPause1 = false;
		lastShootTime = Time.time;
        WeaponData tmp = weaponData;
        ShootDamage = tmp.shootDamage;
        lastShootTime = Time.time;
        ShootColdTime = tmp.cold;
        ressulData.Origin = shooter;
        ressulData.hurt = tmp.shootDamage;
		// With G.invincible set, all three counters become 100000 and the weapon data is not used
		// for them.
		if (G.invincible) 
		{
            BulletNumbers = 100000;
            BulletRestCount = 100000;
            BulletAllNumbers = 100000;
		}
		
		else 
		{
            // BulletAllNumbers is kept once it is nonzero. Example: with bulletUniversalCount 30,
            // the first init sets all three counts to 30. A later init with BulletAllNumbers at 50
            // refills the remaining count to 50.
            if(BulletAllNumbers ==0)
            {
                BulletAllNumbers = tmp.bulletUniversalCount;
            }
            BulletRestCount = BulletAllNumbers;
            BulletNumbers = tmp.bulletUniversalCount;
        }
        showBullet.SetActive(false);
        if(FirePos == null )
        {
            FirePos = transform;
        }
		isHide = false;
        isKeepState = false;
    }
    public override void stopGunStates()
    {
        // Sets isKeepState, then runs the normal held-fire stop: camera reset, hidden tracer and
        // stopped sound.
        isKeepState = true;
        stopLongshoot();
    }
    
    public override  void IsHide (bool state)
	{
        base.IsHide(state);
		isHide = state;
	}
    public override void repick()
    {
        // The refill happens only while G.repicking is set, and this call clears it, so a second
        // call refills nothing.
        if (G.repicking) 
        {
            BulletRestCount = BulletNumbers;
            G.repicking = false;
        }
            
    }
    void RepickCallBack()
    {
        GM.startrepick();
        
    }
    void createRay(Vector3 pos,Vector3 direction, out Vector3 hitPos)
    {
        // The default end point is 100 units along the ray, which is the ray length, so a miss
        // still gives the tracer somewhere to go.
        hitPos = pos + direction * 100.0f;

        RaycastHit hit;
        // Builds a mask of the two named layers, then inverts it, so the ray hits every layer
        // except those two.
        LayerMask layerMask = 1 <<LayerMask.NameToLayer("talkRangerLayer") | 1<<LayerMask.NameToLayer("listhenLayer");
		layerMask.value = ~layerMask .value ;
        if (Physics.Raycast(pos, direction, out hit, 100.0f, layerMask.value ))
        {
            // Each shot starts from ShootDamage, then adds its jitter.
            ressulData.hurt = ShootDamage;
            ressulData.iscrit = false;
            ressulData.damageType = 3;
            ressulData.pushOriginType = 1;
            ressulData.isGun = true;
            // Only enemy hits add AdjustGunHurt. An enemy collider without a rigidbody gets a log
            // entry and no damage.
            if (hit.collider.tag.CompareTo("enemy") == 0)
            {
                ressulData.hurt += AdjustGunHurt(ressulData.hurt);
                Debuger.Log("打中的物体名字" + hit.collider.gameObject.name);
                if (hit.rigidbody != null )
                {
                    if (hit.collider.name == "ColliderBody")
                    {
                        Debuger.Log("打中身子");
                    }
                    else
                    {
                        ressulData.iscrit = true;
                        // A hit on any part not named ColliderBody replaces the damage with 1.5
                        // times ShootDamage, dropping the AdjustGunHurt part. Example: 40 becomes
                        // 60.
                        ressulData.hurt = ShootDamage * 1.5f;
                    }
                    ressulData.HitPoint = hit.point;
                    ressulData.NormalDir = hit.transform.forward.normalized;
                    AILevelBasic ghostParent = hit.transform.root.GetComponent<AILevelBasic>();
                    ressulData.hurt = AddGunDamageBuf(ressulData.hurt,ghostParent,ressulData);
                    // The message goes to the enemy's root object with no receiver required, so
                    // roots without OnHit are skipped quietly.
                    hit.transform.root.SendMessage("OnHit", ressulData, SendMessageOptions.DontRequireReceiver);
                    Quaternion cubeRotation = Quaternion.Euler(hit.transform.forward.normalized);
                    GameObject hitEffe = (GameObject)Instantiate(hitEnemyEffect, hit.point,cubeRotation);
                    Destroy(hitEffe, 0.5f);
                }
                else
                {
                    Debuger.Log("我已经死了，不要鞭尸");
                }
            }
            if(hit.collider.tag.CompareTo("prop") == 0)
            {
                Debuger.Log("打到一个道具");
                // Props get buffed damage with no AI target, and the message travels upward from
                // the hit transform rather than to the root.
                ressulData.hurt = AddGunDamageBuf(ressulData.hurt, null, null);
                hit.transform.SendMessageUpwards("OnHit", ressulData, SendMessageOptions.DontRequireReceiver);
            }
			if(hit.collider.tag.CompareTo("shuinidun") == 0)
			{
                baInfo.HitObject = hit;
                baInfo.initBarrier = false;
                // Barriers receive a separate BarrierInfo built from base ShootDamage plus buffs,
                // sent as OnRayHit.
                baInfo.hurt = ShootDamage;
                baInfo.hurt = AddGunDamageBuf(baInfo.hurt, null, null);
                Debuger.Log("打到水泥墩");
				hit.transform.SendMessageUpwards("OnRayHit",baInfo, SendMessageOptions.DontRequireReceiver);
			}
            if (hit.collider.tag.CompareTo("Scene") == 0)
            {
                if(shootWallEffect != null )
                {
                    Quaternion cubeRotation = Quaternion.Euler(hit.transform.forward.normalized);
                    GameObject hitEffe = (GameObject)Instantiate(shootWallEffect, hit.point, hit.transform.rotation);
                    Destroy(hitEffe, 0.5f);
                }
  
            }
            if (hit.collider.tag.CompareTo("Ground") == 0)
            {
                if(shootGroundEffect!=null)
                {
                    Quaternion cubeRotation = Quaternion.Euler(hit.transform.forward.normalized);
                    GameObject hitEffe = (GameObject)Instantiate(shootGroundEffect, hit.point, hit.transform.rotation);
                    Destroy(hitEffe, 0.5f);
                }
                
            }
            // Bird tags are matched with Contains, so any tag holding "Bird" counts. Birds take
            // the current ressulData.hurt with buffs and play a hit sound.
            if (hit.collider.tag.Contains("Bird")) 
            {
                
                ressulData.HitPoint = hit.point;
                ressulData.NormalDir = hit.transform.forward.normalized;
                AILevelBasic ghostParent = hit.transform.root.GetComponent<AILevelBasic>();
                ressulData.hurt = AddGunDamageBuf(ressulData.hurt,ghostParent,ressulData);
                hit.transform.root.SendMessage("OnHit", ressulData, SendMessageOptions.DontRequireReceiver);
                Quaternion cubeRotation = Quaternion.Euler(hit.transform.forward.normalized);
                GameObject hitEffe = (GameObject)Instantiate(hitBirdEffect, hit.point, cubeRotation);
                if (AudioManger.instance != null )
                {
                    AudioManger.instance.PlayGeneAudio(hit.transform.gameObject, AudioCfg.Player.shoot_bird, false);
                }
                
                Destroy(hitEffe, 0.5f);
           }
           // On a hit, the out value becomes the exact hit point, replacing the 100-unit default.
           hitPos = hit.point;

        } 
    
    }

    public override void startLongshoot()
    {
        // With time stopped, held fire does not start, so no shake or loop sound begins.
        if(Time.timeScale == 0 )
        {
            return;
        }
		
        // The cooldown is handed to CLM before its shake starts, and CLM saves the camera rotation
        // that reset later restores.
        CLM.shootColdTime = ShootColdTime;
        CLM.recordOriginTransform();
        isLongShooting = true;
        G.isRayShooting = true;
        if (AudioManger.instance != null )
        {
            AudioManger.instance.PlayGeneAudio(gameObject, AudioCfg.Gun.rayGun_loop, true, true);
        }
    }
    public override void stopLongshoot()
    {
		
        // Clearing isLongShooting stops Update firing. CLM.reset restores the rotation saved when
        // held fire began.
        isLongShooting = false;
        CLM.reset();
        showBullet.SetActive(false);

        G.isRayShooting = false;
        if (AudioManger.instance != null )
        {
            AudioManger.instance.StopGeneAudio(gameObject);
        }
    }
    void Update()
    {
        // Ammo counts go into G on every frame, before the pause check, so they stay current while
        // paused.
        G.curentBullNum = BulletNumbers;
        G.restBullNum = BulletRestCount ;
        G.isPause1 = false;
        if(G.isGunPause )
        {
            return;
        }
        int damageNpc = -1;//0 表示打到场景，1表示打到地面
        // A held shot fires only once the cooldown has passed and rounds remain. Example: with
        // ShootColdTime 0.2 and the last shot at 10.0, the next fires after 10.2.
        if (isLongShooting && Time.time - lastShootTime > ShootColdTime && BulletRestCount > 0)
        {

            shootPoint = Vector3.zero;

            Quaternion deta = Quaternion.Euler(Random.Range(-coneAngle, coneAngle), Random.Range(-coneAngle, coneAngle), 0);
            rayShootTime = Time.time;

            lastShootTime = Time.time;

            BulletRestCount--;
            RaycastHit hit;
            LayerMask layerMask = 1 << LayerMask.NameToLayer("talkRangerLayer") | 1 << LayerMask.NameToLayer("listhenLayer");
            layerMask.value = ~layerMask.value;
            
            // The screen center at depth 0 gives the ray origin, and the ray runs along the
            // camera's forward for 100 units.
            Vector3 point = shootCamera.camera.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 0));
            shootPoint = point + shootCamera.gameObject.transform.forward * 100.0f;
            if (Physics.Raycast(point, shootCamera.gameObject.transform.forward, out hit, 100.0f, layerMask.value ))
              
            {
                // Held-fire damage starts at ShootDamage plus AdjustGunHurt for any tag, whereas
                // createRay adds it only for enemies. Held-fire hits also set isGun to false,
                // while createRay sets it to true.
                ressulData.hurt = ShootDamage;
                ressulData.hurt += AdjustGunHurt(ressulData.hurt);
                shootPoint = hit.point;
                ressulData.iscrit = false;
                ressulData.damageType = 3;
                ressulData.pushOriginType = 1;
                ressulData.isGun = false;
                // An enemy hit needs both the tag and a rigidbody; without a rigidbody nothing is
                // sent.
                if (hit.collider.tag.CompareTo("enemy") == 0 && hit.rigidbody != null)
                {
                    if (hit.collider.name == "ColliderBody")
                    {
                    }
                    else
                    {

                        ressulData.iscrit = true;
                        // In held fire, a non-body hit triples the adjusted damage. Example: 40
                        // plus an adjustment of 5 becomes 135.
                        ressulData.hurt *= 3;
                    }
                    ressulData.HitPoint = hit.point;
                    ressulData.NormalDir = hit.transform.forward.normalized;
                    Debuger.Log("打中敌人");
                    AILevelBasic ghostParent = hit.transform.root.GetComponent<AILevelBasic>();
                    ressulData.hurt = AddGunDamageBuf(ressulData.hurt,ghostParent,ressulData);
                    hit.transform.root.SendMessage("OnHit", ressulData, SendMessageOptions.DontRequireReceiver);
                    Quaternion cubeRotation = Quaternion.Euler(hit.transform.forward.normalized);
                    GameObject hitEffe = (GameObject)Instantiate(hitEnemyEffect, hit.point, cubeRotation);
                    Destroy(hitEffe, 0.5f);

                }

                if (hit.collider.tag.CompareTo("prop") == 0)
                {
                    ressulData.hurt = AddGunDamageBuf(ressulData.hurt, null, null);
                    hit.transform.SendMessageUpwards("OnHit", ressulData, SendMessageOptions.DontRequireReceiver);
                }
				
				if(hit.collider.tag.CompareTo("shuinidun") == 0)
				{
                    baInfo.HitObject = hit;
                    baInfo.initBarrier = false;
                    baInfo.hurt = ShootDamage;
                    baInfo.hurt = AddGunDamageBuf(baInfo.hurt, null, null);
                    hit.transform.SendMessageUpwards("OnRayHit",baInfo, SendMessageOptions.DontRequireReceiver);
				}
                if (hit.collider.tag.CompareTo("Ground") == 0)
                {
                    if (shootGroundEffect!=null)
                    {
                        Quaternion cubeRotation = Quaternion.Euler(hit.transform.forward.normalized);
                        GameObject hitEffe = (GameObject)Instantiate(shootGroundEffect, hit.point, hit.transform.rotation);
                        Destroy(hitEffe, 0.5f);
                        damageNpc = 1;
                    }
                   
                }
                if (hit.collider.tag.CompareTo("Scene") == 0)
                {
                    if(shootWallEffect!=null)
                    {
                        Quaternion cubeRotation = Quaternion.Euler(hit.transform.forward.normalized);
                        GameObject hitEffe = (GameObject)Instantiate(shootWallEffect, hit.point, hit.transform.rotation);
                        Destroy(hitEffe, 0.5f);
                        damageNpc = 0;
                    }
                }
                if (hit.collider.tag.Contains("Bird"))
                {

                    ressulData.HitPoint = hit.point;
                    ressulData.NormalDir = hit.transform.forward.normalized;
                    AILevelBasic ghostParent = hit.transform.root.GetComponent<AILevelBasic>();
                    ressulData.hurt = AddGunDamageBuf(ressulData.hurt,ghostParent,ressulData);
                    hit.transform.root.SendMessage("OnHit", ressulData, SendMessageOptions.DontRequireReceiver);
                    Quaternion cubeRotation = Quaternion.Euler(hit.transform.forward.normalized);
                    GameObject hitEffe = (GameObject)Instantiate(hitBirdEffect, hit.point, cubeRotation);
                    if (AudioManger.instance != null )
                    {
                        AudioManger.instance.PlayGeneAudio(hit.transform.gameObject, AudioCfg.Player.shoot_bird, false);
                    }
                    
                    Destroy(hitEffe, 0.5f);
               }
            }
            // Running out of rounds starts the reload animation through GM straight away.
            if (BulletRestCount == 0)
            {
                RepickCallBack();
            }
            // A tracer is spawned from the pool on every held shot, miss or hit, and runs from
            // shootPos to shootPoint without the fakeBulletLength extension that Shoot adds.
            Transform sp = PoolManager.Pools["EeffectPool"].Spawn("jiguangBullet");
            FakeBullet fb = sp.GetComponent<FakeBullet>();
            sp.transform.position = shootPos.position;
            sp.transform.rotation = shootPos.rotation;
            fb.Run(shootPoint, true);
        }
    }
    public override void HideFakeBullet(bool isHide)
    {
        G.isHide = true;
    }
    public override void Shoot()
    {
		// Single shots share lastShootTime and the cooldown with held fire, so the two modes
		// cannot fire faster together.
		if (Time.time - lastShootTime > ShootColdTime && BulletRestCount > 0)
        {
             
            
            shootPoint = Vector3.zero;
			if (AudioManger.instance != null )
            {
                AudioManger.instance.PlayGeneAudio(gameObject, AudioCfg.Gun.rayGun, false);
            }
            Vector3 point = shootCamera.camera.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 0));
			createRay(point ,shootCamera.gameObject.transform.forward , out shootPoint);
			// The tracer's end point is pushed fakeBulletLength units past the hit, or past the
			// ray's far end on a miss, along the camera's view, for example 20 units.
			shootPoint += shootCamera.gameObject.transform.forward * fakeBulletLength;
            float distance = Vector3.Distance(FirePos.position, shootPoint);
			Transform sp = PoolManager.Pools["EeffectPool"].Spawn("jiguangBullet");
			FakeBullet fb = sp.GetComponent<FakeBullet>();
            sp.transform.position = shootPos.position;
            sp.transform.rotation = shootPos.rotation;
            fb.Run(shootPoint, true);
            

            StartCoroutine(shootFinish(ShootColdTime - 0.1f));
            lastShootTime = Time.time;
            // The round is spent after the ray and tracer, and the reload call follows when the
            // count reaches 0.
            BulletRestCount--;
            if (BulletRestCount == 0)
            {
                RepickCallBack();
            }
        }
    }
    public float fakeBulletLength = 20f;
    private IEnumerator shootFinish(float time )
    {
        yield return new WaitForSeconds(time);
    }

}
