/*
 * Walks a character along a list of run points and retires it after the last one. Each frame,
 * moveToTargetPostion turns the character toward the current point and sets the IsWalk animator
 * flag. Update then pushes the object forward by the animator's Speed parameter, so distance
 * covered comes from the animation. Coming within 0.5 units of a point records it in prePostion,
 * and on the next frame goToNextPos advances the index. Passing the final index reports a
 * TreatMonster death to father, and OnHit reports a separate death when blood runs out.
 */
using UnityEngine;

public class AIAnimal : AILevelBasic
{
    public float SpeedRate;

    private Animator anim;

    private Vector3 animal_preRotation = Vector3.zero;

    void Awake()
    {
        anim = transform.GetComponent<Animator>();
        pre_player_pos = Vector3.zero;
        tr = transform;
        nowRunPostion = Vector3.zero;
        // The path holds 20 slots, each pre-filled so later code can read RunPoint without a null
        // check.
        way = new AIRunPoint[20];
        for (int i = 0; i < 20; i++)
        {
            way[i] = new AIRunPoint();
        }

        isRemove = false;
    }

    // Update is called once per frame
    void Update()
    {
        moveToTargetPostion();

        if (anim && gameObject.activeSelf)
        {
            // For example, Speed 1, SpeedRate 2 and a 0.02 s frame move the object 0.04 units
            // along its facing.
            transform.position = transform.position + anim.GetFloat("Speed") * SpeedRate * Time.deltaTime * transform.forward;
        }
    }

    public void live()
    {
        glFuncion.Hide(gameObject, true);

        nowRunPostion_idx = 0;

        // Restarts the path at index 0; moveToTargetPostion stays idle until this target is
        // non-zero.
        nowRunPostion = way[nowRunPostion_idx].RunPoint;
    }

    public override void readAIData()
    {
        blood = my_data.HP;
        bullets = (int)my_data.mBullet;
        RunToOtherKind = my_data.RunToOtherKind;

    }

    void goToNextPos()
    {
        // With Way_Num 5, indices 0 to 4 are walked and this branch runs once index 4 has been
        // reached.
        if (nowRunPostion_idx >= Way_Num - 1)
        {
            // Reaching the end counts as a death: blood is zeroed and the death is reported to
            // father as TreatMonster before the object is deactivated.
            blood = 0;
            dead = true;
            isRemove = true;
            ShootInfo shootInfo = new ShootInfo();
            shootInfo.mKind = ATKKind.TreatMonster;
            father.AIdead(gameObject, shootInfo);


            gameObject.SetActive(false);

            delBloodBar();

            return;
        }


        nowRunPostion_idx++;
        nowRunPostion = way[nowRunPostion_idx].RunPoint;
    }

    void moveToTargetPostion()
    {
        // Vector3.zero doubles as "no target", so a run point placed exactly at the origin halts
        // the walk there.
        if (nowRunPostion == Vector3.zero)
        {
            return;
        }

        if (prePostion != nowRunPostion)
        {
            // Arrival only records the point; the advance happens on the following frame through
            // the else branch.
            if (Vector3.Distance(transform.position, nowRunPostion) < 0.5f)
            {
                prePostion = nowRunPostion;
            }

            anim.SetBool("IsWalk", true);

            Quaternion dstR =  Quaternion.LookRotation((nowRunPostion - transform.position).normalized);

            transform.rotation = Quaternion.Lerp(transform.rotation, dstR, Time.deltaTime * 10f);
        }
        else
        {
            goToNextPos();
        }
    }

    void move()
    {
        transform.rotation = Quaternion.LookRotation((nowRunPostion - transform.position).normalized);
    }

    public void OnHit(ShootInfo info)
    {
        // info.dead is cleared before any check, so it reads false after every hit this receives,
        // even on an animal that is already dead.
        info.dead = false;
        if (dead)
        {
            return;
        }

        blood -= info.Damage;
        OnHitEffect();
        if (blood <= 0)
        {
            info.mKind = ATKKind.AIRoleBoss;
            // Dead is set before the report so later hits return early at the top.
            dead = true;
            isRemove = true;
            info.Head = true;
            info.AIdead = false;
            gameObject.SetActive(false);
            delBloodBar();
            father.AIdead(gameObject, info);
        }


    }
}
