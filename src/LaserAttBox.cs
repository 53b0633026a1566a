/*
 * Laser hit box for the bird boss: on collision it sends OnRayHit with a fixed 140000 damage to
 * shuinidun obstacles found by a 2-unit upward raycast, and OnHit with the boss's LaserBoxDamage
 * to the root of any PlayerBody.
 */
using UnityEngine;

public class LaserAttBox : MonoBehaviour
{

    private AIBOSS_Bird_Solider boss;
    private ShootInfo shootInfo;
    private BarrierInfo barrierInfo;
    // Use this for initialization
    void Start()
    {
        // Looked up once from the root in Start, so the box must sit under the boss.
        boss = transform.root.gameObject.GetComponent<AIBOSS_Bird_Solider>();
        shootInfo = new ShootInfo();
        barrierInfo = new BarrierInfo();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter(Collision other)
    {
        RaycastHit hitRay;
        if (other.transform.CompareTag("shuinidun"))
        {
            if (Physics.Raycast(other.transform.position, other.gameObject.transform.up, out hitRay, 2f))
            {
                barrierInfo.hitRaycast = hitRay;
                barrierInfo.damagePoint = 140000f;
                barrierInfo.knockedhitTargetBarrier = true;
                other.transform.SendMessageUpwards("OnRayHit", barrierInfo, SendMessageOptions.DontRequireReceiver);
            }
        }

        if (other.transform.CompareTag("PlayerBody"))
        {
            shootInfo.Damage = boss.LaserBoxDamage;
            shootInfo.Shooter = transform.root.gameObject;
            // The hit collider's root receives OnHit, and the boss root is named as Shooter.
            other.transform.root.SendMessage("OnHit", shootInfo, SendMessageOptions.DontRequireReceiver);
        }
    }
}
