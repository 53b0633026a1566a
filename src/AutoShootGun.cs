/*
 * Fires hitscan rounds from the screen centre along the camera's forward axis, in two modes: held
 * fire, where startLongshoot sets isLongshoot and Update fires one round each time the cooldown
 * passes, and single shots through Shoot, which hands hit handling to createRay. Both paths cast
 * up to 100 units, pick a handler by the hit collider's tag, send OnHit or OnRayHit with damage
 * from ShootDamage passed through AddGunDamageBuf, then fly a pooled FakeBullet to the hit point.
 * Each round takes one from bulletNumbers, and reaching zero asks GUIGunManager to start a repick.
 * An EventKey.ara event swaps weapon 1020003 into the main slot and later restores the recorded
 * weapons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Ammo and cooldown state (bulletNumbers, savedBulletNumbers, lastlongshotTime) lives in
/// BasicPlayerGun, so the alias properties there read and write the same values this class uses.
/// </summary>
public class AutoShootGun : BasicPlayerGun {

    /// <summary>
    /// Set by startLongshoot and cleared by stopLongshoot; Update only auto-fires while it is true.
    /// </summary>
    private bool isLongshoot;
    float lastRepickTime;
    float lastPickTime;
    /// <summary>
    /// Target handed to FakeBullet.Run: zeroed before each shot, then set to the ray's far end or
    /// its hit point.
    /// </summary>
    Vector3 ShootPosition;
    bool isPicked;
    bool isPickHide;
    /// <summary>
    /// One instance is reused for every shuinidun hit; each hit overwrites all three fields before
    /// sending it.
    /// </summary>
    BarrierInfo barrierInfo;
    /// <summary>
    /// Static, so shared by every AutoShootGun: the main weapon id that LoadMp5 records and
    /// ResetWeapon reloads.
    /// </summary>
    private static int initID;
    public GameObject dankePrefab;
    public Transform dankePos;
    private Transform WindowBullet;
    private float shootRange = 10f;
    public float coneAngle = 0.5f;
    private float bulletLength = 20f;
    public float fakeBulletLength = 20f;
    public AutoShootGun()
    {
    }
    /// <summary>
    /// Back-slot id recorded by LoadMp5; if there is no back weapon it keeps whatever it held
    /// before.
    /// </summary>
    private static int beforeID = 0;
    /// <summary>
    /// base.Awake already runs InitGunStates on its own ShootInfo; replacing shootinfo here means
    /// InitGunStates must run again so the new object gets its target and damage.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        shootinfo = new ShootInfo();
        shootinfo.isSameAiKind = true;
        barrierInfo = new BarrierInfo();
        InitGunStates();
        MFireObj.SetActive(false);
        EventManager.GetInstance().addEvent(EventKey.ara, ChangeGoldAk);
    }
    /// <summary>
    /// Removes the ara handler added in Awake.
    /// </summary>
    protected override void OnDestroy()
    {
        EventManager.GetInstance().removeEvent(EventKey.ara, ChangeGoldAk);
    }

    /// <summary>
    /// Ignored unless the current weapon data has id 1020003; pos 0 loads it into the main slot,
    /// pos 1 restores the earlier weapons, and any other pos does nothing.
    /// </summary>
    void ChangeGoldAk(object target, int pos)
    {
        if (DataGunEx.id != 1020003)
        {
            return;
        }
        if (pos == 0)
        {
            LoadMp5();
        }
        if (pos == 1)
        {
            ResetWeapon();
        }
    }

    /// <summary>
    /// Calls GetInstance().getWeapon for the main slot and reads .id without a null check, so a
    /// main weapon must be loaded. The ids are recorded before loadWeapon replaces the main slot,
    /// so ResetWeapon can put them back.
    /// </summary>
    void LoadMp5()
    {
        WeaponData weaponData = PlayerWeaponDataManager.GetInstance().getWeapon(WeaponData.LoadPos.main);
        initID = weaponData.id;
        WeaponData weaponDataBack = PlayerWeaponDataManager.GetInstance().getWeapon(WeaponData.LoadPos.back);
        if (weaponDataBack != null)
        {
            beforeID = weaponDataBack.id;
        }
        PlayerWeaponDataManager.GetInstance().loadWeapon(1020003, WeaponData.LoadPos.main);
        GunManager.weaponLock = false;
        SetModelMp5OrAk();
    }

    /// <summary>
    /// Must follow LoadMp5, since it reloads the ids that LoadMp5 stored in initID and beforeID.
    /// </summary>
    void ResetWeapon()
    {
        PlayerWeaponDataManager.GetInstance().loadWeapon(initID, WeaponData.LoadPos.main);
        PlayerWeaponDataManager.GetInstance().loadWeapon(beforeID, WeaponData.LoadPos.back);
        GunManager.weaponLock = false;
        SetModelMp5OrAk(false);
    }
    /// <summary>
    /// true shows the ak_gold child, hides mp5 and moves the fire and pPlane2 children to the first
    /// set of offsets; false does the reverse. Transform.Find returns null for a missing child, so
    /// each named child must exist or .gameObject throws.
    /// </summary>
    private void SetModelMp5OrAk(bool isAria = true)
    {
        GameObject akObj = base.transform.Find("ak_gold").gameObject;
        akObj.SetActive(isAria);
        GameObject mp5Obj = base.transform.Find("mp5").gameObject;
        mp5Obj.SetActive(!isAria);
        GameObject MFireObj_Mp5 = base.transform.Find("fire").gameObject;

        GameObject RayObj = base.transform.Find("fire").gameObject;
        Vector3 MFireObj_Mp5_pos = new Vector3(0.0775f, -0.0016f, -0.013f);
        Vector3 MFireObj_Ak_pos = new Vector3(0.109f, -0.004f, -0.0167f);
        GameObject endPosObj_Mp5 = base.transform.Find("pPlane2").gameObject;
        Vector3 endPosObj_Mp5_pos = new Vector3(0.07534f, -0.0003f, -0.015f);
        Vector3 endPosObj_Ak_pos = new Vector3(0.11346f, -0.00188f, -0.0149f);

        // Only the fire child is moved; the same child is also looked up as MFireObj_Mp5, which is
        // never changed.
        RayObj.transform.localPosition = isAria ? MFireObj_Ak_pos : MFireObj_Mp5_pos;
        endPosObj_Mp5.transform.localPosition = isAria ? endPosObj_Ak_pos : endPosObj_Mp5_pos;
    }

    /// <summary>
    /// Re-reads the weapon data by GunConfigId. Outside hackGun mode savedBulletNumbers acts as the
    /// carried-over magazine: with ammoNumber 30 and a saved 12 the gun starts with 12 of 30, while
    /// a saved 0 is treated as unset and refilled to 30.
    /// </summary>
    public override void InitGunStates()
    {
        ShootPosition = new Vector3(0, 0, 0);
        GlobalValue.bUpdateBulletUI = false;
        // Starting the cooldown clock now means the first round can fire only after ShootColdTime
        // has passed.
        lastlongshotTime = Time.time;
        WeaponData wd = PlayerWeaponDataManager.GetInstance().GetWeaponByIdEx(GunConfigId);
        lastlongshotTime = Time.time;
        shootinfo.to = shooter;
        ShootColdTime = wd.fireTime;
        shootinfo.hp = wd.harm;
        if (GlobalValue.hackGun)
        {
            bulletNumbers = 100000;
            savedBulletNumbers = 100000;
            BulletNumbers = 100000;
            ShootDamage = 100;
        }
        else
        {
            if (savedBulletNumbers == 0)
            {
                savedBulletNumbers = wd.ammoNumber;
            }
            bulletNumbers = savedBulletNumbers;
            BulletNumbers = wd.ammoNumber;
            ShootDamage = wd.harm;
        }
        MFireObj.SetActive(false);
        // Without an assigned camera transform, fake bullets start from the gun's own transform.
        if (MainCamera == null)
        {
            MainCamera = transform;
        }
        isPickHide = false;
        isPicked = false;
    }
    /// <summary>
    /// Stops held fire and marks the gun as put away.
    /// </summary>
    public override void stopGunStates()
    {
        isPicked = true;
        stopLongshoot();
    }
    public override void IsHide(bool isHide)
    {
        base.IsHide(isHide);
        isPickHide = isHide;
    }
    /// <summary>
    /// Refills the magazine only once per readiness, because it consumes GlobalValue.isRepickReady;
    /// it does not call the base repick.
    /// </summary>
    public override void repick()
    {
        if (GlobalValue.isRepickReady)
        {
            bulletNumbers = BulletNumbers;
            GlobalValue.isRepickReady = false;
        }
    }

    /// <summary>
    /// Called when the magazine reaches zero.
    /// </summary>
    void RepickCallBack()
    {
        GUIGunManager.startrepick();
    }

    /// <summary>
    /// end is preset to the ray's far end so the caller has a target even on a miss. Each tag is
    /// tested with its own if, and Bird matches any tag containing that text.
    /// </summary>
    private void createRay(Vector3 position, Vector3 dir, out Vector3 end)
    {
        end = position + dir * 100;
        RaycastHit hit;
        //射线检测
        if (Physics.Raycast(position, dir, out hit, 100))
        {
            shootinfo.isCri = false;
            shootinfo.nMoveType = 0;
            shootinfo.pushOriginType = 1;
            shootinfo.isAutoGun = true;
            // Each shot starts from ShootDamage, whatever it hits; an enemy's then adds its jitter.
            shootinfo.hp = ShootDamage;
            // Read from the root before the tag checks, so it can be null for props and scenery;
            // AddGunDamageBuf then skips the resistance step.
            AILevelBasic aiBasic = hit.transform.root.GetComponent<AILevelBasic>();
            //打到敌人 
            if (hit.collider.tag.CompareTo("enemy") == 0)
            {

                // Adds AdjustGunHurt jitter: with ShootDamage 40 the hit is 38 to 41.6 before
                // buffs.
                shootinfo.hp += BasicPlayerGun.AdjustGunHurt(shootinfo.hp);
                //敌人未死亡 
                if (hit.rigidbody != null)
                {
                    // Only the ColliderBody collider counts as a body hit; any other enemy
                    // collider is a crit.
                    if (hit.collider.name == "ColliderBody")
                    {
                    }
                    else
                    {
                        GlobalValue.playerStatisticsHeapShotCount += UnityEngine.Random.Range(100, 1000);
                        shootinfo.isCri = true;
                        // Replaces the jittered value, so with ShootDamage 40 a crit is a flat 60
                        // before AddGunDamageBuf.
                        shootinfo.hp = ShootDamage * 1.5f;
                    }
                    shootinfo.hitPt = hit.point;
                    shootinfo.Dir = hit.transform.forward.normalized;
                    shootinfo.hp = AddGunDamageBuf(shootinfo.hp, aiBasic, shootinfo);
                    //发送消息
                    hit.transform.root.SendMessage("OnHit", shootinfo, SendMessageOptions.DontRequireReceiver);
                    Quaternion effectQuat = Quaternion.Euler(hit.transform.forward.normalized);
                    GameObject _hitEffect = (GameObject)GameObject.Instantiate(HitEffect, hit.point, effectQuat);
                    Destroy(_hitEffect, 0.5f);
                }
                else
                {
                    Debuger.Log("我已经死了，不要鞭尸");
                }

            }
            //打到道具 
            if (hit.collider.tag.CompareTo("prop") == 0)
            {
                Debuger.Log("打到一个道具");
                shootinfo.hp = AddGunDamageBuf(shootinfo.hp);
                hit.transform.SendMessageUpwards("OnHit", shootinfo, SendMessageOptions.DontRequireReceiver);
            }
            // Barriers get a separate BarrierInfo sent as OnRayHit, with damage built from
            // ShootDamage alone, so no jitter or crit multiplier from the enemy branch applies.
            if (hit.collider.tag.CompareTo("shuinidun") == 0)
            {
                Debuger.Log("打到水泥墩");
                barrierInfo.hitRay = hit;
                barrierInfo.isRepel = false;
                barrierInfo.damage = ShootDamage;
                barrierInfo.damage = AddGunDamageBuf(barrierInfo.damage);
                hit.transform.SendMessageUpwards("OnRayHit", barrierInfo, SendMessageOptions.DontRequireReceiver);
            }

            //打到外围墙壁
            if (hit.collider.tag.CompareTo("Scene") == 0)
            {
                if (HitEffectWall)
                {
                    Quaternion effectQuat = Quaternion.Euler(hit.transform.forward.normalized);
                    GameObject hitEffect = (GameObject)GameObject.Instantiate(HitEffectWall, hit.point, hit.transform.rotation);
                    Destroy(hitEffect, 0.5f);
                }
            }

            //打到地面
            if (hit.collider.tag.CompareTo("Ground") == 0)
            {
                if (HitEffectGround)
                {
                    Quaternion effectQuat = Quaternion.Euler(hit.transform.forward.normalized);
                    GameObject hitEffect = (GameObject)GameObject.Instantiate(HitEffectGround, hit.point, hit.transform.rotation);
                    Destroy(hitEffect, 0.5f);

                }
            }

            // Damage here is ShootDamage through AddGunDamageBuf, with the hit sound played on the
            // hit object.
            if (hit.collider.tag.Contains("Bird"))
            {
                shootinfo.hitPt = hit.point;
                shootinfo.Dir = hit.transform.forward.normalized;

                shootinfo.hp = AddGunDamageBuf(shootinfo.hp, aiBasic, shootinfo);
                //发送消息
                hit.transform.root.SendMessage("OnHit", shootinfo, SendMessageOptions.DontRequireReceiver);
                Quaternion effectQuat = Quaternion.Euler(hit.transform.forward.normalized);
                GameObject _hitEffect = (GameObject)GameObject.Instantiate(HitEffectBird, hit.point, effectQuat);
                if (AudioManger.Instance != null)
                {
                    AudioManger.Instance.PlayGeneAudio(hit.transform.gameObject, AudioCfg.Player.seOwnerHit, false, false, 1f, false);
                }
                Destroy(_hitEffect, 0.5f);
            }

            // On a miss the end point stays at the ray's far end, which the caller uses as the
            // bullet target.
            end = hit.point;
        }
    }

    /// <summary>
    /// Refuses to start while time is frozen, which includes the guider pause that Update itself
    /// sets.
    /// </summary>
    public override void startLongshoot()
    {
        if (Time.timeScale == 0)
        {
            return;
        }
        CLM.m_shakeTime = ShootColdTime;
        CLM.recordOriginTransform();
        isLongshoot = true;
        // Muzzle object stays shown and the firing flag set for the whole burst until
        // stopLongshoot.
        MFireObj.SetActive(true);
        glFuncion.Hide(MFireObj, true);
        GlobalValue.isGunFiring = true;
        if (AudioManger.Instance != null)
        {
            AudioManger.Instance.PlayGeneAudio(this.gameObject, AudioCfg.Gun.BHuoguangAndCiqiang, true, false, 1f, false);
        }
    }
    /// <summary>
    /// Undoes startLongshoot: clears the fire flag, hides the muzzle object, clears the global
    /// firing flag and stops this object's audio.
    /// </summary>
    public override void stopLongshoot()
    {
        isLongshoot = false;
        CLM.reset();

        MFireObj.SetActive(false);
        GlobalValue.isGunFiring = false;
        if (AudioManger.Instance != null)
        {
            AudioManger.Instance.StopGeneAudio(this.gameObject);
        }
    }
    /// <summary>
    /// Publishes the loaded and left counts for the UI every frame, even while paused, before any
    /// firing logic.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.L))
        {
            glFuncion.Hide(MFireObj, true);
        }
        GlobalValue.weaponLoadedCount = BulletNumbers;
        GlobalValue.weaponCurrentLeftCount = bulletNumbers;
        GlobalValue.bUpdateBulletUI = false;
        if (GlobalValue.isPausingGameStart)
        {
            return;
        }
        RaycastHit rayHit = new RaycastHit();
        int iFireEffectType = -1;
        // Strict > against the cooldown, and at most one round per frame: with ShootColdTime 0.1
        // at about 0.0167 s per frame, a round fires on roughly every seventh frame.
        if (isLongshoot && Time.time - lastlongshotTime > ShootColdTime && bulletNumbers > 0)
        {
            // 每次射击之前，清除数据
            ShootPosition = Vector3.zero;
            Quaternion dir = Quaternion.Euler(UnityEngine.Random.Range(-coneAngle, coneAngle), UnityEngine.Random.Range(-coneAngle, coneAngle), 0);
            lastRepickTime = Time.time;
            lastlongshotTime = Time.time;
            bulletNumbers--;
            // ScreenToWorldPoint with z 0 gives a point at the camera, so the ray starts at the
            // camera and passes through the screen centre.
            var Dir = CameraObj.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 0));
            ShootPosition = Dir + CameraObj.gameObject.transform.forward * 100;
            if (Physics.Raycast(Dir, CameraObj.gameObject.transform.forward, out rayHit, 100))
            {

                // Set only when something is hit; a miss sends no damage.
                shootinfo.hp = ShootDamage;
                ShootPosition = rayHit.point;
                shootinfo.isCri = false;
                shootinfo.nMoveType = 0;
                shootinfo.pushOriginType = 1;
                // Held-fire hits are sent with isAutoGun false, while single shots through
                // createRay send true.
                shootinfo.isAutoGun = false;
                if (rayHit.collider.tag.CompareTo("enemy") == 0)
                {
                    shootinfo.hp += BasicPlayerGun.AdjustGunHurt(shootinfo.hp);
                    //敌人未死亡 
                    if (rayHit.rigidbody != null)
                    {
                        if (rayHit.collider.name == "ColliderBody")
                        {
                        }
                        else
                        {
                            GlobalValue.playerStatisticsHeapShotCount += UnityEngine.Random.Range(100, 1000);
                            shootinfo.isCri = true;
                            // Unlike createRay this scales the jittered value: with ShootDamage 40
                            // and jitter +1.2 a crit is 41.2 × 1.3 = 53.56 before buffs.
                            shootinfo.hp *= 1.3f;
                        }
                        shootinfo.hitPt = rayHit.point;
                        shootinfo.Dir = rayHit.transform.forward.normalized;
                        Debuger.Log("打中敌人");
                        AILevelBasic aiBasic = rayHit.transform.root.GetComponent<AILevelBasic>();
                        shootinfo.hp = AddGunDamageBuf(shootinfo.hp, aiBasic, shootinfo);
                        //发送消息
                        rayHit.transform.root.SendMessage("OnHit", shootinfo, SendMessageOptions.DontRequireReceiver);
                        Quaternion effectQuat = Quaternion.Euler(rayHit.transform.forward.normalized);
                        GameObject _hitEffect = (GameObject)GameObject.Instantiate(HitEffect, rayHit.point, effectQuat);
                        Destroy(_hitEffect, 0.5f);
                    }
                    else
                    {

                    }
                }

                //打到道具
                if (rayHit.collider.tag.CompareTo("prop") == 0)
                {
                    shootinfo.hp = AddGunDamageBuf(shootinfo.hp);
                    rayHit.transform.SendMessageUpwards("OnHit", shootinfo, SendMessageOptions.DontRequireReceiver);
                }

                if (rayHit.collider.tag.CompareTo("shuinidun") == 0)
                {
                    barrierInfo.hitRay = rayHit;
                    barrierInfo.isRepel = false;
                    // Starts from ShootDamage on every hit, as in createRay.
                    barrierInfo.damage = ShootDamage;
                    barrierInfo.damage = AddGunDamageBuf(barrierInfo.damage);
                    rayHit.transform.SendMessageUpwards("OnRayHit", barrierInfo, SendMessageOptions.DontRequireReceiver);
                }

                // iFireEffectType records a Ground (1) or Scene (0) hit whose effect was spawned;
                // it stays -1 otherwise.
                if (rayHit.collider.tag.CompareTo("Ground") == 0)
                {
                    if (HitEffectGround)
                    {
                        Quaternion effectQuat = Quaternion.Euler(rayHit.transform.forward.normalized);
                        GameObject hitEffect = (GameObject)GameObject.Instantiate(HitEffectGround, rayHit.point, rayHit.transform.rotation);
                        Destroy(hitEffect, 0.5f);
                        iFireEffectType = 1;
                    }
                }

                if (rayHit.collider.tag.CompareTo("Scene") == 0)
                {
                    if (HitEffectWall)
                    {
                        Quaternion effectQuat = Quaternion.Euler(rayHit.transform.forward.normalized);
                        GameObject hitEffect = (GameObject)GameObject.Instantiate(HitEffectWall, rayHit.point, rayHit.transform.rotation);
                        Destroy(hitEffect, 0.5f);
                        iFireEffectType = 0;
                    }
                }

                //打到大雁
                if (rayHit.collider.tag.Contains("Bird"))
                {
                    shootinfo.hitPt = rayHit.point;
                    shootinfo.Dir = rayHit.transform.forward.normalized;
                    AILevelBasic aiBasic = rayHit.transform.root.GetComponent<AILevelBasic>();
                    shootinfo.hp = AddGunDamageBuf(shootinfo.hp, aiBasic, shootinfo);
                    //发送消息
                    rayHit.transform.root.SendMessage("OnHit", shootinfo, SendMessageOptions.DontRequireReceiver);
                    Quaternion effectQuat = Quaternion.Euler(rayHit.transform.forward.normalized);
                    GameObject _hitEffect = (GameObject)GameObject.Instantiate(HitEffectBird, rayHit.point, effectQuat);
                    if (AudioManger.Instance != null)
                    {
                        AudioManger.Instance.PlayGeneAudio(rayHit.transform.gameObject, AudioCfg.Player.seOwnerHit, false, false, 1f, false);
                    }
                    Destroy(_hitEffect, 0.5f);
                }

            }
            else
            {
            }


            // At or below the guider threshold, and when the guider step check passes, a reload
            // prompt opens and time freezes; Time.time stops advancing, so the cooldown test
            // cannot pass again until time resumes.
            if (bulletNumbers <= GuiderCfg.GUIDER_USER_GUN_JUMP_NUM && GuiderManager.StepCheck(12, 1, 1))
            {
                UICamera.disableTouchForOne = true;
                EventManager.GetInstance().dispath(EventKey.GuiderReload, null, 0);
                Time.timeScale = 0;
                GlobalValue.isGuiderOpenFire = true;
                GlobalValue.isGuiderOver = false;
            }

            // The empty magazine triggers a repick right away; Update stops firing because
            // bulletNumbers is no longer above zero.
            if (bulletNumbers == 0)
            {
                RepickCallBack();
            }

            // The EeffectPool pool must hold an InstantBullet entry or this lookup fails.
            WindowBullet = PathologicalGames.PoolManager.Pools["EeffectPool"].Spawn("InstantBullet");
            FakeBullet fk = WindowBullet.GetComponent<FakeBullet>();

            GameObject dankeObj = (GameObject.Instantiate(dankePrefab, dankePos.position + new Vector3(0, UnityEngine.Random.Range(0.0f, 0.05f), 0), Quaternion.EulerAngles(0, 160, 0)) as GameObject);
            WindowBullet.position = MainCamera.position;
            // A Lerp factor of 2 is clamped to 1, so the bullet simply faces the hit point; when
            // nothing was hit, ShootPosition is the ray's far end.
            WindowBullet.rotation = Quaternion.Lerp(WindowBullet.rotation, Quaternion.LookRotation(ShootPosition - WindowBullet.transform.position), 2);
            // Tells the fake bullet to spawn its own impact effect only after a Ground or Scene
            // hit.
            if (iFireEffectType != -1)
            {
                fk.isCreatEffect = true;
            }

            fk.Run(ShootPosition, true);
        }
    }
    /// <summary>
    /// Ignores isHide and always raises the global flag.
    /// </summary>
    public override void HideFakeBullet(bool isHide)
    {
        GlobalValue._IsNeedHideFakeBullet = true;
    }
    /// <summary>
    /// Same cooldown and ammo gate as held fire. createRay does the hit work and fills
    /// ShootPosition before the fake bullet is aimed at it.
    /// </summary>
    public override void Shoot()
    {
        if (Time.time - lastlongshotTime > ShootColdTime && bulletNumbers > 0)
        {
            //每次射击之前，清除数据
            ShootPosition = Vector3.zero;
            if (AudioManger.Instance != null)
            {
                AudioManger.Instance.PlayGeneAudio(this.gameObject, AudioCfg.Gun.BHuoguangAndCiqiang, false, true, 1f, false);
            }
            var Dir = CameraObj.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 0));
            // createRay leaves end at the ray's far end when nothing is within 100 units, so the
            // fake bullet then flies straight ahead.
            createRay(Dir, CameraObj.gameObject.transform.forward, out ShootPosition);

            WindowBullet = PathologicalGames.PoolManager.Pools["EeffectPool"].Spawn("InstantBullet");

            Dir = Dir + CameraObj.gameObject.transform.forward * fakeBulletLength;


            float distance = Vector3.Distance(MainCamera.position, Dir);

            FakeBullet fk = WindowBullet.GetComponent<FakeBullet>();
            WindowBullet.position = MainCamera.position;
            WindowBullet.rotation = Quaternion.Lerp(WindowBullet.rotation, Quaternion.LookRotation(ShootPosition - WindowBullet.transform.position), 2);
            fk.Run(ShootPosition, true);

            GameObject dankeObj = (GameObject.Instantiate(dankePrefab, dankePos.position + new Vector3(0, UnityEngine.Random.Range(0.0f, 0.1f), 0), Quaternion.EulerAngles(0, 160, 0)) as GameObject);
            CLM.singleShake();
            MFireObj.SetActive(true);
            glFuncion.Hide(MFireObj, true);
            GlobalValue.isGunFiring = true;
            // Hides the muzzle object and stops the sound 0.1 s before the cooldown ends, e.g.
            // after 0.2 s for a 0.3 s cooldown.
            StartCoroutine(shootFinish(ShootColdTime - 0.1f));
            // The clock and ammo are updated only after the effects, so a zero-ammo result still
            // shows this last round.
            lastlongshotTime = Time.time;
            bulletNumbers--;
            if (bulletNumbers == 0)
            {
                RepickCallBack();
            }
        }
    }
    /// <summary>
    /// Ends a single shot's effects once the wait in Shoot has passed.
    /// </summary>
    IEnumerator shootFinish(float time)
    {
        yield return new WaitForSeconds(time);
        GlobalValue.isGunFiring = false;
        MFireObj.SetActive(false);
        if (AudioManger.Instance != null)
        {
            AudioManger.Instance.StopGeneAudio(this.gameObject);
        }
    }
}
