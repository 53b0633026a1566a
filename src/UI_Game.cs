/*
 * Runs the in-game HUD. Awake looks up each widget under this object by path, Start wires the
 * buttons and the tutorial events, and Update redraws health, ammo, timers, prop cooldowns,
 * crosshairs, warnings and kill streaks from the static state in gl, Charge and GuiderManager.
 * Button handlers turn taps into gl flags. The per-frame show methods read one-shot flags, start
 * their tweens, then clear them. Many tutorial handlers freeze play with Time.timeScale = 0. The
 * matching button handler sets it back to 1 and moves the guide step on.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_Game : MonoBehaviour
{
	private GameObject shoot;
	private GameObject hide;
	private GameObject repick;
	private GameObject left;
	private GameObject right;
	private GameObject pause;
	private GameObject zhuWeapon;
	private GameObject fuWeapon;
	private GameObject change;
	private UISprite smallZoom;
	private UISprite smallZoomAim;
	private UISprite hideZoom;
	private UISprite hideZoomAim;
	private UITexture hideZoomBig;
	private UISprite shootCD;
	private UISprite repickCD;
	private UILabel sCD;
	private UILabel bulletNum;
	private GameObject rocket;
	private GameObject shoulei;
	private GameObject yiliao;
	private UISprite rocketCD;
	private UISprite shouleiCD;
	private UISprite yiliaoCD;
	private UILabel shouleiNum;
	private UILabel yiliaoNum;
	private UILabel rocketNum;
	private UISprite playerBloodShow;
	private UILabel playerBlood;
	private UILabel timeLeft;
	/// <summary>
	/// Seconds left in the current reload, computed in showRepickCD as the remaining shootCD fill
	/// times the weapon's reload time.
	/// </summary>
	private float curcent;

	private UILabel specialEnemy;
	/// <summary>
	/// Seconds the current special-enemy text has been shown. showSpecialInfo clears
	/// gl.eSpecialType once this passes 2.5.
	/// </summary>
	private float specialEnemyDis;
	/// <summary>
	/// Seconds the left-side enemy indicator has been lit. After 2 s showEnemyTips clears
	/// gl.isLeftEnemy, and the next frame hides the indicator and zeroes this.
	/// </summary>
	private float isE_x_Dis;
	/// <summary>
	/// The same kind of display timer, for the right-side enemy indicator.
	/// </summary>
	private float isE_y_Dis;
	/// <summary>
	/// Display timer for the bomb warning. It is zeroed whenever gl.isCanShowBoomTip is false.
	/// </summary>
	private float boomTipDis;
	/// <summary>
	/// Display timer for the enemy-head warning in showEmployKill. It also runs for about 2 s.
	/// </summary>
	private float enemyHeadDis;

	private UISprite enemyRocketTip;//火箭预警
	private UISprite shouleiTip;//手雷预警
	private UISprite enemyBoomTip;//爆炸预警

	//特殊敌人警告
	private UISprite enemyHead;

	private UISprite multKill;
	private UISprite killemid;
	private UISprite killedge1;
	private UISprite killedge2;
	private UISprite killedge3;
	private UISprite killedge4;
	private UISprite killedge5;
	private UISprite killedge6;
	private UILabel multKillScore;

	private UISprite binggoKill;
	private UISprite binggoedge1;
	private UISprite binggoedge2;
	private UISprite binggoedge3;
	private UISprite binggoedge4;
	private UISprite binggoedge5;
	private UISprite binggoedge6;
	private UISprite kulou;
	private UILabel binggoKillScore;

	private UISprite bkill;
	private UILabel killLabel;

	private UISprite showShouleiCD;
	private UISprite showRocketCD;
	private UITexture blooding;
	private UISprite bloodingSmall;
	private UITexture bloodingBig;
	private UISprite useRocket;
	private UISprite useShoulei;

	public GameObject PausePanel;
	public GameObject multKillPanel;
	public GameObject binggoPanel;
	public GameObject killMultNum;
	/// <summary>
	/// Four crosshair pieces used while the scope is on an enemy. OnFindObj and getZoomPos index 0
	/// to 3, so the inspector must fill at least four entries.
	/// </summary>
	public UISprite[] zoomShootAim;
	/// <summary>
	/// Rest positions of zoomShootAim, captured once in Start. zoomAimMove eases the pieces back to
	/// them between shots.
	/// </summary>
	public Vector3[] oldPosAim;
	public UISprite[] zoomShoot;
	/// <summary>
	/// Rest positions of zoomShoot, filled by getZoomPos and used by zoomMove in the same way as
	/// oldPosAim.
	/// </summary>
	public Vector3[] oldPos;

	/// <summary>
	/// Hold time in unscaled seconds, from NGUI's RealTime. Under 0.2 s it is still a tap. Reaching
	/// 0.2 s turns on continuous fire and zeroes it, so a tap only fires on release while it is
	/// still nonzero.
	/// </summary>
	float longTime;
	/// <summary>
	/// Set by startLongPress for crosshair types 1 and 3, and cleared on release or when a reload
	/// ends.
	/// </summary>
	bool isLongPress = false;
	/// <summary>
	/// Latch so that a long hold sets gl.onShootButton only once per press. It is cleared on
	/// release and when a reload finishes.
	/// </summary>
	bool lastLongPress = false;
	/// <summary>
	/// Latch so that the end-of-reload resets in showRepickCD run once per reload. It is cleared
	/// when gl.isReLoading is false.
	/// </summary>
	bool lastRepickState;
	/// <summary>
	/// Latch so that gl.refreshXMark is raised only once near the end of each reload.
	/// </summary>
	bool lastShowTime;

	private UISprite isLeftEnemy;
	private UISprite isRightEnemy;

	private UISprite toastShow;
	private UILabel warnText;

	/// <summary>
	/// Latch for the low-health warning. It is set when health first drops below 30%, so the toast
	/// fires once. Only a gift medkit in UseYiliao clears it again.
	/// </summary>
	bool haveCPBlood;
	/// <summary>
	/// Latch so that the 30-second warning in showTimeLeft is raised only once per level.
	/// </summary>
	bool lastIsStartIime;

	private GameObject playerBloodObj;
	private UISprite playerBloodCutDown;
	private UITexture RandomBlood;
	private UISprite randomBlood;
	private GameObject timeLeftObj;

	private UISprite multKillSlider;//多杀显示进度条
	//奖励道具
	private UISprite wujinFree;
	private UISprite bloodTip;
	private UISprite damageTip;
	private UISprite rpgTip;
	private UISprite shouleiTipP;
	private UISprite yiliaoTipP;

	private UISprite useRocketFree;
	private UISprite shouleiFree;
	private UISprite yiliaoFree;

	private UILabel shouleiGiftNum;
	private UILabel rocketGiftNum;
	private UILabel yiliaoGiftNum;

	private GameObject shouleiPos;
	private GameObject yiliaoPos;
	private GameObject RPGPos;

	/// <summary>
	/// Prefab loaded from Resources in OnFindObj. ShowPropEffect clones it when a prop cooldown
	/// finishes.
	/// </summary>
	GameObject loadCdEffect;//开始倒计时特效

	/// <summary>
	/// Distance each crosshair piece moves outward on every frame of shooting, in PosMove and
	/// PosMoveAim.
	/// </summary>
	public float zoomShakeAdd=1.2f;
	/// <summary>
	/// Pull-back step applied once a crosshair piece passes its bound (x &lt; -36, y &gt; 37, x
	/// &gt; 37, y &lt; -36). It is larger than zoomShakeAdd, so a piece jumps back into range.
	/// </summary>
	public float zoomShakeValue=10f;
	private float timeLimit = 60f;

	void Awake ()
	{
		// Widget lookup must finish before Start, because AddEvent and getZoomPos read the fields
		// it fills.
		OnFindObj ();
	}

	void Start ()
	{
		// Click wiring is done here rather than in Awake, so every button field has already been
		// found.
		AddEvent ();

		// Rest positions are taken once, before any shot has moved the crosshair pieces.
		getZoomPos ();
		//更新使用的武器图标
		RefreshGunIcon ();
		//瞄准第一个目标
		EventManager.GetInstance().addEvent(EventKey.guideAimFirstTarget, AimedFirsetTarget);
		//指引换弹
		EventManager.GetInstance().addEvent(EventKey.guideReload, ReloadGuide);
		//指引规避手雷
		EventManager.GetInstance().addEvent(EventKey.guideAvoidFrag, AvoidFrag);
		//指引投掷手雷
		EventManager.GetInstance().addEvent(EventKey.guideThrowFrag, ThrowFrag);
		//指引换武器
		EventManager.GetInstance().addEvent(EventKey.guideChangeWeapon, ChangeWeapon);
		//指引使用医疗包
		EventManager.GetInstance().addEvent(EventKey.guideUseMedical, GuiderUsemMedical);
		//指引使用rpg
		EventManager.GetInstance().addEvent(EventKey.guideUseRocket, GuiderUseRocket);
		//指引关闭高倍镜
		EventManager.GetInstance().addEvent(EventKey.guideCloseSniper, GuiderCloseSniper);
		//侦察使用win镜
		EventManager.GetInstance().addEvent(EventKey.guideEnableHide, EnableHide);
		//显示 手雷位置
		EventManager.GetInstance().addEvent(EventKey.guideShowFrag, ShowFrag);
		//显示 医疗包位置
		EventManager.GetInstance().addEvent(EventKey.guideShowMedical, ShowMedical);
		//显示 rpg位置
		EventManager.GetInstance().addEvent(EventKey.guideShowRocket, ShowRocket);
		//指引收到反击
		EventManager.GetInstance().addEvent(EventKey.guideBloodFlash, GuiderBloodFlash);
		//抽搐射击
		EventManager.GetInstance().addEvent(EventKey.guideTeXie, TexXieStart);
		//AI强杀降速 瞄准并射击
		EventManager.GetInstance().addEvent(EventKey.guideAimOilAndShoot, AimedOilAndShoot);
		//指引规避炸弹
		EventManager.GetInstance().addEvent(EventKey.guideAvoidAd, GuiderAvoidAd);
		//指引射击补给
		EventManager.GetInstance().addEvent(EventKey.guideShootGoods, GuiderShootgoods);

		// Stops any fire in progress. TexXieStart dispatches this event itself before handling a
		// twitch step.
		EventManager.GetInstance().addEvent(EventKey.guideStopFire, GuiderStopFire);
		//炸弹爆炸
		EventManager.GetInstance().addEvent(EventKey.all_game_over, AllGameOver);

	}

	void OnDestroy(){
		// Removes every handler that Start added, one for one. Without this, EventManager would
		// keep calling a destroyed HUD.
		EventManager.GetInstance().removeEvent(EventKey.guideAimFirstTarget, AimedFirsetTarget);
		//指引换弹
		EventManager.GetInstance().removeEvent(EventKey.guideReload, ReloadGuide);
		//指引规避手雷
		EventManager.GetInstance().removeEvent(EventKey.guideAvoidFrag, AvoidFrag);
		//指引投掷手雷
		EventManager.GetInstance().removeEvent(EventKey.guideThrowFrag, ThrowFrag);
		//指引换武器
		EventManager.GetInstance().removeEvent(EventKey.guideChangeWeapon, ChangeWeapon);
		//指引使用医疗包
		EventManager.GetInstance().removeEvent(EventKey.guideUseMedical, GuiderUsemMedical);
		//指引使用rpg
		EventManager.GetInstance().removeEvent(EventKey.guideUseRocket, GuiderUseRocket);
		//指引关闭高倍镜
		EventManager.GetInstance().removeEvent(EventKey.guideCloseSniper, GuiderCloseSniper);
		//显示 手雷位置
		EventManager.GetInstance().removeEvent(EventKey.guideShowFrag, ShowFrag);
		//显示 医疗包位置
		EventManager.GetInstance().removeEvent(EventKey.guideShowMedical, ShowMedical);
		//显示 rpg位置
		EventManager.GetInstance().removeEvent(EventKey.guideShowRocket, ShowRocket);
		//侦察使用win镜
		EventManager.GetInstance().removeEvent(EventKey.guideEnableHide, EnableHide);
		//指引收到反击
		EventManager.GetInstance().removeEvent(EventKey.guideBloodFlash, GuiderBloodFlash);
		//上下到左右抽搐并射击
		EventManager.GetInstance().removeEvent(EventKey.guideTeXie, TexXieStart);
		//AI强杀降速 瞄准并射击
		EventManager.GetInstance().removeEvent(EventKey.guideAimOilAndShoot, AimedOilAndShoot);
		//指引规避炸弹
		EventManager.GetInstance().removeEvent(EventKey.guideAvoidAd, GuiderAvoidAd);
		//指引射击补给
		EventManager.GetInstance().removeEvent(EventKey.guideShootGoods, GuiderShootgoods);

		EventManager.GetInstance().removeEvent(EventKey.guideStopFire, GuiderStopFire);
		EventManager.GetInstance().removeEvent(EventKey.all_game_over, AllGameOver);

	}

	void Update ()
	{
		// Redraws all widgets first. Then CheckBufAddState runs in the same frame, so a buff
		// granted by ParachuteDeadAward starts its timer at once.
		ShowAllUI ();
		CheckBufAddState ();
	}
	/// <summary>
	/// 抽搐状态
	/// </summary>
	void TexXieStart (object obj,int step)
	{
		// Stops fire before the twitch sequence. If the player is aiming, the aim is left first
		// and the soldier event is delayed by 0.5 s. Otherwise it is dispatched at once.
		EventManager.GetInstance().dispath(EventKey.guideStopFire,null,0);
		if (!gl.isAiming) {
			SoliderTeXie (obj);
		} else {
			gl.isCamFollowAim = true;
			OnHide (null);
			PlanTool.instance.AddTimeTask ("uptodownandtexie", 0.5f, SoliderTeXie, obj);
		}
		
	}

	/// <summary>
	/// 炸弹爆炸：关卡失败 (boomCount sends it when the countdown ends)
	/// </summary>
	void AllGameOver(object obj=null,int step=0)
	{
		// A bomb loss uses objective state 3, while a timeout in showTimeLeft uses 2. Both set
		// isGameEnd to -1, which also stops the level timer.
		gl.objectiveState = 3;
		gl.isGameEnd = -1;
	}

	void SoliderTeXie(object obj){
		// The event payload must be a Transform, so any other object makes this cast throw.
		Transform _transform = (Transform)obj;
		EventManager.GetInstance().dispath(EventKey.soldierTeXie,_transform,0);
	}

	void GuiderBloodFlash(object sender,int step){
		// Refreshes the health bar at once, so the guide overlay placed on it below shows the
		// current value.
		showPlayerBlood ();
		GuiderBehavior.halfTipPos = new Vector3 (0, 0, -150);
		GuiderManager.CheckGuidClone (36, playerBloodObj,true);
	}

	void EnableHide(object sender,int step)
	{
		UI_Tools.enableUI (hide, true);
	}

	void ShowFrag(object sender,int step)
	{
		shoulei.SetActive (true);
		// Shows the grenade button, then turns off input on the whole HUD. ThrowFrag turns it back
		// on when the throw step begins.
		UI_Tools.enableUI (this.gameObject, false);
	}

	void ShowMedical(object sender,int step)
	{
		yiliao.SetActive (true);
	}

	void ShowRocket(object sender,int step)
	{
		rocket.SetActive (true);
		UI_Tools.enableUI (this.gameObject, false);
	}

	void AimedFirsetTarget(object obj=null,int step=0)
	{
		UI_Tools.enableUI (shoot, true);
		UI_Tools.enableUI (hide, false);
		// The guide step used is at least 9. If the manager is already past 9, its current step is
		// used instead.
		int guiStep = 9;
		if (GuiderManager.mGuideStep > guiStep) {
			guiStep = GuiderManager.mGuideStep;
		}
		if (!GuiderManager.StepCheck (guiStep, 0, 2)) {
			return;
		}
		// The game stays frozen until the shoot button is used.
		Time.timeScale = 0;
		GuiderBehavior.halfTipPos = new Vector3 (0, 0, 30);
		GuiderManager.CheckGuidClone (guiStep, shoot,false);
		if (PlanTool.instance != null) {
			// Drops the pending aim-first-target task, so it does not fire again after the player
			// has been guided.
			PlanTool.instance.RemoveTask (PlanToolCfg.aimFirstTarget);
		}
	}

	void AimedOilAndShoot(object obj=null,int step=0)
	{
		Time.timeScale = 0;
		GuiderBehavior.halfTipPos = new Vector3 (0, 0, 30);
		GuiderManager.CheckGuidClone (17, shoot,true);
	}


	void ReloadGuide(object obj=null,int step=0)
	{
		// Clears the reload-button flag and the shoot lock before the guided reload.
		// UICamera.isOnHuDong is raised here and lowered again in CheckChangeGuider at step 27.
		gl.isBtnClickRepickKey = false;
		gl.isShootLocked=false;
		UICamera.isOnHuDong = true;
		EventManager.GetInstance ().dispath (EventKey.guideRepick, null, 0);
		UI_Tools.enableUI (repick, true);
		// The reload step ends the fire prompt's retry, which would take the step back to 10.
		PlanTool.instance.RemoveTask (PlanToolCfg.GuiderShootAgain);
		GuiderBehavior.halfTipPos = new Vector3 (0, 0, 30);
		GuiderManager.CheckGuidClone (12, repick,false);
	}

	void ThrowFrag(object obj=null,int step=0)
	{
		// Freezes play and turns input on the whole HUD back on. UseShoulei sets the time scale
		// back to 1 when the grenade is used at step 22.
		Time.timeScale = 0;
		UI_Tools.enableUI (this.gameObject, true);
		GuiderBehavior.sourceEvent = GuiderCfg.throwFrag;
		gl.isShootLocked=false;
		GuiderManager.CheckGuidClone (22, shoulei, true, null, true);
	}
	void ChangeWeapon(object obj=null,int step=0)
	{
		// Leaves any aim and redraws both weapon icons before the change button is highlighted for
		// step 27.
		OnHide (null);
		RefreshGunIcon ();
		UI_Tools.enableUI (change, true);
		GuiderBehavior.halfTipPos = new Vector3 (0, 0, -150);
		GuiderManager.CheckGuidClone (27, change, true,null,false);
	}

	void GuiderUsemMedical(object obj=null,int step=0){
		// Activates the medkit button before enabling its input, because OnFindObj may have
		// deactivated it while the guide is below step 36.
		yiliao.SetActive (true);
		UI_Tools.enableUI (yiliao, true);
		GuiderManager.CheckGuidClone (36, yiliao, true);
	}

	void GuiderUseRocket(object obj=null,int step=0)
	{
		UI_Tools.enableUI (this.gameObject, true);
		GuiderManager.CheckGuidClone (39, rocket, true);
	}

	void GuiderCloseSniper(object obj=null,int step=0)
	{
		UI_Tools.enableUI(hide,true);
		GuiderManager.CheckGuidClone (32, hide, true,null,false);
	}

	void GuiderAvoidAd(object obj=null,int step=0)
	{
		Time.timeScale = 0;
		UI_Tools.enableUI(hide,true);

		int _guiderStep = GuiderManager.mGuideStep;
		// Marks the side step 105. OnHide sees it, sets time back to 1 and moves it to 106.
		GuiderManager.curSubMainStep = 105;
		GuiderManager.CheckGuidClone (105, hide, false);
		// Puts the main guide step back after CheckGuidClone, so this side prompt does not move
		// the main tutorial on.
		GuiderManager.mGuideStep = _guiderStep;
	}


	void GuiderShootgoods(object obj=null,int step=0)
	{
		// Freezes play on the supply-shooting prompt. CancelGoodsGuider, called on any shoot press
		// or release, ends it by setting time back to 1 and moving guideMainStep from 102 to 103.
		GuiderManager.ClearShootState ();
		Time.timeScale = 0;
		int _guideStep = GuiderManager.mGuideStep;
		GuiderManager.guideMainStep = 102;
		GuiderManager.CheckGuidClone (102, shoot, false);
		// Restores the main guide step, as in GuiderAvoidAd.
		GuiderManager.mGuideStep = _guideStep;
	}

	void GuiderStopFire(object obj=null,int step=0)
	{
		// Clears the shared shooting state, then runs the release path so that a held shot is
		// ended too.
		glFuncion.ClearShootState();
		endLongPress ();
	}


	/// <summary>
	/// 规避手雷
	/// </summary>
	void AvoidFrag(object obj=null,int step=0)
	{
		gl.isShootLocked = false;
		// Activates the right-dodge button, which OnFindObj may have deactivated early in the
		// guide, before highlighting it for step 20.
		right.SetActive (true);
		UI_Tools.enableUI (right, true);
		UI_Tools.enableUI (left, true);
		GuiderBehavior.halfTipPos = new Vector3 (0, 0, 30);
		GuiderManager.CheckGuidClone (20, right, true);
		// If the player does not dodge within 5 s, AutoAvoidFrag presses Right for them. OnRight
		// cancels this task when the player presses it first.
		PlanTool.instance.AddTimeTask (PlanToolCfg.autoAvoidFrag, 5f,AutoAvoidFrag); 
	}
	void AutoAvoidFrag(object obj)
	{
		OnRight (null);
	}

	/// <summary>
	/// Finds the object.
	/// </summary>
	public void OnFindObj ()
	{
		// Each Find path must exist under this object. A missing child makes .gameObject or
		// GetComponent throw here and leaves the HUD half set up.
		playerBloodObj = transform.Find ("TopLeft/playerblood").gameObject;
		shoot = transform.Find ("ButtomRight/Shoot").gameObject;
		hide = transform.Find ("ButtomRight/Hide").gameObject;
		repick = transform.Find ("ButtomRight/Repick").gameObject;
		left = transform.Find ("TopLeft/Left").gameObject;
		right = transform.Find ("TopRight/Right").gameObject;

		// During the guided tutorial the right-dodge button stays hidden until step 20, when
		// AvoidFrag shows it.
		if (GuiderManager.ifHadSpaceDelet && GuiderManager.mGuideStep < 20) {
			right.SetActive (false);
		} else {
			right.SetActive (true);
		}

		pause = transform.Find ("TopLeft/Pause").gameObject;

		//中间
		smallZoom = transform.Find("Center/zoomShoot/smallzoom").GetComponent<UISprite>();
		smallZoomAim = transform.Find("Center/zoomShootAim/smallzoomAim").GetComponent<UISprite>();
		hideZoom=transform.Find("Center/hide_Zoom/hideZoom").GetComponent<UISprite>();
		hideZoomAim=transform.Find("Center/hide_Zoom/hideZoomAim").GetComponent<UISprite>();
		hideZoomBig=transform.Find("Center/BigZoom").GetComponent<UITexture>();
		//隐藏此UI界面
		hideZoomBig.enabled=false;
		hideZoomAim.enabled=false;
		// Only the first four entries of each crosshair array are used.
		for(int i=0; i<4;i++){
			zoomShoot[i].enabled=false;
			zoomShootAim[i].enabled=false;
		}

		sCD = transform.Find ("Center/ShootCD/CD").GetComponent<UILabel> ();
		shootCD = transform.Find ("Center/ShootCD").GetComponent<UISprite> ();
		repickCD = transform.Find ("Center/ShootCD/CDBack").GetComponent<UISprite> ();
		bulletNum=transform.Find("ButtomRight/Repick/bulletNum").GetComponent<UILabel>();
		// The ammo counter is hidden in wujin mode, where wujinFree is shown on the reload button
		// instead.
		bulletNum.enabled=!gl.bWujinMode;
		//右上
		zhuWeapon=transform.Find("TopRight/ZhuWeapon").gameObject;
		fuWeapon=transform.Find("TopRight/FuWeapon").gameObject;
		change=transform.Find ("TopRight/change").gameObject;

		rocket=transform.Find("ButtomLeft/btnRocket").gameObject;
		shoulei=transform.Find("ButtomLeft/btnShoulei").gameObject;
		yiliao=transform.Find("ButtomLeft/btnYiliao").gameObject;

		shouleiNum=transform.Find("ButtomLeft/btnShoulei/Shouleinum").GetComponent<UILabel>();
		yiliaoNum=transform.Find("ButtomLeft/btnYiliao/Yiliaonum").GetComponent<UILabel>();
		rocketNum=transform.Find("ButtomLeft/btnRocket/Rocketnum").GetComponent<UILabel>();

		rocketCD=transform.Find("ButtomLeft/btnRocket/RocketCD").GetComponent<UISprite>();
		shouleiCD=transform.Find("ButtomLeft/btnShoulei/ShouleiCD").GetComponent<UISprite>();
		yiliaoCD=transform.Find("ButtomLeft/btnYiliao/YiliaoCD").GetComponent<UISprite>();


		playerBloodShow=transform.Find("TopLeft/playerblood").GetComponent<UISprite>();
		playerBlood=transform.Find("TopLeft/playerblood/playerbloodNum").GetComponent<UILabel>();

		timeLeftObj=transform.Find("Center/gameTime").gameObject;
		timeLeft=transform.Find("Center/gameTime/TimeLeft").GetComponent<UILabel>();
		// The timer shows outside training, or in wujin mode. This is the same test ShowAllUI uses
		// before calling showTimeLeft.
		NGUITools.SetActive(timeLeftObj,!gl.isTrain||gl.bWujinMode);

		specialEnemy=transform.Find("Center/SpecialEnemy").GetComponent<UILabel>();



		shouleiTip=transform.Find("Center/ShouleiTip").GetComponent<UISprite>();
		enemyRocketTip=transform.Find("Center/RocketTip").GetComponent<UISprite>();
		enemyBoomTip=transform.Find("Center/boomTip").GetComponent<UISprite>();
		shouleiTip.enabled=false;
		enemyRocketTip.enabled=false;
		enemyBoomTip.enabled=false;

		enemyHead=transform.Find("TopLeft/enemy_head").GetComponent<UISprite>();
		enemyHead.enabled=false;


		multKill=transform.Find("Center/multKillPanel/multKill").GetComponent<UISprite>();
		killemid=transform.Find("Center/multKillPanel/killemid").GetComponent<UISprite>();
		killedge1=transform.Find("Center/multKillPanel/killedge1").GetComponent<UISprite>();
		killedge2=transform.Find("Center/multKillPanel/killedge2").GetComponent<UISprite>();
		killedge3=transform.Find("Center/multKillPanel/killedge3").GetComponent<UISprite>();
		killedge4=transform.Find("Center/multKillPanel/killedge4").GetComponent<UISprite>();
		killedge5=transform.Find("Center/multKillPanel/killedge5").GetComponent<UISprite>();
		killedge6=transform.Find("Center/multKillPanel/killedge6").GetComponent<UISprite>();
		multKill.enabled=false;
		killemid.enabled=false;
		killedge1.enabled=false;
		killedge2.enabled=false;
		killedge3.enabled=false;
		killedge4.enabled=false;
		killedge5.enabled=false;
		killedge6.enabled=false;

		binggoKill=transform.Find("Center/binggoPanel/binggoKill").GetComponent<UISprite>();
		kulou=transform.Find("Center/binggoPanel/kulou").GetComponent<UISprite>();
		binggoedge1=transform.Find("Center/binggoPanel/binggoedge1").GetComponent<UISprite>();
		binggoedge2=transform.Find("Center/binggoPanel/binggoedge2").GetComponent<UISprite>();
		binggoedge3=transform.Find("Center/binggoPanel/binggoedge3").GetComponent<UISprite>();
		binggoedge4=transform.Find("Center/binggoPanel/binggoedge4").GetComponent<UISprite>();
		binggoedge5=transform.Find("Center/binggoPanel/binggoedge5").GetComponent<UISprite>();
		binggoedge6=transform.Find("Center/binggoPanel/binggoedge6").GetComponent<UISprite>();
		binggoKill.enabled=false;
		kulou.enabled=false;
		binggoedge1.enabled=false;
		binggoedge2.enabled=false;
		binggoedge3.enabled=false;
		binggoedge4.enabled=false;
		binggoedge5.enabled=false;
		binggoedge6.enabled=false;

		bkill=transform.Find("TopLeft/killMultNum/bkill").GetComponent<UISprite>();
		killLabel=transform.Find("TopLeft/killMultNum/killLabel").GetComponent<UILabel>();
		bkill.enabled=false;
		killLabel.enabled=false;

		multKillScore=transform.Find("Center/multKillPanel/multKillScore").GetComponent<UILabel>();
		binggoKillScore=transform.Find("Center/binggoPanel/binggoKillScore").GetComponent<UILabel>();
		multKillScore.enabled=false;
		binggoKillScore.enabled=false;
		showShouleiCD=transform.Find("Center/showShouleiCD").GetComponent<UISprite>();
		showRocketCD=transform.Find("Center/showRocketCD").GetComponent<UISprite>();


		blooding=transform.Find("Center/blood/blooding").GetComponent<UITexture>();
		bloodingBig=transform.Find("Center/blood/bloodingBig").GetComponent<UITexture>();
		bloodingSmall=transform.Find("Center/blood/bloodingSmall").GetComponent<UISprite>();

		useRocket=transform.Find("Center/useRocket").GetComponent<UISprite>();
		useShoulei=transform.Find("Center/useShoulei").GetComponent<UISprite>();

		isLeftEnemy=transform.Find("Center/isLeftEnemy").GetComponent<UISprite>();
		isRightEnemy=transform.Find("Center/isRightEnemy").GetComponent<UISprite>();
		toastShow=transform.Find("Center/toastShow").GetComponent<UISprite>();
		warnText=transform.Find("Center/toastShow/warnText").GetComponent<UILabel>();
		toastShow.enabled=false;
		warnText.enabled=false;

		// In the guided tutorial, each prop button stays hidden until its step: grenade at 22,
		// medkit at 36 and rocket at 37. Later guide handlers activate them.
		if (GuiderManager.ifHadSpaceDelet) {
			if (GuiderManager.mGuideStep <22) {
				shoulei.SetActive (false);
			}
			if (GuiderManager.mGuideStep <36) {
				yiliao.SetActive (false);
			}
			if (GuiderManager.mGuideStep <37) {
				rocket.SetActive (false);
			}
		}

		playerBloodCutDown=transform.Find("TopLeft/playerbloodCutDown").GetComponent<UISprite>();
		RandomBlood=transform.Find("Center/bloodRandom/random").GetComponent<UITexture>();
		randomBlood=transform.Find("Center/bloodRandom/randomblood").GetComponent<UISprite>();

		multKillSlider=transform.Find("TopLeft/killMultNum/multKillSlider").GetComponent<UISprite>();
		wujinFree=transform.Find("ButtomRight/Repick/wujinFree").GetComponent<UISprite>();
		wujinFree.enabled=gl.bWujinMode;


		bloodTip=transform.Find("Center/AwardTips/BloodTip").GetComponent<UISprite>();
		damageTip=transform.Find("Center/AwardTips/DamageTip").GetComponent<UISprite>();
		rpgTip=transform.Find("Center/AwardTips/RPGTip").GetComponent<UISprite>();
		shouleiTipP=transform.Find("Center/AwardTips/ShouleiTip").GetComponent<UISprite>();
		yiliaoTipP=transform.Find("Center/AwardTips/YiliaoTip").GetComponent<UISprite>();

		useRocketFree=transform.Find("ButtomLeft/btnRocket/freeRocket").GetComponent<UISprite>();
		shouleiFree=transform.Find("ButtomLeft/btnShoulei/freeShoulei").GetComponent<UISprite>();
		yiliaoFree=transform.Find("ButtomLeft/btnYiliao/freeYiliao").GetComponent<UISprite>();

		shouleiGiftNum=transform.Find("ButtomLeft/btnShoulei/GiftShouleiNum").GetComponent<UILabel>();
		rocketGiftNum=transform.Find("ButtomLeft/btnRocket/GiftRocketNum").GetComponent<UILabel>();
		yiliaoGiftNum=transform.Find("ButtomLeft/btnYiliao/GiftYilaioNum").GetComponent<UILabel>();

		shouleiPos = transform.Find ("shouleiPos").gameObject;
		yiliaoPos = transform.Find ("yiliaoPos").gameObject;
		RPGPos = transform.Find ("RPGPos").gameObject;

		loadCdEffect = Resources.Load ("DaoJuCD")as GameObject;
		// Deactivates the loaded prefab so its clones start inactive. ShowPropEffect positions
		// each clone, then activates it.
		loadCdEffect.SetActive (false);
	}

	public void AddEvent ()
	{ 		
		// The shoot button has no click handler here. Firing goes through startLongPress and
		// endLongPress instead.
		UIEventListener.Get (hide).onClick = OnHide;
		UIEventListener.Get (repick).onClick = OnRepick;
		UIEventListener.Get (left).onClick = OnLeft;
		UIEventListener.Get (right).onClick = OnRight;
		UIEventListener.Get (pause).onClick = OnPause;
		// All three weapon widgets trigger the same swap in OnChange.
		UIEventListener.Get (fuWeapon).onClick = OnChange;
		UIEventListener.Get (zhuWeapon).onClick = OnChange;
		UIEventListener.Get (change).onClick = OnChange;

		UIEventListener.Get (rocket).onClick = UseRocket;
		UIEventListener.Get (shoulei).onClick = UseShoulei;
		UIEventListener.Get (yiliao).onClick = UseYiliao;

	}

	public void getZoomPos()
	{
		// Saves the editor layout of each crosshair piece. zoomMove and zoomAimMove ease back to
		// these positions.
		for(int i=0;i<4;i++){
			oldPosAim [i] = zoomShootAim [i].transform.localPosition;
		}

		for(int j=0;j<4;j++){
			oldPos [j] = zoomShoot [j].transform.localPosition;
		}
	}

	public void ShowAllUI ()
	{ 	

		showLeftRight ();
		showRepickCD ();
		showBulletNum ();
		showPropCD ();
		showPropNum ();
		showPlayerBlood ();
		// The countdown only runs where OnFindObj made the timer visible.
		if (!gl.isTrain||gl.bWujinMode) {
			showTimeLeft ();
		}

		// showZoom may push crosshair pieces outward this frame. PosMoveAimValue and PosMoveValue
		// run after it, so they clamp the result in the same frame.
		showZoom ();
		showSpecialInfo ();
		showEnemyTips ();
		showEmployKill ();
		showMultKill ();
		showKillNum ();
		showWujinKillNum ();
		showHurt ();
		PosMoveAimValue ();
		PosMoveValue ();
		//longpress
		StartPress();

		showSpecInfo ();

		ParachuteDeadAward ();
		ShowAwardPropNum ();
		
	}
	public void StartPress(){
		// Does nothing during a reload, because showRepickCD keeps gl.isShootLocked true until it
		// finishes.
		if (gl.isShootLocked) {
			return;
		}
		// For example, a 0.25 s hold adds time until longTime passes 0.2. Then gl.onShootButton
		// turns on and longTime is zeroed. Since onShootButton stays true, longTime no longer
		// grows, and the release in endLongPress sees 0 and fires no extra tap shot.
		if (!gl.onShootButton && isLongPress) {
			longTime+=RealTime.deltaTime;
			if (longTime > 0.2f) {
				if (!lastLongPress) {
					gl.onShootButton=true;
					lastLongPress = true;
				}
				longTime = 0;
			}
		}
	}

	void CancelGoodsGuider ()
	{
		// Only acts while the supply-shooting prompt from GuiderShootgoods is open, so ordinary
		// shots do not touch the guide.
		if (GuiderManager.guideMainStep == 102) {
			Time.timeScale = 1;
			GuiderManager.guideMainStep = 103;
			GuiderManager.CleanGuider ();
		}
	}

	public void startLongPress ()
	{

		// Any shoot press closes the supply prompt, even one the checks below reject.
		CancelGoodsGuider ();
		if (!gl.bCanShoot) {
			return;
		}
		if (gl.isShootLocked) {
			return;
		}
		if (gl.curBullet == 0) {

			return;
		}
		// A shoot press ends a grenade or rocket aiming window that is in progress. Its countdown
		// sprite is then still partly drained, so the check below rejects this same press. The
		// next frame showPropCD resets it to 1.
		if (gl.useShouleiing) {
			gl.isShouleiFinish=true;
			showShouleiCD.enabled=false;
			gl.useShouleiing=false;
		}
		if (gl.isRocketing) {
			
			gl.isRocketFinish=true;
			showRocketCD.enabled=false;
			gl.isRocketing=false;
		}
		// Rejects the press while either aiming countdown is partly drained, that is strictly
		// between 0 and 1.
		if (showShouleiCD.fillAmount > 0 && showShouleiCD.fillAmount < 1 || showRocketCD.fillAmount > 0 && showRocketCD.fillAmount < 1) {
			return;
		}

		// Crosshair types 1 and 3 use press-and-hold timing. Every other type fires one shot on
		// press.
		if(gl.weaponCrosshair==1||gl.weaponCrosshair==3){
			isLongPress=true;
		}else{
			gl.isShoot=true;
		}
	}

	public void endLongPress ()
	{
		CancelGoodsGuider ();
		// AudioManger.playAble is cleared here and at the start of each other button handler.
		AudioManger.playAble = false;
		if (!gl.bCanShoot) {
			return;
		}
		if (gl.isShootLocked) {
			return;
		}

		if (gl.curBullet == 0) {

			return;
		}
		if (showShouleiCD.fillAmount > 0 && showShouleiCD.fillAmount < 1 || showRocketCD.fillAmount > 0 && showRocketCD.fillAmount < 1) {
			return;
		}

		// For example, a 0.1 s tap leaves longTime at 0.1, which is between 0 and 0.4, so the tap
		// becomes one shot. After a long hold, StartPress has zeroed longTime, so no tap shot is
		// added.
		if (gl.weaponCrosshair == 1 ||gl.weaponCrosshair == 3) {
			lastLongPress = false;
			isLongPress = false;
			gl.isCamFollowAim = true;
			if (longTime < 0.4f && longTime > 0) {
				gl.isShoot=true;
				longTime=0;
			}
		}
	}


	/// <summary>
	/// 使用手雷
	/// </summary>
	/// <param name="go">Go.</param>
	public void UseShoulei (GameObject go)
	{
		AudioManger.playAble = false;
		if (gl.isShootLocked) {
			return;
		}
		if (!gl.bCanShoot) {
			return;
		}

		// A grenade cannot start while a rocket is being aimed or has just finished.
		if (gl.isRocketing || gl.isRocketFinish) {

			return;
		}

		// Also blocked during the first 30% of the rocket button cooldown, where the fill is above
		// 0.7 but not yet reset to 1.
		if (rocketCD.fillAmount!=1 && rocketCD.fillAmount> 0.7f) {
			return;
		}

		// Leaves any aim so the throw starts from the normal camera.
		if (gl.isShoot || !gl.isCamFollowAim) {
			gl.isShoot = false;
			gl.isCamFollowAim = true;
		}
		ClearShoot ();

		// No grenade while the sniper scope is open.
		if (!gl.isSniper) {
			
			// A fill of exactly 1 means the button cooldown is idle. showPropCD keeps it at 1
			// until gl.useShouleiIcon starts a new cooldown.
			if (shouleiCD.fillAmount == 1) {
				if (GuiderManager.mGuideStep == 22) {

					Time.timeScale = 1;
				
				}
				// Free gift grenades are used before bought charges. If both counts are 0, a toast
				// says there are not enough to use.
				if (gl.shouleiGiftNum > 0) {
					gl.useShouleiing = true;
					gl.useShouleiInit = true;
					showShouleiCD.enabled = true;
					gl.shouleiGiftNum--;
					gl.useShouleiIcon = true;
					LevelAcount.RecordUseProp (1);
				}else if(Charge.shouleiCharge>0){
					gl.useShouleiing = true;
					gl.useShouleiInit = true;
					showShouleiCD.enabled = true;
					Charge.shouleiCharge--;
					gl.useShouleiIcon = true;
					LevelAcount.RecordUseProp (1);
				} else {
					Helper.ToastShow ("数量不足，无法使用");
				}
			}

			// A second tap during the aiming window ends the throw early. On the first tap
			// shouleiCD still reads 1, because showPropCD only starts draining it next frame, so
			// this check does not undo the throw just started.
			if (gl.useShouleiing && shouleiCD.fillAmount != 1) {
				gl.isShouleiFinish = true;
				showShouleiCD.enabled = false;
				gl.useShouleiing = false;
			}
		}
	}

	/// <summary>
	/// 使用rpg
	/// </summary>
	/// <param name="go">Go.</param>
	public void UseRocket (GameObject go)
	{
		AudioManger.playAble = false;
		// Sets time back to 1 on every rocket tap, even one the checks below reject, which ends
		// the freeze left by the rocket guide step.
		Time.timeScale = 1;
		if (!gl.bCanShoot) {
			return;
		}
		if (gl.isShootLocked) {
			return;
		}
		if (gl.useShouleiing || gl.isShouleiFinish) {
			return;
		}
		// Blocked during the first 40% of the grenade button cooldown, where the fill is above 0.6
		// but below 1.
		if (shouleiCD.fillAmount != 1 && shouleiCD.fillAmount > 0.6f) {
			return;
		}
			
		if (gl.isShoot || !gl.isCamFollowAim) {
			gl.isShoot = false;
			gl.isCamFollowAim = true;
		}
		
		ClearShoot ();

		if (!gl.isSniper) {

			if (rocketCD.fillAmount == 1) {
				// Gift rockets are used before bought charges, the same order as for grenades.
				if (gl.rocketGiftNum > 0) {
					gl.isRocketing = true;
					gl.playRocketEffect = true;
					showRocketCD.enabled = true;
					gl.rocketGiftNum--;
					gl.isRocketInit = true;
					LevelAcount.RecordUseProp (2);
				}else if(Charge.rocketCharge>0){
					gl.isRocketing = true;
					gl.playRocketEffect = true;
					showRocketCD.enabled = true;
					Charge.rocketCharge--;
					gl.isRocketInit = true;
					LevelAcount.RecordUseProp (2);
				} else {
					Helper.ToastShow ("数量不足，无法使用");
				}
			}
			
			// A second tap while the rocket is being aimed ends it early, the same way as for
			// grenades.
			if (gl.isRocketing && rocketCD.fillAmount != 1) {
				gl.isRocketFinish = true;
				showRocketCD.enabled = false;
				gl.isRocketing = false;
			}
		}

	}

	/// <summary>
	/// 使用医疗包
	/// </summary>
	public void UseYiliao (GameObject go)
	{
		AudioManger.playAble = false;
		// A medkit does nothing at full health, and the guide check in CheckRocket is skipped too.
		if (gl.playerBlood == gl.playerBloodMax) {
			return;
		}
		if (!gl.bCanShoot) {
			return;
		}

		if (yiliaoCD.fillAmount == 1) {
			// A gift medkit also clears haveCPBlood, so the low-health toast can fire again if
			// health falls below 30% later.
			if (gl.yiliaoGiftNum > 0) {
				gl.useYiliaoing = true;
				gl.yiliaoGiftNum--;
				gl.playYiliaoEffect = true;
				LevelAcount.RecordUseProp (3);
				haveCPBlood=false;
				if (AudioManger.Instance != null) {
					AudioManger.Instance.PlayGeneAudio (gameObject, AudioCfg.SystemAlarm.BloodBack);
				}
			}else if(Charge.yiliaoCharge>0){
				gl.useYiliaoing = true;
				Charge.yiliaoCharge--;
				gl.playYiliaoEffect = true;
				LevelAcount.RecordUseProp (3);
				if (AudioManger.Instance != null) {
					AudioManger.Instance.PlayGeneAudio (gameObject, AudioCfg.SystemAlarm.BloodBack);
				}
			} else {
				Helper.ToastShow ("数量不足，无法使用");
			}
		}

		// Runs whether or not a medkit was used. When the guide step check passes, it opens the
		// rocket step.
		CheckRocket ();
	}


	void CheckRocket(){
		
		// Only acts when the guide manager accepts step 37. Otherwise the guide state is left as
		// it is.
		if(!GuiderManager.StepCheck (37,1,1)){
			return;
		}
		OnHide (null);

		// Points the guide at two scene objects by name, each with its own screen offset, in
		// matching order.
		List<string> locateObjName =new List<string> ();
		locateObjName.Add ("Rocket");
		locateObjName.Add ("GuiderRole");
		List<Vector3> locateOffset = new List<Vector3> ();
		locateOffset.Add (new Vector3 (-60,0,0));
		locateOffset.Add (new Vector3 (0,100,0));
		GuiderManager.CheckGuid (37, locateObjName,locateOffset,null,false);
	}

	/// <summary>
	/// 隐蔽
	/// </summary>
	public void OnHide (GameObject go)
	{
		AudioManger.playAble = false;
		ClearShoot ();
		gl.isHide = true;
		// Only a real button click advances guide step 32 to 33. Calls made from code pass null,
		// so they leave the step as it is.
		if (GuiderManager.mGuideStep == 32 && go != null) {
			EventManager.GetInstance().dispath(EventKey.guideStepOver,null,0);
			GuiderManager.mGuideStep = 33;
		}
		if (GuiderManager.curSubMainStep == 105) {
			Time.timeScale = 1;
			GuiderManager.curSubMainStep = 106;
		}
	}

	/// <summary>
	/// 换弹
	/// </summary>
	public void OnRepick (GameObject go)
	{
		AudioManger.playAble = false;
		// A tap during a reload is ignored, so the reload cannot be restarted.
		if (gl.isReLoading) {
			return;
		}
		gl.isBtnClickRepickKey = true;
		ClearShoot ();
		// At guide step 12 the tap sets time back to 1 and reports the reload. If needWaitRepick
		// is set, step-over is dispatched 2 s later through WaitReloadOver.
		if (GuiderManager.mGuideStep == 12) {
			Time.timeScale = 1;
			EventManager.GetInstance().dispath(EventKey.guideRepick,null,2);
			if (GuiderManager.needWaitRepick) {
				PlanTool.instance.AddTimeTask ("waitrepicover",2,WaitReloadOver);
			}
		}
		// Clears any guide overlay on every accepted reload tap, not only at step 12.
		GuiderManager.CleanGuider ();
	}

	private void WaitReloadOver(object obj){
		EventManager.GetInstance().dispath(EventKey.guideStepOver,null,0);
	}
	/// <summary>
	/// 清空射击状态
	/// </summary>
	void ClearShoot ()
	{
		// Resets every shooting flag this HUD drives, so dodging, hiding, reloading or using a
		// prop never leaves the gun firing.
		gl.isShoot = false;
		gl.onShootButton = false;
		gl.isCamFollowAim = true;
		gl.playerBehaveShoot=false;
	}


	/// <summary>
	/// 左
	/// </summary>
	public void OnLeft (GameObject go)
	{
		AudioManger.playAble = false;
		// A dodge is refused when the side is blocked, or while a grenade or rocket is being aimed
		// or has just finished.
		if (!gl.isCanLeft) {
			return;
		}
		if (gl.useShouleiing || gl.isShouleiFinish) {
			return;
		}

		if (gl.isRocketing || gl.isRocketFinish) {

			return;
		}

		// The value 1 is a request that other game code reads.
		gl.isLeft = 1;
		ClearShoot ();
	}

	/// <summary>
	/// 右
	/// </summary>
	public void OnRight (GameObject go)
	{
		AudioManger.playAble = false;
		if (!gl.isCanRight) {
			return;
		}
		if (gl.useShouleiing || gl.isShouleiFinish) {
			return;
		}

		if (gl.isRocketing || gl.isRocketFinish) {

			return;
		}
		gl.isRight = 1;
		ClearShoot ();
		// At step 20 a dodge resumes play, cancels the 5 s auto-dodge from AvoidFrag and moves the
		// guide to 21.
		if (GuiderManager.mGuideStep == 20) {
			Time.timeScale = 1;
			PlanTool.instance.RemoveTask (PlanToolCfg.autoAvoidFrag);
			EventManager.GetInstance().dispath(EventKey.guideResume,null,0);
			GuiderManager.mGuideStep=21;
		}
	}

	/// <summary>
	/// 显示暂停界面
	/// </summary>
	public void OnPause (GameObject go)
	{
		// Touch input is turned off and time is frozen before the pause panel and pause events are
		// shown.
		gl.isTouchEnable = false;
		Time.timeScale = 0;
		gl.isPaused = true;
		LevelAcount.GetLevelAcount (3);
		NGUITools.SetActive (PausePanel, true);
		Debuger.Log (" gl.isTouchEnable==" + gl.isTouchEnable);
		EventManager.GetInstance().dispath(EventKey.gamePause,null,0);
		EventManager.GetInstance ().dispath (EventKey.guidePause, null, 0);
	}

	/// <summary>
	/// Refreshs the gun icon.
	/// </summary>
	private void RefreshGunIcon ()
	{
		
		// Falls back to a scene-wide search by name if the fields are not set yet.
		if (zhuWeapon == null) {
			zhuWeapon = GameObject.Find ("ZhuWeapon");
			fuWeapon = GameObject.Find ("FuWeapon");
		}
		UISprite sp1 = zhuWeapon.GetComponent<UISprite> ();
		UISprite sp2 = fuWeapon.GetComponent<UISprite> ();
		// An ID of -1 means the slot is empty and shows no icon. Otherwise the sprite name is the
		// ID plus 1020000, so ID 3 gives "1020003". showRepickCD uses the same offset to look up
		// weapon config.
		if (gl.zhuWeaponID == -1) {
			sp1.spriteName = string.Empty;
		} else {
			sp1.spriteName = (gl.zhuWeaponID + 1020000).ToString();
		}

		if (gl.fuWeaponID == -1) {
			sp2.spriteName = string.Empty;
		} else {
			sp2.spriteName = (gl.fuWeaponID + 1020000).ToString();
		}
	}

	/// <summary>
	/// 执行武器切换
	/// </summary>
	public void OnChange (GameObject go)
	{
		AudioManger.playAble = false;
		// With either slot empty, the swap is skipped and only the icons are refreshed.
		if (gl.zhuWeaponID == -1 || gl.fuWeaponID == -1) {
			RefreshGunIcon ();
			return;
		}
		int temp = gl.zhuWeaponID;
		gl.zhuWeaponID = gl.fuWeaponID;
		gl.fuWeaponID = temp;

		// The weapon now in the main slot becomes the active weapon used by the rest of the game.
		gl.currentWeaponId = gl.zhuWeaponID;
		RefreshGunIcon ();
		CheckChangeGuider ();
	}
	   
	private void CheckChangeGuider(){
		// At guide step 27 the swap ends any reload, resumes play, signals that the weapon
		// changed, and releases UICamera.isOnHuDong, which ReloadGuide set.
		if (GuiderManager.mGuideStep == 27) {
			gl.isReLoading = false;
			gl.refreshXMark=true;
			Time.timeScale = 1;
			EventManager.GetInstance ().dispath (EventKey.guideResume,null,0);
			EventManager.GetInstance ().dispath (EventKey.guideWeaponChanged, null, 0);
			GuiderManager.ClearShootState ();
			UICamera.isOnHuDong = false;
		}
	}

	//特殊显示 敌情信息
	public void showSpecInfo(){
		// Each one-shot flag restarts the toast fade with its own message and is then cleared. If
		// several fire in the same frame, the last text set wins.
		if (gl.isStartTime) {
			toastShow.enabled=true;
			warnText.enabled=true;
			toastShow.GetComponent<TweenAlpha>().ResetToBeginning();
			toastShow.GetComponent<TweenAlpha>().PlayForward();
			// Warning that only 30 seconds are left.
			warnText.text="您的时间只剩30秒了,请尽快消灭敌人!";
			gl.isStartTime=false;
		}
		if (gl.isPlayerBloodLow) {
			warnText.enabled=true;
			toastShow.enabled=true;
			toastShow.GetComponent<TweenAlpha>().ResetToBeginning();
			toastShow.GetComponent<TweenAlpha>().PlayForward();
			// Warning that health is low, set from showPlayerBlood.
			warnText.text="您的生命值不多了,请尽快补充!";
			gl.isPlayerBloodLow=false;
		}
		if (gl.useWujinGiftProp) {
			warnText.enabled=true;
			toastShow.enabled=true;
			toastShow.GetComponent<TweenAlpha>().ResetToBeginning();
			toastShow.GetComponent<TweenAlpha>().PlayForward();
			// Notice that supplies are dropping, used in wujin mode.
			warnText.text="一大批物资正在掉落!!!";
			gl.useWujinGiftProp=false;
		}
	}


	public void showTimeLeft(){

		// The timer stays frozen and is not redrawn until the tutorial is finished.
		if(!GuiderManager.IsFinishGuide()){
			return;
		}
		if (!gl.isShowTimeUI) {
			return;
		}
		// The sprite and label color are set again on every frame, even after the game ends.
		if (gl.bWujinMode) {
			timeLeftObj.GetComponent<UISprite> ().spriteName = "wujintime";
			timeLeft.color=new Color(251,255,0);
		} else {
			timeLeftObj.GetComponent<UISprite> ().spriteName = "time";
			timeLeft.color = new Color (255, 255, 255);
		}
		// The countdown stops once the game has ended, either by win, loss or bomb.
		if (gl.isGameEnd != 0) {
			return;
		}
		if (gl.levelTimeLeft > 0) {
			// Counts down with scaled time, so the clock stops whenever a guide step or pause sets
			// timeScale to 0.
			gl.levelTimeLeft -= Time.deltaTime;
			// The 30-second warning is raised once, and never in wujin mode.
			if(!gl.bWujinMode && gl.levelTimeLeft<30&&!lastIsStartIime){
				gl.isStartTime=true;
				lastIsStartIime=true;
			}
			// Zero-pads the seconds only. For example, 125.4 s gives 125 % 60 = 5, which is 9 or
			// less, so the label shows 2:05. 75.9 s gives 1:15. Minutes are not padded.
			if ((int)(gl.levelTimeLeft) % 60 <= 9) {
				timeLeft.text =string.Empty+ (int)(gl.levelTimeLeft / 60) + ":0" + (int)(gl.levelTimeLeft % 60);
			} else {
				timeLeft.text =string.Empty + (int)(gl.levelTimeLeft / 60) + ":" + (int)(gl.levelTimeLeft % 60);
			}
		} else {
			// When time runs out, the objective is marked as failed by timeout (state 2), the game
			// is ended and the label is pinned to 00:00.
			gl.objectiveState = 2;
			if (gl.isGameEnd != -1) {
				gl.isGameEnd = -1;
			}
			timeLeft.text = "00:00";
		}
	}

	//刷新道具公共CD
	public void showPropCD(){
		// Each countdown drains from 1 to 0 over its configured seconds. For example, a yiliaoTime
		// of 5 at 60 fps removes 1/300 per frame. While idle, each is held at 1, which the ready
		// tests in the Use methods need.
		if (gl.playYiliaoEffect) {
			yiliaoCD.enabled=true;
			yiliaoCD.fillAmount -= Time.deltaTime / gl.yiliaoTime;
			if (yiliaoCD.fillAmount == 0) {
				yiliaoCD.enabled = false;
				gl.playYiliaoEffect = false;
				// When the medkit cooldown finishes, a ready effect is spawned over the medkit
				// button.
				ShowPropEffect (yiliaoPos.transform.position);
			}
		} else {
			yiliaoCD.fillAmount = 1;
		}

		// gl.isRocketInit drives the rocket button cooldown. gl.isRocketing drives the shorter
		// aiming window below.
		if (gl.isRocketInit) {
			rocketCD.enabled=true;
			rocketCD.fillAmount -= Time.deltaTime / gl.rocketTime;
			if (rocketCD.fillAmount == 0) {
				rocketCD.enabled = false;
				gl.isRocketInit = false;
				ShowPropEffect (RPGPos.transform.position);
			}
		} else {
			rocketCD.fillAmount = 1;
		}

		// This is the grenade aiming window, over gl.shouleiTime. When it runs out, the throw is
		// marked finished, the same as a second tap in UseShoulei.
		if (gl.useShouleiing) {
			showShouleiCD.fillAmount -= Time.deltaTime / gl.shouleiTime;
			if (showShouleiCD.fillAmount == 0) {
				gl.isShouleiFinish=true;
				gl.useShouleiing = false;
				showShouleiCD.enabled = false;
			}
		} else {
			showShouleiCD.fillAmount = 1;
		}

		// This is the grenade button cooldown, over gl.shouleiCDTime. UseShoulei and UseRocket
		// only allow a new use once it is back at 1.
		if (gl.useShouleiIcon) {
			shouleiCD.enabled = true;
			shouleiCD.fillAmount -= Time.deltaTime / gl.shouleiCDTime;
			if (shouleiCD.fillAmount == 0) {
				shouleiCD.enabled = false;
				gl.useShouleiIcon = false;
				ShowPropEffect (shouleiPos.transform.position);
			}
		} else {
			shouleiCD.fillAmount = 1;
		}

		// The rocket aiming window runs over gl.rocketAimTime. When it runs out, gl.isRocketFinish
		// is set.
		if (gl.isRocketing) {
			showRocketCD.fillAmount -= Time.deltaTime / gl.rocketAimTime;
			if (showRocketCD.fillAmount == 0) {
				gl.isRocketFinish=true;
				gl.isRocketing = false;
				showRocketCD.enabled = false;
			}
		} else {
			showRocketCD.fillAmount = 1;
		}
	}

	//显示镜面
	public void showZoom(){
		

		// Crosshair type 1 uses the scope graphics. Sniper weapons show the big scope texture.
		// Other weapons show the hip crosshair, in its on-enemy variant when a target is under it.
		// During a reload every overlay is hidden except the four-piece rings, which the reload
		// branches also turn off.
		if (gl.weaponCrosshair == 1) {
			//瞄准镜
			if (gl.isAiming) {
				

				// While aiming on an enemy, the four on-enemy pieces replace the normal ones, and
				// only those pieces get the shot recoil.
				if (gl.isAimOnEnemy) {

					for(int i =0;i<4;i++){
						zoomShoot [i].enabled = false;
						zoomShootAim [i].enabled = true;
					}
					hideZoom.enabled = false;
					hideZoomAim.enabled = false;
					smallZoom.enabled = true;
					smallZoomAim.enabled = true;
					hideZoomBig.enabled = false;

					zoomAimMove ();

				} else {
					for(int m =0;m<4;m++){
						zoomShoot [m].enabled = true;
						zoomShootAim [m].enabled = false;
					}
					hideZoom.enabled = false;
					hideZoomAim.enabled = false;
					smallZoom.enabled = true;
					smallZoomAim.enabled = true;
					hideZoomBig.enabled = false;

					zoomMove ();

				}
				
			} else if (gl.isAimOnEnemy) {
				for(int i =0;i<4;i++){
					zoomShoot [i].enabled = false;
					zoomShootAim [i].enabled = false;
				}

				// When not aiming, the reload hides both hip crosshairs. Otherwise the on-enemy
				// variant is shown. This branch does not touch hideZoomBig.
				if(gl.isReLoading){
					hideZoomAim.enabled = false;
					hideZoom.enabled = false;
					smallZoom.enabled = false;
					smallZoomAim.enabled = false;
				}else{
					hideZoomAim.enabled = true;
					hideZoom.enabled = false;
					smallZoom.enabled = false;
					smallZoomAim.enabled = false;
				}
			} else {
				for(int i =0;i<4;i++){
					zoomShoot [i].enabled = false;
					zoomShootAim [i].enabled = false;
				}

				if(gl.isReLoading){
					hideZoom.enabled = false;
					hideZoomAim.enabled = false;
					smallZoom.enabled = false;
					smallZoomAim.enabled = false;
				}else{
					hideZoom.enabled = true;
					hideZoomAim.enabled = false;
					smallZoom.enabled = false;
					smallZoomAim.enabled = false;
				}
			}
		} else if (gl.isSniper) {
			for(int i =0;i<4;i++){
				zoomShoot [i].enabled = false;
				zoomShootAim [i].enabled = false;
			}
			if(gl.isReLoading){
				hideZoom.enabled = false;
				hideZoomAim.enabled = false;
				smallZoom.enabled = false;
				smallZoomAim.enabled = false;
				hideZoomBig.enabled=false;
			}else{
				hideZoom.enabled = false;
				hideZoomAim.enabled = false;
				smallZoom.enabled = false;
				smallZoomAim.enabled = false;
				hideZoomBig.enabled=true;
			}
		} else if (gl.isAimOnEnemy) {
			for(int i =0;i<4;i++){
				zoomShoot [i].enabled = false;
				zoomShootAim [i].enabled = false;
			}
			
			if(gl.isReLoading){
				hideZoom.enabled = false;
				hideZoomAim.enabled = false;
				smallZoom.enabled = false;
				smallZoomAim.enabled = false;
				hideZoomBig.enabled=false;
			}else{
				hideZoom.enabled = false;
				hideZoomAim.enabled = true;
				smallZoom.enabled = false;
				smallZoomAim.enabled = false;
				hideZoomBig.enabled=false;
			}
		} else {
			for(int i =0;i<4;i++){
				zoomShoot [i].enabled = false;
				zoomShootAim [i].enabled = false;
			}

			if(gl.isReLoading){	
				hideZoom.enabled = false;
				hideZoomAim.enabled = false;
				smallZoom.enabled = false;
				smallZoomAim.enabled = false;
				hideZoomBig.enabled=false;
			}else{
				hideZoom.enabled = true;
				hideZoomAim.enabled = false;
				smallZoom.enabled = false;
				smallZoomAim.enabled = false;
				hideZoomBig.enabled=false;
			}
		}

	}

	//显示玩家血量
	public void showPlayerBlood(){
		// The bar fill is current over maximum health. For example, 600 of 1000 gives 0.6.
		playerBloodShow.fillAmount = gl.playerBlood / gl.playerBloodMax;
		playerBlood.text = string.Empty + (int)(gl.playerBlood);
	
		float showCurPer=playerBloodShow.fillAmount;
		// The trailing bar drains 0.008 per frame while gl.cpingLeft is true and 0.0017 otherwise,
		// and is clamped so it never drops below current health. For example, a drop from 1.0 to
		// 0.6 takes about 235 frames to catch up at the slow rate.
		if(	gl.cpingLeft){
			playerBloodCutDown.fillAmount-=0.008f;
			playerBloodCutDown.GetComponent<UISprite>().color=new Color(0,255,23);
		}else{
			playerBloodCutDown.fillAmount-=0.0017f;
			playerBloodCutDown.GetComponent<UISprite>().color=new Color(255,255,255);
		}
		if(playerBloodCutDown.fillAmount<showCurPer){
			playerBloodCutDown.fillAmount=showCurPer;
		}
		// For example, 250 of 1000 is 0.25, below 0.3, so the low-health toast and the random
		// blood splashes are each triggered once, until haveCPBlood is cleared.
		if (gl.playerBlood/(float)gl.playerBloodMax < 0.3f && !haveCPBlood) {
			gl.isPlayerBloodLow=true;
			//血量过低 出一条补充血量提示
			haveCPBlood=true;
			gl.bloodRandom=true;
		}

	}


	//显示左右按钮
	public void showLeftRight(){
		// Only the sprite is hidden. The buttons stay clickable, and OnLeft and OnRight check the
		// same flags.
		if (gl.isCanRight) {
			right.GetComponent<UISprite>().enabled=true;
		} else {
			right.GetComponent<UISprite>().enabled=false;
		}

		if (gl.isCanLeft) {
			left.GetComponent<UISprite>().enabled=true;
		} else {
			left.GetComponent<UISprite>().enabled=false;
		}
	}

	//显示道具数量
	public void showPropNum(){
		
		// These counters show bought charges only. Gift counts appear in separate labels through
		// ShowAwardPropNum.
		shouleiNum.text = string.Empty+Charge.shouleiCharge;
		rocketNum.text =string.Empty+ Charge.rocketCharge;
		yiliaoNum.text = string.Empty+Charge.yiliaoCharge;

	}

	//显示子弹数量
	public void showBulletNum(){

		bulletNum.text = string.Empty + gl.curBullet + "/" + gl.bagBullet;
	
	}

	public void showHurt(){


		if (gl.showBlood) {
			
			blooding.enabled=true;
			// The splash gets a random scale between 0.5 and 1.5. The integer Random.Range(0, 2)
			// returns 0 or 1, which picks the left or right edge of the screen.
			float x = Random.Range (0.5f, 1.5f);
			blooding.transform.localScale = new Vector3 (x, x, x);
			int i =Random.Range (0, 2);
			switch (i) {
			case 0:
				blooding.transform.localPosition = new Vector3 ((float)Random.Range (-180,-370), (float)Random.Range (-150, 150), (float)Random.Range (0, 1));
				break;
			case 1:
				blooding.transform.localPosition = new Vector3 ((float)Random.Range (180,350), (float)Random.Range (-150, 150), (float)Random.Range (0, 1));
				break;
			}

			// Restarting the fade lets a new hit replay the splash even while the previous one is
			// still fading.
			blooding.GetComponent<TweenAlpha>().ResetToBeginning();
			blooding.GetComponent<TweenAlpha>().PlayForward();
			gl.showBlood=false;
		}

		//插血本动画
		if (gl.showCpBlood) {
			bloodingSmall.enabled=true;
			float x1 = Random.Range (0.5f, 1.5f);
			bloodingSmall.transform.localScale = new Vector3 (x1, x1, x1);
			int m =Random.Range (0, 2);
			switch (m) {
			case 0:

				bloodingSmall.transform.localPosition = new Vector3 ((float)Random.Range (-180,-370), (float)Random.Range (-150, 150), (float)Random.Range (0, 1));
				break;
			case 1:
				bloodingSmall.transform.localPosition = new Vector3 ((float)Random.Range (180,350), (float)Random.Range (-150, 150), (float)Random.Range (0, 1));
				break;
			}
			// Picks one of two glass sprites at random, again using the 0-or-1 result of an
			// integer range.
			int n=Random.Range (0, 2);
			switch(n){
				case 0:bloodingSmall.spriteName="glass1_s";break;
				case 1:bloodingSmall.spriteName="glass1";break;
				default:break;
			}
			bloodingSmall.GetComponent<TweenAlpha>().ResetToBeginning();
			bloodingSmall.GetComponent<TweenAlpha>().PlayForward();
			gl.showCpBlood=false;
		}
		if(gl.showBloodAll){
			bloodingBig.enabled=true;
			bloodingBig.GetComponent<TweenAlpha>().ResetToBeginning();
			bloodingBig.GetComponent<TweenAlpha>().PlayForward();

			gl.showBloodAll=false;
		}

		//显示使用火箭
		if(gl.playRocketEffect){
			
			useRocket.enabled=true;
			// Forces the fade to run from fully visible to invisible before restarting, so each
			// rocket use flashes the overlay once.
			useRocket.GetComponent<UISprite>().GetComponent<TweenAlpha>().from=1;
			useRocket.GetComponent<UISprite>().GetComponent<TweenAlpha>().to=0;

			useRocket.GetComponent<UISprite>().GetComponent<TweenAlpha>().ResetToBeginning();
			useRocket.GetComponent<UISprite>().GetComponent<TweenAlpha>().PlayForward();
			
			gl.playRocketEffect=false;
		}
		if(gl.useShouleiInit){
			
			useShoulei.enabled=true;
			useShoulei.GetComponent<UISprite>().GetComponent<TweenAlpha>().from=1;
			useShoulei.GetComponent<UISprite>().GetComponent<TweenAlpha>().to=0;

			useShoulei.GetComponent<UISprite>().GetComponent<TweenAlpha>().ResetToBeginning();
			useShoulei.GetComponent<UISprite>().GetComponent<TweenAlpha>().PlayForward();
			gl.useShouleiInit=false;
		}

		showRandomBlood ();

	}

	public void showRandomBlood(){
		// The splashes only show while health is above 0 and at or below 30% of maximum. Outside
		// that range both widgets are hidden on every frame.
		if (gl.playerBlood / (float)gl.playerBloodMax > 0.3f||gl.playerBlood / (float)gl.playerBloodMax <= 0f) {
			RandomBlood.enabled = false;
			randomBlood.enabled=false;
			return;
		}
		if (gl.bloodRandom) {
			RandomBlood.enabled = true;
			RandomBlood.GetComponent<TweenAlpha> ().PlayForward ();
			randomBlood.enabled=true;
			// The integer range 1 to 3 gives suffix 1 or 2. The next range gives 0, 1 or 2, which
			// places the splash on the right, the left or along the top.
			randomBlood.spriteName="randomblood"+Random.Range(1,3);
			int i =Random.Range (0, 3);
			switch (i) {
			case 0:
				randomBlood.transform.localPosition = new Vector3 ((float)Random.Range (180,360), (float)Random.Range (-30, 200), 0f);
				break;
			case 1:
				randomBlood.transform.localPosition = new Vector3 ((float)Random.Range (-180, -360), (float)Random.Range (-30, 200), 0f);
				break;
			case 2:
				randomBlood.transform.localPosition = new Vector3 ((float)Random.Range (-360, 360), (float)Random.Range (90, 200), 0f);
				break;
			}
			
			// Each splash slides 50 units down from its random spot. The onFinished list is
			// cleared before PlayAgain is added, so repeated starts do not stack callbacks.
			randomBlood.GetComponent<TweenPosition>().from = randomBlood.transform.localPosition;
			randomBlood.GetComponent<TweenPosition>().to = randomBlood.transform.localPosition -new Vector3 (0f, 50, 0f);
			randomBlood.GetComponent<TweenPosition>().ResetToBeginning();
			randomBlood.GetComponent<TweenPosition>().PlayForward();
			randomBlood.GetComponent<TweenPosition>().onFinished.Clear();
			randomBlood.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(PlayAgain));

			randomBlood.GetComponent<TweenAlpha>().ResetToBeginning();
			randomBlood.GetComponent<TweenAlpha>().PlayForward();
			randomBlood.GetComponent<TweenHeight>().from=120;
			randomBlood.GetComponent<TweenHeight>().to=244;
			randomBlood.GetComponent<TweenHeight>().ResetToBeginning();
			randomBlood.GetComponent<TweenHeight>().PlayForward();
			
			gl.bloodRandom = false;
		}
	}

	public void PlayAgain(){
		// Called when the slide ends. While health is still low, it raises gl.bloodRandom again,
		// so showRandomBlood starts a new splash next frame. This loop lasts until health leaves
		// the range.
		if (gl.playerBlood / (float)gl.playerBloodMax < 0.3f&&gl.playerBlood / (float)gl.playerBloodMax>0) {
			gl.bloodRandom = true;
			RandomBlood.enabled = true;
			randomBlood.enabled=true;
		} else {
			gl.bloodRandom = false;
			RandomBlood.enabled = false;
			randomBlood.enabled=false;
		}
	}

	//刷新武器CD
	public void showRepickCD(){
		if (gl.isReLoading) {
			shootCD.enabled = true;
			sCD.enabled = true;
			repickCD.enabled = true;
			// Firing stays locked for the whole reload. The else branch unlocks it.
			gl.isShootLocked = true;
			// The reload length comes from the config of the active weapon, looked up with the
			// same 1020000 offset as the icons.
			WeaponCfgData wData = PlayerWeaponDataManager.GetInstance ().getWeaponCfgById (gl.currentWeaponId + 1020000);
			shootCD.fillAmount -= Time.deltaTime / wData.repickTime;
			// For example, with repickTime 2, after 1.5 s the fill is 0.25 and curcent is 0.5, so
			// the label shows "0.5".
			curcent = shootCD.fillAmount * wData.repickTime;
			// The reload counts as done once 0.1 s or less is left. The label is blanked and
			// one-time resets then clear the hold state and flag the reload as complete.
			if (curcent > 0.1) {
				sCD.text = string.Empty + curcent.ToString ("f1");
			} else {
				sCD.text = string.Empty;
				gl.isReLoading = false;
				if(!lastRepickState){	
					lastRepickState=true;
					lastLongPress=false;
					isLongPress=false;
					gl.isRepicked=true;
					gl.isCamFollowAim=true;
				}
			}

			// The threshold scales inversely with reload time. For example, a 2 s reload raises
			// refreshXMark once 0.25 s or less is left.
			if (curcent <= 0.5f / wData.repickTime && !lastShowTime) {
				gl.refreshXMark=true;
				lastShowTime=true;
			}

		}else {
			shootCD.enabled = false;
			repickCD.enabled = false;
			shootCD.fillAmount = 1;
			gl.isShootLocked = false;
			lastRepickState=false;
			lastShowTime=false;
			sCD.text = string.Empty;
		}
	}

	//显示收到的特殊信息
	public void showSpecialInfo(){
	
		if(gl.eSpecialType!=0){
			
			// gl.sEnemyInfo is indexed by the special type, so every type value needs an entry.
			// Entry 0 is shown whenever no special enemy is active.
			specialEnemy.text = gl.sEnemyInfo[gl.eSpecialType];
			specialEnemyDis+=Time.deltaTime;
			if(specialEnemyDis>2.5f){
				gl.eSpecialType=0;
			}
			Debuger.Log ("disTime" + specialEnemyDis);
		}else{
			specialEnemyDis=0;
			specialEnemy.text = gl.sEnemyInfo[gl.eSpecialType];
		}
	}

	//显示敌人提示
	public void showEnemyTips(){
		
		// The rocket and grenade warnings are one-shot fades. The left, right and bomb indicators
		// stay lit for about 2 s, and then their flags are cleared here.
		if (gl.isCanShowRocketTip) {
			//火箭
			enemyRocketTip.enabled=true;
			enemyRocketTip.GetComponent<TweenAlpha>().ResetToBeginning();
			enemyRocketTip.GetComponent<TweenAlpha>().PlayForward();
			gl.isCanShowRocketTip=false;
		}
		if (gl.isCanShowShouleiTip) {
			//手雷
			shouleiTip.enabled=true;
			shouleiTip.GetComponent<TweenAlpha>().ResetToBeginning();
			shouleiTip.GetComponent<TweenAlpha>().PlayForward();
			gl.isCanShowShouleiTip=false;
		}
		if (gl.isLeftEnemy) {
			isLeftEnemy.enabled = true;
			isE_x_Dis+=Time.deltaTime;
			if(isE_x_Dis>2){
				gl.isLeftEnemy= false;
			}
		}else{
			isE_x_Dis=0;
			isLeftEnemy.enabled = false;
		}
		if (gl.isRightEnemy) {
			isRightEnemy.enabled = true;
			isE_y_Dis+=Time.deltaTime;
			if(isE_y_Dis>2){
				gl.isRightEnemy= false;
			}
		}else{
			isE_y_Dis=0;
			isRightEnemy.enabled = false;
		}
		if(gl.isCanShowBoomTip){
			enemyBoomTip.enabled = true;
			boomTipDis+=Time.deltaTime;
			if(boomTipDis>2){
				gl.isCanShowBoomTip=false;
			}
		}else{
			boomTipDis=0;
			enemyBoomTip.enabled = false;
		}
	}

	//敌人头顶提示
	public void showEmployKill(){
		if(gl.isCanShowEnemyHead){
			enemyHead.enabled=true;
			enemyHeadDis+=Time.deltaTime;
			if(enemyHeadDis>2){
				gl.isCanShowEnemyHead=false;
			}
		}else{
			enemyHeadDis=0;
			enemyHead.enabled=false;
		}
	}

	//显示多杀信息
	public void showMultKill(){
		if (gl.showMultDieScore) {
			multKillScore.enabled=true;

			if(gl.isTrain){
				if(gl.isMulKill){
					// In training the score shown comes from gl.multNOInfo. Elsewhere it is a
					// random display value, 50 to 499 for this text and 100 to 999 for the
					// headshot text, because the integer maximum is excluded.
					multKillScore.text = "连杀积分+" + gl.multNOInfo;
				}else{
					multKillScore.text = "击杀积分+" + gl.multNOInfo;
				}
			}else{
				if(gl.isMulKill){
					multKillScore.text = "连杀积分+"+Random.Range(50,500);
				}else{
					multKillScore.text = "击杀积分+"+Random.Range(50,500);
				}
				
			}
			multKillScore.GetComponent<TweenAlpha>().from=1;
			multKillScore.GetComponent<TweenAlpha>().to=0;
			multKillScore.GetComponent<TweenAlpha>().ResetToBeginning();
			multKillScore.GetComponent<TweenAlpha>().PlayForward();
			multKillScore.GetComponent<TweenPosition>().ResetToBeginning();
			multKillScore.GetComponent<TweenPosition>().PlayForward();

			multKillPanel.GetComponent<TweenAlpha>().from=1;
			multKillPanel.GetComponent<TweenAlpha>().to=0;
			multKillPanel.GetComponent<TweenAlpha>().ResetToBeginning();
			multKillPanel.GetComponent<TweenAlpha>().PlayForward();

			gl.showMultDieScore = false;
		}

		if (gl.showBingGoDieScore) {
			binggoKillScore.enabled=true;

			if(gl.isTrain){
				if(gl.isMulKill){
					binggoKillScore.text = "爆头连杀+" + gl.binggo;
				}else{
					binggoKillScore.text = "爆头积分+" + gl.binggo;
				}
			}else{
				if(gl.isMulKill){
					binggoKillScore.text = "爆头连杀+"+Random.Range(100,1000);
				}else{
					binggoKillScore.text = "爆头积分+"+Random.Range(100,1000);
				}
				
			}
			binggoKillScore.GetComponent<TweenAlpha>().from=1;
			binggoKillScore.GetComponent<TweenAlpha>().to=0;
			binggoKillScore.GetComponent<TweenAlpha>().ResetToBeginning();
			binggoKillScore.GetComponent<TweenAlpha>().PlayForward();
			binggoKillScore.GetComponent<TweenPosition>().ResetToBeginning();
			binggoKillScore.GetComponent<TweenPosition>().PlayForward();

			binggoPanel.GetComponent<TweenAlpha>().from=1;
			binggoPanel.GetComponent<TweenAlpha>().to=0;
			binggoPanel.GetComponent<TweenAlpha>().ResetToBeginning();
			binggoPanel.GetComponent<TweenAlpha>().PlayForward();

			gl.showBingGoDieScore = false;
		}


		// A new kill sets gl.resetFillAmount, which refills the streak bar.
		if (gl.resetFillAmount) {
			multKillSlider.fillAmount = 1;
			gl.resetFillAmount = false;
		}

		// The streak bar drains over 7 s in training and 5 s otherwise. Once it reaches 0, the
		// streak count and bar are hidden until the next refill.
		if (gl.isTrain) {
			if (gl.multNum != 0) {
				if(multKillSlider.fillAmount!=0){
					bkill.enabled=true;
					killLabel.enabled=true;
					killLabel.text = string.Empty+gl.multNum;
					multKillSlider.enabled=true;
					multKillSlider.fillAmount-=Time.deltaTime/7;
				}else{
					bkill.enabled=false;
					killLabel.enabled=false;
					multKillSlider.enabled=false;
				}
			}else{
				killLabel.enabled=false;
				bkill.enabled=false;
				multKillSlider.enabled=false;
			}
		} else {
			if (gl.normalEnemyNum != 0) {
				if(multKillSlider.fillAmount!=0){
					bkill.enabled=true;
					killLabel.enabled=true;
					killLabel.text = string.Empty+gl.normalEnemyNum;
					multKillSlider.enabled=true;
					multKillSlider.fillAmount-=Time.deltaTime/5;
				}else{
					bkill.enabled=false;
					killLabel.enabled=false;
					multKillSlider.enabled=false;
				}
			}else{
				killLabel.enabled=false;
				bkill.enabled=false;
				multKillSlider.enabled=false;
			}
		}
	}

	//显示无尽击杀数
	public void showWujinKillNum()
	{
		// Training counterpart of showKillNum. Each frame only one of the two acts, chosen by
		// gl.isTrain.
		if (gl.isTrain) {
			// The number of lit kill edges equals the streak count, up to 6. The default case
			// covers anything above 6, showing all six edges. When enableWenDing is set, the kill
			// edges are left as they are.
			if (!gl.enableWenDing) {
				switch(gl.multNum){
				case 0:
					killedge1.enabled=false;
					killedge2.enabled=false;
					killedge3.enabled=false;
					killedge4.enabled=false;
					killedge5.enabled=false;
					killedge6.enabled=false;
					multKill.enabled=false;
					killemid.enabled=false;
					break;
				case 1:
					killedge1.enabled=true;
					killedge2.enabled=false;
					killedge3.enabled=false;
					killedge4.enabled=false;
					killedge5.enabled=false;
					killedge6.enabled=false;
					multKill.enabled=true;
					killemid.enabled=true;
					break;
				case 2:
					killedge1.enabled=true;
					killedge2.enabled=true;
					killedge3.enabled=false;
					killedge4.enabled=false;
					killedge5.enabled=false;
					killedge6.enabled=false;
					multKill.enabled=true;
					killemid.enabled=true;
					break;
				case 3:
					killedge1.enabled=true;
					killedge2.enabled=true;
					killedge3.enabled=true;
					killedge4.enabled=false;
					killedge5.enabled=false;
					killedge6.enabled=false;
					multKill.enabled=true;
					killemid.enabled=true;
					break;
				case 4:
					killedge1.enabled=true;
					killedge2.enabled=true;
					killedge3.enabled=true;
					killedge4.enabled=true;
					killedge5.enabled=false;
					killedge6.enabled=false;
					multKill.enabled=true;
					killemid.enabled=true;
					break;
				case 5:
					killedge1.enabled=true;
					killedge2.enabled=true;
					killedge3.enabled=true;
					killedge4.enabled=true;
					killedge5.enabled=true;
					killedge6.enabled=false;
					multKill.enabled=true;
					killemid.enabled=true;
					break;
				case 6:
					killedge1.enabled=true;
					killedge2.enabled=true;
					killedge3.enabled=true;
					killedge4.enabled=true;
					killedge5.enabled=true;
					killedge6.enabled=true;
					multKill.enabled=true;
					killemid.enabled=true;
					break;
				default:
					killedge1.enabled=true;
					killedge2.enabled=true;
					killedge3.enabled=true;
					killedge4.enabled=true;
					killedge5.enabled=true;
					killedge6.enabled=true;
					multKill.enabled=true;
					killemid.enabled=true;
					break;
				}
			} 
			// Headshot edges follow the same scheme as the kill edges, with no enableWenDing
			// check.
			switch(gl.bingGoNumTrain){
			case 0:
				binggoedge1.enabled=false;
				binggoedge2.enabled=false;
				binggoedge3.enabled=false;
				binggoedge4.enabled=false;
				binggoedge5.enabled=false;
				binggoedge6.enabled=false;
				binggoKill.enabled=false;
				kulou.enabled=false;
				break;
			case 1:
				binggoedge1.enabled=true;
				binggoedge2.enabled=false;
				binggoedge3.enabled=false;
				binggoedge4.enabled=false;
				binggoedge5.enabled=false;
				binggoedge6.enabled=false;
				binggoKill.enabled=true;
				kulou.enabled=true;
				break;
			case 2:
				binggoedge1.enabled=true;
				binggoedge2.enabled=true;
				binggoedge3.enabled=false;
				binggoedge4.enabled=false;
				binggoedge5.enabled=false;
				binggoedge6.enabled=false;
				binggoKill.enabled=true;
				kulou.enabled=true;
				break;
			case 3:
				binggoedge1.enabled=true;
				binggoedge2.enabled=true;
				binggoedge3.enabled=true;
				binggoedge4.enabled=false;
				binggoedge5.enabled=false;
				binggoedge6.enabled=false;
				binggoKill.enabled=true;
				kulou.enabled=true;
				break;
			case 4:
				binggoedge1.enabled=true;
				binggoedge2.enabled=true;
				binggoedge3.enabled=true;
				binggoedge4.enabled=true;
				binggoedge5.enabled=false;
				binggoedge6.enabled=false;
				binggoKill.enabled=true;
				kulou.enabled=true;
				break;
			case 5:
				binggoedge1.enabled=true;
				binggoedge2.enabled=true;
				binggoedge3.enabled=true;
				binggoedge4.enabled=true;
				binggoedge5.enabled=true;
				binggoedge6.enabled=false;
				binggoKill.enabled=true;
				kulou.enabled=true;
				break;
			case 6:
				binggoedge1.enabled=true;
				binggoedge2.enabled=true;
				binggoedge3.enabled=true;
				binggoedge4.enabled=true;
				binggoedge5.enabled=true;
				binggoedge6.enabled=true;
				binggoKill.enabled=true;
				kulou.enabled=true;
				break;
			default:
				binggoedge1.enabled=true;
				binggoedge2.enabled=true;
				binggoedge3.enabled=true;
				binggoedge4.enabled=true;
				binggoedge5.enabled=true;
				binggoedge6.enabled=true;
				binggoKill.enabled=true;
				kulou.enabled=true;
				break;
			}
		} 
	}

	//显示击杀数
	public void showKillNum()
	{
		// Outside training, the edges follow gl.normalEnemyNum and gl.bingGoNum instead of the
		// training counters.
		if (!gl.isTrain) {
			if (!gl.enableWenDing) {
				switch(gl.normalEnemyNum){
				case 0:
					killedge1.enabled=false;
					killedge2.enabled=false;
					killedge3.enabled=false;
					killedge4.enabled=false;
					killedge5.enabled=false;
					killedge6.enabled=false;
					multKill.enabled=false;
					killemid.enabled=false;
					break;
				case 1:
					killedge1.enabled=true;
					killedge2.enabled=false;
					killedge3.enabled=false;
					killedge4.enabled=false;
					killedge5.enabled=false;
					killedge6.enabled=false;
					multKill.enabled=true;
					killemid.enabled=true;
					break;
				case 2:
					killedge1.enabled=true;
					killedge2.enabled=true;
					killedge3.enabled=false;
					killedge4.enabled=false;
					killedge5.enabled=false;
					killedge6.enabled=false;
					multKill.enabled=true;
					killemid.enabled=true;
					break;
				case 3:
					killedge1.enabled=true;
					killedge2.enabled=true;
					killedge3.enabled=true;
					killedge4.enabled=false;
					killedge5.enabled=false;
					killedge6.enabled=false;
					multKill.enabled=true;
					killemid.enabled=true;
					break;
				case 4:
					killedge1.enabled=true;
					killedge2.enabled=true;
					killedge3.enabled=true;
					killedge4.enabled=true;
					killedge5.enabled=false;
					killedge6.enabled=false;
					multKill.enabled=true;
					killemid.enabled=true;
					break;
				case 5:
					killedge1.enabled=true;
					killedge2.enabled=true;
					killedge3.enabled=true;
					killedge4.enabled=true;
					killedge5.enabled=true;
					killedge6.enabled=false;
					multKill.enabled=true;
					killemid.enabled=true;
					break;
				case 6:
					killedge1.enabled=true;
					killedge2.enabled=true;
					killedge3.enabled=true;
					killedge4.enabled=true;
					killedge5.enabled=true;
					killedge6.enabled=true;
					multKill.enabled=true;
					killemid.enabled=true;
					break;
				default:
					killedge1.enabled=true;
					killedge2.enabled=true;
					killedge3.enabled=true;
					killedge4.enabled=true;
					killedge5.enabled=true;
					killedge6.enabled=true;
					multKill.enabled=true;
					killemid.enabled=true;
					break;
				}
			} 
			switch(gl.bingGoNum){
			case 0:
				binggoedge1.enabled=false;
				binggoedge2.enabled=false;
				binggoedge3.enabled=false;
				binggoedge4.enabled=false;
				binggoedge5.enabled=false;
				binggoedge6.enabled=false;
				binggoKill.enabled=false;
				kulou.enabled=false;
				break;
			case 1:
				binggoedge1.enabled=true;
				binggoedge2.enabled=false;
				binggoedge3.enabled=false;
				binggoedge4.enabled=false;
				binggoedge5.enabled=false;
				binggoedge6.enabled=false;
				binggoKill.enabled=true;
				kulou.enabled=true;
				break;
			case 2:
				binggoedge1.enabled=true;
				binggoedge2.enabled=true;
				binggoedge3.enabled=false;
				binggoedge4.enabled=false;
				binggoedge5.enabled=false;
				binggoedge6.enabled=false;
				binggoKill.enabled=true;
				kulou.enabled=true;
				break;
			case 3:
				binggoedge1.enabled=true;
				binggoedge2.enabled=true;
				binggoedge3.enabled=true;
				binggoedge4.enabled=false;
				binggoedge5.enabled=false;
				binggoedge6.enabled=false;
				binggoKill.enabled=true;
				kulou.enabled=true;
				break;
			case 4:
				binggoedge1.enabled=true;
				binggoedge2.enabled=true;
				binggoedge3.enabled=true;
				binggoedge4.enabled=true;
				binggoedge5.enabled=false;
				binggoedge6.enabled=false;
				binggoKill.enabled=true;
				kulou.enabled=true;
				break;
			case 5:
				binggoedge1.enabled=true;
				binggoedge2.enabled=true;
				binggoedge3.enabled=true;
				binggoedge4.enabled=true;
				binggoedge5.enabled=true;
				binggoedge6.enabled=false;
				binggoKill.enabled=true;
				kulou.enabled=true;
				break;
			case 6:
				binggoedge1.enabled=true;
				binggoedge2.enabled=true;
				binggoedge3.enabled=true;
				binggoedge4.enabled=true;
				binggoedge5.enabled=true;
				binggoedge6.enabled=true;
				binggoKill.enabled=true;
				kulou.enabled=true;
				break;
			default:
				binggoedge1.enabled=true;
				binggoedge2.enabled=true;
				binggoedge3.enabled=true;
				binggoedge4.enabled=true;
				binggoedge5.enabled=true;
				binggoedge6.enabled=true;
				binggoKill.enabled=true;
				kulou.enabled=true;
				break;
			}
		} 
	}

	/// <summary>
	/// 隐藏显示显示颜色
	/// </summary>
	public void showHideColor(){
		// While aiming, the Hide button's normal color is white. Otherwise it uses the pressed
		// color, so the button looks held down.
		if(gl.isAiming){
			hide.GetComponent<UIButton>().defaultColor=Color.white;
		}else{
			hide.GetComponent<UIButton>().defaultColor=hide.GetComponent<UIButton>().pressed;
		}
	}

	//瞄准镜射击动画
	public void PosMoveAim()
	{
		// On each frame of firing, the pieces move outward by zoomShakeAdd: piece 0 left, 1 up, 2
		// right, 3 down.
		zoomShootAim [0].transform.localPosition  -=new Vector3 (zoomShakeAdd, 0,0);
		zoomShootAim [1].transform.localPosition +=new Vector3 (0, zoomShakeAdd,0);
		zoomShootAim [2].transform.localPosition +=new Vector3 (zoomShakeAdd,0,0);
		zoomShootAim [3].transform.localPosition -=new Vector3 (0,zoomShakeAdd,0);
	}
	//瞄准镜射击边界控制
	public void PosMoveAimValue()
	{
		// For example, piece 0 at x = -35 moves to -36.2 after one shot frame. That is below -36,
		// so it is pulled back by 10 to -26.2, which gives the jitter.
		if (zoomShootAim[0].transform.localPosition.x < -36) {
			zoomShootAim[0].transform.localPosition +=new Vector3 (zoomShakeValue, 0,0);
		}
		if (zoomShootAim [1].transform.localPosition.y > 37) {
			zoomShootAim [1].transform.localPosition -=new Vector3 (0, zoomShakeValue,0);
		}
		if (zoomShootAim [2].transform.localPosition.x > 37) {
			zoomShootAim [2].transform.localPosition -=new Vector3 (zoomShakeValue,0,0);
		}
		if (zoomShootAim [3].transform.localPosition.y <-36) {
			zoomShootAim [3].transform.localPosition +=new Vector3 (0,zoomShakeValue,0);
		}
	}

	//普通射击动画
	public void PosMove()
	{
		// Same outward push as PosMoveAim, for the crosshair used when no enemy is under it.
		zoomShoot [0].transform.localPosition -=new Vector3 (zoomShakeAdd, 0,0);
		zoomShoot [1].transform.localPosition +=new Vector3 (0, zoomShakeAdd,0);
		zoomShoot [2].transform.localPosition +=new Vector3 (zoomShakeAdd,0,0);
		zoomShoot [3].transform.localPosition -=new Vector3 (0,zoomShakeAdd,0);
	}
	//普通射击边界
	public void PosMoveValue()
	{
		// Same bounds and pull-back as PosMoveAimValue.
		if (zoomShoot[0].transform.localPosition.x < -36) {
			zoomShoot[0].transform.localPosition +=new Vector3 (zoomShakeValue, 0,0);
		}
		if (zoomShoot [1].transform.localPosition.y > 37) {
			zoomShoot [1].transform.localPosition -=new Vector3 (0, zoomShakeValue,0);
		}
		if (zoomShoot [2].transform.localPosition.x > 37) {
			zoomShoot [2].transform.localPosition -=new Vector3 (zoomShakeValue,0,0);
		}
		if (zoomShoot [3].transform.localPosition.y <-36) {
			zoomShoot [3].transform.localPosition +=new Vector3 (0,zoomShakeValue,0);
		}

	}

	public void zoomAimMove()
	{
		// A shot from either the HUD or the player behavior pushes the pieces out. Otherwise they
		// ease back toward their rest positions at a rate of 3 times the frame time.
		if (gl.isShoot || gl.playerBehaveShoot) {
			PosMoveAim ();
		} else {
			for(int i=0;i<4;i++){
				zoomShootAim[i].transform.localPosition = Vector3.Lerp(zoomShootAim[i].transform.localPosition,oldPosAim[i],Time.deltaTime*3);
			}
		}
	}

	/// <summary>
	/// Same as zoomAimMove, but the return rate is 2 times the frame time, so the normal crosshair
	/// settles more slowly.
	/// </summary>
	public void zoomMove()
	{
		if (gl.isShoot || gl.playerBehaveShoot) {
			Debuger.Log("做一次放大"+gl.playerBehaveShoot );
			Debuger.Log("gl.isShoot"+ gl.isShoot );
			PosMove ();
		} else {
			for(int i=0;i<4;i++){
				zoomShoot[i].transform.localPosition = Vector3.Lerp(zoomShoot[i].transform.localPosition,oldPos[i],Time.deltaTime*2);
			}
		}
	}



	/// <summary>
	/// Checks the buf state.
	/// </summary>
	private void CheckBufAddState(){
		// A buff request is used up once per frame check and starts a 10-tick timer.
		// ParachuteDeadAward raises it for award code 5.
		if (gl.needAddBuf) {
			gl.needAddBuf = false;
			gl.isBufAdd=true;
			gl.bufTimer=10;
			StartBufTimer();

			if (AudioManger.Instance != null) {
				AudioManger.Instance.PlayGeneAudio (gameObject, AudioCfg.UISound.Buf);
			}
		}
	}

	public void StartBufTimer(){
		if (PlanTool.instance != null) {
			// Any pending task with this name is removed first, so a second buff restarts the
			// countdown instead of running two timers.
			PlanTool.instance.RemoveTask ("startbuftimer");
			PlanTool.instance.AddTimeTask ("startbuftimer", 1f, BufTimerFun);
		}
	}


	/// <summary>
	/// 每秒定时函数
	/// </summary>
	private void BufTimerFun(object a){
		// Ticks once per second. gl.isBufAdd turns off on the tick where gl.bufTimer reaches 0,
		// ten ticks after CheckBufAddState sets it.
		gl.bufTimer -= 1;
		if (gl.bufTimer > 0) {
			PlanTool.instance.RemoveTask ("startbuftimer");
			PlanTool.instance.AddTimeTask ("startbuftimer", 1f, BufTimerFun);
		} else {
			gl.isBufAdd=false;
		}

	}

	private void ParachuteDeadAward(){
		// Each award code is handled once and then reset to -1. Codes 1 to 3 add a free grenade,
		// rocket or medkit, 4 heals, 5 requests the damage buff, and 6 only clears the code.
		if (gl.parachuteDead == 1) {
			gl.parachuteDead = -1;
			gl.shouleiGiftNum++;
			shouleiTipP.gameObject.SetActive(true);
			shouleiTipP.GetComponent<TweenScale> ().ResetToBeginning ();
			shouleiTipP.GetComponent<TweenAlpha> ().ResetToBeginning ();
			shouleiTipP.GetComponent<TweenScale> ().PlayForward ();
			shouleiTipP.GetComponent<TweenAlpha> ().PlayForward ();

		} else if (gl.parachuteDead == 2) {
			gl.parachuteDead = -1;
			gl.rocketGiftNum++;
			rpgTip.gameObject.SetActive(true);
			rpgTip.GetComponent<TweenScale> ().ResetToBeginning ();
			rpgTip.GetComponent<TweenAlpha> ().ResetToBeginning ();
			rpgTip.GetComponent<TweenScale> ().PlayForward ();
			rpgTip.GetComponent<TweenAlpha> ().PlayForward ();
		} else if (gl.parachuteDead == 3) {
			gl.parachuteDead = -1;
			gl.yiliaoGiftNum++;
			yiliaoTipP.gameObject.SetActive(true);
			yiliaoTipP.GetComponent<TweenScale> ().ResetToBeginning ();
			yiliaoTipP.GetComponent<TweenAlpha> ().ResetToBeginning ();
			yiliaoTipP.GetComponent<TweenScale> ().PlayForward ();
			yiliaoTipP.GetComponent<TweenAlpha> ().PlayForward ();

		}else if (gl.parachuteDead == 4) {

			gl.parachuteDead = -1;
			// Heals 30% of maximum, capped at the maximum. For example, 800 of 1000 plus 300 gives
			// 1100, which is clamped to 1000.
			gl.playerBlood+=(0.3f*gl.playerBloodMax);
			if(gl.playerBlood>=gl.playerBloodMax){
				gl.playerBlood=gl.playerBloodMax;
			}
			bloodTip.gameObject.SetActive(true);
			bloodTip.GetComponent<TweenScale> ().ResetToBeginning ();
			bloodTip.GetComponent<TweenAlpha> ().ResetToBeginning ();
			bloodTip.GetComponent<TweenScale> ().PlayForward ();
			bloodTip.GetComponent<TweenAlpha> ().PlayForward ();
		} else if (gl.parachuteDead == 5) {
			gl.needAddBuf=true;
			gl.parachuteDead = -1;
			damageTip.gameObject.SetActive(true);
			damageTip.GetComponent<TweenScale> ().ResetToBeginning ();
			damageTip.GetComponent<TweenAlpha> ().ResetToBeginning ();
			damageTip.GetComponent<TweenScale> ().PlayForward ();
			damageTip.GetComponent<TweenAlpha> ().PlayForward ();

		} else if (gl.parachuteDead == 6) {
			gl.parachuteDead = -1;
		}
	}

	private void ShowAwardPropNum(){
		//火箭
		if (gl.rocketGiftNum != 0) {
			rocketGiftNum.enabled=true;
			rocketGiftNum.text=string.Empty+gl.rocketGiftNum;
			useRocketFree.enabled=true;
		} else {
			rocketGiftNum.enabled=false;
			useRocketFree.enabled=false;
		}

		//雷
		if (gl.shouleiGiftNum != 0) {
			shouleiGiftNum.enabled=true;
			shouleiGiftNum.text=string.Empty+gl.shouleiGiftNum;
			shouleiFree.enabled=true;
		} else {
			shouleiGiftNum.enabled=false;
			shouleiFree.enabled=false;
		}
		//药
		if (gl.yiliaoGiftNum != 0) {
			yiliaoGiftNum.enabled=true;
			yiliaoGiftNum.text=string.Empty+gl.yiliaoGiftNum;
			yiliaoFree.enabled=true;
		} else {
			yiliaoGiftNum.enabled=false;
			yiliaoFree.enabled=false;
		}


	}
	/// <summary>
	/// Shows the prop effect.
	/// </summary>
	/// <param name="pos">Position.</param>
	private void ShowPropEffect(Vector3 pos){
		// The clone is parented to this HUD and placed at the button's world position. It is
		// activated only after that, because loadCdEffect was deactivated in OnFindObj.
		GameObject eff = Instantiate (loadCdEffect)as GameObject;
		eff.transform.parent = this.transform;
		eff.transform.position = pos;
		eff.SetActive (true);
	}
}
