/*
 * Shows the endless mode's three daily score rewards and lets the player claim each one once
 * today's score reaches its threshold. Each reward has a state of -1 (not reached), 0 (claimable)
 * or 1 (claimed). Start loads these states from WujinData, and each frame changeNum writes them
 * back. Every Update restyles the three panels from the states, syncs them, promotes rewards whose
 * threshold is met, and refreshes the score label. Clicking a claimable button adds the item to
 * the player, opens the GetReward panel and broadcasts the award through EventManager.
 */
using UnityEngine;
//无尽山谷模式--日常成就界面
public class UI_WujinEvery : MonoBehaviour
{
    /// <summary>
    /// Thresholds are compared with gl.wujinScoreToday using &gt;=. For example, a score of 30000
    /// makes rewards 1 and 2 claimable but leaves reward 3 locked.
    /// </summary>
    private int needScore1 = 10000;
    private int needScore2 = 30000;
    private int needScore3 = 70000;

    /// <summary>
    /// State codes: -1 not reached, 0 claimable, 1 claimed. init overwrites these initial values in
    /// Start, before the first Update, so they never reach the display.
    /// </summary>
    private int prop1State = -1;
    private int prop2State;
    private int prop3State = 1;

    private GameObject exit;

    private GameObject getReward1;
    private GameObject getReward2;
    private GameObject getReward3;

    private UISprite spriteGray1;
    private UISprite spriteGray2;
    private UISprite spriteGray3;

    private UISprite spriteKuang1;
    private UISprite spriteKuang2;
    private UISprite spriteKuang3;

    /// <summary>
    /// These hold the bgKuangGray children, which are shown together with bgGray only once a reward
    /// is claimed.
    /// </summary>
    private UISprite spriteKuangLight1;
    private UISprite spriteKuangLight2;
    private UISprite spriteKuangLight3;

    private UISprite prop1;
    private UISprite prop2;
    private UISprite prop3;

    private UILabel propText1;
    private UILabel propText2;
    private UILabel propText3;

    private UILabel propScore1;
    private UILabel propScore2;
    private UILabel propScore3;

    private UILabel displayScore;

    /// <summary>
    /// Despite its name, this is a sibling: the GetReward panel found under this object's parent.
    /// OpenGetRewardPanel activates it.
    /// </summary>
    private GameObject parent;

    /// <summary>
    /// Holds the most recently granted PropData, which is sent as the payload of the award event.
    /// </summary>
    private PropData award;

    /// <summary>
    /// The score0 label shown instead of displayScore while today's score is zero.
    /// </summary>
    private UILabel scoreBefore;

    /// <summary>
    /// addEvent depends on findObj having already resolved the button objects. init only reads
    /// WujinData, so it can run first.
    /// </summary>
    void Start()
    {
        init();

        findObj();

        addEvent();
    }

    private void init()
    {
        // Reward 1's state lives in WujinData.WJstate; rewards 2 and 3 use their own fields.
        prop1State = WujinData.WJstate;
        prop2State = WujinData.WujinKillerNumState;
        prop3State = WujinData.WujinMoneyNumState;

    }

    /// <summary>
    /// The show methods run before getAward, so a newly reached threshold appears as claimable one
    /// frame later. WujinData also receives the new 0 state on that next frame's changeNum.
    /// </summary>
    void Update()
    {
        showProp1();
        showProp2();
        showProp3();

        changeNum();

        getAward();

        showDailyScore();

        if (Debug.isDebugBuild && Input.GetKeyDown(KeyCode.A))
        {
            // In debug builds, pressing A adds 5000 to today's score, which unlocks a reward on the
            // same frame once a threshold is crossed.
            gl.wujinScoreToday += 5000;
        }

        if (Debug.isDebugBuild && Input.GetKeyDown(KeyCode.D))
        {
            // In debug builds, pressing D marks reward 1 as claimed without granting its item.
            prop1State = 1;
        }
    }

    /// <summary>
    /// All paths are fixed child paths of the prefab. If a child is renamed or missing, Find
    /// returns null and the chained .gameObject or GetComponent throws.
    /// </summary>
    private void findObj()
    {
        exit = transform.Find("rewardPanel/exit").gameObject;

        displayScore = transform.Find("rewardPanel/score").GetComponent<UILabel>();

        getReward1 = transform.Find("rewardPanel/rewardPart1/getButton").gameObject;
        getReward2 = transform.Find("rewardPanel/rewardPart2/getButton").gameObject;
        getReward3 = transform.Find("rewardPanel/rewardPart3/getButton").gameObject;

        spriteGray1 = transform.Find("rewardPanel/rewardPart1/bgGray").GetComponent<UISprite>();
        spriteGray2 = transform.Find("rewardPanel/rewardPart2/bgGray").GetComponent<UISprite>();
        spriteGray3 = transform.Find("rewardPanel/rewardPart3/bgGray").GetComponent<UISprite>();

        spriteKuang1 = transform.Find("rewardPanel/rewardPart1/bgKuang").GetComponent<UISprite>();
        spriteKuang2 = transform.Find("rewardPanel/rewardPart2/bgKuang").GetComponent<UISprite>();
        spriteKuang3 = transform.Find("rewardPanel/rewardPart3/bgKuang").GetComponent<UISprite>();

        spriteKuangLight1 = transform.Find("rewardPanel/rewardPart1/bgKuangGray").GetComponent<UISprite>();
        spriteKuangLight2 = transform.Find("rewardPanel/rewardPart2/bgKuangGray").GetComponent<UISprite>();
        spriteKuangLight3 = transform.Find("rewardPanel/rewardPart3/bgKuangGray").GetComponent<UISprite>();

        prop1 = transform.Find("rewardPanel/rewardPart1/prop").GetComponent<UISprite>();
        prop2 = transform.Find("rewardPanel/rewardPart2/prop").GetComponent<UISprite>();
        prop3 = transform.Find("rewardPanel/rewardPart3/prop").GetComponent<UISprite>();

        propText1 = transform.Find("rewardPanel/rewardPart1/propText").GetComponent<UILabel>();
        propText2 = transform.Find("rewardPanel/rewardPart2/propText").GetComponent<UILabel>();
        propText3 = transform.Find("rewardPanel/rewardPart3/propText").GetComponent<UILabel>();

        propScore1 = transform.Find("rewardPanel/rewardPart1/score").GetComponent<UILabel>();
        propScore2 = transform.Find("rewardPanel/rewardPart2/score").GetComponent<UILabel>();
        propScore3 = transform.Find("rewardPanel/rewardPart3/score").GetComponent<UILabel>();

        // Looks up the GetReward panel among this object's siblings rather than its own children.
        parent = transform.parent.FindChild("GetReward").gameObject;

        scoreBefore = transform.Find("rewardPanel/score0").GetComponent<UILabel>();
    }
    private void addEvent()
    {
        // Each button gets its own handler. Assigning with = replaces any onClick delegate already
        // set on that listener.
        UIEventListener.Get(getReward1).onClick = GetReward_1;
        UIEventListener.Get(getReward2).onClick = GetReward_2;
        UIEventListener.Get(getReward3).onClick = GetReward_3;

        UIEventListener.Get(exit).onClick = ClosePanel;
    }
    /// <summary>
    /// Plays the button sound only when an AudioManger instance exists. It then dispatches
    /// Snow_Wujin_Refresh with no payload so other screens refresh, and hides this panel, which
    /// stops Update and the per-frame sync.
    /// </summary>
    private void ClosePanel(GameObject tmp)
    {
        AudioManger.isPlayBgAudio = false;
        if (AudioManger.Instance != null)
            AudioManger.Instance.PlayGeneAudio(UIRoot.list[0].gameObject, AudioCfg.UISound.SureButtonKey, false, false, 1);

        EventManager.GetInstance().dispath(EventKey.Snow_Wujin_Refresh, null);
        gameObject.SetActive(false);
    }
    /// <summary>
    /// A state of 0 grants the item, then sets the state to 1. The next changeNum stores that 1,
    /// and getAward skips states at 1, so the reward cannot become claimable again. States -1 and 1
    /// only show a toast.
    /// </summary>
    private void GetReward_1(GameObject go)
    {
        if (prop1State == -1)
        {
            Helper.ToastShow("未完成,不可领取");
        }
        else if (prop1State == 0)
        {
            OpenGetRewardPanel(10201, 5000);
            prop1State = 1;
        }
        else if (prop1State == 1)
        {
            Helper.ToastShow("已领取");
        }
    }
    /// <summary>
    /// Same pattern as GetReward_1; only the item id and count differ.
    /// </summary>
    private void GetReward_2(GameObject go)
    {
        if (prop2State == -1)
        {
            Helper.ToastShow("未完成,不可领取");
        }
        else if (prop2State == 0)
        {
            OpenGetRewardPanel(10202, 1000);
            prop2State = 1;
        }
        else if (prop2State == 1)
        {
            Helper.ToastShow("已领取");
        }
    }
    /// <summary>
    /// Same pattern, granting a single item.
    /// </summary>
    private void GetReward_3(GameObject go)
    {
        if (prop3State == -1)
        {
            Helper.ToastShow("未完成,不可领取");
        }
        else if (prop3State == 0)
        {
            OpenGetRewardPanel(10405, 1);
            prop3State = 1;
        }
        else if (prop3State == 1)
        {
            Helper.ToastShow("已领取");
        }
    }

    /// <summary>
    /// While today's score is 0, the score0 label stands in for the numeric one.
    /// </summary>
    private void showDailyScore()
    {
        if (gl.wujinScoreToday == 0)
        {
            displayScore.enabled = false;
            scoreBefore.enabled = true;
        }
        else
        {
            displayScore.enabled = true;
            displayScore.text = "" + gl.wujinScoreToday;

            scoreBefore.enabled = false;
        }
    }

    /// <summary>
    /// States -1 and 1 set all three frame sprites explicitly. State 0 only changes the button
    /// sprite and keeps whatever frame visibility the previous state left. On the normal -1 to 0
    /// path, that is the unclaimed look.
    /// </summary>
    private void showProp1()
    {
        if (prop1State == -1)
        {
            spriteGray1.enabled = false;
            spriteKuangLight1.enabled = false;

            spriteKuang1.enabled = true;

            // Sprite names are atlas keys and must exist in the button's atlas.
            getReward1.GetComponent<UISprite>().spriteName = "未达到领取要求";
        }
        else if (prop1State == 0)
        {
            getReward1.GetComponent<UISprite>().spriteName = "领取按钮-up";
        }
        else if (prop1State == 1)
        {
            spriteGray1.enabled = true;
            spriteKuangLight1.enabled = true;
            spriteKuang1.enabled = false;

            getReward1.GetComponent<UISprite>().spriteName = "已领取";
        }
    }

    /// <summary>
    /// Same display rules as showProp1, for the second panel.
    /// </summary>
    private void showProp2()
    {
        if (prop2State == -1)
        {
            spriteGray2.enabled = false;
            spriteKuangLight2.enabled = false;

            spriteKuang2.enabled = true;

            getReward2.GetComponent<UISprite>().spriteName = "未达到领取要求";
        }
        else if (prop2State == 0)
        {
            getReward2.GetComponent<UISprite>().spriteName = "领取按钮-up";
        }
        else if (prop2State == 1)
        {
            spriteGray2.enabled = true;
            spriteKuangLight2.enabled = true;
            spriteKuang2.enabled = false;

            getReward2.GetComponent<UISprite>().spriteName = "已领取";
        }
    }

    /// <summary>
    /// Same display rules as showProp1, for the third panel.
    /// </summary>
    private void showProp3()
    {
        if (prop3State == -1)
        {
            spriteGray3.enabled = false;
            spriteKuangLight3.enabled = false;

            spriteKuang3.enabled = true;

            getReward3.GetComponent<UISprite>().spriteName = "未达到领取要求";
        }
        else if (prop3State == 0)
        {
            getReward3.GetComponent<UISprite>().spriteName = "领取按钮-up";
        }
        else if (prop3State == 1)
        {
            spriteGray3.enabled = true;
            spriteKuangLight3.enabled = true;
            spriteKuang3.enabled = false;

            getReward3.GetComponent<UISprite>().spriteName = "已领取";
        }
    }

    /// <summary>
    /// Copies the local states into WujinData so that claims persist across panel openings, because
    /// init reloads them in Start.
    /// </summary>
    private void changeNum()
    {
        if (prop1State != WujinData.WJstate)
        {
            WujinData.WJstate = prop1State;
        }
        if (prop2State != WujinData.WujinKillerNumState)
        {
            WujinData.WujinKillerNumState = prop2State;
        }
        if (prop3State != WujinData.WujinMoneyNumState)
        {
            WujinData.WujinMoneyNumState = prop3State;
        }
    }

    /// <summary>
    /// Only promotes a state, never demotes it. Any state other than 1 becomes 0 once the score
    /// reaches the threshold, and 1 stays 1. For example, a score of 12000 sets reward 1 to 0
    /// (unless claimed) and leaves rewards 2 and 3 unchanged.
    /// </summary>
    private void getAward()
    {
        if (prop1State != 1 && gl.wujinScoreToday >= needScore1)
        {
            prop1State = 0;
        }
        if (prop2State != 1 && gl.wujinScoreToday >= needScore2)
        {
            prop2State = 0;
        }
        if (prop3State != 1 && gl.wujinScoreToday >= needScore3)
        {
            prop3State = 0;
        }
    }

    /// <summary>
    /// Restarts the panel's TweenScale from the beginning so the pop-in plays on every claim. The
    /// id also goes out as the event's second argument, which UI_WujinGetReward receives as
    /// missionKey and ignores.
    /// </summary>
    void OpenGetRewardPanel(int id=0,int num=0)
    {
        parent.SetActive(true);
        parent.GetComponent<TweenScale>().ResetToBeginning();
        parent.GetComponent<TweenScale>().PlayForward();

        PropData data = new PropData();
        data.id = id;
        data.num = num;
        // The item is added to the player here, before the popup shows it, so closing the popup
        // does not affect the grant.
        PropData.AddToPlayer(data.id, data.num);
        award = data;

        EventManager.GetInstance().dispath(EventKey.WuJin_ShowPropAward, award,id);
    }
}
