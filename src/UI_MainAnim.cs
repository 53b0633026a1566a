/*
 * Runs the main menu scene as a small state machine over six screens. preState holds the current
 * screen and targetIndex holds the screen a camera move is heading to. Goto* handlers and event
 * callbacks play the top and bottom bar tweens in reverse and attach a Finish* callback to that
 * tween's onFinished list. Each Finish* callback disables the UI camera, sets targetIndex, clears
 * the animator bools through ResetAll and sets one bool so the Animator moves this object. Every
 * frame PlayAnim checks for arrival at enShanPos[targetIndex], swaps panels, slides the bars back
 * in, updates preState and resets targetIndex to -1. Guide steps, the logo intro and endless-mode
 * globals are also handled here.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_MainAnim : MonoBehaviour
{

    /// <summary>
    /// Animator on this object, fetched in Init. Its bools gotoShop, gotoWeapon, gotoLevel,
    /// gotoGame and gotoMain drive the camera moves.
    /// </summary>
    public Animator anim;
    /// <summary>
    /// Arrival positions indexed the same way as targetIndex and preState. PlayAnim treats a
    /// distance under 0.1 from the selected entry as arrival.
    /// </summary>
    Vector3[] enShanPos;
    /// <summary>
    /// Screen a camera move is heading to, or -1 when no move is pending. PlayAnim does nothing
    /// while it is -1.
    /// </summary>
    public int targetIndex = -1;
    /// <summary>
    /// Current screen, numbered as in the comment below. ShowUI, ChangeUI and every Goto* handler
    /// branch on it.
    /// </summary>
    public int preState;
    
    //	0表示主界面
    //	1表示武器库
    //	2商店
    //	3选关
    //	4游戏场景
    //	5玩家

    public Camera uiCamera;

    public GameObject GlobalPanel;
    public GameObject controlPanel;
    public GameObject playerPanel;
    public GameObject levelPanel;
    public GameObject shopPanel;
    public GameObject arsenalPanel;
    public GameObject MoneyPanel;
    public GameObject MoneyPanelview;
    public GameObject EnergyPanel;
    public GameObject EnergyPanelview;
    public GameObject taskPanel;
    public GameObject WujinPanel;
    public GameObject SelectModelPanel;
    /// <summary>
    /// GlobalBottom and GlobalTop are the shared bars whose TweenPosition every transition reuses.
    /// Forward play shows them, reverse play hides them, and their onFinished list carries the next
    /// step.
    /// </summary>
    public GameObject GlobalBottom;
    public GameObject GlobalTop;
    public GameObject controlBG;
    public GameObject playerTop;
    public GameObject playerRight;
    /// <summary>
    /// Bottom bar of the level screen. Transitions use it in place of GlobalBottom while preState
    /// is 3.
    /// </summary>
    public GameObject levelBottom;
    public GameObject levelRight;
    public GameObject PropTuisongPanel;
    /// <summary>
    /// Activated and then deactivated at once in Start.
    /// </summary>
    public ArsenalShowWeapon showWeaponPanel;

    /// <summary>
    /// Scene objects looked up by name in OnFindObj. The goto* and global* buttons get their click
    /// handlers in AddEvent.
    /// </summary>
    GameObject globalModel;
    GameObject gotoLevel;
    GameObject gotoMain;
    GameObject gotoShop;
    GameObject gotoTask;
    GameObject gotoArsenal;
    GameObject globalControl;
    GameObject globalExit;
    GameObject globalMoneyAdd;
    GameObject globalEnergyAdd;
    UILabel realmoneyNum;
    UILabel realenergyNum;
    UISprite globalTitle;
    UISprite arsenalSel;
    UISprite mainSel;
    UISprite shopSel;

    /// <summary>
    /// Data record for pl.MainPlayer, read in Init after the data managers have loaded.
    /// </summary>
    private PlayerData data;
    
    /// <summary>
    /// Object whose Animator receives openDoor when a game is entered.
    /// </summary>
    GameObject men;
    /// <summary>
    /// Screen a move to the level screen started from: 1 main, 2 shop, 3 arsenal. PlayAnim reads it
    /// on arrival at index 3 and resets it to 0.
    /// </summary>
    int gotoWhere = 0;
    /// <summary>
    /// Faded in once when the camera passes near enShanPos[4].
    /// </summary>
    UISprite GlobalBG;
    /// <summary>
    /// Effect instantiated under a navigation button when it is pressed.
    /// </summary>
    public GameObject clickPrefab;


    /// <summary>
    /// Intro textures. PlayLogo shows and animates them, and clearState hides them.
    /// </summary>
    private UITexture shangLoad;
    private UITexture xiaLoad;
    private UITexture logo;


    /// <summary>
    /// Kept hidden from Awake until PlayLogoLight turns it on.
    /// </summary>
    public GameObject logoLight;

    /// <summary>
    /// Set by OnLevelWasLoaded and consumed once by PlayLogo.
    /// </summary>
    bool logoFinish = false;
    /// <summary>
    /// Latch so the background fade in PlayAnim runs only once per scene instance.
    /// </summary>
    bool isExitGame = false;
    /// <summary>
    /// True while the mode selection panel is open. AllExit uses it to close that panel instead of
    /// leaving the screen.
    /// </summary>
    bool isBegin=false;
    bool isToArsenal = false;

    GameObject propBG;

    /// <summary>
    /// The first material of propUV's renderer gets its _Mask offset scrolled every frame by
    /// UpdatePropUV.
    /// </summary>
    GameObject propUV;

    Renderer propRender;

    GameObject superProp;

    GameObject moreButton;

    /// <summary>
    /// Popups opened by OpenCZLB and by AllExit.
    /// </summary>
    public GameObject CZLBPanel;
    public GameObject ExitPanel;

    /// <summary>
    /// Hidden in OnFindObj and shown by GotoGame before the game scene loads.
    /// </summary>
    public GameObject blackBGPanel;

    void Awake()
    {
        shangLoad = GameObject.Find("shangLoad").GetComponent<UITexture>();
        xiaLoad = GameObject.Find("xiaLoad").GetComponent<UITexture>();
        logo = GameObject.Find("logo").GetComponent<UITexture>();

        // logoLight stays hidden until the intro tween of xiaLoad finishes and PlayLight starts
        // its coroutine.
        logoLight.SetActive(false);
        // The order matters: data is loaded in Init, objects are found in OnFindObj, and only then
        // does AddEvent register handlers on those objects.
        InitWujin();

        Init();
        OnFindObj();
        AddEvent();

        // Shooting state held by glFuncion is cleared on every entry to this scene.
        glFuncion.ClearShootState();
    }



    void Start()
    {
        // Without the logo, the intro textures are hidden but their tweens still play forward.
        // clearState hides them again when the logo scale ends.
        if (!gl.isShowLogo)
        {
            shangLoad.enabled = false;
            xiaLoad.enabled = false;
            logo.enabled = false;
            shangLoad.GetComponent<TweenPosition>().PlayForward();
            xiaLoad.GetComponent<TweenPosition>().PlayForward();
            logo.GetComponent<TweenScale>().PlayForward();
            logo.GetComponent<TweenScale>().onFinished.Add(new EventDelegate(clearState));
        }
        // Both bars slide in on entering the scene.
        GlobalBottom.GetComponent<TweenPosition>().PlayForward();
        GlobalTop.GetComponent<TweenPosition>().PlayForward();

        ShowWallWeapon();
        PlayerWeaponDataManager.UpdateGlWeaponData();

        // Every event added in Start is removed in OnDestroy, so keep the two lists matched when
        // adding a subscription.
        EventManager.GetInstance().addEvent(EventKey.UpdateTaskRedFlag, UpdateTaskRedFlag);
        EventManager.GetInstance().addEvent(EventKey.UpdateArsenalRedFlag, UpdateArsenalRedFlag);
        EventManager.GetInstance().addEvent(EventKey.ArsenalToArsenal, ArsenalToArsenal);
        EventManager.GetInstance().addEvent(EventKey.GuiderToLevel, GuiderToLevel);
        EventManager.GetInstance().addEvent(EventKey.GuiderCloseArsenal, GuiderCloseArsenal);
        EventManager.GetInstance().addEvent(EventKey.GuiderArsenal, GuiderArsenal);
        PlayerTaskDataManager.UpdateMainRedFlag();
        // The badge is set once now instead of waiting for the first UpdateArsenalRedFlag event.
        // The arguments are ignored.
        UpdateArsenalRedFlag(null, 0);

        if (AudioManger.Instance != null)
            AudioManger.Instance.PlayBackAudio(AudioCfg.BackMusic.MainMenu, true, 1);


        // Activating and then deactivating at once runs the panel's Awake and OnEnable while
        // leaving it hidden.
        showWeaponPanel.gameObject.SetActive(true);
        showWeaponPanel.gameObject.SetActive(false);

        /********** 引导部分 ************/
        HandleGuider();

        // GotoLevel and GotoWujin are subscribed only after HandleGuider has run.
        EventManager.GetInstance().addEvent(EventKey.GotoLevel, GotoLevel);
        EventManager.GetInstance().addEvent(EventKey.GotoWujin, GotoWujin);
    }
    void HandleGuider()
    {
        GuiderManager.StartGuid();
        // Steps 1, 22 and 52 point the guide at the level button using the following step. For
        // example, step 22 shows step 23.
        if (GuiderManager.step == 1 || GuiderManager.step == 22 || GuiderManager.step == 52)
        {
            GuiderBehavior.eulerAngles = new Vector3(0, 0, 30);
            GuiderManager.CheckGuidClone(GuiderManager.step + 1, gotoLevel, false, null, true);
        }
        // Covers steps 40 through 45 on the task button. The index is at least 41, so step 40
        // shows step 41 and step 44 shows step 44.
        if (GuiderManager.step - 41 >= -1 && GuiderManager.step - 41 < 5)
        {
            GuiderBehavior.eulerAngles = new Vector3(0, 0, -135);
            int index = GuiderManager.step > 41 ? GuiderManager.step : 41;
            GuiderManager.CheckGuidClone(index, gotoTask, true, null, true);
        }
        if (GuiderManager.StepCheck(48, 1, 1))
        {
            EventManager.GetInstance().dispath(EventKey.GuiderTaskStep, null, 0);
        }
        if (GuiderManager.StepCheck(58, 1, 1))
        {
            EventManager.GetInstance().dispath(EventKey.GuiderWujinStep, null, 0);
        }
        // Covers steps 62 through 75 on the arsenal button. Step 62 is raised to 63, and later
        // steps are used as they are.
        if (GuiderManager.step - 63 >= -1 && GuiderManager.step - 63 < 13)
        {
            int index = GuiderManager.step > 63 ? GuiderManager.step : 63;
            GuiderManager.CheckGuidClone(index, gotoArsenal, true, null, true);
        }
    }
    void GuiderToLevel(object data, int id)
    {
        // Event callback that points guide step 53 at the level button.
        GuiderManager.CheckGuidClone(53, gotoLevel, false, null, true);
    }
    void GuiderCloseArsenal(object data, int id)
    {
        // Event callback that points guide step 77 at the exit button. AllExit may later set the
        // step to 78.
        GuiderBehavior.eulerAngles = new Vector3(0, 0, -130);
        GuiderManager.CheckGuidClone(77, globalExit, true, null, true);
    }
    void GuiderArsenal(object data, int id)
    {
        // Event callback that points guide step 63 at the arsenal button.
        GuiderManager.CheckGuidClone(63, gotoArsenal, true, null, true);
    }



    void InitWujin()
    {
        // Each time this scene awakes, the endless-mode and hit-count globals listed here are
        // zeroed, including wujinPlayCount. Counters therefore do not carry over from an earlier
        // visit.
        gl.isWujinGame = false;
        gl.isWujinMode = false;
        gl.wujinPlayCount = 0;
        gl.wujinOver = false;
        gl.wujinWin = false;
        gl.wujinScore = 0;
        gl.wujinKillCount = 0;
        gl.wujinGold = 0;
        gl.wujinRelive = false;
        gl.wujinBoss = false;
        gl.wujinWave = 0;
        gl.wujinTime = 0;
        gl.wujinReliveCount = 0;
        gl.wujinStar = 0;
        gl.wujinExp = 0;
        gl.wujinLevel = 0;
        gl.allHitValue = 0;
        gl.allHitKindValue = 0;
        gl.currentHitKindValue = 0;
        gl.maxHitKindValue = 0;
    }

    void UpdateTaskRedFlag(object data, int id)
    {
        // An id of 1 shows the task button's red badge, and any other id hides it. The data
        // argument is ignored.
        var flagMode = id == 1;
        gotoTask.transform.Find("Red").gameObject.SetActive(flagMode);
    }

    void UpdateArsenalRedFlag(object data, int id)
    {
        // The badge follows CanHandle on the weapon data manager. Both arguments are ignored,
        // which lets Start call it with null and 0.
        var flagMode = PlayerWeaponDataManager.GetInstance().CanHandle();
        gotoArsenal.transform.Find("Red").gameObject.SetActive(flagMode);
    }


    void OnDestroy()
    {
        // Removes the same eight subscriptions that Start adds.
        EventManager.GetInstance().removeEvent(EventKey.UpdateTaskRedFlag, UpdateTaskRedFlag);
        EventManager.GetInstance().removeEvent(EventKey.UpdateArsenalRedFlag, UpdateArsenalRedFlag);
        EventManager.GetInstance().removeEvent(EventKey.ArsenalToArsenal, ArsenalToArsenal);
        EventManager.GetInstance().removeEvent(EventKey.GotoLevel, GotoLevel);
        EventManager.GetInstance().removeEvent(EventKey.GotoWujin, GotoWujin);
        EventManager.GetInstance().removeEvent(EventKey.GuiderToLevel, GuiderToLevel);
        EventManager.GetInstance().removeEvent(EventKey.GuiderCloseArsenal, GuiderCloseArsenal);
        EventManager.GetInstance().removeEvent(EventKey.GuiderArsenal, GuiderArsenal);
    }

    //=====注释重构阶段一：初始化区域====///
    public void Init()
    {
        anim = GetComponent<Animator>();
        // Index 5 holds the same position as index 3, so the endless screen shares the level
        // screen's camera stop.
        enShanPos = new Vector3[6]{
            new Vector3(0.2898593f, 1.61165f, 2.53146f),
            new Vector3(0.5454897f, 1.61165f, 3.119638f),
            new Vector3(-3.187089f, 1.469648f, 0.005009197f),
            new Vector3(3.054543f, 2.298968f, 0.005009197f),
            new Vector3(4.107305f, 1.61165f, 7.016432f),
            new Vector3(3.054543f, 2.298968f, 0.005009197f),//玩家角度
        };


        // Starting at 0 makes the first arrival at the main position run PlayAnim's case 0. With
        // preState 0 this only enables uiCamera and clears targetIndex.
        targetIndex = 0;

        // Player, strengthen, task and level data load before data is fetched and before InitData
        // copies values into gl.
        PlayerDataManager.LoadInfo();
        PlayerStrengthenManager.LoadInfo();
        LevelTaskManager.LoadInfo();
        LevelDataManager.readLoaclData();


        data = PlayerDataManager.GetData(pl.MainPlayer);

        InitData();

        // Time.timeScale is global and survives scene loads, so it is set back to normal speed
        // here.
        Time.timeScale = 1f;
    }

    void InitData()
    {
        gl.playerEnergy = PlayerDataManager.instance.energy;
        gl.realmoney = PlayerDataManager.instance.energy;
    }

    public void OnFindObj()
    {
        // GameObject.Find returns only active objects. A missing or inactive name leaves the field
        // null, and the GetComponent calls below then throw.
        gotoLevel = GameObject.Find("gotoLevel");
        gotoMain = GameObject.Find("gotoMain");
        gotoShop = GameObject.Find("gotoShop");
        gotoTask = GameObject.Find("gotoTask");
        gotoArsenal = GameObject.Find("gotoArsenal");
        globalControl = GameObject.Find("globalControl");
        globalExit = GameObject.Find("globalExit");
        globalModel = GameObject.Find("GunModel");
        globalMoneyAdd = GameObject.Find("globalMoneyAdd");
        globalEnergyAdd = GameObject.Find("globalEnergyAdd");
        realmoneyNum = GameObject.Find("realmoneyNum").GetComponent<UILabel>();
        realenergyNum = GameObject.Find("realenergyNum").GetComponent<UILabel>();

        men = GameObject.Find("men");
        globalTitle = GameObject.Find("globalTitle").GetComponent<UISprite>();
        GlobalBG = GameObject.Find("GlobalBG").GetComponent<UISprite>();
        arsenalSel = GameObject.Find("arsenalSel").GetComponent<UISprite>();
        mainSel = GameObject.Find("mainSel").GetComponent<UISprite>();
        shopSel = GameObject.Find("shopSel").GetComponent<UISprite>();

        propBG=GameObject.Find("propBG");
        propUV=GameObject.Find("propUV");
        propRender=propUV.transform.GetComponent<Renderer>();
        superProp=GameObject.Find("superProp");

        // propBG is hidden when the app id equals the channel constant and MM.getImsi() returns 3.
        // In every other case, including no app id, it is shown only when TuisongData.tsType is 0.
        if (MM.getAppid() != null)
        {
            if (int.Parse(MM.getAppid()) == Channel.MegafonId && MM.getImsi() == 3)
            {
                propBG.SetActive(false);
            }
            else
            {
                propBG.SetActive(TuisongData.tsType == 0);
            }
        }
        else
        {
            propBG.SetActive(TuisongData.tsType == 0);
        }

        blackBGPanel.SetActive(false);

        moreButton=GameObject.Find("moreButton");
        // Only the sprite of moreButton is switched. It is visible only when the app id equals the
        // channel constant.
        if (MM.getAppid() != null)
        {
            moreButton.GetComponent<UISprite>().enabled = (int.Parse(MM.getAppid()) == Channel.MegafonId);
        }
        else
        {
            moreButton.GetComponent<UISprite>().enabled = false;
        }
    }

    public void AddEvent()
    {
        // Assigning onClick replaces any earlier handler on each button. The level button opens
        // mode selection rather than the level screen directly.
        UIEventListener.Get(gotoLevel).onClick = GotoSelectModel;

        UIEventListener.Get(gotoShop).onClick = GotoShop;
        UIEventListener.Get(globalExit).onClick = AllExit;
        UIEventListener.Get(gotoArsenal).onClick = GotoArsenal;
        UIEventListener.Get(gotoMain).onClick = GotoMain;
        UIEventListener.Get(globalControl).onClick = GotoControl;
        UIEventListener.Get(globalMoneyAdd).onClick = GotoMoney;
        UIEventListener.Get(globalEnergyAdd).onClick = GotoEnergy;
        UIEventListener.Get(gotoTask).onClick = GotoTask;
        UIEventListener.Get(superProp).onClick = OpenTuisong;
        UIEventListener.Get(propBG).onClick = OpenCZLB;

        UIEventListener.Get(moreButton).onClick = OpenURl;
    }

    void Update()
    {
        // All five steps run every frame. ShowUI runs after PlayAnim, so the title and tab
        // highlight already reflect a preState changed on the same frame.
        PlayLogo();
        PlayAnim();
        GameToMain();
        ShowUI();

        UpdatePropUV();
    }

    void OpenURl(GameObject go)
    {
        // Opens a fixed web page in the external browser.
        UnityEngine.Application.OpenURL("http://wapgame.189.cn/");
    }

    void GameToMain()
    {
        // gl.backToLevel set to 1 requests the level screen on entry. The flag is cleared first so
        // the transition starts only once.
        if (gl.backToLevel == 1)
        {
            gl.backToLevel = 0;
            gotoWhere = 1;
            GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();
            GlobalBottom.GetComponent<TweenPosition>().onFinished.Clear();
            GlobalBottom.GetComponent<TweenPosition>().PlayReverse();
            GlobalTop.GetComponent<TweenPosition>().PlayReverse();
            // This EventDelegate form finds FinishMainToLevel by its name string, so renaming that
            // method breaks this silently.
            GlobalBottom.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(this, "FinishMainToLevel"));
        }
    }

    void PlayLogo()
    {
        // The intro runs only when both logoFinish and gl.isShowLogo are set. Clearing
        // gl.isShowLogo sends later entries to this scene down the hidden path in Start.
        if (logoFinish && gl.isShowLogo)
        {
            logo.enabled = true;
            shangLoad.enabled = true;
            xiaLoad.enabled = true;
            shangLoad.GetComponent<TweenPosition>().PlayForward();
            xiaLoad.GetComponent<TweenPosition>().PlayForward();
            // When the lower texture arrives, PlayLight turns the logo light on after its delay.
            xiaLoad.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(PlayLight));
            logo.GetComponent<TweenScale>().PlayForward();
            logo.GetComponent<TweenScale>().onFinished.Add(new EventDelegate(clearState));
            logoFinish = false;
            gl.isShowLogo = false;
        }
    }
    /// <summary>
    /// propValue grows by 0.006 per frame and wraps to 0 once above 1. After 167 frames it is about
    /// 1.002 and resets, so one cycle is 167 frames whatever the frame time.
    /// </summary>
    float propValue=0f;
    void UpdatePropUV()
    {
        propValue += 0.006f;
        if ((propValue > 1))
        {
            propValue = 0f;
        }
        SetPropValue(propValue);
    }
    void SetPropValue(float value)
    {
        if (propRender != null)
        {
            // Renderer.materials returns this renderer's own material instances, so only this
            // renderer changes. Both UV axes get the same offset.
            Material material = propRender.materials[0];
            material.SetTextureOffset("_Mask", new Vector2(value, value));
        }
    }

    void OpenCZLB(GameObject go)
    {
        NGUITools.SetActive(CZLBPanel, true);
        // Old callbacks are cleared before the popup's scale tween plays, so earlier handlers do
        // not fire when it ends.
        CZLBPanel.transform.FindChild("bg").GetComponent<TweenScale>().onFinished.Clear();
        CZLBPanel.transform.FindChild("bg").GetComponent<TweenScale>().PlayForward();
    }

    public void OpenTuisong(GameObject go)
    {
        NGUITools.SetActive(PropTuisongPanel, true);
        // Same popup pattern as OpenCZLB: clear old callbacks, then play the scale tween forward.
        PropTuisongPanel.transform.FindChild("bg").GetComponent<TweenScale>().onFinished.Clear();
        PropTuisongPanel.transform.FindChild("bg").GetComponent<TweenScale>().PlayForward();
    }
    /// <summary>
    /// Unity calls this after a scene loads. For scene index 1 it waits 0.01 s, then sets
    /// logoFinish so PlayLogo starts the intro on a later frame.
    /// </summary>
    IEnumerator OnLevelWasLoaded(int level)
    {
        if (level == 1)
        {
            yield return new WaitForSeconds(0.01f);
            logoFinish = true;
        }
    }
    public void clearState()
    {
        // Used as the finish callback of the logo scale tween, both with and without the intro.
        logo.enabled = false;
        shangLoad.enabled = false;
        xiaLoad.enabled = false;
    }

    IEnumerator PlayLogoLight()
    {
        // The light appears 0.2 s after PlayLight starts this coroutine.
        yield return new WaitForSeconds(0.2f);
        logoLight.SetActive(true);
    }

    public void PlayLight()
    {
        StartCoroutine(PlayLogoLight());
    }

    void GotoSelectModel(GameObject go)
    {
        // Two analytics events are recorded on every press of the level button.
        Umeng.Analytics.Event("pay_6neng","event_pay");
        Umeng.Analytics.Event("pay_10neng");
        AudioManger.isLoadAllScene = false;
        // Outside the endless screen, the two halves of the mode panel rotate open and only the
        // bottom bar hides. The top bar stays until GotoLevel, GotoWujin or AllExit hides it.
        if (preState != 5)
        {
            isBegin = true;
            SelectModelPanel.SetActive(true);
            SelectModelPanel.transform.Find("left").GetComponent<TweenRotation>().PlayForward();
            SelectModelPanel.transform.Find("right").GetComponent<TweenRotation>().PlayForward();
            if (AudioManger.Instance != null)
                AudioManger.Instance.PlayGeneAudio(this.gameObject, AudioCfg.UISound.SelectModel, false, false, 1, false);
            GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();
            GlobalBottom.GetComponent<TweenPosition>().onFinished.Clear();
            GlobalBottom.GetComponent<TweenPosition>().PlayReverse();
            GameObject effectClick = GameObject.Instantiate(clickPrefab, gotoLevel.transform.position, Quaternion.Euler(90, 0, 0)) as GameObject;
            effectClick.transform.parent = gotoLevel.transform;
            effectClick.GetComponent<AdjustEffectRQ>().mTarget = gotoLevel;
        }
        else
        {
            // On the endless screen the button starts a run. Without gl.isWujinMode it only raises
            // WujinNotReady; otherwise both bars hide and FinishWujinPreToGame runs when the top
            // bar ends.
            if (!gl.isWujinMode)
            {
                EventManager.GetInstance().dispath(EventKey.WujinNotReady, null, 0);
            }
            else
            {
                GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();
                GlobalBottom.GetComponent<TweenPosition>().onFinished.Clear();
                GlobalTop.GetComponent<TweenPosition>().PlayReverse();
                GlobalBottom.GetComponent<TweenPosition>().PlayReverse();
                GlobalTop.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(FinishWujinPreToGame));
            }
        }
        // Guide steps 3, 24 and 54 are each checked after the press, whichever branch ran.
        CheckGuider(3);
        CheckGuider(24);
        CheckGuider(54);
    }

    void CheckGuider(int step)
    {
        // When the step passes StepCheck, the guide is placed over the left half of the mode
        // panel. The rotation tween on the returned object plays so it turns with the half just
        // opened.
        if (GuiderManager.StepCheck(step, 0, 2))
        {
            GuiderBehavior.eulerAngles = new Vector3(0, 0, -120);
            GuiderBehavior.position = new Vector3(-165.49f, -24.8f, 700);
            GameObject go = GuiderManager.CheckGuidClone(step, SelectModelPanel.transform.Find("left").gameObject, true, null, false);
            go.GetComponent<TweenRotation>().PlayForward();
        }
    }

    public void ShowUI()
    {
        // Runs every frame from Update. The labels show Charge values, and preState 4 leaves the
        // title sprite unchanged.
        ChangeUI();
        realmoneyNum.text=string.Empty + Charge.realmoney;
        realenergyNum.text = string.Empty + Charge.realenergy;

        switch (preState)
        {
            case 0:
                globalTitle.spriteName = "主角";
                break;
            case 1:
                globalTitle.spriteName = "仓库title";
                break;
            case 2:
                globalTitle.spriteName = "商店";
                break;
            case 3:
                globalTitle.spriteName = "选关";
                break;
            case 5:
                globalTitle.spriteName = "无尽挑战";
                break;
        }
    }

    public void GotoTask(GameObject go)
    {
        // OpenPopup is raised with id 2 first. A TaskPanel component is added at run time if the
        // object has none, then OpenUI(true) is called.
        EventManager.GetInstance().dispath(EventKey.OpenPopup, null, 2);

        NGUITools.SetActive(taskPanel, true);
        TaskPanel taskPanel_Component = this.taskPanel.GetComponent<TaskPanel>();

        if (taskPanel_Component == null)
        {
            taskPanel_Component = this.taskPanel.AddComponent<TaskPanel>();
        }

        taskPanel_Component.OpenUI(true);
    }

    public void GotoMoney(GameObject go)
    {
        // Opens the money popup, hides the weapon model through ShowWeaponModel with false, and
        // raises OpenPopup with id 2.
        MoneyPanelview.GetComponent<TweenScale>().onFinished.Clear();
        MoneyPanelview.GetComponent<TweenScale>().PlayForward();
        NGUITools.SetActive(MoneyPanel, true);
        EventManager.GetInstance().dispath(EventKey.ShowWeaponModel, false, 0);
        EventManager.GetInstance().dispath(EventKey.OpenPopup, null, 2);
    }
    public void GotoEnergy(GameObject go)
    {
        // Same sequence as GotoMoney, applied to the energy popup.
        EnergyPanelview.GetComponent<TweenScale>().onFinished.Clear();
        EnergyPanelview.GetComponent<TweenScale>().PlayForward();
        NGUITools.SetActive(EnergyPanel, true);
        EventManager.GetInstance().dispath(EventKey.ShowWeaponModel, false, 0);
        EventManager.GetInstance().dispath(EventKey.OpenPopup, null, 2);
    }
    public void GotoControl(GameObject go)
    {
        // Same sequence as GotoMoney, applied to the control popup, with the two events raised in
        // the opposite order.
        controlBG.GetComponent<TweenScale>().onFinished.Clear();
        controlBG.GetComponent<TweenScale>().PlayForward();
        NGUITools.SetActive(controlPanel, true);
        EventManager.GetInstance().dispath(EventKey.OpenPopup, null, 2);
        EventManager.GetInstance().dispath(EventKey.ShowWeaponModel, false, 0);
    }

    public void GotoShop(GameObject go)
    {
        // From any screen but shop and endless, the bars hide and FinishMainToShop follows the
        // bottom bar. From endless, FinishWujinToShop follows instead. On the shop screen the
        // press does nothing.
        if (preState != 2 && preState != 5)
        {
            GameObject effectClick = GameObject.Instantiate(clickPrefab, gotoShop.transform.position, Quaternion.Euler(90, 0, 0)) as GameObject;
            effectClick.transform.parent = gotoShop.transform;
            effectClick.GetComponent<AdjustEffectRQ>().mTarget = gotoShop;
            GlobalBottom.GetComponent<TweenPosition>().onFinished.Clear();
            GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();
            GlobalBottom.GetComponent<TweenPosition>().PlayReverse();
            GlobalTop.GetComponent<TweenPosition>().PlayReverse();
            GlobalBottom.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(FinishMainToShop));
        }
        else if (preState == 5)
        {
            GameObject effectClick = GameObject.Instantiate(clickPrefab, gotoShop.transform.position, Quaternion.Euler(90, 0, 0)) as GameObject;
            effectClick.transform.parent = gotoShop.transform;
            effectClick.GetComponent<AdjustEffectRQ>().mTarget = gotoShop;
            GlobalBottom.GetComponent<TweenPosition>().onFinished.Clear();
            GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();
            GlobalBottom.GetComponent<TweenPosition>().PlayReverse();
            GlobalTop.GetComponent<TweenPosition>().PlayReverse();
            GlobalBottom.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(FinishWujinToShop));
        }
    }

    //判断是否是宝箱跳出到shop
    public void BoxGotoShop(GameObject go)
    {
        // On any screen but the shop, the bars hide and FinishMainToShop is added by its name
        // string, so that method name must stay as it is.
        if (preState != 2)
        {
            GlobalBottom.GetComponent<TweenPosition>().PlayReverse();
            GlobalTop.GetComponent<TweenPosition>().PlayReverse();
            GlobalBottom.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(this, "FinishMainToShop"));
        }
    }
    void PlayOpenDoorSound(object data)
    {
        // Callback for PlanTool. Its argument is ignored.
        if (AudioManger.Instance != null)
            AudioManger.Instance.PlayGeneAudio(this.gameObject, AudioCfg.UISound.OpenDoor, false, false, 1, false);
    }

    #region 无尽
    public void GotoWujin(object data, int id)
    {
        // Closes the mode panel halves and hides only the top bar, which GotoSelectModel leaves
        // showing. FinishMainToWujin runs when the top bar finishes.
        SelectModelPanel.transform.Find("right").GetComponent<TweenRotation>().PlayReverse();
        SelectModelPanel.transform.Find("left").GetComponent<TweenRotation>().PlayReverse();


        isToArsenal = true;
        GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();
        GlobalBottom.GetComponent<TweenPosition>().onFinished.Clear();
        GlobalTop.GetComponent<TweenPosition>().PlayReverse();
        GlobalTop.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(FinishMainToWujin));
    }
    #endregion

    public void GotoLevel(object data, int id)
    {
        SelectModelPanel.transform.Find("right").GetComponent<TweenRotation>().PlayReverse();
        SelectModelPanel.transform.Find("left").GetComponent<TweenRotation>().PlayReverse();

        // gotoWhere records the origin for PlayAnim. Main gives 1 and arsenal gives 3, both
        // through FinishMainToLevel; shop gives 2 through FinishShopToLevel.
        switch (preState)
        {
            case 0:
                gotoWhere = 1;
                GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();
                GlobalBottom.GetComponent<TweenPosition>().onFinished.Clear();
                GlobalTop.GetComponent<TweenPosition>().PlayReverse();
                GlobalTop.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(FinishMainToLevel));
                break;
            case 1:
                gotoWhere = 3;
                GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();
                GlobalBottom.GetComponent<TweenPosition>().onFinished.Clear();
                GlobalTop.GetComponent<TweenPosition>().PlayReverse();
                GlobalTop.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(FinishMainToLevel));
                break;
            case 2:
                gotoWhere = 2;
                GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();
                GlobalBottom.GetComponent<TweenPosition>().onFinished.Clear();
                GlobalTop.GetComponent<TweenPosition>().PlayReverse();
                GlobalTop.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(FinishShopToLevel));
                break;
            case 5://从无尽到level
                break;

        }
    }

    private void ArsenalToArsenal(object data, int id)
    {
        // Event path into GotoArsenal. Passing null suppresses the click effect.
        GotoArsenal(null);
    }

    public void GotoArsenal(GameObject go)
    {
        // The click effect appears only for a real button press (go not null) made from another
        // screen.
        if (preState != 1 && go != null)
        {
            GameObject effectClick = GameObject.Instantiate(clickPrefab, gotoArsenal.transform.position, Quaternion.Euler(90, 0, 0)) as GameObject;
            effectClick.transform.parent = gotoArsenal.transform;
            effectClick.GetComponent<AdjustEffectRQ>().mTarget = gotoArsenal;
        }
        // Callbacks on both bars are cleared before branching, so on the arsenal, level or game
        // screen the call only drops pending callbacks.
        GlobalBottom.GetComponent<TweenPosition>().onFinished.Clear();
        GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();

        if (preState == 0)
        {
            GlobalBottom.GetComponent<TweenPosition>().PlayReverse();
            GlobalTop.GetComponent<TweenPosition>().PlayReverse();
            // EventDelegate.Add with oneShot true removes FinishMainToArsenal from the list after
            // it runs once.
            EventDelegate.Add(GlobalBottom.GetComponent<TweenPosition>().onFinished, new EventDelegate.Callback(FinishMainToArsenal), true);
        }
        else if (preState == 2)
        {
            GlobalBottom.GetComponent<TweenPosition>().PlayReverse();
            GlobalTop.GetComponent<TweenPosition>().PlayReverse();
            GlobalBottom.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(FinishShopToArsenal));
        }
        else if (preState == 5)
        {
            GlobalBottom.GetComponent<TweenPosition>().PlayReverse();
            GlobalTop.GetComponent<TweenPosition>().PlayReverse();
            GlobalBottom.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(FinishWujinToArsenal));
        }
    }

    public void GotoGame()
    {
        // Leaves the level screen for a game. The black panel goes up, the level bar and top bar
        // hide, and FinishLevelToGame is attached to the level bar by its name string.
        blackBGPanel.SetActive(true);
        levelBottom.GetComponent<TweenPosition>().onFinished.Clear();
        GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();
        levelBottom.GetComponent<TweenPosition>().PlayReverse();
        GlobalTop.GetComponent<TweenPosition>().PlayReverse();
        levelBottom.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(this, "FinishLevelToGame"));
    }

    #region 状态机处理相关
    public void ChangeUI()
    {
        // Highlights the tab of the current screen. On endless all three tabs are off, and screens
        // 3 and 4 keep the previous highlight.
        switch (preState)
        {
            case 0:
                mainSel.enabled = true;
                arsenalSel.enabled = false;
                shopSel.enabled = false;
                break;
            case 1:
                mainSel.enabled = false;
                arsenalSel.enabled = true;
                shopSel.enabled = false;
                break;
            case 2:
                mainSel.enabled = false;
                arsenalSel.enabled = false;
                shopSel.enabled = true;
                break;
            case 5:
                mainSel.enabled = false;
                arsenalSel.enabled = false;
                shopSel.enabled = false;
                break;
        }
    }

    public void PlayAnim()
    {
        if (targetIndex != -1)
        {
            // Passing within 1 unit of the game-scene stop fades in GlobalBG once. isExitGame
            // latches so later frames skip it.
            if (Vector3.Distance(transform.position, enShanPos[4]) < 1 && !isExitGame)
            {
                GlobalBG.enabled = true;
                GlobalBG.GetComponent<TweenAlpha>().PlayForward();
                isExitGame = true;
            }
            // Arrival needs a distance under 0.1. uiCamera, disabled by the Finish* callback, is
            // turned back on here.
            if (Vector3.Distance(transform.position, enShanPos[targetIndex]) < 0.1f)
            {
                uiCamera.enabled = true;
                switch (targetIndex)
                {
                    // On arrival at main, each origin from 1 to 5 only brings the bars back and
                    // sets preState 0. With preState already 0 nothing else changes.
                    case 0:
                        switch (preState)
                        {
                            case 1:
                                GlobalBottom.GetComponent<TweenPosition>().onFinished.Clear();
                                GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();
                                GlobalTop.GetComponent<TweenPosition>().PlayForward();
                                GlobalBottom.GetComponent<TweenPosition>().PlayForward();
                                preState = 0;
                                break;
                            case 2:
                                GlobalBottom.GetComponent<TweenPosition>().onFinished.Clear();
                                GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();
                                GlobalTop.GetComponent<TweenPosition>().PlayForward();
                                GlobalBottom.GetComponent<TweenPosition>().PlayForward();
                                preState = 0;
                                break;
                            case 3:
                                GlobalBottom.GetComponent<TweenPosition>().onFinished.Clear();
                                GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();
                                GlobalTop.GetComponent<TweenPosition>().PlayForward();
                                GlobalBottom.GetComponent<TweenPosition>().PlayForward();
                                preState = 0;
                                break;
                            case 4:
                                GlobalBottom.GetComponent<TweenPosition>().onFinished.Clear();
                                GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();
                                GlobalTop.GetComponent<TweenPosition>().PlayForward();
                                GlobalBottom.GetComponent<TweenPosition>().PlayForward();
                                preState = 0;
                                break;
                            case 5:
                                GlobalBottom.GetComponent<TweenPosition>().onFinished.Clear();
                                GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();
                                GlobalTop.GetComponent<TweenPosition>().PlayForward();
                                GlobalBottom.GetComponent<TweenPosition>().PlayForward();
                                preState = 0;
                                break;
                        }
                        break;
                    case 1:
                        GlobalBottom.GetComponent<TweenPosition>().onFinished.Clear();
                        GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();

                        NGUITools.SetActive(arsenalPanel.gameObject, true);
                        NGUITools.SetActive(playerPanel.gameObject, false);
                        NGUITools.SetActive(shopPanel.gameObject, false);
                        GlobalTop.GetComponent<TweenPosition>().PlayForward();
                        // The bottom bar is reset to its start before playing, so it slides in
                        // from the beginning even if it was mid-tween.
                        GlobalBottom.GetComponent<TweenPosition>().ResetToBeginning();
                        GlobalBottom.GetComponent<TweenPosition>().PlayForward();
                        preState = targetIndex;
                        break;
                    case 2:
                        // From main or arsenal the shop replaces the player panel. From endless
                        // the wujin panel is hidden; FinishWujinToShop has already activated the
                        // shop.
                        switch (preState)
                        {
                            case 0:
                                GlobalBottom.GetComponent<TweenPosition>().onFinished.Clear();
                                GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();
                                ShowMainToShop(true);
                                NGUITools.SetActive(arsenalPanel.gameObject, false);
                                GlobalTop.GetComponent<TweenPosition>().PlayForward();
                                GlobalBottom.GetComponent<TweenPosition>().PlayForward();
                                break;
                            case 1:
                                GlobalBottom.GetComponent<TweenPosition>().onFinished.Clear();
                                GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();
                                ShowMainToShop(true);
                                NGUITools.SetActive(arsenalPanel.gameObject, false);
                                GlobalTop.GetComponent<TweenPosition>().PlayForward();
                                GlobalBottom.GetComponent<TweenPosition>().PlayForward();
                                break;
                            case 5:
                                GlobalBottom.GetComponent<TweenPosition>().onFinished.Clear();
                                GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();
                                NGUITools.SetActive(arsenalPanel.gameObject, false);

                                NGUITools.SetActive(WujinPanel.gameObject, false);
                                GlobalTop.GetComponent<TweenPosition>().PlayForward();
                                GlobalBottom.GetComponent<TweenPosition>().PlayForward();
                                break;
                        }
                        preState = targetIndex;
                        break;
                    case 3:
                        // gotoWhere picks which panel the level screen replaces: 1 main, 2 shop, 3
                        // arsenal. Each branch resets it to 0.
                        switch (gotoWhere)
                        {
                            case 1:
                                GlobalBottom.GetComponent<TweenPosition>().onFinished.Clear();
                                GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();
                                levelBottom.GetComponent<TweenPosition>().onFinished.Clear();

                                ShowMainToLevel(true);
                                SelectModelPanel.SetActive(false);
                                initLevel();
                                GlobalTop.GetComponent<TweenPosition>().PlayForward();
                                levelBottom.GetComponent<TweenPosition>().PlayForward();
                                // From main, input on the level panel stays off until the level
                                // bar finishes. Then MainToLevelOver turns input back on and runs
                                // the guide check.
                                UI_Tools.enableUI(levelPanel, false);
                                levelBottom.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(this, "MainToLevelOver"));
                                gotoWhere = 0;
                                break;
                            case 2:
                                GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();
                                levelBottom.GetComponent<TweenPosition>().onFinished.Clear();

                                ShowShopToLevel(true);
                                SelectModelPanel.SetActive(false);
                                initLevel();
                                GlobalTop.GetComponent<TweenPosition>().PlayForward();
                                levelBottom.GetComponent<TweenPosition>().PlayForward();
                                gotoWhere = 0;
                                break;
                            case 3:
                                GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();
                                levelBottom.GetComponent<TweenPosition>().onFinished.Clear();
                                NGUITools.SetActive(arsenalPanel.gameObject, false);

                                NGUITools.SetActive(levelPanel.gameObject, true);
                                SelectModelPanel.SetActive(false);
                                initLevel();
                                GlobalTop.GetComponent<TweenPosition>().PlayForward();
                                levelBottom.GetComponent<TweenPosition>().PlayForward();
                                gotoWhere = 0;
                                break;
                        }
                        preState = targetIndex;
                        NGUITools.SetActive(arsenalPanel.gameObject, false);
                        break;
                    case 4:
                        // Scene names come from zero-based indexes. levelIndex 0 and levelInfo 2
                        // load level1_3 and report level1-3. Endless mode instead loads wujin101
                        // and counts the play.
                        if (!gl.isWujinMode)
                        {
                            Loading.GetInstance().loadScene("level" + (LevelDataManager.GetInstance().levelIndex + 1) + "_" + (LevelDataManager.GetInstance().levelInfo + 1));
                            Umeng.GA.StartLevel("level" + (LevelDataManager.GetInstance().levelIndex + 1) + "-" + (LevelDataManager.GetInstance().levelInfo + 1));
                        }
                        else
                        {
                            Umeng.GA.StartLevel("level-wujin");
                            gl.isWujinGame = true;
                            Loading.GetInstance().loadScene("wujin101");
                            gl.wujinPlayCount++;
                        }
                        NGUITools.SetActive(arsenalPanel.gameObject, false);
                        preState = targetIndex;
                        break;
                    case 5:
                        GlobalBottom.GetComponent<TweenPosition>().onFinished.Clear();
                        GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();
                        GlobalTop.GetComponent<TweenPosition>().PlayForward();
                        GlobalBottom.GetComponent<TweenPosition>().PlayForward();

                        // Endless screen arrival. Its panel replaces the player, shop and arsenal
                        // panels, and WujinPanelChanged is raised after the swap.
                        NGUITools.SetActive(WujinPanel.gameObject, true);
                        NGUITools.SetActive(playerPanel.gameObject, false);
                        NGUITools.SetActive(shopPanel.gameObject, false);
                        NGUITools.SetActive(arsenalPanel.gameObject, false);


                        SelectModelPanel.SetActive(false);
                        isBegin = false;
                        preState = targetIndex;
                        EventManager.GetInstance().dispath(EventKey.WujinPanelChanged, null, 0);
                        break;
                }
                // Clearing targetIndex makes the arrival handling run only once per move.
                targetIndex = -1;
            }
        }
    }


    public void initLevel()
    {
        // gl.levelInit is set before UI_Level rebuilds its scroll list.
        gl.levelInit = true;
        levelPanel.GetComponent<UI_Level>().InitLevelScroll();
    }




    #endregion

    public void ResetAll()
    {
        // Clears all five bools so the one set right after is the only one true when the Animator
        // picks its next move.
        anim.SetBool("gotoShop", false);
        anim.SetBool("gotoWeapon", false);
        anim.SetBool("gotoLevel", false);
        anim.SetBool("gotoGame", false);
        anim.SetBool("gotoMain", false);
    }


    /// <summary>
    /// 退出武器库界面  返回主界面
    /// </summary>
    private void RestArsenalPanle()
    {
        // Returns at once while the arsenal's Main child is active. Otherwise it refreshes the
        // wall weapon, opens and then closes the arsenal's main window, and slides the bottom bar
        // in.
        if (arsenalPanel.transform.Find("Main").gameObject.activeSelf)
            return;
        ShowWallWeapon();
        ArsenalPanel arsenalPanel_Component = this.arsenalPanel.GetComponent<ArsenalPanel>();

        if (arsenalPanel_Component == null)
        {
            arsenalPanel_Component = this.arsenalPanel.AddComponent<ArsenalPanel>();
        }
        arsenalPanel_Component.showMainWin(null, 0);
        arsenalPanel_Component.CloseUI();
        GlobalBottom.GetComponent<TweenPosition>().onFinished.Clear();
        GlobalBottom.GetComponent<TweenPosition>().PlayForward();
    }

    void ExitModel()
    {
        // Runs after the top bar hides when the mode panel is closed. It brings both bars back and
        // clears isBegin.
        GlobalBottom.GetComponent<TweenPosition>().onFinished.Clear();
        GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();
        GlobalTop.GetComponent<TweenPosition>().PlayForward();
        GlobalBottom.GetComponent<TweenPosition>().PlayForward();
        isBegin = false;
        SelectModelPanel.SetActive(false);
    }

    public void AllExit(GameObject go)
    {
        //为了在场景更新UI隐藏武器
        EventManager.GetInstance().dispath(EventKey.UpdateArsenalRedFlag, null, 0);
        // What the back button does depends on preState. Only the main screen without the mode
        // panel leads toward leaving the game.
        switch (preState)
        {
            case 0:
                // On main with the mode panel open, the press closes the panel halves and
                // ExitModel restores the bars afterwards.
                if (isBegin)
                {
                    GlobalBottom.GetComponent<TweenPosition>().onFinished.Clear();
                    GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();
                    GlobalTop.GetComponent<TweenPosition>().PlayReverse();
                    GlobalTop.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(ExitModel));
                    SelectModelPanel.transform.Find("right").GetComponent<TweenRotation>().PlayReverse();
                    SelectModelPanel.transform.Find("left").GetComponent<TweenRotation>().PlayReverse();
                }
                else
                {
                    GlobalBottom.SetActive(true);
                    RestArsenalPanle();
                    // For the two channel constants tested below, MM.ExitGame is called directly.
                    // Any other app id, or none, opens ExitPanel instead.
                    if (MM.getAppid() != null)
                    {
                        if (int.Parse(MM.getAppid()) == Channel.MegafonId || int.Parse(MM.getAppid()) == Channel.CMMM1)
                        {
                            MM.ExitGame();
                        }
                        else
                        {
                            NGUITools.SetActive(ExitPanel, true);
                            ExitPanel.transform.FindChild("bg").GetComponent<TweenScale>().onFinished.Clear();
                            ExitPanel.transform.FindChild("bg").GetComponent<TweenScale>().PlayForward();
                        }
                    }
                    else
                    {
                        NGUITools.SetActive(ExitPanel, true);
                        ExitPanel.transform.FindChild("bg").GetComponent<TweenScale>().onFinished.Clear();
                        ExitPanel.transform.FindChild("bg").GetComponent<TweenScale>().PlayForward();
                    }
                }
                break;
            // Leaving the arsenal attaches FinishArsenalToMain to the top bar and closes the
            // ArsenalPanel when the component exists.
            case 1:
                GlobalBottom.GetComponent<TweenPosition>().onFinished.Clear();
                GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();
                GlobalTop.GetComponent<TweenPosition>().PlayReverse();
                GlobalBottom.GetComponent<TweenPosition>().PlayReverse();
                GlobalTop.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(FinishArsenalToMain));

                ArsenalPanel ap = arsenalPanel.GetComponent<ArsenalPanel>();
                if (ap != null)
                    ap.CloseUI();
                break;
            case 2:
                if (isBegin)
                {
                    GlobalBottom.GetComponent<TweenPosition>().onFinished.Clear();
                    GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();
                    GlobalTop.GetComponent<TweenPosition>().PlayReverse();
                    GlobalTop.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(ExitModel));
                    SelectModelPanel.transform.Find("right").GetComponent<TweenRotation>().PlayReverse();
                    SelectModelPanel.transform.Find("left").GetComponent<TweenRotation>().PlayReverse();
                }
                else
                {
                    GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();
                    GlobalBottom.GetComponent<TweenPosition>().onFinished.Clear();
                    GlobalTop.GetComponent<TweenPosition>().PlayReverse();
                    GlobalBottom.GetComponent<TweenPosition>().PlayReverse();
                    GlobalBottom.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(FinishShopToMain));
                    NGUITools.SetActive(arsenalPanel.gameObject, false);
                }
                break;
            // Leaving the level screen hides the level bar and top bar, then FinishLevelToMain
            // runs when the level bar ends.
            case 3:
                levelBottom.GetComponent<TweenPosition>().onFinished.Clear();
                GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();
                levelBottom.GetComponent<TweenPosition>().PlayReverse();
                GlobalTop.GetComponent<TweenPosition>().PlayReverse();
                levelBottom.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(FinishLevelToMain));
                NGUITools.SetActive(arsenalPanel.gameObject, false);
                break;
            case 4:
                break;
            case 5:
                // On the endless screen in endless mode, only WujinExit is raised. Outside that
                // mode the screen returns to main.
                if (gl.isWujinMode)
                {
                    
                    EventManager.GetInstance().dispath(EventKey.WujinExit, null, 0);
                }
                else
                {
                    GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();
                    GlobalBottom.GetComponent<TweenPosition>().onFinished.Clear();
                    GlobalTop.GetComponent<TweenPosition>().PlayReverse();
                    GlobalBottom.GetComponent<TweenPosition>().PlayReverse();
                    GlobalBottom.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(FinishWujinToMain));
                    NGUITools.SetActive(arsenalPanel.gameObject, false);
                    NGUITools.SetActive(shopPanel.gameObject, false);
                }
                break;

        }
        // If StepCheck(78, 1, 1) passes, the guide step is set to 78 after the exit press.
        if (GuiderManager.StepCheck(78, 1, 1))
        {
            GuiderManager.step = 78;
        }
    }


    public void GotoMain(GameObject go)
    {
        // Follows the same per-screen returns as AllExit, without the mode panel or exit branches.
        // Main and game screens do nothing.
        if (preState != 0)
        {
            GameObject effectClick = GameObject.Instantiate(clickPrefab, gotoMain.transform.position, Quaternion.Euler(90, 0, 0)) as GameObject;
            effectClick.transform.parent = gotoMain.transform;
            effectClick.GetComponent<AdjustEffectRQ>().mTarget = gotoMain;
        }

        switch (preState)
        {
            case 0:
                break;
            case 1:
                GlobalBottom.GetComponent<TweenPosition>().onFinished.Clear();
                GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();
                GlobalTop.GetComponent<TweenPosition>().PlayReverse();
                GlobalBottom.GetComponent<TweenPosition>().PlayReverse();
                GlobalBottom.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(FinishArsenalToMain));
                break;
            case 2:
                GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();
                GlobalBottom.GetComponent<TweenPosition>().onFinished.Clear();
                GlobalTop.GetComponent<TweenPosition>().PlayReverse();
                GlobalBottom.GetComponent<TweenPosition>().PlayReverse();
                GlobalBottom.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(FinishShopToMain));
                NGUITools.SetActive(arsenalPanel.gameObject, false);
                break;
            case 3:
                levelBottom.GetComponent<TweenPosition>().onFinished.Clear();
                GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();
                levelBottom.GetComponent<TweenPosition>().PlayReverse();
                GlobalTop.GetComponent<TweenPosition>().PlayReverse();
                levelBottom.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(FinishLevelToMain));
                break;
            case 4:
                break;
            case 5:
                GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();
                GlobalBottom.GetComponent<TweenPosition>().onFinished.Clear();
                GlobalTop.GetComponent<TweenPosition>().PlayReverse();
                GlobalBottom.GetComponent<TweenPosition>().PlayReverse();
                GlobalBottom.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(FinishWujinToMain));
                NGUITools.SetActive(arsenalPanel.gameObject, false);
                NGUITools.SetActive(shopPanel.gameObject, false);
                break;
        }
    }



    #region 状态机处理函数
    //=====注释重构阶段一：状态机相关===///
    public void FinishWujinToArsenal()
    {
        // Unlike the main and shop versions, preState is not set here; PlayAnim sets it to 1 on
        // arrival.
        uiCamera.enabled = false;
        targetIndex = 1;
        ResetAll();

        anim.SetBool("gotoWeapon", true);

        NGUITools.SetActive(arsenalPanel.gameObject, true);

        NGUITools.SetActive(WujinPanel.gameObject, false);

        ArsenalPanel aPanel = arsenalPanel.GetComponent<ArsenalPanel>();

        if (aPanel == null)
        {
            aPanel = arsenalPanel.AddComponent<ArsenalPanel>();
        }
        // ArsenalPanel.arsenalMax is static and differs by origin: 0.8 from endless, 0.6 from
        // main, 0.9 from shop. It is set before showListWin.
        ArsenalPanel.arsenalMax = 0.8f;
        aPanel.showListWin(null, 0);
        EventManager.GetInstance().dispath(EventKey.WujinPanelChanged, null, 0);
    }

    public void FinishMainToArsenal()
    {
        uiCamera.enabled = false;
        targetIndex = 1; ResetAll();

        anim.SetBool("gotoWeapon", true);

        NGUITools.SetActive(arsenalPanel.gameObject, true);

        // preState becomes 1 at once, before the camera arrives, so ShowUI shows the arsenal title
        // during the move.
        preState = 1;

        ArsenalPanel aPanel = arsenalPanel.GetComponent<ArsenalPanel>();

        if (aPanel == null)
        {
            aPanel = arsenalPanel.AddComponent<ArsenalPanel>();
        }
        ArsenalPanel.arsenalMax = 0.6f;
        aPanel.showListWin(null, 0);
    }

    public void FinishShopToArsenal()
    {
        uiCamera.enabled = false;
        targetIndex = 1; ResetAll();

        anim.SetBool("gotoWeapon", true);

        NGUITools.SetActive(arsenalPanel.gameObject, true);

        // Same as FinishMainToArsenal but with arsenalMax 0.9.
        preState = 1;

        ArsenalPanel aPanel = arsenalPanel.GetComponent<ArsenalPanel>();

        if (aPanel == null)
        {
            aPanel = arsenalPanel.AddComponent<ArsenalPanel>();
        }
        ArsenalPanel.arsenalMax = 0.9f;
        aPanel.showListWin(null, 0);
    }

    public void FinishWujinToShop()
    {
        // The shop panel is activated and initialized now, during the camera move. PlayAnim's shop
        // case only hides the endless and arsenal panels.
        uiCamera.enabled = false;
        targetIndex = 2; ResetAll();
        EventManager.GetInstance().dispath(EventKey.WujinPanelChanged, null, 0);
        anim.SetBool("gotoShop", true);
        this.shopPanel.SetActive(true);
        ShopPanel shopPanel = this.shopPanel.GetComponent<ShopPanel>();
        if (shopPanel == null)
        {
            shopPanel = this.shopPanel.AddComponent<ShopPanel>();
        }
        shopPanel.initUI();
    }

    public void FinishMainToShop()
    {
        // A ShopPanel component is added at run time if missing, then initUI runs before arrival.
        uiCamera.enabled = false;
        targetIndex = 2; ResetAll();
        anim.SetBool("gotoShop", true);
        this.shopPanel.SetActive(true);
        ShopPanel shopPanel = this.shopPanel.GetComponent<ShopPanel>();
        if (shopPanel == null)
        {
            shopPanel = this.shopPanel.AddComponent<ShopPanel>();
        }
        shopPanel.initUI();
    }

    public void FinishWujinToMain()
    {
        // Swaps the wujin panel for the player panel before the camera heads back to main.
        isBegin = false;
        EventManager.GetInstance().dispath(EventKey.WujinPanelChanged, null, 0);

        NGUITools.SetActive(WujinPanel, false);
        NGUITools.SetActive(playerPanel, true);

        targetIndex = 0; ResetAll();
        anim.SetBool("gotoMain", true);
        uiCamera.enabled = false;
    }

    public void FinishShopToMain()
    {
        // Swaps the shop for the player panel, starts the move to main and raises ReturnMain.
        ShowMainToShop(false);
        targetIndex = 0; ResetAll();
        anim.SetBool("gotoMain", true);
        uiCamera.enabled = false;
        EventManager.GetInstance().dispath(EventKey.ReturnMain, null, 0);
    }

    public void FinishArsenalToMain()
    {
        // Restores the bottom bar, panels and wall weapon, then raises ReturnMain once the move to
        // main starts.
        GlobalBottom.SetActive(true);
        targetIndex = 0; ResetAll();
        anim.SetBool("gotoMain", true);
        uiCamera.enabled = false;
        NGUITools.SetActive(playerPanel.gameObject, true);
        NGUITools.SetActive(arsenalPanel.gameObject, false);
        ShowWallWeapon();
        EventManager.GetInstance().dispath(EventKey.ReturnMain, null, 0);
    }

    public void GotoLevelFromShop()
    {
        // Marks the shop as the origin for PlayAnim's level arrival and hides both bars. No
        // onFinished callback is added here.
        gotoWhere = 2;
        GlobalTop.GetComponent<TweenPosition>().onFinished.Clear();
        GlobalBottom.GetComponent<TweenPosition>().onFinished.Clear();
        GlobalTop.GetComponent<TweenPosition>().PlayReverse();
        GlobalBottom.GetComponent<TweenPosition>().PlayReverse();
    }

    public void FinishShopToLevel()
    {
        // UICamera.disableController is NGUI's static flag. It is set to true here as well as in
        // FinishMainToLevel and FinishMainToWujin.
        UICamera.disableController = true;
        uiCamera.enabled = false;
        targetIndex = 3; ResetAll();
        anim.SetBool("gotoLevel", true);
    }

    public void FinishWujinPreToGame()
    {
        // Starts a run from the endless screen. The door opens and the open-door sound is
        // scheduled through PlanTool when it exists.
        NGUITools.SetActive(WujinPanel.gameObject, false);

        targetIndex = 4; ResetAll();
        anim.SetBool("gotoGame", true);
        men.GetComponent<Animator>().SetBool("openDoor", true);

        if (PlanTool.Instance != null)
            PlanTool.Instance.AddTimeTask("playopendoorsound", 0.5f, new PlanTaskBase.TaskCallBack(PlayOpenDoorSound), null, 1);
    }

    //完成从主界面到关卡界面的要做的事情
    public void FinishMainToLevel()
    {
        // Shared by the main and arsenal origins. gotoWhere, set before the call, tells PlayAnim
        // which panel to replace.
        UICamera.disableController = true;
        uiCamera.enabled = false;
        targetIndex = 3; ResetAll();
        anim.SetBool("gotoLevel", true);
    }

    public void FinishMainToWujin()
    {
        // Uses the gotoLevel bool with targetIndex 5. Since enShanPos[5] equals enShanPos[3], the
        // camera stops where it does for the level screen.
        UICamera.disableController = true;
        uiCamera.enabled = false;
        targetIndex = 5; ResetAll();
        anim.SetBool("gotoLevel", true);
    }

    void CheckGuider()
    {
        // Runs only in the first scene and only at steps 3, 24 or 54. These pick level grid child
        // 0, 1 or 2 and matching arrow heights.
        if (!GuiderManager.isFirstScene)
            return;
        if (GuiderManager.step == 3 || GuiderManager.step == 24 || GuiderManager.step == 54)
        {
            int index = 0;
            GuiderBehavior.position = new Vector3(-190.9f, 103.43f, 700);
            if (GuiderManager.step == 24)
            {
                index = 1;
                GuiderBehavior.position = new Vector3(-190.9f, 1.43f, 700);
            }
            if (GuiderManager.step == 54)
            {
                index = 2;
                GuiderBehavior.position = new Vector3(-190.9f, 1.43f, 700);
            }
            GuiderBehavior.eulerAngles = new Vector3(0, 0, -134.8f);
            GameObject go = GuiderManager.CheckGuidClone(GuiderManager.step + 1, levelPanel.transform.Find("LevelIndexR/LevelLeft/LevelInfo/LevelGrid/" + index).gameObject, true, GuiderStarLevel, false);

            // UIToggle and UIDragScrollView are destroyed on the returned object so it does not
            // act as a toggle or drag the scroll list. Unity removes them at the end of the frame.
            UIToggle ut = go.GetComponent<UIToggle>();
            Destroy(ut);
            UIDragScrollView uds = go.GetComponent<UIDragScrollView>();
            Destroy(uds);
        }
    }

    void GuiderStarLevel(GameObject go)
    {
        // Callback from the level guide that points guide step 5 at the start-game button.
        GuiderBehavior.eulerAngles = new Vector3(0, 0, 30);
        GuiderManager.CheckGuidClone(5, levelBottom.transform.Find("levelStartGame").gameObject, true, null, true);
    }

    public void ShowMainToLevel(bool isT)
    {
        // Level and player panels are always set opposite to each other.
        NGUITools.SetActive(levelPanel.gameObject, isT);

        NGUITools.SetActive(playerPanel.gameObject, !isT);
    }

    public void ShowShopToLevel(bool isT)
    {
        // Level and shop panels are always set opposite to each other.
        NGUITools.SetActive(levelPanel.gameObject, isT);
        NGUITools.SetActive(shopPanel.gameObject, !isT);
    }

    public void FinishLevelToMain()
    {
        // Hides the level panel, shows the player panel and starts the move to main.
        ShowMainToLevel(false);
        isBegin = false;
        targetIndex = 0; ResetAll();
        anim.SetBool("gotoMain", true);
        uiCamera.enabled = false;
        NGUITools.SetActive(arsenalPanel.gameObject, false);
    }

    public void MainToLevelOver()
    {
        // Attached by name in PlayAnim. It turns level panel input back on, then places the level
        // guide.
        UI_Tools.enableUI(levelPanel, true);
        CheckGuider();
    }

    public void FinishLevelToGame()
    {
        // Hides the level panel, opens the door, schedules its sound and starts the move to the
        // game stop. PlayAnim loads the scene there.
        NGUITools.SetActive(levelPanel.gameObject, false);
        targetIndex = 4; ResetAll();
        anim.SetBool("gotoGame", true);
        men.GetComponent<Animator>().SetBool("openDoor", true);
        if (PlanTool.Instance != null)
            PlanTool.Instance.AddTimeTask("playopendoorsound", 0.5f, new PlanTaskBase.TaskCallBack(PlayOpenDoorSound), null, 1);
    }

    public void ShowMainToShop(bool isT)
    {
        // Shop and player panels are always set opposite to each other.
        NGUITools.SetActive(shopPanel.gameObject, isT);
        NGUITools.SetActive(playerPanel.gameObject, !isT);
    }
    #endregion
    public void ShowWallWeapon()
    {
        // Delegates to the UIGunModelManager on the object found as GunModel.
        var model = globalModel.GetComponent<UIGunModelManager>();
        model.ShowWallWeapon();
    }

    public void SetAnimTime(float timeVelue)
    {
        // Sets the same tween duration on both bars for every later play.
        GlobalBottom.GetComponent<TweenPosition>().duration = timeVelue;
        GlobalTop.GetComponent<TweenPosition>().duration = timeVelue;
    }
}
