/// <summary>
/// 一条AI数据
/// </summary>
public class AIData
{
    /// <summary>
    /// type and level are read as whole numbers by AIDataManager, and together they form its lookup
    /// key.
    /// </summary>
    public float type;
    public float level;
    /// <summary>
    /// blood, maxHp, AIBlood, HP, hp_max and _battlePara all read and write this one field, so
    /// setting blood to 30 also makes maxHp 30.
    /// </summary>
    public float hp;
    public float def;
    public float dmg;
    public float crit;
    public float chuantou;
    /// <summary>
    /// Also read and written through bullet, inClip, AIBulletNumbers, mBullet, bulletConut and
    /// crrentBullet.
    /// </summary>
    public float danjia;
    /// <summary>
    /// AIDog picks one of these three at random and, after a bite, waits that value times cd_skill.
    /// </summary>
    public float att_time1;
    public float att_time2;
    public float att_time3;
    /// <summary>
    /// Also exposed as fireRate, AIShootColdTime, shootSpace, shootColdTime and CoolDown.
    /// </summary>
    public float att_jiange1;
    public float aim_time1;
    public float aim_time2;
    public float change_cd;
    /// <summary>
    /// AIDog divides 1 by this value to get the minimum gap between bites; at 0 the float division
    /// yields infinity, and no bite ever lands.
    /// </summary>
    public float att_speed;
    public float hit;
    /// <summary>
    /// Multiplied by the chosen att_time value; for example, 2 × 1.5 gives a pause of 3 seconds.
    /// </summary>
    public float cd_skill;
    /// <summary>
    /// Shared by moveSpeed, SubAITime, AIPassbyAnimSpeed and movingSpeed.
    /// </summary>
    public float move_speed;
    public float drop_coin;
    public float reduction_juji;
    public float reduction_jiguang;
    public float reduction_nu;

    // 其他脚本对同一列的叫法
    public float blood { get { return hp; } set { hp = value; } }
    public float maxHp { get { return hp; } set { hp = value; } }
    public float bullet { get { return danjia; } set { danjia = value; } }
    public float moveSpeed { get { return move_speed; } set { move_speed = value; } }
    public float attackSpeed { get { return att_time1; } set { att_time1 = value; } }
    public float moveTime { get { return att_time2; } set { att_time2 = value; } }
    public float userTime { get { return att_time3; } set { att_time3 = value; } }
    /// <summary>
    /// 爆炸伤害浮动比例、非弱点受击减免比例（表里没有这两列）
    /// </summary>
    public float offsets;
    public float FireRange { get { return offsets; } set { offsets = value; } }
    /// <summary>
    /// A separate field with no alias, and it is also left at 0 by the loader.
    /// </summary>
    public float noweakHitRate;

    /// <summary>
    /// The arguments are positional and all float, so two swapped arguments still compile and land
    /// in the wrong columns; AIDataManager passes them in declaration order.
    /// </summary>
    public void set(float type, float level, float hp, float def, float dmg, float crit, float chuantou, float danjia,
        float att_time1, float att_time2, float att_time3, float att_jiange1, float aim_time1, float aim_time2,
        float change_cd, float att_speed, float hit, float cd_skill, float move_speed, float drop_coin,
        float reduction_juji, float reduction_jiguang, float reduction_nu)
    {
        this.type = type;
        this.level = level;
        this.hp = hp;
        this.def = def;
        this.dmg = dmg;
        this.crit = crit;
        this.chuantou = chuantou;
        this.danjia = danjia;
        this.att_time1 = att_time1;
        this.att_time2 = att_time2;
        this.att_time3 = att_time3;
        this.att_jiange1 = att_jiange1;
        this.aim_time1 = aim_time1;
        this.aim_time2 = aim_time2;
        this.change_cd = change_cd;
        this.att_speed = att_speed;
        this.hit = hit;
        this.cd_skill = cd_skill;
        this.move_speed = move_speed;
        this.drop_coin = drop_coin;
        this.reduction_juji = reduction_juji;
        this.reduction_jiguang = reduction_jiguang;
        this.reduction_nu = reduction_nu;
    }

    // The soldiers' and hostage's names for the columns (a burst is att_speed shots a second, every (int)(att_speed*hit)-th one real; the hit rates are laid out as in AIBoom)
    public float inClip { get { return danjia; } set { danjia = value; } }
    public float AIBulletNumbers { get { return danjia; } set { danjia = value; } }
    /// <summary>
    /// AIDog's bite sends this value as the damage number.
    /// </summary>
    public float damage { get { return dmg; } set { dmg = value; } }
    public float AIShootPower { get { return dmg; } set { dmg = value; } }
    public float AIBlood { get { return hp; } set { hp = value; } }
    public float HP { get { return hp; } set { hp = value; } }
    public float SubAITime { get { return move_speed; } set { move_speed = value; } }
    public float AIPassbyAnimSpeed { get { return move_speed; } set { move_speed = value; } }
    public float aimTimeMin { get { return aim_time1; } set { aim_time1 = value; } }
    public float AI_Aim_Min_Time { get { return aim_time1; } set { aim_time1 = value; } }
    public float aimTimeMax { get { return aim_time2; } set { aim_time2 = value; } }
    public float AI_Aim_Max_Time { get { return aim_time2; } set { aim_time2 = value; } }
    public float spurtNum { get { return att_speed; } set { att_speed = value; } }
    public float AIShootPerSecondBullet { get { return att_speed; } set { att_speed = value; } }
    public float spurtRate { get { return hit; } set { hit = value; } }
    public float AIShootPerSecondBulletLerp { get { return hit; } set { hit = value; } }
    public float fireRate { get { return att_jiange1; } set { att_jiange1 = value; } }
    public float AIShootColdTime { get { return att_jiange1; } set { att_jiange1 = value; } }
    public float shootSpace { get { return att_jiange1; } set { att_jiange1 = value; } }
    public float fragAimTime { get { return att_time1; } set { att_time1 = value; } }
    public float SOSTime { get { return att_time1; } set { att_time1 = value; } }
    public float reduceHurt { get { return def; } set { def = value; } }
    /// <summary>
    /// headRate, bodyRate, legRate and armRate reuse drop_coin and the three reduction columns, in
    /// that order.
    /// </summary>
    public float headRate { get { return drop_coin; } set { drop_coin = value; } }
    public float bodyRate { get { return reduction_juji; } set { reduction_juji = value; } }
    public float legRate { get { return reduction_jiguang; } set { reduction_jiguang = value; } }
    public float armRate { get { return reduction_nu; } set { reduction_nu = value; } }
    // The dog's, bomber's, animals' and bosses' names for the same columns
    public float hp_max { get { return hp; } set { hp = value; } }
    public float _battlePara { get { return hp; } set { hp = value; } }
    public float mBullet { get { return danjia; } set { danjia = value; } }
    public float bulletConut { get { return danjia; } set { danjia = value; } }
    public float crrentBullet { get { return danjia; } set { danjia = value; } }
    public float bulletDamage { get { return dmg; } set { dmg = value; } }
    public float ChongZhuang { get { return dmg; } set { dmg = value; } }
    public float movingSpeed { get { return move_speed; } set { move_speed = value; } }
    /// <summary>
    /// Speed maps to offsets rather than to move_speed, so it always holds the same value as
    /// FireRange.
    /// </summary>
    public float Speed { get { return offsets; } set { offsets = value; } }
    public float attackBeginColdTime { get { return aim_time1; } set { aim_time1 = value; } }
    public float attackEndColdTime { get { return aim_time2; } set { aim_time2 = value; } }
    public float continuseShootBulletCount { get { return att_speed; } set { att_speed = value; } }
    public float fakeBulletRate { get { return hit; } set { hit = value; } }
    public float shootColdTime { get { return att_jiange1; } set { att_jiange1 = value; } }
    public float CoolDown { get { return att_jiange1; } set { att_jiange1 = value; } }
    /// <summary>
    /// 表里没有的列（动物、鸟BOSS读取）
    /// </summary>
    public float RunToOtherKind;
    public float ChongzhuangSpeed;
    public float isWiggling;
    public float isPressure;
    public float enemyid;
}
