/*
 * An explosive barrel that loses a fixed share of its starting blood per hit, chosen by the
 * shooter's gun kind. When emptied, it spawns an explosion with sound and damages what lies within
 * boobRadius. Each enemy-tagged collider gets an OnHit scaled by oilkind, and a BOSS root gets 15
 * percent of its current blood, applied to only one BOSS collider per explosion.
 */
using UnityEngine;

public class oil : MonoBehaviour {

    public float boobRadius = 5f;  //爆炸半径
    public float damager = 50;     //伤害值
    public GameObject bombEfeect;
    public int oilkind;   //是否对主角造成伤害

    public int blood = 100;
    int bloodtemp;
    ShootInfo ShootInfoTmp;

    public ShowName sn;

    int bossflag;
   
    void Awake()
    {
        ShootInfoTmp = new ShootInfo();
        // bloodtemp keeps the starting blood, so each hit removes a fixed share rather than a
        // share of what is left.
        bloodtemp = blood;
    }

    public void OnHit(ShootInfo info)
    {
        Debuger.Log("被打中+" + info.hurt);
        // The hitter's root must carry PlayerControl, with a GunManager on its GM.
        int gun = info.owner.transform.root.GetComponent<PlayerControl>().GM.GetComponent<GunManager>().gunTmp.Kind;


        bossflag = 0;

        // With 100 blood, gun kinds 2 and 4 take 100 and end it at once. Other kinds take 33, so
        // the fourth hit ends it (67, 34, 1, -32).
        switch(gun){
            case 1:
                blood -= bloodtemp / 3;
                break;
            case 2:
                blood -= bloodtemp;
                break;
            case 3:
                blood -= bloodtemp / 3;
                break;
            case 4:
                blood -= bloodtemp;
                break;
            default:
                blood -= bloodtemp / 3;
                break;

        }

        if(blood<=0)
        {

            LevelAcount.AddExplosiveKillSpirit += 1;

            GameObject eff = Instantiate(bombEfeect, transform.position, Quaternion.identity) as GameObject;
            if (AudioManger.Instance != null)
            {
                AudioManger.Instance.PlayGeneAudio(eff, AudioCfg.SystemAlarm.Zhajian, false, false, 1.0f);
            }

            // Destroy takes effect at the end of the frame, so transform.position is still usable
            // for the overlap test below.
            Destroy(gameObject);
            

            Collider[] hits = Physics.OverlapSphere(transform.position, boobRadius);
            foreach (Collider hit in hits)
            {
                Debuger.Log("爆炸波及物体" + hit.transform.name);

                if (hit.tag.CompareTo("enemy") == 0)
                {
                    // oilkind 0 removes 35 percent of the enemy's current blood and 1 removes all
                    // of it. Any other value reuses whatever hurt ShootInfoTmp last held.
                    if (oilkind == 0)
                    {
                        ShootInfoTmp.hurt = hit.gameObject.transform.root.GetComponent<AILevelBasic>().blood * 0.35f;
                    }
                    else if (oilkind == 1)
                    {
                        ShootInfoTmp.hurt = hit.gameObject.transform.root.GetComponent<AILevelBasic>().blood;
                    }

                    ShootInfoTmp.hurtType = 4;
                    ShootInfoTmp.bulletKind = 6;
                    ShootInfoTmp.owner = gameObject;
                    hit.transform.root.SendMessage("OnHit", ShootInfoTmp, SendMessageOptions.DontRequireReceiver);
                }

                if (hit.transform.root.tag == "BOSS")
                {
                    // bossflag is reset at the start of each OnHit, so across all BOSS-rooted
                    // colliders only the first one found is sent the 15 percent hit.
                    bossflag++;
                    if (bossflag == 1)
                    {
                        ShootInfoTmp.hurt = hit.gameObject.transform.root.GetComponent<AILevelBasic>().blood * 0.15f;
                        ShootInfoTmp.bulletKind = 6;
                        ShootInfoTmp.owner = gameObject;
                        hit.transform.root.SendMessage("OnHit", ShootInfoTmp, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }
    }
}
