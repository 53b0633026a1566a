/*
 * Drives a three-tab task window (online, daily, achievement) whose center lists rows built from
 * PlayerTaskDataManager data and whose bottom strip shows a reward slot for the current tab.
 * OpenUI pulls the task lists, can play a staggered slide-in, then selects the online tab. Each
 * tab click sets mCurBottom, redraws the bottom through ChangeBottom and rebuilds the rows through
 * RefresScrollView. Claiming a reward, from a row or from the bottom slot, grants items, updates
 * the red-dot flags, shows the PopWin reward popup and redraws what changed. Online countdowns
 * arrive as TASK_ONLINE30/TASK_ONLINE50 events, and tutorial steps are checked on open, after
 * claims and on close.
 */
using System.Collections.Generic;
using UnityEngine;

public class TaskPanel : MonoBehaviour
{
    private GameObject mTop;
    private GameObject mClose;
    private GameObject mBottom;
    private GameObject mCenter;
    /// <summary>
    /// Template row under Center, kept inactive; AdjustUnionNum clones it once per displayed task.
    /// </summary>
    private GameObject mUnion;
    private UIScrollView mCenterScrollView;
    private List<TaskData> mOnlineTask;
    private List<TaskData> mDailyTask;
    private List<TaskData> mAchieveTask;
    /// <summary>
    /// List the center rows display: for the online and daily tabs it is the manager's own list
    /// object, for achievements the filtered list built by HandleAchieveTask.
    /// </summary>
    private List<TaskData> mCurShowTask;
    private UIToggle mOnlineToggle;
    private UISprite mBottomBg;
    private GameObject mView;
    /// <summary>
    /// Active tab. RefresScrollView treats 3 as the achievement tab, and 0 (set by CloseTask)
    /// matches none of the tab click guards.
    /// </summary>
    private int mCurBottom;
    /// <summary>
    /// Texture offset for the popup's scrolling mask, stepped each frame by UpdateSlArg while the
    /// popup is visible.
    /// </summary>
    private float mSanValue;
    private GameObject mPopwin;
    private GameObject mBJ1;
    private GameObject mXian;
    private GameObject mZiTi;
    private GameObject mFlare;
    private UILabel mLeftOnlineTime;
    private UILabel mRightOnlineTime;
    private GameObject mOnlineLeftAward;
    private GameObject mOnlineRightAward;
    private GameObject mAchieveTab;
    private GameObject mDailyTab;
    private GameObject mOnlineTab;

    private void Awake()
    {
        this.mView = this.transform.Find("View").gameObject;
        this.mTop = this.transform.Find("View/Top").gameObject;

        this.mAchieveTab = mTop.transform.Find("AchieveTab").gameObject;
        UIEventListener.Get(this.mAchieveTab).onClick = ClickAchieve;
        this.mDailyTab = mTop.transform.Find("DailyTab").gameObject;
        UIEventListener.Get(this.mDailyTab).onClick = ClickDaily;
        this.mOnlineTab = mTop.transform.Find("OnlineTab").gameObject;
        this.mOnlineToggle = mOnlineTab.GetComponent<UIToggle>();
        UIEventListener.Get(this.mOnlineTab).onClick = ClickOnlie;

        this.mClose = this.transform.Find("View/Right").gameObject;
        this.mBottom = this.transform.Find("View/Bottom").gameObject;
        this.mCenter = this.transform.Find("View/Center").gameObject;
        this.mFlare = this.mBottom.transform.Find("Flare").gameObject;
        this.mFlare.SetActive(false);

        mBottomBg = mBottom.transform.Find("Bg").GetComponent<UISprite>();

        mLeftOnlineTime = mBottom.transform.Find("Online/LeftTime").GetComponent<UILabel>();
        mRightOnlineTime = mBottom.transform.Find("Online/RightTime").GetComponent<UILabel>();
        mOnlineLeftAward = mBottom.transform.Find("Online/LeftAward").gameObject;
        mOnlineRightAward = mBottom.transform.Find("Online/RightAward").gameObject;

        // The daily slot's Icon and the achievement slot's RightAward share one handler;
        // ClickGetDailyAchieveAward tells them apart by mCurBottom and finds the icon sprite to
        // match.
        GameObject daily = mBottom.transform.Find("Daily/RightAward/Icon").gameObject;
        UIEventListener.Get(daily).onClick = this.ClickGetDailyAchieveAward;

        GameObject achieve = mBottom.transform.Find("Achieve/RightAward").gameObject;
        UIEventListener.Get(achieve).onClick = this.ClickGetDailyAchieveAward;

        // The two online slots get separate handlers, each passing its step target (30 or 50) to
        // GetBottomOnlineAward.
        GameObject online30 = mBottom.transform.Find("Online/LeftAward/Icon").gameObject;
        UIEventListener.Get(online30).onClick = this.ClickGetOnlineLeft;
        GameObject online50 = mBottom.transform.Find("Online/RightAward/Icon").gameObject;
        UIEventListener.Get(online50).onClick = this.ClickGetOnlineRight;


        this.mUnion = transform.Find("View/Center/TaskUnion").gameObject;
        this.mUnion.SetActive(false);
        this.mCenterScrollView = transform.Find("View/Center/ScrollView").GetComponent<UIScrollView>();
        GameObject close = mClose.transform.Find("CloseBtn").gameObject;
        UIEventListener.Get(close).onClick = this.ClickCloseTask;

        // Clicking the dimmed background closes the panel the same way the close button does.
        GameObject bg = this.transform.Find("blackBG").gameObject;
        UIEventListener.Get(bg).onClick = this.ClickCloseTask;

        mPopwin = this.transform.Find("PopWin").gameObject;
        UIEventListener.Get(mPopwin.transform.Find("Button").gameObject).onClick = ClosePopWin;
        this.mPopwin.SetActive(false);
        this.mBJ1 = this.mPopwin.transform.Find("RWHD/Beijing").gameObject;
        this.mXian = this.mPopwin.transform.Find("RWHD/Xian").gameObject;
        this.mZiTi = this.mPopwin.transform.Find("RWHD/ZiTi").gameObject;

        //监听倒计时通知
        EventManager.GetInstance().addEvent(EventKey.TASK_ONLINE30, Handle30Timer);
        // Both subscriptions persist while the panel is hidden and are removed only in OnDestroy,
        // so the bottom timer labels keep receiving values.
        EventManager.GetInstance().addEvent(EventKey.TASK_ONLINE50, Handle50Timer);
    }

    void Update()
    {
        // Runs every frame but only does work while the reward popup is shown.
        UpdateSlArg();
    }

    public void OpenUI(bool playAnim = true)
    {
        // The lists must be fetched before ClickOnlie below, which reads mOnlineTask.
        RefreshTaskData();
        if (playAnim)
        {
            // The scroll view's panel is disabled so rows are not drawn in their final place
            // before PlayOpenAna starts the slide-in and re-enables it.
            mCenterScrollView.GetComponent<UIPanel>().enabled = false;
            ResetPos();
            PlanTool.Instance.AddFrameTask("playopentaskana", 5, PlayOpenAna, null, 1);
        }

        // Setting the toggle value is not a click, so ClickOnlie is called directly to fill the
        // tab; the call does nothing if mCurBottom is already 1.
        mOnlineToggle.value = true;
        ClickOnlie(null);
        RefreshBottomTimer();
        // Dispatches RefreshMainShow with false; CloseTask dispatches it with true.
        EventManager.GetInstance().dispath(EventKey.RefreshMainShow, false);

        //检查引导
        ChcekGuider();

        //标签红点处理
        RefreshRdFlag();

    }

    private void RefresScrollView()
    {
        // No list is assigned until a tab is chosen, so nothing is built before then.
        if (mCurShowTask == null)
        {
            return;
        }

        // The filtered achievement list goes stale after a claim, because the claimed entry must
        // give way to the next one of its type, so it is rebuilt from the manager each time
        // instead of sorted.
        if (mCurBottom == 3)
        {
            mAchieveTask = PlayerTaskDataManager.GetInstance().mAchieveTask;
            HandleAchieveTask();
            mCurShowTask = mAchieveTask;
        }
        else
        {
            // Sorts in place, which reorders the list object held by PlayerTaskDataManager as
            // well.
            mCurShowTask.Sort(this.CompareTask);
        }

        // Makes the child count equal the task count so child i pairs with task i in the loop
        // below.
        AdjustUnionNum();

        for (int i = 0; i < mCurShowTask.Count; i++)
        {
            Transform trans = mCenterScrollView.transform.GetChild(i);
            Taskunion union = trans.GetComponent<Taskunion>();
            union.RefreshUI(mCurShowTask[i]);
        }
    }

    /// <summary>
    /// Keeps references to the manager's lists; only the achievement list is replaced with a
    /// filtered copy.
    /// </summary>
    private void RefreshTaskData()
    {
        mOnlineTask = PlayerTaskDataManager.GetInstance().mOnlineTask;

        mDailyTask = PlayerTaskDataManager.GetInstance().mDailyTask;

        mAchieveTask = PlayerTaskDataManager.GetInstance().mAchieveTask;
        HandleAchieveTask();

    }

    //    每种类型挑出列表中第一个未领取奖励的任务数据，再排序。
    private void HandleAchieveTask()
    {
        List<TaskData> datas = new List<TaskData>();
        // Types are tracked by consecutive runs: hadFind resets whenever an entry's type differs
        // from the previous one, so a type split into two runs can contribute two entries.
        // Example: types [1,1,2] with mGetAward [true,false,false] yield the second and third
        // entries.
        int finishType = 0; //标识当前处理的类型
        bool hadFind = false;
        for (int i = 0; i < mAchieveTask.Count; i++)
        {
            if (finishType != mAchieveTask[i].type)
            {
                hadFind = false;
                finishType = mAchieveTask[i].type;
            }


            if (hadFind)
            {
                continue;
            }

            if (!mAchieveTask[i].mGetAward)
            {
                datas.Add(mAchieveTask[i]);
                hadFind = true;
            }
        }

        datas.Sort(this.CompareTask);
        // Only the field is replaced; the manager's list keeps all entries.
        mAchieveTask = datas;
    }

    /// <summary>
    /// A negative result puts a first. Example: a unclaimed at 5/5 against b unclaimed at 2/10
    /// gives -1 by rule 2; two unfinished tasks at 3/10 and 1/20 give -1 by rule 3, since 10 &lt;
    /// 20.
    /// </summary>
    private int CompareTask(TaskData a, TaskData b)
    {
        //1,按领取顺序排，已领取的沉底；
        if (a.mGetAward && !b.mGetAward)
        {
            return 1;
        }

        if (!a.mGetAward && b.mGetAward)
        {
            return -1;
        }

        //2,未领取奖励的任务中，完成的排前面；
        if (a.mCurStep >= a.mSumStep && b.mCurStep < b.mSumStep)
        {
            return -1;
        }

        if (a.mCurStep < a.mSumStep && b.mCurStep >= b.mSumStep)
        {
            return 1;
        }

        //3,其余按目标步数从小到大排序；
        if (a.mSumStep > b.mSumStep)
        {
            return 1;
        }
        else if (a.mSumStep < b.mSumStep)
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// Re-enables the panel disabled in OpenUI, then staggers the first three rows by 0.1 s each,
    /// the close button at 0.3 s, the whole view at 0.5 s and the bottom strip at 0.6 s; when the
    /// bottom tween ends, PlayWholeVerticalAna follows. It reads children 0 to 2, so at least three
    /// rows must exist.
    /// </summary>
    private void PlayOpenAna(object arg)
    {
        this.mCenterScrollView.GetComponent<UIPanel>().enabled = true;

        mCenterScrollView.panel
            .baseClipRegion = new Vector4(26f, -88f, 800f, 230f);

        PlayObjTweenEx(this.mCenterScrollView.transform.GetChild(0).gameObject, 0.1f, 0);
        PlayObjTweenEx(this.mCenterScrollView.transform.GetChild(1).gameObject, 0.1f, 0.1f);
        PlayObjTweenEx(this.mCenterScrollView.transform.GetChild(2).gameObject, 0.1f, 0.2f);
        PlayObjTween(mClose, 0.2f, 0.3f);

        PlayWholeWinTween(mView, 0.1f, 0.5f, false);
        PlayObjTween(mBottom, 0.1f, 0.6f, PlayWholeVerticalAna);
    }

    /// <summary>
    /// 归位初始坐标，主要是考虑可能上次是倒退时退出
    /// </summary>
    private void ResetPos()
    {
        ResetOnePos(mClose);
        ResetOnePos(mBottom);
    }

    /// <summary>
    /// Objects with a TweenPosition snap to its start point; any other object must carry a UIPanel,
    /// which is made fully transparent.
    /// </summary>
    private void ResetOnePos(GameObject obj)
    {
        // 有位移动画的
        TweenPosition pos = obj.GetComponent<TweenPosition>();
        if (pos != null)
        {
            obj.transform.localPosition = pos.from;
        }
        else
        {
            // 非位移动画的
            obj.transform.GetComponent<UIPanel>().alpha = 0;
        }
    }

    /// <summary>
    /// Restarts the object's TweenPosition from factor 0 with the given delay and duration.
    /// onFinished is cleared on every call so callbacks from earlier openings do not pile up, and
    /// the last line puts the object at the start point so it waits there during the delay.
    /// </summary>
    private void PlayObjTween(GameObject obj,
        float time,
        float delayTime = 0,
        EventDelegate.Callback eventcall = null)
    {
        obj.SetActive(true);
        TweenPosition pos = obj.GetComponent<TweenPosition>();
        pos.tweenFactor = 0f;
        pos.delay = delayTime;
        pos.duration = time;
        pos.PlayForward();
        pos.onFinished.Clear();
        if (eventcall != null)
        {
            EventDelegate.Add(pos.onFinished, eventcall);
        }

        obj.transform.localPosition = pos.from;
    }

    /// <summary>
    /// Same restart pattern for a TweenAlpha, with no finish callback.
    /// </summary>
    private void PlayAlphaTween(GameObject obj, float time, float delayTime = 0)
    {
        obj.SetActive(true);
        TweenAlpha pos = obj.GetComponent<TweenAlpha>();
        pos.tweenFactor = 0f;
        pos.delay = delayTime;
        pos.duration = time;
        pos.PlayForward();
    }

    private void PlayObjTweenEx(GameObject obj,
        float time,
        float delayTime = 0,
        EventDelegate.Callback eventcall = null)
    {
        obj.SetActive(true);
        TweenPosition pos = obj.GetComponent<TweenPosition>();
        pos.tweenFactor = 0f;
        pos.delay = delayTime;
        pos.duration = time;
        // Replaces the tween's ends so the row slides horizontally from x 630 to x 0 at its
        // current height; z comes from this panel's transform, not the row's.
        pos.from = new Vector3(630, obj.transform.localPosition.y, this.transform.localPosition.z);
        pos.to = new Vector3(0, obj.transform.localPosition.y, this.transform.localPosition.z);
        pos.PlayForward();
        pos.onFinished.Clear();
        if (eventcall != null)
        {
            EventDelegate.Add(pos.onFinished, eventcall);
        }

        obj.transform.localPosition = pos.from;
    }

    /// <summary>
    /// Second stage after the bottom slide: shifts the view with the isBottom variant of
    /// PlayWholeWinTween and plays both flare scale tweens; the end of the right flare's tween
    /// hides the Flare root again.
    /// </summary>
    private void PlayWholeVerticalAna()
    {
        PlayWholeWinTween(mView, 0.2f, 0f);

        mFlare.SetActive(true);
        PlayFlareAna(mFlare.transform.Find("FlareLeft").gameObject);
        PlayFlareAna(mFlare.transform.Find("FlareRight").gameObject, HideFlare);
    }

    /// <summary>
    /// Restarts the object's TweenScale over 0.3 s from its start scale.
    /// </summary>
    private void PlayFlareAna(GameObject obj, EventDelegate.Callback eventcall = null)
    {
        obj.SetActive(true);
        TweenScale pos = obj.GetComponent<TweenScale>();
        pos.tweenFactor = 0f;
        pos.duration = 0.3f;
        pos.PlayForward();
        pos.onFinished.Clear();
        if (eventcall != null)
        {
            EventDelegate.Add(pos.onFinished, eventcall);
        }

        obj.transform.localScale = pos.from;
    }

    private void HideFlare()
    {
        mBottom.transform.Find("Flare").gameObject.SetActive(false);
    }

    /// <summary>
    /// The start is reassigned to (-41.7, 0, 0) on every call; isBottom true ends at (-41.7, 10, 0)
    /// and false ends at (-15, 0, 0).
    /// </summary>
    private void PlayWholeWinTween(GameObject obj, float time, float delayTime = 0, bool isBottom = true)
    {
        TweenPosition tween = obj.GetComponent<TweenPosition>();
        tween.from = new Vector3(-41.7f, 0, 0);
        float x = isBottom ? -41.7f : -15;
        int y = isBottom ? 10 : 0;
        tween.to = new Vector3(x, y, 0);
        tween.tweenFactor = 0f;
        tween.delay = delayTime;
        tween.duration = time;
        tween.PlayForward();

        obj.transform.localPosition = tween.from;
    }

    private void AdjustUnionNum()
    {
        if (mCenterScrollView.transform.childCount < mCurShowTask.Count)
        {
            int adjustNum = mCurShowTask.Count - mCenterScrollView.transform.childCount;
            for (int i = 0; i < adjustNum; i++)
            {
                // New rows are clones of the inactive template; each gets a click handler on its
                // State child and a Taskunion that RefresScrollView fills.
                GameObject addObj = NGUITools.AddChild(mCenterScrollView.gameObject, mUnion);
                addObj.SetActive(true);

                UIEventListener.Get(addObj.transform.Find("State").gameObject).onClick = this.ClickGetAward;
                addObj.AddComponent<Taskunion>();
            }
        }
        else if (mCenterScrollView.transform.childCount > mCurShowTask.Count)
        {
            while (mCenterScrollView.transform.childCount > mCurShowTask.Count)
            {
                GameObject delObj = mCenterScrollView.transform.GetChild(0).gameObject;
                // Detaching before Destroy lowers childCount at once. Destroy alone waits until
                // the end of the frame, and the while loop would not end.
                delObj.transform.parent = null;
                Destroy(delObj);
            }
        }

        // Lays the grid out again and scrolls back to the start after the row count changes.
        UIGrid grid = mCenterScrollView.transform.GetComponent<UIGrid>();
        grid.Reposition();
        mCenterScrollView.ResetPosition();
    }

    /// <summary>
    /// btn is a row's State child, so its parent holds the Taskunion. Unfinished or already claimed
    /// rows are ignored. After the claim the rows are rebuilt so the claimed one sinks (or, on the
    /// achievement tab, is replaced by the next task of its type), the online timers and the
    /// current bottom slot are redrawn, and the data is saved.
    /// </summary>
    private void ClickGetAward(GameObject btn)
    {
        Taskunion union = btn.transform.parent.GetComponent<Taskunion>();
        if (!union.IfFinish() || union.mCurData.mGetAward)
        {
            return;
        }
        union.GetAward();

        //主界面红点刷新逻辑
        PlayerTaskDataManager.UpdateMainRedFlag();
        RefreshRdFlag();

        ShowPopWin(union.mCurData.mAwards);
        RefresScrollView();
        RefreshBottomTimer();
        ChangeBottom(mCurBottom);

        PlayerTaskDataManager.SaveData();

        if (GuiderManager.StepCheck(44, 1, 1))
        {
            GuiderManager.CurGuiderID = 44;
        }
    }

    /// <summary>
    /// Plays the claim sound and restarts the popup's scale tween. With a null or empty list the
    /// popup still opens but keeps its previous label and icon; otherwise only the first item is
    /// shown, with its id as the icon sprite name.
    /// </summary>
    private void ShowPopWin(List<PropData> propDatas)
    {
        if (AudioManger.Instance != null)
        {
            AudioManger.Instance.PlayGeneAudio(gameObject, AudioCfg.UISound.TaskReceived, false);
        }

        mPopwin.SetActive(true);
        TweenScale tweenScale = mPopwin.GetComponent<TweenScale>();
        tweenScale.tweenFactor = 0;
        tweenScale.PlayForward();

        if (propDatas == null || propDatas.Count < 1)
        {
            return;
        }

        UILabel numLabel = mPopwin.transform.Find("Des").GetComponent<UILabel>();
        numLabel.text = propDatas[0].NameInfo + "×" + propDatas[0].num;
        UISprite sprite = mPopwin.transform.Find("Icon").GetComponent<UISprite>();
        sprite.spriteName = propDatas[0].id.ToString();

        // A temporary light effect is parented to the popup at scale 240, has its render order
        // adjusted against the popup's bg child, and is destroyed after 0.7 s.
        GameObject eff = GameObject.Instantiate(Resources.Load("logoLight")) as GameObject;
        eff.transform.parent = mPopwin.transform;
        eff.transform.localScale = new Vector3(240f, 240f, 240f);
        eff.transform.localPosition = Vector3.zero;

        AdjustEffectRQ arqControl = eff.GetComponent<AdjustEffectRQ>();
        if (arqControl == null)
        {
            arqControl = eff.AddComponent<AdjustEffectRQ>();
        }

        arqControl.mTarget = mPopwin.transform.Find("bg").gameObject;
        arqControl.AdjustRQ(null);


        Destroy(eff, 0.7f);
    }


    private void UpdateSlArg()
    {
        if (!mPopwin.activeSelf)
        {
            return;
        }
        // Steps 0.01 per frame and wraps from below -1 back to 1, so one full sweep takes about
        // 200 frames and its speed depends on the frame rate.
        this.mSanValue -= 0.01f;
        if (mSanValue < -1f)
        {
            mSanValue = 1f;
        }
        SetSlValue(mBJ1, mSanValue);
        SetSlValue(mXian, mSanValue);
        SetSlValue(mZiTi, mSanValue);
    }

    /// <summary>
    /// Moves the _Mask texture of the first material by the same amount on both axes; objects
    /// without a Renderer are skipped.
    /// </summary>
    private void SetSlValue(GameObject obj, float nowY)
    {
        Renderer renderer = obj.GetComponent<Renderer>();
        if (renderer != null)
        {
            Material mat = renderer.materials[0];
            mat.SetTextureOffset("_Mask", new Vector2(nowY, nowY));
        }
    }

    /// <summary>
    /// Closing the popup is where the close-button and achievement-slot tutorial steps are checked.
    /// </summary>
    private void ClosePopWin(GameObject btn)
    {
        mPopwin.SetActive(false);
        ChcekCloseTaskGuider();
        ChcekAchieveBottomGuider();
    }

    private void ClickCloseTask(GameObject btn)
    {
        AudioManger.isCan = false;
        
        if (AudioManger.Instance != null)
        {
            AudioManger.Instance.PlayGeneAudio(UIRoot.list[0].gameObject, AudioCfg.UISound.MainBtnClick, false);
        }
        CloseTask();
    }

    private void CloseTask()
    {
        // 0 matches none of the tab guards (1, 2, 3), so after reopening, ClickOnlie's guard does
        // not skip filling the online tab.
        this.mCurBottom = 0;
        // Stops the countdown jobs that PlanTool keys by each online task's id string.
        RemoveOnlineTimer();

        EventManager.GetInstance().dispath(EventKey.RefreshMainShow, true);
        this.gameObject.SetActive(false);
        EventManager.GetInstance().dispath(EventKey.HandleGuiderCommon, null, 1);
        PlanTool.Instance.RemoveTask("taskmainpaneltimer");

        CheckGuiderAttr();
    }

    /// <summary>
    /// Unsubscribes the handlers registered in Awake; hiding the panel does not remove them.
    /// </summary>
    void OnDestroy()
    {
        EventManager.GetInstance().removeEvent(EventKey.TASK_ONLINE30, Handle30Timer);
        EventManager.GetInstance().removeEvent(EventKey.TASK_ONLINE50, Handle50Timer);
    }

    private void RemoveOnlineTimer()
    {
        if (mOnlineTask == null || mOnlineTask.Count < 1)
        {
            return;
        }

        for (int i = 0; i < mOnlineTask.Count; i++)
        {
            PlanTool.Instance.RemoveTask(mOnlineTask[i].id.ToString());
        }
    }

    /// <summary>
    /// Each tab handler ignores a click on the tab already shown, then sets the bottom, points
    /// mCurShowTask at the tab's list and rebuilds the rows.
    /// </summary>
    private void ClickOnlie(GameObject btn)
    {
        if (mCurBottom == 1)
        {
            return;
        }
        ChangeBottom((int) eBottom.Online);
        mCurShowTask = mOnlineTask;
        RefresScrollView();
    }

    private void ClickDaily(GameObject btn)
    {
        if (mCurBottom == 2)
        {
            return;
        }
        ChangeBottom((int) eBottom.Daily);
        mCurShowTask = mDailyTask;
        RefresScrollView();
    }

    private void ClickAchieve(GameObject btn)
    {
        if (mCurBottom == 3)
        {
            return;
        }
        ChangeBottom((int) eBottom.Achieve);
        mCurShowTask = mAchieveTask;
        RefresScrollView();
    }

    /// <summary>
    /// Records the tab, uses "bottomone" only for the online tab, shows just the matching bottom
    /// section and fills it. A value matching no eBottom member hides all three sections and fills
    /// none.
    /// </summary>
    private void ChangeBottom(int toBoot)
    {
        this.mCurBottom = toBoot;

        bool isFirst = toBoot == (int) eBottom.Online;
        mBottomBg.spriteName = isFirst ? "bottomone" : "bottomtwo";
        GameObject dailyObj = mBottom.transform.Find("Daily").gameObject;
        dailyObj.SetActive(mCurBottom == (int) eBottom.Daily);
        GameObject onlineObj = mBottom.transform.Find("Online").gameObject;
        onlineObj.SetActive(mCurBottom == (int) eBottom.Online);
        GameObject achieveObj = mBottom.transform.Find("Achieve").gameObject;
        achieveObj.SetActive(mCurBottom == (int) eBottom.Achieve);

        switch (toBoot)
        {
            case (int) eBottom.Online:
                ShowOnlineBottom();
                break;
            case (int) eBottom.Daily:
                ShowDailyBottom();
                break;
            case (int) eBottom.Achieve:
                ShowAchieveBottom();
                break;
        }
    }

    /// <summary>
    /// The online slots are bound by step target: the task with mSumStep 30 supplies the left icon
    /// and 50 the right, using the first award's id as the sprite name. If no task matches, the
    /// name stays "0"; with duplicates the last match wins.
    /// </summary>
    private void ShowOnlineBottom()
    {
        int leftAward = 0;
        int rightAward = 0;

        for (int i = 0; i < mOnlineTask.Count; i++)
        {
            if (mOnlineTask[i].mSumStep == 30)
            {
                leftAward = mOnlineTask[i].mAwards[0].id;
            }

            if (mOnlineTask[i].mSumStep == 50)
            {
                rightAward = mOnlineTask[i].mAwards[0].id;
            }
        }

        UISprite leftTip = mBottom.transform.Find("Online/LeftTip").GetComponent<UISprite>();
        // A nonzero exMark switches both tips to the "ex" sprites.
        leftTip.spriteName = TaskOnline.exMark == 0 ? "online30" : "online30ex";
        UISprite rightTip = mBottom.transform.Find("Online/RightTip").GetComponent<UISprite>();
        rightTip.spriteName = TaskOnline.exMark == 0 ? "online50" : "online50ex";
        UISprite leftIcon = mBottom.transform.Find("Online/LeftAward/Icon").GetComponent<UISprite>();
        leftIcon.spriteName = leftAward.ToString();
        UISprite rightIcon = mBottom.transform.Find("Online/RightAward/Icon").GetComponent<UISprite>();
        rightIcon.spriteName = rightAward.ToString();
    }

    /// <summary>
    /// State 3 when today's reward was already taken; otherwise 2 when every daily task is finished
    /// and 1 when not.
    /// </summary>
    private void ShowDailyBottom()
    {
        PropData propData = TaskCfgManager.GetTodayFinishAward();

        UILabel numLabel = mBottom.transform.Find("Daily/Num").GetComponent<UILabel>();
        numLabel.text = propData.NameInfo + "×" + propData.num;

        GameObject rightObj = mBottom.transform.Find("Daily/RightAward").gameObject;
        ShowBottomAward(rightObj, propData.id);

        if (TaskDaily.Hasgetaward == 1)
        {
            SetBottomState(rightObj, 3);
            return;
        }

        bool canGetAward = CheckFinishAllDaily();
        if (canGetAward)
        {
            SetBottomState(rightObj, 2);
        }
        else
        {
            SetBottomState(rightObj, 1);
        }
    }

    private void ShowAchieveBottom()
    {
        GameObject achieveObj = mBottom.transform.Find("Achieve").gameObject;
        GameObject curObj = achieveObj.transform.Find("RightAward").gameObject;

        //寻找下一个
        int curIndex = 0;
        // The next tier is the first in config order whose mTargetCharge exceeds
        // TaskAchieve.curTaskIndex, which CheckAchieveAward sets to the last claimed target.
        // Example: targets 10, 30, 60 with curTaskIndex 30 pick index 2 and show "charge/60". If
        // no tier exceeds it, index 0 is shown; the config list must not be empty.
        List<TaskAchieveCfg> cfgDatas = TaskCfgManager.mCfgs.mAchieveCfg;
        for (int i = 0; i < cfgDatas.Count; i++)
        {
            if (TaskAchieve.curTaskIndex < cfgDatas[i].mTargetCharge)
            {
                curIndex = i;
                break;
            }
        }

        int targetNum = cfgDatas[curIndex].mTargetCharge;
        UILabel progress = achieveObj.transform.Find("Progress").GetComponent<UILabel>();
        progress.text = Charge.mCurChargeIndex + "/" + targetNum;

        int awardID = cfgDatas[curIndex].mRewardID;
        int awardNum = cfgDatas[curIndex].mRewardNum;
        PropData propData = new PropData();
        propData.id = awardID;
        propData.num = awardNum;
        UILabel label = achieveObj.transform.Find("Num").GetComponent<UILabel>();
        label.text = propData.NameInfo + "×" + propData.num;

        ShowBottomAward(curObj, awardID);

        // The slot becomes claimable once the charge count reaches the tier's target.
        if (Charge.mCurChargeIndex >= targetNum)
        {
            SetBottomState(curObj, 2);
        }
        else
        {
            SetBottomState(curObj, 1);
        }
    }

    /// <summary>
    /// On the daily tab btn is the Icon itself; on the achievement tab it is RightAward and the
    /// Icon is its child. The icon's sprite name is parsed back into the award id that
    /// ShowBottomAward wrote, and the claim goes to the current tab's check method.
    /// </summary>
    private void ClickGetDailyAchieveAward(GameObject btn)
    {
        Transform iconTra = btn.transform.Find("Icon");
        if (mCurBottom == (int) eBottom.Daily)
        {
            iconTra = btn.transform;
        }

        if (iconTra.transform == null)
        {
            Debug.LogError("[TaskPanel][ClickGetDailyAchieveAward] no icon1");
            return;
        }

        string icon = iconTra.GetComponent<UISprite>().spriteName;
        int awardID = int.Parse(icon);

        if (mCurBottom < (int) eBottom.Daily)
        {
            return;
        }

        if (mCurBottom == (int) eBottom.Daily)
        {
            CheckDailyAward(awardID);
        }

        if (mCurBottom == (int) eBottom.Achieve)
        {
            CheckAchieveAward(awardID);
        }
    }

    /// <summary>
    /// Returns true for an empty list, since no task fails the check.
    /// </summary>
    private bool CheckFinishAllDaily()
    {
        for (int i = 0; i < mDailyTask.Count; i++)
        {
            if (!mDailyTask[i].IsFinish())
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// The Hasgetaward flag allows one daily claim; after granting, ShowDailyBottom redraws the
    /// slot in state 3.
    /// </summary>
    private void CheckDailyAward(int targetAwardID)
    {
        if (TaskDaily.Hasgetaward == 1)
        {
            return;
        }


        bool canGetAward = CheckFinishAllDaily();
        if (canGetAward)
        {
            PropData todayAward = TaskCfgManager.GetTodayFinishAward();

            todayAward.AddToPlayer();
            TaskDaily.Hasgetaward = 1;
            //奖励界面
            List<PropData> result = new List<PropData>();
            result.Add(todayAward);
            ShowPopWin(result);
            ShowDailyBottom();

            //领取之后，红点消失
            PlayerTaskDataManager.UpdateMainRedFlag();
            RefreshRdFlag();
        }
    }

    private void CheckAchieveAward(int targetAwardID)
    {
        //寻找下一个
        List<TaskAchieveCfg> cfgDatas = TaskCfgManager.mCfgs.mAchieveCfg;
        // Grants at most one tier per click: tiers at or below curTaskIndex are skipped, and the
        // first remaining tier whose target the charge count reaches is granted and stored as
        // curTaskIndex. Example: targets 10 and 30, curTaskIndex 0 and charge 35 grant the 10
        // tier, and the next click grants the 30 tier.
        for (int i = 0; i < cfgDatas.Count; i++)
        {
            if (TaskAchieve.curTaskIndex >= cfgDatas[i].mTargetCharge)
            {
                continue;
            }

            if (Charge.mCurChargeIndex >= cfgDatas[i].mTargetCharge)
            {
                PropData result = new PropData();
                result.id = cfgDatas[i].mRewardID;
                result.num = cfgDatas[i].mRewardNum;

                result.AddToPlayer();
                TaskAchieve.curTaskIndex = cfgDatas[i].mTargetCharge;
                List<PropData> results = new List<PropData>();
                results.Add(result);
                ShowPopWin(results);
                ShowAchieveBottom();

                if (GuiderManager.StepCheck(46, 1, 1))
                {
                    GuiderManager.CurGuiderID = 46;
                }

                //领取之后，红点消失
                PlayerTaskDataManager.UpdateMainRedFlag();
                RefreshRdFlag();
                return;
            }
        }
    }


    private void ClickGetOnlineLeft(GameObject btn)
    {
        GetBottomOnlineAward(30);
    }

    private void ClickGetOnlineRight(GameObject btn)
    {
        GetBottomOnlineAward(50);
    }

    /// <summary>
    /// Takes the first online task with the given step target and, if it is finished and unclaimed,
    /// grants only its first award; the popup still receives the whole award list. Saving happens
    /// before the rows and timers are redrawn.
    /// </summary>
    private void GetBottomOnlineAward(int step)
    {
        TaskData onlineTask = null;
        for (int i = 0; i < mOnlineTask.Count; i++)
        {
            if (mOnlineTask[i].mSumStep == step)
            {
                onlineTask = mOnlineTask[i];
                break;
            }
        }

        if (onlineTask != null && onlineTask.IsFinish() && !onlineTask.mGetAward)
        {
            onlineTask.mAwards[0].AddToPlayer();
            onlineTask.mGetAward = true;
            PlayerTaskDataManager.SaveData();
            //领取之后，红点消失
            PlayerTaskDataManager.UpdateMainRedFlag();

            ShowPopWin(onlineTask.mAwards);
            RefresScrollView();
            RefreshBottomTimer();

            RefreshRdFlag();
        }
    }

    /// <summary>
    /// Returns the first online task whose mSumStep equals custom, or null.
    /// </summary>
    private TaskData GetOnlineCustomTask(int custom)
    {
        for (int i = 0; i < mOnlineTask.Count; i++)
        {
            if (mOnlineTask[i].mSumStep == custom)
            {
                return mOnlineTask[i];
            }
        }

        return null;
    }

    private void RefreshBottomTimer()
    {
        //先刷新一次，之后的倒计时，由时间驱动
        TaskData online30 = GetOnlineCustomTask(30);
        // The remaining value is the target minus the current online time: 1800 for the left slot
        // and 3000 for the right. Example: an online time of 1700 gives 100 for the left slot
        // (countdown, state 1) and 1300 for the right.
        Handle30Timer(null, 1800 - TaskOnline.GetCurOnlineTime());

        TaskData online50 = GetOnlineCustomTask(50);
        Handle50Timer(null, 3000 - TaskOnline.GetCurOnlineTime());
    }


    /// <summary>
    /// A positive value shows the formatted countdown in state 1; zero or less clears the text and
    /// shows state 2 while unclaimed and 3 once claimed. Handle50Timer does the same for the right
    /// slot.
    /// </summary>
    private void Handle30Timer(object sender, int timerVal)
    {
        int curVal = timerVal;
        if (curVal > 0)
        {
            string leftTime = TimeTool.Time2Normal(curVal);
            mLeftOnlineTime.text = leftTime;

            SetBottomState(mOnlineLeftAward, 1);
        }
        else
        {
            mLeftOnlineTime.text = string.Empty;

            TaskData leftData = GetOnlineCustomTask(30);
            if (!leftData.mGetAward)
            {
                SetBottomState(mOnlineLeftAward, 2);
            }
            else
            {
                SetBottomState(mOnlineLeftAward, 3);
            }
        }
    }

    private void Handle50Timer(object sender, int timerVal)
    {
        int curVal = timerVal;
        if (curVal > 0)
        {
            string rightTime = TimeTool.Time2Normal(curVal);
            mRightOnlineTime.text = rightTime;
            SetBottomState(mOnlineRightAward, 1);
        }
        else
        {
            mRightOnlineTime.text = string.Empty;

            TaskData rightData = GetOnlineCustomTask(50);
            if (!rightData.mGetAward)
            {
                SetBottomState(mOnlineRightAward, 2);
            }
            else
            {
                SetBottomState(mOnlineRightAward, 3);
            }
        }
    }

    /// <summary>
    /// Writes the award id as the icon's sprite name; ClickGetDailyAchieveAward reads it back.
    /// </summary>
    private void ShowBottomAward(GameObject root, int iconID)
    {
        UISprite rightIcon = root.transform.Find("Icon").GetComponent<UISprite>();
        rightIcon.spriteName = iconID.ToString();
    }

    /// <summary>
    /// State 2 sets the iconup background and a white icon and calls ShowSpec(true, ...) on the
    /// Saoguang-MR child; every other state, 1 and 3 alike, gets iconblack, a dark grey icon and
    /// ShowSpec(false, ...). The root needs Icon and Bg children; Saoguang-MR is optional and gets
    /// a TaskBottomSpec added if it lacks one.
    /// </summary>
    private void SetBottomState(GameObject root, int state)
    {
        UISprite bottomBg = null;
        UISprite rightIcon = root.transform.Find("Icon").GetComponent<UISprite>();

        TaskBottomSpec spec = null;
        Transform trans = root.transform.Find("Saoguang-MR");
        if (trans != null)
        {
            spec = trans.GetComponent<TaskBottomSpec>();
            if (spec == null)
            {
                spec = trans.gameObject.AddComponent<TaskBottomSpec>();
            }
        }

        if (state == 2)
        {
            bottomBg = root.transform.Find("Bg").GetComponent<UISprite>();
            bottomBg.spriteName = "iconup";
            rightIcon.color = Color.white;
            if ((trans) != null)
            {
                spec.ShowSpec(true, -2, 2, 0.025f, true);
            }
        }
        else
        {
            bottomBg = root.transform.Find("Bg").GetComponent<UISprite>();
            bottomBg.spriteName = "iconblack";
            rightIcon.color = new Color(73 / 255f, 65 / 255f, 65 / 255f);

            if ((trans) != null)
            {
                spec.ShowSpec(false, -1, 1, 0.01f, true);
            }
        }
    }

    /// <summary>
    /// 标签红点处理
    /// </summary>
    private void RefreshRdFlag()
    {
        // Bits 0, 1 and 2 of mRdFlag drive the online, daily and achievement tab dots.
        bool isOnline = BitTools.GetBitValue(PlayerTaskDataManager.mRdFlag, 0);
        bool isDaily = BitTools.GetBitValue(PlayerTaskDataManager.mRdFlag, 1);
        bool isAchieve = BitTools.GetBitValue(PlayerTaskDataManager.mRdFlag, 2);

        ShowTabRedFlag(mOnlineTab, isOnline);
        ShowTabRedFlag(mDailyTab, isDaily);
        ShowTabRedFlag(mAchieveTab, isAchieve);
    }

    /// <summary>
    /// Tabs without a Red child are left unchanged.
    /// </summary>
    private void ShowTabRedFlag(GameObject tab, bool isOpen)
    {
        Transform trans = tab.transform.Find("Red");
        if (trans != null)
        {
            trans.gameObject.SetActive(isOpen);
        }
    }

    /// <summary>
    /// Step 42 highlights a clone of the achievement tab whose click runs ClickGuiderAchieveTab.
    /// Step 44 reuses clone id 42 on the same tab but chains into ClickGuiderBottomAchieveTab. In
    /// both cases the clone's UIToggle is switched off and destroyed, so the copy carries no toggle
    /// state.
    /// </summary>
    private void ChcekGuider()
    {
        if (GuiderManager.StepCheck(42, 1, 1))
        {
            GuiderBehavior.cacheLocalPos = new Vector3(0f, 0f, -120f);
            GameObject guider = GuiderManager.CheckGuidClone(42, mTop.transform.Find("AchieveTab").gameObject, true,
                ClickGuiderAchieveTab, true);
            UIToggle toggle = guider.GetComponent<UIToggle>();
            if (toggle != null)
            {
                toggle.value = false;
                Destroy(toggle);
            }
        }

        if (GuiderManager.StepCheck(44, 0, 0))
        {
            GuiderBehavior.cacheLocalPos = new Vector3(0f, 0f, -120f);
            GameObject guider = GuiderManager.CheckGuidClone(42, mTop.transform.Find("AchieveTab").gameObject, true,
                ClickGuiderBottomAchieveTab, true);
            GuiderManager.CurGuiderID = 44;
            UIToggle toggle = guider.GetComponent<UIToggle>();
            if (toggle != null)
            {
                toggle.value = false;
                Destroy(toggle);
            }
        }
    }

    /// <summary>
    /// 检查点击领取后的引导
    /// </summary>
    private void ChcekAchieveBottomGuider()
    {
        if (GuiderManager.StepCheck(45, 1, 1))
        {
            GuiderBehavior.cacheLocalPos = new Vector3(0f, 0f, -120f);
            GameObject guider = GuiderManager.CheckGuidClone(45, mBottom.transform.Find("Achieve/RightAward").gameObject,
                true, null, true);
        }
    }

    /// <summary>
    /// 引导关闭
    /// </summary>
    private void ChcekCloseTaskGuider()
    {
        if (GuiderManager.StepCheck(47, 1, 1))
        {
            GuiderBehavior.cacheLocalPos = new Vector3(0f, 0f, -120f);
            GameObject guider = GuiderManager.CheckGuidClone(47, mClose.transform.Find("CloseBtn").gameObject, true,
                null, false);
        }
    }

    ///////////////////////////////////////////////////////////////////////////////// 在此下方处理引导功能

    /// <summary>
    /// 引导点击了成就
    /// </summary>
    private void ClickGuiderAchieveTab(GameObject btn)
    {
        // Selects the achievement tab as a user click would: the real toggle is set, which fires
        // no click, and ClickAchieve is called directly.
        UIToggle achieveToggle = mTop.transform.Find("AchieveTab").GetComponent<UIToggle>();
        achieveToggle.value = true;
        ClickAchieve(null);

        EventManager.GetInstance().dispath(EventKey.HandleGuiderFinish, null);
    }

    /// <summary>
    /// 引导点击了成就
    /// </summary>
    private void ClickGuiderBottomAchieveTab(GameObject btn)
    {
        UIToggle achieveToggle = mTop.transform.Find("AchieveTab").GetComponent<UIToggle>();
        achieveToggle.value = true;
        ClickAchieve(null);

        // Chains straight into the achievement slot's tutorial step 45.
        ChcekAchieveBottomGuider();
    }

    /// <summary>
    /// 检查属性是否需要下发影响玩家属性
    /// </summary>
    private void CheckGuiderAttr()
    {
        if (GuiderManager.StepCheck(48, 1, 1))
        {
            EventManager.GetInstance().dispath(EventKey.GuiderMainLook, null);
        }
    }
}
