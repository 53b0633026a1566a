/*
 * Carries one ray hit against cover: the RaycastHit, a damage amount and a side flag, all read by
 * BarrierCtrol.OnRayHit. Every other property is only an alias for one of these three fields, so
 * setting hitRay and then reading raycastHit returns the same value.
 */
using UnityEngine;

public class BarrierInfo
{
    public RaycastHit raycastHit;
    public float hurt;
    /// <summary>
    /// BarrierCtrol lets a true value through only on cover marked isPropFriendly.
    /// </summary>
    public bool isEnemy;

    // 敌人枪械的叫法
    public RaycastHit hitInfo { get { return raycastHit; } set { raycastHit = value; } }
    public float demage { get { return hurt; } set { hurt = value; } }
    public bool barrierHit { get { return isEnemy; } set { isEnemy = value; } }
    // 玩家枪械的叫法
    public RaycastHit hitRay { get { return raycastHit; } set { raycastHit = value; } }
    public float damage { get { return hurt; } set { hurt = value; } }
    public bool isRepel { get { return isEnemy; } set { isEnemy = value; } }
    // The laser's and the sniper's names
    public RaycastHit HitObject { get { return raycastHit; } set { raycastHit = value; } }
    public bool initBarrier { get { return isEnemy; } set { isEnemy = value; } }
    public bool isHitCarSpeedDown { get { return isEnemy; } set { isEnemy = value; } }
    // 鸟BOSS尾巴、激光的叫法
    public RaycastHit hitRaycast { get { return raycastHit; } set { raycastHit = value; } }
    public float damagePoint { get { return hurt; } set { hurt = value; } }
    public bool knockedhitTargetBarrier { get { return isEnemy; } set { isEnemy = value; } }
}
