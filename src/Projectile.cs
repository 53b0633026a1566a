/*
 * A thrown explosive that flies to a point with iTween and then explodes. go() detaches it and
 * tweens it linearly to the target over one second; iTween then calls onceShakeCallback, which
 * runs the explosion. The explosion spawns an effect with a sound and collects colliders within
 * boobRadius. It sends OnHit with a shared ShootInfo, picking targets by whether an enemy or the
 * player fired it, then destroys the projectile. AdjustDemageValue replaces the base damage per
 * target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Projectile : MonoBehaviour
{

    public float speed = 1.0f;
    public float boobRadius = 5.0f;
    public GameObject bombEfeect;
    public GameObject dirty;
    public float damager = 1.0f;

    Transform thisTransform;
    public GameObject mBloodEffect;
    public GameObject mTarget;
    // 发射者：各脚本的叫法
    public GameObject owner { get { return mTarget; } set { mTarget = value; } }
    public GameObject Shooter { get { return mTarget; } set { mTarget = value; } }
    public GameObject shooter { get { return mTarget; } set { mTarget = value; } }
    private ShootInfo mShootInfo;
    public bool isEnmey = false;
    private Hashtable mh = null;
    public GameObject smoke;
    private int birdValue;

    void Start()
    {
        mShootInfo = new ShootInfo();
        thisTransform = transform;

        mh = new Hashtable();
        // damager is taken from the player's attack stat, so the inspector value is replaced once
        // Start runs.
        damager = PlayerDataManager.Instance.playerInfoBasicEx.physical_attackDamage;
    }

    public void go(Vector3 startPos, bool isHeightTarget)
    {
        transform.parent = null;
        // go can run before Start, so the table is created here when needed.
        if (mh == null)
        {
            mh = new Hashtable();
        }
        mh.Clear();
        mh.Add("time", 1);
        if (isHeightTarget)
        {
            mh.Add("position", startPos + new Vector3(0, -0.5f, 0));
            mh.Add("looktarget", startPos + new Vector3(0, -0.5f, 0));
        }
        else
        {
            mh.Add("position", startPos);
            mh.Add("looktarget", startPos);
        }

        mh.Add("oncomplete", "onceShakeCallback");
        mh.Add("easeType", iTween.EaseType.linear);
        iTween.MoveTo(gameObject, mh);
    }

    public void onceShakeCallback()
    {
        goWithNoGra();
    }

    private void goWithNoGra()
    {
        // In guide task state 39, damage and radius are raised to 10000 and 20.
        if (GuiderManager.TaskState == 39) {
            damager = 10000;
            boobRadius = 20;
        }
        GameObject _effext = Instantiate(bombEfeect, transform.position, Quaternion.identity) as GameObject;
        if (AudioManger.Instance != null) {
            // Playing the sound on the spawned effect keeps it separate from this object, which is
            // destroyed at the end of the explosion.
            AudioManger.Instance.PlayGeneAudio(_effext, AudioCfg.SystemAlarm.RpgBomb, false, false, 1.0f);
        }
        Collider[] cols = Physics.OverlapSphere(transform.position, boobRadius);

        mShootInfo.shootPoint = 4;
        mShootInfo.shootType = 4;
        mShootInfo.from = gameObject;
        // Base damage is damager times 1.25; for example, 8 gives 10. from is set twice, and
        // mTarget is the value that stays.
        mShootInfo.damage = damager / 2 * 2.5f;
        mShootInfo.from = mTarget;
        mShootInfo.isSameAiKind = !isEnmey;
        birdValue = 0;
        // mShootInfo is shared across targets, so its damage is reset for each collider.
        HashSet<Transform> hitRoots = new HashSet<Transform>();
        foreach (Collider collider in cols)
        {
            mShootInfo.damage = damager / 2 * 2.5f;
            if (isEnmey)
            {
                // HashSet.Add returns false for a root that was already hit, so a player with
                // several PlayerBody colliders takes the blast once.
                if (collider.tag.Equals("PlayerBody") && hitRoots.Add(collider.transform.root))
                {
                    AdjustDemageValue(collider, mShootInfo);//模糊伤害计算
                    collider.transform.root.SendMessage("OnHit", mShootInfo, SendMessageOptions.DontRequireReceiver);
                    if (!PlayerState.Instance.isGodMode) {
                        if (isEnmey) {
                            PlayerState.Instance.ColideShake = true;
                        }                  
                    }
                    
                }
            }
            else
            {
                // Player-fired blasts hit every collider named ColliderBody, with no per-root
                // check.
                if (collider.name.Equals("ColliderBody"))
                {
                    AdjustDemageValue(collider, mShootInfo);//模糊伤害计算
                    collider.transform.root.SendMessage("OnHit", mShootInfo, SendMessageOptions.DontRequireReceiver);
                }
                if (collider.tag.Contains("Bird"))
                {
                    // birdValue counts Bird-tagged colliders, and only the first one in this
                    // explosion receives OnHit.
                    birdValue++;
                    if (birdValue == 1)
                    collider.transform.root.SendMessage("OnHit", mShootInfo, SendMessageOptions.DontRequireReceiver);
                }
            }

        }        
        Destroy(gameObject);
    }
    /// <summary>
    /// 调节敌人伤害计算
    /// </summary>
    private void AdjustDemageValue(Collider cols,ShootInfo mShootInfo) {
        // A PlayerControl root takes 55% of PlayerDefense; for example, 100 gives 55.
        PlayerControl playerControl = cols.transform.root.GetComponent<PlayerControl>();
        if (playerControl != null)  //aCol为PlayerControl
        {
            float xishu =PlayerDataManager.Instance .attributeInfo .PlayerDefense ;
            mShootInfo.damage =xishu * 0.55f  ;
        }
        // If the root also has AILevelBasic with data, this result replaces the PlayerControl one.
        AILevelBasic ai = cols.transform.root.GetComponent<AILevelBasic>();
        if (ai != null)
        {  
            if (ai.my_data != null)
            {
                float dhp = ai.my_data.maxHp;
                float baifenbi;
                // The base is 10% of maxHp when AIKind is 14, and 80% otherwise.
                if (ai.AIKind == 14.0f)
                {
                    baifenbi = 0.1f;
                }
                else
                {
                    baifenbi = 0.8f;
                }
                
                mShootInfo.damage = (dhp * baifenbi);
               
                // Random.Range on ints excludes 5, so the factor is -5 to 4. Example: maxHp 1000,
                // AIKind other than 14, FireRange 10 gives a base of 800 and xishu1 of 80 times
                // the factor. The result is 720 plus xishu1, so 320 to 1040.
                float xishu1 = mShootInfo.damage * ai.my_data.FireRange * 0.01f * UnityEngine.Random.Range(-5,5);
                // Base is scaled by 1 minus FireRange percent and the result truncated to a whole number.
                mShootInfo.damage = (int)((mShootInfo.damage * (1 - ai.my_data.FireRange * 0.01f)) + xishu1);
            }
        }
    }
}
