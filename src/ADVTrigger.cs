/*
 * When this object enters a trigger tagged AdvPlane while gl.AdvState is 0, it plays the
 * bomb-activation sound. If gl.isCanShoot is set, it also sends an OnHit message with hurt type 5
 * to its own root object, with no pre-hit and no death number shown.
 */
using UnityEngine;

public class ADVTrigger : MonoBehaviour {

    private float offset;   //伤害值
    ShootInfo shootInfo = new ShootInfo();

    void OnTriggerEnter(Collider other)
    {

        if (other.transform.CompareTag("AdvPlane") && gl.AdvState == 0)
        {
            if (AudioManger.Instance != null && gl.AdvState == 0)
            { 
                AudioManger.Instance.PlayGeneAudio(this.gameObject, AudioCfg.EventSount.BombActive, false, false, 1.0f);
            }

            if (gl.isCanShoot)
            {
                shootInfo.owner = transform.root.gameObject;
                shootInfo.hurtType = 5;
                shootInfo.preHit = false;
                shootInfo.ShowDienum = false;

                // A Player root loses a tenth of gl.playerMaxBlood (100 max gives 10). Any other
                // root must carry AILevelBasic and loses half its realRecordBlood.
                if (transform.root.CompareTag("Player"))
                {
                    gl.isTrapKill = true;
                    shootInfo.hurt = gl.playerMaxBlood / 10.0f;

                }
                else
                {
                    shootInfo.hurt = transform.root.GetComponent<AILevelBasic>().realRecordBlood / 2.0f;
                }
                
                transform.root.SendMessage("OnHit", shootInfo, SendMessageOptions.DontRequireReceiver);
            }

        }
    }
}
