/*
 * End-of-run results screen for endless mode. It counts three labels up from zero to their
 * targets, one step per frame: the run's kill total, today's score before this run, and coins
 * earned. Awake reads the targets from gl, logs the level finish to analytics and records an
 * endless task. Tapping blackBG jumps every counter to its final value. Confirm loads the main
 * scene and adds this run's total into today's score.
 */
using UnityEngine;
//无尽山谷模式--结算界面
//本次搜集、累计搜集
public class UI_WujinFinish : MonoBehaviour
{

    private UILabel scoreBefore;
    private UILabel displayMoney;
    private UILabel totalScore;
    private UILabel waveNum;
    private GameObject confirm;

    /// <summary>
    /// Each target is paired with a displayed value (Curr) that starts at 0 and climbs toward it.
    /// </summary>
    private int total = 0;
    private int totalCurr;
    private int before = 0;
    private int beforeCurr;
    private int money = 0;
    private int moneyCurr;

    private GameObject blackBG;

    void Awake()
    {
        Umeng.GA.FinishLevel("level-wujin");
        findObj();

        addEvent();

        // Started here with true and called with false once the total counter finishes or blackBG
        // is tapped.
        glFuncion.PlayJumpNumFun(gameObject, true);

        TaskRecord.Instance.RecordData(TaskType.endless, 2);
    }

    void Update()
    {
        // Labels are written before the counters step, so the display lags one frame behind and
        // shows 0 on the first frame.
        totalScore.text = "" + totalCurr;
        scoreBefore.text = "" + beforeCurr;
        displayMoney.text = "" + moneyCurr;

        AddTotalNum();
        AddTodayNum();
        AddMoneyNum();
    }

    private void findObj()
    {
        scoreBefore = transform.Find("historyScore").GetComponent<UILabel>();
        displayMoney = transform.Find("money").GetComponent<UILabel>();
        totalScore = transform.Find("totalScore").GetComponent<UILabel>();
        waveNum = transform.Find("wave").GetComponent<UILabel>();
        confirm = transform.Find("confirm").gameObject;
        blackBG = transform.Find("blackBG").gameObject;

        // After the run ends, the shown wave uses the current wave index; otherwise it uses one
        // less. For example, with min 5, wave 3 and 2 per wave, that gives 11 versus 9.
        if (gl.isWujinOver)
        {
            waveNum.text = "" + (gl.stWujinKillerNumMin + gl.stWujinWaveCur * gl.stMeetKillerOne);
        }
        else
        {
            waveNum.text = "" + (gl.stWujinKillerNumMin + (gl.stWujinWaveCur-1) * gl.stMeetKillerOne);//回退一波
        }

        total = gl.stWujinKillerNumTotal;//当前击杀
        // This is read before ExitGame adds the run's total, so it shows today's score excluding
        // this run.
        before = gl.wujinScoreToday;
        money = gl.stWujinMoneyNum;
    }

    private void addEvent()
    {
        UIEventListener.Get(confirm).onClick = ExitGame;
        UIEventListener.Get(blackBG).onClick = this.AccountOver;
    }

    /// <summary>
    /// init runs during the same click, right after the scene load is requested.
    /// </summary>
    public void ExitGame(GameObject go)
    {
        Loading.GetInstance().loadSceneToMain("UIMain");

        init();
    }

    void init()
    {
        // The run's score goes into today's, and the next run starts again from the first wave.
        gl.wujinScoreToday += gl.stWujinKillerNumTotal;
        gl.curWave = 1;
        gl.isGameOverUp = false;
        gl.isWujinOver = false;
    }

    /// <summary>
    /// Counts up in steps sized to the remaining gap, so large totals finish quickly. For example,
    /// a gap of 250 adds 11 each frame until the gap drops below 100, then adds 1. Each step is
    /// smaller than the gap it is taken for, so the count never passes the target.
    /// </summary>
    private void AddTotalNum()
    {
        if (total - totalCurr >= 1000000)
        {
            totalCurr += 111111;
        }
        else if (total - totalCurr >= 100000)
        {
            totalCurr += 11111;
        }
        else if (total - totalCurr >= 10000)
        {
            totalCurr += 1111;
        }
        else if (total - totalCurr >= 1000)
        {
            totalCurr += 111;
        }
        else if (total - totalCurr >= 100)
        {
            totalCurr += 11;
        }
        else if (total - totalCurr > 0)
        {
            totalCurr++;
        }
        // Checked after the step. A total of 0 meets this on the first frame, and from then on the
        // stop call repeats every frame.
        if (totalCurr >= total)
        {
            glFuncion.PlayJumpNumFun(gameObject,false);
        }
    }
    /// <summary>
    /// Same stepping as AddTotalNum, but it never stops the jump effect; only the total counter
    /// does that.
    /// </summary>
    private void AddTodayNum()
    {
        if (before - beforeCurr >= 1000000)
        {
            beforeCurr += 111111;
        }
        else if (before - beforeCurr >= 100000)
        {
            beforeCurr += 11111;
        }
        else if (before - beforeCurr >= 10000)
        {
            beforeCurr += 1111;
        }
        else if (before - beforeCurr >= 1000)
        {
            beforeCurr += 111;
        }
        else if (before - beforeCurr >= 100)
        {
            beforeCurr += 11;
        }
        else if (before - beforeCurr > 0)
        {
            beforeCurr++;
        }
    }
    /// <summary>
    /// Same stepping again for coins. A target below the current value leaves the counter
    /// unchanged.
    /// </summary>
    private void AddMoneyNum()
    {
        if (money - moneyCurr >= 1000000)
        {
            moneyCurr += 111111;
        }
        else if (money - moneyCurr >= 100000)
        {
            moneyCurr += 11111;
        }
        else if (money - moneyCurr >= 10000)
        {
            moneyCurr += 1111;
        }
        else if (money - moneyCurr >= 1000)
        {
            moneyCurr += 111;
        }
        else if (money - moneyCurr >= 100)
        {
            moneyCurr += 11;
        }
        else if (money - moneyCurr > 0)
        {
            moneyCurr++;
        }
    }
    /// <summary>
    /// Reads the gl values directly rather than the cached targets; they match as long as gl is
    /// unchanged since Awake.
    /// </summary>
    private void AccountOver(GameObject obj)
    {
        totalCurr = gl.stWujinKillerNumTotal;
        beforeCurr = gl.wujinScoreToday;
        moneyCurr = gl.stWujinMoneyNum;
        glFuncion.PlayJumpNumFun(gameObject, false);
    }
}
