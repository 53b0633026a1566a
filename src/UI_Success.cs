/*
 * Drives the level-complete screen. Awake calls Umeng.GA.FinishLevel and derives propID from the
 * scene index. Init then fills labels and stars from the finished level, opens the level after it
 * through GetLevelInfo, and grants the reward when the guide is done or pl.lv is at least 50.
 * OnceShow must read levelIndex and levelInfo before GetLevelInfo rewrites them. Each frame,
 * Update recomputes the flat level number and ShowInfo steps the experience bar through EXPAnim.
 * The exit button returns to UIMain, while the go-on button loads the next level or first opens
 * TuisongPanel.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
public class UI_Success : MonoBehaviour
{
    GameObject exit;
    GameObject goTo;
    UILabel levelName;
    UILabel task1,
            task2,
            task3;
    UILabel levelLV;
    UILabel getExp,
            getMoney;
    UISprite Exp;
    UILabel levelScore;
    /// <summary>
    /// OnceShow reads star[0] to star[2], so the array needs at least three entries.
    /// </summary>
    public UISprite[] star;
    UISprite light;
    UISprite title;
    public GameObject SuccessPanel;

	/// <summary>
	/// addtionExp and reachMaxLV are set by GetReward and choose the EXPAnim path; levelUp marks
	/// that the cap was passed during the reachMaxLV path.
	/// </summary>
	bool addtionExp;
	bool reachMaxLV;
	bool levelUp;
	/// <summary>
	/// oldexp is pl.exp before the reward, and maxexp is the overflow to reach after a level-up.
	/// </summary>
	int newexp,oldexp,maxexp;
    public UISprite propReward;
    List<LevelTask> datas;
    public GameObject LevelUpPanel;
    /// <summary>
    /// Scene build index of the finished level, with index 0 read as 4; this is separate from
    /// LevelDataManager's own propID, which ShowInfo reads.
    /// </summary>
    private int propID;
    public GameObject newLight;
    bool Tuisong;
    /// <summary>
    /// Flat number of the level the indices point at, levelIndex * 8 + levelInfo, refreshed by
    /// Update each frame.
    /// </summary>
    int levelAllInfo;
    int rewardRow;      // the finished level's levelReward row, read before GetLevelInfo moves levelIndex and levelInfo on
    GameObject tuisongPanel;

    private void Awake()
    {
        // Runs before Init, so the label still names the finished level, e.g. levelIndex 0 and
        // levelInfo 2 give "level1-3".
        Umeng.GA.FinishLevel("level" + (LevelDataManager.GetInstance().levelIndex + 1) + "-" + (LevelDataManager.GetInstance().levelInfo + 1));
        // Resets time scale to 1; UI_Story sets it to 0 while a story is open.
        Time.timeScale = 1;
        // Stays hidden until EXPAnim shows it on a level-up.
        newLight.active = false;
        OnFindObj();
        AddEvent();
        PlayAnim();
        // GetLevelInfo and GotoNextGame subtract 4 from this value, so scene 0 maps to levelInfo
        // 0, the same as scene 4.
        propID = Application.loadedLevel;
        if (propID == 0)
        {
            propID = 4;
        }
        // Init uses propID, so it has to come after the lines above.
        Init();
        propReward.gameObject.SetActive(false);

        if (AudioManger.instance != null)
        {
            AudioManger.instance.PlayBackAudio(AudioCfg.BackMusic.success, false, 0.4f);
        }

        gl.AchievementPageShouldBack = false;
    }
    public void Init()
    {
        PlayerDataManager.LoadInfo();
        PlayerDataManager.GetData(pl.lv);
        LevelTaskManager.LoadInfo();
        // Task data uses a 1-based id, while the reward row is 0-based. For example, levelIndex 1
        // and levelInfo 2 give task id 11 but reward row 10.
        datas = LevelTaskManager.getLevelTaskData(LevelDataManager.GetInstance().levelIndex * 8 + LevelDataManager.GetInstance().levelInfo + 1);//可以获得该关卡中的任务
        LocalDataManager.saveData(LevelDataManager.GetInstance());
        LevelDataManager.GetInstance().GetReward();
        // Fills the name, star and reward texts while levelIndex and levelInfo still point at the
        // finished level.
        OnceShow();
        // Counts the cells of the levelIsLock grid that hold -1; Cast<int> walks the 2D array as
        // one sequence.
        System.Func<int> locked = () => LevelDataManager.GetInstance().levelIsLock.Cast<int>().Count(v => v == -1);
        int lockedBefore = locked();
        GetLevelInfo();
        // 每次通关新的关卡就可以获得两次的强化机会 (GuiderCfg.OpenPros1)
        if (locked() < lockedBefore) Charge.strenthenedNum += 2;
        // When this fails, no gold is added and both EXPAnim flags stay false, so the bar does not
        // move.
        if (GuiderManager.IsFinishGuide()||pl.lv>=50)
        {
            GetReward();
        }
    }
    /// <summary>
    /// Finds the finished level from propID - 4, writes 0 into the levelIsLock cell of the level
    /// after it, and saves. Below 7, the current levelIndex is kept and levelInfo + 1 is opened,
    /// e.g. propID 6 opens [levelIndex, 3]. At 7 and 15 a group of eight ends, so cell 0 of
    /// levelIndex 1 or 2 opens and levelInfo becomes 0. Other values fold into levelIndex 1 or 2
    /// modulo 8, e.g. propID 13 gives 9 % 8 = 1 and opens [1, 2].
    /// </summary>
    public void GetLevelInfo()
    {
        LevelDataManager.GetInstance().levelInfo = propID - 4;
        if (LevelDataManager.GetInstance().levelInfo < 7)
		{
            LevelDataManager.GetInstance().levelIsLock[LevelDataManager.GetInstance().levelIndex, LevelDataManager.GetInstance().levelInfo + 1] = 0;
        }
        else if (LevelDataManager.GetInstance().levelInfo==7)
		{
            LevelDataManager.GetInstance().levelIndex = 1;
            LevelDataManager.GetInstance().levelInfo = 0;
            LevelDataManager.GetInstance().levelIsLock[LevelDataManager.GetInstance().levelIndex, LevelDataManager.GetInstance().levelInfo] = 0;
        }
        else if (LevelDataManager.GetInstance().levelInfo > 7 && LevelDataManager.GetInstance().levelInfo <15)
		{
            LevelDataManager.GetInstance().levelIndex = 1;
            LevelDataManager.GetInstance().levelInfo = (propID - 4) % 8;
            LevelDataManager.GetInstance().levelIsLock[LevelDataManager.GetInstance().levelIndex, LevelDataManager.GetInstance().levelInfo + 1] = 0;
        }
        else if(LevelDataManager.GetInstance().levelInfo==15)
		{
            LevelDataManager.GetInstance().levelIndex = 2;
            LevelDataManager.GetInstance().levelInfo = 0;
            LevelDataManager.GetInstance().levelIsLock[LevelDataManager.GetInstance().levelIndex, LevelDataManager.GetInstance().levelInfo] = 0;
        }
        else if (LevelDataManager.GetInstance().levelInfo > 15)
        {
            LevelDataManager.GetInstance().levelIndex = 2;
            LevelDataManager.GetInstance().levelInfo = (propID - 4) % 8;
            LevelDataManager.GetInstance().levelIsLock[LevelDataManager.GetInstance().levelIndex, LevelDataManager.GetInstance().levelInfo + 1] = 0;
        }
        LevelDataManager.SaveData();
    }

    private void Update()
    {
        // Read after GetLevelInfo has run; GotoGame uses this value to pick which gift flag to
        // check.
        levelAllInfo = LevelDataManager.GetInstance().levelInfo + LevelDataManager.GetInstance().levelIndex * 8;
        ShowInfo();
    }

    public void OnFindObj()
    {
        exit = transform.Find("success_exit").gameObject;
        goTo = transform.Find("success_goto").gameObject;
        levelName = transform.Find("levelName").GetComponent<UILabel>();
        task1 = transform.Find("task/success_task1").GetComponent<UILabel>();
        task2 = transform.Find("task/success_task2").GetComponent<UILabel>();
        task3 = transform.Find("task/success_task3").GetComponent<UILabel>();
        levelLV = transform.Find("playerLevel/playerLV").GetComponent<UILabel>();
        getExp = transform.Find("success_ui/getEXP").GetComponent<UILabel>();
        getMoney = transform.Find("success_ui/getMoney").GetComponent<UILabel>();
        Exp = transform.Find("playerLevel/playerEXP").GetComponent<UISprite>();
        levelScore = transform.Find("levelScore").GetComponent<UILabel>();
        light = transform.Find("success_ui/success_light").GetComponent<UISprite>();
        title = transform.Find("success_ui/success_title").GetComponent<UISprite>();
        // Found from the root, so TuisongPanel has to be a direct child of the root rather than of
        // this panel.
        tuisongPanel = transform.root.Find("TuisongPanel").gameObject;
    }

    public void AddEvent()
    {
        UIEventListener.Get(exit).onClick = ExitGame;
        UIEventListener.Get(goTo).onClick = GotoGame;
    }

    public void PlayAnim()
    {
        // Reset then play, so the light and title tweens start from their first frame each time
        // the screen opens.
        light.GetComponent<TweenWidth>().ResetToBeginning();
        light.GetComponent<TweenWidth>().PlayForward();

        title.GetComponent<TweenScale>().ResetToBeginning();
        title.GetComponent<TweenScale>().PlayForward();
    }
    int showExpAnim = 4;
    public void OnceShow()
    {
        levelName.text = LevelDataManager.allLevelName[LevelDataManager.GetInstance().levelIndex, LevelDataManager.GetInstance().levelInfo];
        // datas must hold at least three tasks for these three labels.
        task1.text = LevelTaskManager.getTaskDes(datas[0]);
        task2.text = LevelTaskManager.getTaskDes(datas[1]);
        task3.text = LevelTaskManager.getTaskDes(datas[2]);
        levelScore.text = "" + gl.levelScore;
        // The difficulty value offsets the task slot, so the stars reflect the three slots
        // starting at taskIndex; a slot holding 0 hides its star.
        int taskIndex = LevelDataManager.GetDifficulty(LevelDataManager.GetInstance().levelDiff);
        for(int i=0;i<3;i++)
            {
        if (LevelDataManager.GetInstance().levelTask[LevelDataManager.GetInstance().levelIndex, LevelDataManager.GetInstance().levelInfo,i+taskIndex]==0)
        {
            star[i].enabled = false;
        }
        else
        {
            star[i].enabled = true;
        }
           }
        rewardRow = LevelDataManager.GetInstance().levelIndex * 8 + LevelDataManager.GetInstance().levelInfo;
        // Column 0 of the reward row is shown as money and column 1 as experience, the same
        // columns GetReward adds.
        getMoney.text = "" + LevelDataManager.GetInstance().levelReward[LevelDataManager.GetInstance().levelIndex * 8+LevelDataManager.GetInstance().levelInfo, 0];
        getExp.text = "" + LevelDataManager.GetInstance().levelReward[LevelDataManager.GetInstance().levelIndex * 8 + LevelDataManager.GetInstance().levelInfo, 1];      
    }

    /// <summary>
    /// Adds the gold at once but leaves pl.exp as it is, because EXPAnim raises it later, one step
    /// per frame. If the experience reward would reach maxExperience, the level-up path is chosen,
    /// e.g. pl.exp 80 + 50 against a cap of 100. Otherwise the plain path runs, e.g. 40 + 30
    /// targets 70.
    /// </summary>
    public void GetReward()
    {
        PlayerData levelData = PlayerDataManager.GetData(pl.lv);
        Charge.gold += LevelDataManager.GetInstance().levelReward[rewardRow, 0];
        if (pl.exp+ LevelDataManager.GetInstance().levelReward[rewardRow, 1] >= PlayerDataManager.data.maxExperience)
		{
            newexp=LevelDataManager.GetInstance().levelReward[rewardRow, 1];
            oldexp = pl.exp;
			reachMaxLV = true;
        }
		else
		{
            oldexp = pl.exp;
            addtionExp=true;
		}
    }

    /// <summary>
    /// Called every frame from ShowInfo; adds 10 to pl.exp while a flag is set and stops on an
    /// exact match. On the plain path, 40 rises to 50, 60, 70 and addtionExp clears. On the
    /// level-up path with 80, reward 50 and cap 100, the value goes to 90. At 100, pl.lv is raised,
    /// pl.exp is reset to 0 and LevelUpPanel opens. Then 10, 20, 30 clear both flags.
    /// </summary>
    public void EXPAnim()
    {
        if (addtionExp)
        {
            pl.exp += 10;
            if (pl.exp == (oldexp+ LevelDataManager.GetInstance().levelReward[rewardRow, 1]))
            {
                addtionExp = false;
            }
        }
        if(reachMaxLV)
        {
            pl.exp += 10;
            // Overflow left after the level-up, worked out from the old cap before the level-up
            // switches it, e.g. old 80 + reward 50 - max 100 = 30.
            if (!levelUp) maxexp= Mathf.Abs(LevelDataManager.GetInstance().levelReward[rewardRow, 1]+oldexp-(int)PlayerDataManager.data.maxExperience);
            if (pl.exp == (int)PlayerDataManager.data.maxExperience)
            {
                pl.lv += 1;
                pl.exp = 0;
                PlayerDataManager.GetData(pl.lv);
                levelUp = true;
                NGUITools.SetActive(LevelUpPanel,true);
                newLight.active=true;
                LevelUpPanel.GetComponent<TweenScale>().ResetToBeginning();
                LevelUpPanel.GetComponent<TweenScale>().PlayForward();        
            }
            // When the reward lands exactly on the cap, maxexp is 0, so both flags clear in the
            // same frame as the level-up.
            if (levelUp && pl.exp == maxexp)
            {
                reachMaxLV = false;
                levelUp = false;
            }
        }
     
    }
    /// <summary>
    /// Acts only while a guide is on and unfinished. It re-binds both buttons and, for levelInfo 0,
    /// 1 or 2, passes goTo or exit to GuiderManager.CheckGuidClone with a fixed number. Any other
    /// levelInfo gets only the re-binding.
    /// </summary>
    public void UpdateGuider()
    {
        if (GuiderManager.curGuideON && !GuiderManager.IsFinishGuide())
        {
            int index = LevelDataManager.GetInstance().levelInfo;
            exit = transform.Find("success_exit").gameObject;
            goTo = transform.Find("success_goto").gameObject;
            UIEventListener.Get(exit).onClick = ExitGame;
            UIEventListener.Get(goTo).onClick = GotoGame;
            if (index == 0)
            {
                if (GuiderManager.StepCheck(23, 1, 1))
                {
                    GuiderManager.CheckGuidClone(26, goTo, true, null, true);
                }
            }
            else if (index == 1)
            {
                GuiderManager.CheckGuidClone(40, exit, true, null, true);
                EventManager.GetInstance().dispath(EventKey.ChargeInfoRefresh,null,2);
            }
            else if(index == 2)
            {
                GuiderManager.CheckGuidClone(57, exit, false, null, true);
            }
        }
       
    }
    public void ShowInfo()
    {   
        levelLV.text = gl.content[0] + "LV" + pl.lv;
        EXPAnim();
	    // For example, 30 of 120 fills a quarter of the bar.
	    Exp.fillAmount = (float)pl.exp/ PlayerDataManager.data.maxExperience;

        // Below 0.8, no prop icon is shown. Otherwise LevelDataManager's propID 0, 1 or 2 picks
        // the sprite, and any other id leaves the icon hidden as Awake set it.
        if (LevelDataManager.GetInstance().probability < 0.8f) return;
        switch (LevelDataManager.GetInstance().propID)
        {
            case 0:
                propReward.gameObject.SetActive(true);
                propReward.spriteName = "10502";
                break;
            case 1:
                propReward.gameObject.SetActive(true);
                propReward.spriteName = "10503";
                break;
            case 2:
                propReward.gameObject.SetActive(true);
                propReward.spriteName = "10501";
                break;
        }
    }

    public void GotoGame(GameObject obj)
    {
        // 未完成新手引导不拉推送界面
        if (GuiderManager.IsFinishGuide())
        {
            // A value below 8 means levelIndex 0, so the first gift flag is checked; later levels
            // check the second. A flag of 0 opens TuisongPanel instead of loading, and
            // UI_TuisongSuccess calls GotoNextGame once that panel closes.
            if (levelAllInfo < 8)
            {
                if (TuisongData.unlockXingyouGift == 0)
                    OpenTuisongPanel();
                else
                    GotoNextGame();
            }
            else
            {
                if (TuisongData.unlockJishouliuGift == 0)
                    OpenTuisongPanel();
                else
                    GotoNextGame();
            }
        }
        else
        {
            GotoNextGame();
        }
    }

    // 打开推送面板
    private void OpenTuisongPanel()
    {
        NGUITools.SetActive(tuisongPanel, true);
        // Clearing first keeps callbacks left on the tween by an earlier close from firing when
        // this opening tween ends.
        tuisongPanel.GetComponent<TweenScale>().onFinished.Clear();
        tuisongPanel.GetComponent<TweenScale>().PlayForward();
    }

    /** 
     * 进入下一关
    */
    public void GotoNextGame()
    {
        // Recomputed from propID because GetLevelInfo has already moved levelInfo; the branches
        // below turn the finished level into the next scene name.
        LevelDataManager.GetInstance().levelInfo = propID - 4;

        // propID 19 stops here after the toast, with nothing loaded or saved.
        if (propID == 19)
        {
            Helper.ToastShow("关卡已经全部解锁，敬请期待!");
            return;
        }

        if (LevelDataManager.GetInstance().levelInfo < 7)
        {
            LevelDataManager.GetInstance().levelInfo += 1;
            // For example, levelInfo 2 becomes 3 and, with levelIndex 0, loads "level1_4".
            Loading.GetInstance().loadScene("level" 
                                            + (LevelDataManager.GetInstance().levelIndex + 1) 
                                            + "_" 
                                            + (LevelDataManager.GetInstance().levelInfo + 1));
        }
        else if (LevelDataManager.GetInstance().levelInfo == 7)
        {
            LevelDataManager.GetInstance().levelIndex = 1;
            LevelDataManager.GetInstance().levelInfo = 0;
            Loading.GetInstance().loadScene("level" 
                                            + (LevelDataManager.GetInstance().levelIndex + 1) 
                                            + "_" 
                                            + (LevelDataManager.GetInstance().levelInfo + 1));
        }
        else if (LevelDataManager.GetInstance().levelInfo > 7 && LevelDataManager.GetInstance().levelInfo < 15)
        {
            LevelDataManager.GetInstance().levelIndex = 1;
            // For example, propID 13 gives 9, then 9 % 8 + 1 = 2, so "level2_3" is loaded.
            LevelDataManager.GetInstance().levelInfo = (LevelDataManager.GetInstance().levelInfo % 8) + 1;
            Loading.GetInstance().loadScene("level" 
                                            + (LevelDataManager.GetInstance().levelIndex + 1) 
                                            + "_" 
                                            + (LevelDataManager.GetInstance().levelInfo + 1));
        }
        else if (LevelDataManager.GetInstance().levelInfo == 15)
        {
            LevelDataManager.GetInstance().levelIndex = 2;
            LevelDataManager.GetInstance().levelInfo = 0;
            Loading.GetInstance().loadScene("level" 
                                            + (LevelDataManager.GetInstance().levelIndex + 1) 
                                            + "_" 
                                            + (LevelDataManager.GetInstance().levelInfo + 1));
        }
        else if (LevelDataManager.GetInstance().levelInfo > 15)
        {
            LevelDataManager.GetInstance().levelIndex = 2;
            LevelDataManager.GetInstance().levelInfo = (LevelDataManager.GetInstance().levelInfo % 8);
            Loading.GetInstance().loadScene("level"
                                            + (LevelDataManager.GetInstance().levelIndex + 1)
                                            + "_"
                                            + (LevelDataManager.GetInstance().levelInfo + 1));
        }
        // Saves the indices of the level being loaded, which the StartLevel label below also
        // reports.
        LevelDataManager.SaveData();
        glFuncion.ClearGiftProp();
        Umeng.GA.StartLevel("level" + (LevelDataManager.GetInstance().levelIndex+ 1) + "-" 
                                    + (LevelDataManager.GetInstance().levelInfo + 1));
    }

    public void ExitGame(GameObject obj)
    {
        Loading.GetInstance().loadSceneToMain("UIMain");
        // levelInfo plus one, capped at 7; e.g. levelInfo 2 gives 3, while 7 gives 8 and is cut to
        // 7.
        LevelDataManager.GetInstance().selectID = LevelDataManager.GetInstance().levelInfo + 1;
        if (LevelDataManager.GetInstance().selectID >= 7)
        {
            LevelDataManager.GetInstance().selectID = 7;
        }
        glFuncion.ClearGiftProp();
        LevelDataManager.SaveData();
        gl.levelSlectComplete = true;
    }
}
