/*
 * Plays one clip at a time on a single AudioSource of a game object; AudioManger.PlayGeneAudio
 * adds this component on demand. Awake finds or creates the source and subscribes Stop and
 * PauseSound to EventManager events, so a global stop, pause or resume reaches each subscribed
 * controller. OnDestroy unsubscribes both handlers. pauseflag records that this controller paused
 * its own sound, which lets resume and Stop act on a paused source.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    AudioSource soundEffect;

    void Awake()
    {
        soundEffect = transform.GetComponent<AudioSource>();
        // A source created here gets 3D falloff settings. An existing source keeps its own
        // settings and only has playOnAwake forced off.
        if (soundEffect == null) {
            soundEffect = gameObject.AddComponent<AudioSource>();
            soundEffect.rolloffMode = AudioRolloffMode.Logarithmic;
            soundEffect.maxDistance = 100;
            soundEffect.minDistance = 10;
            soundEffect.dopplerLevel = 50;
        }
        soundEffect.playOnAwake = false;
        EventManager.GetInstance().addEvent( EventKey.StopGameAudio,new EventManager.EventCallBack (Stop ));
        EventManager.GetInstance().addEvent(EventKey.afpasueVideoOrOtherAudio,new EventManager.EventCallBack( PauseSound));
    }
    private void OnDestroy() {
        EventManager.GetInstance().removeEvent(EventKey.StopGameAudio, new EventManager.EventCallBack(Stop));
        EventManager.GetInstance().removeEvent(EventKey.afpasueVideoOrOtherAudio, new EventManager.EventCallBack(PauseSound));
    }

    public void Play(AudioClip clip, bool loop, bool override1, float volume) {
        if (soundEffect == null || clip == null)
        {
            return;
        }
        // Without override1 a playing clip is never cut off, and the new request is dropped.
        if (soundEffect.isPlaying && !override1) {
            return;
        }
        volume = Mathf.Clamp01(volume);
        soundEffect.volume = volume;
        soundEffect.clip = clip;
        soundEffect.loop = loop;
        soundEffect.Play();
        pauseflag = false ;
    }

    public void Stop(System.Object data=null,int index=0) {
        // A paused source reports isPlaying as false, so pauseflag is checked too. This keeps a
        // paused clip from resuming on a later resume event after a stop.
        if (soundEffect != null && (soundEffect.isPlaying || pauseflag)) {
            soundEffect.Stop();
            pauseflag = false;
        }
    }

    bool pauseflag = false;
    /// <summary>
    /// 0暂停音效
    /// 1恢复当前暂停的音效
    /// </summary>
    /// <param name="data"></param>
    /// <param name="index"></param>
    public void PauseSound(System.Object data = null, int index = 0)
    {
        if (soundEffect == null) {
            return;
        }
        if (index == 0)
        {
            if (soundEffect.isPlaying)
            {
                pauseflag = true;
                soundEffect.Pause();
            }
        }
        else if (index == 1 && pauseflag)
        {
            soundEffect.Play();
            pauseflag = false;
        }
    }
}
