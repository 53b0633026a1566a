/*
 * Runs the newbie guide from static state: it keeps the main step id in PlayerPrefs under one key,
 * builds the on-screen GuiderBehavior on first use, and answers step checks for other code.
 * StartGuid pulls a saved step back to a resume point of its section. StepCheck tells a caller
 * whether its step is the current one or a little ahead, and CheckGuid and CheckGuidClone pass a
 * step to the guider object. IsOpenGuid switches the guide off; it is not stored in PlayerPrefs
 * and starts true on each run. The long run of properties at the end are extra names for the same
 * few values.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuiderManager {
	public delegate void GuideStepCallBack();
	private static int guideStep_;
	private static GuiderBehavior guider_;
	private static int shootControler_;

	public static bool IsScene2 = false;

	public static bool IsOpenGuid = true;

	/// <summary>
	/// Creates the guider on first access: it loads the "Guider" prefab through UILoader, parents
	/// it under the first UIRoot at z -700 with unit scale, and adds GuiderBehavior. If the load
	/// returns null, nothing is cached, so the next access tries again and this property yields
	/// null.
	/// </summary>
	private static GuiderBehavior guider {
		get {
			if(guider_ == null) {
				GameObject obj = UILoader.GetInstance().resourceLoad("Guider");
				if(obj == null)
					return null;
				obj.transform.parent = UIRoot.list[0].transform;
				obj.transform.localScale = Vector3.one;
				obj.transform.localPosition = new Vector3(0, 0, -700);
				guider_ = obj.AddComponent<GuiderBehavior>();
			}
			return guider_;
		}
	}

	/// <summary>
	/// Going through the guider property creates the guider if needed; it is then reset with
	/// RestGuider(true) and left inactive.
	/// </summary>
	public static void LoadGuider()
	{
		guider.RestGuider(true);
		guider.gameObject.SetActive(false);
	}

	/// <summary>
	/// Zero doubles as "not loaded". While the cached value is 0, every read goes back to
	/// PlayerPrefs (key newplayerguiderstep, default 0); once nonzero, the value is served from
	/// memory. The setter updates the cache and calls PlayerPrefs.SetInt only, with no
	/// PlayerPrefs.Save here.
	/// </summary>
	public static int GuideStep {
		get {
			if(guideStep_ == 0) {
				guideStep_ = PlayerPrefs.GetInt("newplayerguiderstep", 0);
			}
			return guideStep_;
		}
		set {
			guideStep_ = value;
			PlayerPrefs.SetInt("newplayerguiderstep", guideStep_);
		}
	}


	public static void StartGuid()
	{
		if(!IsOpenGuid) return;
		HandleGuiderStep();
	}

	/// <summary>
	/// Moves a saved step to a resume point of its section, usually back and for a few values such
	/// as 46 or 56 slightly forward; steps 0 and 1 are left alone. The ranges don't overlap and no
	/// target lands in a later range, so at most one branch fires per call. Example: a saved 30
	/// (sniperopenaim) falls in 23 to 39 and becomes 22. InitGunData swaps the weapons, and the
	/// gold and diamond Charge rewards are zeroed.
	/// </summary>
	static void HandleGuiderStep()
	{
		if(GuideStep >= (int)GuiderCfg.SeptDef.enterselectlevel
		   && GuideStep < (int)GuiderCfg.SeptDef.enterselecttwo)
		{
			GuideStep = (int)GuiderCfg.SeptDef.newWeapon;
			Charge.FreeCleanReward = 0;						
		}
		if(GuideStep >= (int)GuiderCfg.SeptDef.enterselecttwo
		   && GuideStep < (int)GuiderCfg.SeptDef.clickbacktomain)
		{
			GuideStep = (int)GuiderCfg.SeptDef.throwfrag;
			InitGunData();		
			Charge.GoldCleanReward = 0;			
			Charge.DiaCleanReward = 0;
		}
		if(GuideStep >= (int)GuiderCfg.SeptDef.clickbacktomain
		   && GuideStep < (int)GuiderCfg.SeptDef.clickgetawardfinish)
		{
			GuideStep = (int)GuiderCfg.SeptDef.clickbacktomain;
		}
		if(GuideStep >= (int)GuiderCfg.SeptDef.clickgetawardfinish
		   && GuideStep < (int)GuiderCfg.SeptDef.clickgetbottomawardfinish)
		{
			GuideStep = (int)GuiderCfg.SeptDef.clickgetawardfinish;
		}
		if(GuideStep >= (int)GuiderCfg.SeptDef.clickgetbottomawardfinish
		   && GuideStep < (int)GuiderCfg.SeptDef.clickenforcebtnfinish)
		{
			GuideStep = (int)GuiderCfg.SeptDef.clickclosetask;
		}
		if(GuideStep >= (int)GuiderCfg.SeptDef.clickenforcebtnfinish
		   && GuideStep < (int)GuiderCfg.SeptDef.enterlevelthree)
		{
			GuideStep = (int)GuiderCfg.SeptDef.clickcloseenforce;
		}
		if(GuideStep >= (int)GuiderCfg.SeptDef.enterlevelthree
		   && GuideStep < (int)GuiderCfg.SeptDef.clickboomcoinfinish)
		{
			GuideStep = (int)GuiderCfg.SeptDef.levelthreeoverconfirm;
		}
		if(GuideStep >= (int)GuiderCfg.SeptDef.clickboomcoinfinish
		   && GuideStep < (int)GuiderCfg.SeptDef.clickmakebtnfinish)
		{
			GuideStep = (int)GuiderCfg.SeptDef.clickcloseboom;
		}
		if(GuideStep >= (int)GuiderCfg.SeptDef.clickmakebtnfinish
		   && GuideStep < (int)GuiderCfg.SeptDef.loadmainfinish)
		{
			GuideStep = (int)GuiderCfg.SeptDef.clickmakebtnfinish;
		}
		if(GuideStep >= (int)GuiderCfg.SeptDef.loadmainfinish
		   && GuideStep < (int)GuiderCfg.SeptDef.clickupstarbtnfinish)
		{
			GuideStep = (int)GuiderCfg.SeptDef.loadmainfinish;
		}
		if(GuideStep >= (int)GuiderCfg.SeptDef.clickupstarbtnfinish
		   && GuideStep < (int)GuiderCfg.SeptDef.rectbreakmaterial)
		{
			GuideStep = (int)GuiderCfg.SeptDef.clickupstarbtnfinish;
		}
		if(GuideStep >= (int)GuiderCfg.SeptDef.rectbreakmaterial)
		{
			GuideStep = (int)GuiderCfg.SeptDef.over;
		}
	}

	/// <summary>
	/// Called only from the 23 to 39 branch of HandleGuiderStep: it deletes the weapon with id
	/// M16id, then loads the default main weapon into the main slot.
	/// </summary>
	static void InitGunData()
	{
		PlayerWeaponDataManager.GetInstance().DelWeapon (PlayerWeaponDataManager.M16id);
		PlayerWeaponDataManager.GetInstance().loadWeapon (PlayerWeaponDataManager.defaultMainWeaponId, WeaponData.LoadPos.main);
	}

	/// <summary>
	/// True only when the guide is on and step - GuideStep lies between leftStep and rightStep
	/// inclusive; a step below the current one is always false. With the defaults and GuideStep 10,
	/// steps 10, 11 and 12 give true, while 9 and 13 give false.
	/// </summary>
	public static bool StepCheck(int step, int leftStep = 0, int rightStep = 2)
	{
		if(!IsOpenGuid) return false;
		if(step < GuideStep) return false;
		if(step - GuideStep >= leftStep && step - GuideStep <= rightStep) return true;
		return false;
	}

	/// <summary>
	/// When the guide is off, steps below 78 (SeptDef.over, since newWeapon is 1 and each member
	/// counts up by one) return null. Steps from 78 up, such as the GoodsGuideStep and AdGuideStep
	/// ids, still reach the guider.
	/// </summary>
	public static GameObject CheckGuidClone(int guideStep, GameObject go, bool isSaveScenePos = true, 
	                                   UIEventListener.VoidDelegate fun = null, bool bClone = false)
	{
		if(!IsOpenGuid && guideStep < 78) return null;
		if(guider != null) {
			return guider.StartGuidClone(guideStep, go, isSaveScenePos, fun, bClone);
		}
		return null;
	}

	/// <summary>
	/// Unlike CheckGuidClone, this returns at once whenever the guide is off, whatever the step.
	/// </summary>
	public static void CheckGuid(int guideStep, List<string> descs, List<Vector3> eightPos, GuideStepCallBack fun = null, bool flipX = false)
	{
		if(!IsOpenGuid) return;
		if(guider != null) {
			guider.StartGuidStep(guideStep, descs, eightPos, fun, flipX);
		}
	}

	/// <summary>
	/// Goes through the guider property, so it creates the guider if none exists yet before closing
	/// it.
	/// </summary>
	public static void CleanGuider()
	{
		if(guider != null) {
			guider.CloseGuider(null, 0);
		}
	}

	/// <summary>
	/// A switched-off guide reads as finished here, the same as a saved step at or past over.
	/// </summary>
	public static bool IsFinishGuide()
	{
		if(!IsOpenGuid) return true;
		return GuideStep >= (int)GuiderCfg.SeptDef.over;
	}

	public static void ClearShootState()
	{
		GlobalUtils.isStartTouchShootBtn = false;
		GlobalUtils.ShootFlag = true;
	}
	/// <summary>
	/// Unlike GuideStep, these three side flags are not cached: each get and set goes straight to
	/// PlayerPrefs, with 0 when the key is missing.
	/// </summary>
	public static int IfGuiderBoomSolider
	{
		get{
			return PlayerPrefs.GetInt("ifguiderboomsolider", 0);
		}
		set{
			PlayerPrefs.SetInt("ifguiderboomsolider", value);
		}
	}
	public static int IfGuiderGoodsMaterials
	{
		get{ return PlayerPrefs.GetInt("ifguidergoodsmaterials", 0); }
		set{ PlayerPrefs.SetInt("ifguidergoodsmaterials", value); }
	}
	public static int IfGuiderADPanel
	{
		get{ return PlayerPrefs.GetInt("ifguideradpanel", 0); }
		set{ PlayerPrefs.SetInt("ifguideradpanel", value); }
	}

	// 其它脚本对引导步骤的叫法: the same saved step as GuideStep.
	public static int curGuideStep { get { return GuideStep; } set { GuideStep = value; } }
	/// <summary>
	/// Every alias here is only a forwarding get and set. Writing any of the GuideStep names stores
	/// through GuideStep's setter, and writing any IsOpenGuid name switches the guide for all
	/// readers.
	/// </summary>
	public static int GuiderStep { get { return GuideStep; } set { GuideStep = value; } }
	public static int Guider_Step { get { return GuideStep; } set { GuideStep = value; } }
	public static int guideStep { get { return GuideStep; } set { GuideStep = value; } }
	public static int stepIndex { get { return GuideStep; } set { GuideStep = value; } }
	public static int guideIndexFlag { get { return GuideStep; } set { GuideStep = value; } }
	public static int currGuideID { get { return GuideStep; } set { GuideStep = value; } }
	public static int currenRuning { get { return GuideStep; } set { GuideStep = value; } }
	public static int TaskState { get { return GuideStep; } set { GuideStep = value; } }
	public static int GID { get { return GuideStep; } set { GuideStep = value; } }
	public static int CurGuiderID { get { return GuideStep; } set { GuideStep = value; } }
	// 物资引导 (GoodsGuideStep) and 空袭引导 (AdGuideStep) keep their own saved steps.
	public static int guiderState { get { return IfGuiderGoodsMaterials; } set { IfGuiderGoodsMaterials = value; } }
	/// <summary>
	/// guideAdAlarmStep, tipsGuideStep and curSubMainStep all share the ifguideradpanel key, while
	/// guiderState and guideMainStep share ifguidergoodsmaterials.
	/// </summary>
	public static int guideAdAlarmStep { get { return IfGuiderADPanel; } set { IfGuiderADPanel = value; } }
	public static int tipsGuideStep { get { return IfGuiderADPanel; } set { IfGuiderADPanel = value; } }
	public static bool isGuiding { get { return IsOpenGuid; } set { IsOpenGuid = value; } }
	public static bool isInGuide { get { return IsOpenGuid; } set { IsOpenGuid = value; } }
	public static bool curGuideON { get { return IsOpenGuid; } set { IsOpenGuid = value; } }
	public static bool isOpenLifecycleGuide { get { return IsOpenGuid; } set { IsOpenGuid = value; } }

	// The soldiers' names for the step; isGuideScene is set by AIFactory.init when the level runs its guide layout
	public static int mainStep { get { return GuideStep; } set { GuideStep = value; } }
	public static int guiderID { get { return GuideStep; } set { GuideStep = value; } }
	/// <summary>
	/// isGuideScene and isShootReload are plain statics, not stored in PlayerPrefs, so they start
	/// false on each run; isGuiderLevel and needWaitRepick read and write them.
	/// </summary>
	public static bool isGuideScene = false;
	public static bool isGuiderLevel { get { return isGuideScene; } set { isGuideScene = value; } }
	public static bool isShootReload = false;
	// The in-level screens' names for the saved step, the goods and ad sub-steps and the guide switch
	public static int mGuideStep { get { return GuideStep; } set { GuideStep = value; } }
	public static int cur_step { get { return GuideStep; } set { GuideStep = value; } }
	public static int guideMainStep { get { return IfGuiderGoodsMaterials; } set { IfGuiderGoodsMaterials = value; } }
	public static int curSubMainStep { get { return IfGuiderADPanel; } set { IfGuiderADPanel = value; } }
	public static bool isRunning { get { return IsOpenGuid; } set { IsOpenGuid = value; } }
	public static bool ifHadSpaceDelet { get { return IsOpenGuid; } set { IsOpenGuid = value; } }
	// The reload step waits for the reload to end where the enemy fell before it (the wave is held at step 11)
	public static bool needWaitRepick { get { return isShootReload; } set { isShootReload = value; } }
	// The bomber's one-time guide flag
	// The arsenal's and the lottery's names for the saved step
	public static int curId { get { return GuideStep; } set { GuideStep = value; } }
	public static int curStep { get { return GuideStep; } set { GuideStep = value; } }
	public static int currGuidingIndex { get { return GuideStep; } set { GuideStep = value; } }
	public static int CheckCurrentStep { get { return GuideStep; } set { GuideStep = value; } }
	// The menu's names for the saved step and for the guide being on
	public static int step { get { return GuideStep; } set { GuideStep = value; } }
	public static int currentGuideId { get { return GuideStep; } set { GuideStep = value; } }
	public static bool isFirstScene { get { return IsOpenGuid; } set { IsOpenGuid = value; } }
}
