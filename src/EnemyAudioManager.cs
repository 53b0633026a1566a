/*
 * Plays enemy sounds through AimAudioSource, choosing clips from AimAudioClipArry by name. Weapon
 * fire plays the assault-rifle burst key from AudioCfg. A flag guards it, so repeated start calls
 * play it once until GunChongfengStopFire clears the flag. Death picks only store a clip in
 * EnemyaudioClip without playing it.
 */
using UnityEngine;

public class EnemyAudioManager : MonoBehaviour
{

    private bool isGunChongfengFire = false;
    private AudioClip EnemyaudioClip;
    public AudioSource AimAudioSource;
    public AudioClip[] AimAudioClipArry;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Linear search for the first clip named str. The error is logged only after the last element
    /// fails, so an empty array returns null silently.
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

    public void EnemyWeaponsAudioClips(int audioclip)
    {
        // Only 1 selects a clip. Any other number replays whatever EnemyaudioClip holds, which may
        // be the last death clip chosen.
        switch (audioclip)
        {
            case 1:
                EnemyaudioClip = FindAudioClip(AimAudioClipArry, AudioCfg.Gun.LianjiTj);
                break;
            default:
                break;

        }
        AimAudioSource.clip = EnemyaudioClip;
        AimAudioSource.Play();
    }

    public void GunChongfengStartFire()
    {
        if (!isGunChongfengFire)
        {
            isGunChongfengFire = true;

            Debuger.Log("播放射击音效");
            EnemyWeaponsAudioClips(1);
        }
    }

    public void GunChongfengStopFire()
    {
        isGunChongfengFire = false;
    }

    public void AnimsAudioClips(int AnimNum)
    {
        switch (AnimNum)
        {
            case 1:
                EnemyaudioClip = FindAudioClip(AimAudioClipArry, "敌人死亡1");
                break;
            case 2:
                EnemyaudioClip = FindAudioClip(AimAudioClipArry, "敌人死亡2");
                break;
            case 3:
                EnemyaudioClip = FindAudioClip(AimAudioClipArry, "敌人死亡3");
                break;
            case 4:
                EnemyaudioClip = FindAudioClip(AimAudioClipArry, "敌人死亡4");
                break;
            case 5:
                EnemyaudioClip = FindAudioClip(AimAudioClipArry, "敌人死亡5");
                break;
            default:
                break;

        }

    }

    public void EnemyDeadAudioRandom()
    {
        // The int overload excludes 5, so this yields 1 to 4.
        int i = Random.Range(1, 5);
        AnimsAudioClips(i);
    }



    void OnGUI()
    {
    }
}
