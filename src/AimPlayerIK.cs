/*
 * Pulls the right hand's IK goal to the Player object's position and rotation while isIK is true,
 * and drops both IK weights to zero when Player is unset so the animated pose is kept.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]

public class AimPlayerIK : MonoBehaviour
{

    private Animator anim;

    public bool isIK = false;

    public GameObject Player;

    void Start()
    {
        anim = GetComponent<Animator>();
    }
    void Update()
    {
    }

    /// <summary>
    /// Unity calls this only for layers that have IK Pass enabled.
    /// </summary>
    void OnAnimatorIK()
    {
        if (anim && isIK)
        {
            anim.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
            anim.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);

            if (Player != null)
            {
                anim.SetIKPosition(AvatarIKGoal.RightHand, Player.transform.position);
                anim.SetIKRotation(AvatarIKGoal.RightHand, Player.transform.rotation);
            }
            else
            {
                anim.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
                anim.SetIKRotationWeight(AvatarIKGoal.RightHand, 0);
            }




        }
    }
}
