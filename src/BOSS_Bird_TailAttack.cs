/*
 * Applies the bird boss's tail damage on collision: a shuinidun object gets an OnRayHit barrier
 * message built from a short upward raycast, and a PlayerBody's root gets OnHit with the boss's
 * TailBoxDamage.
 */
using UnityEngine;

public class BOSS_Bird_TailAttack : MonoBehaviour
{

    private AIBOSS_Bird_Solider boss;
    private ShootInfo shootInfo;
    private BarrierInfo barrierInfo;
    // Use this for initialization
    void Start()
    {
        // Needs the boss component on this object's root.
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
            // Casts 2 units upward from the obstacle; with no hit, no barrier message is sent.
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
            shootInfo.Damage = boss.TailBoxDamage;
            shootInfo.Shooter = transform.root.gameObject;
            // The player's root receives OnHit, with the boss root as Shooter.
            other.transform.root.SendMessage("OnHit", shootInfo, SendMessageOptions.DontRequireReceiver);
        }
    }
}
