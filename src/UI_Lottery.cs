/*
 * Runs a two-machine prize draw screen where players spend coins or energy on a single draw or a
 * ten-draw. Each roll picks a tier key by weighted chance, then an item from that tier's list,
 * then one of three counts, and adds the result to the player. Button clicks and the BoomAgain
 * event enter through the four draw handlers. These charge the cost, call the shared roll
 * routines, play a movie and dispatch ShowBoomAward with either the single result or the batch
 * collected in probilityProp. The draw tables are loaded in Awake before any roll, and Update
 * refreshes the free-draw cooldown and cost labels every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_Lottery : MonoBehaviour {
    /// <summary>
    /// 1coin、2cointen、3energy、4energyten
    /// </summary>
    public enum BoomType {
        /// <summary>
        /// These values are the type codes sent with ShowBoomAward and read back by
        /// BoomAgainWatcher. The ten-draw handlers send 2 and 4 as literals, so those must change
        /// together with this enum.
        /// </summary>
        coin =  1,
        cointen =  2,
        energy =  3,
        energyten =  4,
    }
    //路径
    private GameObject bangbangOne;
    private GameObject bangbangTen;
    private GameObject energyOne;
    private GameObject energyTen;
    /// <summary>
    /// Seconds of cooldown after a free coin draw; ShowTime counts it down and restores it to 600
    /// when it runs out.
    /// </summary>
    private float bangbangTime = 600;

    /// <summary>
    /// Free coin draws left today; being static it is shared by every instance, and ChangeDay
    /// refills it to 3.
    /// </summary>
    public static int BangBangNum = 3;

    private UILabel moneyTimeLeft;
    //判断是否是第一次砸单个明星点时间
    private bool isFirstOneMin = true;
    //保存几率生成的道具——单个
    private PropData boomProp;

    private UITexture bombMachineEnergy;
    private GameObject machineEnergyMask;

    //是否处于金钱十连抽中
    private bool isExtraOne;
    //是否处于能量十连抽中
    private bool isExtraOneEnergy;

    /// <summary>
    /// Counters start at 1. probabilityCoin and probabilityEnergy hold the tier key last rolled,
    /// while the ...Ten counters choose which rate table the next roll uses.
    /// </summary>
    private int probabilityCoin = 1;
    private int probabilityCoinTen = 1;
    private int probabilityEnergy = 1;
    private int probabilityEnergyTen = 1;
    //得到的十个几率道具——10个(用于10个道具显示)
    private List<PropData> probilityProp = new List<PropData>();
    /// <summary>
    /// Popup component attached at runtime in FindObj.
    /// </summary>
    private ShopBoomPop awardPop;


    //花费資訊
    public static int coinOneCost = 8000;
    public static int coinTenCost = 70000;
    public static int energyOneCost = 2000;
    public static int energyTenCost = 18000;

    private UITexture bombMachine;
    private GameObject machineMask;

    //moneylottery资讯
    private UISprite bangbangOneMoney;
    private UISprite bangbangTenMoney;
    private UILabel bangOneCoinCost;
    private UILabel bangTenCoinCost;
    //energylottery资讯
    private UISprite energyOneEnergy;
    private UISprite energyTenEnergy;
    private UILabel bangOneEnergyCost;
    private UILabel bangTenEnergyCost;
    private GameObject exitBtn;
    private UISprite bar1;
    private UISprite bar2;
    private UISprite bar3;
    private UISprite ui_Annoce_bg;

    /// <summary>
    /// The tables are loaded first because every roll indexes CoinBoomManager and EnergyBoomManager
    /// dictionaries. The three listeners registered here are removed in OnDestroy so the event
    /// manager keeps no handler of a destroyed panel.
    /// </summary>
    void Awake() {
        FindObj();
        CoinBoomManager.LoadInfo();
        CoinBoomManager.LoadInfoEx();
        EnergyBoomManager.LoadInfo();
        EnergyBoomManager.LoadInfoEx();
        EventManager.GetInstance().addEvent(EventKey.BoomAgain, BoomAgainWatcher);
        EventManager.GetInstance().addEvent(EventKey.GuiderLotteryBoom, GuiderBoom);
        EventManager.GetInstance().addEvent(EventKey.GuiderLotteryClose, GuiderClose);
    }
    void OnDestroy() {
        EventManager.GetInstance().removeEvent(EventKey.BoomAgain, BoomAgainWatcher);
        EventManager.GetInstance().removeEvent(EventKey.GuiderLotteryBoom,GuiderBoom);
        EventManager.GetInstance().removeEvent(EventKey.GuiderLotteryClose, GuiderClose);
    }
    /// <summary>
    /// ShowTime advances the free-draw cooldown by Time.deltaTime, so it has to run once per frame.
    /// </summary>
    void Update() {
        ShowTime();
        ShowCharge();
        //测试用
        if (Input.GetKeyDown(KeyCode.A)) {
            // A and S call the same handlers as clicking the machine masks; neither handler uses
            // its sender, so null is fine.
            ChooseEnergy(null);
        }
        if (Input.GetKeyDown(KeyCode.S)) {
            ChooseMoney(null);
        }
    }
    void FindObj() {
        // The popup is switched on before AddComponent so the new component's Awake runs at once,
        // since Unity delays Awake on an inactive object; it is then hidden again.
        GameObject go = this.transform.Find("AwardPop").gameObject;
        go.SetActive(true);
        awardPop = go.AddComponent<ShopBoomPop>();
        go.SetActive(false);
        bangbangOne = transform.Find("moneyBG/oneBt").gameObject;
        bangbangTen = transform.Find("moneyBG/tenBt").gameObject;
        energyOne = transform.Find("energyBG/oneBt").gameObject;
        energyTen = transform.Find("energyBG/tenBt").gameObject;
        moneyTimeLeft = transform.Find("moneyBG/timeLeft").GetComponent<UILabel>();
        // The draw handlers treat a non-null sender as a real click that charges, plays the movie
        // and sends the award event.
        UIEventListener.Get(bangbangOne).onClick = GetCoinPropOne;
        UIEventListener.Get(bangbangTen).onClick = GetCoinPropTen;
        UIEventListener.Get(energyOne).onClick = GetEnergyPropOne;
        UIEventListener.Get(energyTen).onClick = GetEnergyPropTen;
        bombMachineEnergy = transform.Find("energyBG").GetComponent<UITexture>();
        bombMachine = transform.Find("moneyBG").GetComponent<UITexture>();

        machineEnergyMask = transform.Find("energyBG/energyBGMask").gameObject;
        machineMask = transform.Find("moneyBG/moneyBGMask").gameObject;

        bangbangOneMoney = transform.Find("moneyBG/oneBt/money").GetComponent<UISprite>();
        bangbangTenMoney = transform.Find("moneyBG/tenBt/money").GetComponent<UISprite>();
        bangOneCoinCost = transform.Find("moneyBG/oneBt/oneNeed").GetComponent<UILabel>();
        bangTenCoinCost = transform.Find("moneyBG/tenBt/tenNeed").GetComponent<UILabel>();
        energyOneEnergy = transform.Find("energyBG/oneBt/energy").GetComponent<UISprite>();
        energyTenEnergy = transform.Find("energyBG/tenBt/energy").GetComponent<UISprite>();
        bangOneEnergyCost = transform.Find("energyBG/oneBt/oneNeed").GetComponent<UILabel>();
        bangTenEnergyCost = transform.Find("energyBG/tenBt/tenNeed").GetComponent<UILabel>();
        exitBtn = transform.Find("exit").gameObject;
        // Clicking a machine's mask brings that machine to the front.
        UIEventListener.Get(machineEnergyMask).onClick = ChooseEnergy;
        UIEventListener.Get(machineMask).onClick = ChooseMoney;
        UIEventListener.Get(exitBtn).onClick = ClosePanel;

        bar1 = transform.Find("energyBG/bar1").GetComponent<UISprite>();
        bar2 = transform.Find("energyBG/bar2").GetComponent<UISprite>();
        bar3 = transform.Find("energyBG/bar3").GetComponent<UISprite>();
        ui_Annoce_bg = transform.Find("energyBG/bar4").GetComponent<UISprite>();
    }
    //开始抽奖界面效果
    void ChooseEnergy(GameObject go) {
        // The forward tweens together with depths of money 10 and energy 20 bring the energy
        // machine forward; ChooseMoney plays the same tweens in reverse and swaps the depths. The
        // depth change waits 0.1 seconds in ShowAdjustDepth.
        bombMachine.GetComponent<TweenPosition>().PlayForward();
        bombMachine.GetComponent<TweenScale>().PlayForward();
        bombMachineEnergy.GetComponent<TweenPosition>().PlayForward();
        bombMachineEnergy.GetComponent<TweenScale>().PlayForward();

        machineMask.GetComponent<TweenAlpha>().PlayForward();
        machineEnergyMask.GetComponent<TweenAlpha>().PlayForward();
        StartCoroutine(ShowAdjustDepth(0.1f, 10, 20));
    }

    void ChooseMoney(GameObject go) {
        bombMachine.GetComponent<TweenPosition>().PlayReverse();
        bombMachine.GetComponent<TweenScale>().PlayReverse();
        bombMachineEnergy.GetComponent<TweenPosition>().PlayReverse();
        bombMachineEnergy.GetComponent<TweenScale>().PlayReverse();

        machineMask.GetComponent<TweenAlpha>().PlayReverse();
        machineEnergyMask.GetComponent<TweenAlpha>().PlayReverse();

        StartCoroutine(ShowAdjustDepth(0.1f, 20,10));
    }
    /// <summary>
    /// 出现时面板前后效果
    /// </summary>
    /// <param name="t"></param>
    /// <param name="before"></param>
    /// <param name="after"></param>
    /// <returns></returns>
    IEnumerator ShowAdjustDepth(float t, int before, int after) {
        // Each machine is layered from its base: background at base, buttons at base + 1, labels
        // and icons at base + 2, mask at base + 5. With before = 10 and after = 20, the money mask
        // sits at 15, still under the energy background at 20, so the higher base draws in front
        // in NGUI.
        yield return new WaitForSeconds(t);
        bombMachine.depth = before;
        moneyTimeLeft.depth = before + 2;
        bangOneCoinCost.depth = before + 2;
        bangTenCoinCost.depth = before + 2;
        bangbangTenMoney.depth = before + 2;
        bangbangOneMoney.depth = before + 2;
        bangbangOne.GetComponent<UISprite>().depth = before + 1;
        bangbangTen.GetComponent<UISprite>().depth = before + 1;
        machineMask.GetComponent<UITexture>().depth = before + 5;

        bombMachineEnergy.depth = after;
        ui_Annoce_bg.depth = after + 2;
        bangTenEnergyCost.depth = after + 2;
        bangOneEnergyCost.depth = after + 2;
        energyTenEnergy.depth = after + 2;
        energyOneEnergy.depth = after + 2;
        bar1.depth = after + 2;
        bar2.depth = after + 2;
        bar3.depth = after + 2;
        energyOne.GetComponent<UISprite>().depth = after + 1;
        energyTen.GetComponent<UISprite>().depth = after + 1;
        machineEnergyMask.GetComponent<UITexture>().depth = after + 5;
    }
    //关闭抽奖界面
    void ClosePanel(GameObject go) {
        // When the directory view is open, the model camera is shown again after the rotation
        // tween's duration, the flag is cleared and ArsenalDirClose is sent.
        if (ArsenalEditor.showingDir) {
            PlanTool.InstanceEX.AddTimeTask("ShowModelCameruilottery", bombMachineEnergy.GetComponent<TweenRotation>().duration, ShowModelCamer, null, 1);
            ArsenalEditor.showingDir = false;
            EventManager.GetInstance().dispath(EventKey.ArsenalDirClose, null, 0);
        }
        // The handler list is cleared before RealClose is added so repeated closes do not stack
        // handlers. The panel is deactivated only when the energy machine's reverse rotation
        // finishes.
        bombMachineEnergy.GetComponent<TweenRotation>().onFinished.Clear();
        bombMachine.GetComponent<TweenRotation>().PlayReverse();
        bombMachineEnergy.GetComponent<TweenRotation>().PlayReverse();
        bombMachineEnergy.GetComponent<TweenRotation>().onFinished.Add(new EventDelegate(RealClose));
        GuiderArsenal();
    }
    void ShowModelCamer(System.Object obj) {
        EventManager.GetInstance().dispath(EventKey.ShowModelCamera,true,0);
    }
    void RealClose() {
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// 免费抽奖点再次获得的监听
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="type"></param>
    private void BoomAgainWatcher(System.Object obj, int type) {
        // Type codes follow BoomType. The real button objects are passed so each call takes the
        // full click path: free or paid draw, movie and award event.
        switch (type) {
            case 1:
                GetCoinPropOne(bangbangOne);
                break;

            case 2:
                GetCoinPropTen(bangbangTen);
                break;

            case 3:
                GetEnergyPropOne(energyOne);
                break;

            case 4:
                GetEnergyPropTen(energyTen);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// 更新花费文本
    /// </summary>
    void ShowCharge() {
        bangOneCoinCost.text = "" + coinOneCost;
        bangTenCoinCost.text = "" + coinTenCost;
        bangOneEnergyCost.text = "" + energyOneCost;
        bangTenEnergyCost.text = "" + energyTenCost;
    }
    /// <summary>
    /// 免费抽奖点的倒计时
    /// </summary>
    void ShowTime() {
        // There are three states: no free draws left; a free draw ready (isFirstOneMin true),
        // shown as n/3; or cooling down. After a free draw the flag is false and bangbangTime
        // drops each frame. When it reaches 0 the flag is set again and the timer reset to 600, so
        // one free draw opens every 600 seconds while BangBangNum is above 0.
        if (BangBangNum > 0) {
            if (!isFirstOneMin) {
                bangbangTime -= Time.deltaTime;
                moneyTimeLeft.text = "倒计时 " + TimeTool.Time2Normal((int)bangbangTime);
                if (bangbangTime <= 0) {
                    isFirstOneMin = true;
                    bangbangTime = 600;
                }
            } else {
                moneyTimeLeft.text = "今日免费: " + BangBangNum + "/3";
            }
        } else {
            moneyTimeLeft.text = "今日免费次数已用完";
        }
    }

    /// <summary>
    /// Refills free draws to 3 and leaves the running cooldown and isFirstOneMin as they are.
    /// </summary>
    public static void ChangeDay() {
        BangBangNum = 3;
    }
    /// <summary>
    /// 给明星点处理用的，先锁定ui，后dialog
    /// </summary>
    void PlayMovie() {
        // Input is locked for 0.5 seconds through LockBtnClick before the movie starts;
        // CancelOnInput lets the player skip the movie with a touch.
        LockBtnClick();
        Handheld.PlayFullScreenMovie("Lottery.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
    }
    /// <summary>
    /// 免费抽奖点和付费
    /// </summary>
    void GetCoinPropOne(GameObject go) {
        // A null sender marks a roll inside a ten-draw. It only rolls and records the item, with
        // no charge, movie or event, because GetCoinPropTen charges once and shows all results
        // together.
        if (go == null) {
            GetCoinProp();
            return;
        }
        //新手引导处理
        if (GuiderManager.StepCheck(60,1,1)) {
            GuiderManager.CheckCurrentStep = 60;
        }
        // A free draw is used only when one remains and the cooldown is over; otherwise the coin
        // cost is charged.
        if (BangBangNum > 0 && isFirstOneMin) {
            //如果还有免费次数
            GetCoinProp();
            //取消时间倒计时限制 只能先领完再使用时间了
            isFirstOneMin = false;
            BangBangNum--;
        } else {
            if (Charge.coin >= coinOneCost) {
                Charge.coin -= coinOneCost;
                GetCoinProp();
            } else {
                // When coins are short, a dialog shows the shortfall as a count of item 10201. For
                // example, 5000 coins against a cost of 8000 shows 3000.
                PropData pd = new PropData(10201, coinOneCost - Charge.coin);
                ComDialog.GetInstance().ShowProp(pd);
                return;
            }
        }
        PlayMovie();
        // boomProp holds the item the last GetCoinProp call recorded.
        EventManager.GetInstance().dispath(EventKey.ShowBoomAward, boomProp, (int)BoomType.coin);
    }
    void GetCoinProp() {
        // The counter picks the rate table: below 10 uses firstRate, 10 to 19 secondRate, 20 to 29
        // thirdRate, and 30 or more firstRate again. Starting at 1, a ten-draw with no tier 3
        // result rolls nine times at counts 1 to 9 and leaves the counter at 10, so the next
        // ten-draw starts on secondRate.
        if (probabilityCoinTen < 10) {
            //如果抽奖次数小于10，走第一次几率
            probabilityCoin = RandomType(CoinBoomManager.firstRate);
        }
        if (probabilityCoinTen >= 10 && probabilityCoinTen < 20) {
            //如果抽奖次数在11到20,走第二次几率
            probabilityCoin = RandomType(CoinBoomManager.secondRate);
        }
        if (probabilityCoinTen >= 20 && probabilityCoinTen < 30) {
            //如果抽奖次数在21到30,走第三次几率
            probabilityCoin = RandomType(CoinBoomManager.thirdRate);
        }
        if (probabilityCoinTen >= 30) {
            //如果抽奖次数大于30,走第一次几率
            probabilityCoin = RandomType(CoinBoomManager.firstRate);
        }
        // The counter moves only while isExtraOne is set, that is during a ten-draw, and a tier 3
        // result puts it back to 1.
        if (isExtraOne) {
            //如果是10连
            if (probabilityCoin != 3) {//如果几率抽在神秘道具上，那么就不计数了
                probabilityCoinTen++;
            } else {
                probabilityCoinTen = 1;
            }
        }
        // A key missing from boomDict, or a tier list whose weights never pass the roll, ends the
        // draw with a logged error and nothing added.
        if (!CoinBoomManager.boomDict.ContainsKey(probabilityCoin)) {
            Debug.LogError("random type rate error!!");
            return;
        }
        List<CoinBoom> list = CoinBoomManager.boomDict[probabilityCoin];
        CoinBoom cb = RandomOneCoinProp(list);
        if (cb == null) {
            Debug.LogError("random prop rate error!!");
            return;
        }
        // Each result goes to the player at once, becomes boomProp and is appended to
        // probilityProp for the ten-draw popup.
        PropData pd = new PropData();
        // During tutorial step 60 the result is forced to one of item 10301.
        if (GuiderManager.StepCheck(60, 0, 0)) {
            pd.id = 10301;
            pd.num = 1;
        } else {
            pd.id = cb.propId;
            pd.num = RandomCoinNum(cb);
        }
        PropData.AddToPlayer(pd.id, pd.num);
        boomProp = pd;
        probilityProp.Add(pd);
        Debug.Log("prop id==="+cb.propId+"     num==="+RandomCoinNum(cb));
    }
    /// <summary>
    /// 砸十下金钱点
    /// </summary>
    void GetCoinPropTen(GameObject go) {
        // Ten results are nine ordinary rolls with isExtraOne set, so the counter advances, plus
        // one roll from the extra table. probilityProp is cleared first so the popup gets only
        // this batch, and the whole list is sent with type 2.
        if (Charge.coin >= coinTenCost) {
            Charge.coin -= coinTenCost;
            probilityProp.Clear();
            isExtraOne = true;
            for (int i = 0; i < 9; i++) {
                GetCoinPropOne(null);
            }
            GetCoinPropEX();
            PlayMovie();
            EventManager.GetInstance().dispath(EventKey.ShowBoomAward, probilityProp, 2);
        } else {
            PropData pd = new PropData(10201, coinTenCost - Charge.coin);
            ComDialog.GetInstance().ShowProp(pd);
        }
    }
    /// <summary>
    /// 获取保底
    /// </summary>
    void GetCoinPropEX() {
        // Clearing isExtraOne here means single coin draws made after the ten-draw leave the
        // counter alone.
        isExtraOne = false;
        // Uses the same two-stage pick as normal draws: RandomType chooses a key from extraRate,
        // RandomCoinPropEx chooses an entry in that key's list, then one of its three counts is
        // taken.
        int boo = RandomType(CoinBoomManager.extraRate);
        if (!CoinBoomManager.extraDict.ContainsKey(boo)) {
            Debug.LogError("random type rate error!!");
            return;
        }
        //通过随机到的几率，在几率表中取出用来再次随机抽取的集合
        List<CoinBoomExtra> listPro = CoinBoomManager.extraDict[boo];
        CoinBoomExtra randomPro = RandomCoinPropEx(listPro);
        if (randomPro == null) {
            Debug.LogError("random prop rate error!!");
            return;
        }
        PropData pd = new PropData();
        pd.id = randomPro.propId;
        pd.num = RandomCoinNumEX(randomPro);
        //加到玩家身上
        PropData.AddToPlayer(pd.id, pd.num);
        probilityProp.Add(pd);
    }

    /// <summary>
    /// 十连抽点砸能量球
    /// </summary>
    void GetEnergyPropTen(GameObject go) {
        // Mirrors GetCoinPropTen with energy: one charge, nine rolls with isExtraOneEnergy set,
        // one extra-table roll, and the list sent with type 4. A shortfall is shown as a count of
        // item 10202.
        if (Charge.energy >= energyTenCost) {
            Charge.energy -= energyTenCost;
            probilityProp.Clear();
            isExtraOneEnergy = true;
            for (int i = 0; i < 9; i++) {
                GetEnergyPropOne(null);
            }
            GetEnergyPropEX();
            PlayMovie();
            EventManager.GetInstance().dispath(EventKey.ShowBoomAward, probilityProp, 4);
        } else {
            PropData pd = new PropData(10202, energyTenCost - Charge.energy);
            ComDialog.GetInstance().ShowProp(pd);
        }
    }
    /// <summary>
    /// 逻辑处理
    /// </summary>
    void GetEnergyProp() {
        // Tier choice follows GetCoinProp with its own counter and reads CoinBoomManager's three
        // rate tables. The chosen key then indexes EnergyBoomManager.boomDict.
        if (probabilityEnergyTen < 10) {
            //如果抽奖次数小于10，走第一次几率
            probabilityEnergy = RandomType(CoinBoomManager.firstRate);
        }
        if (probabilityEnergyTen >= 10 && probabilityEnergyTen < 20) {
            //如果抽奖次数在11到20,走第二次几率
            probabilityEnergy = RandomType(CoinBoomManager.secondRate);
        }
        if (probabilityEnergyTen >= 20 && probabilityEnergyTen < 30) {
            //如果抽奖次数在21到30,走第三次几率
            probabilityEnergy = RandomType(CoinBoomManager.thirdRate);
        }
        if (probabilityEnergyTen >= 30) {
            //如果抽奖次数大于30,走第一次几率
            probabilityEnergy = RandomType(CoinBoomManager.firstRate);
        }
        if (isExtraOneEnergy) {
            //如果是10连
            if (probabilityEnergy != 3) {//如果几率抽在神秘道具上，那么就不计数了
                probabilityEnergyTen++;
            } else {
                probabilityEnergyTen = 1;
            }
        }
        int boo = RandomType(EnergyBoomManager.typeRate);
        if (!EnergyBoomManager.boomDict.ContainsKey(probabilityEnergy)) {
            Debug.LogError("random type rate error!!");
            return;
        }
        List<EnergyBoom> list = EnergyBoomManager.boomDict[probabilityEnergy];
        EnergyBoom eb = RandomOneEnergyProp(list);
        if (eb == null) {
            Debug.LogError("random prop rate error!!");
            return;
        }
        PropData pd = new PropData();
        pd.id = eb.propId;
        pd.num = RandomEnergyNum(eb);

        PropData.AddToPlayer(pd.id, pd.num);
        boomProp = pd;
        probilityProp.Add(pd);
    }

    /// <summary>
    /// Energy draws have no free allowance. As in GetCoinPropOne, a null sender is a roll inside a
    /// ten-draw; here the award event is sent before PlayMovie.
    /// </summary>
    void GetEnergyPropOne(GameObject go) {
        if (go == null) {
            GetEnergyProp();
            return;

        }
        if (Charge.energy >= energyOneCost) {
            Charge.energy -= energyOneCost;
            GetEnergyProp();
            EventManager.GetInstance().dispath(EventKey.ShowBoomAward, boomProp, (int)BoomType.energy);
            PlayMovie();
        } else {
            PropData pd = new PropData(10202, energyOneCost - Charge.energy);
            ComDialog.GetInstance().ShowProp(pd);
        }

    }
    /// <summary>
    /// 砸十下能量点保底
    /// </summary>
    void GetEnergyPropEX() {
        // Clears isExtraOneEnergy so later single energy draws leave probabilityEnergyTen alone,
        // then rolls from EnergyBoomManager's extra tables.
        isExtraOneEnergy = false;
        int boo = RandomType(EnergyBoomManager.extraRate);
        if (!EnergyBoomManager.extraDict.ContainsKey(boo)) {
            Debug.LogError("random type rate error!!");
            return;
        }
        //通过随机到的几率，在几率表中取出用来再次随机抽取的集合
        List<EnergyBoomExtra> listPro = EnergyBoomManager.extraDict[boo];
        EnergyBoomExtra randomPro = RandomEnergyPropEx(listPro);
        if (randomPro == null) {
            Debug.LogError("random prop rate error!!");
            return;
        }
        PropData pd = new PropData();
        pd.id = randomPro.propId;
        pd.num = RandomEnergyNumEX(randomPro);
        //加到玩家身上
        PropData.AddToPlayer(pd.id, pd.num);
        probilityProp.Add(pd);
        Debug.Log("propEX id==="+randomPro.propId + "     numEX===" + RandomEnergyNumEX(randomPro));
    }


    #region 几率——随机到提示框COIN
    /// <summary>
    /// 获取几率或取到的道具去对应不同的提示框显示方式<random，coinBoomInfo>
    /// </summary>
    public int RandomType(Dictionary<int, float> rate) {
        // The roll is an integer from 1 to 99 (Range excludes 100) divided by 100, giving 0.01 to
        // 0.99. Weights are summed in the order the dictionary yields its keys, and the first key
        // whose running sum exceeds the roll wins. With weights {1: 0.5, 2: 0.3, 3: 0.2} and roll
        // 0.62, the sum goes 0.5, then 0.8 > 0.62, giving key 2. If the sum never exceeds the
        // roll, key 1 is returned.
        float rnd = UnityEngine.Random.Range(1, 100) / 100f;
        float numAll = 0;
        foreach (int key in rate.Keys) {
            numAll += rate[key];
            if (rnd < numAll) {
                return key;
            }
        }
        return 1;
    }
    /// <summary>
    /// 得到单个几率道具
    /// </summary>
    public CoinBoom RandomOneCoinProp(List<CoinBoom> list) {
        // Same cumulative pick over the list in index order using each entry's randomNum. Returns
        // null when the running sum never passes the roll, which callers log as an error.
        float rnd = UnityEngine.Random.Range(1, 100) / 100f;
        float rateNum = 0;
        for (int i = 0; i < list.Count; i++) {
            rateNum += list[i].randomNum;
            if (rnd < rateNum) {
                return list[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 得到额外道具
    /// </summary>
    public CoinBoomExtra RandomCoinPropEx(List<CoinBoomExtra> list) {
        // Same cumulative pick as RandomOneCoinProp, over the extra-table entries.
        float rnd = UnityEngine.Random.Range(1, 100) / 100f;
        float rateNum = 0;
        for (int i = 0; i < list.Count; i++) {
            rateNum += list[i].randomNum;
            if (rnd < rateNum) {
                return list[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 获取几率随机到的道具对应的数量
    /// </summary>
    /// <param name="boom"></param>
    /// <returns></returns>
    int RandomCoinNum(CoinBoom boom) {
        // Each of the three counts has an equal chance, since integer Range(0, 3) gives 0, 1 or 2.
        int[] num = new int[3] { boom.NumA, boom.NumB, boom.NumC };
        int rnd = UnityEngine.Random.Range(0, 3);
        return num[rnd];
    }
    /// <summary>
    /// 获取几率随机到的保底道具对应的数量
    /// </summary>
    /// <param name="boomEx"></param>
    /// <returns></returns>
    int RandomCoinNumEX(CoinBoomExtra boomEx) {
        // Same equal three-way pick, using the extra entry's numA to numC.
        int[] num = new int[3] { boomEx.numA, boomEx.numB, boomEx.numC };
        int rnd = UnityEngine.Random.Range(0, 3);
        return num[rnd];
    }
    #endregion
    /// <summary>
    /// 得到单个几率道具
    /// </summary>
    public EnergyBoom RandomOneEnergyProp(List<EnergyBoom> list) {
        // Energy version of the cumulative pick; returns null when the weights never pass the
        // roll.
        float rnd = UnityEngine.Random.Range(1, 100) / 100f;
        float rateNum = 0;
        for (int i = 0; i < list.Count; i++) {
            rateNum += list[i].randomNum;
            if (rnd < rateNum) {
                return list[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 得到额外道具
    /// </summary>
    public EnergyBoomExtra RandomEnergyPropEx(List<EnergyBoomExtra> list) {
        float rnd = UnityEngine.Random.Range(1, 100) / 100f;
        float rateNum = 0;
        for (int i = 0; i < list.Count; i++) {
            rateNum += list[i].randomNum;
            if (rnd < rateNum) {
                return list[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Equal chance among NumA, NumB and NumC.
    /// </summary>
    int RandomEnergyNum(EnergyBoom boom) {
        int[] num = new int[3] { boom.NumA, boom.NumB, boom.NumC };
        int rnd = UnityEngine.Random.Range(0, 3);
        return num[rnd];
    }

    int RandomEnergyNumEX(EnergyBoomExtra boomEx) {
        int[] num = new int[3] { boomEx.numA, boomEx.numB, boomEx.numC };
        int rnd = UnityEngine.Random.Range(0, 3);
        return num[rnd];
    }


    /// <summary>
    /// Turns off NGUI input while the movie starts; a named timed task turns it back on after 0.5
    /// seconds through UnlockBtnClick.
    /// </summary>
    void LockBtnClick() {
        UICamera.inputState = false;
        PlanTool.InstanceEX.AddTimeTask("unlockuiwhenlottery", 0.5f, UnlockBtnClick, null, 1);
    }
    void UnlockBtnClick(System.Object obj) {
        UICamera.inputState = true;
    }
    //新手引导
    void GuiderBoom(System.Object obj ,int tpye) {
        // Tutorial handlers for steps 59 and 62, pointing at the single coin button and the exit
        // button.
        GuiderManager.CheckGuidClone(59, bangbangOne, true, null, true);
    }
    void GuiderClose(System.Object obj,int tpye) {
        GuiderBehavior.screenPos = new Vector3(0f, 0f, 140f);
        GuiderManager.CheckGuidClone(62, exitBtn,true,null,false);
    }
    /// <summary>
    /// On close, GuiderArsenal is dispatched when the tutorial is at step 63.
    /// </summary>
    void GuiderArsenal() {
        if (GuiderManager.StepCheck(63, 1, 1)) {
            EventManager.GetInstance().dispath(EventKey.GuiderArsenal, null, 0);
        }
    }
    // The prize popup's names for the draw costs
    public static int OneLucky { get { return coinOneCost; } set { coinOneCost = value; } }
    /// <summary>
    /// These read and write the same static cost fields, so a value set through them is charged by
    /// the next draw and shown by ShowCharge on the next frame.
    /// </summary>
    public static int MultiLucky { get { return coinTenCost; } set { coinTenCost = value; } }
    public static int Single_CaiKuang_Energy { get { return energyOneCost; } set { energyOneCost = value; } }
    public static int Multi_CaiKuang_Energy { get { return energyTenCost; } set { energyTenCost = value; } }
}
