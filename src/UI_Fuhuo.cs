/*
 * Runs the revive prompt and its countdown. While the player state is 4 and no top-up dialog is
 * pending, Update counts the shared static time down in real time. It pulses the label and plays
 * an alarm on each whole-second change, and closes the prompt once time drops below zero. Reviving
 * costs 10000 of Charge.cash; with less, time is paused and a purchase dialog asks for the
 * shortfall. Revive and close both reverse the panel's scale tween and finish in realFuhuo or
 * realClose.
 */
using UnityEngine;

public class UI_Fuhuo : MonoBehaviour {

    public UILabel label;
    /// <summary>
    /// Static, so the value is shared by every instance; timeNum reads and writes the same field.
    /// </summary>
    public static float time;
    public static float timeNum { get { return time; } set { time = value; } }
    /// <summary>
    /// Holds the last whole second shown on the label; Awake seeds it from time.
    /// </summary>
    private float _reTime=0;

    /// <summary>
    /// 免费复活按钮
    /// </summary>
    private GameObject revive;
    /// <summary>
    /// 退出屏幕的按钮
    /// </summary>
    private GameObject revExit;

    public GameObject FailPanel;

    private GameObject  revButton;
    public GameObject WujinFinishPanel;
	// Use this for initialization
	void Awake () 
    {
        _reTime=time;

        revive = this.transform.Find("fuhuo").gameObject;
        UIEventListener.Get(revive).onClick = FuhuoEvent;

        revExit = this.transform.Find("fuhuoExit").gameObject;
        UIEventListener.Get(revExit).onClick = Close;
	}
   //执行倒计时
    void Update()
    {
        if (gl.PropIsFromNian == false)
        {
            if (gl.MyselfState == 4)
            {
                if (time > 0)
                {
                    // RealTime.deltaTime keeps the countdown running even while Time.timeScale is
                    // 0.
                    time -= RealTime.deltaTime;
                }

                //加个限制当在复活的时候会出发死亡的情况，倒计时还是0，则不会出现倒计时为0游戏自动退出的情况
                if (gl.MyselfState != 3 && time < 0)
                {
                    Close(null);
                    // Zeroing stops this block from firing again, since 0 is not below 0. State 3
                    // is excluded so a revive in progress is not closed.
                    time = 0;
                }


                // Casts truncate toward zero. Going from 5.0 to 4.98 turns 5 into 4 and shows "4",
                // while -0.3 still truncates to 0, so crossing zero adds no extra pulse.
                if ((int)_reTime != (int)time)
                {

                    label.GetComponent<TweenScale>().ResetToBeginning();
                    label.GetComponent<TweenScale>().PlayForward();

                    _reTime = (int)time;
                    label.text = "" + (int)time;

                    if (AudioManger.thisAudio != null)
                    {
                        AudioManger.thisAudio.PlayGeneAudio(this.gameObject,AudioCfg.SystemAlarm.SystemAlarmReLaunch);
                    }
                }
            }
       }
    }


    /// <summary>
    /// 免费复活的点击事件
    /// </summary>
    /// <param name="game"></param>
    public void FuhuoEvent(GameObject game)
    {
        EventManager.GetInstance().dispath(EventKey.NianxinRevive, null, 1);
        // The revive event is dispatched before the cash check, so it fires even when the player
        // cannot pay. Example: with cash 7000, the dialog asks for 3000 more.
        if (Charge.cash < 10000)
        {
            Time.timeScale = 0;
            gl.PropIsFromNian = true;
            PropData data = new PropData(10201, 10000 - Charge.cash);
            // Cancelling the prompt, or buying (the billing answers later, paid or not), only clears
            // the pause flag, so the countdown resumes with time still frozen at scale 0.
            ComDialog.GetInstance().ShowProp(data, Cancle, Cancle);
        }
        else
        {
            Charge.cash -= 10000;
            //播放关闭的动画
            this.gameObject.GetComponent<TweenScale>().onFinished.Clear();
            // Clearing and then adding leaves realFuhuo as the only handler when the reversed
            // tween ends.
            this.gameObject.GetComponent<TweenScale>().PlayReverse();

            this.gameObject.GetComponent<TweenScale>().onFinished.Add(new EventDelegate(realFuhuo));

            if (AudioManger.thisAudio != null)
            {
                AudioManger.thisAudio.PlayGeneAudio(this.gameObject, AudioCfg.UISound.Revive);
            }
        }
    }

    /// <summary>
    /// 关闭的时候的监听消息,关闭退到游戏外或者主界面
    /// </summary>
    public void Close(GameObject game)
    {

        AudioManger.Th = false;
              this.gameObject.GetComponent<TweenScale>().onFinished.Clear();
              this.gameObject.GetComponent<TweenScale>().PlayReverse();
              this.gameObject.GetComponent<TweenScale>().onFinished.Add(new EventDelegate(realClose));

              if (AudioManger.thisAudio != null)
              {
                  AudioManger.thisAudio.PlayGeneAudio(this.gameObject, AudioCfg.UISound.Close);
              }
    
    }

    /// <summary>
    /// 执行复活
    /// </summary>
    public void realFuhuo()
    {
        gl.MyselfRestoreState = gl.MyselfBeforSate;
		//执行复活的时候，但是出现过一个很nb的事情，复活后游戏的状态又自己变成了mydeeath的状态！！！！
        gl.MyselfState = 0;
        gl.basePanelState = 0; // back in play: the clock and the time-out check run again

        Time.timeScale = 1.0f;

        gl.isDeathAgain = true;

        gl.isOutSkillControlMyselfState = false;
        gl.isDisplayRevivePanel = true;
        this.gameObject.SetActive(false);

        //回家券的复活，会让其复活的时候直接满血哦
        gl.HP = 300f;

        gl.ReviveCoin = 0;

        gl.MoveStopState = true;

        TaskRecord.taskrecord.RecordData(TaskType.specsingle, 4f, 0, 0, 0);

        // A negative count is left unchanged; otherwise it goes up by one.
        if (LevelAcount.NianXinAddPeople >= 0)
           LevelAcount.NianXinAddPeople = LevelAcount.NianXinAddPeople + 1;
    }
    /// <summary>
    /// 执行关闭界面操作
    /// </summary>
    public void realClose()
    {
        // Both branches pause time, set state 5 and clear isLeaveLevel. Only the FailPanel path
        // also calls LevelAcount.GetLevelAcount(2).
        if (gl.SpecialWujin)
        {
            this.gameObject.GetComponent<TweenScale>().onFinished.Clear();
            NGUITools.SetActive(WujinFinishPanel, true);
            this.gameObject.SetActive(false);
            Time.timeScale = 0.0f;
            gl.MyselfState = 5;
            gl.isLeaveLevel = false;
        }
        else
        {
            this.gameObject.GetComponent<TweenScale>().onFinished.Clear();
            NGUITools.SetActive(FailPanel, true);
            this.gameObject.SetActive(false);
            LevelAcount.GetLevelAcount(2);
            Time.timeScale = 0.0f;
            gl.MyselfState = 5;
            gl.isLeaveLevel = false;
        }
        EventManager.GetInstance().dispath(EventKey.ResumeAutoAttack, null, 0);

    }

    private void Cancle(GameObject game)
    {
        // Clearing the flag lets Update's countdown run again.
        gl.PropIsFromNian= false;
    }
}
