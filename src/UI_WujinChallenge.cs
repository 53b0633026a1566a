using UnityEngine;

/// <summary>
/// Challenge reward panel: three best-score thresholds, each reward claimable once and kept in
/// WujinData.
/// </summary>
public class UI_WujinChallenge : MonoBehaviour {


    //关闭界面的按钮
    private GameObject exit;

    /*-------------------------------------1--------------------------------*/
    private GameObject Btn_Reward1;//领取按钮

    private UISprite prop1Gray;

    private UISprite prop1_Get;//获得状态

    private UISprite prop1_GetGray;

    private UISprite prop1;//状态对应的道具

    private UILabel prop1Text;

    private UILabel prop1ScoreText;//判断达成的分数数值

    /*-------------------------------------2--------------------------------*/
    private GameObject Btn_Reward2;

    private UISprite prop2Gray;

    private UISprite prop2_Get;

    private UISprite prop2_GetGray;

    private UISprite prop2;

    private UILabel prop2Text;

    private UILabel prop2ScoreText;
    /*-------------------------------------3--------------------------------*/
    private GameObject Btn_Reward3;

    private UISprite prop3Gray;

    private UISprite prop3_Get;

    private UISprite prop3_GetGray;

    private UISprite prop3;

    private UILabel prop3Text;

    private UILabel prop3ScoreText;


    //XX历史最高记录

    private UILabel highestText;

    private UILabel highestText0;

    private GameObject GetReward;

    private PropData rewardProp;

    /// <summary>
    /// Per reward state: -1 not reached, 0 ready to claim, 1 claimed.
    /// </summary>
    private int getReward1 = -1;//是否可领取
    private int getReward2 = -1;
    private int getReward3 = -1;

    /// <summary>
    /// Thresholds checked against gl.removeScore; a best score of 180000 unlocks rewards 1 and 2.
    /// </summary>
    private int score1 = 100000;
    private int score2 = 180000;
    private int score3 = 298000;

	// Use this for initialization
	void Start () {
        // Init runs first so the states come from WujinData before any Update.
        Init();
        FindObj();
        AddEvent();
	}

    void Init() {
        getReward1 = WujinData.getReward1;
        getReward2 = WujinData.getReward2;
        getReward3 = WujinData.getReward3;
    }

    // Update is called once per frame
	void Update () {
        ShowProp1();
        ShowProp2();
        ShowProp3();
        // ChangeNum writes claims back before GetAward runs, so a state of 1 is stored and
        // GetAward never turns it back to 0.
        ChangeNum();
        GetAward();
        ShowHistroyScore();

        // In the editor only, keys A and D lift the best score and set reward 1 as claimed, without any checks.
#if UNITY_EDITOR
        if (Input.GetKeyDown(KeyCode.A)) {
            gl.removeScore += 500000000;
        }
        if (Input.GetKeyDown(KeyCode.D)) {
            getReward1 = 1;
        }
#endif
	}

    void FindObj() {
        exit = transform.Find("rewardPanel/exit").gameObject;

        highestText = transform.Find("rewardPanel/score").GetComponent<UILabel>();

        Btn_Reward1 = transform.Find("rewardPanel/rewardPart1/getButton").gameObject;
        Btn_Reward2 = transform.Find("rewardPanel/rewardPart2/getButton").gameObject;
        Btn_Reward3 = transform.Find("rewardPanel/rewardPart3/getButton").gameObject;

        prop1Gray = transform.Find("rewardPanel/rewardPart1/bgGray").GetComponent<UISprite>();
        prop2Gray = transform.Find("rewardPanel/rewardPart2/bgGray").GetComponent<UISprite>();
        prop3Gray = transform.Find("rewardPanel/rewardPart3/bgGray").GetComponent<UISprite>();

        prop1_Get = transform.Find("rewardPanel/rewardPart1/bgKuang").GetComponent<UISprite>();
        prop2_Get = transform.Find("rewardPanel/rewardPart2/bgKuang").GetComponent<UISprite>();
        prop3_Get = transform.Find("rewardPanel/rewardPart3/bgKuang").GetComponent<UISprite>();

        prop1_GetGray = transform.Find("rewardPanel/rewardPart1/bgKuangGray").GetComponent<UISprite>();
        prop2_GetGray = transform.Find("rewardPanel/rewardPart2/bgKuangGray").GetComponent<UISprite>();
        prop3_GetGray = transform.Find("rewardPanel/rewardPart3/bgKuangGray").GetComponent<UISprite>();

        prop1 = transform.Find("rewardPanel/rewardPart1/prop").GetComponent<UISprite>();
        prop2 = transform.Find("rewardPanel/rewardPart2/prop").GetComponent<UISprite>();
        prop3 = transform.Find("rewardPanel/rewardPart3/prop").GetComponent<UISprite>();

        prop1Text = transform.Find("rewardPanel/rewardPart1/propText").GetComponent<UILabel>();
        prop2Text = transform.Find("rewardPanel/rewardPart2/propText").GetComponent<UILabel>();
        prop3Text = transform.Find("rewardPanel/rewardPart3/propText").GetComponent<UILabel>();
        
        prop1ScoreText = transform.Find("rewardPanel/rewardPart1/score").GetComponent<UILabel>();
        prop2ScoreText = transform.Find("rewardPanel/rewardPart2/score").GetComponent<UILabel>();
        prop3ScoreText = transform.Find("rewardPanel/rewardPart3/score").GetComponent<UILabel>();

        // Looked up under the parent, so this panel and GetReward must be siblings.
        GetReward = transform.parent.FindChild("GetReward").gameObject;

        highestText0 = transform.Find("rewardPanel/score0").GetComponent<UILabel>();
    }

    void AddEvent() {
        UIEventListener.Get(Btn_Reward1).onClick = GetReward_1;
        UIEventListener.Get(Btn_Reward2).onClick = GetReward_2;
        UIEventListener.Get(Btn_Reward3).onClick = GetReward_3;
        UIEventListener.Get(exit).onClick = ClosePanel;
    }

    void ClosePanel(GameObject g) {
        AudioManger.shot = false;
        if (AudioManger.drama != null) {
            AudioManger.drama.PlayGeneAudio(UIRoot.list[0].gameObject, AudioCfg.UISound.click3, false, false, 1.0f, false);
        }
        // Sends 1 so the main menu shows its Sl mask again.
        EventManager.GetInstance().dispath(EventKey.showUV, null, 1);
        this.gameObject.SetActive(false);
    }

    void GetReward_1(GameObject g) {
        if (getReward1 == -1) {
            Helper.ToastShow("未完成,不可领取");
        }
        else if (getReward1 == 0) {
            OpenGetRewardPanel(10309, 1);
            // State goes to 1 right after granting, so a second tap only shows the claimed toast.
            getReward1 = 1;
        }
        else if (getReward1 == 1) {
            Helper.ToastShow("已领取");
        }
    }

    void GetReward_2(GameObject g) {
        if (getReward2 == -1) {
            Helper.ToastShow("未完成,不可领取");
        }
        else if (getReward2 == 0) {
            OpenGetRewardPanel(10311, 1);
            getReward2 = 1;
        }
        else if (getReward2 == 1) {
            Helper.ToastShow("已领取");
        }
    }

    void GetReward_3(GameObject g) {
        if (getReward3 == -1) {
            Helper.ToastShow("未完成,不可领取");
        }
        else if (getReward3 == 0) {
            OpenGetRewardPanel(10312, 1);
            getReward3 = 1;
        }
        else if (getReward3 == 1) {
            Helper.ToastShow("已领取");
        }
    }

    void ShowHistroyScore() {
        if (gl.removeScore == 0) {
            highestText0.enabled = true;
            highestText.enabled = false;
        }
        else {
            highestText0.enabled = false;
            highestText.enabled = true;
            highestText.text = "" + gl.removeScore;
        }
    }

    void ShowProp1() {
        if (getReward1 == -1) {
            // State 0 changes only the button sprite; the frames keep what state -1 set.
            prop1Gray.enabled = false;
            prop1_GetGray.enabled = false;
            prop1_Get.enabled = true;
            Btn_Reward1.GetComponent<UISprite>().spriteName = "未达到领取要求";
        }
        else if(getReward1 == 0){
            Btn_Reward1.GetComponent<UISprite>().spriteName = "领取按钮-up";
        }
        else if (getReward1 == 1) {
            prop1Gray.enabled = true;
            prop1_GetGray.enabled = true;
            prop1_Get.enabled = false;
            Btn_Reward1.GetComponent<UISprite>().spriteName = "已领取";
        }
    }

    void ShowProp2() {
        if (getReward2 == -1) {
            prop2Gray.enabled = false;
            prop2_GetGray.enabled = false;
            prop2_Get.enabled = true;
            Btn_Reward2.GetComponent<UISprite>().spriteName = "未达到领取要求";
        }
        else if (getReward2 == 0) {
            Btn_Reward2.GetComponent<UISprite>().spriteName = "领取按钮-up";
        }
        else if (getReward2 == 1) {
            prop2Gray.enabled = true;
            prop2_GetGray.enabled = true;
            prop2_Get.enabled = false;
            Btn_Reward2.GetComponent<UISprite>().spriteName = "已领取";
        }
    }

    void ShowProp3() {
        if (getReward3 == -1) {
            prop3Gray.enabled = false;
            prop3_GetGray.enabled = false;
            prop3_Get.enabled = true;
            Btn_Reward3.GetComponent<UISprite>().spriteName = "未达到领取要求";
        }
        else if (getReward3 == 0) {
            Btn_Reward3.GetComponent<UISprite>().spriteName = "领取按钮-up";
        }
        else if (getReward3 == 1) {
            prop3Gray.enabled = true;
            prop3_GetGray.enabled = true;
            prop3_Get.enabled = false;
            Btn_Reward3.GetComponent<UISprite>().spriteName = "已领取";
        }
    }

    void ChangeNum() {
        if (getReward1 != WujinData.getReward1) {
            WujinData.getReward1 = getReward1;
        }

        if (getReward2 != WujinData.getReward2) {
            WujinData.getReward2 = getReward2;
        }

        if (getReward3 != WujinData.getReward3) {
            WujinData.getReward3 = getReward3;
        }
    }

    void GetAward() {
        // A claimed reward is never set back, so each reward is granted at most once.
        if (getReward1 != 1 && gl.removeScore >= score1) {
            getReward1 = 0;
        }
        if (getReward2 != 1 && gl.removeScore >= score2) {
            getReward2 = 0;
        }
        if (getReward3 != 1 && gl.removeScore >= score3) {
            getReward3 = 0;
        }
    }


    /// <summary>
    /// The item goes to the player here; resReward only passes the same data on.
    /// </summary>
    void OpenGetRewardPanel(int a = 0, int b = 0) {
        GetReward.SetActive(true);
        GetReward.GetComponent<TweenScale>().ResetToBeginning();
        GetReward.GetComponent<TweenScale>().PlayForward();

        PropData prop = new PropData();
        prop.id = a;
        prop.num = b;

        PropData.AddToPlayer(prop.id, prop.num);

        rewardProp = prop;

        //将奖励的信息传过去
        EventManager.GetInstance().dispath(EventKey.resReward, rewardProp, a);
    }
}
