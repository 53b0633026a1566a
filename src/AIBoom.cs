/*
 * Walks a bomb-carrying enemy through its waypoints with iTween. At each waypoint it pauses for a
 * hide animation, and at index runPointIndexMax - 1 it plants a bomb prop instead. Update calls
 * moveToTargetPostion every frame until the enemy is dead or has planted. iTween calls RunEnd on
 * arrival, which sets prePostion equal to the target and so switches that method from its moving
 * branch to its arrived branch. Death comes either from OnHit draining blood or from the
 * BoomExplode event, and both paths run DeadOpt before reporting to father.AIdead.
 */
using System.Collections;
using UnityEngine;

public class AIBoom : AILevelBasic
{
    /// <summary>
    /// Set once per waypoint so that HideBoom and the delayed advance are not restarted on every
    /// frame spent waiting there; it is cleared again while moving.
    /// </summary>
    private bool isHidden;
    /// <summary>
    /// Set by addBoom; from then on Update no longer moves the enemy.
    /// </summary>
    private bool isReach;
    /// <summary>
    /// Used both as the iTween travel speed and as the run animation speed.
    /// </summary>
    public float boomSpeed;
    public GameObject boomProp;
    public GameObject boomCountProp;
    private EnemyAnimManager eam;
    /// <summary>
    /// The spawned bomb instance; DeadOpt turns its isBoom off if the enemy dies after planting.
    /// </summary>
    public GameObject boomPropGameObject;
    /// <summary>
    /// Seconds between starting the hide animation and heading for the next waypoint.
    /// </summary>
    private float animHideTime = 2f;
    /// <summary>
    /// True until the tween toward the current target has been started, so MoveTo runs once per
    /// target rather than every frame.
    /// </summary>
    private bool isFirstMove = true;
    /// <summary>
    /// Reused for every MoveTo call and cleared first, because Hashtable.Add throws on a key that
    /// is already present.
    /// </summary>
    private Hashtable hs = new Hashtable();

    private void Awake()
    {
        dir = Vector3.zero;
        ctransform = transform;
        nowRunPostion = Vector3.zero;
        shellPosition = new AIRunPoint[20];
        for (int i = 0; i < 20; i++)
        {
            shellPosition[i] = new AIRunPoint();
        }
        eam = GetComponent<EnemyAnimManager>();
        runSpeed = 0;
        isRemove = false;
        // The object starts inactive; live is what brings it into play.
        gameObject.SetActiveRecursively(false);
        // Subscribed for the object's whole lifetime; OnDestroy removes the same handler.
        EventManager.GetInstance().addEvent(EventKey.BoomExplode, BoomExplode);
    }

    void OnDestroy()
    {
        EventManager.GetInstance().removeEvent(EventKey.BoomExplode, BoomExplode);
    }

    private void BoomExplode(object obj,int i)
    {
        // The event is ignored unless eam.isHasAnim() is true and the object is active, so enemies
        // waiting in the pool are not killed.
        if (!eam.isHasAnim())
        {
            return;
        }
        if (!transform.gameObject.activeSelf)
        {
            return;
        }
        DeadOpt();
        ShootInfo si = new ShootInfo();
        si.pos = Vector3.zero;
        si.dir = Vector3.zero;
        si.crit = false;
        // Type 4 with zero damage marks a death caused by the explosion event rather than by a
        // shot.
        si.type = 4;
        si.go = null;
        si.damageNumber = 0;
        father.AIdead(gameObject, si);
        deadCallback();
    }

    public void setBurnTime(float i)
    {
        burnOffTime = i;
    }

    public float getBurnTime()
    {
        return burnOffTime;
    }

    public void live()
    {
        glFuncion.Hide(gameObject, true);
        nowRunPostionIndex = 0;
        // Targets the first waypoint; moveToTargetPostion does nothing while this is Vector3.zero.
        nowRunPostion = shellPosition[nowRunPostionIndex].positon;
    }

    private void Update()
    {
        //刷新血条
        float hpRate = blood / my_data.hp;
        if (bloodBar != null)
        {
            bloodBar.updateRefresh(bloodPos.position, hpRate, (int)AILevel);
        }
        if (isDead || isReach)
        {
            return;
        }
        moveToTargetPostion();
    }

    private void goToNextPos()
    {
        // The index stops at runPointIndexMax: with runPointIndexMax 5, index 4 advances to 5, and
        // a call at 5 changes nothing.
        if (nowRunPostionIndex > runPointIndexMax - 1)
        {
            return;
        }
        nowRunPostionIndex++;
        nowRunPostion = shellPosition[nowRunPostionIndex].positon;
    }

    private void SmoothRotate(Vector3 v)
    {
        Quaternion targetRotation = Quaternion.LookRotation(v, Vector3.up);
        // Turns 15*deltaTime of the remaining angle each frame, about a quarter per frame at 60
        // fps.
        Quaternion newRotation = Quaternion.Lerp(transform.rotation, targetRotation, 15f * Time.deltaTime);
        ctransform.rotation = newRotation;
    }

    private void refreshShootObj()
    {

    }

    private void hide()
    {
        if (!isHidden)
        {
            eam.HideBoom();
            // Invoke finds goToNextPos by name two seconds later; the new target differs from
            // prePostion, which restarts movement.
            Invoke("goToNextPos", animHideTime);
            isHidden = true;
        }
    }

    private void addBoom()
    {
        isReach = true;
        eam.Place();
        boomPropGameObject = GameObject.Instantiate(boomProp) as GameObject;
        // Hands the new bomb the enemy's blood-bar anchor and the placement model's position, and
        // arms it through isBoom.
        boomPropGameObject.GetComponent<boomCount>().aiPos=bloodPos.position;
        boomPropGameObject.GetComponent<boomCount>().isBoom = true;
        boomPropGameObject.GetComponent<boomCount>().BoomPos = eam.BoobPropPlace.transform.position;
    }

    private void RunEnd()
    {
        // Called by iTween's oncomplete. Making prePostion equal the target ends the moving
        // branch, and resetting isFirstMove lets the next target start its own tween.
        prePostion = nowRunPostion;
        isFirstMove = true;
    }

    private void DeadStop()
    {
        if (isDead)
        {
            // Called by iTween on each update, so a tween in progress halts as soon as the enemy
            // is dead.
            iTween.Stop(gameObject);
        }
    }

    private void moveToTargetPostion()
    {
        if (nowRunPostion == Vector3.zero)//如果目标点为零
        {
            return;
        }
        //如果到目的点时，走下一个点
        if (prePostion != nowRunPostion)
        {
            if (isFirstMove)
            {
                isFirstMove = false;
                hs.Clear();
                hs.Add("easeType", iTween.EaseType.easeInOutSine);
                hs.Add("speed", boomSpeed);
                hs.Add("looktarget", nowRunPostion);
                hs.Add("loopType", "none");
                hs.Add("position", nowRunPostion);
                hs.Add("oncomplete", "RunEnd");
                hs.Add("onupdate", "DeadStop");
                // iTween finds RunEnd and DeadStop by name on this GameObject.
                iTween.MoveTo(gameObject, hs);
            }
            isHidden = false;
            move();
            runSpeed = boomSpeed;
            eam.RunSpeed = runSpeed;
        }
        else
        {
            if (GuiderManager.IfGuiderBoomSolider == 0)
            {
                // The guide arrow appears at the waypoint just before the bomb point, for example
                // index 3 when runPointIndexMax is 5; setting the flag to 1 stops later bombers
                // from showing it again.
                if (nowRunPostionIndex == runPointIndexMax - 2 && !GlobalData.isGuideSkipped)
                {
                    GuiderManager.LoadGuider();
                    EventManager.GetInstance().dispath(EventKey.GuiderRedArrow, transform, 0);
                    GuiderManager.IfGuiderBoomSolider = 1;
                }
            }
            runSpeed = 0.0f;
            eam.RunSpeed = runSpeed;
            // With runPointIndexMax 5, waypoints 0 to 3 hide and move on, and waypoint 4 plants
            // the bomb.
            if (nowRunPostionIndex == runPointIndexMax - 1)
            {
                addBoom();
            }
            else
            {
                hide();
            }
        }
    }

    private void move()
    {
        Quaternion aimRotation = Quaternion.LookRotation((nowRunPostion - transform.position).normalized);
        if (aimRotation != Quaternion.Euler(0, 30, 0))//解决脚本控制transform旋转能看到闪屏的问题
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, aimRotation, Time.deltaTime * 5F);
        }
        eam.Run(1, runSpeed);
    }

    //炸弹闪烁
    private void StartBoobTip()
    {
        Hashtable hs = new Hashtable();
        hs.Add("easeType", iTween.EaseType.easeInOutExpo);
        hs.Add("time", 1f);
        hs.Add("loopType", "loop");
        hs.Add("from", Color.black);
        hs.Add("to", Color.red);
    }

    public void OnHit(ShootInfo info)
    {

        if (isDead)
        {
            return;
        }

        ///计算暴击伤害
        int damage;//伤害值
        if (info.type == 0)       //狙击枪打AI
        {
            damage = (int)((info.damageNumber - my_data.def) * my_data.drop_coin);
        }
        if (info.type == 1)       //机枪打AI
        {
            damage = (int)((info.damageNumber - my_data.def) * my_data.reduction_juji);
        }
        if (info.type == 2)       //引导火箭筒打AI
        {
            damage = (int)(info.damageNumber * my_data.reduction_jiguang);
        }
        if (info.type == 3)       //引爆炸弹打AI
        {
            damage = (int)(info.damageNumber * my_data.reduction_nu);
        }
        OnHitEffect();            //打击特效
        info.hitEffect = true;
        // Health falls by info.damageNumber as given. At zero or below, coroutines stop, the hit
        // is flagged burnOff and the death is reported to father.
        blood -= info.damageNumber;
        if (blood <= 0)
        {
            StopAllCoroutines();
            info.burnOff = true;
            info.hitEffect = true;
            DeadOpt();
            father.AIdead(gameObject, info);
        }
    }
    
    private void DeadOpt()
    {
        // Shared by OnHit and BoomExplode. A planted bomb is disarmed before the enemy is marked
        // dead and removed, and both bomb models on the body are hidden.
        if (boomPropGameObject != null)
        {
            boomPropGameObject.GetComponent<boomCount>().isBoom = false;
        }
        isDead = true;
        isRemove = true;
        eam.Dead(3);
        eam.BoobPropPlace.SetActive(false);
        eam.BoobPropRun.SetActive(false);
        delBloodBar();
    }

}
