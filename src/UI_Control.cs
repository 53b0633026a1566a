/*
 * Settings panel with music and sound toggles and a sensitivity slider. Start finds the child
 * objects, wires their clicks, loads the slider from gl.Lingmin and shows the toggle buttons that
 * match AudioManger's static flags. The toggles flip those flags and pass them on to
 * AudioManger.Instance if it exists. The plus and minus buttons move the slider by 0.01, and
 * GetValue copies the value into gl. OnFindObj must run before AddEvent and before the slider is
 * touched, since it fills every field they use.
 */
using UnityEngine;

//设置界面
public class UI_Control : MonoBehaviour
{
    private GameObject buttonClose;//退出
    private GameObject controlBg;
    public GameObject controlPanel;//控制界面

    private GameObject buttonMusicOff;//音乐开关
    private GameObject buttonMusicOn;//音乐开关
    private GameObject buttonEffectOff;//声音开关
    private GameObject buttonEffectOn;//声音开关


    private UILabel lingminNum;//灵敏度
    private GameObject maxLingmin;
    private GameObject minLingmin;
    private UISprite lingminSprite;
    private GameObject about;
    private GameObject aboutPanel;
    private bool isMusicOn = true;
    private bool isSoundOn = true;

    void Start()
    {
        OnFindObj();
        AddEvent();
        // The slider is set before GetValue, so the label shows the stored value: for example,
        // 0.456 shows 46.
        lingminSprite.GetComponent<UISlider>().value = gl.Lingmin;
        GetValue();


        // These calls replace the default on-state that OnFindObj set.
        buttonEffectOff.SetActive(!AudioManger.soundState);
        buttonEffectOn.SetActive(AudioManger.soundState);

        buttonMusicOn.SetActive(AudioManger.MusicState);
        buttonMusicOff.SetActive(!AudioManger.MusicState);
    }
    //查找节点
    public void OnFindObj()
    {
        controlBg = transform.Find("controlBG").gameObject;
        buttonClose = transform.Find("controlBG/closeControl").gameObject;

        buttonMusicOff = transform.Find("controlBG/music/musicOff").gameObject;
        buttonMusicOn = transform.Find("controlBG/music/musicOn").gameObject;
        buttonEffectOff = transform.Find("controlBG/effect/effectOff").gameObject;
        buttonEffectOn = transform.Find("controlBG/effect/effectOn").gameObject;
        
        buttonMusicOff.SetActive(false);
        buttonMusicOn.SetActive(true);
        buttonEffectOff.SetActive(false);
        buttonEffectOn.SetActive(true);

        maxLingmin = transform.Find("controlBG/Slider/lingminMax").gameObject;
        minLingmin = transform.Find("controlBG/Slider/lingminMin").gameObject;
        lingminNum = transform.Find("controlBG/Slider/lingminSlider/Thumb/lingminNum").GetComponent<UILabel>();
        lingminSprite = transform.Find("controlBG/Slider/lingminSlider").GetComponent<UISprite>();

        about = transform.Find("controlBG/about").gameObject;
        aboutPanel = transform.Find("controlBG/AboutPanel").gameObject;
    }

    //增加事件
    public void AddEvent()
    {
        UIEventListener.Get(buttonClose).onClick = GotoMain;

        // On and off buttons share one toggling handler, so whichever button is visible flips the
        // state.
        UIEventListener.Get(buttonMusicOn).onClick = PlayMusic;
        UIEventListener.Get(buttonMusicOff).onClick = PlayMusic;
        UIEventListener.Get(buttonEffectOff).onClick = PlayEffect;
        UIEventListener.Get(buttonEffectOn).onClick = PlayEffect;

        UIEventListener.Get(maxLingmin).onClick = AddLingmin;
        UIEventListener.Get(minLingmin).onClick = RemoveLingmin;

        UIEventListener.Get(about).onClick = OpenAboutPanel;
    }

    //退出游戏
    public void ExitGame(GameObject gameObj)
    {
        Application.Quit();
    }


    //播放音乐
    public void PlayMusic(GameObject gameObj)
    {
        // The static flag changes even when no AudioManger instance exists; only the call to
        // playback is skipped then.
        AudioManger.MusicState = !AudioManger.MusicState;

        if (AudioManger.MusicState)
        {
            buttonMusicOn.SetActive(AudioManger.MusicState);
            buttonMusicOff.SetActive(!AudioManger.MusicState);
        }
        else
        {
            buttonMusicOn.SetActive(AudioManger.MusicState);
            buttonMusicOff.SetActive(!AudioManger.MusicState);
        }

        if (AudioManger.Instance != null)
        {
            AudioManger.Instance.SetBackMusic(AudioManger.MusicState);
        }
    }

    //播放声音
    public void PlayEffect(GameObject gameObj )
    {
        // Same toggle pattern as PlayMusic, for sound effects.
        AudioManger.soundState = !AudioManger.soundState;

        if (AudioManger.soundState)
        {
            buttonEffectOff.SetActive(!AudioManger.soundState);
            buttonEffectOn.SetActive(AudioManger.soundState);
        }
        else
        {
            buttonEffectOff.SetActive(!AudioManger.soundState);
            buttonEffectOn.SetActive(AudioManger.soundState);
        }

        if (AudioManger.Instance != null)
        {
            AudioManger.Instance.SetGeneSound(AudioManger.soundState);
        }
    }

    //返回UI
    public void GotoMain(GameObject gameObj)
    {
        AudioManger.aboutState = false;
        // The reverse tween plays first; ShowMain runs only when it finishes.
        controlBg.GetComponent<TweenScale>().PlayReverse();
        // Hides the panel in ShowMain once the close tween ends.
        EventDelegate.Add(controlBg.GetComponent<TweenScale>().onFinished, ShowMain, true);
        if (AudioManger.Instance != null)
        {
            AudioManger.Instance.PlayGeneAudio(transform.parent.gameObject, AudioCfg.UISound.panel_close, false, false, 1.0f);
        }
        
    }

    //打开UI
    public void ShowMain()
    {
        NGUITools.SetActive(controlPanel, false);
        // The main UI is told to refresh its diamond display and turn the camera state back on.
        EventManager.GetInstance().dispath(EventKey.REFRESH_GAMEMAINUI_DIAMOND, null, 1);
        EventManager.GetInstance().dispath(EventKey.CAMERA_STATE, (bool)true);
    }

    //增加灵敏度
    public void AddLingmin(GameObject gameObj)
    {
        // NGUI's slider keeps its value within 0 to 1, so presses at either end change nothing.
        lingminSprite.GetComponent<UISlider>().value += 0.01f;
        GetValue();
    }

    //减灵敏度
    public void RemoveLingmin(GameObject gameObj)
    {
        lingminSprite.GetComponent<UISlider>().value -= 0.01f;
        GetValue();
    }

    //获取修改的值
    public void GetValue()
    {
        // The display value is the slider value × 100, rounded: 0.37 shows 37.
        gl.LingminShow = Mathf.RoundToInt((lingminSprite.GetComponent<UISlider>().value * 100));
        gl.Lingmin = lingminSprite.GetComponent<UISlider>().value;
        lingminNum.text = gl.LingminShow.ToString();
    }

    //点击关于
    private void OpenAboutPanel(GameObject gameObj)
    {
        // The panel is activated before its tween plays, and old callbacks are cleared first;
        // UI_About.Close reverses the tween and deactivates it again.
        NGUITools.SetActive(aboutPanel, true);
        aboutPanel.transform.FindChild("bg").GetComponent<TweenScale>().onFinished.Clear();
        aboutPanel.transform.FindChild("bg").GetComponent<TweenScale>().PlayForward();
    }
}
