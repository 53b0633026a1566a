/*
 * Runs the player info screen: Awake finds every child widget by path, wires the click handlers
 * and registers four EventManager listeners, and Update refreshes the labels, the strengthen
 * preview, the red tips and the lottery effect every frame from static game data. Two tab buttons
 * switch between the slide-in playerRight panel and arsenalPanel; isShowPlayerInfo and
 * isShowArsenalPanel hold which one should end up open, and each hide finishes in a TweenPosition
 * onFinished callback. Strengthening spends Charge.Money and Charge.mEnergest, raises Charge.lv
 * and shows the levelUp popup. Several buttons also feed GuiderManager steps, which toggle
 * UICamera.isOpenGui.
 */
using System;
using System.Collections;
using UnityEngine;

public class UI_PlayerInfo : MonoBehaviour {
	#region playerInfo
	private UILabel fightNmLabel;
	private UILabel levelLabel;
	private UISprite lvSlider;
	private UILabel attackNumber;
	private UILabel hpNumber;
	private GameObject strengBut;
	private UILabel strengthenLvNum;
	private UILabel strengNum;
	private UILabel energyNum;
	
	private GameObject attributeBtn;
	private GameObject playerInfoBtn;

	private GameObject playerAttributeData;
	private GameObject playerInfoData;

    private GameObject closeInfo;
    private GameObject infoPanel;
    private GameObject gunPanel;

	public GameObject PlayerPanel;
	public GameObject playerTop;
	public GameObject playerRight;
    public GameObject arsenalPanel;

	/// <summary>
	/// True shows playerInfoData and hides playerAttributeData. ChooseInfo and ChooseAttribute flip
	/// it, and ShowPressUI picks the tab sprites from it each frame.
	/// </summary>
	private bool isShowData = true;

	//selectWeapon
	private bool isShowPlayerInfo = false;
	//new item
	private UILabel atkNumNew;
	private UILabel defNumNew;
	private UILabel hpNumNew;
	private UILabel speedNumNew;
	private UILabel fightNumNew;
	//old item
	private UILabel atkNumOld;
	private UILabel defNumOld;
	private UILabel hpNumOld;
	private UILabel speedNumOld;
	private UILabel fightNumOld;
    //strengthen
    private GameObject strengBtn;
    private GameObject levelUp;
    private GameObject strength_Panel;
    private GameObject helpStrengthen;
    private GameObject strengthenPanel;
    private GameObject exitStrengthen;
   #endregion
	/// <summary>
	/// Set at the end of each Update, after ShowInfo has already written it, so the label shows the
	/// previous frame's value and reads 0 on the first frame.
	/// </summary>
	private int fightNum = 0;
    private UISprite redTip1;
    private UISprite redTip2;

    /// <summary>
    /// Stays true for the 2 seconds PlayBoomEffect waits, so ShowBoomEffect starts at most one
    /// coroutine at a time.
    /// </summary>
    bool isPlayEffect = false;

    private GameObject lottery;
    private GameObject lotteryPanel;
    private UISprite lotteryNumTex;
    private GameObject lottertEffect;

	// Use this for initialization
	void Awake () {
		// FindObj must run before AddEvent, because AddEvent attaches handlers to the objects
		// FindObj stores. Each listener added below is removed in OnDestroy with the same handler.
		FindObj();
        EventManager.GetInstance().addEvent(EventKey.RESET_SELECT_WEAPON,ResetWeaponBtn);
        EventManager.GetInstance().addEvent(EventKey.GUIDER_CLICK_ATTR_BTN, GuiderClickAttrBtn);        
        EventManager.GetInstance().addEvent(EventKey.GUIDER_COIN_BOOM, GuiderCoinBoom);
        EventManager.GetInstance().addEvent(EventKey.OPEN_GOLD_BOOM, EventOpenGoldBoom);
		AddEvent();
	}

	void Start()
	{
		// Runs once per instance, after every Awake, so the lottery objects found in FindObj are
		// set.
		ShowLottery();
	}

	void OnDestroy()
	{
        // Removes exactly the four listeners added in Awake, so no later dispatch calls into a
        // destroyed component.
        EventManager.GetInstance().removeEvent(EventKey.GUIDER_CLICK_ATTR_BTN, GuiderClickAttrBtn);
        EventManager.GetInstance().removeEvent(EventKey.RESET_SELECT_WEAPON, ResetWeaponBtn);
        EventManager.GetInstance().removeEvent(EventKey.GUIDER_COIN_BOOM, GuiderCoinBoom);
        EventManager.GetInstance().removeEvent(EventKey.OPEN_GOLD_BOOM, EventOpenGoldBoom);
	}

	// Update is called once per frame
	void Update () {
		// The refreshes run every frame, whether or not playerRight or the attribute page is
		// visible.
		ShowPressUI();
		ShowInfo();
		ShowNewItem();
		ShowOldItem();

        CheckRedTip();

        ShowBoomEffect();
        fightNum = PlayerDataManager.GetFightNum();
	}

   #region event
	public void FindObj()
	{
        // Paths are relative to this object. Transform.Find returns null for a missing path, and
        // the following .gameObject or GetComponent then throws, so the prefab must contain every
        // path used here.
        strengBtn = gameObject.transform.Find("playerRight/levelUp/bg").gameObject;
        closeInfo = gameObject.transform.Find("playerTop/exitPlayerInfo").gameObject;

		fightNmLabel = gameObject.transform.Find("playerRight/playerInfoData/playerFight2").GetComponent<UILabel>();
		levelLabel = gameObject.transform.Find("playerRight/playerInfoData/playerLV2").GetComponent<UILabel>();
		lvSlider = gameObject.transform.Find("playerRight/playerInfoData/playerLVSlider2").GetComponent<UISprite>();

		attributeBtn = gameObject.transform.Find("playerRight/playerAttribute").gameObject;
		playerInfoBtn =  gameObject.transform.Find("playerRight/playerInfoBtn").gameObject;
		
		playerAttributeData = gameObject.transform.Find("playerRight/playerAttributeData").gameObject;
		playerInfoData = gameObject.transform.Find("playerRight/playerInfoData").gameObject;

        strength_Panel = gameObject.transform.Find("playerRight/closePlayer").gameObject;
        infoPanel = gameObject.transform.Find("infoPanel").gameObject;
		// playerRight starts hidden. The first ShowInfoCb call flips isShowPlayerInfo to true and
		// slides it in.
		playerRight.SetActive(false);
        NGUITools.SetActive(playerInfoData, isShowData);
        NGUITools.SetActive(playerAttributeData, !isShowData);
		
        gunPanel = gameObject.transform.Find("gunPanel").gameObject;


        //new
        atkNumNew = gameObject.transform.Find("playerRight/playerAttributeData/now/binggo").GetComponent<UILabel>();
        // The labels under "now" are filled by ShowOldItem from Charge.lv.
        defNumNew = gameObject.transform.Find("playerRight/playerAttributeData/now/def").GetComponent<UILabel>();
        hpNumNew = gameObject.transform.Find("playerRight/playerAttributeData/now/hp").GetComponent<UILabel>();
        fightNumNew = gameObject.transform.Find("playerRight/playerAttributeData/now/level").GetComponent<UILabel>();
        speedNumNew = gameObject.transform.Find("playerRight/playerAttributeData/now/speed").GetComponent<UILabel>();

        // The labels under "next" are filled by ShowNewItem from Charge.lv + 1.
        atkNumOld = gameObject.transform.Find("playerRight/playerAttributeData/next/binggo").GetComponent<UILabel>();
        defNumOld = gameObject.transform.Find("playerRight/playerAttributeData/next/def").GetComponent<UILabel>();
        hpNumOld = gameObject.transform.Find("playerRight/playerAttributeData/next/hp").GetComponent<UILabel>();
        fightNumOld = gameObject.transform.Find("playerRight/playerAttributeData/next/level").GetComponent<UILabel>();
        speedNumOld = gameObject.transform.Find("playerRight/playerAttributeData/next/speed").GetComponent<UILabel>();

        strengthenLvNum = gameObject.transform.Find("playerRight/playerAttributeData/strenNum").GetComponent<UILabel>();
        energyNum = gameObject.transform.Find("playerRight/playerAttributeData/energyNum").GetComponent<UILabel>();
        strengNum = gameObject.transform.Find("playerRight/playerAttributeData/moneyNum").GetComponent<UILabel>();

        strengBut = gameObject.transform.Find("playerRight/playerAttributeData/strength").gameObject;
        levelUp = gameObject.transform.Find("playerRight/levelUp").gameObject;
        helpStrengthen = gameObject.transform.Find("playerRight/playerAttributeData/help").gameObject;
        strengthenPanel = gameObject.transform.Find("playerRight/playerAttributeData/StrengthenPanel").gameObject;
        exitStrengthen = gameObject.transform.Find("playerRight/playerAttributeData/StrengthenPanel/bg/exit").gameObject;
        // add event
        UIEventListener.Get(helpStrengthen).onClick = OpenStrengthenPanel;
        UIEventListener.Get(exitStrengthen).onClick = CloseStrengthenPanel;
        // Starts hidden. The help button opens it and the exit button closes it, both with a scale
        // tween.
        strengthenPanel.SetActive(false);



        //tips
        redTip1 = gameObject.transform.Find("infoPanel/redTip1").GetComponent<UISprite>();
        redTip2 = gameObject.transform.Find("playerRight/playerAttribute/redTip2").GetComponent<UISprite>();

        lottery = gameObject.transform.Find("lottery").gameObject;
        // Looked up under the scene root, not under this object, so the lottery panel sits outside
        // this hierarchy.
        lotteryPanel = gameObject.transform.root.Find("LotteryPanel").gameObject;
        lottertEffect = gameObject.transform.Find("lottery/lotteryEffect").gameObject;
        // Kept inactive and used only as a template that PlayBoomEffect clones.
        lottertEffect.SetActive(false);
        lotteryNumTex = gameObject.transform.Find("lottery/lotteryNum").GetComponent<UISprite>();
	}

	public void AddEvent()
	{
		// These assignments replace any earlier onClick delegate on each object instead of adding
		// to it.
		UIEventListener.Get(attributeBtn).onClick = ChooseAttribute;
		UIEventListener.Get(playerInfoBtn).onClick = ChooseInfo;
		UIEventListener.Get(strength_Panel).onClick = ClosePlayer;
		// Binds the ShowInfo(GameObject) overload. The parameterless ShowInfo is the per-frame
		// label refresh.
		UIEventListener.Get(infoPanel).onClick = ShowInfo;
		UIEventListener.Get(gunPanel).onClick = ClickShowWeaponPanel;
        UIEventListener.Get(strengBut).onClick = StrengSuc;

        UIEventListener.Get(lottery).onClick = OpenLotteryPanel;
	}

    void ShowLottery()
    {
        // Opens the lottery panel with a 30% chance, only after the guide is finished and while
        // gl.isfirstLottery is set. For example, a roll of 0.25 opens it and clears the flag,
        // while a roll of 0.5 skips and leaves the flag set for the next Start.
        if (GuiderManager.IsFinishGuide() && gl.isfirstLottery)
        {
            if (UnityEngine.Random.value < 0.3f)
            {
                OpenLotteryPanel(null);
                gl.isfirstLottery = false;
            }
        }
    }

    void ShowBoomEffect()
    {
        // Compares the sprite name every frame. While it stays "baopo8", a new clone spawns each
        // time the previous 2-second wait ends.
        if (lotteryNumTex.spriteName == "baopo8")
        {
            if (!isPlayEffect)
            {
                StartCoroutine( PlayBoomEffect());
            }
        }
    }

    IEnumerator PlayBoomEffect()
    {
        isPlayEffect = true;
        GameObject tempObj = UI_PlayerInfo.Instantiate(lottertEffect) as GameObject;
        tempObj.SetActive(true);
        tempObj.transform.position = lottertEffect.transform.position;
        // The position is copied first. Assigning transform.parent keeps world position, so the
        // clone stays at the template's spot under the same parent.
        tempObj.transform.parent = lottertEffect.transform.parent;
        yield return new WaitForSeconds(2f);
        isPlayEffect = false;
    }

    /// <summary>
    /// The (object, int) signature matches the EventManager handler form. Both arguments are
    /// ignored.
    /// </summary>
    void EventOpenGoldBoom(object dw, int sd)
    {
        OpenLotteryPanel(null);
    }

    void OpenLotteryPanel(GameObject go)
    {
        NGUITools.SetActive(lotteryPanel, true);
        TweenRotation bg1 = lotteryPanel.transform.Find("energyBG").GetComponent<TweenRotation>();
        TweenRotation bg2 = lotteryPanel.transform.Find("moneyBG").GetComponent<TweenRotation>();
        // Clearing onFinished before PlayForward drops callbacks left by earlier open or close
        // runs.
        bg1.onFinished.Clear();
        bg2.onFinished.Clear();
        bg1.PlayForward();
        bg2.PlayForward();
        // During guide step 59, GuiderClickBoom is scheduled for after bg1's tween duration, and
        // UICamera.isOpenGui stays false until that task sets it back to true.
        if (GuiderManager.StepCheck(59, 1, 1))
        {
            PlanTool.getInstance().AddTimeTask("GuiderClickBoom", bg1.duration, GuiderClickBoom, null, 1);
            UICamera.isOpenGui = false;
        }
    }

    #region strengthen
    void OpenStrengthenPanel(GameObject go)
    {
        strengthenPanel.SetActive(true);
        // Clearing onFinished removes a RealClose left by an earlier close, which would otherwise
        // hide the panel as soon as the opening tween ended.
        strengthenPanel.transform.Find("bg").GetComponent<TweenScale>().onFinished.Clear();
        strengthenPanel.transform.Find("bg").GetComponent<TweenScale>().PlayForward();
    }

    void CloseStrengthenPanel(GameObject go)
    {
        strengthenPanel.transform.Find("bg").GetComponent<TweenScale>().onFinished.Clear();
        // Plays the scale tween backward, then adds RealClose so the panel deactivates only after
        // the tween ends. Clearing first keeps RealClose from stacking.
        strengthenPanel.transform.Find("bg").GetComponent<TweenScale>().PlayReverse();
        strengthenPanel.transform.Find("bg").GetComponent<TweenScale>().onFinished.Add(new EventDelegate(RealClose));
    }

    void RealClose()
    {
        strengthenPanel.SetActive(false);
    }

    void StrengSuc(GameObject go)
    {
        // The checks run in order: materials, money, remaining strengthen count, then level. The
        // first one that fails returns. A shortage shows a prop dialog with the missing amount,
        // e.g. consume_material 30 with mEnergest 12 gives PropData(10202, 18).
        if (Charge.mEnergest < PlayerStrengthenManager.CurrentData.consume_material)
        {
            PropData p = new PropData(10202, PlayerStrengthenManager.CurrentData.consume_material - Charge.mEnergest);
            ComDialog.GetInstance().ShowProp(p,null,null);
            return;
        }
        if (Charge.Money < PlayerStrengthenManager.CurrentData.consume_energy)
        {
            PropData p = new PropData(10201, PlayerStrengthenManager.CurrentData.consume_energy - Charge.Money);
            ComDialog.GetInstance().ShowProp(p,null,null);
            return;
        }
        if (Charge.strenthenedNum <= 0)
        {
            Helper.ToastShow("剩余强化次数不足");
            return;
        }
        // Strengthening is refused once Charge.lv has reached 49, so the lv++ below never goes
        // past 49.
        if (Charge.lv >= 49)
        {
            Helper.ToastShow("您已强化到最高等级");
            return;
        }

        if (Charge.Money >= PlayerStrengthenManager.CurrentData.consume_energy && Charge.mEnergest >= PlayerStrengthenManager.CurrentData.consume_material && Charge.strenthenedNum > 0)
        {
            
            // Both costs are read from PlayerStrengthenManager.CurrentData before Charge.lv is
            // raised.
            Charge.Money -= PlayerStrengthenManager.CurrentData.consume_energy;
            Charge.mEnergest -= PlayerStrengthenManager.CurrentData.consume_material;
            Charge.strenthenedNum--;
            Charge.lv++;
            // open anim
            levelUp.SetActive(true);
            // ResetToBeginning before PlayForward makes the button tween replay from its start on
            // every strengthen.
            strengBtn.GetComponent<TweenPosition>().ResetToBeginning();
            strengBtn.GetComponent<TweenPosition>().PlayForward();
            if (GuiderManager.StepCheck(51, 1, 1))
            {
                UICamera.isOpenGui = false;
                GuiderManager.currentGuideId = 51;
            }
            // After the button tween's duration, GuiderCloseEnforce asks the level-up popup to run
            // its guide check.
            PlanTool.getInstance().AddTimeTask("guiderchecktimetool", strengBtn.GetComponent<TweenPosition>().duration, GuiderCloseEnforce, null, 1);
        }
    }

    void GuiderCloseEnforce(object ss)
    {
        // GetComponent returns null when levelUp has no UI_PlayerStrengthen, and then the guide
        // check is skipped.
        UI_PlayerStrengthen up = levelUp.GetComponent<UI_PlayerStrengthen>();
        if (up != null)
        {
            up.CheckGuider();
        }
    }
    #endregion
       #region selectWeapon
    /// <summary>
    /// Clears the check marks of both tabs. Close calls it.
    /// </summary>
    public void RestButState()
    {
            SetButState(infoPanel, false);
            SetButState(gunPanel, false);
    }
    bool isShowArsenalPanel = false;
    /// <summary>
    /// Handler for RESET_SELECT_WEAPON. It clears the gun tab and the flag, so the next
    /// ClickShowWeaponPanel opens the arsenal.
    /// </summary>
    void ResetWeaponBtn(object dw,int sw = 0)
    {
        SetButState(gunPanel, false);
        isShowArsenalPanel = false;
    }

    /// <summary>
    /// Needs "Check" and "NoCheck" children under the given object and shows exactly one of them.
    /// </summary>
    public void SetButState(GameObject a, bool isOpen)
    {
        GameObject gou = a.transform.Find("Check").gameObject;
        gou.SetActive(isOpen);
        GameObject no = a.transform.Find("NoCheck").gameObject;
        no.SetActive(!isOpen);
    }

    /// <summary>
    /// If the arsenal is open, its closing animation runs first, with ShowInfoCb as the completion
    /// callback, so the info panel toggles only after the arsenal is gone. Otherwise it toggles at
    /// once.
    /// </summary>
    public void ShowInfo(GameObject a)
    {
        GuiderClickEnforeTab();
        if (arsenalPanel.activeSelf)
        {
            ArsenalPanel ap = arsenalPanel.GetComponent<ArsenalPanel>();
            if (ap != null)
            {
                ap.PlayerMainAna(false,ShowInfoCb);
                isShowArsenalPanel = false;
            }
        }
        else
        {
            ShowInfoCb();
        }
    }

    void ShowInfoCb()
    {
        if (AudioManger.ins != null)
        {
            AudioManger.ins.PlayGeneAudio(gameObject, AudioCfg.UISound.ui_button_close, false, false, 1, false);
        }

        //infoPanel
        isShowPlayerInfo = !isShowPlayerInfo;
        if (isShowPlayerInfo)
        {
            playerRight.GetComponent<TweenPosition>().onFinished.Clear();
            playerRight.GetComponent<TweenPosition>().PlayForward();
            NGUITools.SetActive(playerRight.gameObject,isShowPlayerInfo);
            arsenalPanel.SetActive(false);
            SetButState(infoPanel, true);
            SetButState(gunPanel, false);
        }
        else
        {
            playerRight.GetComponent<TweenPosition>().onFinished.Clear();
            playerRight.GetComponent<TweenPosition>().PlayReverse();
            // EventDelegate(this, "Close") finds the method by name, so renaming Close would
            // silently stop the panel from deactivating.
            playerRight.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(this, "Close"));
            SetButState(infoPanel, false);
        }
    }


    public void ClickShowWeaponPanel(GameObject d)
    {
        
        if (AudioManger.ins != null)
        {
            AudioManger.ins.PlayGeneAudio(gameObject, AudioCfg.UISound.ui_button_close, false, false, 1, false);
        }
        // Flipped first, because HiderOver reads it to decide between opening and closing the
        // arsenal.
        isShowArsenalPanel = !isShowArsenalPanel;
        // If the info panel is showing, it slides out first and HiderOver runs from the tween's
        // onFinished. Otherwise HiderOver runs right away.
        if (playerRight.activeSelf)
        {
            HidePlayerInfo();
        }
        else
        {
            HiderOver();
        }
    }

    void HidePlayerInfo()
    {
        isShowPlayerInfo = false;
        playerRight.GetComponent<TweenPosition>().onFinished.Clear();
        playerRight.GetComponent<TweenPosition>().PlayReverse();
        playerRight.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(this, "HiderOver"));
    }

    void HiderOver()
    {
        if(arsenalPanel == null)
        {
            return;
        }
        // Close hides playerRight and clears both tab marks before the arsenal state is applied.
        // When opening, the gun mark is then set back on.
        Close();
        ArsenalPanel ap = arsenalPanel.GetComponent<ArsenalPanel>();
        // The ArsenalPanel component is added at runtime if the object lacks one.
        if(ap == null)
        {
            ap = arsenalPanel.AddComponent<ArsenalPanel>();
        }
        if ((!isShowArsenalPanel))
        {
            ap.PlayerMainAna(false,HideWeaponWin);
            SetButState(gunPanel, false);
        }
        else
        {
            arsenalPanel.SetActive(true);
            ap.OpenUI();
            SetButState(infoPanel, false);
            SetButState(gunPanel, true);
        }
    }

    void HideWeaponWin()
    {
        arsenalPanel.SetActive(false);
    }
       #endregion
    /// <summary>
    /// Also invoked by name from TweenPosition onFinished delegates, so its name and signature must
    /// stay as they are.
    /// </summary>
    public void Close()
    {
        RestButState();
        NGUITools.SetActive(playerRight.gameObject, false);
    }

	public void ClosePlayer(GameObject g)
	{
        AudioManger.isplay = false;
		// Marks the info panel closed, so the next ShowInfoCb flips it back to open.
		isShowPlayerInfo = false;
		playerRight.GetComponent<TweenPosition>().onFinished.Clear();
		playerRight.GetComponent<TweenPosition>().PlayReverse();
        playerRight.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(this, "Close"));
        if (AudioManger.ins != null)
        {

            AudioManger.ins.PlayGeneAudio(gameObject, AudioCfg.UISound.BackBtn, false, false, 1, false);
        }
	}

	public void ChooseInfo(GameObject g)
	{
		// Only acts when the page actually changes, so repeated clicks on the active tab do
		// nothing.
		if(!isShowData)
		{
			isShowData = true;
			NGUITools.SetActive(playerInfoData, isShowData);
            NGUITools.SetActive(playerAttributeData, !isShowData);
		}
	}
	
	public void ChooseAttribute(GameObject g)
	{
        if (isShowData)
		{
			isShowData = false;
            NGUITools.SetActive(playerInfoData, isShowData);
            NGUITools.SetActive(playerAttributeData, !isShowData);
		}
        // Runs on every attribute click, even when that tab was already selected.
        GuiderClickEnforeBtn();
	}
	
	public void ShowPressUI()
	{
		if(isShowData)
		{
			// Each tab gets one of two sprite names, chosen from isShowData, and the pair swaps
			// when the page changes.
			playerInfoBtn.GetComponent<UISprite>().spriteName = "基础信息-down";
			attributeBtn.GetComponent<UISprite>().spriteName = "属性强化-down";
		}
		else
		{
			playerInfoBtn.GetComponent<UISprite>().spriteName = "基础信息-up";
			attributeBtn.GetComponent<UISprite>().spriteName = "属性强化-up";
		}
	}
	
	public void ExitPlayerInfo(GameObject g)
	{
		playerRight.GetComponent<TweenPosition>().PlayReverse();
		playerTop.GetComponent<TweenPosition>().PlayReverse();
		// ShowMainPanel runs when playerRight's reverse tween finishes. The playerTop tween gets
		// no callback.
		playerRight.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(this,"ShowMainPanel"));
	}
	
	public void ShowMainPanel()
	{
        NGUITools.SetActive(PlayerPanel,false);
		// Clears the callback so the next playerRight tween does not hide PlayerPanel again.
		playerRight.GetComponent<TweenPosition>().onFinished.Clear();
	}
	#endregion
	
 	#region
	public void ShowInfo()
	{
        fightNmLabel.text = "" + fightNum;
		levelLabel.text = "" + PlayerDataManager.CurrentData.top_level;
        // The float cast keeps the division fractional if both values are integers. For example,
        // 150 experience of 600 gives a fill of 0.25.
        lvSlider.fillAmount = (float)pl.experience / PlayerDataManager.CurrentData.next_level_up;
        //strengthen

        strengthenLvNum.text = "" + Charge.strenthenedNum + "";

        strengNum.text = "" + PlayerStrengthenManager.CurrentData.consume_energy + "";
        energyNum.text = "" + PlayerStrengthenManager.CurrentData.consume_material + "";
	}

	public void ShowOldItem()
	{
        // Class base stat plus the strengthen bonus for Charge.lv, truncated by the int cast. For
        // example, 120 + 35.5 shows 155.
        atkNumNew.text = "" + (int)(PlayerDataManager.GetData(pl.myClassID).physical_attackDamage + 
            PlayerStrengthenManager.GetData(Charge.lv).addPhysicalAtk);
        defNumNew.text = "" + (int)(PlayerDataManager.GetData(pl.myClassID).physical_defend + PlayerStrengthenManager.GetData(Charge.lv).addArmor);
        hpNumNew.text = "" + (int)(PlayerDataManager.GetData(pl.myClassID).hp + PlayerStrengthenManager.GetData(Charge.lv).addHP);
        speedNumNew.text = "" + (int)(PlayerDataManager.GetData(pl.myClassID).move_speed + PlayerStrengthenManager.GetData(Charge.lv).addSpeed);
        fightNumNew.text = "" + Charge.lv;
	}

	public void ShowNewItem()
	{
        // Same sum using the bonus for Charge.lv + 1, so the labels preview the next strengthen.
        // The level label shows lv + 1.
        atkNumOld.text = ""+ (int)(PlayerDataManager.GetData(pl.myClassID).physical_attackDamage + PlayerStrengthenManager.GetData(Charge.lv+1).addPhysicalAtk);
        defNumOld.text = "" + (int)(PlayerDataManager.GetData(pl.myClassID).physical_defend + PlayerStrengthenManager.GetData(Charge.lv+1).addArmor);
        hpNumOld.text = "" + (int)(PlayerDataManager.GetData(pl.myClassID).hp + PlayerStrengthenManager.GetData(Charge.lv+1).addHP);
        speedNumOld.text = "" + (int)(PlayerDataManager.GetData(pl.myClassID).move_speed + PlayerStrengthenManager.GetData(Charge.lv+1).addSpeed);
        fightNumOld.text = "" + (Charge.lv+1);
	}

    void CheckRedTip()
    {
        // Uses the three resource conditions of StrengSuc, without the level limit, to show or
        // hide both red tips every frame.
        if (Charge.Money >= PlayerStrengthenManager.CurrentData.consume_energy && Charge.mEnergest >= PlayerStrengthenManager.CurrentData.consume_material && Charge.strenthenedNum > 0)
        {
            redTip1.enabled = true;
            redTip2.enabled = true;
        }
        else
        {
            redTip1.enabled = false;
            redTip2.enabled = false;
        }
    }
  #endregion

    #region guider
    /// <summary>
    /// Handler for GUIDER_CLICK_ATTR_BTN. It sets the guide offset and passes infoPanel with
    /// ShowInfo to CheckGuidClone for step 48.
    /// </summary>
    void GuiderClickAttrBtn(object dw, int sw = 0)
    {
        GuiderBehavior.offsetPos = new Vector3(0, 0, -120f);
        GuiderManager.CheckGuidClone(48, infoPanel, true, ShowInfo, true);
    }

    void GuiderClickEnforeTab()
    {
        // Passes attributeBtn to the guide only during step 49.
        if (!GuiderManager.StepCheck(49, 1, 1))
        {
            return;
        }
        GuiderBehavior.offsetPos = new Vector3(0, 0, -120f);
        GuiderManager.CheckGuidClone(49, attributeBtn, true, ChooseAttribute, true);
    }

    void GuiderClickEnforeBtn()
    {
        // Passes strengBut and StrengSuc to the guide only during step 50.
        if (!GuiderManager.StepCheck(50, 1, 1))
        {
            return;
        }   
        GuiderBehavior.offsetPos = new Vector3(0, 0, -120f);
        GuiderManager.CheckGuidClone(50, strengBut, true, StrengSuc, true);
    }

    void GuiderCoinBoom(object dw, int sw = 0)
    {
        GuiderBehavior.offsetPos = new Vector3(0, 0, 0);
        GuiderBehavior.offsetPos = new Vector3(0, 0, -120f);
        // Step 58 passes no click callback, so the lottery button's own OpenLotteryPanel handler
        // is the only click action here.
        GuiderManager.CheckGuidClone(58, lottery, true, null, true);
    }

    void GuiderClickBoom(object temp)
    {
        // Runs from the timer set in OpenLotteryPanel. It moves the guide to step 59, sets
        // isOpenGui back to true and dispatches GUIDER_LOTTERY_START.
        GuiderManager.currentGuideId = 59;
        UICamera.isOpenGui = true;
        EventManager.GetInstance().dispath(EventKey.GUIDER_LOTTERY_START, null, 0);
    }
    #endregion
}
