/*
 * Holds the newbie-guide settings as static members: prompt strings, a few timing and count
 * values, and three enums whose integer values are the step ids that GuiderManager saves and
 * compares. The fields are public mutable statics. The second half of the class is a set of
 * properties that read and write those same fields under other names, so a value changed through
 * either name is seen through both. The enum numbering doubles as saved data, so it is part of the
 * stored game state.
 */
using UnityEngine;
public class GuiderCfg {
	public static int SzPos = 3;
	public static float TaozhBoomGuidDelay = 3.0f;
	/// <summary>
	/// Each prompt is a static field rather than a const, so it can be reassigned at runtime,
	/// directly or through the aliases further down, and readers always get the current value.
	/// </summary>
	public static string LeftAndRightMover = "通过手指左右滑动可以改变视野范围，来试试吧！";
	public static string MoveTargetFront = "将视野准星移动至敌人身上。";
	public static string LongPressShootBtn = "长按开火按钮击杀敌人。";
	public static string ClickShootBtn = "请持续点击开火按钮击杀敌人。";
	public static string MoveShootBtn = "拖动手指改变准星，使准星瞄准敌人。";
	public static string ClickClickReloadBtn = "请点击更换弹夹按钮，时刻保持充足的火力。";


	/// <summary>
	/// The run of spaces inside this text is part of the value, as in RocketGuide and
	/// RocketShowGun; trimming or collapsing whitespace changes the string that is shown.
	/// </summary>
	public static string TaozhBoomGuidStep1 = "军方资助您               ,快使用手雷消灭敌人。";
	public static string TaozhBoomGuidStep2 = "扔出手雷。";
	public static string TaozhBoomGuidStep3 = "手雷杀伤力巨大，可以有效对付群体目标，开始瞄准吧。";
	public static string RocketGuide = "你受伤了，军方资助您               ，快进行战场救援。";
	public static string RocketShowGun = "军方资助您               ,快使用火箭筒消灭敌人。";
	public static string TaozhRocketStep1 = "立即发射火箭筒，消灭敌人。";
	public static string TaozhSniperAimStep1 = "敌人的距离太远了，军方资助您狙击枪一把，以助您杀敌。";
	public static string ChangeMainWeapon = "现在您获得了军方的资助，快切换主手武器。";

	public static string EnterSelectLevel = "欢迎加入战地小队，想要完成复仇，先熟悉下操作吧！";
	public static string ClickSelectLevelOne = "选择好关卡，点击出击按钮就可以进行战斗了！";
	public static string MachineInfo = "这个标示代表敌兵的种类，方便您对敌兵类型进行判断。";
	public static string SoliderSkillBar = "当技能条读取完成之后，敌兵就会使用强力的武器对您进行攻击，注意躲避！";
	//第三步提醒玩家看油桶
	public static string ClickOilBoxTip = "移动视野至目标位置。";
	public static string ClickOilBoxTip2 = "敌兵较为集中时，可以击爆油桶对范围内敌兵造成大量的伤害。";
	public static string ClickOilBoxTip3 = "打爆油桶，击杀周围的敌人！";
	//投掷手雷
	public static string AvoidFragTip = "找准时机，躲避敌人扔出的手雷！";

	//物资获得--------------------
	public static string AdGuideStepTip = "快看！军部空降的战略物资运达了！";
	public static string AdGuideStep1 = "打爆箱子获得物资！";
	public static string OpenPros = "来强化一下自身吧，点击属性！";
	public static string OpenPros1 = "每次通关新的关卡就可以获得两次的强化机会，消耗一定的金币和能量值来强化自身可是非常重要的！";
	public static string  OpenPros2 = "现在来强化下试试吧！";
	public static string AvoidStep1 = "前方有障碍物，注意躲避小心被撞击！";
	public static string AvoidStep2 = "就是现在，下蹲躲避！！";
	public static string PressToOpenArsenal = "接下来看看军械库吧，军械库可以提升枪械！";
	public static string ShowNextLevel = "开始下一场战斗吧！";
	public static string PressToOpenBoomCoin = "为了进一步提升自己，来看看黄金爆破！";
	public static string BoomCoin = "金币爆破会有意想不到的收获！";
	//制造--------------------
	public static string SelectM16 = "让我们来制造一把M4A1。先选中它！";
	public static string MaterialFullCollect = "收集够足够的碎片和枪械制造卡之后就可以制造武器！";
	public static string Makebtn = "您收集够足够的材料了。点击制造吧！";
	//升星--------------------
	public static string Upstarbtn = "给武器升星吧！";
	public static string LoadWeapon = "快点装备上新的强力武器！";
	public static string StarUpOpenTip = "来看看怎么让你的武器更强。先来看看枪械升星!";
	public static string StarUpOpenTip1 = "拥有足够的能量值和金币就可以提高枪械的星级，进而提升武器的火力值！";
	public static string BreakOpenTip = "精英突破也是提示武器火力值的一种方式哦！来看一下！";
	public static string BreakOpenTip1 = "只有这些武器可以进行精英突破哦！";
	public static string BreakOpenTip2 = "只要对应的武器达到满星，并且拥有对应的突破卡就能够对武器进行精英突破了，突破后的武器非常强力！";
	//结束--------------------
	public static string GuidFinish = "好了，你已经成为一个合格的战士了，前线非常需要你，快去完成任务守卫家园吧！";
	//任务-----------------------
	public static string ClickMainTask = "先来看看任务吧";

	//第二关----------------------
	public static string SecondLevelTask1 = "辛苦了，之后的敌人越来越强大，来看下怎么提升自己。";
	//第三关-----------------
	public static string ThirdLevelTask = "恭喜你，击败敌人！我们返回军营一趟吧！";
	public static string ThirdLeveTask1 = "运气真好，竟然抽到了M4A1的制造卡！";

	//任务引导----------------
	public static string TaskBack2Main = "有非常多的任务种类，先来看看成就任务！";
	public static string TaskStep3 = "您已经完成这个任务了，快点击领取奖励吧！";
	public static string TaskStep4 = "积累成就值可以获得很多奖励，看！您已经可以进行领取成就值奖励了，快点领取吧！";
	//------------------------通用引导部分------------------
	//怪物--------------------
	public static string DescMachine = "机枪兵是重火力敌兵，会对掩体造成大量的伤害。";
	public static string GreandSolider = "手雷兵会投掷手雷！";
	public static string SniperSolider = "狙击兵单次杀伤力很强！";
	public static string RocketSolider = "火箭筒兵会发射火箭筒进行攻击！";
	public static string BombSolider = "自爆兵自爆会导致通关失败！在倒数结束前击杀他！";

	/// <summary>
	/// ShowDelay and HandleShowTime are float timings with no unit fixed in this class;
	/// BackModelTime and RockModelTime below read and write them.
	/// </summary>
	public static float ShowDelay = 0.5f;
	public static float HandleShowTime = 1.5f;

	//------------------------指引界面用的名字: ShowRole 按步骤取的文本, 与上面的文本是同一份------------------
	// Slow motion while the guide camera closes in on a target.
	public static float RockTimeScale = 0.2f;
	/// <summary>
	/// SolderTxt is a field of its own, not an alias; every property from here down forwards both
	/// get and set to a field declared above.
	/// </summary>
	public static string SolderTxt = "再次点击开镜按钮，关闭狙击镜。";
	/// <summary>
	/// Each alias holds no storage: reading BackWordsShow returns LeftAndRightMover, and assigning
	/// it overwrites LeftAndRightMover for every reader. Alias names don't follow the field names,
	/// so look at the getter to find the target before editing either side. A few fields, such as
	/// TaozhBoomGuidStep2 and ClickOilBoxTip, have no alias.
	/// </summary>
	public static string BackWordsShow { get { return LeftAndRightMover; } set { LeftAndRightMover = value; } }
	public static string SistorShowTxt { get { return MoveTargetFront; } set { MoveTargetFront = value; } }
	public static string HillShowTXT { get { return LongPressShootBtn; } set { LongPressShootBtn = value; } }
	public static string PlanerShowTXT { get { return ClickShootBtn; } set { ClickShootBtn = value; } }
	public static string MinGunsShowTxt { get { return MoveShootBtn; } set { MoveShootBtn = value; } }
	public static string SettleShowTxt { get { return ClickClickReloadBtn; } set { ClickClickReloadBtn = value; } }
	public static string SnipeHartTxt { get { return TaozhBoomGuidStep3; } set { TaozhBoomGuidStep3 = value; } }
	/// <summary>
	/// UseFragChargingWords maps to TaozhBoomGuidStep1, so the spaces inside that text come through
	/// this alias unchanged.
	/// </summary>
	public static string UseFragChargingWords { get { return TaozhBoomGuidStep1; } set { TaozhBoomGuidStep1 = value; } }
	public static string RifyTxt { get { return ChangeMainWeapon; } set { ChangeMainWeapon = value; } }
	public static string BuffTxt { get { return TaozhSniperAimStep1; } set { TaozhSniperAimStep1 = value; } }
	public static string SpeBuffTxt { get { return ClickOilBoxTip2; } set { ClickOilBoxTip2 = value; } }
	public static string MedicalTips { get { return ClickOilBoxTip3; } set { ClickOilBoxTip3 = value; } }
	public static string MedicalTipsDesc { get { return AvoidFragTip; } set { AvoidFragTip = value; } }
	public static string OilPotShowTxt { get { return RocketGuide; } set { RocketGuide = value; } }
	public static string NightMaskTxt { get { return RocketShowGun; } set { RocketShowGun = value; } }
	public static string DynamiteTxt { get { return TaozhRocketStep1; } set { TaozhRocketStep1 = value; } }
	public static string OilPotTxt { get { return EnterSelectLevel; } set { EnterSelectLevel = value; } }
	public static string ZhongLouTxt { get { return ClickSelectLevelOne; } set { ClickSelectLevelOne = value; } }
	public static string NianXingTxt { get { return ShowNextLevel; } set { ShowNextLevel = value; } }
	public static string BunkerShowTxt { get { return MachineInfo; } set { MachineInfo = value; } }
	public static string MonsterCastTxt { get { return SoliderSkillBar; } set { SoliderSkillBar = value; } }
	public static string EagleTxt { get { return SecondLevelTask1; } set { SecondLevelTask1 = value; } }
	public static string BirdTxt { get { return ClickMainTask; } set { ClickMainTask = value; } }
	public static string WaterMineTxt { get { return TaskBack2Main; } set { TaskBack2Main = value; } }
	public static string ChiliShowTxt { get { return TaskStep3; } set { TaskStep3 = value; } }
	public static string NewAwardTxt { get { return TaskStep4; } set { TaskStep4 = value; } }
	public static string BossShowTxt { get { return OpenPros; } set { OpenPros = value; } }
	public static string GansterTxt { get { return OpenPros1; } set { OpenPros1 = value; } }
	public static string TailTxt { get { return OpenPros2; } set { OpenPros2 = value; } }
	public static string OldWeaponTxt { get { return ThirdLevelTask; } set { ThirdLevelTask = value; } }
	public static string KeterTxt { get { return PressToOpenBoomCoin; } set { PressToOpenBoomCoin = value; } }
	public static string WalkerTxt { get { return BoomCoin; } set { BoomCoin = value; } }
	public static string BatteryTxt { get { return ThirdLeveTask1; } set { ThirdLeveTask1 = value; } }
	public static string SoulTxt { get { return PressToOpenArsenal; } set { PressToOpenArsenal = value; } }
	public static string NianMonsterTxt { get { return SelectM16; } set { SelectM16 = value; } }
	public static string NianGrilTxt { get { return MaterialFullCollect; } set { MaterialFullCollect = value; } }
	public static string NianBirdTxt { get { return Makebtn; } set { Makebtn = value; } }
	public static string EyeTxt { get { return LoadWeapon; } set { LoadWeapon = value; } }
	public static string TelpTxt { get { return StarUpOpenTip; } set { StarUpOpenTip = value; } }
	public static string FinalMaiZiCiTxT { get { return StarUpOpenTip1; } set { StarUpOpenTip1 = value; } }
	public static string MituiTxt { get { return Upstarbtn; } set { Upstarbtn = value; } }
	public static string MaiZiCiTxt { get { return BreakOpenTip; } set { BreakOpenTip = value; } }
	public static string GuideWeaponTips { get { return BreakOpenTip1; } set { BreakOpenTip1 = value; } }
	public static string TipsTxt { get { return BreakOpenTip2; } set { BreakOpenTip2 = value; } }
	public static string YiguiAsheTxt { get { return GuidFinish; } set { GuidFinish = value; } }
	public static string ReLifeTips { get { return AdGuideStepTip; } set { AdGuideStepTip = value; } }
	public static string BodyHitCapsuleDesc { get { return AdGuideStep1; } set { AdGuideStep1 = value; } }
	public static string TeXieShowTxt { get { return AvoidStep1; } set { AvoidStep1 = value; } }
	public static string MixWandwitchTxt { get { return AvoidStep2; } set { AvoidStep2 = value; } }
	public static string TankTips { get { return DescMachine; } set { DescMachine = value; } }
	public static string PlanTips { get { return SniperSolider; } set { SniperSolider = value; } }
	public static string RockBoxTips { get { return RocketSolider; } set { RocketSolider = value; } }
	public static string EnemyTortoise { get { return BombSolider; } set { BombSolider = value; } }
	public static string MoPrerTipx { get { return GreandSolider; } set { GreandSolider = value; } }
	/// <summary>
	/// The three float aliases at the end forward to ShowDelay, HandleShowTime and RockTimeScale,
	/// so a write to shenpaoScale changes the value RockTimeScale's readers get.
	/// </summary>
	public static float BackModelTime { get { return ShowDelay; } set { ShowDelay = value; } }
	public static float RockModelTime { get { return HandleShowTime; } set { HandleShowTime = value; } }
	public static float shenpaoScale { get { return RockTimeScale; } set { RockTimeScale = value; } }
	// 换弹引导（第12步）：弹夹剩余子弹降到此数时暂停，提示换弹
	public static int GUIDER_USER_GUN_JUMP_NUM = 10;

	/// <summary>
	/// GoodsGuideStep starts at 101, so shoot is 102 and finish is 103, above every SeptDef value
	/// (1 to 78).
	/// </summary>
	public enum GoodsGuideStep {
		aimgoods = 101,
		shoot,
		finish
	}
	/// <summary>
	/// AdGuideStep picks up at 104 (avoid 105, finish 106), right after GoodsGuideStep.finish, so
	/// the ids of these two enums never coincide with each other or with SeptDef.
	/// </summary>
	public enum AdGuideStep {
		alarm = 104,
		avoid,
		finish
	}


	/// <summary>
	/// SeptDef numbers the main guide from newWeapon = 1 to over = 78, each member one above the
	/// previous. GuiderManager stores these ints in PlayerPrefs and restores progress with &gt;=
	/// and &lt; range checks on them. Inserting, removing or reordering a member therefore
	/// renumbers every later step, changes what already-saved values mean and shifts those ranges.
	/// </summary>
	public enum SeptDef
	{
		newWeapon = 1 ,//引导拿枪械
		enterselectlevel,//点击进入选关界面
		selectchapter,//选择章节
		selectlevelone,//点击关卡
		enterlevelone,//点击战斗

		/// <summary>
		/// leftrightmover is 6. GuiderManager.HandleGuiderStep sends any saved step from
		/// enterselectlevel (2) through throwfrag (22) back to newWeapon when the guide starts.
		/// </summary>
		leftrightmover,//左右滑动摇杆
		leftrightmoveover,//左右滑动返回
		aimtarget,//立即击杀前方的敌兵提示
		fire,//击杀敌兵
		fireagain,//请连续击杀前方的敌兵

		fireaim,//点击开火键

		reload,//请点击更换弹夹

		mechinesolider,//怪物介绍，机枪兵升起
		solidertag,//机枪兵标识
		soliderskillbar,//机枪兵技能条

		oilbox,//操作介绍，油桶
		oilboxshoot,//长按准星 立即击杀前方油桶

		shouleisolider,//怪物介绍，手雷兵升起
		shouleisoliderover,//击倒手雷兵
		avoidfrag,//躲避手雷提示
		avoidfragover,//躲避手雷完毕
		throwfrag,//投掷手雷提示

		enterselecttwo,//进入选关
		selectleftchapter,//点击左箭头
		selectleveltwo,//选择第二关

		enterleveltwo,//点击战斗

		changeweapon,//切换武器

		/// <summary>
		/// sniperaim through giverocketover (28 to 38) carry no notes; like every step from 23 to
		/// 39, a saved step in this span restarts at throwfrag (22) when the guide starts.
		/// </summary>
		sniperaim,
		sniperaimshow,
		sniperopenaim,
		sniperopenaimover,
		closesniper,
		closesniperover,
		snipertexie,
		rockettexie,
		usemedical,
		giverocket,
		giverocketover,

		userocket,  //使用火箭筒

		/// <summary>
		/// clickbacktomain is 40. Saved steps 40 to 43 restart here, 44 and 45 restart at
		/// clickgetawardfinish, and 46 to 50 move to clickclosetask (47).
		/// </summary>
		clickbacktomain,//回到大地图
		clickmaintask,//点击任务系统
		clickachievetask,//切换到成就
		clickgetaward,//成就可领取的提示
		clickgetawardfinish,//领取成就
		clickgetbottomaward,//成就值可领取时的提示
		clickgetbottomawardfinish,//领取成就值
		clickclosetask,//结束任务系统的指引

		/// <summary>
		/// clickattrbtn is 48; a saved step from clickenforcebtnfinish (51) up to selectlevelthree
		/// (55) restarts at clickcloseenforce (52).
		/// </summary>
		clickattrbtn,//点击属性按钮
		clickenforceattr,//进入属性界面
		clickenforcebtn,//点击强化属性按钮
		clickenforcebtnfinish,//强化属性引导完毕
		clickcloseenforce,//关闭强化界面
		
		enterselectthree,//进入选择界面
		selectleftchaptertwo,//点击章节
		selectlevelthree,//点击关卡3
		enterlevelthree,//开始战斗3
		
		/// <summary>
		/// levelthreeoverconfirm is 57. Saved steps 56 to 59 restart here, and 60 to 66 restart at
		/// clickcloseboom (62).
		/// </summary>
		levelthreeoverconfirm,//第三关结束确认
		clickmainboom,//选择黄金爆破
		clickboomcoin,//黄金爆破

		clickboomcoinfinish,//黄金爆破完成
		clickcloseawardpop,//关闭领取奖励界面
		clickcloseboom,//关闭黄金爆破界面
		
		
		/// <summary>
		/// clickarsenal is 63. Saved steps 67 and 68 restart at clickmakebtnfinish, 69 to 72 at
		/// loadmainfinish, and 73 to 75 at clickupstarbtnfinish.
		/// </summary>
		clickarsenal,//点击军械库主按钮
		selectm16,//选中制造武器
		rectmakematerial,//制造材料的点击框
		clickmakebtn,//点击制造

		clickmakebtnfinish,//武器制造成功
		loadmain,//点击装备主武器按钮
		loadmainfinish,//武器装备完毕
		
		clickupstar,//军械库选择升星
		rectstarmaterial,//升星材料
		clickupstarbtn,//点击升星按钮
		clickupstarbtnfinish,//升星完毕
		
		clickbreaktab,//点击突破Tab
		rectleftweapons,//可突破武器的焦点框
		rectbreakmaterial,//突破材料
		closearsenal,//关闭军械库

		/// <summary>
		/// over is 78, the value GuiderManager.IsFinishGuide compares against. A saved step of
		/// rectbreakmaterial (76) or more is moved straight to it, so closearsenal (77) is not kept
		/// as a saved step.
		/// </summary>
		over,	//结束
	};
	// The grenade step under the HUD's name
	public static int throwFrag = (int)SeptDef.throwfrag;
}
