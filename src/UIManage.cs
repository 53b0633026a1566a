/*
 * Runs the in-game UI from one shared state code, gl.basePanelState, which UImanage reads every
 * frame from Update. The codes work like this: -1 shows the revive or endless-fail panel, 1 shows
 * the success or endless panels, 2 resets a restart, 6 opens the slow-motion panel, and 0 turns
 * into -1 once gl.Time reaches zero. After one pass, codes -1 and 1 are set to 4 so their work
 * runs once. Awake hides the blood-bar template, starts level music and registers four
 * EventManager handlers that OnDestroy removes. Start sets up guides and may schedule a timed
 * ad-plane guide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI管理脚本
/// </summary>
public class UIManage : MonoBehaviour
{
    /// <summary>
    /// Static, so it holds whatever object the latest Awake found; Awake deactivates it at once, so
    /// it stays a hidden template.
    /// </summary>
    public static GameObject bloodBarTemplate;//血条
    public GameObject GamePanel;//游戏中的 panel 面板，包含 血条 、暂停按钮、收集品 波次信息等
    public GameObject PausePanel;//点击暂停按钮显示的 面板
    public GameObject FailPanel;//挑战失败
    public GameObject SuccessPanel;//挑战成功
    public GameObject StroyPanel;//剧情
    public GameObject FuhuoPanel;//复活
    public GameObject uiCamera;//uiCamera
    public GameObject SlowCameraPanel;//慢镜头复活界面
    public GameObject WujinPanel;//无尽界面
    public GameObject WujinAccountPanel;//无尽结算界面
    public GameObject WujinAwardFailPanel;//复活失败界面
    public GameObject WujinFinishPanel;//无尽完成界面
    public GameObject WujinGotoAwardPanel;//跳转奖励结算界面

    /// <summary>
    /// Guards PlayStroy so each instance starts the story coroutine at most once.
    /// </summary>
    private bool isStoryPlayed = false;//是否播放剧情

    private void Awake()
    {
        // GameObject.Find only returns active objects; if none is named BloodBar, the next line
        // throws a NullReferenceException.
        bloodBarTemplate = GameObject.Find("BloodBar");
        bloodBarTemplate.SetActive(false);
        PlayerBGmusic();
        // OnDestroy removes these four handlers with the same delegates, so both lists must change
        // together.
        EventManager.GetInstance().addEvent(EventKey.AVOID_AD_START, TexXieStart);
        EventManager.GetInstance().addEvent(EventKey.AVOID_AD_OVER, TexXieOver);
        EventManager.GetInstance().addEvent(EventKey.ADVPLANE_AVOID, GuiderAvoidAd);
        EventManager.GetInstance().addEvent(EventKey.REMOVE_TIME_TASK, RemoveTimeTask); //移除定时任务
        NGUITools.SetActive(WujinPanel, gl.isCal_lifeCycle);
    }

    void Update()
    {
        // M and L force the success (1) or fail (-1) state; UImanage runs below in the same frame
        // and acts on it at once.
        if (Input.GetKeyDown(KeyCode.M))
        {
            gl.basePanelState = 1;
        }
        if (Input.GetKeyDown(KeyCode.L))
        {
            gl.basePanelState = -1;
        }

        UImanage();
        // This runs after UImanage, so gl.isGameState overrides the GamePanel changes UImanage
        // made in the same frame.
        NGUITools.SetActive(GamePanel, gl.isGameState);
        NGUITools.SetActive(uiCamera, gl.isGameState);
    }

    //播放剧情
    void PlayStroy()
    {
        if (GuiderManager.IsFinishGuide())
        {
            // The story only plays after the guide is finished, never in lifecycle or endless
            // mode, and only while in game state, 0.3 s later.
            if (gl.isCal_lifeCycle || gl.isEndlessLevel) { return; }
            if (gl.isGameState && !isStoryPlayed)
            {
                StartCoroutine(ShowStory(0.3f));
                isStoryPlayed = true;
            }
        }
    }

    //UI管理
    void UImanage()
    {
        // Scaled deltaTime is used, so the clock stops whenever the fail or success branch sets
        // timeScale to 0.
        gl.GameTime += Time.deltaTime; // 计时
        if (gl.basePanelState == -1)  //游戏挑战失败
        {
            EventManager.GetInstance().dispath(EventKey.CALLBACK_ZERO_BULLETS, null, 0);
            // Endless fail shows the award-fail panel, records an endless task with value 1,
            // closes the AR ad and freezes time; any other fail opens the revive panel with a
            // 6-second countdown.
            if (gl.isEndlessLevel)
            {
                NGUITools.SetActive(WujinAwardFailPanel, true);
                TaskRecord.DataRecord.RecordData(TaskType.endless, 1, 0, 0, 0);
                EventManager.GetInstance().dispath(EventKey.CLOSE_VUFORIA_ADV, null, 0);
                Time.timeScale = 0.0f;
                if (AudioManger.Instance != null)
                {
                    AudioManger.Instance.PlayGeneAudio(WujinAwardFailPanel.transform.Find("blackBG").gameObject, AudioCfg.UISound.panel_1, false, false, 1.0f);
                }
            }
            else {
                NGUITools.SetActive(FuhuoPanel, true);
                // Callbacks from an earlier open or close are cleared, so none of them fire when
                // this scale-in finishes.
                FuhuoPanel.GetComponent<TweenScale>().onFinished.Clear();
                FuhuoPanel.GetComponent<TweenScale>().PlayForward();
                gl.isFirstFuHuo = false;
                UI_Fuhuo.timeNum = 6;//复活时间
                Time.timeScale = 0.0f;
            }
            
            glFuncion.ClearShootState();
            // Code 4 matches no branch, so next frame only the clock runs; a new -1 or 1 must come
            // from elsewhere.
            gl.basePanelState = 4;//与1或者-1交叉置零
            PlayerTaskDataManager.SaveData();
            return;
        }
        if (gl.basePanelState == 1) //游戏挑战成功
        {
            EventManager.GetInstance().dispath(EventKey.AVOID_AD_OVER, null, 0);
            // In lifecycle mode, the endless level opens its settlement panel and other levels
            // open the jump-to-award panel; otherwise the normal success panel is shown after the
            // level is accounted.
            if (gl.isCal_lifeCycle)
            {
                if (gl.isEndlessLevel)
                {
                    NGUITools.SetActive(WujinAccountPanel, true);
                }
                else {
                    NGUITools.SetActive(WujinGotoAwardPanel, true);
                    EventManager.GetInstance().dispath(EventKey.VUFORIA_NOT_SHOW_RAYSLIDE, null, 0);
                }
            }
            else
            {
                TaskRecord.DataRecord.RecordData(TaskType.crosscopy, 0.0f, 0, 0, 0);
                LevelAcount.GetLevelAcount(0);
                // The cast truncates: a GameTime of 83.9 seconds is stored as 83.
                gl.time = (int)gl.GameTime;
                NGUITools.SetActive(PausePanel, false);
                NGUITools.SetActive(SuccessPanel, true);
                NGUITools.SetActive(FailPanel, false);
                UI_Success b = SuccessPanel.GetComponent<UI_Success>();
                b.UpdateGuider();
                EventManager.GetInstance().dispath(EventKey.AVOID_AD_OVER, null, 0);
            }
            // Shooting is disabled and time frozen before the state moves to 4 and the data is
            // saved.
            gl.isAllowShoot = false;
            Time.timeScale = 0.0f;
            gl.basePanelState = 4;//与1或者-1交叉置零
            glFuncion.ClearShootState();
            PlayerTaskDataManager.SaveData();
            return;
        }
        if (gl.basePanelState == 2)//重新挑战 
        {
            // Until gl.isRestart is true, the state stays 2 and this branch, including the save,
            // repeats every frame.
            if (gl.isRestart)
            {
                NGUITools.SetActive(GamePanel, true);
                NGUITools.SetActive(PausePanel, false);
                NGUITools.SetActive(SuccessPanel, false);
                NGUITools.SetActive(FailPanel, false);

                // The countdown restarts at 250 and the clock at 0, and timeScale 1 undoes the
                // freeze from the fail or success branch.
                gl.DelayedTime = 300f;
                gl.isRestart = false;
                gl.GameTime = 0;
                gl.basePanelState = 4;//与1或者-1交叉置零
                gl.Time = 250f;
                Time.timeScale = 1.0f;
            }
            PlayerTaskDataManager.SaveData();
            return;
        }
        // The state is not changed here, so while it stays 3 the dispatch and save repeat every
        // frame.
        if (gl.basePanelState == 3)  //退出游戏
        {
            EventManager.GetInstance().dispath(EventKey.AVOID_AD_OVER, null, 0);
            PlayerTaskDataManager.SaveData();
            return;
        }

        if (gl.basePanelState == 0)//轨道用
        {
            // gl.Time is not lowered here; when it reaches 0 or less, the state becomes -1 and the
            // next frame runs the fail branch, with gl.Time clamped to 0.
            if (gl.Time <= 0)
            {
                gl.basePanelState = -1;
                gl.failReason = 2; // 时间结束, as the HUD's clock sets it
                gl.Time = 0;
                TaskRecord.DataRecord.RecordData(TaskType.specsingle, 3, 0, 0, 0);
            }
            return;
        }
        if (gl.basePanelState == 6)//加子弹
        {
            // ShowSlowCamera sets state 1 after 3 scaled seconds; until then state 7 matches no
            // branch, so nothing here runs twice.
            NGUITools.SetActive(SlowCameraPanel, true);
            NGUITools.SetActive(GamePanel, false);//先关掉游戏界面，速度不要太快
            gl.visableGameMainPanel = false;
            StartCoroutine(ShowSlowCamera());
            gl.basePanelState = 7;
            EventManager.GetInstance().dispath(EventKey.AVOID_AD_OVER, null, 0);
            return;
        }
    }

    private void OnDestroy()
    {
        EventManager.GetInstance().removeEvent(EventKey.AVOID_AD_START, TexXieStart);
        EventManager.GetInstance().removeEvent(EventKey.AVOID_AD_OVER, TexXieOver);
        EventManager.GetInstance().removeEvent(EventKey.ADVPLANE_AVOID, GuiderAvoidAd);
        EventManager.GetInstance().removeEvent(EventKey.REMOVE_TIME_TASK, RemoveTimeTask); //移除定时任务
    }

    private void TexXieStart(object param = null, int type = 0)
    {
        if (uiCamera != null)
        {
            // uiCamera then draws only the TeXie layer; TexXieOver puts NGUI back.
            uiCamera.camera.cullingMask = 1 << LayerMask.NameToLayer("TeXie");
        }
    }

    private void TexXieOver(object param = null, int type = 0)
    {
        if (uiCamera != null)
        {
            // << binds tighter than |, so the two layer bits are OR-ed; for layers 8 and 9 the
            // mask is 256 | 512 = 768.
            uiCamera.camera.cullingMask = 1 << LayerMask.NameToLayer("NGUI") | 1 << LayerMask.NameToLayer("TeXie");
        }
    }

    //播放背景音乐
    private void PlayerBGmusic()
    {
        if (AudioManger.Instance != null)
        {
            string bgName = AudioCfg.BackMusic.gunplay;
            int levlle = LevelDataManager.GetInstance().levelInfo;
            // Levels 0 to 2 pick their own track, any other level keeps the gunplay default, and
            // endless mode overrides them all.
            switch (levlle)
            {
                case 0://铁轨入侵
                    bgName = AudioCfg.BackMusic.gunplay;
                    break;
                case 1://黄沙镇
                    bgName = AudioCfg.BackMusic.HuangShaZhen;
                    break;
                case 2://特警基站
                    bgName = AudioCfg.BackMusic.TeJingJiZhan;
                    break;
                default: break;
            }
            if (gl.isEndlessLevel) { bgName = AudioCfg.BackMusic.WuJinBg; }
            AudioManger.Instance.PlayBackAudio(bgName, true, 0.2f);
        }
    }

    private void Start()
    {
        int levelInfo = LevelDataManager.GetInstance().levelInfo;
        // GamePanel is enabled first; GuideHandleUI below may disable most of it again for guide
        // steps 6 and 26.
        UI_Tools.enableUI(GamePanel, true);
        GuiderManager.LoadGuider();
        if (levelInfo == 0)
        {
            GuideViewOpt();
        }

        if (GuiderManager.currGuideID == 6 || GuiderManager.currGuideID == 26)
        {
            GuideHandleUI(levelInfo);
        }

        if (levelInfo == 2 && GuiderManager.guideAdAlarmStep == 0)
        {
            // Runs WaitToGuiderAdAlarm after a delay of 5, under a task name that RemoveTimeTask
            // cancels.
            PlanTool.Instance.AddTimeTask("WaitToGuiderAdAlarm", 5, WaitToGuiderAdAlarm, null); ;
        }

  
    }

    /// <summary>
    /// 移除定时器
    /// </summary>
    private void RemoveTimeTask(object obj, int param) {
        // GuiderAvoidAd reuses this name, so this call also cancels a pending WaitToGuiderAdAvoid.
        PlanTool.Instance.RemoveTask("WaitToGuiderAdAlarm");
    }

    private void WaitToGuiderAdAlarm(object param) {
        // Time stays frozen until GuiderAvoidAd sets timeScale back to 1.
        Time.timeScale = 0;
        GameObject[] advplanes = GameObject.FindGameObjectsWithTag("AdvPlane");
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        GameObject nearestAdPlane = player;
        // A value of 0 means no plane picked yet, so the first plane is always taken. For
        // distances 12, 5, 8 the plane at 5 wins. With no planes, the guide points at the player.
        float minDistance = 0;
        for (int i = 0; i < advplanes.Length; i++)
        {
            float tempDistance = Vector3.Distance(advplanes[i].transform.position, player.transform.position);
            if (minDistance == 0)
            {
                minDistance = tempDistance;
                nearestAdPlane = advplanes[i];
            }
            else if (tempDistance < minDistance)
            {
                minDistance = tempDistance;
                nearestAdPlane = advplanes[i];
            }
        }
        // Step 104 is the marker GuiderAvoidAd checks before scheduling the avoid prompt.
        GuiderManager.guideAdAlarmStep = 104;
        EventManager.GetInstance().dispath(EventKey.SHOW_GUIDER_ADVPLANE, nearestAdPlane.transform, 104);
        
    }

    private void GuiderAvoidAd(object obj = null, int tag = 0)
    {
        Time.timeScale = 1.0f;
        // Only after the alarm step has run is the avoid prompt scheduled, 1 unit later, by way of
        // WaitToGuiderAdAvoid.
        if (GuiderManager.guideAdAlarmStep == 104) {
            PlanTool.Instance.AddTimeTask("WaitToGuiderAdAlarm", 1, WaitToGuiderAdAvoid, null); ;
        }
    }

    private void WaitToGuiderAdAvoid(object param) {
        EventManager.GetInstance().dispath(EventKey.SHOW_GUIDER_AVOID_AD, null, 0);
    }

    /// <summary>
    /// 引导UI处理
    /// </summary>
    private void GuideHandleUI(int levelInfo, bool handle = false)
    {
        if (!GuiderManager.isOpenLifecycleGuide) { return; }
        // The panel-wide call comes before the single-button calls, so those later calls have the
        // last word for Pause, Hide and the level 1 controls.
        if (levelInfo == 0 || levelInfo == 1)
        {
            transform.Find("GamePanel/Center/gameTime").gameObject.SetActive(false);
            UI_Tools.enableUI(GamePanel, handle);
            UI_Tools.enableUI(transform.Find("GamePanel/TopLeft/Pause").gameObject, true);
            UI_Tools.enableUI(transform.Find("GamePanel/ButtomRight/Hide").gameObject, true);

            if (levelInfo == 1)
            {
                // Repick and Shoot are searched scene-wide (active objects only); the other
                // buttons are searched under this transform.
                GameObject reShot = GameObject.Find("Repick");
                GameObject shoot = GameObject.Find("Shoot");
                GameObject moveBullet = transform.Find("GamePanel/ButtomLeft/btnShoulei").gameObject;
                GameObject moveRight = transform.Find("GamePanel/TopRight/Right").gameObject;
                GameObject moveLeft = transform.Find("GamePanel/TopLeft/Left").gameObject;
                UI_Tools.enableUI(moveBullet, true);
                UI_Tools.enableUI(reShot, true);
                UI_Tools.enableUI(shoot, true);
                UI_Tools.enableUI(moveRight, true);
                UI_Tools.enableUI(moveLeft, true);

            }
        }
    }

    /// <summary>
    /// 判断引导按顺序操作瞄准机枪
    /// </summary>
    private void GuideViewOpt()
    {
        if (!GuiderManager.StepCheck(6, 1, 1))
        {
            return;
        }
        // Names and offsets are paired by index, so both lists must keep the same order and
        // length.
        List<string> strs = new List<string>();
        strs.Add("Handle");
        strs.Add("GuiderRole");

        List<Vector3> offsetPosList = new List<Vector3>();
        offsetPosList.Add(new Vector3(-60, 0, 0));//Handle
        offsetPosList.Add(new Vector3(-60, 100, 0));//GuiderRole
        GuiderManager.CheckGuid(6, strs, offsetPosList, null, false);
        // NGUI input is turned off while the guide runs.
        UICamera.handleInput = false;
    }

    IEnumerator ShowSlowCamera()
    {
        // WaitForSeconds counts scaled time, so while timeScale is 0 this wait does not finish;
        // afterwards state 1 runs the success branch.
        yield return new WaitForSeconds(3);
        gl.basePanelState = 1;
        NGUITools.SetActive(SlowCameraPanel, false);
    }

    IEnumerator ShowStory(float DelayTime)
    {
        yield return new WaitForSeconds(DelayTime);
        if (!gl.isStroyState)
        {
            // storyIsFirst is indexed by level: 1 shows the story and stores 2, so each level's
            // story shows once across saves; gl.isStroyState is set even when nothing was shown.
            if (LevelDataManager.GetInstance().storyIsFirst[LevelDataManager.GetInstance().levelInfo] == 1)
            {
                NGUITools.SetActive(StroyPanel, true);
                LevelDataManager.GetInstance().storyIsFirst[LevelDataManager.GetInstance().levelInfo] = 2;
                LevelDataManager.SaveData();
            }
            gl.isStroyState = true;
        }
    }
}
