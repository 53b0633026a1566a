/*
 * A row in a task list that displays one TaskData: its title, progress text, first award, a state
 * icon and two light effects. RefreshUI is the entry point. It stores the data and resets the
 * progress text; for online tasks it then derives progress from online seconds and runs a
 * countdown through PlanTool, keyed by task id. The state depends on IfFinish (mCurStep at least
 * mSumStep) and mGetAward: claimed, claimable with a tappable icon, or in progress. Awake caches
 * children by fixed names and subscribes to Task_GetAward, and OnDestroy unsubscribes and cancels
 * the countdown.
 */
using System;
using UnityEngine;

public class Taskunion : MonoBehaviour
{
    private UISprite _bgSprite;

    private UILabel _desLbl;

    private UISprite _stateSprite;

    private PropUnion _propscript;

    private UILabel _progressLbl;

    /// <summary>
    ///     开始光
    /// </summary>
    private GameObject _start;

    /// <summary>
    ///     结束光
    /// </summary>
    private GameObject _end;

    public TaskData mCurData;

    /// <summary>
    ///     剩余时间
    /// </summary>
    public int mLastTime = 0;


    private string _finishcol = "[fbf000]";
    private string _normalcol = "[00ecfc]";

    private void Awake()
    {
        // The prefab must contain children with exactly these names, spelling included
        // ("Progess"); Find returns null otherwise and GetComponent then throws.
        _bgSprite = transform.Find("Bg").GetComponent<UISprite>();
        _desLbl = transform.Find("Des").GetComponent<UILabel>();
        _stateSprite = transform.Find("State").GetComponent<UISprite>();
        // The PropUnion is added here, so ShowOneAward finds it and does not add a second one.
        _propscript = transform.Find("AwardOne").gameObject.AddComponent<PropUnion>();
        _progressLbl = transform.Find("Progess").GetComponent<UILabel>();
        _start = transform.Find("LightOn").gameObject;
        _end = transform.Find("LightOff").gameObject;

        // Both lights start hidden; HandleTaskShowState turns on the one that fits the state.
        _start.SetActive(false);
        _end.SetActive(false);

        // Every row subscribes to the same event; each handler checks its own task before acting.
        EventManager.GetInstance().addEvent(EventKey.Task_GetAward, GuiderGetAward);
    }


    private void OnDestroy()
    {
        EventManager.GetInstance().removeEvent(EventKey.Task_GetAward, GuiderGetAward);
        if (mCurData != null)
        {
            // Timers are keyed by task id, so removing it stops HandleTimer from running against a
            // destroyed row.
            PlanTool.Instance.RemoveTask(mCurData.id.ToString());
        }
    }


    /// <summary>
    ///     引导完成领取
    /// </summary>
    private void GuiderGetAward(object obj, int num)
    {
        // Only rows whose task is finished react to the shared event.
        if (mCurData.IsFinish() == false)
        {
            return;
        }

        //检查引导
        if (!GuiderManager.StepCheck((int) StepConst.StepType.DailyGetAward, (int) StepConst.StepPart.plan_1,
            (int) StepConst.StepMethdLitterType.SendMessagetoCom))
        {
            return;
        }

        // The static offset is set before CheckGuidClone receives the state sprite, which is the
        // object that becomes tappable once the award can be claimed.
        GuiderBehavior.GuideOffset = new Vector3(0, 0, -120);

        var go = GuiderManager.CheckGuidClone((int) StepConst.StepType.DailyGetAward, _stateSprite.gameObject);
    }

    /// <summary>
    /// Order matters: ResetTaskData sets the label and zeroes mLastTime; HandleKindTask may then
    /// overwrite mCurStep and the label. ShowAward and HandleTaskShowState run after that, so they
    /// see the updated step.
    /// </summary>
    public void RefreshUI(TaskData vdata)
    {
        mCurData = vdata;

        ResetTaskData();

        HandleKindTask();

        ShowAward();

        HandleTaskShowState();

        //背景
        _bgSprite.spriteName = IfFinish() && vdata.mGetAward ? "finishbg" : "noromalbg";

        //显示标题
        _desLbl.text = vdata.mTitle;
    }

    /// <summary>
    ///     要考虑 多种情况哦
    ///     其他不能领取
    /// </summary>
    private void HandleTaskShowState()
    {
        if (_stateSprite == null)
        {
            return;
        }

        // The collider is turned off first; only the finished but unclaimed branch turns it back
        // on, so the icon can be tapped only then.
        var col = _stateSprite.GetComponent<BoxCollider>();
        col.enabled = false;
        //完成了只显示完成
        if (IfFinish())
        {
            if (mCurData.mGetAward)
            {
                _stateSprite.spriteName = "finishicon";
                _end.SetActive(true);
                _start.SetActive(false);
            }
            else
            {
                col.enabled = true;
                _stateSprite.spriteName = "getup";
                _start.SetActive(true);
                _end.SetActive(false);
            }
        }
        else
        {
            _stateSprite.spriteName = "normal";
            _start.SetActive(true);
            _end.SetActive(false);
        }
    }

    /// <summary>
    ///     重置任务
    /// </summary>
    private void ResetTaskData()
    {
        mLastTime = 0;
        // Shows raw steps, for example "3/5"; online tasks later replace this text with a
        // countdown or clear it.
        _progressLbl.text = mCurData.mCurStep + "/" + mCurData.mSumStep;
    }



    /// <summary>
    /// 处理不同任务
    /// </summary>
    private void HandleKindTask()
    {
        if (mCurData.kind == (int) TaskRewardType.online)
        {
            //在线任务
            var con = mCurData.mSumStep*60;
            // Online seconds; con converts mSumStep minutes to seconds. For example, mSumStep 30
            // gives 1800; with 1000 seconds online, integer division makes mCurStep 16 and
            // mLastTime 800.
            var cur = TaskOnline.GetCurOnlineTime();
            mCurData.mCurStep = cur/60;
            mLastTime = con - cur;
        }

        // Called for every kind; for other kinds it only refreshes the state and removes any timer
        // for this id.
        StartTimer();
    }

    /// <summary>
    ///     是否完成
    /// </summary>
    /// <returns></returns>
    public bool IfFinish()
    {
        // A row with no data counts as not finished.
        if (mCurData == null)
        {
            return false;
        }

        return mCurData.mCurStep >= mCurData.mSumStep;
    }

    private void ShowAward()
    {
        _propscript.gameObject.SetActive(false);
        // Only the first award is shown, but GetAward grants every entry in mAwards.
        if (mCurData.mAwards == null || mCurData.mAwards.Count < 1)
        {
            return;
        }

        if (mCurData.mAwards.Count >= 1)
        {
            ShowOneAward(_propscript.gameObject, mCurData.mAwards[0]);
        }
    }

    private void ShowOneAward(GameObject objone, PropData extra)
    {
        var isfinish = IfFinish();

        objone.SetActive(true);

        var pro = objone.GetComponent<PropUnion>();
        if (pro == null)
        {
            pro = objone.AddComponent<PropUnion>();
        }

        pro.refreshUI(extra);
        // The label is the prop name, "×" and the count, for example "Gold×100".
        pro.CustomName(extra.propname + "×" + extra.num);
    }



    /// <summary>
    /// Grants every award and marks the task claimed; the row's look changes only on the next
    /// RefreshUI.
    /// </summary>
    public void GetAward()
    {
        for (var i = 0; i < mCurData.mAwards.Count; i++)
        {
            mCurData.mAwards[i].AddToPlayer();
        }

        mCurData.mGetAward = true;
    }


    //开始计时器
    private void StartTimer()
    {
        // A countdown runs only for online tasks that still have time left.
        if (mCurData.kind == (int) TaskRewardType.online && mLastTime > 0)
        {
            // One tick runs at once so the label shows the time straight away. Any old timer for
            // this id is removed before the new one is added, so each task has at most one.
            HandleTimer(null);
            PlanTool.Instance.RemoveTask(mCurData.id.ToString());
            // mLastTime drops by one on each HandleTimer call, so the countdown shows seconds only
            // if this task fires once per second.
            PlanTool.Instance.AddTimeTask(mCurData.id.ToString(),1, HandleTimer);
        }
        else
        {
            HandleTaskShowState();
            PlanTool.Instance.RemoveTask(mCurData.id.ToString());
            if (mCurData.kind == (int) TaskRewardType.online)
            {
                // A finished online task shows no progress text.
                _progressLbl.text = string.Empty;
            }
        }
    }

    private void HandleTimer(object obj)
    {
        if (mCurData.kind != (int) TaskRewardType.online)
        {
            //理论上不会进入这里
            return;
        }

        if (mLastTime > 0)
        {
            // While time remains, the label shows the remaining seconds formatted by TimeTool, and
            // the step keeps following the online time in whole minutes.
            var ctime = TimeTool.Time2Normal(mLastTime);

            _progressLbl.text = ctime;

            var cur = TaskOnline.GetCurOnlineTime();
            mCurData.mCurStep = cur/60;
        }
        else
        {
            //剩余时间<=0的时候
            mCurData.mCurStep = mCurData.mSumStep;
            // mCurStep was just set to mSumStep, so IfFinish is true and the row switches to the
            // claimable or claimed state.
            HandleTaskShowState();

            if (mCurData.kind == (int) TaskRewardType.online)
            {
                _progressLbl.text = string.Empty;
            }

            // The countdown ends here; it is not called again after reaching zero.
            PlanTool.Instance.RemoveTask(mCurData.id.ToString());
        }

        //做进度点
        if (mCurData.mSumStep == 30)
        {
            // Tasks of 30 or 50 steps send their remaining seconds on every tick, including the
            // one that finishes them.
            EventManager.GetInstance().dispath(EventKey.Task_30, null, mLastTime);
        }

        if (mCurData.mSumStep == 50)
        {
            EventManager.GetInstance().dispath(EventKey.Task_50, null, mLastTime);
        }



        // Decremented after the events, so listeners receive the value before this tick's
        // decrement.
        mLastTime --;
    }
}
