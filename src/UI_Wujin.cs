/*
 * Drives the endless-mode main menu: each frame it fills a progress sprite, shows the best score
 * and scrolls a texture mask on the Sl renderer. Awake looks up scene objects by path and
 * subscribes to EventManager events that switch the menu between states: showUI replays the intro,
 * startSl opens the prepare panel, openSl closes it, and showUV shows or hides Sl. The two award
 * buttons open their panels and send showUV 2 to hide Sl, and the challenge panel's close button
 * sends 1 to show it again. isOpenPre and havePlayAnim decide when ShowUI starts the intro fade.
 */
using UnityEngine;

public class UI_Wujin : MonoBehaviour {
    private GameObject Btn_ChallengeAward;
    private GameObject Btn_DayAward;

    private UISprite wujinProgress;
    private UILabel wujinScore;

    private UILabel wujinScore0;

    private UIWidget leftEarth;

    private UISprite earth;

    /// <summary>
    /// 无尽准备界面
    /// </summary>
    private GameObject wujinPrepare;

    public GameObject ChallRewardPanel;
    public GameObject EveryRewardPanel;

    private GameObject wujinProp;

    private GameObject wujinChallengeReward;

    /// <summary>
    /// 每日奖励
    /// </summary>
    private GameObject wujinEveryReward;

    private UISprite Circle_1;

    private UISprite Circle_2;

    private UISprite Circle_3;

    private UISprite Circle_4;

    private GameObject Sl;

    private Renderer stl;

    /// <summary>
    /// Mask offset, moved by UpdateSlArg from 0.3 down past -0.5 and then wrapped back.
    /// </summary>
    private float ZA = 0.3f;

    /// <summary>
    /// True while the prepare panel is open, which stops ShowUI from restarting the fade-in.
    /// </summary>
    private bool isOpenPre = false;

    /// <summary>
    /// PlayAnim clears this so ShowUI plays the fade-in once on the next frame.
    /// </summary>
    private bool havePlayAnim = false;

	// Use this for initialization
	void Awake () {
        // FindObj must run first, since AddEvent binds clicks to the buttons it finds.
        FindObj();
        AddEvent();
	}
	
	// Update is called once per frame
	void Update () {
        ShowUI();
        UpdateSlArg();
	}

    void AddEvent() {
        UIEventListener.Get(Btn_ChallengeAward).onClick = OpenChallengeAward;
        UIEventListener.Get(Btn_DayAward).onClick = OpenEveryAward;
        // Each handler added here is removed in OnDestroy, so keep both lists matched or
        // EventManager keeps calling into a destroyed object.
        EventManager.GetInstance().addEvent(EventKey.showUI, PlayAnim);
        EventManager.GetInstance().addEvent(EventKey.startSl, OpenPreparePanel);
        EventManager.GetInstance().addEvent(EventKey.openSl, ClosePrePare);
        EventManager.GetInstance().addEvent(EventKey.showUV, CloseUV);
    }

    void OnDestroy() {
        EventManager.GetInstance().removeEvent(EventKey.showUI, PlayAnim);
        EventManager.GetInstance().removeEvent(EventKey.startSl, OpenPreparePanel);
        EventManager.GetInstance().removeEvent(EventKey.openSl, ClosePrePare);
        EventManager.GetInstance().removeEvent(EventKey.showUV, CloseUV);
    }


    void ShowUI() {
        // PlayAnim resets the fill to 0, and at 0.05 per frame it passes 1 after about 21 frames
        // and then stops growing.
        if (wujinProgress.fillAmount <= 1) {
            wujinProgress.fillAmount += 0.05f;
        }
        // Runs once after each showUI event, and not while the prepare panel is open.
        if (!havePlayAnim && !isOpenPre) {
            // leftEarth holds the widget found at rightPart, so this fades in the score side.
            leftEarth.GetComponent<UIWidget>().alpha = 0;
            leftEarth.GetComponent<TweenAlpha>().ResetToBeginning();
            leftEarth.GetComponent<TweenAlpha>().PlayForward();
            havePlayAnim = true;
        }
        
        // A best score of 0 shows the separate zero label instead of the number.
        if (gl.removeScore == 0) {
            wujinScore0.enabled = true;
            wujinScore.enabled = false;
        }
        else {
            wujinScore0.enabled = false;
            wujinScore.enabled = true;
            wujinScore.text = "" + gl.removeScore;
        }
    }

    void FindObj() {
        Sl = transform.Find("leftEarth/Sl").gameObject;

        Btn_ChallengeAward = transform.Find("rightPart/challengeAward").gameObject;
        Btn_DayAward = transform.Find("rightPart/everydayAward").gameObject;

        wujinProgress = transform.Find("leftEarth/wujinProgress").GetComponent<UISprite>();
        wujinScore = transform.Find("rightPart/wujinScore").GetComponent<UILabel>();
        leftEarth = transform.Find("rightPart").GetComponent<UIWidget>();
        earth = transform.Find("leftEarth").GetComponent<UISprite>();
        
        wujinScore0 = transform.Find("rightPart/wujinScore0").GetComponent<UILabel>();

        wujinPrepare = transform.Find("WujinPrepare").gameObject;
        wujinProp = transform.Find("WujinPrepare/WujinProp").gameObject;

        wujinChallengeReward = transform.Find("WujinChallengeReward").gameObject;
        wujinEveryReward = transform.Find("WujinEveryReward").gameObject;

        Circle_1 = transform.Find("leftEarth/redCircle1").GetComponent<UISprite>();
        Circle_2 = transform.Find("leftEarth/redCircle2").GetComponent<UISprite>();
        Circle_3 = transform.Find("leftEarth/yellowCircle1").GetComponent<UISprite>();
        Circle_4 = transform.Find("leftEarth/yellowCircle2").GetComponent<UISprite>();

        stl = Sl.transform.GetComponent<Renderer>();
    }

    void UpdateSlArg() {
        // Going from 0.3 to below -0.5 at 0.003 per frame takes about 267 frames, after which it
        // wraps to 0.3.
        ZA -= 0.003f;
        if (ZA < -0.5f) {
            ZA = 0.3f;
        }
        SetSlValue(ZA);
    }

    void SetSlValue(float StlV) {
        if (stl != null) {
            // Only the first material's _Mask offset moves, by the same amount on both axes.
            Material _mater = stl.materials[0];
            _mater.SetTextureOffset("_Mask", new Vector2(StlV, StlV));
        }
    }

    void CloseUV(object arg1, int arg2) {
        // Any value other than 1, such as the 2 sent by the award buttons, hides Sl.
        Sl.renderer.enabled = (arg2 == 1 && true);
    }

    //准备打开界面的时候
    void PlayAnim(object arg1, int arg2) {
        // Restarts the fill that ShowUI grows, and hides the score side until ShowUI fades it in.
        wujinProgress.fillAmount = 0;
        havePlayAnim = false;

        leftEarth.GetComponent<UIWidget>().alpha = 0;

        PlayCircleAnim();
    }

    void PlayCircleAnim() {
        Circle_1.GetComponent<TweenScale>().ResetToBeginning();
        Circle_1.GetComponent<TweenAlpha>().ResetToBeginning();
        Circle_1.GetComponent<TweenAlpha>().PlayForward();
        Circle_1.GetComponent<TweenScale>().PlayForward();

        Circle_2.GetComponent<TweenScale>().ResetToBeginning();
        Circle_2.GetComponent<TweenAlpha>().ResetToBeginning();
        Circle_2.GetComponent<TweenAlpha>().PlayForward();
        // Circles 2 and 4 get a half-size start scale before playing, while 1 and 3 keep the start
        // scale set on their tweens.
        Circle_2.GetComponent<TweenScale>().from = Vector3.one * 0.5f;
        Circle_2.GetComponent<TweenScale>().PlayForward();


        Circle_3.GetComponent<TweenScale>().ResetToBeginning();
        Circle_3.GetComponent<TweenAlpha>().ResetToBeginning();
        Circle_3.GetComponent<TweenAlpha>().PlayForward();
        Circle_3.GetComponent<TweenScale>().PlayForward();

        Circle_4.GetComponent<TweenScale>().ResetToBeginning();
        Circle_4.GetComponent<TweenAlpha>().ResetToBeginning();
        Circle_4.GetComponent<TweenAlpha>().PlayForward();
        Circle_4.GetComponent<TweenScale>().from = Vector3.one * 0.5f;
        Circle_4.GetComponent<TweenScale>().PlayForward();
    }

    /// <summary>
    /// 显示界面动画
    /// </summary>
    void OpenPreparePanel(object arg1, int arg2) {
        wujinProgress.enabled = false;
        gl.isLookAt = true;
        earth.GetComponent<TweenPosition>().PlayForward();
        // Fades the score side out; ClosePrePare plays each of these tweens in reverse.
        leftEarth.GetComponent<TweenAlpha>().PlayReverse();
        NGUITools.SetActive(wujinPrepare, true);
        wujinPrepare.GetComponent<TweenPosition>().PlayForward();
        wujinProp.GetComponent<UIWidget>().alpha = 0;
        wujinProp.GetComponent<TweenAlpha>().from = 0.3f;
        wujinProp.GetComponent<TweenAlpha>().PlayForward();
        // Keeps ShowUI from fading the score side back in while the prepare panel is shown.
        isOpenPre = true;
    }

    /// <summary>
    /// 关闭准备界面就播放的动画
    /// </summary>
    void ClosePrePare(object arg1, int arg2) {
        wujinProgress.enabled = true;
        earth.GetComponent<TweenPosition>().PlayReverse();
        leftEarth.GetComponent<TweenAlpha>().PlayForward();
        wujinPrepare.GetComponent<TweenPosition>().PlayReverse();
        wujinProp.GetComponent<TweenAlpha>().PlayReverse();
        gl.isLookAt = false;
        isOpenPre = false;
    }

    void OpenEveryAward(GameObject g) {
        NGUITools.SetActive(wujinEveryReward, true);
        EveryRewardPanel.GetComponent<TweenScale>().ResetToBeginning();
        EveryRewardPanel.GetComponent<TweenScale>().PlayForward();
        
        // Hides Sl through CloseUV while the panel is open.
        EventManager.GetInstance().dispath(EventKey.showUV, null, 2);
    }

    void OpenChallengeAward(GameObject g) {
        NGUITools.SetActive(wujinChallengeReward, true);
        ChallRewardPanel.GetComponent<TweenScale>().ResetToBeginning();
        ChallRewardPanel.GetComponent<TweenScale>().PlayForward();

        EventManager.GetInstance().dispath(EventKey.showUV, null, 2);
        
    }
}
