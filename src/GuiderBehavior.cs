/*
 * Runs the tutorial overlay: a cover panel, a UI arrow, a world-tracking model arrow, a sliding
 * "Handle" pointer, a speech bubble, pickup animations and a close-up camera for special enemies.
 * Callers start steps through StartGuidStep or StartGuidClone, and the EventManager keys
 * subscribed in Awake reach the aim, frag and close-up handlers. Each entry point activates the
 * object and calls RestGuider, so the previous step's pieces are hidden and its clone destroyed
 * before the new step shows only what it needs. While the object is active, Update keeps the model
 * arrow and the handle on aimFirst, and LateUpdate turns the close-up camera. Static fields such
 * as aimFirst, modelArrowPos, modelArrowRoate, replaceWords and aimFirstClick are shared with
 * other scripts through many alias properties, and the override fields are read once and then
 * reset to zero or null.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 指引界面
/// </summary>
public class GuiderBehavior : MonoBehaviour
{
    /// <summary>
    /// Full-screen "Cover" child. Its tap goes to ClickCloseGuider, which does nothing unless
    /// aimFirstClick is set. RestGuider re-enables it on every step and picks its tint.
    /// </summary>
    GameObject target_cover;              //指引面板
    GameObject target_ui_arrow;          //ui箭头
    GameObject target_model_arrow;        //模型箭头
    /// <summary>
    /// Pointer whose TweenPosition slides from the screen centre to the aimed target.
    /// UpdateAimTargetEx restarts it each time it arrives.
    /// </summary>
    GameObject target_handle;             //Aim指导
    /// <summary>
    /// Copy of the highlighted UI object, parented under this overlay. Only one exists at a time,
    /// because RestGuider destroys it before each step.
    /// </summary>
    GameObject target_clone;              //克隆目标
    /// <summary>
    /// Real object behind target_clone. ClickTarget passes it to the original listener once and
    /// then clears it.
    /// </summary>
    GameObject target_origin;             //原型目标
    /// <summary>
    /// Step this overlay last started. UpdateStep copies it into GuiderManager.curGuideStep only
    /// when it is larger.
    /// </summary>
    int curGuideStep = 0;                //当前步骤
    /// <summary>
    /// Listener found on the cloned original. Whether it is null decides if a tap on the clone is
    /// forwarded (ClickTarget) or treated as a shot (ShootClick).
    /// </summary>
    UIEventListener clone_event;  //原型目标事件
    /// <summary>
    /// Static, so every instance and every alias property below reads and writes this one field.
    /// Update keeps the arrow and the handle following it while they are active.
    /// </summary>
    public static Transform aimFirst;         //瞄准中的目标
    /// <summary>
    /// When set, UpdateAimTargetPos puts the model arrow at this transform's position instead of
    /// aimFirst's projected point. This class sets it only in StartGuidClone, for steps 14 and 15.
    /// </summary>
    public static Transform aimSecond;    //瞄准中第二个目标
    // Other scripts' names for the aimed target.
    public static Transform s_curAimAI { get { return aimFirst; } set { aimFirst = value; } }
    public static Transform targetTrans { get { return aimFirst; } set { aimFirst = value; } }
    public static GameObject lastNeedRemove;
    /// <summary>
    /// Close-up camera for the TeXie sequence. RestGuider hides it and TexXieStart shows it.
    /// </summary>
    Camera main_camera;                     //指引摄像机
    /// <summary>
    /// Set true by FinishRotate. Until then UpdateCarmera leaves the camera to iTween.
    /// </summary>
    bool isFinshTween = false;         //镜头转向是否结束
    /// <summary>
    /// Height of the target captured when the turn ends. LateUpdate looks at the target's current x
    /// and z with this fixed y, so the target rising or falling does not tilt the camera.
    /// </summary>
    float targetY = 0f;                               //瞄准玩家的目标位置
    GameObject frag;                                //碎片
    GameObject medical;                          //医疗包
    GameObject rocket;                          //火箭
    GameObject weapon;                      //背包武器
    GameObject teXieLabel;
    GameObject roleSprite;
    PlayerControl playerControl;
    /// <summary>
    /// One-shot override used by playerGuideAna. A non-zero value replaces the clone's position for
    /// the UI arrow and is then reset to zero, so zero means "no override" and an override exactly
    /// at the origin cannot be asked for. Despite the name, both this field and the next are
    /// applied to target_ui_arrow.
    /// </summary>
    public static Vector3 modelArrowPos = Vector3.zero;
    /// <summary>
    /// Applied as the UI arrow's local Euler rotation on every playerGuideAna call and then reset
    /// to zero, so a rotation lasts for one arrow only.
    /// </summary>
    public static Vector3 modelArrowRoate = Vector3.zero;
    // Other scripts' names for the arrow's override position.
    public static Vector3 GuideOffset { get { return modelArrowPos; } set { modelArrowPos = value; } }
    public static Vector3 cacheLocalPos { get { return modelArrowPos; } set { modelArrowPos = value; } }


    /// <summary>
    /// If not null at the next ShowRole call, it replaces that step's text and is then cleared.
    /// FinishTweenFrag sets it.
    /// </summary>
    public static string replaceWords;  //替换文本


    /// <summary>
    /// Gates cover taps. AimFirstTarget sets it when num is 104, and ClickCloseGuider clears it
    /// after closing once.
    /// </summary>
    public static bool aimFirstClick = false;//瞄准首个目标点击

    /// <summary>
    /// RestGuider uses orginColor when isRect is true (alpha 140/255, about 0.55, a dimmed cover).
    /// Otherwise it uses posColor, whose alpha of 1/255 leaves the cover active but nearly
    /// invisible.
    /// </summary>
    Color orginColor = new Color(1, 1, 1, 140f / 255f); //初始值颜色
    Color posColor = new Color(1, 1, 1, 1f / 255f); //透明颜色
    /// <summary>
    /// Children are looked up by exact name, so a renamed or missing child throws here. The pickup
    /// and handle tweens are disabled so they do not play on enable, and each pickup tween's finish
    /// callback is attached once here. Every EventManager subscription made here is removed in
    /// OnDestroy.
    /// </summary>
    void Awake()
    {
        teXieLabel = transform.Find("TeXie").gameObject;
        roleSprite = transform.Find("GuiderRole").gameObject;
        medical = transform.Find("Medical").gameObject;
        rocket = transform.Find("Rocket").gameObject;
        weapon = transform.Find("BackWeapon").gameObject;
        frag = transform.Find("Frag").gameObject;

        main_camera = transform.Find("Camera").GetComponent<Camera>();
        target_cover = transform.Find("Cover").gameObject;
        UIEventListener.Get(target_cover).onClick = ClickCloseGuider;

        target_ui_arrow = transform.Find("UIArrow").gameObject;
        target_model_arrow = transform.Find("ModelArrow").gameObject;
        target_handle = transform.Find("Handle").gameObject;
        // Kept from playing until a step calls PlayForward on it.
        target_handle.transform.GetComponent<TweenPosition>().enabled = false;


        TweenPosition fragTween = frag.GetComponent<TweenPosition>();
        fragTween.enabled = false;
        // FinishTweenFrag runs when the frag reaches its end point. The weapon, medical and rocket
        // tweens below follow the same pattern with their own finish handlers.
        EventDelegate.Add(fragTween.onFinished, FinishTweenFrag);


        TweenPosition backTween = weapon.GetComponent<TweenPosition>();
        backTween.enabled = false;
        EventDelegate.Add(backTween.onFinished, FinishTweenWeapon);


        TweenPosition medicalTween = medical.GetComponent<TweenPosition>();
        medicalTween.enabled = false;
        EventDelegate.Add(medicalTween.onFinished, FinishTweenMedical);


        TweenPosition rocketTween = rocket.GetComponent<TweenPosition>();
        rocketTween.enabled = false;
        EventDelegate.Add(rocketTween.onFinished, FinishTweenRocket);

        // The ResetTimeScale event closes the overlay through CloseGuider.
        EventManager.GetInstance().addEvent(EventKey.ResetTimeScale, CloseGuider);

        EventManager.GetInstance().addEvent(EventKey.AimFirstTarget, AimFirstTarget);

        EventManager.GetInstance().addEvent(EventKey.GuiderFireAim, GuiderFireAim);

        EventManager.GetInstance().addEvent(EventKey.TexieStart, TexXieStart);

        EventManager.GetInstance().addEvent(EventKey.ThrowFragUI, ThrowFrag);

        EventManager.GetInstance().addEvent(EventKey.AimSniperTarget, AimSniperTarget);

        // GuiderSkillUI and AimMonster reuse AimFirstTarget, and FireEffUpdate and AimThirdEvent
        // reuse AimSniperTarget. The int the event passes picks the bubble text.
        EventManager.GetInstance().addEvent(EventKey.GuiderSkillUI, AimFirstTarget);
        EventManager.GetInstance().addEvent(EventKey.FireEffUpdate, AimSniperTarget);

        EventManager.GetInstance().addEvent(EventKey.AimMonster, AimFirstTarget);
        EventManager.GetInstance().addEvent(EventKey.AimThirdEvent, AimSniperTarget);
    }

    /// <summary>
    /// Removes each of the ten subscriptions made in Awake, so EventManager keeps no callbacks into
    /// a destroyed overlay.
    /// </summary>
    void OnDestroy()
    {
        EventManager.GetInstance().removeEvent(EventKey.ResetTimeScale, CloseGuider);
        EventManager.GetInstance().removeEvent(EventKey.AimFirstTarget, AimFirstTarget);
        EventManager.GetInstance().removeEvent(EventKey.TexieStart, TexXieStart);

        EventManager.GetInstance().removeEvent(EventKey.GuiderFireAim, GuiderFireAim);

        EventManager.GetInstance().removeEvent(EventKey.ThrowFragUI, ThrowFrag);
        EventManager.GetInstance().removeEvent(EventKey.AimSniperTarget, AimSniperTarget);
        EventManager.GetInstance().removeEvent(EventKey.GuiderSkillUI, AimFirstTarget);
        EventManager.GetInstance().removeEvent(EventKey.FireEffUpdate, AimSniperTarget);
        EventManager.GetInstance().removeEvent(EventKey.AimMonster, AimFirstTarget);
        EventManager.GetInstance().removeEvent(EventKey.AimThirdEvent, AimSniperTarget);
    }

    /// <summary>
    /// Runs only while the overlay is active, so tracking stops as soon as CloseGuider or
    /// ResetCamera deactivates it.
    /// </summary>
    void Update()
    {
        UpdateAimTargetPos();
        UpdateAimTargetEx();
    }

    /// <summary>
    /// Runs after every Update, so the camera aims at where the target ended up this frame.
    /// </summary>
    void LateUpdate()
    {
        UpdateCarmera();
    }


    /// <summary>
    /// 引导初始化
    /// </summary>
    /// <param name="step">指引步骤</param>
    /// <param name="descPath">指引描述</param>
    /// <param name="posList">位置</param>
    /// <param name="pCB">回调</param>
    public void StartGuidStep(int step, List<string> descPath, List<Vector3> posList, GuiderManager.GuideStepCallBack pCB, bool isRect)
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        // Clears the previous step's pieces before the new ones are shown. isRect chooses the
        // dimmed or the nearly invisible cover.
        RestGuider(isRect);
        //对象和路径不匹配
        if (descPath.Count != posList.Count)
        {

            return;
        }
        for (int i = 0; i < descPath.Count; i++)
        {
            string desc = descPath[i];
            // A plain name searches direct children only; a '/'-separated path reaches deeper.
            Transform trans = transform.Find(desc);
            trans.gameObject.SetActive(true);
            trans.localPosition = posList[i];
            // Adds the extra behaviour tied to a few child names: GuiderRole, Handle on step 6,
            // BackWeapon and Rocket.
            HandleAciveObject(trans.name, step);
        }
        curGuideStep = step;
        UpdateStep();
        playerGuideAna(step);
    }

    /// <summary>
    /// The checks are separate ifs on the child's name, and a name that matches none of them gets
    /// no extra behaviour.
    /// </summary>
    private void HandleAciveObject(string name, int curStep)
    {
        if (name.Equals("GuiderRole"))
        {
            ShowRole(curStep);
        }

        // On step 6 the handle is set to a 1-second ping-pong, and PlayerHandleAna starts it 3
        // seconds later.
        if (name.Equals("Handle") && curStep == 6)
        {
            TweenPosition hanlePos = target_handle.transform.GetComponent<TweenPosition>();
            hanlePos.duration = 1f;
            hanlePos.style = UITweener.Style.PingPong;
            PlanTool.Instance.AddTimeTask("firndhandana", 3f, PlayerHandleAna);
        }
        //背包武器
        if (name.Equals("BackWeapon"))
        {
            // Hidden right after StartGuidStep activated it. PlayerBackWeaponAna shows it again
            // after GuiderCfg.BackModelTime and starts its tween, so it appears when it begins to
            // move, and FinishTweenWeapon follows.
            weapon.SetActive(false);
            PlanTool.Instance.AddTimeTask("playguiderweaponana", GuiderCfg.BackModelTime, PlayerBackWeaponAna);
        }
        //火箭
        if (name.Equals("Rocket"))
        {
            rocket.SetActive(true);
            // Snaps the rocket to its tween's start point so the delayed PlayerRocketAna animation
            // starts from there. FinishTweenRocket follows.
            rocket.transform.localPosition = rocket.transform.GetComponent<TweenPosition>().from;
            PlanTool.Instance.AddTimeTask("playguiderweaponana", GuiderCfg.BackModelTime, PlayerRocketAna);
        }
    }

    private void PlayerHandleAna(object obj)
    {
        TweenPosition hanlePos = target_handle.transform.GetComponent<TweenPosition>();
        hanlePos.PlayForward();
    }

    private void PlayerBackWeaponAna(object obj)
    {
        weapon.SetActive(true);
        TweenPosition backTween = weapon.transform.GetComponent<TweenPosition>();
        backTween.PlayForward();
    }

    private void PlayerRocketAna(object obj)
    {
        TweenPosition rocketTween = rocket.transform.GetComponent<TweenPosition>();
        rocketTween.PlayForward();
    }

    /// <summary>
    /// 引导指引点击目标
    /// </summary>
    public GameObject StartGuidClone(int curStep, GameObject targetGame, bool isRect = true, UIEventListener.VoidDelegate clickClone = null, bool isShowRole = false)
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        RestGuider(isRect);
        if (targetGame == null)
        {

            return null;
        }
        // The step is stored and pushed before cloneTarget runs, because cloneTarget checks
        // curGuideStep for step 10.
        curGuideStep = curStep;
        UpdateStep();

        target_origin = targetGame;
        //克隆
        GameObject clone = cloneTarget(targetGame, clickClone);
        //MonsterCast
        if (curStep == 14 || curStep == 15)
        {
            aimSecond = clone.transform;
            ShowModelArrow(clone.transform.position, true);
        }
        else
        {
            playerGuideAna(curStep);
        }
        if (isShowRole)
        {
            ShowRole(curStep);
        }
        //背包武器
        if (curStep == 27)
        {
            // Step 27 shows the back weapon with no tween, unlike the BackWeapon path of
            // StartGuidStep.
            weapon.SetActive(true);
        }

        return clone;
    }

    /// <summary>
    /// 引导指引点击目标
    /// </summary>
    public bool SetStepGameObject(int curStep, GameObject targetGame)
    {
        return true;
    }

    /// <summary>
    /// 克隆目标
    /// </summary>
    /// <param name="targetGame"></param>
    GameObject cloneTarget(GameObject targetGame, UIEventListener.VoidDelegate clickClone = null)
    {
        target_clone = (GameObject)GameObject.Instantiate(targetGame);
        target_clone.SetActive(true);
        target_clone.transform.position = targetGame.transform.position;
        target_clone.transform.parent = transform;
        target_clone.transform.localScale = Vector3.one;

        clone_event = targetGame.GetComponentInChildren<UIEventListener>();
        if (clone_event == null)
        {
            clone_event = targetGame.GetComponent<UIEventListener>();
        }

        // On step 10 without a listener, ClickTarget only resumes time and closes.
        if (clone_event != null || curGuideStep == 10)
        {
            UIEventListener.Get(target_clone).onClick = ClickTarget;
        }
        else
        {
            UIEventListener.Get(target_clone).onClick = ShootClick;
        }

        if (clickClone != null)
        {
            UIEventListener.Get(target_clone).onClick = clickClone;
        }

        // Forces the clone's sprite to full white, so it shows untinted even if the original was
        // tinted.
        UISprite camp_spr = target_clone.transform.GetComponent<UISprite>();
        if (camp_spr != null)
        {
            camp_spr.color = Color.white;
        }
        // Chooses extra behaviour by the original's name, since the clone's name differs.
        HandleCloneTarget(targetGame.name);
        return target_clone;
    }


    /// <summary>
    /// Only "playerblood" has extras: the clone flashes, the medical pack appears, and after
    /// GuiderCfg.BackModelTime MoverMedicallan starts its tween, which ends in FinishTweenMedical.
    /// </summary>
    void HandleCloneTarget(string name)
    {
        //血包
        if (name.Equals("playerblood"))
        {
            PlayBloodFlash(target_clone);
            medical.SetActive(true);
            PlanTool.Instance.AddTimeTask("guiderusemedcail", GuiderCfg.BackModelTime, MoverMedicallan);
        }
    }


    void MoverMedicallan(object obj)
    {
        TweenPosition medicalTween = medical.GetComponent<TweenPosition>();
        medicalTween.PlayForward();
    }

    /// <summary>
    /// 血包闪烁
    /// </summary>
    /// <param name="flashGame"></param>
    public void PlayBloodFlash(GameObject flashGame)
    {
        if (flashGame == null)
        {
            return;
        }
        TweenAlpha tweenner = flashGame.GetComponent<TweenAlpha>();
        if (tweenner == null)
        {
            tweenner = flashGame.AddComponent<TweenAlpha>();
        }
        tweenner.duration = 0.5f;
        tweenner.style = UITweener.Style.PingPong;
        tweenner.PlayForward();
    }

    /// <summary>
    /// 需要点击射击
    /// </summary>
    /// <param name="clickGame"></param>
    void ShootClick(GameObject clickGame)
    {
        Time.timeScale = 1f;
        CloseGuider(null);
        if (GuiderManager.curGuideStep != 17)
        {
            EventManager.GetInstance().dispath(EventKey.GuiderSistorShot, null);
        }
        if (PlanTool.Instance != null && GuiderManager.curGuideStep < 28 && GuiderManager.curGuideStep != 17)
        {
            PlanTool.Instance.AddTimeTask(PlanToolCfg.GuiderShootAgain, 3f, GuiderShootAgain);
        }
    }

    /// <summary>
    /// 在克隆对象上注册事件触发
    /// </summary>
    /// <param name="clickGame"></param>
    void ClickTarget(GameObject clickGame)
    {
        if (GuiderManager.curGuideStep == 10)
        {
            Time.timeScale = 1f;
        }
        CloseGuider(null);

        if (clone_event != null)
        {
            if (target_origin != null)
            {
                clone_event.onClick(target_origin);
                target_origin = null;
            }
            else
            {
                clone_event.onClick(clickGame);
            }
        }
    }

    /// <summary>
    /// Hides the overlay at once, and 20 frames later, through PlanTool, dispatches FireContinue.
    /// The parameters are not read; they match the EventManager callback shape.
    /// </summary>
    public void CloseGuider(object param = null, int num = 0)
    {
        PlanTool.Instance.AddFrameTask("WaiteToCloseFire", 20, WaiteToCloseFire);
        gameObject.SetActive(false);
    }

    void WaiteToCloseFire(object param)
    {
        EventManager.GetInstance().dispath(EventKey.FireContinue, null);
    }

    /// <summary>
    /// 使用教程关闭时间回调
    /// </summary>
    /// <param name="clickGame"></param>
    void ClickCloseGuider(GameObject clickGame)
    {
        if (aimFirstClick)
        {
            CloseGuider(null);
            aimFirstClick = false;
            if (GuiderManager.tipsGuideStep == 104)
            {
                EventManager.GetInstance().dispath(EventKey.GuideMedicalFin, null);
            }
            if (GuiderManager.StepCheck(76, 1, 1))
            {
                EventManager.GetInstance().dispath(EventKey.ThirdFragEffect, null);
            }
        }
    }

    /// <summary>
    /// 箭头引导
    /// </summary>
    /// <param name="curStep"></param>
    void playerGuideAna(int curStep)
    {
        if (target_clone == null)
        {
            return;
        }
        target_ui_arrow.SetActive(true);
        //位置
        Vector3 targetPos = target_clone.transform.localPosition;
        target_ui_arrow.transform.localPosition = targetPos;
        // The override wins over the clone's spot and is spent here, so the next arrow falls back
        // to the clone.
        if (!modelArrowPos.Equals(Vector3.zero))
        {
            target_ui_arrow.transform.localPosition = modelArrowPos;
            modelArrowPos = Vector3.zero;
        }

        target_ui_arrow.transform.localRotation = Quaternion.Euler(modelArrowRoate);
        modelArrowRoate = Vector3.zero;
        AdjustEffectRQ temp = target_ui_arrow.GetComponent<AdjustEffectRQ>();
        if (temp == null)
        {
            temp = target_ui_arrow.AddComponent<AdjustEffectRQ>();
        }
        // Hands the clone to AdjustEffectRQ.AdjustRQ, adding that component to the arrow the first
        // time it is needed.
        temp.AdjustRQ(target_clone);
    }

    /// <summary>
    /// 3D箭头指引
    /// </summary>
    /// <param name="pos"></param>
    private void ShowModelArrow(Vector3 pos, bool isUIPos = false)
    {
        target_model_arrow.SetActive(true);
        if (isUIPos)
        {
            target_model_arrow.transform.position = pos;
        }
        else
        {
            target_model_arrow.transform.position = glFuncion.WorldToUI(pos);
        }

        Transform arrowTweenTrans = target_model_arrow.transform.Find("Tween");
        TweenPosition tween = arrowTweenTrans.GetComponent<TweenPosition>();
        Vector3 from = Vector3.zero;
        // The inner "Tween" child drops from (0,50,0) to (0,0,0), so the arrow falls 50 units onto
        // the point.
        tween.from = new Vector3(from.x, from.y + 50, from.z);
        tween.to = from;
        tween.PlayForward();
    }

    /// <summary>
    /// 复位到空闲状态
    /// </summary>
    public void RestGuider(bool isRect = true)
    {
        target_cover.SetActive(true);
        Color finColor = orginColor;
        if (!isRect)
        {
            finColor = posColor;
        }
        target_cover.transform.GetComponent<UISprite>().color = finColor;
        target_ui_arrow.SetActive(false);
        target_model_arrow.SetActive(false);
        target_handle.SetActive(false);
        main_camera.gameObject.SetActive(false);
        frag.SetActive(false);
        weapon.SetActive(false);
        medical.SetActive(false);
        rocket.SetActive(false);
        roleSprite.SetActive(false);
        teXieLabel.SetActive(false);

        if (target_clone != null)
        {
            Destroy(target_clone);
            target_clone = null;
        }
    }

    /// <summary>
    /// Only ever raises the global step. With local 12 and global 10, the global becomes 12; with
    /// local 8 and global 10, it stays 10.
    /// </summary>
    public void UpdateStep()
    {
        if (curGuideStep > GuiderManager.curGuideStep)
        {
            GuiderManager.curGuideStep = curGuideStep;
        }
    }


    /// <summary>
    /// Shows the bubble with GuiderCfg text for the step and moves it for that step. A step with no
    /// case shows its own number (step 3 shows "3") and keeps the bubble's last position, and steps
    /// 6, 27, 37 and 39 likewise keep the last position. replaceWords overrides any of these once.
    /// </summary>
    void ShowRole(int curStep)
    {
        roleSprite.SetActive(true);
        string roleShow = curStep.ToString();
        switch (curStep)
        {
            //背包武器
            case 6:
                roleShow = GuiderCfg.BackWordsShow;

                break;
            //审判长
            case 8:
                roleShow = GuiderCfg.SistorShowTxt;
                roleSprite.transform.localPosition = new Vector3(-60, 152, 0);
                break;
            //审判长
            case 30:
                roleShow = GuiderCfg.SistorShowTxt;
                roleSprite.transform.localPosition = new Vector3(-60, 152, 0);
                break;
            case 9:
                roleShow = GuiderCfg.HillShowTXT;
                roleSprite.transform.localPosition = new Vector3(-60, 100, 0);
                break;
            case 10:
                roleShow = GuiderCfg.PlanerShowTXT;
                roleSprite.transform.localPosition = new Vector3(-60, 100, 0);
                break;
            case 11:
                roleShow = GuiderCfg.MinGunsShowTxt;
                roleSprite.transform.localPosition = new Vector3(-60, 100, 0);
                break;
            case 12:
                roleShow = GuiderCfg.SettleShowTxt;
                roleSprite.transform.localPosition = new Vector3(-60, 100, 0);
                break;
            case 22:
                roleShow = GuiderCfg.SnipeHartTxt;
                roleSprite.transform.localPosition = new Vector3(0, 100, 0);
                break;
            case 27:
                roleShow = GuiderCfg.RifyTxt;
                break;
            case 32:
                roleShow = GuiderCfg.SolderTxt;
                roleSprite.transform.localPosition = new Vector3(-60, 100, 0);
                break;
            case 28:   //enemyBuff
                roleShow = GuiderCfg.BuffTxt;
                roleSprite.transform.localPosition = new Vector3(0, 120, 0);
                break;
            case 16: //speEmenyBuff
                roleShow = GuiderCfg.SpeBuffTxt;
                roleSprite.transform.localPosition = new Vector3(0, 120, 0);
                break;
            case 36: //油点
                roleSprite.transform.localPosition = new Vector3(0, 100, 0);
                roleShow = GuiderCfg.OilPotShowTxt;
                break;
            case 37: //黑暗
                roleShow = GuiderCfg.NightMaskTxt;
                break;
            case 39:
                roleShow = GuiderCfg.DynamiteTxt;
                break;
            case 2:
                roleSprite.transform.localPosition = new Vector3(-60, -80, 0);
                roleShow = GuiderCfg.OilPotTxt;
                break;
            case 5:
                roleSprite.transform.localPosition = new Vector3(0, 100, 0);
                roleShow = GuiderCfg.ZhongLouTxt;
                break;
            case 23:
                roleSprite.transform.localPosition = new Vector3(0, 100, 0);
                roleShow = GuiderCfg.NianXingTxt;
                break;
            case 14:
                roleSprite.transform.localPosition = new Vector3(0, -80, 0);
                roleShow = GuiderCfg.BunkerShowTxt;
                break;
            case 15:
                roleSprite.transform.localPosition = new Vector3(0, -80, 0);
                roleShow = GuiderCfg.MonsterCastTxt;
                break;
            case 48:
                roleSprite.transform.localPosition = new Vector3(45, 65, 0);
                roleShow = GuiderCfg.BossShowTxt;
                break;
            case 49:
                roleSprite.transform.localPosition = new Vector3(-65, -40, 0);
                roleShow = GuiderCfg.GansterTxt;
                break;
            case 50:
                roleSprite.transform.localPosition = new Vector3(-65, -40, 0);
                roleShow = GuiderCfg.TailTxt;
                break;
            case 104:
                roleSprite.transform.localPosition = new Vector3(-65, -165, 0);
                roleShow = GuiderCfg.TeXieShowTxt;
                break;
            case 105:
                roleSprite.transform.localPosition = new Vector3(-65, 65, 0);
                roleShow = GuiderCfg.MixWandwitchTxt;
                break;
            case 63:
                roleSprite.transform.localPosition = new Vector3(45, 65, 0);
                roleShow = GuiderCfg.SoulTxt;
                break;
            case 26:
                roleSprite.transform.localPosition = new Vector3(45, 65, 0);
                roleShow = GuiderCfg.NianXingTxt;
                break;
            case 41:
                roleSprite.transform.localPosition = new Vector3(0, 0, 0);
                roleShow = GuiderCfg.BirdTxt;
                break;
            case 44:
                roleSprite.transform.localPosition = new Vector3(0, -80, 0);
                roleShow = GuiderCfg.BirdTxt;
                break;
            case 40:
                roleSprite.transform.localPosition = new Vector3(0, 0, 0);
                roleShow = GuiderCfg.EagleTxt;
                break;
            case 57:
                roleSprite.transform.localPosition = new Vector3(0, 0, 0);
                roleShow = GuiderCfg.OldWeaponTxt;
                break;
            case 61:
                roleSprite.transform.localPosition = new Vector3(0, 140, 0);
                roleShow = GuiderCfg.BatteryTxt;
                break;
            case 42:
                roleSprite.transform.localPosition = new Vector3(0, -20, 0);
                roleShow = GuiderCfg.WaterMineTxt;
                break;
            case 43:
                roleSprite.transform.localPosition = new Vector3(0, -80, 0);
                roleShow = GuiderCfg.ChiliShowTxt;
                break;
            case 45:
                roleSprite.transform.localPosition = new Vector3(0, 0, 0);
                roleShow = GuiderCfg.NewAwardTxt;
                break;
            case 53:
                roleSprite.transform.localPosition = new Vector3(0, 0, 0);
                roleShow = GuiderCfg.NianXingTxt;
                break;
            case 58:
                roleSprite.transform.localPosition = new Vector3(40, -60, 0);
                roleShow = GuiderCfg.KeterTxt;
                break;
            case 59:
                roleSprite.transform.localPosition = new Vector3(40, 100, 0);
                roleShow = GuiderCfg.WalkerTxt;
                break;
            case 64:
                roleSprite.transform.localPosition = new Vector3(40, 100, 0);
                roleShow = GuiderCfg.NianMonsterTxt;
                break;
            case 65:
                roleSprite.transform.localPosition = new Vector3(40, 100, 0);
                roleShow = GuiderCfg.NianGrilTxt;
                break;
            case 66:
                roleSprite.transform.localPosition = new Vector3(40, 100, 0);
                roleShow = GuiderCfg.NianBirdTxt;
                break;
            case 67:
                roleSprite.transform.localPosition = new Vector3(45, 65, 0);
                roleShow = GuiderCfg.SoulTxt;
                break;
            case 68:
                roleSprite.transform.localPosition = new Vector3(-50, 0, 0);
                roleShow = GuiderCfg.EyeTxt;
                break;
            case 70:
                roleSprite.transform.localPosition = new Vector3(0, 0, 0);
                roleShow = GuiderCfg.TelpTxt;
                break;
            case 69:
                roleSprite.transform.localPosition = new Vector3(45, 65, 0);
                roleShow = GuiderCfg.SoulTxt;
                break;
            case 71:
                roleSprite.transform.localPosition = new Vector3(0, 20, 0);
                roleShow = GuiderCfg.FinalMaiZiCiTxT;
                break;
            case 74:
                roleSprite.transform.localPosition = new Vector3(10, 0, 0);
                roleShow = GuiderCfg.MaiZiCiTxt;
                break;
            case 75:
                roleSprite.transform.localPosition = new Vector3(105, 90, 0);
                roleShow = GuiderCfg.GuideWeaponTips;
                break;
            case 76:
                roleSprite.transform.localPosition = new Vector3(10, 80, 0);
                roleShow = GuiderCfg.TipsTxt;
                break;
            case 77:
                roleSprite.transform.localPosition = new Vector3(10, 80, 0);
                roleShow = GuiderCfg.YiguiAsheTxt;
                break;
            case 17:
                roleSprite.transform.localPosition = new Vector3(0, 0, 0);
                roleShow = GuiderCfg.MedicalTips;
                break;
            case 20:
                roleSprite.transform.localPosition = new Vector3(0, 0, 0);
                roleShow = GuiderCfg.MedicalTipsDesc;
                break;
            case 73:
                roleSprite.transform.localPosition = new Vector3(45, 65, 0);
                roleShow = GuiderCfg.SoulTxt;
                break;
            case 72:
                roleSprite.transform.localPosition = new Vector3(40, 100, 0);
                roleShow = GuiderCfg.MituiTxt;
                break;
            case 101:
                roleSprite.transform.localPosition = new Vector3(0, 0, 0);
                roleShow = GuiderCfg.ReLifeTips;
                break;
            case 102:
                roleSprite.transform.localPosition = new Vector3(0, 0, 0);
                roleShow = GuiderCfg.BodyHitCapsuleDesc;
                break;
            default:
                break;
        }

        if (replaceWords != null)
        {
            roleShow = replaceWords;
        }

        // The text goes to the "Words" child label under the bubble.
        UILabel roleTips = roleSprite.transform.Find("Words").GetComponent<UILabel>();
        roleTips.text = roleShow;
        replaceWords = null;
    }


    /// <summary>
    /// Event handler that points the model arrow at a target. The argument must be a non-null
    /// Transform, because its position is read with no check. num 104 arms the cover to close on
    /// tap, and num 8 also schedules AimTargetEx after 3 seconds. With the default num of 0, the
    /// bubble shows "0".
    /// </summary>
    void AimFirstTarget(object target = null, int num = 0)
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        if (num == 104)
        {
            aimFirstClick = true;
        }
        RestGuider(false);
        aimFirst = target as Transform;
        Vector3 targetPos = aimFirst.position;

        // An EnemyHUD's HUDTarget point is preferred over the transform's own position.
        EnemyHUD hud = aimFirst.GetComponent<EnemyHUD>();
        if (hud != null)
        {
            targetPos = hud.HUDTarget.position;
        }
        ShowModelArrow(targetPos, false);
        ShowRole(num);
        if (PlanTool.Instance != null && num == 8)
        {
            PlanTool.Instance.AddTimeTask(PlanToolCfg.AimTargetEx, 3f, AimTargetEx);
        }

    }

    /// <summary>
    /// Delayed part of step 8. It stops if the target is gone, or removes its task if StepCheck(8)
    /// fails. Otherwise it starts the handle sliding from the screen centre to the target. aimFirst
    /// must carry an EnemyHUD here.
    /// </summary>
    void AimTargetEx(object param)
    {
        if (aimFirst == null)
        {
            return;
        }
        //查看之前的markcheck
        if (!GuiderManager.StepCheck(8))
        {
            PlanTool.Instance.RemoveTask(PlanToolCfg.AimTargetEx);
            return;
        }

        target_handle.SetActive(true);
        Vector3 targetPos = aimFirst.GetComponent<EnemyHUD>().HUDTarget.position;
        TweenPosition tween = target_handle.GetComponent<TweenPosition>();
        tween.loop = true;
        tween.style = UITweener.Style.Once;
        Vector3 startPos = glFuncion.WorldToUI(targetPos);
        // Screen centre in pixels with integer halving (1920x1080 gives 960,540; an odd 1081 gives
        // 540). ScreenToWorldPoint puts it in the same UI world space as WorldToUI's output.
        Vector3 targetCenter = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        tween.from = UICamera.mainCamera.ScreenToWorldPoint(targetCenter);
        tween.to = startPos;
        // Resetting the factor to 0 makes PlayForward start the slide from the beginning.
        tween.tweenFactor = 0;
        tween.PlayForward();
    }

    /// <summary>
    /// Like AimFirstTarget, but the handle starts at once and a non-Transform or null target
    /// returns after the reset, leaving only the cover. The bubble uses curStep when given; 0 falls
    /// back to 28.
    /// </summary>
    void AimSniperTarget(object target = null, int curStep = 0)
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        RestGuider(false);
        aimFirst = target as Transform;
        if (aimFirst == null)
        {
            return;
        }
        Vector3 targetPos = aimFirst.position;

        EnemyHUD hud = aimFirst.GetComponent<EnemyHUD>();
        if (hud != null)
        {
            targetPos = hud.HUDTarget.position;
        }
        ShowModelArrow(targetPos, false);

        target_handle.SetActive(true);
        TweenPosition tween = target_handle.GetComponent<TweenPosition>();
        tween.loop = true;
        tween.style = UITweener.Style.Once;
        Vector3 startPos = glFuncion.WorldToUI(targetPos);
        Vector3 targetCenter = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        tween.from = UICamera.mainCamera.ScreenToWorldPoint(targetCenter);
        tween.to = startPos;
        tween.tweenFactor = 0;
        tween.PlayForward();

        int roleCurStep = 28;
        if (curStep != 0)
        {
            roleCurStep = curStep;
        }
        ShowRole(roleCurStep);
    }

    /// <summary>
    /// Each frame, once the handle reaches the end (factor exactly 1), it recomputes both ends from
    /// the target's current projected position and restarts. Each sweep therefore aims at where the
    /// target is now.
    /// </summary>
    void UpdateAimTargetEx()
    {
        if (aimFirst == null)
        {
            return;
        }
        if (!target_handle.activeSelf)
        {
            return;
        }

        Vector3 targetPos = aimFirst.position;

        EnemyHUD hud = aimFirst.GetComponent<EnemyHUD>();
        if (hud != null)
        {
            targetPos = hud.HUDTarget.position;
        }
        TweenPosition tween = target_handle.GetComponent<TweenPosition>();
        if (tween.tweenFactor == 1)
        {
            Vector3 startPos = glFuncion.WorldToUI(targetPos);
            Vector3 targetCenter = new Vector3(Screen.width / 2, Screen.height / 2, 0);
            tween.from = UICamera.mainCamera.ScreenToWorldPoint(targetCenter);
            tween.to = startPos;
            tween.tweenFactor = 0;
            tween.PlayForward();
        }
    }

    /// <summary>
    /// 刷新终点坐标
    /// </summary>
    /// <param name="startingPos"></param>
    /// <param name="targetPos"></param>
    /// <returns></returns>
    private Vector3 RestriceEndToScreen(Vector3 startingPos, Vector3 targetPos)
    {
        // When both x values are equal, float division gives an infinite or NaN slope with no
        // exception.
        float k = (startingPos.y - targetPos.y) / (startingPos.x - targetPos.x);
        float b = startingPos.y - k * startingPos.x;
        float tempX = targetPos.x;
        float tempY = targetPos.y;
        //横轴
        if (targetPos.x < 0)
        {
            tempX = 0;
            tempY = b;
            if (targetPos.y > Screen.height)
            {
                tempY = Screen.height;
                tempX = (tempY - b) / (float)k;
            }
            if (targetPos.y < 0)
            {
                tempX = -b / (float)k;
                tempY = 0;
            }
        }
        if (targetPos.x > Screen.width)
        {
            tempX = Screen.width;
            tempY = (float)(k * tempX + b);
            if (targetPos.y > Screen.height)
            {
                tempY = Screen.height;
                tempX = (tempY - b) / (float)k;
            }
            if (targetPos.y < 0)
            {
                tempX = -b / (float)k;
                tempY = 0;
            }
        }
        //竖轴
        if (targetPos.y > Screen.height && targetPos.x >= 0 && targetPos.x <= Screen.width)
        {
            tempY = Screen.height;
            tempX = (tempY - b) / (float)k;
        }

        if (targetPos.y < 0 && targetPos.x >= 0 && targetPos.x <= Screen.width)
        {
            tempY = 0;
            tempX = -b / (float)k;
        }

        return new Vector3(tempX, tempY, targetPos.z);
    }

    /// <summary>
    /// Moves the model arrow each frame to the target's projected HUD point. Nothing moves while
    /// either the target or the arrow is missing.
    /// </summary>
    void UpdateAimTargetPos()
    {
        if (aimFirst == null)
        {
            return;
        }
        if (!target_model_arrow.activeSelf)
        {
            return;
        }

        Vector3 targetPos = aimFirst.position;

        EnemyHUD hud = aimFirst.GetComponent<EnemyHUD>();
        if (hud != null)
        {
            targetPos = hud.HUDTarget.position;
        }

        //特殊燃油桶指引修正
        oil oilObj = aimFirst.GetComponent<oil>();
        if (oilObj != null)
        {
            // Oil barrels get the point raised by 1 world unit before projection.
            targetPos = new Vector3(targetPos.x, (float)(targetPos.y + 1), targetPos.z);
        }

        target_model_arrow.transform.position = glFuncion.WorldToUI(targetPos);

        if (aimSecond != null)
        {
            // aimSecond, a UI clone, replaces the projected point and is used without projection.
            target_model_arrow.transform.position = aimSecond.position;
        }
    }


    /// <summary>
    /// Starts the close-up. Shooting state is cleared and weapon input disabled. The camera copies
    /// the player's FSCamera pose, turns to the target over 0.5 seconds, and zooms its field of
    /// view from 74 to 20 over GuiderCfg.RockModelTime. Both tweens ignore timeScale, so they keep
    /// their pace after FinishRotate slows the game. The (Transform) cast throws for any other
    /// type, and an object tagged "Player" must exist.
    /// </summary>
    private void TexXieStart(object target = null, int curStep = 0)
    {
        GuiderManager.ClearShootState();
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        UICamera.weaponActice = false;
        RestGuider(false);
        main_camera.gameObject.SetActive(true);
        targetTransform = (Transform)target;
        ShowTeXieLabel(targetTransform);
        GameObject temp = GameObject.FindGameObjectWithTag("Player");
        playerControl = temp.GetComponent<PlayerControl>();
        isFinshTween = false;
        main_camera.transform.rotation = playerControl.FSCamera.transform.rotation;
        main_camera.transform.position = playerControl.FSCamera.transform.position;
        // When the turn ends, iTween calls FinishRotate on this object by name.
        iTween.LookTo(main_camera.gameObject, iTween.Hash(
              "looktarget", targetTransform,
              "ignoretimescale", true,
              "easeType", iTween.EaseType.linear,
              "time", 0.5f,
              "oncomplete", "FinishRotate",
             "oncompletetarget", gameObject));
        // Each value in the 74-to-20 range goes to OnUpdateTween, and FinishTween runs at the end.
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 74,
            "to", 20,
            "ignoretimescale", true,
            "easeType", iTween.EaseType.easeInOutQuad,
            "time", GuiderCfg.RockModelTime,
            "onupdate", "OnUpdateTween",
           "onupdatetarget", gameObject,
             "oncomplete", "FinishTween"));
        iTween.SetPhysice(gameObject, false);
    }
    void ShowTeXieLabel(Transform teXieTrans)
    {
        //字体提示
        AILevelBasic ai = teXieTrans.root.GetComponent<AILevelBasic>();
        // With no AILevelBasic on the root, the label is empty. A kind with no case below shows
        // its number as text.
        string kindTips = ai != null ? ai.AIKind.ToString() : string.Empty;
        if (ai != null)
        {
            switch (ai.AIKind)
            {
                //坦克
                case (int)MONSTERTYPE.TYPE_T_TANK_GUIDE_SPECIAL:
                    kindTips = GuiderCfg.TankTips;
                    break;
                //火箭车
                case (int)MONSTERTYPE.TYPE_T_TANK_GUIDE_ROCKET:
                    kindTips = GuiderCfg.RockBoxTips;
                    break;
                //小飞机
                case (int)MONSTERTYPE.TYPE_F_RIFLE_GUIDE_NORMAL:
                    kindTips = GuiderCfg.PlanTips;
                    break;
                //铁王八
                case (int)MONSTERTYPE.TYPE_F_RHINO_GUIDE_SPECIAL:
                    kindTips = GuiderCfg.EnemyTortoise;
                    break;
                //迫击炮
                case (int)MONSTERTYPE.TYPE_F_MORTAR_GUIDE_SPECIAL:
                    kindTips = GuiderCfg.MoPrerTipx;
                    break;
                default:
                    break;
            }
        }

        teXieLabel.SetActive(true);
        // Only this object's own layer changes, not its children's. ResetCamera sets it back to
        // "NGUI".
        gameObject.layer = LayerMask.NameToLayer("TeXie");
        UILabel label = teXieLabel.transform.GetComponent<UILabel>();
        label.text = kindTips;
    }

    /// <summary>
    /// After the turn, it keeps the camera facing the target's x and z at the height frozen in
    /// targetY. It is skipped while the camera is hidden, the target is gone, or the turn is
    /// unfinished.
    /// </summary>
    void UpdateCarmera()
    {
        if (!main_camera.gameObject.activeSelf)
        {
            return;
        }
        if (targetTransform == null)
        {
            return;
        }
        if (!isFinshTween)
        {
            return;
        }
        main_camera.transform.LookAt(new Vector3(targetTransform.position.x, targetY, targetTransform.position.z));
    }

    /// <summary>
    /// Target of the close-up camera, set only by TexXieStart and separate from aimFirst.
    /// </summary>
    Transform targetTransform;

    /// <summary>
    /// Receives each iTween value. Both the zoom-in and the zoom-out drive the field of view
    /// through it.
    /// </summary>
    void OnUpdateTween(float val)
    {
        main_camera.fieldOfView = val;
    }

    /// <summary>
    /// Slows the game to GuiderCfg.RockTimeScale and hands the camera to UpdateCarmera. Only the
    /// camera's iTween stops; the zoom on this object keeps running.
    /// </summary>
    void FinishRotate()
    {

        Time.timeScale = GuiderCfg.RockTimeScale;

        isFinshTween = true;
        targetY = targetTransform.position.y;
        iTween.Stop(main_camera.gameObject);
    }

    /// <summary>
    /// After the zoom-in, it stops this object's tweens, turns the camera back to the player's
    /// camera rotation in 0.5 seconds, and zooms from 20 to 74 in half of GuiderCfg.RockModelTime
    /// before ResetCamera. Without a player it returns, and the close-up stays as it is.
    /// </summary>
    void FinishTween()
    {
        if (playerControl == null)
        {
            return;
        }

        iTween.Stop(gameObject);
        iTween.RotateTo(main_camera.gameObject, iTween.Hash(
            "rotation", playerControl.FSCamera.transform.rotation.eulerAngles,
            "time", 0.5f,
            "ignoretimescale", true
            ));
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 20,
            "to", 74,
            "ignoretimescale", true,
            "easeType", iTween.EaseType.easeInOutQuad,
            "time", GuiderCfg.RockModelTime / 2f,
            "onupdate", "OnUpdateTween",
           "onupdatetarget", gameObject,
             "oncomplete", "ResetCamera"));
        iTween.SetPhysice(gameObject, false);
    }

    /// <summary>
    /// Ends the close-up: the layer is restored, the overlay hidden and ResetTexie sent. Weapon
    /// input comes back on every step except 35. timeScale is not restored here.
    /// </summary>
    void ResetCamera()
    {
        gameObject.layer = LayerMask.NameToLayer("NGUI");
        gameObject.SetActive(false);
        EventManager.GetInstance().dispath(EventKey.ResetTexie, null);

        if (GuiderManager.curGuideStep != 35)
        {
            UICamera.weaponActice = true;
        }

    }

    /// <summary>
    /// Sets the global step straight to 10, which can lower it, unlike UpdateStep, and sends
    /// StopChargetipsFrag.
    /// </summary>
    void GuiderShootAgain(object param)
    {
        GuiderManager.curGuideStep = 10;
        EventManager.GetInstance().dispath(EventKey.StopChargetipsFrag, null);
    }

    /// <summary>
    /// Handle only, with no model arrow. The target must be a Transform with an EnemyHUD, and the
    /// bubble always uses the step 11 text.
    /// </summary>
    void GuiderFireAim(object target = null, int param = 0)
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        RestGuider(false);
        aimFirst = target as Transform;
        target_handle.SetActive(true);
        Vector3 targetPos = aimFirst.GetComponent<EnemyHUD>().HUDTarget.position;
        TweenPosition tween = target_handle.GetComponent<TweenPosition>();
        tween.loop = true;
        tween.style = UITweener.Style.Once;
        Vector3 startPos = glFuncion.WorldToUI(targetPos);
        Vector3 targetCenter = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        tween.from = UICamera.mainCamera.ScreenToWorldPoint(targetCenter);
        tween.to = startPos;
        tween.tweenFactor = 0;
        tween.PlayForward();

        ShowRole(11);
    }

    void ThrowFrag(object param = null, int num = 0)
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        // The game is paused while the frag is shown. FinishTweenFrag sets timeScale back to 1.
        Time.timeScale = 0f;
        RestGuider(false);
        frag.SetActive(true);
        ShowRole(22);
        // After GuiderCfg.BackModelTime, MoverFragPlan plays the frag tween, whose end runs
        // FinishTweenFrag.
        PlanTool.Instance.AddTimeTask("guiderthrowfrag", GuiderCfg.BackModelTime, MoverFragPlan);
    }



    void MoverFragPlan(object param)
    {
        TweenPosition tween = frag.GetComponent<TweenPosition>();
        tween.PlayForward();
    }

    void FinishTweenFrag()
    {
        // The next ShowRole call shows this text in place of its step's text.
        replaceWords = GuiderCfg.UseFragChargingWords;
        EventManager.GetInstance().dispath(EventKey.UpdateKeFragUI, null);
        EventManager.GetInstance().dispath(EventKey.UseFragEffect, null);
        Time.timeScale = 1f;
        // Each scripted pickup hands over three to use in the level: here and in FinishTweenMedical
        // and FinishTweenRocket.
        Charge.ThrowFrag = 3; //手榴弹
    }

    /// <summary>
    /// Gives the player the weapon PlayerWeaponDataManager.targetEuqip names: it is added, loaded
    /// into the back slot, and ChangeWeapon is sent. The model is then hidden and the step 32 text
    /// shown.
    /// </summary>
    void FinishTweenWeapon()
    {
        WeaponData weaponData = new WeaponData(PlayerWeaponDataManager.targetEuqip);
        if (weaponData == null)
        {
            return;
        }
        PlayerWeaponDataManager.GetInstance().addWeapon(weaponData);
        PlayerWeaponDataManager.GetInstance().loadWeapon(weaponData.id, WeaponData.LoadPos.back);
        EventManager.GetInstance().dispath(EventKey.ChangeWeapon, null);
        weapon.SetActive(false);
        ShowRole(32);
    }

    void FinishTweenMedical()
    {
        // The medical events go out first, then weapon input is re-enabled.
        EventManager.GetInstance().dispath(EventKey.GuiderMedicalBegin, null);
        EventManager.GetInstance().dispath(EventKey.UseMedicalBox, null);
        Charge.UseMedical = 3;
        UICamera.weaponActice = true;
    }

    /// <summary>
    /// Resumes time, forces the global step to 38 and re-aims at the current aimFirst through
    /// AimSniperTarget. That call resets the overlay, hiding the rocket, and with no step given it
    /// shows the step 28 text. A null aimFirst leaves only the cover.
    /// </summary>
    void FinishTweenRocket()
    {
        Time.timeScale = 1f;
        GuiderManager.curGuideStep = 38;
        EventManager.GetInstance().dispath(EventKey.AimBossGuider, null);
        AimSniperTarget(aimFirst);
        EventManager.GetInstance().dispath(EventKey.RefreshBoss, null);
        Charge.CDRock = 3;
    }

    // The sniper's name for the aimed target and the rifleman's for the item to remove
    public static Transform obj { get { return aimFirst; } set { aimFirst = value; } }
    public static GameObject enableitem { get { return lastNeedRemove; } set { lastNeedRemove = value; } }
    // The HUD's guide values (its tip offset, and the step that sent a guide)
    public static Vector3 halfTipPos = Vector3.zero;
    public static int sourceEvent = 0;
    // The arsenal's and the lottery's names for the arrow's override pose and the cover tap
    public static Vector3 m_localScreenPos { get { return modelArrowPos; } set { modelArrowPos = value; } }
    public static Vector3 guiderOffset { get { return modelArrowPos; } set { modelArrowPos = value; } }
    public static Vector3 screenPos { get { return modelArrowPos; } set { modelArrowPos = value; } }
    public static Vector3 localRotate { get { return modelArrowRoate; } set { modelArrowRoate = value; } }
    public static bool isNormalClick { get { return aimFirstClick; } set { aimFirstClick = value; } }

    // The menu's names for the next arrow's override rotation and position; offsetPos's value is always
    // (0,0,-120), the rotation pattern of the callers beside it
    public static Vector3 eulerAngles { get { return modelArrowRoate; } set { modelArrowRoate = value; } }
    public static Vector3 position { get { return modelArrowPos; } set { modelArrowPos = value; } }
    public static Vector3 offsetPos { get { return modelArrowRoate; } set { modelArrowRoate = value; } }
}
