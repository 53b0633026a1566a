/*
 * Runs the level-failed screen. Awake looks up the child widgets, binds the buttons, picks one of
 * three purchase offer panels and reports the failure to Umeng analytics. Start then replays the
 * title and light tweens and switches the background music. Every frame, Update rewrites the level
 * name and failure reason labels. It also shows or hides the gold and weapon buy buttons according
 * to their TuisongData show counters. The retry and main-menu buttons set Time.timeScale back to 1
 * before loading a scene, so the next scene never starts with a scale left at zero.
 */
using UnityEngine;

public class UI_Fail : MonoBehaviour {


    /// <summary>
    /// 返回按钮
    /// </summary>
    private GameObject _exitButton_Fail;
    /// <summary>
    /// 再次挑战按钮
    /// </summary>
    private GameObject _exitButton_Exit;

    private UILabel _showLabel;
    private UILabel _show2Label;

    private UITexture fail_title;
    /// <summary>
    /// 灯光
    /// </summary>
    private UITexture fail_light;

    private UITexture TuisongLeft;
    private UITexture TuisongRight;

    private UISprite failTuisongText2;

    private GameObject BuyYinGiftBtn;

    private GameObject BuyPropBtn;
    private GameObject BuyGoldGiftBtn;

    public GameObject TuisongWeaponPanel;
    public GameObject TuisongPropPanel;
    public GameObject TuisongGoldPanel;
    private int curlevel;

    /*思路构想：
     * 每次进入这个界面的先写死所有激活列表：TuisongWeaponPanel，TuisongPropPanel，TuisongGoldPanel
     *第一步：在产生0-1随机数，
     *            如果大于0.5，
     * 优先级：
     *         1:产生随机数，判断两边的激活条件，哪个优先激活哪一个。
     *          2:点击按钮购买成功后。关闭自己的界面。再激活对面--->或者是否压根就不激活对面呢。
     *         3：随机数如果小于0.5，看是否是每日一次。两边的开关条件通不通过。那一边先出。
     *         
     * 
     * 
     * 
     * 
     * */

    void Awake()
    {

        curlevel = Application.loadedLevel;
        OnFindObj();
        AddEvent();
        ShowWhichPanel();
        // Levels are reported one-based with a dash: levelIndex 0 and levelInfo 2 give "level1-3".
        Umeng.GA.FailLevel("level" + ((LevelDataManager.GetInstance().levelIndex + 1) + "-" + (LevelDataManager.GetInstance().levelInfo + 1)));
    }
	// Use this for initialization
	void Start () 
    {
        // Resetting first makes each tween run from its opening value rather than from wherever it
        // was left.
        fail_light.GetComponent<TweenWidth>().ResetToBeginning();
        fail_light.GetComponent<TweenWidth>().PlayForward();

        fail_title.GetComponent<TweenScale>().ResetToBeginning();
        fail_title.GetComponent<TweenScale>().PlayForward();

        if (AudioManger.thisAudio != null)
        {
            AudioManger.thisAudio.PlayBackAudio(AudioCfg.BackMusic.Fail);
        }
	}
    /// <summary>
    /// 每帧调用
    /// </summary>
    void Update()
    {
        // Both run every frame, so the labels and buy buttons follow the shared level data and
        // TuisongData counters without needing any event.
        ShowInfo();
        ShowButton();

    }
    /// <summary>
    /// 找到对象
    /// </summary>
    public void OnFindObj()
    {
        // Paths are relative to this object. If a child is missing, the .gameObject or
        // GetComponent access throws, and Awake stops before AddEvent.
        _exitButton_Fail = transform.Find("fail_button/fail_main").gameObject;
        _exitButton_Exit = transform.Find("fail_button/fail_again").gameObject;
        _showLabel = transform.Find("levelName").GetComponent<UILabel>();
        _show2Label = transform.Find("failReason").GetComponent<UILabel>();
        fail_title = transform.Find("fail_ui/fail_title").GetComponent<UITexture>();
        fail_light = transform.Find("fail_ui/fail_light").GetComponent<UITexture>();

        BuyGoldGiftBtn = transform.Find("TuisongGoldPanel/buyGoldButton").gameObject;
        // Unlike the other two buy buttons, the weapon offer's button sits under its TuisongRight
        // child.
        BuyYinGiftBtn = transform.Find("TuisongWeaponPanel/TuisongRight/buyYinButton").gameObject;
        BuyPropBtn = transform.Find("TuisongPropPanel/buyPropButton").gameObject;//购买陷阱的那个按钮
    }

    public void AddEvent()
    {

        UIEventListener.Get(_exitButton_Exit).onClick = AgainGame;
        UIEventListener.Get(_exitButton_Fail).onClick = ExitGame;
       
        UIEventListener.Get(BuyGoldGiftBtn).onClick = BuyGoldGift;
        UIEventListener.Get(BuyYinGiftBtn).onClick = BuyYinGift;
        UIEventListener.Get(BuyPropBtn).onClick = BuyPropGift;




    }

    /// <summary>
    /// Exactly one offer panel ends up active. A panel counts as available while its TuisongData
    /// show counter is zero. Random.value decides whether gold or weapon is tried first: above 0.5
    /// tries gold, and 0.5 or less tries weapon. The prop panel is the fallback when neither is
    /// available. Example: rdm 0.7 with GoldGiftShowNum 1 and WeaponPanelShowNum 0 gives the weapon
    /// panel.
    /// </summary>
    public void ShowWhichPanel()
    {
         //产生一个0-1的浮点随机数。
        float rdm = UnityEngine.Random.value;
        //大于0.5
        if (rdm > 0.5f)
        {
            //优先显示【金币的那个界面】
            if (TuisongData.GoldGiftShowNum == 0)
            {
                //先激活金币类
                NGUITools.SetActive(TuisongPropPanel, false);
                NGUITools.SetActive(TuisongWeaponPanel, false);
                NGUITools.SetActive(TuisongGoldPanel, true);
                
            }
            //优先显示武器那个面板
            else if (TuisongData.WeaponPanelShowNum == 0)
            {
                // Only the weapon branches fill TuisongLeft, TuisongRight and failTuisongText2,
                // which the PlayAnim chain needs. These are scene-wide lookups by name, not
                // searches under this object. The text sprite is hidden here so PlayText can
                // reveal it after the slide.
                TuisongLeft = GameObject.Find("TuisongLeft").GetComponent<UITexture>();
                TuisongRight = GameObject.Find("TuisongRight").GetComponent<UITexture>();
                failTuisongText2 = GameObject.Find("failTuisongText2").GetComponent<UISprite>();
                failTuisongText2.enabled = false;
                //先激活武器的那边

                NGUITools.SetActive(TuisongPropPanel, false);
                NGUITools.SetActive(TuisongWeaponPanel, true);
                NGUITools.SetActive(TuisongGoldPanel, false);
                //播放动画
                PlayAnim();

            }
            //优先显示道具
            else { 
                      NGUITools.SetActive(TuisongPropPanel,true);
                      NGUITools.SetActive(TuisongWeaponPanel, false);
                      NGUITools.SetActive(TuisongGoldPanel, false);
                   }
        }
        else
        {
            //如果武器的那个礼包可以被激活
            if (TuisongData.WeaponPanelShowNum == 0)
            {
                // Same setup as the weapon branch above; this one is tried first when the random
                // value is 0.5 or less.
                TuisongLeft = GameObject.Find("TuisongLeft").GetComponent<UITexture>();
                TuisongRight = GameObject.Find("TuisongRight").GetComponent<UITexture>();
                failTuisongText2 = GameObject.Find("failTuisongText2").GetComponent<UISprite>();
                failTuisongText2.enabled = false;
                //先激活武器的那边

                NGUITools.SetActive(TuisongPropPanel, false);
                NGUITools.SetActive(TuisongWeaponPanel, true);
                NGUITools.SetActive(TuisongGoldPanel, false);
                //播放动画
                PlayAnim();
            }
            //优先显示【金币的那个界面】
            else if(TuisongData.GoldGiftShowNum == 0)
            {
                NGUITools.SetActive(TuisongPropPanel, false);
                NGUITools.SetActive(TuisongWeaponPanel, false);
                NGUITools.SetActive(TuisongGoldPanel, true);
            }
            else
            {
                NGUITools.SetActive(TuisongPropPanel, true);
                NGUITools.SetActive(TuisongWeaponPanel, false);
                NGUITools.SetActive(TuisongGoldPanel, false);
            }
        }
    }

    //每帧控制这两个按钮。购买之后，下一帧就会关闭
    private void ShowButton()
    {
        // The prop buy button is not toggled here, only the gold and weapon ones.
        BuyGoldGiftBtn.SetActive(TuisongData.GoldGiftShowNum == 0);
        BuyYinGiftBtn.SetActive(TuisongData.WeaponPanelShowNum == 0);
    }
    //金币
    public void BuyGoldGift(GameObject obj)
    {
        // The clicked object is ignored; button visibility is left to ShowButton.
        MM.Buy(MM.GoldGift);
    }
    public void BuyPropGift(GameObject obj)
    {
        MM.Buy(MM.PropGift);
    }

    public void BuyYinGift(GameObject go)
    {
        MM.Buy(MM.YinGift);
    }


    /// <summary>
    /// Starts a three-step chain advanced only by the left tween's onFinished. Both sides slide
    /// forward, then PlayReverse slides them back, then PlayText shows the text. Each step clears
    /// both handler lists before adding the next; otherwise the finished step would run again when
    /// the following tween ends. The weapon branch of ShowWhichPanel must have set the fields
    /// first.
    /// </summary>
    public void PlayAnim()
    {
        TuisongLeft.GetComponent<TweenPosition>().onFinished.Clear();
        TuisongRight.GetComponent<TweenPosition>().onFinished.Clear();
        TuisongLeft.GetComponent<TweenPosition>().PlayForward();
        TuisongRight.GetComponent<TweenPosition>().PlayForward();
        TuisongLeft.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(PlayReverse));
    }
    public void PlayReverse()
    {
        TuisongLeft.GetComponent<TweenPosition>().onFinished.Clear();
        TuisongRight.GetComponent<TweenPosition>().onFinished.Clear();
        TuisongLeft.GetComponent<TweenPosition>().PlayReverse();
        TuisongRight.GetComponent<TweenPosition>().PlayReverse();

        TuisongLeft.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(PlayText));
    }
    public void PlayText()
    {
        // Clearing here ends the chain, so the text appears only once.
        TuisongLeft.GetComponent<TweenPosition>().onFinished.Clear();
        TuisongRight.GetComponent<TweenPosition>().onFinished.Clear();
        failTuisongText2.enabled = true;
        failTuisongText2.GetComponent<TweenScale>().PlayForward();

    }


    /// <summary>
    /// 再次挑战
    /// </summary>
    /// <param name="game"></param>
    public void AgainGame(GameObject game)
    {
        // The scene name is one-based with an underscore, unlike the dash used for analytics. For
        // example, levelIndex 1 and levelInfo 0 give "level2_1".
        Time.timeScale = 1.0f;
        Loading.GetInstance().loadScene("level"+(LevelDataManager.GetInstance().levelIndex+1)+"_"+(LevelDataManager.GetInstance().levelInfo+1));
    }
    public void ExitGame(GameObject game)
    {
        Time.timeScale = 1.0f;

        gl.isLeaveLevel=true;
        gl.isSelectLv = false;
        Loading.GetInstance().loadSceneToMain("UIMain");
        gl.isReturnHome = true;
        // Carries the failed level's levelInfo into selectID for the main menu.
        LevelDataManager.GetInstance().selectID = LevelDataManager.GetInstance().levelInfo;
        //退出挑战界面的gohome
      if(GuiderManager.StepCheck(57,1,1)==true)
       {
           GuiderManager.cur_step = 57;
       }


    }

    /// <summary>
    /// 显示信息
    /// </summary>
    public void ShowInfo()
    {
        //显示关卡名称
        _showLabel.text = LevelDataManager.nameAre[LevelDataManager.GetInstance().levelIndex, LevelDataManager.GetInstance().levelInfo];
        // Both lookups index static arrays with the current level and failure indices, so those
        // indices must stay in range while this screen is active.
        _show2Label.text = "失败原因:" + gl.fail_place[gl.fail_place_index];
    }
}
