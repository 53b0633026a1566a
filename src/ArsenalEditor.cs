/*
 * Drives the weapon editor panel and its three tabs: make, star-up and break. Awake finds the
 * child nodes by path, wires the click handlers and subscribes to EventManager events. RefreshData
 * runs on UPDATA_ARSENAL_DATA: it stores the WeaponData, redraws all three sub-panels and then
 * shows only the panel for mLastSelectTab. Each action button calls the matching Check method on
 * the weapon. On failure the result goes to ShowCheckGuideWin; on success the cost is paid, the
 * weapon is changed, UPDATA_ARSENAL_MATERIAL is sent with tab index 1, 2 or 3, and effects play.
 * The Guider methods drive tutorial steps over objects returned by GuiderManager and finish by
 * calling the real click handlers.
 */
using System.Collections.Generic;
using UnityEngine;


//次文件 控制 武器打造 显示编辑界面
public class ArsenalEditor : MonoBehaviour
{   
    //温馨提示介绍
    public static Vector3 pos_toast = new Vector3(0,-62,0);

    /********界面相关*********/
    //要显示的武器数据
    private WeaponData  mWeaponData;
    //做 标签
    private UIToggle    mUIMakeBtn;
    /// <summary>
    /// With mUIMakeBtn, these toggles' GameObjects are compared with Equals throughout the class to
    /// decide which tab is active, so mLastSelectTab must hold one of these three objects.
    /// </summary>
    private UIToggle    mUITogglestar;
    private UIToggle    mUIToggleBreak;
    /*界面成员*/
    //上一个界面
    public GameObject   mLastSelectTab = null;
    //上边公共部分
    private GameObject  mUITopName;
    private UISprite    mUIAptLeftSp;
    private UISprite    mUIAptRightSp;
    private UILabel     mUILabelLeftName;
    private UILabel     mUILabelRightName;
    private UILabel     mUILabelCenter;
    private GameObject  mSpriteArraw;
	//火力值
	private GameObject  mUIHuoLiZhi;
	/// <summary>
	/// Only one of mUIHuoLiZhi and mUIHuoLiZhiChange is active at a time: the first shows a single
	/// value, this one shows an old and a new value.
	/// </summary>
	private GameObject  mUIHuoLiZhiChange;
    //打造相关
    private GameObject mUIMake;
    /// <summary>
    /// These PropUnion slots are added with AddComponent in Awake rather than found on the prefab.
    /// </summary>
    private PropUnion   mCardMake;
    private PropUnion   mFragMake;
    private UILabel     mLabelCostNum;
    private GameObject  mUIAlreadyMake;
    private GameObject  mUIMakeButton;
    /// <summary>
    /// Tab red dots are separate from the "Red" child under each action button, but both are set
    /// from the same CanMake, CanUpStar or CanBreak result.
    /// </summary>
    private GameObject  mUIMakeBtnRed;
    //升星相关
    private GameObject  mUIStar;
    private GameObject mUIStarSt;
    private UILabel     mStarUpCoinNum;
    private UILabel     mStarUpMoneyNum;
    private GameObject  mUIAlreadyStar;
    private GameObject  mUIStarUpBtn;
    private GameObject  mUIStarStarRed;
	/// <summary>
	/// Parent for star-up effects; PlayerUpStarSpec empties it before adding new ones.
	/// </summary>
	private GameObject  mUISupSpecial;
    //粉碎相关
    private GameObject  mUIBreak;
    private PropUnion   mCardBreak;
    private UILabel     mLabelBreakCardNum;
    private GameObject  mUIBreakBtn;
    private GameObject  mUIAlreadyBreak;
    private GameObject  mUIBreakBtnRed;
    //pop差数界面
    private ArsenalPopWin mUIPopWin = null;

    //从store 买粉饼 或卡牌后回来 不再提示粉饼不足了
    public static bool IsGoBackFromStore = false;


    /// <summary>
    /// Every lookup uses a fixed child path, so renaming a node in the prefab makes the matching
    /// Find return null and the following .gameObject or GetComponent call throw. The red dots
    /// start hidden and are switched on only by the Refresh methods.
    /// </summary>
    void Awake()
    {
        mUIHuoLiZhi = transform.Find("HuoLiZhi").gameObject;
        mUIHuoLiZhiChange = transform.Find("HuoLiZhiChange").gameObject;
        /***********加载组成元素***********/
        mUIMakeBtn      = transform.Find("MakerTab").GetComponent<UIToggle>();
        mUITogglestar=(transform.Find("StarTab").GetComponent("UIToggle")as UIToggle);
        mUIToggleBreak=(transform.Find("BreakTab").GetComponent("UIToggle")as UIToggle);
        // Tab changes are handled through UIEventListener clicks rather than toggle change
        // callbacks, so each Select handler gets the clicked toggle's GameObject.
        UIEventListener.Get(mUIMakeBtn.gameObject).onClick=new UIEventListener.VoidDelegate(SelectMakeTab);
        UIEventListener.Get(mUITogglestar.gameObject).onClick=new UIEventListener.VoidDelegate(SelectStarTab);
        UIEventListener.Get(mUIToggleBreak.gameObject).onClick=new UIEventListener.VoidDelegate(SelectBreakTab);
        mUIMakeBtnRed = mUIMakeBtn.transform.Find("Red").gameObject;
        mUIMakeBtnRed.SetActive(false);
        mUIStarStarRed = mUITogglestar.transform.Find("Red").gameObject;
        mUIStarStarRed.SetActive(false);
        mUIBreakBtnRed = mUIToggleBreak.transform.Find("Red").gameObject;
        mUIBreakBtnRed.SetActive(false);
        //顶部公共
        mUITopName          = transform.Find("TopName").gameObject;
        mUIAptLeftSp        = mUITopName.transform.Find("LeftApt").GetComponent<UISprite>();
        mUIAptRightSp       = mUITopName.transform.Find("RightApt").GetComponent<UISprite>();
        mUILabelLeftName    = mUITopName.transform.Find("LeftName").GetComponent<UILabel>();
        mUILabelRightName   = mUITopName.transform.Find("RightName").GetComponent<UILabel>();
        mUILabelCenter      = mUITopName.transform.Find("CenterName").GetComponent<UILabel>();
        mSpriteArraw        = mUITopName.transform.Find("arraw").gameObject;
        //打造页面
        mUIMake             = transform.Find("MakerUI").gameObject;
        mCardMake           = mUIMake.transform.Find("CardUnion").gameObject.AddComponent<PropUnion>();
        mFragMake           = mUIMake.transform.Find("FragUnion").gameObject.AddComponent<PropUnion>();
        mLabelCostNum       = mUIMake.transform.Find("CostNum").GetComponent<UILabel>();
        mUIAlreadyMake      = mUIMake.transform.Find("Already").gameObject;
        mUIMakeButton       = mUIMake.transform.Find("UpButton").gameObject;
        UIEventListener.Get(mUIMakeButton).onClick = new UIEventListener.VoidDelegate(ClickMakeBtn);
        //升星页面
        mUIStar             = transform.Find("StarUI").gameObject;
        mUIStarSt           = mUIStar.transform.Find("Star").gameObject;
        mStarUpCoinNum      = mUIStar.transform.Find("CoinCost").GetComponent<UILabel>();
        mStarUpMoneyNum     = mUIStar.transform.Find("MoneyCost").GetComponent<UILabel>();
        mUIAlreadyStar      = mUIStar.transform.Find("Already").gameObject;
        mUIStarUpBtn        = mUIStar.transform.Find("UpButton").gameObject;
        UIEventListener.Get(mUIStarUpBtn).onClick = new UIEventListener.VoidDelegate(ClickUpStarBtn);
		mUISupSpecial		= mUIStar.transform.Find("UpStarSpec").gameObject;
        //分解页面
        mUIBreak            = transform.Find("BreakUI").gameObject;
        mCardBreak          = mUIBreak.transform.Find("CardUnion").gameObject.AddComponent<PropUnion>();
        mLabelBreakCardNum  = mUIBreak.transform.Find("CostNum").GetComponent<UILabel>();
        mUIBreakBtn         = mUIBreak.transform.Find("UpButton").gameObject;
		UIEventListener.Get(mUIBreakBtn).onClick = new UIEventListener.VoidDelegate(ClickBreakBtn);
        mUIAlreadyBreak     = mUIBreak.transform.Find("Already").gameObject;
        //周图
        GameObject popwin = transform.Find("PopWin").gameObject;
        // The node is switched on before AddComponent so that ArsenalPopWin's Awake runs at once
        // (Unity defers Awake on inactive objects), and then it is hidden until PopWin is called.
        popwin.SetActive(true);
        mUIPopWin = popwin.AddComponent<ArsenalPopWin>();
        popwin.SetActive(false);

        // Every handler added here is removed in OnDestroy with the same delegate; adding a
        // subscription without its removal would leave the EventManager singleton calling a
        // destroyed component.
        EventManager.GetInstance().addEvent(EventKey.UPDATA_ARSENAL_DATA, RefreshData);

        //引导
        EventManager.GetInstance().addEvent(EventKey.GuiderMakeMaterial, GuiderMakeMaterial);
        EventManager.GetInstance().addEvent(EventKey.GuiderStarTab, GuiderStarTab);
        EventManager.GetInstance().addEvent(EventKey.Guiderbreakmaterial, Guiderbreakmaterial);
        EventManager.GetInstance().addEvent(EventKey.GuiderBreakTab, GuiderBreakTab);
        EventManager.GetInstance().addEvent(EventKey.RefreshMaterialNum, RefreshMaterialNum);
    }
    void OnDestroy()
    {
        EventManager.GetInstance().removeEvent(EventKey.UPDATA_ARSENAL_DATA, RefreshData);
        EventManager.GetInstance().removeEvent(EventKey.GuiderMakeMaterial, GuiderMakeMaterial);
        EventManager.GetInstance().removeEvent(EventKey.GuiderStarTab, GuiderStarTab);
        EventManager.GetInstance().removeEvent(EventKey.Guiderbreakmaterial, Guiderbreakmaterial);
        EventManager.GetInstance().removeEvent(EventKey.GuiderBreakTab, GuiderBreakTab);
        EventManager.GetInstance().removeEvent(EventKey.RefreshMaterialNum, RefreshMaterialNum);
    }

    void Update()
    {
        // Runs every frame whichever tab is shown.
        PlayMadeSpec();
    }

    /*********刷新界面数据*********/
    void SelectMakeTab(GameObject obj)
    {
        // ShowTopName reads mWeaponData, so this needs RefreshData to have run first.
        // UPDATA_ARSENAL_MATERIAL is sent only when switching from a different tab. It is not sent
        // on the first selection, when mLastSelectTab is null, or when the same tab is clicked
        // again. mLastSelectTab is updated only after that check, so the check sees the previous
        // tab.
        ShowTopName(obj);
        if (mLastSelectTab != null && !mLastSelectTab.Equals(mUIMakeBtn.gameObject))
        {
            EventManager.GetInstance().dispath(EventKey.UPDATA_ARSENAL_MATERIAL, null, 1);
        }
        mLastSelectTab = obj;
        RefreshHuoLiZhi(obj);//火力值
    }
    void SelectStarTab(GameObject go)
    {
        // The star and break handlers force the toggle on. The make handler does not, and
        // RefreshData sets the make toggle's value itself before calling it.
        UIToggle t = go.GetComponent<UIToggle>();
        t.value=true;
        ShowTopName(go);
        if (mLastSelectTab != null && !mLastSelectTab.Equals(mUITogglestar.gameObject))
        {
            EventManager.GetInstance().dispath(EventKey.UPDATA_ARSENAL_MATERIAL, null, 2);
        }
        mLastSelectTab = go;
        RefreshHuoLiZhi(go);//火力值
    }
    void SelectBreakTab(GameObject obj)
    {
        obj.GetComponent<UIToggle>().value=true;
        ShowTopName(obj);
        if (mLastSelectTab != null && !mLastSelectTab.Equals(mUIToggleBreak.gameObject))
        {
            EventManager.GetInstance().dispath(EventKey.UPDATA_ARSENAL_MATERIAL, null, 3);
        }
        mLastSelectTab = obj;
        RefreshHuoLiZhi(obj);//火力值
    }
    /// <summary>
    /// Picks which panel shows for the given tab and fills its numbers. The make tab always shows
    /// current power. The star tab shows a single value when full-starred, and otherwise current
    /// power against ComputeHuoLiZhi at starNum+1: a weapon at 3 stars compares power with
    /// ComputeHuoLiZhi(base, 4, false, 1f). The break tab compares power with the value at the
    /// current star using the true flag and breakRate.
    /// </summary>
    void RefreshHuoLiZhi(GameObject parent) {
        if (parent.Equals(mUIMakeBtn.gameObject)) {
            mUIHuoLiZhi.SetActive(true); mUIHuoLiZhiChange.SetActive(false);
            RefreshHuoLiZhi(mWeaponData.power);
        } else if (parent.Equals(mUITogglestar.gameObject)) {
            if (mWeaponData.IsFullStar()) {
                mUIHuoLiZhi.SetActive(true);mUIHuoLiZhiChange.SetActive(false);
            } else {
                mUIHuoLiZhi.SetActive(false); mUIHuoLiZhiChange.SetActive(true);
            }
            RefreshHuoLiZhi(mWeaponData.power);
            // Both labels are written even when the change panel is hidden, so switching tabs
            // never shows stale numbers.
            RefreshHuoLiZhiChange(mWeaponData.power, WeaponData.ComputeHuoLiZhi(mWeaponData.GetCfg().baseHuoLiZhi, mWeaponData.starNum + 1, false, 1f));
        } else if (parent.Equals(mUIToggleBreak.gameObject)) {
            // A weapon not yet bought or already broken gets the single panel, which makevalue
            // below fills with the break value rather than current power.
            if (!mWeaponData.buyFlag||mWeaponData.inBreakStatus) {
                mUIHuoLiZhi.SetActive(true); mUIHuoLiZhiChange.SetActive(false);
            } else {
                mUIHuoLiZhi.SetActive(false); mUIHuoLiZhiChange.SetActive(true);
            }
            int makevalue = WeaponData.ComputeHuoLiZhi(mWeaponData.GetCfg().baseHuoLiZhi, mWeaponData.starNum, true, mWeaponData.GetCfg().breakRate);
            RefreshHuoLiZhi(makevalue);
            RefreshHuoLiZhiChange(mWeaponData.power, makevalue);
        }
    }
    void RefreshHuoLiZhi(int value) {
        // The label is looked up on each call rather than cached in Awake.
        UILabel label = mUIHuoLiZhi.transform.Find("Num").GetComponent<UILabel>();
        label.text = value.ToString();
    }
    void RefreshHuoLiZhiChange(int old,int _new) {
        UILabel labelold = mUIHuoLiZhiChange.transform.Find("OldPower").GetComponent<UILabel>();
        UILabel labelnew = mUIHuoLiZhiChange.transform.Find("NewPower").GetComponent<UILabel>();
        labelold.text = old.ToString(); labelnew.text = _new.ToString();
    }


    //刷新制作面板物品的数目
    void RefreshMaterialNum(object arg0,int arg1) {
        // Updates only the owned/needed count text of the three material slots; icons and
        // visibility are left to RefreshMakerUI and RefreshBreakUI. Each config list must hold
        // exactly two entries, [id, needed]. Any other length gives id 0 and needed 0, which
        // passes the comparison for any non-negative owned count.
        WeaponGrowCfg cfg = ArsenalGrowCfgMag.GetInstance().GetGrowCfg(mWeaponData.id);
        if (cfg == null)
            return;
        //卡牌数据
        int cardmakeid=cfg.makeCard.Count==2?cfg.makeCard[0]:0;//卡牌id
        int cardmakenum = cfg.makeCard.Count == 2 ? cfg.makeCard[1] : 0;//卡牌num
        //碎片数据
        int fragmakeid = cfg.makeFrag.Count == 2 ? cfg.makeFrag[0] : 0;//碎片ID
        int fragmakenum = cfg.makeFrag.Count == 2 ? cfg.makeFrag[1] : 0;//碎片NUM
        //分解数据
        int breakcardid = cfg.breakCard.Count == 2 ? cfg.breakCard[0] : 0;
        int breakcardnum = cfg.breakCard.Count == 2 ? cfg.breakCard[1] : 0;
        //调用某个接口刷新显示材料数目
        PropData data = PropManager.GetInstance().GetPropData(cardmakeid);
        // Uses NGUI color tags: green when enough is owned, red otherwise, and "[-]" closes the
        // color. Owning 3 of 5 gives "[ff0000]3 / 5[-]", shown in red.
        string color = data.num >= cardmakenum ? "[00ff00]" : "[ff0000]";
        mCardMake.CustomNum(color + data.num + " / " + cardmakenum + "[-]");
        data = PropManager.GetInstance().GetPropData(fragmakeid);
        color = data.num >= fragmakenum ? "[00ff00]" : "[ff0000]";
        mFragMake.CustomNum(color + data.num + " / " + fragmakenum + "[-]");
        data = PropManager.GetInstance().GetPropData(breakcardid);
        color = data.num >= breakcardnum ? "[00ff00]" : "[ff0000]";
        mCardBreak.CustomNum(color + data.num + " / " + breakcardnum + "[-]");
    }
    void RefreshMakerUI()
    {
        // Returns early, leaving the panel as it was, if there is no weapon, no weapon config or
        // no grow config.
        if (mWeaponData == null)
            return;
        if (mWeaponData.GetCfg() == null)
            return;
        WeaponGrowCfg cfg = ArsenalGrowCfgMag.GetInstance().GetGrowCfg(mWeaponData.id);
        if (cfg == null)
            return;
        //卡牌数据
        int cardmakeid=cfg.makeCard.Count==2?cfg.makeCard[0]:0;//卡牌id
        int cardmakenum = cfg.makeCard.Count == 2 ? cfg.makeCard[1] : 0;//卡牌num
        //碎片数据
        int fragmakeid = cfg.makeFrag.Count == 2 ? cfg.makeFrag[0] : 0;//碎片ID
        int fragmakenum = cfg.makeFrag.Count == 2 ? cfg.makeFrag[1] : 0;//碎片NUM
        //内容
        mCardMake.refreshUI(new PropData(cardmakeid));
        mCardMake.CustomName(mWeaponData.weaponName);
        PropData data = PropManager.GetInstance().GetPropData(cardmakeid);
        string color = data.num >= cardmakenum ? "[00ff00]" : "[ff0000]";
        mCardMake.CustomNum(color + data.num + " / " + cardmakenum + "[-]");
		// buyFlag decides the layout: once bought, the materials, coin icon, cost and button are
		// hidden and the "Already" node is shown instead.
		mCardMake.gameObject.SetActive(!mWeaponData.buyFlag);
        mFragMake.refreshUI(new PropData(fragmakeid));
        mFragMake.CustomName(mWeaponData.weaponName);
        data = PropManager.GetInstance().GetPropData(fragmakeid);
        color = data.num >= fragmakenum ? "[00ff00]" : "[ff0000]";
        mFragMake.CustomNum(color + data.num + " / " + fragmakenum + "[-]");
		mFragMake.gameObject.SetActive(!mWeaponData.buyFlag);
		mUIMake.transform.Find("Coin").gameObject.SetActive(!mWeaponData.buyFlag);
		mLabelCostNum.text = cfg.makeCoin.ToString();
		mLabelCostNum.gameObject.SetActive(!mWeaponData.buyFlag);
		mUIAlreadyMake.SetActive(mWeaponData.buyFlag);
		mUIMakeButton.SetActive(!mWeaponData.buyFlag);
		// The button's red dot and the tab's red dot both follow CanMake.
		mUIMakeButton.transform.Find("Red").gameObject.SetActive(mWeaponData.CanMake());
        mUIMakeBtnRed.SetActive(mWeaponData.CanMake());
    }
    void RefreshBreakUI()
    {
        // Expects mWeaponData to be set, as RefreshData does before calling it.
        WeaponGrowCfg cfg = ArsenalGrowCfgMag.GetInstance().GetGrowCfg(mWeaponData.id);
        if (cfg == null)
            return;
        //分解数据
        int breakcardid = cfg.breakCard.Count == 2 ? cfg.breakCard[0] : 0;
        int breakcardnum = cfg.breakCard.Count == 2 ? cfg.breakCard[1] : 0;
        mCardBreak.refreshUI(new PropData(breakcardid));
        mCardBreak.CustomName(mWeaponData.weaponName);
        // inBreakStatus plays the role buyFlag plays on the make panel: once true, materials, cost
        // and button give way to the "Already" node.
        mCardBreak.gameObject.SetActive(!mWeaponData.inBreakStatus);
        PropData prop = PropManager.GetInstance().GetPropData(breakcardid);
        string color = prop.num >= breakcardnum ? "[00ff00]" : "[ff0000]";
        mCardBreak.CustomNum(color + prop.num + " / " + breakcardnum + "[-]");
        mLabelBreakCardNum.text = cfg.breakCoin.ToString();
        mLabelBreakCardNum.gameObject.SetActive(!mWeaponData.inBreakStatus);
        GameObject breakCoin = mUIBreak.transform.Find("Coin").gameObject;
        breakCoin.SetActive(!mWeaponData.inBreakStatus);
        mUIAlreadyBreak.SetActive(mWeaponData.inBreakStatus);
        mUIBreakBtn.SetActive(!mWeaponData.inBreakStatus);
        mUIBreakBtn.transform.Find("Red").gameObject.SetActive(mWeaponData.CanBreak());
        mUIBreakBtnRed.SetActive(mWeaponData.CanBreak());
        // Writes the shared HuoLiZhi labels for the break tab whichever tab is selected.
        // RefreshData therefore calls RefreshHuoLiZhi for the selected tab afterwards, so that
        // tab's values are the ones left showing.
        RefreshHuoLiZhi(mUIToggleBreak.gameObject);//火力值
    }
    //刷新升星数据
    void RefreshStarUI()
    {
        // The star row is drawn before the config lookup, so it still updates when the grow config
        // is missing.
        if (mWeaponData == null)
            return;
        //显示星级
        WeaponUnion.ShowStar(mUIStarSt, mWeaponData.starNum);
        WeaponGrowCfg cfg = ArsenalGrowCfgMag.GetInstance().GetGrowCfg(mWeaponData.id);
        if (cfg == null)
            return;
        // Index 0 of the cost list fills the coin label and index 1 the money label, so the list
        // needs at least two entries.
        List<int> upstarcost = WeaponData.GetUpStarCost(cfg, mWeaponData.starNum);
        mUIStar.transform.Find("Coin").gameObject.SetActive(!mWeaponData.IsFullStar());
        mStarUpCoinNum.text = upstarcost[0].ToString();
        mStarUpCoinNum.gameObject.SetActive(!mWeaponData.IsFullStar());
        mUIStar.transform.Find("Money").gameObject.SetActive(!mWeaponData.IsFullStar());
        mStarUpMoneyNum.text = upstarcost[1].ToString();
        mStarUpMoneyNum.gameObject.SetActive(!mWeaponData.IsFullStar());
        mUIStarUpBtn.SetActive(!mWeaponData.IsFullStar());
        mUIStarUpBtn.transform.Find("Red").gameObject.SetActive(mWeaponData.CanUpStar());
        mUIStarStarRed.SetActive(mWeaponData.CanUpStar());
        RefreshHuoLiZhi(mUITogglestar.gameObject);//火力值
        // When full-starred, the star row moves to a centred position. The "Already" badge stays
        // hidden while the full-star effect is pending, and PlayFullStaticStarTween reveals it
        // later.
        if (mWeaponData.IsFullStar())
        {
            mUIStarSt.transform.localPosition = new Vector3(74.6f, 7.4f, 0);
            mUIAlreadyStar.SetActive(!mIsNeedPlayFullSpec);
        }
        else
        {
            mUIStarSt.transform.localPosition = new Vector3(-25.78f, 6.9f, 0);
            mUIAlreadyStar.SetActive(false);
        }
    }
    void ShowTopName(GameObject mUIToggle)
    {
        // On the make tab only the centre name shows. The star and break tabs show left name,
        // arrow and right name, all set to the same weapon name.
        ShowTopApt(mUIToggle);
        mUILabelLeftName.text   = mWeaponData.weaponName;
        mUILabelRightName.text  = mWeaponData.weaponName;
        mUILabelCenter.text     = mWeaponData.weaponName;
        mSpriteArraw.SetActive(!mUIToggle.Equals(mUIMakeBtn.gameObject));
        mUILabelLeftName.gameObject.SetActive(!mUIToggle.Equals(mUIMakeBtn.gameObject));
        mUILabelRightName.gameObject.SetActive(!mUIToggle.Equals(mUIMakeBtn.gameObject));
        mUILabelCenter.gameObject.SetActive(mUIToggle.Equals(mUIMakeBtn.gameObject));

    }
    void ShowTopApt(GameObject obj)
    {
        // The left sprite is the current aptitude. The right sprite repeats it on the make tab; on
        // other tabs it shows the aptitude GetAptitude returns for one more star, taking the break
        // state into account.
        mUIAptLeftSp.spriteName = WeaponUnion.GetAptName(mWeaponData.gunAptitude);
        if (obj.Equals(mUIMakeBtn.gameObject))
            mUIAptRightSp.spriteName = WeaponUnion.GetAptName(mWeaponData.gunAptitude);
        else
        {
            int currnextAptitude = WeaponData.GetAptitude(mWeaponData.GetCfg().aptitudes, mWeaponData.starNum+1, mWeaponData.inBreakStatus);
            //满星显示下一级对应的资质是自己
            if (mWeaponData.starNum + 1 > WeaponData.MaxStar)
                currnextAptitude = mWeaponData.gunAptitude;
            mUIAptRightSp.spriteName = WeaponUnion.GetAptName(currnextAptitude);
        }
    }


	/***外部调用 武器数据更新后 刷新显示界面***/
    void RefreshData(object arg,int arg1=0)
    {
        // Redraws all three panels before choosing a tab, so switching tabs later only toggles
        // visibility. The first time, mLastSelectTab is null, so the make toggle is switched on
        // and selected; because the previous tab is null, no material event is sent. After this
        // branch mLastSelectTab is never null, which ShowEditorBottomPanel depends on.
        WeaponData wd = arg as WeaponData;//转换成武器数据
        mWeaponData = wd;
        RefreshStarUI();
        RefreshMakerUI();
        RefreshBreakUI();
        if (mLastSelectTab == null)
        {
            mUIMakeBtn.value=true;
            SelectMakeTab(mUIMakeBtn.gameObject);
        }
        else{
            ShowTopName(mLastSelectTab);
            RefreshHuoLiZhi(mLastSelectTab);//火力值
        }
        ShowEditorBottomPanel();
    }

    void ShowEditorBottomPanel()
    {
        // Exactly one sub-panel is active when mLastSelectTab is one of the three tab objects.
        mUIStar.SetActive(mLastSelectTab.Equals(mUITogglestar.gameObject));
        mUIBreak.SetActive(mLastSelectTab.Equals(mUIToggleBreak.gameObject));
        mUIMake.SetActive(mLastSelectTab.Equals(mUIMakeBtn.gameObject));
    }

	//炼制武器
    void ClickMakeBtn(GameObject obj)
    {                              
        // A failed check shows a hint and changes nothing. On success the cost is paid before the
        // weapon is added to the player's list. The material event carries tab index 1. The task
        // record uses 1 as its first value, as star-up uses 2 and break uses 3.
        AudioManger.m_isPlayBackMusic = false;
        WeaponGrowCheck check = mWeaponData.CheckMake();
        if(check.result!=WeaponConditionCheck.success)
        {
           ShowCheckGuideWin(check);
           return;
        }
        else
        {
            PlayerWeaponMakeAndBreakSound();
            mWeaponData.PayMake();
            PlayerWeaponDataManager.GetInstance().addWeapon(mWeaponData);
            ArsenalList.selectedWeapon = mWeaponData;
            EventManager.GetInstance().dispath(EventKey.UPDATA_ARSENAL_MATERIAL, null, 1);
            PlayerMakeAndBreakSpec();
            mUIPopWin.PopWin(mWeaponData);
            TaskRecord.Instance.RecordData(TaskType.weapongrow, 1f, 0f, 0f, 0f);
        }
    }
    /// <summary>
    /// Set when a star-up reaches the last star. RefreshStarUI reads it to keep the "Already" badge
    /// hidden, and PlayFullStaticStarTween clears it after showing the badge.
    /// </summary>
    bool mIsNeedPlayFullSpec = false;
    void ClickUpStarBtn(GameObject obj)
    {
		AudioManger.m_isPlayBackMusic = false;
        // Unlike the make and break handlers, a failure here does not return early, but the else
        // branch still keeps the failure path free of side effects.
        var check = mWeaponData.CheckUpStar();
        if (check.result != WeaponConditionCheck.success)
        {
            ShowCheckGuideWin(check);
        }
        else
        {
            PlayerWeaponGrowSound();
            mWeaponData.PayUpStar();
            // starNum is raised only after paying. The effect gets starNum-1, the count before the
            // upgrade, which is also the zero-based index of the star just gained: going from 2 to
            // 3 stars plays on star child 2.
            ++mWeaponData.starNum;
            // The new star count is saved at once, and the task record below receives the count
            // after the upgrade.
            PlayerWeaponDataManager.SaveData();//主动存储
            ArsenalList.selectedWeapon = mWeaponData;
            PlayerUpStarSpec(mWeaponData.starNum-1);//升星播放特效
            EventManager.GetInstance().dispath(EventKey.UPDATA_ARSENAL_MATERIAL, null, 2);
            TaskRecord.Instance.RecordData(TaskType.weapongrow, 2f, mWeaponData.starNum, 0f, 0f);
        }
    }
    void ClickBreakBtn(GameObject obj)
    {
		AudioManger.m_isPlayBackMusic = false;
        // Only this handler sets m_isPlayBackMusic back to true when the check fails.
        WeaponGrowCheck check = mWeaponData.CheckBreak();
        if (check.result != WeaponConditionCheck.success)
        {
			AudioManger.m_isPlayBackMusic = true;
            ShowCheckGuideWin(check);
            return;
        }
        else {
            PlayerWeaponMakeAndBreakSound();
            mWeaponData.PayBreak();
            // The break state is set after PayBreak and saved. UNION_WEAPON_CHANGE below then
            // sends the changed weapon to listeners.
            mWeaponData.inBreakStatus=true;
            PlayerWeaponDataManager.SaveData();//主动存储
            ArsenalList.selectedWeapon = mWeaponData;
            EventManager.GetInstance().dispath(EventKey.UPDATA_ARSENAL_MATERIAL, null, 3);
            PlayerMakeAndBreakSpec();
            mUIPopWin.PopWin(mWeaponData,true);
            //发送一个分解通知 主战界面会用到
            EventManager.GetInstance().dispath(EventKey.UNION_WEAPON_CHANGE, mWeaponData, 0);
            TaskRecord.Instance.RecordData(TaskType.weapongrow, 3f, 0f, 0f, 0f);
        }
    }
    void ShowCheckGuideWin(WeaponGrowCheck check)
    {
        // Shortage results (breakcard, coin, energy, frag, makecard) open the not-enough dialog.
        // havenot, other and notfullstar show a toast at pos_toast. Any other result, success
        // included, does nothing.
        switch (check.result)
        {
            case WeaponConditionCheck.breakcard:
                ShotNotEnoughWin(check);
                break;
            case WeaponConditionCheck.coin:
                ShotNotEnoughWin(check);
                break;
            case WeaponConditionCheck.energy:
                ShotNotEnoughWin(check);
                break;
            case WeaponConditionCheck.frag:
                ShotNotEnoughWin(check);
                break;
            case WeaponConditionCheck.havenot:
                Helper.ToastShow("未拥有该武器", pos_toast);
                break;
            case WeaponConditionCheck.makecard:
                ShotNotEnoughWin(check);
                break;
            case WeaponConditionCheck.other:
                Helper.ToastShow("数据错误", pos_toast);
                break;
            case WeaponConditionCheck.notfullstar:
                Helper.ToastShow("未满星！", pos_toast);
                break;
            default:break;
        }
    }

    //播放制作物品音效
    void PlayerWeaponMakeAndBreakSound() {
        // Both sound helpers clear Charge.isCharging first and play only when an AudioManger
        // instance exists.
        Charge.isCharging = false;
        if (AudioManger.m_instance != null)
        {
            AudioManger.m_instance.PlayGeneAudio(gameObject,AudioCfg.UISound.weaponMake);
        }
    }

    void PlayerWeaponGrowSound() {
        Charge.isCharging = false;
        if (AudioManger.m_instance != null)
        {
            AudioManger.m_instance.PlayGeneAudio(gameObject, AudioCfg.UISound.weaponGrow);
        }
    }

    //不足提示跳转到商城选购
    void ShotNotEnoughWin(WeaponGrowCheck check) {
        // Hides the popup background (restored by ClickCancelWin) and shows the missing prop with
        // the needed count. For the two listed ids both dialog buttons only cancel and
        // IsGoBackFromStore is set at once. For every other id the confirm button goes to
        // ClickGoToShop.
        EventManager.GetInstance().dispath(EventKey.UPDATA_ARSENAL_POPBG, false);
        PropData propDat = new PropData();
        propDat.id = check.propId;
        propDat.num = check.needNum;
        if (propDat.id != 10201 && propDat.id != 10202)
        {
            ComDialog.GetInstance().ShowProp(propDat, new UIEventListener.VoidDelegate(ClickGoToShop), new UIEventListener.VoidDelegate(ClickCancelWin));
        }
        else
        {
            IsGoBackFromStore = true;
            ComDialog.GetInstance().ShowProp(propDat, new UIEventListener.VoidDelegate(ClickCancelWin), new UIEventListener.VoidDelegate(ClickCancelWin));
        }
    }

    void ClickGoToShop(GameObject mUILastBtn)
    {
        // The flag is set before dispatching, so the screen that handles the confirmation already
        // sees it.
        IsGoBackFromStore = true;
        EventManager.GetInstance().dispath(EventKey.COMDIALOG_CLICK_YES,null);
    }

    void ClickCancelWin(GameObject mUILastBtn)
    {
        EventManager.GetInstance().dispath(EventKey.UPDATA_ARSENAL_POPBG, true);
    }

    void PlayerUpStarSpec(int curstarnum)
    {
        // Each child is detached before Destroy because Destroy takes effect only at the end of
        // the frame; without detaching, childCount would never drop and the loop would not end.
        while (mUISupSpecial.transform.childCount > 0)
        {
            GameObject nochild = mUISupSpecial.transform.GetChild(0).gameObject;
            nochild.transform.parent = null;
            GameObject.Destroy(nochild);
        }
        // curstarnum at MaxStar-1 or above means this upgrade reached the last star. Input stays
        // disabled until EnableUIcLICK runs, which keeps clicks out while the full-star sequence
        // plays.
        if (curstarnum >= WeaponData.MaxStar-1)
        {
            mIsNeedPlayFullSpec = true;
            UICamera.enableInput = false;
            PlanTool.Instance.AddFrameTask("playerfullstarspec",10,PlayerFullStarSpec);
            return;
        }
        // Below the last star, one sweep effect plays plus one effect on the newly gained star.
        GameObject upStarSpec = LoadSpec(mUISupSpecial.transform, "Arsenal/shengxin 1");
        upStarSpec.transform.localScale =new Vector3(45f, 20f, 30f);
        upStarSpec.transform.localPosition = new Vector3(-62.8f,26.8f, -134.41f);
        PlayOneStarSpec(curstarnum);
    }

    void PlayOneStarSpec(int index)
    {
        // index is a zero-based child of the Grid under the star row. The effect is placed at that
        // star's world position, and the star is passed as the render-queue target.
        Transform starnode = mUIStarSt.transform.Find("Grid").GetChild(index);
        if(starnode!=null)
        {
            GameObject starspec = LoadSpec(mUISupSpecial.transform, "Arsenal/starTx",starnode.gameObject);
            starspec.transform.localScale = new Vector3(35, 35, 35);
            starspec.transform.position = starnode.position;
        }
    }

    /// <summary>
    /// Plays the star effect on the first five star nodes, then schedules the badge at 0.5 and
    /// input back on at 0.6, so the badge appears before clicks resume.
    /// </summary>
    void PlayerFullStarSpec(object arg)
    {
        //显示满星的星
        for (int i = 0; i < 5; i++)
            PlayOneStarSpec(i);
        PlanTool.Instance.AddTimeTask("PlayFullStaticStarTween",0.5f,PlayFullStaticStarTween);
        PlanTool.Instance.AddTimeTask("PlayFullStaticStarTweenenableclick", 0.6f, EnableUIcLICK);
    }

    void PlayFullStaticStarTween(object arg)
    {
        // The badge is shown before the tween is read. Without a TweenScale the method returns
        // early, so the badge keeps its current scale and mIsNeedPlayFullSpec stays set.
        mUIAlreadyStar.SetActive(true);
        TweenScale tw = mUIAlreadyStar.transform.GetComponent<TweenScale>();
        if (tw == null)
            return;
        // Resetting to the tween's start scale and shortening delay and duration makes the badge
        // pop in over 0.1 each time.
        mUIAlreadyStar.transform.localScale = tw.from;
        tw.delay = 0;
        tw.duration = 0.1f;
        tw.duration2 = 0;
        tw.PlayForward();
        mIsNeedPlayFullSpec = false;
    }
    void EnableUIcLICK(object arg)
    {
        UICamera.enableInput = true;
    }

    void PlayerMakeAndBreakSpec() 
    {
        // The old effect is removed with DestroyImmediate because a deferred Destroy would leave
        // an object named "specadd" in place while the new one, which gets the same name, is added
        // in this frame.
        Transform spObj = mUIPopWin.transform.Find("specadd");
        if (spObj != null)
            GameObject.DestroyImmediate(spObj.gameObject);
        WaitToPlaySpec();      
    }

    void WaitToPlaySpec()
    {
        // The effect goes under the pop window, with "circlebg" as its render-queue target, and is
        // named so the next PlayerMakeAndBreakSpec call can find and remove it.
        GameObject fatherTarget = mUIPopWin.transform.Find("circlebg").gameObject;
        GameObject makeSpec = LoadSpec(mUIPopWin.transform, "Arsenal/PopWin-BJ", fatherTarget);
        makeSpec.name = "specadd";
        makeSpec.transform.localScale = new Vector3(240, 240, 240);
        makeSpec.transform.localPosition = new Vector3(8.27f,27.4f, 800f);
    }

    GameObject LoadSpec(Transform father,string url,GameObject target=null)
    {
         // url is a path under a Resources folder. The instance is switched on and parented, then
         // AdjustEffectRQ is reused or added, given the optional target and applied. Callers set
         // scale and position afterwards.
         GameObject tmpObj = (GameObject)Instantiate(Resources.Load(url));
         tmpObj.SetActive(true);
         tmpObj.transform.parent = father;
         AdjustEffectRQ bt = tmpObj.GetComponent<AdjustEffectRQ>();
         if (bt == null)
             bt = tmpObj.AddComponent<AdjustEffectRQ>();
         bt.mTarget = target;
         bt.AdjustRQ();
         return tmpObj;
    }

    /// <summary>
    /// Advances 0.01 per frame and wraps to 0 once above 1: starting from 0 it passes 1 after 101
    /// frames, then restarts at 0.01. The speed therefore depends on frame rate.
    /// </summary>
    float mTickTimer = 0;
    void PlayMadeSpec()
    {
        if (mTickTimer > 1)
        {
            mTickTimer = 0;
        }
        mTickTimer += 0.01f;
        // Looked up every frame. The same value is used for both axes of the "_Mask" texture
        // offset, so the mask moves diagonally.
        GameObject skill = mUIMake.transform.Find("Already/GameObject/Plane").gameObject;
        Renderer r = skill.GetComponent<Renderer>();
        if (r != null)
        {
            Material cur = r.materials[0];
            cur.SetTextureOffset("_Mask", new Vector2(mTickTimer, mTickTimer));
        }
    }
	/***************引导***************/
	void GuiderMakeMaterial(object arg1, int arg2)
	{
		// The screen position is set before CheckGuidClone for step 65. On the returned object the
		// button is hidden and a 1000 by 800 BoxCollider is added, with GuiderMakeBtn passed as
		// the callback.
		GuiderBehavior.m_localScreenPos = new Vector3(48, -130, 700);
		GameObject main = GuiderManager.CheckGuidClone(65, mUIMake, true, GuiderMakeBtn, true);
		main.transform.Find("UpButton").gameObject.SetActive(false);
		BoxCollider box = main.AddComponent<BoxCollider>();
		box.size = new Vector3(1000, 800, 0);
	}
	void GuiderMakeBtn(GameObject obj)
	{
		// Runs step 66 only if StepCheck allows it, then points the returned object's button at
		// GuiderMakeWeapon.
		if (GuiderManager.StepCheck(66, 1, 1))
		{
			GuiderBehavior.m_localScreenPos = new Vector3(318.19f, -133, 700);
			GameObject main = GuiderManager.CheckGuidClone(66, mUIMake, true, null, true);
			GameObject makeBtn = main.transform.Find("UpButton").gameObject;
			UIEventListener.Get(makeBtn).onClick = GuiderMakeWeapon;
		}
	}
	void GuiderMakeWeapon(GameObject obj)
	{
		// Moves the guide index to 67 and cleans up the guide before running the real make
		// handler; the null argument is not read there.
		GuiderManager.currGuidingIndex = 67;
		GuiderManager.CleanGuider();
		ClickMakeBtn(null);
	}
	void GuiderStarTab(object arg1, int arg2)
	{
		// For step 70 the returned tab's toggle gets depth 391 and is switched on.
		GameObject tab = GuiderManager.CheckGuidClone(70, mUITogglestar.gameObject, true, ClickGuiderStarTab, true);
		UIToggle toggle = tab.GetComponent<UIToggle>();
		toggle.depth = 391;
		toggle.value = true;
	}
	void ClickGuiderStarTab(GameObject obj)
	{
		// The star panel is shown by hand because the tutorial click does not pass through the
		// tab's own click handler.
		mUIStar.SetActive(true);
		mUIBreak.SetActive(false);
		mUIMake.SetActive(false);
		SelectStarTab(mUITogglestar.gameObject);
		if (GuiderManager.StepCheck(71, 1, 1))
		{
			GuiderBehavior.m_localScreenPos = new Vector3(144.00f, -118.8f, 700);
			GameObject main = GuiderManager.CheckGuidClone(71, mUIStar, true, GuiderUpstarBtn, true);
			main.transform.Find("UpButton").gameObject.SetActive(false);
			BoxCollider box = main.AddComponent<BoxCollider>();
			box.size = new Vector3(1000, 800, 0);
			// Only the label on the returned object is set to "0"; the real cost label and the
			// payment are not changed.
			UILabel label = main.transform.Find("CoinCost").GetComponent<UILabel>();
			label.text = "0";
		}
	}
	void GuiderUpstarBtn(GameObject obj)
	{
		if (GuiderManager.StepCheck(72, 1, 1))
		{
			GuiderBehavior.m_localScreenPos = new Vector3(318.19f, -133, 700);
			GameObject main = GuiderManager.CheckGuidClone(72, mUIStar, true, null, true);
			GameObject makeBtn = main.transform.Find("UpButton").gameObject;
			UIEventListener.Get(makeBtn).onClick = GuiderUpstarWeapon;
		}
	}
	void GuiderUpstarWeapon(GameObject obj)
	{
		GuiderManager.currGuidingIndex = 73;
		GuiderManager.CleanGuider();
		// Star-up runs through the real handler, then the tutorial goes straight on to the break
		// tab step.
		ClickUpStarBtn(null);
		GuiderBreakTab(null, 0);
	}
	void GuiderBreakTab(object arg1, int arg2)
	{
		// Step 74 uses the break toggle, and the returned object's UIToggle is removed, with
		// ClickGuiderBreakTab as the callback.
		GameObject tab = GuiderManager.CheckGuidClone(74, mUIToggleBreak.gameObject, true, ClickGuiderBreakTab, true);
		UIToggle toggle = tab.GetComponent<UIToggle>();
		Destroy(toggle);
	}
	void ClickGuiderBreakTab(GameObject obj)
	{
		// Shows the break panel by hand, selects the tab, then signals PLAYER_HELP_END.
		mUIStar.SetActive(false);
		mUIBreak.SetActive(true);
		mUIMake.SetActive(false);
		SelectBreakTab(mUIToggleBreak.gameObject);
		EventManager.GetInstance().dispath(EventKey.PLAYER_HELP_END, null);
	}
	void Guiderbreakmaterial(object arg1, int arg2)
	{
		GuiderBehavior.m_localScreenPos = new Vector3(144.00f, -118.8f, 700);
		// Step 76: the button is hidden, a large collider is added and the "bg" child is destroyed
		// on the returned object. Its callback dispatches PLAYER_HELP_FISRT.
		GameObject main = GuiderManager.CheckGuidClone(76, mUIBreak, true, GuiderCloseArsenal, true);
		main.transform.Find("UpButton").gameObject.SetActive(false);
		BoxCollider box = main.AddComponent<BoxCollider>();
		box.size = new Vector3(1000, 800, 0);
		//删除不需要显示的数据
		Destroy(main.transform.Find("bg").gameObject);
	}
	void GuiderCloseArsenal(GameObject obj)
	{
		EventManager.GetInstance().dispath(EventKey.PLAYER_HELP_FISRT , null);
	}
    // The names other screens use for these
    public static Vector3 view { get { return pos_toast; } set { pos_toast = value; } }
    /// <summary>
    /// Both properties read and write the same static fields as pos_toast and IsGoBackFromStore, so
    /// a change through either name is seen through the other.
    /// </summary>
    public static bool showingDir { get { return IsGoBackFromStore; } set { IsGoBackFromStore = value; } }
}
