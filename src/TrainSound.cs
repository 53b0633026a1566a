/*
 * Plays train sounds on this object through AudioManger: the door sound always, and the fly-past
 * sound only while QBGameMode.mode is 0. Both do nothing without an AudioManger instance.
 */
using UnityEngine;
using PVPSystem;
using Object = UnityEngine.Object;
public class TrainSound : MonoBehaviour {
    public  void  PlayerOpenDoor() {
        if (AudioManger.Instance!=null) {
            AudioManger.Instance.PlayGeneAudio(gameObject, AudioCfg.SystemAlarm.Train);
        }
    }
    public void PlayerFlyThrough()
    {
        if (AudioManger.Instance != null&& PVPSystem.QBGameMode.mode==0) {
            AudioManger.Instance.PlayGeneAudio(gameObject, AudioCfg.SystemAlarm.TrainFly);
        }
    }

	
}
