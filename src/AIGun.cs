/*
 * Runs an AI enemy's gun. Awake builds one ShootInfo from the BasicGun settings and takes the aim
 * target from the AILevelBasic on the same object. Each shot builds a direction from a muzzle
 * object toward that target and casts it through createRay. createRay damages a player body or a
 * barrier by SendMessage, unless the ray is blank, and returns the hit point. A pooled
 * AIFakeBullet tracer then tweens to that point and despawns itself. maxBullet counts the magazine
 * down; at zero repick asks AILevelBasic to reload, and RepickCallBack refills it.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using PathologicalGames;



public class AIGun : BasicGun
{
    public AILevelBasic AilevelScript;
    /// <summary>
    /// Rounds left: set to BulletNumbers in Awake and RepickCallBack, and decremented by each
    /// counted shot; many alias properties below read and write it too.
    /// </summary>
    public int maxBullet;
    private float startTime;
    public GameObject shootEffectGameObject;
    Quaternion originalRotation;
    public ShootInfo shootInfo;
    public GameObject BulletPosObj;
    public bool isCanShoot;
    Quaternion realRotation;
    /// <summary>
    /// Muzzle object for the counted shots: their ray and tracer start at its position.
    /// </summary>
    public GameObject gentyEffect;
    public float moveSpeed = 0.5f;
    float currentReScale = 0f;
    float currentRePosition = 0f;
    public GameObject junZhongObj;
    public BarrierInfo barrierInfo;
    /// <summary>
    /// Scratch values shared by all shot methods; each shot overwrites them instead of using
    /// locals.
    /// </summary>
    AIFakeBullet aifb;
    Vector3 pos;
    Transform trans;
    Transform parentbulletsTrans;
    Vector3 tplayerPos;
    Quaternion trot;
    Vector3 forward;
    /// <summary>
    /// 初始化射击信息
    /// </summary>
    public void Awake()
    {
        // Shooter and damage are copied into shootInfo only here, so a later change to ShootDamage
        // on the gun does not reach hits unless shootInfo itself is replaced.
        startTime = Time.time;
        shootInfo = new ShootInfo();
        shootInfo.shooter = shooter;
        shootInfo.ShootDamage = ShootDamage;
        maxBullet = BulletNumbers;
        // Requires an AILevelBasic on the same GameObject; the aim target is read from it once.
        AilevelScript = this.gameObject.GetComponent<AILevelBasic>();
        shootingPlayerPos = this.gameObject.GetComponent<AILevelBasic>().shootingPlayerPos;
        barrierInfo = new BarrierInfo();

    }
    /// <summary>
    /// Only asks AILevelBasic to reload: maxBullet changes only in RepickCallBack, so until that
    /// runs the count stays at zero.
    /// </summary>
    public void repick()
    {
        Debuger.Log("gun repick");
        AilevelScript.repick();
    }
    public void RepickCallBack()
    {
        maxBullet = BulletNumbers;
    }
    #region 射击
    /// <summary>
    /// Creates the ray.
    /// </summary>
    /// <param name="startPos">Start position.</param>
    /// <param name="forward">Forward.</param>
    public void createRay(Vector3 startPos, Vector3 forward, bool isBlankGun, out Vector3 hitPointer)
    {
        RaycastHit hitInfo;

        hitPointer = Vector3.zero;
        // Sets the bits of the Ememy and listhenLayer layers, then inverts the mask, so the ray
        // hits every layer except those two.
        LayerMask raymask = 1 << LayerMask.NameToLayer("Ememy") | 1 << LayerMask.NameToLayer("listhenLayer");
        raymask = ~raymask;
        // Range is 100 units; on a miss hitPointer stays Vector3.zero, which every caller reads as
        // "no hit".
        if (Physics.Raycast(startPos, forward, out hitInfo, 100f, raymask.value))
        {
            //子弹打中
            hitPointer = hitInfo.point;
            //敌人判定受到伤害
            if (hitInfo.collider.gameObject.tag == "PlayerBody")
            {
                // A blank shot still reports its hit point so a tracer can fly there, but sends no
                // OnHit and spawns no hit effect.
                if (isBlankGun)
                {
                    return;
                }
                // Sent to the root so any script on the player hierarchy can take it; every hit
                // passes the same shared shootInfo instance.
                hitInfo.transform.root.SendMessage("OnHit", shootInfo, SendMessageOptions.DontRequireReceiver);
                Quaternion hitRotat = Quaternion.Euler(hitInfo.transform.forward.normalized);
                // While the camera's fastCamera flag is on, the hit effect is skipped.
                if (CameraGeneralController.cgc.fastCamera)
                {
                }
                else
                {
                    GameObject be = (GameObject)Instantiate(shootEffectGameObject, hitInfo.point, hitRotat);
                    Destroy(be, 0.5f);
                }
            }
            // Barrier hit: runs for blank and real shots alike, so barrierInfo is filled either
            // way.
            if (hitInfo.collider.tag.CompareTo("shuinidun") == 0)
            {
                // barrierInfo is one reused object; each barrier hit overwrites its fields before
                // they are used.
                barrierInfo.hitInfo = hitInfo;
                barrierInfo.barrierHit = true;
                if (!isBlankGun)
                {
                    //敌人判定受到伤害
                    barrierInfo.demage = shootInfo.ShootDamage;
                    // Travels from the hit transform up through its parents, so a barrier script
                    // on any ancestor receives the damage.
                    hitInfo.transform.SendMessageUpwards("OnRayHit", barrierInfo, SendMessageOptions.DontRequireReceiver);
                }
                else {

                    // Blank shots record the hit with zero damage and send no message.
                    barrierInfo.demage = 0;
                }
            }
        }
    }
    //缠身的射击
    public void FakeShoot()
    {
        // An empty magazine triggers a reload request before the count is checked again below.
        if (maxBullet == 0)
        {
            Debuger.Log("换子弹");
            repick();
        }
        // Only a positive count fires; if the reload has not refilled maxBullet by now, this call
        // fires nothing.
        if (maxBullet > 0)
        {
            //子弹发射
            tplayerPos = shootingPlayerPos.position - gentyEffect.transform.position;
            trot = Quaternion.LookRotation(tplayerPos);
            forward = trot * Vector3.forward;
            createRay(gentyEffect.transform.position, forward, true, out pos);
            // A tracer is spawned only when the ray hit something.
            if (pos != Vector3.zero)
            {
                trans = PoolManager.Pools["EeffectPool"].Spawn("AIFakeBullet");
                trans.position = gentyEffect.transform.position;
                //子弹路径
                aifb = trans.GetComponent<AIFakeBullet>();
                // Scatters the tracer's end point: x by up to 0.4 either way and y from 0.1 down
                // to 0.2 up, e.g. a hit at (2,1,5) may become (2.3,1.15,5).
                pos.x += UnityEngine.Random.Range(-0.4f, 0.4f);
                pos.y += UnityEngine.Random.Range(-0.1f, 0.2f);
                aifb.go(pos);
            }

            // Counted and sounded even when the ray missed and no tracer was spawned.
            maxBullet--;
            PlayGunSound();
        }
    }
    //缠身的射击 控制生成即将射击的对象  
    public void FakeShoot(GameObject gameObject)
    {
        // Aims from the given object instead of the muzzle, with no magazine check and no count
        // change.
        tplayerPos = shootingPlayerPos.position - gameObject.transform.position;
        trot = Quaternion.LookRotation(tplayerPos);
        forward = trot * Vector3.forward;
        createRay(gameObject.transform.position, forward, true, out pos);
        if (pos != Vector3.zero)
        {
            trans = PoolManager.Pools["EeffectPool"].Spawn("AIFakeBullet");
            trans.position = gameObject.transform.position;
            //子弹路径
            aifb = trans.GetComponent<AIFakeBullet>();
            pos.x += UnityEngine.Random.Range(-0.4f, 0.4f);
            pos.y += UnityEngine.Random.Range(-0.1f, 0.2f);
            // The two-argument go builds a fresh tween table; its second argument is not read.
            aifb.go(pos,0);
        }
        PlayGunSound();
    }
    //播放射击音效
    void PlayGunSound(int type=0)
    {
        // Without an AudioManger instance no sound is played or stopped.
        if (AudioManger.instance == null)
        {
            return;
        }
        //z正常射击声音
        AILevelBasic script = this.transform.GetComponent<AILevelBasic>();
        // No AILevelBasic on this object, or one with blood at or below zero, stops the gun audio
        // instead of playing a shot.
        if (script == null)
        {
            AudioManger.instance.StopGeneAudio(gameObject);
            return;
        }
        if (script != null && script.blood <= 0)
        {
            AudioManger.instance.StopGeneAudio(gameObject);
            return;
        }
        //不同枪械播放不同的音效
        string gunSoundName = AudioCfg.Gun.piupiu;
        // Type 3 (sniper shot) selects the second clip; every other type uses the default one.
        if (type == 3) {
            gunSoundName = AudioCfg.Gun.pupupu;
        }
        AudioManger.instance.PlayGeneAudio(gameObject, gunSoundName, false, true);
    }
    public void StopGunSound()
    {
        if (AudioManger.instance != null)
        {
            AudioManger.instance.StopGeneAudio(gameObject);
        }
    }
    //真正的射击
    public void RealShoot(int fbCount=1)
    {
        if (maxBullet == 0)
        {
            Debuger.Log("换子弹");
            repick();
        }
        if (maxBullet > 0)
        {
            tplayerPos = shootingPlayerPos.position - gentyEffect.transform.position;
            trot = Quaternion.LookRotation(tplayerPos);
            forward = trot * Vector3.forward;
            createRay(gentyEffect.transform.position, forward, false, out pos);
            if (pos != Vector3.zero)
            {
                // fbCount 3 spawns the sniper bullet prefab, which must also carry an AIFakeBullet
                // because go is called on it below.
                if (fbCount == 3)
                {
                    trans = PoolManager.Pools["EeffectPool"].Spawn("AISniperBullet");
                    PlayGunSound(3);

                }
                else
                {
                    trans = PoolManager.Pools["EeffectPool"].Spawn("AIFakeBullet");
                    PlayGunSound();

                }
                trans.position = gentyEffect.transform.position;
                aifb = trans.GetComponent<AIFakeBullet>();
                // Real tracers get no scatter and land on the exact hit point; a miss spawns
                // nothing and plays no sound but still uses a round.
                aifb.go(pos);
            }
            maxBullet--;
        }
    }

    //真正的射击  参数是射击对象  用于射击镜头
    public void RealShoot(GameObject gameObject)
    {
        // Damage only: no magazine check, no count change and no tracer.
        tplayerPos = shootingPlayerPos.position - gameObject.transform.position;
        trot = Quaternion.LookRotation(tplayerPos);
        forward = trot * Vector3.forward;
        createRay(gameObject.transform.position, forward, false, out pos);
        PlayGunSound();
    }


    #endregion

    // The soldiers' names for the rounds left and the shot info
    public int curRoundBulletNumber { get { return maxBullet; } set { maxBullet = value; } }
    /// <summary>
    /// Every one of these names reads and writes maxBullet, so setting any of them refills or
    /// empties the same magazine.
    /// </summary>
    public int totalBulletNumbers { get { return maxBullet; } set { maxBullet = value; } }
    public int TotalBulletNumber { get { return maxBullet; } set { maxBullet = value; } }
    public ShootInfo tempshootinfo { get { return shootInfo; } set { shootInfo = value; } }
    public ShootInfo myINT { get { return shootInfo; } set { shootInfo = value; } }



    // The bosses' names for the magazine, shot info, barrier info and target
    public int CurBulletNumbers { get { return maxBullet; } set { maxBullet = value; } }
    /// <summary>
    /// m_n_BulletCount is the same maxBullet counter; m_st_ShootInfo and m_st_BarrierInfo swap the
    /// shared objects that createRay sends.
    /// </summary>
    public int m_n_BulletCount { get { return maxBullet; } set { maxBullet = value; } }
    public ShootInfo m_st_ShootInfo { get { return shootInfo; } set { shootInfo = value; } }
    public BarrierInfo m_st_BarrierInfo { get { return barrierInfo; } set { barrierInfo = value; } }
    /// <summary>
    /// Both names set shootingPlayerPos, which retargets every later shot.
    /// </summary>
    public Transform shootTarget { get { return shootingPlayerPos; } set { shootingPlayerPos = value; } }
    public Transform target { get { return shootingPlayerPos; } set { shootingPlayerPos = value; } }
}
/// <summary>
/// Inspector settings for a gun; AIGun reads shooter, ShootDamage, BulletNumbers and
/// shootingPlayerPos from here.
/// </summary>
public abstract class BasicGun : MonoBehaviour
{
    /// <summary>
    /// 枪杆
    /// </summary>
    public GameObject shooter;
    /// <summary>
    /// 枪械伤害
    /// </summary>
    public float ShootDamage;
    /// <summary>
    /// 射速
    /// </summary>
    public float ShootColdTime;
    /// <summary>
    /// 弹匣
    /// </summary>
    public int BulletNumbers;
    /// <summary>
    /// 枪械后座力
    /// </summary>
    public float ShootRecoilSpeed;
    /// <summary>
    /// 最大后座力
    /// </summary>
    public float ShootMaxRecoilRange;
    /// <summary>
    /// 相机震动脚本
    /// </summary>
    public cameraLongShake CLM;
    /// <summary>
    /// 射击目标位置
    /// </summary>
    public Transform shootingPlayerPos;
    /// <summary>
    /// 是否使用中
    /// </summary>
    public bool IsUsed;
}
#region 有关射击数据ShootInfo结构
//--------------------枪类射击信息数据为预留接口---------------------
/// <summary>
/// 射击信息接口
/// </summary>
public class ShootInfo
{
    /// <summary>
    /// 射击载体
    /// </summary>
    public GameObject shooter;
    /// <summary>
    /// 造成伤害数值
    /// </summary>
    public float ShootDamage;

    /// <summary>
    /// 造成伤害类型（斩击、穿刺、打击）
    /// 何种形式攻击
    /// </summary>
    public int damageType;
    /// <summary>
    /// 通过速度造成伤害类型（枪类、投掷物类）
    /// 伤害值计算类型
    /// </summary>
    public int  speedType;        
    /// <summary>
    /// 落地后瞬间速度（投掷物类）
    /// 投掷物落地瞬间速度
    /// </summary>
    public Vector3 directSpeed;
    /// <summary>
    /// 落地后摩擦速度（投掷物类）
    /// 落地后摩擦速度
    /// </summary>
    public Vector3 curSpeed;
    /// <summary>
    /// 剔除子弹命中敌人特效
    /// </summary>
    public bool skipGunOnEnemyEffect;
    /// <summary>
    /// 剔除子弹击中水泥后特效
    /// </summary>
    public bool skipGunOnBarrierEffect = true;
    /// <summary>
    /// 剔除与敌人碰撞音效
    /// </summary>
    public bool skipSoundOnEnemy = true;
    /// <summary>
    /// 不产生击中部位弹洞效果
    /// </summary>
    public bool skipHitPartNameEffect;
    /// <summary>
    /// 不播放打到玩家的效果
    /// </summary>
    public bool skipHitHeroEffect;
    public bool optionFlagA;
    public bool optionFlagB;

    // 其他脚本对同一数据的叫法
    public GameObject to { get { return shooter; } set { shooter = value; } }
    public GameObject owner { get { return shooter; } set { shooter = value; } }
    public GameObject from { get { return shooter; } set { shooter = value; } }
    public GameObject sender { get { return shooter; } set { shooter = value; } }
    public GameObject byWho { get { return shooter; } set { shooter = value; } }
    public float damage { get { return ShootDamage; } set { ShootDamage = value; } }
    public float hp { get { return ShootDamage; } set { ShootDamage = value; } }
    public float hurt { get { return ShootDamage; } set { ShootDamage = value; } }
    public float playerLoss { get { return ShootDamage; } set { ShootDamage = value; } }
    public int Kind { get { return damageType; } set { damageType = value; } }
    public int WeaponTye { get { return damageType; } set { damageType = value; } }
    public int weaponSlot { get { return damageType; } set { damageType = value; } }
    public int shootType { get { return damageType; } set { damageType = value; } }
    public int bulletKind { get { return damageType; } set { damageType = value; } }
    /// <summary>
    /// These, like isCri and the head aliases below, all share isArrowHit: marking a headshot also
    /// marks it under every other name.
    /// </summary>
    public bool isHeadDead { get { return isArrowHit; } set { isArrowHit = value; } }
    public bool isHeadShot { get { return isArrowHit; } set { isArrowHit = value; } }
    public bool ShowDamageLabel { get { return ShowDienum; } set { ShowDienum = value; } }
    public bool showCritical { get { return isCriEffect; } set { isCriEffect = value; } }
    public int bType { get { return hurtType; } set { hurtType = value; } }
    public int beBulletType { get { return hurtType; } set { hurtType = value; } }
    public int shootPoint { get { return hitPartId; } set { hitPartId = value; } }
    public bool isCri { get { return isArrowHit; } set { isArrowHit = value; } }
    /// <summary>
    /// hitPt and later HitPoint, hit_point and pos all store EnemyDead.
    /// </summary>
    public Vector3 hitPt { get { return EnemyDead; } set { EnemyDead = value; } }
    public Vector3 Dir { get { return arrowHitDir; } set { arrowHitDir = value; } }
    /// <summary>
    /// 爆头
    /// </summary>
    public bool isArrowHit;
    /// <summary>
    /// 是否显示伤害数字
    /// </summary>
    public bool ShowDienum = true;
    /// <summary>
    /// 暴击效果
    /// </summary>
    public bool isCriEffect;
    /// <summary>
    /// 伤害来源类型（4 爆炸，5 陷阱等按最大血量比例的伤害）
    /// </summary>
    public int hurtType;
    /// <summary>
    /// 击中部位
    /// </summary>
    public int hitPartId;
    /// <summary>
    /// 击杀时的位置与方向（血花特效）
    /// </summary>
    public Vector3 EnemyDead;
    /// <summary>
    /// Read and written also through Dir, NormalDir, hit_dir and dir.
    /// </summary>
    public Vector3 arrowHitDir;
    public int passGate;
    public GameObject sameKillTarget;
    public bool isSameAiKind;
    public bool isPrimary { get { return isSameAiKind; } set { isSameAiKind = value; } } // AIFactory's gold-stage name for the player's kill
    public bool isCameraBulletShoot;
    public bool isSuperShooter;
    public bool kill_target;
    public bool focusHit;
    public bool leftHand;
    public bool preHit;
    // 玩家自动枪写入的射击信息
    public int pushOriginType;
    public int nMoveType;
    public bool isAutoGun;

    // The soldiers' and hostage's names for the kill kind, hit, dead, headshot and always-react flags, damage, shooter and hit part
    public int index { get { return damageType; } set { damageType = value; } }
    public int weaponID { get { return damageType; } set { damageType = value; } }
    public int judge { get { return damageType; } set { damageType = value; } }
    public int key { get { return damageType; } set { damageType = value; } }
    public bool isEffect { get { return focusHit; } set { focusHit = value; } }
    public bool hited { get { return focusHit; } set { focusHit = value; } }
    public bool hitEffect { get { return focusHit; } set { focusHit = value; } }
    /// <summary>
    /// All four dead names, and isKill, dead, AIdead and burnOff below, share kill_target.
    /// </summary>
    public bool isDead { get { return kill_target; } set { kill_target = value; } }
    public bool isAIDead { get { return kill_target; } set { kill_target = value; } }
    public bool isdead { get { return kill_target; } set { kill_target = value; } }
    public bool aiIsdie { get { return kill_target; } set { kill_target = value; } }
    public bool iSheadShoot { get { return isArrowHit; } set { isArrowHit = value; } }
    public bool isHeadshot { get { return isArrowHit; } set { isArrowHit = value; } }
    public bool head { get { return isArrowHit; } set { isArrowHit = value; } }
    public bool isHitHead { get { return isArrowHit; } set { isArrowHit = value; } }
    /// <summary>
    /// These four names share the isSuperShooter flag.
    /// </summary>
    public bool bAwlay { get { return isSuperShooter; } set { isSuperShooter = value; } }
    public bool isDull { get { return isSuperShooter; } set { isSuperShooter = value; } }
    public bool isShotGrenade { get { return isSuperShooter; } set { isSuperShooter = value; } }
    public bool isBird { get { return isSuperShooter; } set { isSuperShooter = value; } }
    public float damageNumber { get { return ShootDamage; } set { ShootDamage = value; } }
    /// <summary>
    /// Converts between Transform and GameObject; null maps to null both ways.
    /// </summary>
    public Transform toTransform { get { return shooter == null ? null : shooter.transform; } set { shooter = value == null ? null : value.gameObject; } }
    public int shootPart { get { return hitPartId; } set { hitPartId = value; } }

    // The laser's and the sniper's names for the same fields
    public GameObject Origin { get { return shooter; } set { shooter = value; } }
    public bool iscrit { get { return isArrowHit; } set { isArrowHit = value; } }
    public bool isHeadShoot { get { return isArrowHit; } set { isArrowHit = value; } }
    public bool isGun { get { return isAutoGun; } set { isAutoGun = value; } }
    public Vector3 HitPoint { get { return EnemyDead; } set { EnemyDead = value; } }
    public Vector3 hit_point { get { return EnemyDead; } set { EnemyDead = value; } }
    public Vector3 NormalDir { get { return arrowHitDir; } set { arrowHitDir = value; } }
    public Vector3 hit_dir { get { return arrowHitDir; } set { arrowHitDir = value; } }
    public int animType { get { return pushOriginType; } set { pushOriginType = value; } }
    public bool isShowBlood { get { return ShowDienum; } set { ShowDienum = value; } }
    // The dog's, bomber's, animals' and bosses' names for the same data
    public float Damage { get { return ShootDamage; } set { ShootDamage = value; } }
    public GameObject Shooter { get { return shooter; } set { shooter = value; } }
    public GameObject go { get { return shooter; } set { shooter = value; } }
    public int type { get { return damageType; } set { damageType = value; } }
    public Vector3 pos { get { return EnemyDead; } set { EnemyDead = value; } }
    public Vector3 dir { get { return arrowHitDir; } set { arrowHitDir = value; } }
    public bool crit { get { return isCriEffect; } set { isCriEffect = value; } }
    public bool burnOff { get { return kill_target; } set { kill_target = value; } }
    public bool isKill { get { return kill_target; } set { kill_target = value; } }
    public bool dead { get { return kill_target; } set { kill_target = value; } }
    public bool AIdead { get { return kill_target; } set { kill_target = value; } }
    public bool Head { get { return isArrowHit; } set { isArrowHit = value; } }
    /// <summary>
    /// hurtValue stores hitPartId, the hit part, not a damage amount.
    /// </summary>
    public int hurtValue { get { return hitPartId; } set { hitPartId = value; } }
    public int bodypart { get { return hitPartId; } set { hitPartId = value; } }
    public ATKKind mKind;
    public bool IsBoss;
}
#endregion
#region AI用假子弹
/// <summary>
/// AI针对玩家射击的时候用于模拟子弹, 为假子弹模块
/// </summary>
public class AIFakeBullet : BasicBullet
{
    bool canMove;
    Transform trans;
    public GameObject target;
    public Vector3 targetPostion;
    SpawnPool spawnGameobjectPool;
    public ShootInfo shootIF;
    /// <summary>
    /// go(pos) reuses this table, so onceShakeCallback must clear it before the next go(pos);
    /// otherwise Hashtable.Add throws on the duplicate keys.
    /// </summary>
    Hashtable ht;
    void OnDespawned()
    {

    }
    /// <summary>
    /// Caches the transform each time the pool hands this bullet out.
    /// </summary>
    void OnSpawned()
    {
        trans = this.transform;
    }

    /// <summary>
    /// Runs when the iTween move ends: clears the table, then despawns after half a second.
    /// </summary>
    public void onceShakeCallback()
    {
        ht.Clear();
        StartCoroutine(WaitAndRecycle(0.5f));
    }
    /// <summary>
    /// The parameter is a delay in seconds; the bullet goes back to the EeffectPool pool.
    /// </summary>
    IEnumerator WaitAndRecycle(float speed)
    {
        yield return new WaitForSeconds(speed);
        PoolManager.Pools["EeffectPool"].Despawn(this.transform);
    }
    public float speed = 3f;
    /// <summary>
    /// iTween derives the duration from distance over speed, e.g. a hit 6 units away at speed 3
    /// takes 2 seconds.
    /// </summary>
    public void go(Vector3 pos)
    {
        if (ht == null)
        {
            ht = new Hashtable();
        }
        ht.Add("speed", speed);
        ht.Add("position", pos);
        ht.Add("easeType", iTween.EaseType.linear);
        ht.Add("looktarget", pos);
        ht.Add("oncomplete", "onceShakeCallback");
        iTween.MoveTo(gameObject, ht);
        // Integer Range returns 1 to 99, so values 96 to 99 play the fly-by sound, 4 chances in
        // 99.
        float ran = UnityEngine.Random.Range(1, 100);
        if (ran>95)
        {
            if (AudioManger.instance == null)
            {
                return;
            }
            AudioManger.instance.PlayGeneAudio(this.gameObject, AudioCfg.EventSount.fire_AIfeibei, false, false);
        }
        return;


    }
    public void go(Vector3 pos, float a)
    {
        // A new table each call, so this overload has no order rule with onceShakeCallback.
        ht = new Hashtable();
        ht.Add("speed", speed);
        ht.Add("position", pos);
        ht.Add("easeType", iTween.EaseType.linear);
        ht.Add("looktarget", pos);
        ht.Add("oncomplete", "onceShakeCallback");
        iTween.MoveTo(gameObject, ht);
        float ran = UnityEngine.Random.Range(1, 100);
        if (ran > 95)
        {
            if (AudioManger.instance == null)
            {
                return;
            }
            AudioManger.instance.PlayGeneAudio(this.gameObject, AudioCfg.EventSount.fire_AIfeibei, false, false);
        }
        return;
    }
}
#endregion
