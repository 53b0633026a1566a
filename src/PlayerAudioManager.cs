/*
 * Plays the player's sounds on several inspector-assigned AudioSources: background music, spoken
 * and alarm tips, weapon sounds, player movement, and the fire sound on the GunChongfeng object's
 * own AudioSource. Each Play method maps a small number to a clip name, looks it up in that
 * source's clip array, assigns it and plays it, so the number passed decides the clip. The fire
 * sound uses a flag, so repeated start calls play it once until it is stopped.
 */
using UnityEngine;

public class PlayerAudioManager : MonoBehaviour
{
    private bool isGunChongfengFire = false;

    private AudioClip audioClip;
    private string cur = string.Empty;

    public AudioSource BKAudioSource;
    public AudioSource TipsAudioSource;

    public AudioClip[] TipsAudioClipArry;

    public AudioSource WeaponAudioSource;
    public AudioClip[] WeaponsAudioClipArry;

    //Weapons
    public GameObject GunChongfeng;

    //Player
    public AudioSource PlayerAimAudioSource;
    public AudioClip[] PlayersAimAudioClipArry;




    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnGUI()
    {
    }

    /// <summary>
    /// Plays whatever clip is set on BKAudioSource. This class never assigns that clip.
    /// </summary>
    public void PlayBG()
    {
        BKAudioSource.Play();
    }

    public void StopBG()
    {
        BKAudioSource.Stop();
        cur = string.Empty;
    }


    /// <summary>
    /// The first clip named str wins. The error is logged only when the final element also misses,
    /// so an empty array returns null without a log.
    /// </summary>
    public AudioClip FindAudioClip(AudioClip[] audioClipArry, string str)
    {
        AudioClip auc = null;
        for (int i = 0; i < audioClipArry.Length; i++)
        {
            if (audioClipArry[i].name == str)
            {
                auc = audioClipArry[i];
                break;
            }
            if (i == audioClipArry.Length - 1 && auc == null)
            {
                Debuger.LogError("声音没有找到：" + str);
            }
        }
        return auc;
    }

    public void PlayWeaponsAudioClips(int audioclip)
    {
        // Starting from the source's current clip means an unmatched number, such as 0 or 8,
        // replays the last clip. A failed name lookup instead leaves the source with a null clip.
        audioClip = WeaponAudioSource.clip;
        switch (audioclip)
        {
            case 1:
                audioClip = FindAudioClip(WeaponsAudioClipArry, "狙击枪开枪音效");
                break;
            case 2:
                audioClip = FindAudioClip(WeaponsAudioClipArry, "狙击镜开镜音效");
                break;
            case 3:
                audioClip = FindAudioClip(WeaponsAudioClipArry, "狙击镜关镜音效");
                break;
            case 4:
                audioClip = FindAudioClip(WeaponsAudioClipArry, "狙击枪换弹音效");
                break;
            case 5:
                audioClip = FindAudioClip(WeaponsAudioClipArry, AudioCfg.Gun.LianjiTj);
                break;
            case 6:
                audioClip = FindAudioClip(WeaponsAudioClipArry, "突击抢换弹音效");
                break;
            case 7:
                audioClip = FindAudioClip(WeaponsAudioClipArry, "切换武器音效");
                break;
            default:
                break;

        }
        WeaponAudioSource.clip = audioClip;
        WeaponAudioSource.Play();
    }

    public void GunChongfengStartFire()
    {
        // The flag makes repeated start calls play only once. Only GunChongfengStopFire clears it,
        // and it is cleared even when GunChongfeng is unset.
        if (GunChongfeng && !isGunChongfengFire)
        {
            isGunChongfengFire = true;
            AudioSource aus = GunChongfeng.transform.GetComponent<AudioSource>();
            aus.Play();
        }
    }

    public void GunChongfengStopFire()
    {
        isGunChongfengFire = false;
        if (!GunChongfeng) return;
        AudioSource aus = GunChongfeng.transform.GetComponent<AudioSource>();
        aus.Stop();
    }

    public void PlayTipsAudioClips(int tipsAC)
    {
        // Cases 2 and 3 use AudioCfg keys, and the rest use literal names. Numbers outside 1 to 8
        // replay the current clip.
        audioClip = TipsAudioSource.clip;
        switch (tipsAC)
        {
            case 1:
                audioClip = FindAudioClip(TipsAudioClipArry, "换弹语音");
                break;
            case 2:
                audioClip = FindAudioClip(TipsAudioClipArry, AudioCfg.SystemAlarm.Rgp);
                break;
            case 3:
                audioClip = FindAudioClip(TipsAudioClipArry, AudioCfg.SystemAlarm.GrenadeTimeStop);
                break;
            case 4:
                audioClip = FindAudioClip(TipsAudioClipArry, "敌人投掷手榴弹时的提示音效");
                break;
            case 5:
                audioClip = FindAudioClip(TipsAudioClipArry, "胜利主角语音");
                break;
            case 6:
                audioClip = FindAudioClip(TipsAudioClipArry, "胜利音效");
                break;
            case 7:
                audioClip = FindAudioClip(TipsAudioClipArry, "连杀语音音效");
                break;
            case 8:
                audioClip = FindAudioClip(TipsAudioClipArry, "集火道具语音");
                break;
            default:
                break;

        }
        TipsAudioSource.clip = audioClip;
        TipsAudioSource.Play();
    }

    public void PlayAnimsAudioClips(int AnimNum)
    {
        // Case 4 keeps the current clip, as do numbers outside 1 to 3, so the source replays it.
        audioClip = PlayerAimAudioSource.clip;
        switch (AnimNum)
        {
            case 1:
                audioClip = FindAudioClip(PlayersAimAudioClipArry, "下蹲动作切换站立动作");
                break;
            case 2:
                audioClip = FindAudioClip(PlayersAimAudioClipArry, AudioCfg.Player.YiDong);
                break;
            case 3:
                audioClip = FindAudioClip(PlayersAimAudioClipArry, "站立动作切换下蹲进掩体动作");
                break;
            case 4:
                break;
            default:
                break;

        }
        PlayerAimAudioSource.clip = audioClip;
        PlayerAimAudioSource.Play();
    }



}
