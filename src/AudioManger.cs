/*
 * Acts as the persistent audio hub. One AudioManger survives scene loads and exposes itself
 * through Instance; the other static properties are aliases of it. It plays background music on
 * its own AudioSource and routes effect sounds to per-object AudioControllers. Clips are looked up
 * by name in two inspector arrays: mBackAudio for music and mGeneAudion for effects. The music and
 * effect switches are stored in PlayerPrefs, so they persist across sessions and are re-read on
 * every check.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManger : MonoBehaviour {
    public static AudioManger Instance;
    public static AudioManger instance { get { return Instance; } set { Instance = value; } }
    public static AudioManger m_instance { get { return Instance; } set { Instance = value; } }
    public static AudioManger AudioInstance { get { return Instance; } set { Instance = value; } }
    public static AudioManger me { get { return Instance; } set { Instance = value; } }
    public static AudioManger drama { get { return Instance; } set { Instance = value; } }
    public static AudioManger ins { get { return Instance; } set { Instance = value; } }
    public static AudioManger thisAudio { get { return Instance; } set { Instance = value; } }
    public static AudioManger audioMger { get { return Instance; } set { Instance = value; } }
    // 界面点击前设置的开关 (flags the panels set before a click sound; nothing reads them)
    public static bool isplay, isCancel, isCan, isLoadAllScene, bgDisabled, checkAudioState, aboutState, Th, shot, isPlayBgAudio, playAble, rn, IsTriggerShow, inBattle, m_isPlayBackMusic;
    public static bool IsGameOn = true;
    public AudioClip[] mBackAudio;
    public AudioClip[] mGeneAudion;
    AudioSource mAfter;
    List<AudioSource> mlist;

    /// <summary>
    /// These are caches only. The isBackMusic and isSpeAudio getters overwrite them from
    /// PlayerPrefs on each read, with 1 (on) as the default when nothing is saved.
    /// </summary>
    private static bool backMusicFlag = true;
    private static bool speAudioFlag = true;

    public static bool isBackMusic {
        get {
            backMusicFlag = PlayerPrefs.GetInt("globalbackaudioflag", 1) == 1;
            return backMusicFlag;
        }
        set {
            backMusicFlag = value;
            PlayerPrefs.SetInt("globalbackaudioflag", backMusicFlag ? 1 : 0);
        }
    }

    public static bool isSpeAudio {
        get {
            speAudioFlag = PlayerPrefs.GetInt("globalspecaudionflag", 1) == 1;
            return speAudioFlag;
        }
        set {
            speAudioFlag = value;
            PlayerPrefs.SetInt("globalspecaudionflag", speAudioFlag ? 1 : 0);
        }
    }

    // 设置界面的名字: the saved switches
    public static bool MusicState { get { return isBackMusic; } set { isBackMusic = value; } }
    public static bool soundState { get { return isSpeAudio; } set { isSpeAudio = value; } }

    /// <summary>
    /// Instance is assigned here, not in Awake, so it stays null until this Start runs, and callers
    /// check for that. mAfter also exists only after Start, and PlayBackAudio and SetBackMusic use
    /// it directly.
    /// </summary>
    void Start() {
        DontDestroyOnLoad(gameObject);
        Instance = this;
        LoadAudio();
        mAfter = gameObject.AddComponent<AudioSource>();
        mAfter.playOnAwake = false;
    }

    public void PlayBackAudio(string name, bool loop = true, float volume = 1f) {
        if (!isBackMusic) {
            return;
        }

        //如果已经在播放，就不让播放
        if (mAfter.clip != null && mAfter.clip.name.Equals(name) && mAfter.isPlaying)
            return;
        mAfter.clip = AudioClipFinder(name);
        mAfter.loop = loop;
        mAfter.volume = volume;
        mAfter.Play();
    }

    public void PlayGeneAudio(GameObject go, string name, bool loop = false, bool isInter = false, float mulitVolume = 1.0f,bool stopGame=false) {
        if (!isSpeAudio) {
            return ;
        }
        // Dispatching StopGameAudio first stops every AudioController subscribed to it. The
        // requested sound starts only afterwards, so its own stop does not cut it.
        if (stopGame)
        {
            EventManager.GetInstance().dispath(EventKey.StopGameAudio, null);
        }
        // The controller is added on first use, and isInter becomes its override flag.
        AudioController cotrller = go.GetComponent<AudioController>();
        if (cotrller == null) {
            cotrller = go.AddComponent<AudioController>();
        }
        AudioClip clip = AudioClipFinder(name, 1);
        cotrller.Play(clip, loop, isInter,mulitVolume);
    }

    public void StopGeneAudio(GameObject go) {

        AudioController cotrller = go.GetComponent<AudioController>();
        if (cotrller == null) {
            return;
        }
        cotrller.Stop();
    }

    /// <summary>
    /// kind 0 searches the music array, and any other value searches the effect array. Returns the
    /// first clip whose name equals name, or null when the array is null, empty or has no match.
    /// </summary>
    AudioClip AudioClipFinder(string name, int kind = 0) {
        AudioClip mAudio = null;
        AudioClip[] myAudios = mGeneAudion;
        if (kind==0) {
            myAudios = mBackAudio;
        }
        if (myAudios == null || myAudios.Length < 1) {
            return mAudio;
        }
        for (int i = 0; i < myAudios.Length; i++) {
            if (myAudios[i].name.Equals(name)) {
                return myAudios[i];
            }
        }
        return mAudio;
    }

    void LoadAudio() {
    }

    /// <summary>
    /// Saves the switch first. Turning music off stops mAfter, and turning it on starts the base
    /// track bg when nothing is playing.
    /// </summary>
    public void SetBackMusic(bool on) {
        isBackMusic = on;
        if (!isBackMusic && mAfter.isPlaying) {
            mAfter.Stop();
        }
        if (isBackMusic &&!mAfter.isPlaying) {
            PlayBackAudio(AudioCfg.BackMusic.bg);
        }
    }

    public void SetGeneSound(bool on) {
        isSpeAudio = on;
    }

}
