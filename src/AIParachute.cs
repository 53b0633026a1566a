/*
 * An AI unit that falls at a fixed speed and loses blood according to the shooter's gun kind.
 * Awake prepares the shared ShootInfo and 20 run points. readAIData or live sets isDropping, and
 * Update then lowers the object each frame. When blood reaches zero, OnHit disables the object,
 * reports the death to father and may record a random parachute drop.
 */
using UnityEngine;
using System.Collections;

public class AIParachute : AILevelBasic {

    public bool isDropping = false;
    public  float fallingSpeed = 9.80f;
    Vector3 currentPos;
    int propId = 100;

    public bool RandomDropProp = true;

    int hurt;
    int gun;
    ShootInfo shootinfo;

    void Awake()
    {
        shootinfo = new ShootInfo();
        shootinfo.preHit = false;

        nullVector = Vector3.zero;
        //可视化编辑AI树------------------------------------------------------------------*/
        transCache = transform;
        nowRunPostion = Vector3.zero;
        points = new AIRunPoint[20];
        for (int i = 0; i < 20; i++)
        {
            points[i] = new AIRunPoint();
        }
        isRemove = false;

       

        // The damage base is propId (100), so gun kinds 2 and 4 deal 100 and every other kind
        // deals 50 by integer halving.
        hurt = propId;


    }

    public void live()
    {
        glFuncion.Hide(this.gameObject,true);
        offsetCountr = 0;
        nowRunPostion = points[offsetCountr].point;
        isDropping = true;

        shootinfo.preHit = false;
    }

    public override void readAIData()
    {
        isDropping = true;//降落
        gl.IsCanDrop = true;
        shootinfo.preHit = false;
        CheckGuideGoods();
    }

    // Update is called once per frame
    void Update()
    {

        if (isDropping)
        {
            currentPos = transform.position;
            currentPos.y -= fallingSpeed * Time.deltaTime;
            transform.position = currentPos;
        }

    }

    public void OnHit(ShootInfo info)
    {
        if (dead)
        {
            return;
        }
        info.preHit = false;

        if (info.owner != null)
        {
            // A non-null owner must have PlayerControl on its root. gun keeps its value between
            // hits. An ownerless hit subtracts info.hurt and then also goes through the switch
            // with the previous kind, or 0 on the first hit, which falls to default.
            gun = info.owner.transform.root.GetComponent<PlayerControl>().GM.GetComponent<GunManager>().gunTmp.Kind;
        }
        else
        {
            blood -= info.hurt;
        }

        switch (gun)
        {
            case 1:
                blood -= hurt / 2;
                break;
            case 2:
                blood -= hurt;
                break;
            case 3:
                blood -= hurt / 2;
                break;
            case 4:
                blood -= hurt;
                break;
            default:
                blood -= hurt / 2;
                break;
        }

        OnHitEffect();

        // dead is set here, so any later OnHit returns at once. Guider state 103 is applied only
        // once.
        if (blood <= 0)
        {
            if (GuiderManager.guiderState != 103)
            {
                GuiderManager.guiderState = 103;
                GuiderManager.CleanGuider();
            }

            dead = true;
            isRemove = true;
            info.showCritical = false;
            info.ShowDienum = false;
            gameObject.SetActive(false);
            delBloodBar();
            info.hurtType = 5;
            father.AIdead(gameObject, info);
            if (RandomDropProp)
            {
                gl.LastDropProp = RandomParachuteKind();
                LevelAcount.RecordGetProp(Config.eParachuteKind.Raltinum, 1);
            }
            
        }


    }

    int RandomParachuteKind()
    {
        ArrayList array = new ArrayList();

        // Zero entries are skipped, and an empty result gives 0. Otherwise the pick is uniform:
        // {0,3,5} yields 3 or 5 with even odds.
        for (int i = 0; i < ParachuteKind.Length; i++)
        {
            if (ParachuteKind[i] != 0)
            {
                array.Add(ParachuteKind[i]);
            }
        }

        if (array.Count == 0)
        {
            return 0;
        }

        int outid = (int)array[UnityEngine.Random.Range(0, array.Count)];

        return outid;
    }

    void CheckGuideGoods()
    {
        // Only a call that finds guider state 0 loads the guider and sends tip 101. Moving the
        // state to 101 keeps later parachutes from repeating it.
        if (GuiderManager.guiderState == 0)
        {
            GuiderManager.LoadGuider();

            GuiderManager.guiderState = 101;

            EventManager.GetInstance().dispath(EventKey.EVENT_TIPS_SAY_SENTENCE, transform, 101);

        }
    }


}
