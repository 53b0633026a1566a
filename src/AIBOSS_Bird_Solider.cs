/*
 * Boss enemy logic that loads its gun, health, shield and three attack distances from its config
 * data, redraws its health bar each frame, and applies hit damage until it dies. Awake must run
 * first so that mGun exists before readAIData copies values into it, and my_data must be set
 * before readAIData is called.
 */
using UnityEngine;

public class AIBOSS_Bird_Solider : AILevelBasic
{
    public AIGun mGun;

    private bool hasThinkOfPlayer;

    public float MainAttackingDis;

    public float RangeAttackingDis;

    public float MeleeAttackingDis;

    public void Awake()
    {
        this.mGun = gameObject.GetComponent<AIGun>();
        this.shootingPlayerPos = GameObject.FindGameObjectWithTag("PlayerBody").transform;
        this.nowRunPostion = Vector3.zero;
        // All 20 run-point slots are filled with new objects here, so later code can index any of
        // them without a null check.
        this.m_run_position = new AIRunPoint[20];

        for (int i = 0; i < 20; i++)
        {
            this.m_run_position[i] = new AIRunPoint();
        }
    }

    private void Update()
    {
        float p = 100f;

        if (this.my_data != null)
        {
            // The bar gets the share of starting health left, because readAIData sets blood equal
            // to _battlePara; for example, 50 left of 200 gives 0.25. If my_data is null, the
            // value stays at 100.
            p = this.blood / this.my_data._battlePara;
        }
        if (this.bloodBar != null)
        {
            if (this.blood >= 0)
            {
                this.bloodBar.updateRefresh(this.bloodPos.position, p, (int)this.AILevel);
            }
        }
    }

    public override void readAIData()
    {
        // Both the magazine size and the current count start from the same config value.
        this.mGun.BulletNumbers = (int)this.my_data.crrentBullet;
        this.mGun.CurBulletNumbers = (int)my_data.crrentBullet;
        this.mGun.shootInfo.damage = my_data.ChongZhuang;
        this.mGun.ShootColdTime = this.my_data.CoolDown;
        this.blood = this.my_data._battlePara;
        this.MainAttackingDis = this.my_data.ChongzhuangSpeed;
        this.RangeAttackingDis = this.my_data.isWiggling;
        this.MeleeAttackingDis = this.my_data.isPressure;
        this.bullets = (int)this.my_data.crrentBullet;
        this.HuDun = (int)this.my_data.enemyid;
    }

    public void OnHit(ShootInfo info)
    {
        // AIStart is set when health reaches zero, so any hit after death is ignored.
        if (this.AIStart)
        {
            return;
        }
        this.blood -= info.damage;

        this.OnHitEffect();
        LevelAcount.RecordHurtBoss(info.hurtValue);
        if (this.blood <= 0f)
        {
            this.AIStart = true;
            info.isKill = true;
            this.delBloodBar();
            this.isRemove = true;
        }
        else
        {
            if (!this.hasThinkOfPlayer)
            {
                this.hasThinkOfPlayer = true;
            }
        }
    }

    // 尾巴、激光碰撞盒的伤害（预制体上设置）和护盾值
    public float TailBoxDamage;
    public float LaserBoxDamage;
    /// <summary>
    /// Set from config in readAIData.
    /// </summary>
    public int HuDun;
}
