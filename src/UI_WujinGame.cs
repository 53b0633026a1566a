/*
 * In-battle HUD for endless mode. It polls gl every frame, mirrors values into labels, tips and
 * the anger gauge, and writes some results back to gl: health, coins, reward pickups and anger
 * state. Update runs in a fixed order: tips, labels, anger gauge, rage effects, pickups, money.
 * One-shot flags set elsewhere in gl are consumed here, each handled once and then cleared. A full
 * anger gauge starts a 10-second coroutine that holds gl.isAngering true while the gauge drains.
 */
using UnityEngine;
using System.Collections;
//无尽山谷模式--战斗界面
//进度、血量、内区
public class UI_WujinGame : MonoBehaviour
{
    private UILabel binggoNum;
    private UILabel multkillNum;
    private UILabel score;

    private UISprite buff;

    private UILabel moneyNum;
    private UILabel waveNum;
    private UISprite bloodTip;
    private UISprite damageTip;
    private UISprite rpgTip;

    private UISprite angerBG;
    private GameObject fire;
    private UILabel angerTextNum;

    private UIWidget angerWidget;
    private UISprite angerTipDaWen;
    private UISprite angerTipBG;

    /// <summary>
    /// Accumulates at 8 per second during rage and drives the qiliu frame index.
    /// </summary>
    private float fireSpeed = 0f;

    private UISprite useQiliu;
    private GameObject nuqi;
    private GameObject wujinWave;
    private GameObject moneyParent;

    /// <summary>
    /// One-shot trigger. The next ShowAnger replays the tip animation and clears it.
    /// </summary>
    private bool isShowAngerTips = false;

    /// <summary>
    /// Makes sure StartAnger starts only once per full gauge; it is reset when the fill returns to
    /// 0.
    /// </summary>
    private bool isShowAnger = false;

    private UISprite getMoney;
    private UILabel getMoneyNum;

    /// <summary>
    /// Coins per earn kind: kind 11 gives 40, kind 12 gives hupMoneyKey (30), and kind 13 gives
    /// boostMoneyKey (20).
    /// </summary>
    private int noUpMoneyKey = 40;
    private int boostMoneyKey = 20;
    private int hupMoneyKey = 30;

    private GameObject topRight;
    private GameObject topItem;

    void Awake()
    {
        findObj();

        init();
    }

    private void init()
    {
        // Clears reward counters and flags at the start of each battle.
        gl.stGetRewardNum2 = 0;
        gl.stGetRewardNum1 = 0;

        gl.isGetReward = false;
        gl.isGetReward_2 = false;
    }

    void Update()
    {
        ShowTips();

        ShowOther();

        ShowAnger();

        ShowAngering();

        GetReward();

        ShowMoney();

        // Update has already run ShowAnger this frame, so the tip replays on the next frame.
        if (Input.GetKeyDown(KeyCode.C))
        {
            isShowAngerTips = true;
        }
    }

    private void findObj()
    {
        wujinWave = transform.Find("wujinWave").gameObject;

        binggoNum = transform.Find("topItem/wujinBinggoKill").GetComponent<UILabel>();
        multkillNum = transform.Find("topItem/wujinMultKill").GetComponent<UILabel>();
        score = transform.Find("topItem/wujinScore").GetComponent<UILabel>();

        buff = transform.Find("wujinBuff").GetComponent<UISprite>();

        moneyNum = transform.Find("wujinMoney/wujinMoneyNum").GetComponent<UILabel>();
        waveNum = transform.Find("wujinWave/wujinWaveNum").GetComponent<UILabel>();

        // The tips live under GamePanel at the scene root, not under this object.
        bloodTip = transform.root.Find("GamePanel/Center/AwardTips/BloodTip").GetComponent<UISprite>();
        damageTip = transform.root.Find("GamePanel/Center/AwardTips/DamageTip").GetComponent<UISprite>();
        rpgTip = transform.root.Find("GamePanel/Center/AwardTips/RPGTip").GetComponent<UISprite>();

        angerBG = transform.Find("WujinKuang/WujinAnger").GetComponent<UISprite>();
        fire = transform.Find("WujinKuang/WujinAnger/wujinNuqi").gameObject;
        useQiliu = transform.Find("wujinQiliu").GetComponent<UISprite>();
        angerTextNum = transform.Find("WujinKuang/WujinAnger/WujinAngerNum").GetComponent<UILabel>();
        angerTextNum.enabled = false;

        angerWidget = transform.Find("Tips/angerTip").GetComponent<UIWidget>();
        angerTipDaWen = transform.Find("Tips/angerTip/anger").GetComponent<UISprite>();
        angerTipBG = transform.Find("Tips/angerTip/bg").GetComponent<UISprite>();

        nuqi = transform.Find("shootNuqi").gameObject;

        // isWujinOver is read only here in Awake for the wave panel, top item and TopRight;
        // ShowMoney re-checks it every frame.
        wujinWave.SetActive(!gl.isWujinOver);

        moneyParent = transform.Find("wujinMoney").gameObject;
        getMoney = transform.Find("getMoney").GetComponent<UISprite>();
        getMoneyNum = transform.Find("getMoney/moneyNum").GetComponent<UILabel>();

        // Hidden until ShowMoney gets a refresh flag.
        getMoney.gameObject.SetActive(false);

        topRight = transform.root.Find("GamePanel/TopRight").gameObject;

        topItem = transform.Find("topItem").gameObject;

        topRight.gameObject.SetActive(!gl.isWujinOver);
        topItem.gameObject.SetActive(!gl.isWujinOver);
    }

    /// <summary>
    /// stGetIcom1 adds one to stIconSpNum. stGetIcom2 heals 30% of max health, clamped: with max
    /// 100 and current 80, health goes to 110 and is clamped to 100. Each flag is cleared so the
    /// effect applies once.
    /// </summary>
    private void GetReward()
    {
        if (gl.stGetIcom1)
        {
            gl.stIconSpNum++;
            gl.stGetIcom1 = false;

            if (AudioManger.Instance != null)
                AudioManger.Instance.PlayGeneAudio(gameObject, AudioCfg.UISound.BoostKey, false, false, 1);
        }

        if (gl.stGetIcom2)
        {
            gl.stBloodCur += 0.3f * gl.stBloodMax;

            if (gl.stBloodCur >= gl.stBloodMax)
                gl.stBloodCur = gl.stBloodMax;

            gl.stGetIcom2 = false;

            if (AudioManger.Instance != null)
                AudioManger.Instance.PlayGeneAudio(gameObject, AudioCfg.UISound.BoostKey, false, false, 1);
        }
    }
    private void ShowAnger()
    {
        if (gl.stAngeringIsWork != true)
        {
            // Rises 0.01 per frame but is clamped to stAnger/10, so stAnger 5 caps the gauge at
            // half (50 frames from empty). A lower stAnger pulls the fill down at once.
            angerBG.fillAmount += 0.01f;
            float end = gl.stAnger / 10f;
            if (angerBG.fillAmount >= end)
                angerBG.fillAmount = end;
        }
        else
        {
            // During rage, stAnger is zeroed every frame so it cannot build up. The fill drains by
            // deltaTime/10, which takes 10 seconds from full and matches StartAnger(10).
            gl.stAnger = 0;
            angerBG.fillAmount -= Time.deltaTime / 10f;
            if (angerBG.fillAmount <= 0)
            {
                angerBG.fillAmount = 0;
                gl.stAngeringIsWork = false;
            }
        }

        // Exact equality only works because the clamp above sets the fill to exactly stAnger/10,
        // which is 1 when stAnger is 10. The 0.01 steps alone would not land on 1.
        if (angerBG.fillAmount == 1)
        {
            // From the next frame on, the drain branch above runs instead of filling.
            gl.stAngeringIsWork = true;
            isShowAngerTips = true;
            if (!isShowAnger)
            {
                StartCoroutine(StartAnger(10));
                glFuncion.PlayJumpNumFun(transform.Find("WujinKuang").gameObject, true, AudioCfg.EventSount.NuqiKey, false);
                isShowAnger = true;
            }

            angerBG.spriteName = "怒气满";
            fire.SetActive(true);
        }
        else if (angerBG.fillAmount == 0)
        {
            // Clearing isShowAnger lets the next full gauge start a new rage.
            isShowAnger = false;
            angerBG.spriteName = "75%以下";
            fire.SetActive(false);
        }

        if (isShowAngerTips == true)
        {
            angerWidget.gameObject.SetActive(true);
            // Alpha is reset to 1 and the tweens restart so that the tip replays even if its
            // previous fade has finished.
            angerWidget.GetComponent<UIWidget>().alpha = 1;
            angerWidget.GetComponent<TweenAlpha>().ResetToBeginning();
            angerWidget.GetComponent<TweenAlpha>().PlayForward();

            angerTipDaWen.GetComponent<TweenScale>().ResetToBeginning();
            angerTipDaWen.GetComponent<TweenScale>().PlayForward();

            angerTipBG.GetComponent<TweenWidth>().ResetToBeginning();
            angerTipBG.GetComponent<TweenWidth>().PlayForward();

            isShowAngerTips = false;
        }
    }
    /// <summary>
    /// Runs only after the run has ended. gl_isRefreshMoney shows the pickup popup with the amount
    /// for the earn kind, and stMoneyIsChange adds that amount to both Charge.m_coinNums and
    /// stWujinMoneyNum. The two flags are handled independently; an unknown kind changes neither
    /// the text nor the coins.
    /// </summary>
    private void ShowMoney()
    {
        if (gl.isWujinOver)
        {
            if (gl.gl_isRefreshMoney)
            {
                getMoney.gameObject.SetActive(true);
                getMoney.GetComponent<TweenAlpha>().ResetToBeginning();
                getMoney.GetComponent<TweenAlpha>().PlayForward();
                getMoney.GetComponent<TweenScale>().ResetToBeginning();
                getMoney.GetComponent<TweenScale>().PlayForward();

                if (gl.gl_earnMoneyKind == 11)
                {
                    getMoneyNum.text = "" + noUpMoneyKey;
                }
                if (gl.gl_earnMoneyKind == 12)
                {
                    getMoneyNum.text = "" + hupMoneyKey;
                }
                if (gl.gl_earnMoneyKind == 13)
                {
                    getMoneyNum.text = "" + boostMoneyKey;
                }

                gl.gl_isRefreshMoney = false;
            }

            moneyParent.SetActive(true);

            if (gl.stMoneyIsChange)
            {
                moneyParent.GetComponent<TweenScale>().ResetToBeginning();
                moneyParent.GetComponent<TweenScale>().PlayForward();
                gl.stMoneyIsChange = false;
                if (gl.gl_earnMoneyKind == 11)
                {
                    Charge.m_coinNums += noUpMoneyKey;
                    gl.stWujinMoneyNum += noUpMoneyKey;
                }
                else if (gl.gl_earnMoneyKind == 12)
                {
                    Charge.m_coinNums += hupMoneyKey;
                    gl.stWujinMoneyNum += hupMoneyKey;
                }
                else if (gl.gl_earnMoneyKind == 13)
                {
                    Charge.m_coinNums += boostMoneyKey;
                    gl.stWujinMoneyNum += boostMoneyKey;
                }
            }
           
        }
        else
        {
            moneyParent.SetActive(false);
        }
    }


    private void ShowOther()
    {
        // Same wave formula the results screen uses before the run ends.
        waveNum.text = "第" + (gl.stWujinKillerNumMin + (gl.stWujinWaveCur - 1) * gl.stMeetKillerOne) + "波";

        moneyNum.text = gl.stWujinMoneyNum.ToString();

        binggoNum.text = gl.stKillNum.ToString();
        multkillNum.text = gl.stKillMultipleNum.ToString();
        score.text = gl.stWujinKillerNumCur.ToString();

        buff.enabled = gl.isWujinBuff;
    }

    private void ShowAngering()
    {
        ShowQiliu();

        nuqi.SetActive(gl.isAngering);
    }

    private void ShowTips()
    {
        // Each tip resets both tweens before playing, then clears its flag so it plays once per
        // trigger.
        if (gl.isBuJiao)
        {
            damageTip.gameObject.SetActive(true);
            damageTip.GetComponent<TweenScale>().ResetToBeginning();
            damageTip.GetComponent<TweenAlpha>().ResetToBeginning();
            damageTip.GetComponent<TweenScale>().PlayForward();
            damageTip.GetComponent<TweenAlpha>().PlayForward();
            gl.isBuJiao = false;
        }

        if (gl.isNuQiBuJiao)
        {
            rpgTip.gameObject.SetActive(true);
            rpgTip.GetComponent<TweenScale>().ResetToBeginning();
            rpgTip.GetComponent<TweenAlpha>().ResetToBeginning();
            rpgTip.GetComponent<TweenScale>().PlayForward();
            rpgTip.GetComponent<TweenAlpha>().PlayForward();
            gl.isNuQiBuJiao = false;
        }

        if (gl.isBloodBuJiao)
        {
            bloodTip.gameObject.SetActive(true);
            bloodTip.GetComponent<TweenScale>().ResetToBeginning();
            bloodTip.GetComponent<TweenAlpha>().ResetToBeginning();
            bloodTip.GetComponent<TweenScale>().PlayForward();
            bloodTip.GetComponent<TweenAlpha>().PlayForward();
            gl.isBloodBuJiao = false;
        }      
    }

    private void ShowQiliu()
    {
        useQiliu.enabled = gl.isAngering;
        if (!gl.isAngering)
            return;

        fireSpeed += Time.deltaTime * 8;

        // (int)fireSpeed % 4 + 1 cycles through frames 1 to 4 at 8 frames per second. For example,
        // fireSpeed 5.3 gives qiliu2.
        useQiliu.spriteName = "qiliu" + ((int)fireSpeed % 4 + 1);
    }

    /// <summary>
    /// WaitForSeconds uses scaled time. Afterwards it stops the jump effect that ShowAnger started
    /// with true on WujinKuang.
    /// </summary>
    IEnumerator StartAnger(float time)
    {
        gl.isAngering = true;
        yield return new WaitForSeconds(time);
        gl.isAngering = false;
        glFuncion.PlayJumpNumFun(transform.Find("WujinKuang").gameObject, false);
    }
}
