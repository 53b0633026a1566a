/*
 * Base for player guns built on BasicGun: keeps the camera, effect prefabs, muzzle object, gun
 * manager, ammo counts and the WeaponData loaded by GunConfigId. Many alias properties expose the
 * same fields under other names, so code using either name shares one state. Subclasses override
 * the virtual hooks (InitGunStates, Shoot, startLongshoot, stopLongshoot, repick, IsHide); Awake
 * calls InitGunStates, so a subclass override already runs during base Awake. Shared damage rules
 * live here: AdjustGunHurt adds a random jitter, and AddGunDamageBuf applies crit, target
 * resistance and the global double-damage buff in that order.
 */
using UnityEngine;

public class BasicPlayerGun : BasicGun
{
    public GameObject DataGun;
    public GameObject DataGunBack;
    /// <summary>
    /// Carried-over magazine count: RecordLastBullet stores the current count here and
    /// InitGunBullet restores it.
    /// </summary>
    public int savedBulletNumbers;
    public Camera CameraObj;
    public GunManager GUIGunManager;
    //剩余子弹数
    public int bulletNumbers;
    /// <summary>
    ///上次射击时间
    /// </summary>
    public float lastlongshotTime;
    //命中特效 
    public GameObject HitEffect;
    //大雁命中特效
    public GameObject HitEffectBird;
    //外墙壁命中特效
    public GameObject HitEffectWall;
    public GameObject HitEffectGround;
    //射击方向
    public ShootInfo shootinfo;
    public Shake Shakecam;
    //烟尘 
    public GameObject MFireObj;
    //摄像机中心
    public Transform MainCamera;


    public bool isShapeALib;
    public int ShapeType;
    public int GunConfigId;
    public float fFiringTime;
    public GameObject ImpactMeshPrefab;


    private PathologicalGames.SpawnPool spawnPool;
    public Transform SlowerBullet;

    protected WeaponData DataGunEx;
    //枪械类型（1、3 用 cfqShootCamField 视野，2、4 用 sniperShootCamField 视野）
    public class GunShootObj { public int Type; }
    public GunShootObj ShootObj = new GunShootObj();
    public int Kind { get { return ShootObj.Type; } set { ShootObj.Type = value; } }
    //瞄准视野
    public float guessFov;
    //是否连射中
    public bool isKeepShoot;

    //laserGun、sniperGun 对以上成员的其他叫法
    public ShootInfo ressulData { get { return shootinfo; } set { shootinfo = value; } }
    public ShootInfo shootInfo { get { return shootinfo; } set { shootinfo = value; } }
    /// <summary>
    /// Each pair below reads and writes one shared field, so writing BulletLeft changes the same
    /// bulletNumbers that AutoShootGun fires from.
    /// </summary>
    public int BulletRestCount { get { return bulletNumbers; } set { bulletNumbers = value; } }
    public int BulletLeft { get { return bulletNumbers; } set { bulletNumbers = value; } }
    public int BulletAllNumbers { get { return savedBulletNumbers; } set { savedBulletNumbers = value; } }
    public int bulletReload { get { return savedBulletNumbers; } set { savedBulletNumbers = value; } }
    public float lastShootTime { get { return lastlongshotTime; } set { lastlongshotTime = value; } }
    public float shootTimer { get { return lastlongshotTime; } set { lastlongshotTime = value; } }
    protected WeaponData weaponData { get { return DataGunEx; } set { DataGunEx = value; } }
    protected WeaponData _Weapon { get { return DataGunEx; } set { DataGunEx = value; } }
    public Camera shootCamera { get { return CameraObj; } set { CameraObj = value; } }
    public Camera cam { get { return CameraObj; } set { CameraObj = value; } }
    public GameObject showBullet { get { return MFireObj; } set { MFireObj = value; } }
    public GameObject arrowGui { get { return MFireObj; } set { MFireObj = value; } }
    public GameObject hitEnemyEffect { get { return HitEffect; } set { HitEffect = value; } }
    public GameObject getHurtParticle { get { return HitEffect; } set { HitEffect = value; } }
    public GameObject hitBirdEffect { get { return HitEffectBird; } set { HitEffectBird = value; } }
    public GameObject hitBirdParticle { get { return HitEffectBird; } set { HitEffectBird = value; } }
    public GameObject shootWallEffect { get { return HitEffectWall; } set { HitEffectWall = value; } }
    public GameObject hitSceneParticle { get { return HitEffectWall; } set { HitEffectWall = value; } }
    public GameObject shootGroundEffect { get { return HitEffectGround; } set { HitEffectGround = value; } }
    public GameObject hitGroundParticle { get { return HitEffectGround; } set { HitEffectGround = value; } }
    public GunManager GM { get { return GUIGunManager; } set { GUIGunManager = value; } }
    public GunManager weaponCtr { get { return GUIGunManager; } set { GUIGunManager = value; } }
    public Transform FirePos { get { return MainCamera; } set { MainCamera = value; } }
    public Transform weaponAwayPos { get { return MainCamera; } set { MainCamera = value; } }
    public BasicPlayerGun()
    {
    }

    /// <summary>
    /// shootinfo and DataGunEx are set before InitGunStates because it writes shootinfo and reads
    /// the weapon data; GetWeaponByIdEx must return data for GunConfigId. The saved count starts as
    /// a full magazine.
    /// </summary>
    public virtual void Awake()
    {
        shootinfo = new ShootInfo();
        shootinfo.isSameAiKind = true; // the player's hits: their kills score
        DataGunEx = PlayerWeaponDataManager.GetInstance().GetWeaponByIdEx(GunConfigId);
        savedBulletNumbers = DataGunEx.ammoNumber;
        ShootObj.Type = DataGunEx.type;
        InitGunStates();
        EventManager.GetInstance().addEvent(EventKey.recyclePlayBack, StopSound);
        EventManager.GetInstance().addEvent(EventKey.weapon_skin_refresh_model, PushRefreshModel);
    }

    /// <summary>
    /// Unregisters both handlers added in Awake.
    /// </summary>
    protected virtual void OnDestroy()
    {
        EventManager.GetInstance().removeEvent(EventKey.recyclePlayBack, StopSound);
        EventManager.GetInstance().removeEvent(EventKey.weapon_skin_refresh_model, PushRefreshModel);
    }


    /// <summary>
    /// 弹药是否满格
    /// </summary>
    /// <returns></returns>
    public bool isGunFullBullet()
    {
        if (BulletNumbers != bulletNumbers)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 隐藏枪
    /// </summary>
    /// <param name="isHide"></param>
    public virtual void IsHide(bool isHide)
    {
        if (gameObject == null)
        {
            return;
        }
        gameObject.SetActive(isHide);
        if (DataGunBack != null)
            DataGunBack.SetActive(!DataGunEx.isBackLoad);
        if (DataGunEx != null && DataGunEx.isBackLoad && DataGun != null)
            DataGun.SetActive(true);
    }


    /// <summary>
    /// The param is read as WeaponData and its id is used without a null check. Data with a
    /// matching id replaces DataGunEx, and the model only refreshes when loadPos is 1.
    /// </summary>
    void PushRefreshModel(object param, int type)
    {
        WeaponData wData = param as WeaponData;
        if (DataGunEx.id == wData.id)
        {
            DataGunEx = wData;
        }
        if (DataGunEx.loadPos != 1)
            return;
        gameObject.SetActive(true);
        if (DataGunBack != null)
            DataGunBack.SetActive(!DataGunEx.isBackLoad);
        if (DataGunEx.isBackLoad && DataGun != null)
            DataGun.SetActive(true);
    }
    /// <summary>
    /// 换枪
    /// </summary>
    public virtual void repick()
    {
        if (isGunFullBullet())
        {
            return;
        }
        Debuger.Log("滑动中换枪");
        GlobalValue.isMainGunSwitchToBackGun = true;
        GlobalValue.isEnterGuadan = false;
    }
    public virtual void StopSound(object obj, int state)
    {
        if (AudioManger.Instance != null)
        {
            AudioManger.Instance.StopGeneAudio(this.gameObject);
        }
    }

    /// <summary>
    /// Refills the magazine to BulletNumbers with no condition.
    /// </summary>
    public void sliderRepick()
    {
        bulletNumbers = BulletNumbers;
    }

    public virtual void stopGunStates()
    {

    }

    /// <summary>
    /// Resets the saved count to a full magazine; it only reaches bulletNumbers on the next
    /// InitGunBullet or subclass InitGunStates.
    /// </summary>
    public virtual void RestBullets()
    {
        savedBulletNumbers = DataGunEx.ammoNumber;
    }

    /// <summary>
    /// Uses the data loaded in Awake and leaves ammo counts untouched.
    /// </summary>
    public virtual void InitGunStates()
    {
        GlobalValue.bUpdateBulletUI = false;
        WeaponData wd = DataGunEx;
        lastlongshotTime = Time.time;
        shootinfo.to = shooter;
        Debuger.Log("枪ID" + GunConfigId);
        Debuger.Log("枪伤害" + wd.harm);
        Debuger.Log("枪子弹数" + wd.ammoNumber);
        shootinfo.hp = wd.harm;
        ShootColdTime = wd.fireTime;
        MFireObj.SetActive(false);
        if (MainCamera == null)
        {
            MainCamera = transform;
        }


        
    }

    public virtual void RecordLastBullet()
    {
        savedBulletNumbers = bulletNumbers;
    }

    public virtual void InitGunBullet()
    {
        bulletNumbers = savedBulletNumbers;
    }

    //隐藏小枪
    public virtual void HideFakeBullet(bool isHide)
    {
    }
    //com 瞄准镜射击 
    public void ShootCameraBullet(Vector3 hitShootPos, GameObject hitgameobject)
    {
        Transform slowTransform = null;
        Transform meshTransform = null;
        slowTransform = (Transform.Instantiate(SlowerBullet, MainCamera.position, Quaternion.identity)) as Transform;
        meshTransform = (Transform.Instantiate(ImpactMeshPrefab.transform, MainCamera.position, Quaternion.identity)) as Transform;

        meshTransform.parent = MainCamera;
        slowTransform.parent = MainCamera;

        MFireObj.SetActive(false);
        slowBulletCamera slowBullet = slowTransform.gameObject.GetComponentInChildren<slowBulletCamera>();
        slowBullet.shootTarget = hitShootPos;
        slowBullet.RealTargetPosition = hitgameobject;
        slowTransform.forward = MainCamera.forward;
        slowBullet.go();
    }
    private void RepickCallBack()
    {
        GUIGunManager.startrepick();
    }

    /// <summary>
    /// 检测暴击
    /// </summary>
    /// <returns></returns>
    public bool CheckCrit()
    {
        if (DataGunEx == null)
        {
            return false;
        }
        int cirNum = UnityEngine.Random.Range(0, 100);
        float cir = DataGunEx.LightBrokenProbability * 100.0f;
        // Random.Range(0,100) gives 0 to 99 and the test uses <=, so a LightBrokenProbability of 0 still crits 1% of
        // the time, while a LightBrokenProbability of 0.2 crits on 0 to 20, a 21% chance.
        return cirNum <= cir;
    }

    /// <summary>
    /// Order is crit ×1.2, then resistance, then the ×1.5 buff: hp 40 that crits against a
    /// noweakHitRate of 0.25 with the buff on gives 48, then 36, then 54. A rate above 1 counts as
    /// 0, and a negative rate raises damage.
    /// </summary>
    public float AddGunDamageBuf(float hp, AILevelBasic aiBasic = null, ShootInfo info = null)
    {
        //计算普通暴击暂时先写死1.2倍的伤害
        if (CheckCrit())
        {
            hp *= 1.2f;
            // With no info, crit still scales hp but no flag is recorded.
            if (info != null)
            {
                info.isCriEffect = true;
            }
        }
        else
        {
            if (info != null)
            {
                info.isCriEffect = false;
            }
        }

        if (aiBasic != null)
        {
            if (aiBasic.my_data != null)
            {
                float resistanceRate = aiBasic.my_data.noweakHitRate;
                resistanceRate = resistanceRate > 1 ? 0 : resistanceRate;
                hp *= 1 - resistanceRate;
            }
        }

        if (GlobalValue.isBuffDoubleDamge)
        {
            return hp * 1.5f;
        }
        return hp;
    }
    private void createRay(Vector3 position, Vector3 dir)
    {

        RaycastHit hit;
        //射线检测
        if (Physics.Raycast(position, dir, out hit, 100))
        {
            shootinfo.hp = ShootDamage;
            //打到敌人 
            if (hit.collider.tag.CompareTo("enemy") == 0)
            {
                //敌人未死亡 
                if (hit.rigidbody != null)
                {
                    if (hit.collider.name == "ColliderBody")
                    {
                        Debuger.Log("打中身子");
                    }
                    else
                    {
                        Debuger.Log("打中头");
                        shootinfo.hp *= 1.3f;
                    }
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
                hit.transform.root.SendMessage("OnHit", shootinfo, SendMessageOptions.DontRequireReceiver);
                Destroy(hit.transform.gameObject);
                Destroy(this.gameObject);
            }
            if (hit.collider.tag.CompareTo("scene") == 0)
            {
                if (HitEffectWall)
                {
                    Quaternion effectQuat = Quaternion.Euler(hit.transform.forward.normalized);
                    GameObject hitEffect = (GameObject)GameObject.Instantiate(HitEffectWall, hit.point, hit.transform.rotation);
                    Destroy(hitEffect, 0.5f);
                }
                Destroy(this.gameObject);
            }
        }
    }


    /// <summary>
    /// Empty here; AutoShootGun fires a single round in its override.
    /// </summary>
    public virtual void Shoot()
    {
    }

    public virtual void startLongshoot()
    {
        Debuger.Log("basic startLongshoot");
    }

    public virtual void stopLongshoot()
    {
        Debuger.Log("basic stopLongshoot");
    }

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so the factor is -5 to 4 and the result is
    /// -5% to +4% of originHurt; callers add it to the damage.
    /// </summary>
    public static float AdjustGunHurt(float originHurt)
    {
        return originHurt * 0.01f * UnityEngine.Random.Range(-5, 5);
    }
}
