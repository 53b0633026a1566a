/*
 * EventKey holds the string names of game events, and EventManager is a global publish–subscribe
 * table keyed by those strings. Listeners register a callback with addEvent and remove it with
 * removeEvent. Publishers call dispath with an optional object and int, which are passed unchanged
 * to every callback for that key, in registration order. Matching is by exact string value, not by
 * field. Many EventKey fields copy another field's value; such aliases share that event's
 * listeners, and all of an event's names reach the same callbacks. A dispatch reaches only
 * listeners already registered.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary> 事件管理系统
/// </summary>
public class EventKey
{
    //微变游戏事件 
    public static string GetAwardRefreshArsenalEditor = "getawardrefresharsenaleditor";

    //武器系统
    public static string OpenGoldBoom = "opengoldboom";
    /// <summary>
    /// Same string as gamePause, so both names reach one set of listeners.
    /// </summary>
    public static string PauseGame = "pausegame";
    /// <summary>
    /// Also reachable as ARSENAL_PLAY_SAOGUANG_EFFECT and ShowModelCamera. ArsenalPopWin and
    /// ArsenalShowWeapon send a bool here: false when they open and true when they close.
    /// </summary>
    public static string HandleModelCamera = "handlemodelcamera";               //飘出武器信息
    public static string UIStopPlayerSound = "uistopplayersound";                 //停止音乐
    public static string UIManagerOpenShop = "uimangeropenshop";
    public static string UIManagerOpenMain = "uimangeropenmain";
    public static string UIManagerOpenPlayerInfo = "uimangeropenplayerinfo";
    public static string UIManagerOpenLevel = "uimangeropenlevel";
    public static string UIManagerOpenArsenal = "uimangeropenarsenal";
    /// <summary>
    /// ArsenalShowWeapon both sends and listens to this key. Each dispatch shows one queued weapon.
    /// </summary>
    public static string UIShowGetWeapons = "uishowgetweapons";
    public static string UIShowJinbiTexiao = "uishowjinbitexiao";
    /// <summary>
    /// Also weaponSelectd and KEY_CANCLE_SELECT_WEAPON.
    /// </summary>
    public static string UICancelSelectWeapon = "uicancleselectweapon";
    public static string UIShopWeaponLeftRightMover = "uishopweaponleftrightmover";
    public static string UIBoomShowPopWin = "uiboomshowpopwin";
    /// <summary>
    /// Also BoomAgain and LuckyBagAgain.
    /// </summary>
    public static string UIBoomAgainMessage = "uiboomagainmessage";
    //军火库
    public static string ArsenalOpenMain = "arsenal_open_main";
    public static string ArsenalOpenDetail = "arsenal_open_detail";
    /// <summary>
    /// Four more names resolve to this string: ARSENAL_REPLACE_WEAPON_EVENT,
    /// UPDATA_ARSENAL_MATERIAL and ARSENAL_SHOWLIST_EVENT, plus the field itself. A listener on any
    /// of them runs for a dispatch on any other.
    /// </summary>
    public static string ArsenalOpenList = "arsenal_open_list";
    public static string ArsenalResetMainBtn = "arsenal_rest_main_btn";
    /// <summary>
    /// Also UpdateArsenalRedFlag.
    /// </summary>
    public static string UpdateMainArsenalRedFlag = "updatemainarsenalredflag";
    public static string ArsenalMainToDetailAndList = "arsenalmaintodetailandlist";
    /// <summary>
    /// Also UNION_WEAPON_CHANGE, eJoystickShow and weapon_skin_refresh_model.
    /// </summary>
    public static string PushRefreshWeaponModel = "pushrefreshweaponmodel";
    public static string OpenBuyWeaponWinEvent = "openbuyweaponwinevent";           //打开军火库购买界面
    public static string CloseBuyWeaponWinEvent = "closebuyweaponwinevent";
    public static string EventCloseAllSound = "eventcloseallsound";
    public static string EventPauseAllSound = "eventpauseallsound";
    /// <summary>
    /// Also TaskFlag and UpdateTaskRedFlag.
    /// </summary>
    public static string UpdateMainTaskRedFlag = "updatemaintaskredflag";
    public static string HostageRunAgain = "hostagerunagainhaha";             //疯狂跑 的N倍速赠送活动
    public static string BoomExplodeEvent = "boomexplodeevent";                //飞路上点击土豪页面
    //引导专用
    public static string GuiderStopFire = "guiderstopfire";
    public static string GuiderClickMainArsenal = "guiderclickmainarsenal";
    public static string GuiderCloseCoinBoomBtn = "guiderclosecoinboombtn";
    public static string GuiderCoinBoomBtn = "guidercoinboombtn";
    public static string GuiderCoinBoom = "guidercoinboom";
    public static string GuiderShootGoods = "guidershootgoods";
    public static string GuiderGoods = "guidergoods";
    public static string GuiderCloseArsenal = "guiderclosearsenal";
    public static string GuiderBreakMaterial = "guiderbreakmaterial";
    public static string GuiderBreakTab = "guiderbreaktab";
    public static string GuiderBreakWeaponList = "guiderbreakweaponlist";
    public static string GuiderUpStarTab = "guiderupstartab";
    /// <summary>
    /// Sent by ArsenalPopWin when the forge panel is closed during the guide. GuiderUIClickPugonG
    /// and KEY_SELECT_WEAPON_BUTTON carry the same string.
    /// </summary>
    public static string GuiderLoadMain = "guiderloadmain";
    public static string GuiderMakeMaterial = "guidermakematerial";
    public static string GuiderAdAvoidUI = "guideradavoidui";
    public static string GuiderAdAvoid = "guideradavoid";
    public static string GuiderAdAlarm = "guideradalarm";
    public static string GuiderLevelThree = "guiderlevelthree";
    public static string GuiderClickMainAttrBtn = "guiderclickmainattrbtn";
    public static string GuiderClickGetTaskAward = "guiderclickgettaskaward";
    public static string GuiderOilBoxShoot = "guideroliboxshoot";
    public static string GuiderOilBox = "guideroilbox";
    /// <summary>
    /// Sent by BloodBar when guide step 14 ends. WaitStartFire is the same event.
    /// </summary>
    public static string GuiderBeginBlueBar = "guiderbeginbluebar";
    public static string GuiderCreateAI = "guidercreateai";
    public static string GuiderCloseGuider = "guidercloseguider";
    /// <summary>
    /// Reached under five names: this one, AimFirstTarget, EVENT_TIPS_SAY_SENTENCE,
    /// SHOW_GUIDER_ADVPLANE and guider_shootnext_target.
    /// </summary>
    public static string GuiderAimFirstTarget = "guideraimfirsettarget";
    /// <summary>
    /// Reached as GUIDER_OPEN_CHOOSE_GUN, SHOW_BIG_PROPS and guideAimFirstTarget. That last name
    /// points here, not to GuiderAimFirstTarget.
    /// </summary>
    public static string GuiderAimedFirstTarget = "guideraimedfirsettarget";
    public static string GuiderLockView = "guiderlocakview";
    public static string GuiderDownToUp = "guiderdowntoup";
    public static string GuiderTexieUpToDown = "guidertexieuptodown";
    public static string GuiderTexieSolider = "guidertexiesolider";             //血条
    /// <summary>
    /// BloodBar listens here to start its guide. ResetTexie is the same event.
    /// </summary>
    public static string GuiderTexieSoliderOver = "guidertexiesoliderover";         //血条
    public static string GuiderReload = "guiderreload";
    public static string GuiderFireAim = "guiderfireaim";
    public static string GuiderAvoidFrag = "guideravoidfrag";
    public static string GuiderThrowFrag = "guiderthrowfrag";
    public static string GuiderThrowFragEx = "guiderthrowfragex";
    public static string GuiderChangeWeaponEx = "guiderchangeweaponex";
    public static string GuiderSniperAim = "guidersniperaim";
    public static string GuiderSniperAimEx = "guidersniperaimex";
    public static string GuiderSniperOpenAim = "guidersniperopenaim";
    public static string GuiderSniperOpenAimFindTarget = "guidersniperopenaimfindtarget";
    public static string GuiderSniperClose = "guidersniperclose";
    /// <summary>
    /// Also guideStepOver.
    /// </summary>
    public static string GuiderRefreshAI = "guiderrefreshai";                //重启AI创造了
    public static string GuiderUseMedical = "guiderusemedical";
    public static string GuiderUseRocket = "guideruserocket";
    public static string GuiderUserAimFragTarget = "guideruseraimfragtarget";
    public static string GuiderEnableHide = "guiderenablehide";
    public static string GuiderShowFrag = "guidershowfrag";
    public static string GuiderShowMedical = "guidershowmedical";
    public static string GuiderShowRocket = "guidershowrocket";
    public static string GuiderBloodFlash = "guiderbloodflash";               //屏幕闪烁
    public static string GuiderRocketTarget = "guiderrockettarget";
    public static string GuiderAfterSelectLevel = "guiderafterselectlevel";

    //时间线   炸起的灰屏 接到指令关闭
    public static string SlowCameraHideHuohua = "SlowCameraHideHuohua";

    // idle 状态的后续所有动作事件都传兵编号
    public static string SortMoveTargetPositions = "sortMoveTagerPositions";
    //index=0 起飞 index=1 盘旋 index与lethound的标记对应
    public static string BossBirdJumpEnterSceneEvent = "bossBirdJumpEnterSenceEvent";
    //无尽 相关event
    public static string OpenWujinPanel = "openWujinPanel";  //无尽外部入口  
    /// <summary>
    /// Also WujinNotReady and startSl.
    /// </summary>
    public static string OpenWujinPrepare = "openWujinPrepare"; //无尽整备界面 
    /// <summary>
    /// Also WujinExit and openSl.
    /// </summary>
    public static string CloseWujinPrepare = "closeWujinPrepare"; //关闭无尽整备
    /// <summary>
    /// Also showUV.
    /// </summary>
    public static string CloseUVSprite = "closeUVsprite";     //划线
    public static string OpenAwardPanel = "openAwardPanel";    //开启奖励界面
    public static string OpenGotoAwardPanel = "openGotoAwardPanel";  //关开启前往奖励界面
    public static string SelectLevel = "selectLevel";          //地图界面选择关卡
    public static string SelectWujin = "selectWujin";           //选中无尽地图
    public static string PropAward = "propAward";             //道具奖励

    //每日任务
    public static string TaskSystemDataUpdate = "tasksystemdataupdate";          //任务信息更新
    /// <summary>
    /// Also TASK_ONLINE30 and Task_30.
    /// </summary>
    public static string Task30MinTickMsg = "task30mintickmsg";              //信息条倒计时
    /// <summary>
    /// Also TASK_ONLINE50 and Task_50.
    /// </summary>
    public static string Task50MinTickMsg = "task50mintickmsg";              //角标倒计时

    /*--------------------------活动系统---------------------*/
    // 游戏心跳事件 
    public static string SystemHeartBeatEvent = "systemheatbeatevent";            // 系统心跳
    // 无限宝箱有礼 页面
    public static string EnterWujinAwardLevel = "enterwujinawardlevel";          //无限宝箱有礼
    // 其他名字: the same events under the names the audio scripts use
    public static string StopGameAudio = EventCloseAllSound;
    /// <summary>
    /// An alias copies the other field's string when the class is first initialised, in textual
    /// order. The source must therefore be declared above it, as EventPauseAllSound is; a source
    /// declared below would still be null at that point. Because these are plain static fields,
    /// assigning one of them later does not change its aliases.
    /// </summary>
    public static string afpasueVideoOrOtherAudio = EventPauseAllSound;
    // 其他模块使用的事件名 (new keys used by the other scripts)
    public static string ADVPLANE_AVOID = "advplane_avoid";
    public static string AIM_REFRESH_SHOP = "aim_refresh_shop";
    public static string AIM_RESTART_GAME = "aim_restart_game";
    public static string AIM_SHOW_MAIN = "aim_show_main";
    public static string ARSENAL_GUIDERWEAPON = "arsenal_guiderweapon";
    /// <summary>
    /// Same event as GuiderMakeMaterial.
    /// </summary>
    public static string ARSENAL_GUIDERXIAOFEI = GuiderMakeMaterial;
    public static string ARSENAL_MAKE_CLICK = "arsenal_make_click";
    public static string ARSENAL_PLAY_SAOGUANG_EFFECT = HandleModelCamera;
    public static string ARSENAL_REPLACE_WEAPON_EVENT = ArsenalOpenList; // the main view's replace buttons open the weapon list
    /// <summary>
    /// Same event as GuiderBreakTab.
    /// </summary>
    public static string ARSENAL_TAKALL_XIAOFEI = GuiderBreakTab;
    public static string ASH_CHEAT_SEND_LEVEL = "ash_cheat_send_level";
    public static string AVOID_AD_OVER = "avoid_ad_over";
    public static string AVOID_AD_START = "avoid_ad_start";
    public static string AimBossGuider = GuiderShowRocket; // step 38: the rocket is given
    public static string AimMonster = GuiderOilBox; // step 16: the oil drum
    public static string AimSniperTarget = "aimsnipertarget";
    public static string AimThirdEvent = "aimthirdevent";
    public static string ArsenalDirClose = "arsenaldirclose";
    public static string ArsenalToArsenal = "arsenaltoarsenal";
    public static string BOSS_SLOW_DOWN = "boss_slow_down";
    public static string BOSS_STATE_JUMP = "boss_state_jump";
    public static string BgmFade = "bgmfade";
    public static string BossBird_JumpEnd = BOSS_STATE_JUMP;   // the player reached cover: the bird boss jumps in
    public static string CALLBACK_ZERO_BULLETS = "callback_zero_bullets";
    public static string CAMERA_STATE = "camera_state";
    public static string CLOSE_VUFORIA_ADV = "close_vuforia_adv";
    public static string COMDIALOG_CLICK_YES = "comdialog_click_yes";
    public static string ChangeWeapon = "changeweapon";
    public static string ChargeInfoRefresh = "chargeinforefresh";
    public static string CloseShopBuyWin = "closeshopbuywin";
    public static string CreatePlayerForces = "createplayerforces";
    public static string DOUDONG_SEC_FINISH = "doudong_sec_finish";
    public static string DeliverAimTarget = "deliveraimtarget";
    public static string EVENT_TIPS_SAY_SENTENCE = GuiderAimFirstTarget; // step 101: the supply drop is pointed at
    public static string FireContinue = "firecontinue";
    public static string FireEffUpdate = "fireeffupdate";
    public static string FragAimTargets = "fragaimtargets";
    public static string GUIDER_LEVEL = "guider_level";
    public static string GUIDER_LOTTERY_START = "guider_lottery_start";
    public static string GUIDER_OPEN_CHOOSE_GUN = GuiderAimedFirstTarget; // step 11: the aim is on the enemy, press fire
    public static string GUIDE_GUIDE_AI_APPEAR_OK = "guide_guide_ai_appear_ok";
    public static string GotoLevel = "gotolevel";
    public static string GotoWujin = "gotowujin";
    /// <summary>
    /// Holds the same literal as ThrowFragUI below, so the two are one event even though neither
    /// copies the other.
    /// </summary>
    public static string GudieShowThrowFrag = "throwfragui"; // step 22: the grenade is handed over (GuiderBehavior.ThrowFrag, ThrowFragUI)
    /// <summary>
    /// An alias of CreatePlayerForces. OPEN_UIGUIDER, guideTeXie and guider_sos copy this field in
    /// turn, so all five resolve to "createplayerforces".
    /// </summary>
    public static string GuideFirAppearAIMac = CreatePlayerForces; // step 13: the close-up of the machine gunner (and of the sniper at 33-34)
    public static string GuideMedicalFin = ADVPLANE_AVOID; // step 104 over: time runs, step 105 follows
    public static string GuideViewLeft = GuiderCreateAI; // step 7: the swipe releases the first enemy
    public static string GuiderArsenal = "guiderarsenal";
    public static string GuiderLotteryBoom = GUIDER_LOTTERY_START;
    public static string GuiderLotteryClose = "guiderlotteryclose";
    public static string GuiderMainLook = GuiderClickMainAttrBtn; // step 48: the task panel closed, the profile is pointed at
    public static string GuiderMedicalBegin = GuiderShowMedical; // step 36: the medkit has flown in, the HUD shows its button
    public static string GuiderRedArrow = "guiderredarrow";
    public static string GuiderSistorShot = "guidersistorshot";
    public static string GuiderSkillUI = "guiderskillui";
    /// <summary>
    /// GuiderStarTab and GuiderTableEnd both copy ARSENAL_MAKE_CLICK, making three names for one
    /// event.
    /// </summary>
    public static string GuiderStarTab = ARSENAL_MAKE_CLICK;
    public static string GuiderTableEnd = ARSENAL_MAKE_CLICK;
    public static string GuiderTaskStep = GuiderClickMainAttrBtn;
    public static string GuiderToLevel = GUIDER_LEVEL;
    public static string GuiderUIClickPugonG = GuiderLoadMain;
    public static string GuiderWujinStep = GuiderCoinBoom;
    public static string HandleGuiderCommon = "handleguidercommon";
    public static string HandleGuiderFinish = "handleguiderfinish";
    public static string KEY_INIT_WEAPON_MESSAGE = "key_init_weapon_message";
    /// <summary>
    /// Same event as GuiderLoadMain and GuiderUIClickPugonG.
    /// </summary>
    public static string KEY_SELECT_WEAPON_BUTTON = GuiderLoadMain;
    public static string KEY_SELECT_WEAPON_DETAIL = "key_select_weapon_detail";
    public static string LuckyBagCaiKuang = GuiderLotteryClose;
    public static string NianxinRevive = "nianxinrevive";
    public static string ON_HUMEN_HIT = "on_humen_hit";
    public static string OPEN_UIGUIDER = GuideFirAppearAIMac; // steps 34-35: the close-up of the rocket man
    public static string OpenPopup = "openpopup";
    public static string OpenShopBuyWin = "openshopbuywin";
    public static string PLAYER_AIM_AI_OK = "player_aim_ai_ok";
    public static string PLAYER_HELP_END = ARSENAL_GUIDERWEAPON;
    public static string PLAYER_HELP_FISRT = GuiderCloseArsenal;
    public static string PlayShenpaoBegin = "playshenpaobegin";
    public static string PlayShenpaoEnd = "playshenpaoend";
    public static string REFRESH_GAMEMAINUI_DIAMOND = "refresh_gamemainui_diamond";
    public static string REMOVE_TIME_TASK = "remove_time_task";
    public static string RESET_SELECT_WEAPON = "reset_select_weapon";
    public static string RefreshBoss = GuiderUseRocket; // step 39: use the rocket
    public static string RefreshMainShow = "refreshmainshow";
    public static string RefreshMaterialNum = "refreshmaterialnum";
    public static string ResetTexie = GuiderTexieSoliderOver; // step 14: the close-up is over, the health bar guide
    public static string ResumeAutoAttack = "resumeautoattack";
    public static string ReturnMain = "returnmain";
    public static string SHOW_BIG_PROPS = GuiderAimedFirstTarget; // step 9: the aim is on the enemy, press fire
    public static string SHOW_GUIDER_ADVPLANE = GuiderAimFirstTarget; // step 104: the air raid
    public static string SHOW_GUIDER_AVOID_AD = GuiderAdAvoid; // the HUD's step 105
    public static string ShowModelCamera = HandleModelCamera;
    public static string ShowWeaponModel = "showweaponmodel";
    public static string Snow_Wujin_Refresh = "snow_wujin_refresh";
    public static string StopChargetipsFrag = "stopchargetipsfrag";
    public static string Task_GetAward = HandleGuiderFinish; // step 43: the achievement tab is open, a finished row is pointed at
    public static string TexieStart = "texiestart";
    public static string ThirdFragEffect = GuiderBreakMaterial;
    public static string ThrowFragUI = "throwfragui";
    public static string TryPet = "trypet";
    /// <summary>
    /// One of three aliases of PushRefreshWeaponModel, together with eJoystickShow and
    /// weapon_skin_refresh_model.
    /// </summary>
    public static string UNION_WEAPON_CHANGE = PushRefreshWeaponModel; // a break: the weapon's model shown anew
    public static string UPDATA_ARSENAL_DATA = KEY_SELECT_WEAPON_DETAIL;
    public static string UPDATA_ARSENAL_MATERIAL = ArsenalOpenList;
    public static string UPDATA_ARSENAL_POPBG = "updata_arsenal_popbg";
    public static string UpdateKeFragUI = GuiderShowFrag; // step 22: the grenade has flown in, the HUD shows its button
    public static string UseFragEffect = GuiderThrowFrag; // ... and points at it
    public static string UseMedicalBox = GuiderUseMedical; // ... and points at it
    public static string VUFORIA_NOT_SHOW_RAYSLIDE = "vuforia_not_show_rayslide";
    public static string WaitStartFire = GuiderBeginBlueBar; // step 15: the machine gunner starts its skill bar
    public static string WuJinHostageSaved = "wujinhostagesaved";
    public static string WuJin_ShowPropAward = "wujin_showpropaward";
    public static string WujinExit = CloseWujinPrepare;
    public static string WujinNotReady = OpenWujinPrepare;
    public static string WujinPanelChanged = OpenWujinPanel;
    public static string addGlod = WuJinHostageSaved; // CoinFlyManager's name for the gold-stage kill that AIFactory sends
    public static string all_game_over = "all_game_over";
    public static string ara = "ara";
    public static string closeBuyTimePanel = "closebuytimepanel";
    public static string eHostageFollowedDead = "ehostagefolloweddead";
    public static string eJoystickShow = PushRefreshWeaponModel; // ArsenalDetail's model refresh
    public static string guideChangeWeapon = ChangeWeapon; // sent by GuiderBehavior once the back gun is loaded
    public static string guidePause = "guidepause";
    public static string guideRepick = "guiderepick";
    public static string guideResume = "guideresume";
    public static string guideStepOver = GuiderRefreshAI; // steps 12 and 32 over: the held wave comes
    public static string guideTeXie = GuideFirAppearAIMac; // steps 13, 18, 34-35: the HUD stops fire before the close-up
    /// <summary>
    /// A separate event from guideChangeWeapon, whose value is "changeweapon". sniper_aim copies
    /// this one.
    /// </summary>
    public static string guideWeaponChanged = "guideweaponchanged";
    public static string guider_aimtarget = GuiderFireAim; // step 11: aim at the second wave
    public static string guider_avoid = GuiderAvoidFrag; // the HUD's step 20
    public static string guider_enableskillbtn = "guider_enableskillbtn";
    public static string guider_enableview = "guider_enableview";
    public static string guider_forceshoot = "guider_forceshoot";
    public static string guider_forceshootover = GuiderReload; // step 12: the enemy fell before the clip ran low
    public static string guider_shootnext_target = GuiderAimFirstTarget; // step 8: aim at the first enemy
    public static string guider_sniperaim = AimSniperTarget; // step 28: aim at the far enemy
    public static string guider_sniperclose = GuiderSniperClose; // the HUD's step 32
    public static string guider_sniperopen = "guider_sniperopen";
    /// <summary>
    /// Same string as guider_sniperaim, so step 28 and step 30 listeners all run on either
    /// dispatch.
    /// </summary>
    public static string guider_sniperopen_callback = AimSniperTarget; // step 30: each soldier left is pointed at through the scope
    public static string guider_sniperopen_over = "guider_sniperopen_over";
    public static string guider_sos = GuideFirAppearAIMac; // step 18: the close-up of the grenadier
    public static string guiderbloodmedical = GuiderBloodFlash; // step 36: the player is hit, the screen flashes and the medkit flies in
    public static string pickGreenBullet = "pickgreenbullet";
    public static string recyclePlayBack = "recycleplayback";
    public static string saveOnlineTime = "saveonlinetime";
    public static string showMainUi = "showmainui";
    /// <summary>
    /// Copies guideWeaponChanged, which is declared above, so the alias gets its value rather than
    /// null.
    /// </summary>
    public static string sniper_aim = guideWeaponChanged; // step 28: the back gun is in hand, the far enemy is pointed at
    public static string soldierTeXie = TexieStart; // the HUD hands the close-up to the guide
    public static string weaponSelectd = UICancelSelectWeapon; // WeaponUnion's select tells ArsenalList to clear the other marks
    public static string wujin_gaun_level_add = "wujin_gaun_level_add";
    public static string wujin_next = "wujin_next";
    // 同一事件的其他名字: each equals the key its sender or listener uses
    public static string AIM_OPEN_LEVELINFO = UIManagerOpenLevel;
    public static string AIM_OPEN_MAIN = UIManagerOpenMain;
    public static string AIM_OPEN_PETSHOP = UIManagerOpenShop;
    public static string AIM_OPEN_PLAYERINFO = UIManagerOpenPlayerInfo;
    public static string AIM_OPEN_ZHENGFA = UIManagerOpenArsenal;
    public static string ARSENAL_SHOWLIST_EVENT = ArsenalOpenList;
    public static string ARSENAL_SHOWMAIN_EVENT = ArsenalOpenMain;
    /// <summary>
    /// Not the same event as guideAimFirstTarget further down, which copies GuiderAimedFirstTarget.
    /// </summary>
    public static string AimFirstTarget = GuiderAimFirstTarget;
    public static string BoomAgain = UIBoomAgainMessage;
    public static string BoomExplode = BoomExplodeEvent;
    public static string ENTER_LEVEL = GotoLevel;
    public static string Guiderbreakmaterial = GuiderBreakMaterial;
    public static string ENTER_WUJIN = GotoWujin;
    public static string GUIDER_CLICK_ATTR_BTN = GuiderClickMainAttrBtn;
    public static string GUIDER_COIN_BOOM = GuiderCoinBoom;
    public static string GuideViewBack = GuiderDownToUp;
    public static string GuideViewRight = GuiderLockView;
    public static string GuiderFindOil = GuiderOilBox;
    public static string KEY_CANCLE_SELECT_WEAPON = UICancelSelectWeapon;
    public static string LuckyBagAgain = UIBoomAgainMessage;
    public static string MoveShopWeapons = UIShopWeaponLeftRightMover;
    public static string OPEN_GOLD_BOOM = OpenGoldBoom;
    public static string ResetTimeScale = GuiderCloseGuider;
    public static string ShowBoomAward = UIBoomShowPopWin;
    public static string SysHeatBeatEvent = SystemHeartBeatEvent;
    public static string TASK_ONLINE30 = Task30MinTickMsg;
    public static string TASK_ONLINE50 = Task50MinTickMsg;
    public static string TaskFlag = UpdateMainTaskRedFlag;
    public static string Task_30 = Task30MinTickMsg;
    public static string Task_50 = Task50MinTickMsg;
    public static string Task_RecordData = TaskSystemDataUpdate;
    public static string UpdateArsenalRedFlag = UpdateMainArsenalRedFlag;
    public static string UpdateTaskEvent = TaskSystemDataUpdate;
    /// <summary>
    /// Resolves to the value of SortMoveTargetPositions, so dispatching it reaches that event's
    /// listeners.
    /// </summary>
    public static string UpdateTaskPoints = SortMoveTargetPositions;
    public static string UpdateTaskRedFlag = UpdateMainTaskRedFlag;
    public static string gamePause = PauseGame;
    public static string guideAimFirstTarget = GuiderAimedFirstTarget;
    public static string guideAimOilAndShoot = GuiderOilBoxShoot;
    public static string guideAvoidAd = GuiderAdAvoid;
    public static string guideAvoidFrag = GuiderAvoidFrag;
    public static string guideBloodFlash = GuiderBloodFlash;
    public static string guideCloseSniper = GuiderSniperClose;
    public static string guideEnableHide = GuiderEnableHide;
    public static string guideReload = GuiderReload;
    public static string guideShootGoods = GuiderShootGoods;
    public static string guideShowFrag = GuiderShowFrag;
    public static string guideShowMedical = GuiderShowMedical;
    public static string guideShowRocket = GuiderShowRocket;
    public static string guideStopFire = GuiderStopFire;
    public static string guideThrowFrag = GuiderThrowFrag;
    public static string guideUseMedical = GuiderUseMedical;
    public static string guideUseRocket = GuiderUseRocket;
    /// <summary>
    /// haveGetTaskAward, UpdateTaskEvent and Task_RecordData all resolve to TaskSystemDataUpdate.
    /// </summary>
    public static string haveGetTaskAward = TaskSystemDataUpdate;
    public static string openSl = CloseWujinPrepare;
    public static string resReward = WuJin_ShowPropAward;
    public static string showUI = OpenWujinPanel;
    public static string showUV = CloseUVSprite;
    public static string startSl = OpenWujinPrepare;
    /// <summary>
    /// Same event as PushRefreshWeaponModel.
    /// </summary>
    public static string weapon_skin_refresh_model = PushRefreshWeaponModel;
}

/// <summary> 事件管理者
/// </summary>
public class EventManager
{
    /// <summary>
    /// Created on first GetInstance call and never replaced in the shown code, so every caller
    /// shares one table.
    /// </summary>
    private static EventManager _instance;
    /// <summary>
    /// Maps each key to its listeners in registration order. A key's list is only emptied by
    /// removeEvent, never deleted.
    /// </summary>
    Dictionary<string, List<EventCallBack>> _eventDic = new Dictionary<string, List<EventCallBack>>();

    // 单例 
    public static EventManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new EventManager();
        }
        return _instance;
    }
    // 添加一个事件
    public void addEvent(string key, EventCallBack callBack)
    {
        // List.Contains compares delegates by equality. The same method on the same object counts
        // as a duplicate, so registering it twice still yields one call per dispatch. Handlers of
        // two different instances are separate entries.
        if (_eventDic.ContainsKey(key))
        {
            if (!_eventDic[key].Contains(callBack))
            {
                _eventDic[key].Add(callBack);
            }
        }
        else
        {
            List<EventCallBack> list = new List<EventCallBack>();
            list.Add(callBack);
            _eventDic.Add(key, list);
        }
    }
    // 移除一个事件
    public void removeEvent(string key, EventCallBack callBack)
    {
        // Removing a callback or key that was never added does nothing.
        if (_eventDic.ContainsKey(key))
        {
            if (_eventDic[key].Contains(callBack))
            {
                _eventDic[key].Remove(callBack);
            }
        }
    }
    // 触发一个事件
    public void dispath(string key, object param = null, int actKey = 0) 
    {
        // param defaults to null and actKey to 0. For example, dispath(HandleModelCamera, false)
        // passes a boxed false and 0 to each callback.
        if (_eventDic.ContainsKey(key))
        {
            List<EventCallBack> list = _eventDic[key];
            // A key whose listeners have all been removed returns quietly; only a key that was
            // never registered reaches the log below.
            if (list==null || list.Count<1)
            {
                return;
            }

            // Count is read again on every pass. A listener added during dispatch is therefore
            // called in this same pass, and removing an entry shifts the later ones down by one
            // index.
            for (int i = 0; i < list.Count; i++)
            {
                // An exception thrown by a callback leaves this loop, so the listeners after it
                // are not called for that dispatch.
                list[i](param, actKey);
            }

        }
        else
        {
            Debuger.Log("no event ");
        }
    }

    // 事件回调
    public delegate void EventCallBack(object param, int key); 

}
