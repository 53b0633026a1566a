/*
 * Holds the game's shared state as static fields that code all over the game reads and writes,
 * grouped in regions for input, combat, props, scoring, the endless mode, weapons and payment. The
 * class has no instance members, and its values last across scene loads; they are reset only where
 * other code writes them, mainly glFuncion.Init at each level start. A few properties persist
 * through PlayerPrefs. Some of these read the stored value on every get, and others load it once
 * and then keep a cached copy until they are set. The other properties store nothing and forward
 * to a field declared earlier, or to GlobalValue, GlobalData or G, so several names share one
 * value and writing any one of them changes all of them.
 */
using UnityEngine;
using LitJson;
using System.Security.Cryptography;

public class gl
{
	/// <summary>
	/// Low is pinned to 0, so Normal and Hight take 1 and 2; code that stores or compares the level
	/// as an int depends on this order, and touchLevel starts at Normal.
	/// </summary>
	public enum TouchLevel
	{
		Low = 0,		// 低
		Normal,			// 正常
		Hight,			// 高
	};

    /// <summary>
    /// Numbering starts at 1, so 0, the default of an unset field of this type, names no gun;
    /// casting 0 to this type gives an unnamed value rather than an error.
    /// </summary>
    public enum GunType
    {
        tuji = 1,
        sniper = 2,
        laser = 3,
        nu = 4,
    }

	#region common
	public static bool NCSHIELD;
    public static bool PUBLISH;
	public static int change_scene = 0;
	public static bool CANNOT_BACK = false;
	public static int lastTouch;
	/// <summary>
	/// glFuncion.Init copies old_C_THRESHOLD into C_THRESHOLD at every level start, so a change
	/// written only to C_THRESHOLD lasts until the next Init, while old_C_THRESHOLD decides the
	/// value each level begins with. Both start at 200.
	/// </summary>
	public static float old_C_THRESHOLD = 200;
	public static float C_THRESHOLD = 200;
	public static bool touchDown;
    public static bool MOVE_SPEED = true;
	public static bool playerFailed;
    public static int JUMP_DOUBLE_TESHU_HEIGHT = 1;
	public static int lastHurtTime = 0;
	public static bool touchTime;
	public static int touchFireTime = 30;
	public static int firePerTime = 5;
	public static int max_falling = 20;
    public static bool IS_WEAPON_UPGRADE_FIRST_RUN = true;
    public static bool lost_life = false;
    public static TouchLevel touchLevel = TouchLevel.Normal;
    public static bool IS_UPDATING_CLOUD = false;
    public static int FrameEveryOne = 0;
    public static bool game_jump = false;
    public static bool special_steeper_life_out;
    #endregion

    #region charge
    public static int ChargeTableId = 60;
    public static int ChargeTableFrame = 4;
    public static bool ChargeAllFree = false;
    #endregion

    #region autoaim
    public static bool autoAimReady = false;
    public static bool autoAimLocked = false;
    public static float RANGE = 2f;
    public static bool AUTO_AIM = false;
    #endregion

    public static bool is_game;
    public static int hit_snipe_offset = 0;
    /// <summary>
    /// Entry 0 is empty, so an index of 0 yields no text and the five tips sit at 1 to 5.
    /// sEnemyInfo returns this same array, so replacing or editing it under either name changes
    /// both.
    /// </summary>
    public static string[] d_str = { string.Empty, "冲锋兵对掩体的破坏力很强", "发射火箭时需要更换掩体避免受伤", "狙击手能打穿掩体建议优先射杀", "范围内治疗自己的队友需要优先击杀", "丢手雷过来时需要更换掩体躲避伤害"};

    #region ladder move point
    /// <summary>
    /// glFuncion.Init clears ENALB, TO_POINT, big_move, legal_drop, bolm2_can_jump, TOUCH_LADDER,
    /// the three enableDrag flags and is_on_enable_drag at every level start; x_offet and
    /// enableSpeed are left as they are.
    /// </summary>
    public static bool ENALB = false;
    public static bool TO_POINT = false;
    public static bool legal_drop = false;
    public static bool big_move = false;
    public static bool enableDrag = false;
    public static bool enableDrag2 = false;
    public static bool enableDrag3 = false;
    public static bool is_on_enable_drag = false;
    public static int x_offet = 10;
    public static bool bolm2_can_jump = false;
    public static bool TOUCH_LADDER = false;
    public static bool enableSpeed = false;
    #endregion

    #region fight
    /// <summary>
    /// From this region glFuncion.Init resets shootHold, hurtScreen, boss11Work, killCount,
    /// hurtCount and reviveCount; the others, INVULNERABLE and fightMode among them, carry over
    /// from one level to the next unless other code writes them.
    /// </summary>
    public static Vector3 enemyDeathPos;
    public static bool fireEnabled;
    public static bool BOSS11_ASSIST;
    public static bool shootHold;
    public static bool hurtScreen;
    public static bool boss1_ure;
    public static bool INVULNERABLE;
    public static int fireCount;
    public static bool boss11Work;
    public static int boss_out;
    public static int fightMode;
    public static int killCount;
    public static int comboCount;
    public static int hurtCount;
    public static int reviveCount;
    public static bool middleSwitch;
    public static bool HIGHJUMP_ENABLE;
    public static bool LASER_SIMPLIFY;
    #endregion

    #region vision prop
    /// <summary>
    /// visionPropCount is also read and written as rocketGiftNum, and both Init and
    /// glFuncion.ClearGiftProp zero it. Nothing in this class clamps the count to visionPropMax.
    /// </summary>
    public static int visionPropMax = 99;
    public static int visionPropCount = 0;
    public static float visionDuration = 5f;
    public static float visionReceiveShowTime = 2f;
    public static bool visionActive = false;
    public static bool visionReceiveShow = false;
    public static bool visionReceived = false;
    #endregion

    #region damage prop
    /// <summary>
    /// damagePropCount is also shouleiGiftNum. ClearGiftProp zeroes it but Init does not, so
    /// without a ClearGiftProp call the count carries into the next level.
    /// </summary>
    public static bool damagePropEnabled = false;
    public static int damagePropMax = 99;
    public static int damagePropCount = 0;
    public static float damageDuration = 10f;
    public static float damageReceiveShowTime = 2f;
    public static bool damageActive = false;
    public static bool damageReceiveShow = false;
    public static bool damageReceived = false;
    #endregion

    #region first aid prop
    /// <summary>
    /// firstAidPropCount is also yiliaoGiftNum; both Init and ClearGiftProp zero it, and Init also
    /// clears firstAidReceiveShow.
    /// </summary>
    public static bool firstAidPropEnabled = false;
    public static int firstAidPropMax = 99;
    public static int firstAidPropCount = 0;
    public static float firstAidDuration = 8f;
    public static float firstAidReceiveShowTime = 2f;
    public static bool firstAidReceiveShow = false;
    #endregion

    public static int angle_score = 0;
    public static int levelScore = 0;
    /// <summary>
    /// Init sets this to 40 when sniperMode is true and to 300 otherwise, so sniperMode must
    /// already hold the new level's value when Init runs.
    /// </summary>
    public static float viewRange = 300f;

    #region shoot state
    /// <summary>
    /// glFuncion.ClearShootState always leaves these as shooting false, shootCleared true and
    /// shootContinuous false, whatever they held before.
    /// </summary>
    public static bool shooting = false;
    public static bool shootCleared = false;
    public static bool shootContinuous = false;
    #endregion

    #region sensitivity
    /// <summary>
    /// These are the caches behind Mlingmin and MlingminValue. Their starting values match the
    /// PlayerPrefs defaults that those getters use, and 0.5f also marks MlingminValue as not yet
    /// loaded.
    /// </summary>
    private static float mlingmin = 50;
    private static float mlingminValue = 0.5f;
    #endregion

    #region experience
    /// <summary>
    /// Both are zeroed by glFuncion.Init.
    /// </summary>
    public static int expGained = 0;
    public static int expBonus = 0;
    #endregion

    public static bool collect = false;
	public static bool PlayerHasDie = false;

    #region play damage
    public static int shotCount = 0;
    public static int hitCount = 0;
    public static int headshotCount = 0;
    public static int missCount = 0;
    public static string[] textStyleTags = new string[3]
    {
			"[b]",
			"[i]",
			"[u]"
    };
    /// <summary>
    /// These starting figures last only until the first glFuncion.Init, which writes 0 to both and
    /// to every other counter in this region.
    /// </summary>
    public static float damageDealt = 5321f;
    public static float damageTaken = 1258f;
    public static int killNormalCount = 0;
    public static int killEliteCount = 0;
    public static int killBossCount = 0;
    public static int rescueCount = 0;
    public static float playTime = 0f;
    #endregion

    #region character status
    /// <summary>
    /// failReason is also iState, objectiveState and fail_place_index, and fail_place returns
    /// reasons, so fail_place[fail_place_index] is reasons[failReason]. Only 0 to 3 index the four
    /// reasons, and Init puts the value back to 0.
    /// </summary>
    public static int failReason = 0;
    public static string[] reasons = {
                                    "主角死亡",
                                    "人质死亡",
                                    "时间结束",
                                    "炸弹爆炸"
                                     };
    public static bool bomb_in = false;
    public static bool WARNING = false;
    public static bool check_monster_multiplier = false;
    #endregion

    #region enemy
    /// <summary>
    /// Fourteen names, of which entries 9 and 13 are both BOSS. soldierTypeNames returns this same
    /// array and its setter replaces it, so both names always refer to one array.
    /// </summary>
    public static string[] TYPE = {
		"普通兵",
		"机枪兵",
		"猎狗",
		"炸弹兵",
		"手雷兵",
		"火箭筒兵",
		"医疗兵",
		"狙击兵",
		"人质",
		"BOSS",
		"小兔兔",
		"小熊熊",
		"小龟龟",
		"BOSS"
    };
    /// <summary>
    /// Also read and written as eSpecialType.
    /// </summary>
    public static int enemyType = 0;
    public static bool bombing = false;
    public static bool atFirstBomb = false;
    public static bool hostageMode = false;
    public static bool NO_COLLISION = false;
    public static bool timeLimited = false;
    public static bool firstEnter = true;
    /// <summary>
    /// Init puts this back to -1, the same as its starting value.
    /// </summary>
    public static int lastStoryIndex = -1;
    #endregion

    #region scene
    public static bool preScene = false;
    public static bool tutorial = false;
    public static bool lastLoad = true;
    public static bool storyCommon = false;
    public static bool mapClothes = false;
    public static bool mapWarning = false;
    public static bool mapTips = false;
    public static bool tequan = false;
    #endregion

    #region common
    public static int commonIndex = 0;
    public static bool bossAppeared = false;
    public static bool bossWarning = false;
    public static bool bossDead = false;
    public static bool levelEnd = false;
    public static bool endPoint = false;
    public static bool endPointShown = false;
    public static bool loadingScene = false;
    #endregion

    /// <summary>
    /// Starts at 0, but every glFuncion.Init sets it to 8, so after a level start it reads 8 until
    /// something else writes it.
    /// </summary>
    public static int bossType = 0;
    public static bool tequanEffect = false;
    public static bool begin = false;

    #region reward
    public static int rewardGold = 0;
    public static int rewardExp = 0;
    public static int rewardMedal = 0;
    public static int rewardEnergy = 0;
    public static int rewardProp = 0;
    public static int rewardTime = 0;
    #endregion

    #region wujin
    /// <summary>
    /// These are the private caches for WujinTotalScore and WujinTodayScore. Read them through
    /// those properties, which refresh them from PlayerPrefs on each get.
    /// </summary>
    private static int wujinTotalScore = 0;
    public static int wujinRank = 0;
    private static int wujinTodayScore = 0;
    #endregion

    #region weapon
    public static bool specialMode = false;
    public static int specialModeLevel = 0;
    public static bool sniperMode = false;
    public static bool zoomIn = false;
    public static bool zoomOut = false;
    public static bool shootRequested = false;
    public static int zoomLevel = 0;
    public static int zoomFrame = 0;
    public static int zoomCount = 0;
    public static bool reloadStarted = false;
    public static bool reloading = false;
    public static bool reloadDone = false;
    public static int clipSize = 6;
    public static int clipCount = 0;
    public static bool noAmmo = false;
    /// <summary>
    /// From this region, Init restores igniterAttached to false, igniteCount to -1 and gear to
    /// true; the zoom, reload and clip fields are not reset there.
    /// </summary>
    public static bool igniterAttached = false;
    public static int igniteCount = -1;
    public static bool gear = true;
    #endregion

    #region wuxian
    public static bool infiniteMode = false;
    public static bool m_NoPropMode = false;
    #endregion

    #region gogogo
    /// <summary>
    /// Init sets gogoReady back to true but leaves gogoCount as it is.
    /// </summary>
    public static int gogoCount = 5;
    public static bool gogoReady = true;
    #endregion

    #region pay
    /// <summary>
    /// Each cache starts at the value its property treats as not loaded: -1, 300000, -1 and 0. Each
    /// property reads PlayerPrefs only while its cache still holds that value.
    /// </summary>
    private static int isPaySuccess = -1;
    private static float payTime = 300000;
    private static int isPayTwice = -1;
    private static int medal = 0;
    #endregion

    /// <summary>
    /// Every get reads the mlingmin key, or 50 when it is absent, and overwrites the cache, so a
    /// value written straight to PlayerPrefs elsewhere shows at the next get. The setter updates
    /// both the cache and the key but does not call PlayerPrefs.Save. CameraSensitivity and
    /// LingminShow read and write through this property.
    /// </summary>
    public static float Mlingmin
    {
        get
        {
            gl.mlingmin = PlayerPrefs.GetFloat("mlingmin", 50);
            return gl.mlingmin;
        }
        set
        {
            gl.mlingmin = value;
            PlayerPrefs.SetFloat("mlingmin", gl.mlingmin);
        }
    }

    /// <summary>
    /// Loads from PlayerPrefs only while the cache equals 0.5f. With 0.8 stored, the first get
    /// loads 0.8 and later gets return the cache without reading; with 0.5 stored or no key, every
    /// get reads again and returns 0.5. Lingmin goes through this property.
    /// </summary>
    public static float MlingminValue
    {
        get
        {
            if (gl.mlingminValue == 0.5f)
            {
                gl.mlingminValue = PlayerPrefs.GetFloat("mlingminValue", 0.5f);
            }
            return gl.mlingminValue;
        }
        set
        {
            gl.mlingminValue = value;
            PlayerPrefs.SetFloat("mlingminValue", gl.mlingminValue);
        }
    }

	/// <summary>
	/// Reads the key on every get. This key starts with a lower-case w while the daily key starts
	/// with an upper-case W; PlayerPrefs keys are case-sensitive, so changing either spelling loses
	/// saved scores. killAISumScore and removeScore also write here, so setting them persists too.
	/// </summary>
	public static int WujinTotalScore
	{
		get
		{
			gl.wujinTotalScore = PlayerPrefs.GetInt("wujinTotalScore", 0);
			return gl.wujinTotalScore;
		}
		set
		{
			gl.wujinTotalScore = value;
			PlayerPrefs.SetInt("wujinTotalScore", gl.wujinTotalScore);
		}
	}

	/// <summary>
	/// Follows the same pattern as WujinTotalScore under its own key; wujinScoreToday is only a
	/// second name for this property.
	/// </summary>
	public static int WujinTodayScore
	{
		get
		{
			gl.wujinTodayScore = PlayerPrefs.GetInt("WujinTodayScore", 0);
			return gl.wujinTodayScore;
		}
		set
		{
			gl.wujinTodayScore = value;
			PlayerPrefs.SetInt("WujinTodayScore", gl.wujinTodayScore);
		}
	}
	public static int wujinScoreToday { get { return WujinTodayScore; } set { WujinTodayScore = value; } }

	/// <summary>
	/// Loads _isPaySuccess whenever the cache is -1. Once a value other than -1 is loaded or set,
	/// gets use the cache, so a later write made straight to PlayerPrefs under that key is not seen
	/// here. A stored -1 is read again on every get.
	/// </summary>
	public static int IsPaySuccess
	{
		get
		{
			if (gl.isPaySuccess == -1)
			{
				gl.isPaySuccess = PlayerPrefs.GetInt("_isPaySuccess", -1);
			}
			return gl.isPaySuccess;
		}
		set
		{
			gl.isPaySuccess = value;
			PlayerPrefs.SetInt("_isPaySuccess", gl.isPaySuccess);
		}
	}

	/// <summary>
	/// Uses the same lazy load, with 300000 as the marker. The exact float comparison works because
	/// 300000 is an integer below 2^24 and so is stored exactly; a stored 300000 is simply read
	/// again each time.
	/// </summary>
	public static float PayTime
	{
		get
		{
			if (gl.payTime == (float)300000)
			{
				gl.payTime = PlayerPrefs.GetFloat("_payTime", 300000);
			}
			return gl.payTime;
		}
		set
		{
			gl.payTime = value;
			PlayerPrefs.SetFloat("_payTime", gl.payTime);
		}
	}

	/// <summary>
	/// Follows the same pattern as IsPaySuccess, under the _isPayTwice key.
	/// </summary>
	public static int IsPayTwice
	{
		get
		{
			if (gl.isPayTwice == -1)
			{
				gl.isPayTwice = PlayerPrefs.GetInt("_isPayTwice", -1);
			}
			return gl.isPayTwice;
		}
		set
		{
			gl.isPayTwice = value;
			PlayerPrefs.SetInt("_isPayTwice", gl.isPayTwice);
		}
	}

	/// <summary>
	/// Here the marker is 0, so a stored 0 is read again on every get, while any other value is
	/// kept after the first get. Setting 0 puts the property back to reading PlayerPrefs, which
	/// then also holds 0.
	/// </summary>
	public static int Medal
	{
		get
		{
			if (gl.medal == 0)
			{
				gl.medal = PlayerPrefs.GetInt("_medal", 0);
			}
			return gl.medal;
		}
		set
		{
			gl.medal = value;
			PlayerPrefs.SetInt("_medal", gl.medal);
		}
	}

    #region level flow
    public static bool canCreate = false;
    public static int frameRate = 60;
    // Scenes 20 and 21 pick a random level only while this is set.
    public static bool isRandomLevel = true;
    public static bool isComputerControl = false;
    /// <summary>
    /// A second name for isComputerControl; both names read and write one field.
    /// </summary>
    public static bool isWindowsControlModel { get { return isComputerControl; } set { isComputerControl = value; } }
    // -1 lost, 1 won, 2 restart, 3 quit, 0 playing; UIManage writes 4 once a state is handled.
    public static int basePanelState = 0;
    public static bool isGameState = true;
    public static bool visableGameMainPanel = true;
    public static bool isStroyState = false;
    public static bool isRestart = false;
    /// <summary>
    /// bCanShoot is the same field, and glFuncion.Init sets it back to true.
    /// </summary>
    public static bool isAllowShoot = true;
    public static float GameTime = 0;
    public static int time = 0;
    // Seconds left in the level.
    public static float Time = 300f;
    public static float DelayedTime = 300f;
    public static bool levelSlectComplete = false;
    public static bool AchievementPageShouldBack = false;
    public static string[] content = { string.Empty };
    public static int AdvState = 0;
    public static int iState { get { return failReason; } set { failReason = value; } }
    /// <summary>炸弹倒计时的秒数 (boomCount)</summary>
    public static float aiAirTime = 10f;
    public static bool CanBeCounter = true;
    public static bool IsCameraInit = false;
    public static bool isFreshAI = false;
    /// <summary>
    /// AIWaveIndex is also wujinWaveTotal, CurLevel, stWujinKillerNumMin, nowWave and wujinWave;
    /// AIWaveIndexALL is also LevelStatusCount, LevelsPerChapter, stMeetKillerOne and wujinLevel.
    /// endlessWaveCount combines the two with curWave.
    /// </summary>
    public static int AIWaveIndex = 0;
    public static int AIWaveIndexALL = 0;
    #endregion

    #region player
    /// <summary>
    /// playerBlood is also blood_Player, HP and stBloodCur; playerMaxblood is also
    /// blood_Player_Max, playerMaxBlood, stBloodMax and playerBloodMax. Both start at 0.
    /// </summary>
    public static float playerBlood = 0;
    public static float playerMaxblood = 0;
    public static float blood_Player { get { return playerBlood; } set { playerBlood = value; } }
    public static float blood_Player_Max { get { return playerMaxblood; } set { playerMaxblood = value; } }
    public static float HP { get { return playerBlood; } set { playerBlood = value; } }
    /// <summary>
    /// CameraSensitivity and LingminShow go through Mlingmin, so each get reads PlayerPrefs and
    /// each set writes it; Lingmin goes through MlingminValue and its cached load.
    /// </summary>
    public static float CameraSensitivity { get { return Mlingmin; } set { Mlingmin = value; } }
    public static float LingminShow { get { return Mlingmin; } set { Mlingmin = value; } }
    public static float Lingmin { get { return MlingminValue; } set { MlingminValue = value; } }
    public static bool startGame = true;
    public static bool moveState = false;
    public static bool isForbidMove = false;
    public static bool isFPS = false;
    public static bool isShootMod = false;
    public static int IsGameStart = 0;
    public static bool isDizziness = false;
    public static bool isBigVolume = false;
    public static int gunLockmode = 0;
    public static bool isSinperLine = false;
    /// <summary>
    /// Holds nothing here and reads and writes G.gunType; weaponCrosshair goes through this
    /// property to the same place.
    /// </summary>
    public static int nowGunType { get { return G.gunType; } set { G.gunType = value; } }
    public static bool isCanReShoot = true;
    public static bool isClickShoot = false;
    public static bool isOpenLong = false;
    public static bool isCloseLong = true;
    public static bool CanOpenLong = false;
    public static bool CanMoveLeft = true;
    public static bool CanMoveRight = true;
    public static int isLeftMove = 0;
    public static int isRightMove = 0;
    public static bool isRepick = false;
    // Hides the flying fake bullets during the kill-cam; cleared when a bullet is recycled.
    public static bool isHideAllGun = false;
    public static bool isBtnClickRepickKey = false;
    public static bool isBthRepickFrag = false;
    public static bool isPickFrag = false;
    public static bool isCanRocket = false;
    public static bool isLaunchRocket = false;
    public static bool isCameraBullet = false;
    public static bool isCameraEnd = false;
    public static bool isGetBlood = false;
    public static bool isLifeRel = false;
    public static bool isScreenShake = false;
    public static bool isShowDog = false;
    public static bool isShootPlayer = false;
    public static bool palyerIsBeAttackByAi = false;
    /// <summary>
    /// zhuWeaponID is another name for ScreenWeaponID and fuWeaponID for MirrorWeaponID, and both
    /// start at -1; currentWeaponId is ScreenWeaponIDOld.
    /// </summary>
    public static int ScreenWeaponID = -1;
    // The gun taken up at the start: the main weapon, or the back one when there is no main.
    public static int ScreenWeaponIDOld = 0;
    public static int MirrorWeaponID = -1;
    #endregion

    #region revive
    public static int MyselfState = 0;
    public static int MyselfBeforSate = 0;
    public static int MyselfRestoreState = 0;
    public static bool PropIsFromNian = false;
    public static bool isDeathAgain = false;
    public static bool isOutSkillControlMyselfState = false;
    public static bool isDisplayRevivePanel = false;
    public static bool isFirstFuHuo = true;
    public static int ReviveCoin = 0;
    public static bool MoveStopState = false;
    public static bool isLeaveLevel = false;
    public static bool SpecialWujin { get { return isEndlessMode; } set { isEndlessMode = value; } }
    #endregion

    #region kill score
    public const int MAXThrowKind = 6;
    public static bool isRocket = false;
    public static bool canShoot = true;
    public static bool bulletTris = false;
    public static bool isBulletTime = false;
    public static bool isengin = false;
    public static bool isFangHuoYan = false;
    public static bool IsCanDrop = false;
    public static int LastDropProp = 0;
    public static bool isGuifuMode = false;
    public static int enemyNum = 0;
    public static string[] soldierTypeNames { get { return TYPE; } set { TYPE = value; } }
    public static bool isContinueKill = false;
    public static bool isRefreshKillUI = false;
    public static bool isRefreshBulletHitNumber = false;
    public static bool isRefreshBulletMissNumber = false;
    public static bool bulletHitIsDead = false;
    public static int allHitValue = 0;
    public static int allHitKindValue = 0;
    public static int maxHitKindValue = 0;
    public static int currentHitKindValue = 0;
    public static int currentHitValue = 0;
    public static int currentMissValue = 0;
    public static int killAICurrentScore = 0;
    public static int killAICurretScoreAppend = 0;
    /// <summary>
    /// Writes go through WujinTotalScore into PlayerPrefs, so this total is saved, unlike
    /// killAICurrentScore.
    /// </summary>
    public static int killAISumScore { get { return WujinTotalScore; } set { WujinTotalScore = value; } }
    public static int killAINumber = 0;
    public static int killAIHitNumber = 0;
    public static int killAITotalScore = 0;
    public static int bulletkillAINumber = 0;
    public static int bulletkillAIHitNumber = 0;
    /// <summary>
    /// Also read and written as stAnger.
    /// </summary>
    public static int KillAIMaxNumber = 0;
    #endregion

    #region endless
    /// <summary>
    /// SpecialWujin, isCal_lifeCycle, isTrain and isWujinGame all name this field, so setting any
    /// of them sets all of them. glFuncion.Init does not reset it.
    /// </summary>
    public static bool isEndlessMode = false;
    public static bool isCal_lifeCycle { get { return isEndlessMode; } set { isEndlessMode = value; } }
    /// <summary>
    /// wuJinHostageComing, Boss1IsComing, isWujinOver, finish and bWujinMode all name this field;
    /// for example, setting Boss1IsComing to true makes finish and isWujinOver read true as well.
    /// </summary>
    public static bool isEndlessLevel = false;
    public static bool isWujinAnger = false;
    public static bool wuJinHostageComing { get { return isEndlessLevel; } set { isEndlessLevel = value; } } // AIFactory's name for the gold stage
    public static bool isNormalGateChange = false;
    public static bool isKilledWEJinSpecialHostage = false;
    public static int WUjinSpecialHostageKind = 0;
    public static bool Boss1IsComing { get { return isEndlessLevel; } set { isEndlessLevel = value; } }
    public static bool isCanMove = true;
    /// <summary>
    /// Also read and written as gameOver and isPaused.
    /// </summary>
    public static bool isPause = false;
    public static bool isLookAt = false;
    /// <summary>
    /// wujinScore, stWujinKillerNumCur, stWujinKillerNumTotal and totalScore all name
    /// killAICurrentScore, which nothing here saves to PlayerPrefs.
    /// </summary>
    public static int wujinScore { get { return killAICurrentScore; } set { killAICurrentScore = value; } }
    public static int removeScore { get { return WujinTotalScore; } set { WujinTotalScore = value; } }
    // The wave shown is the wave in this scene plus the waves of every scene passed.
    public static int curWave = 1;
    public static int wujinWaveTotal { get { return AIWaveIndex; } set { AIWaveIndex = value; } }
    public static int LevelStatusCount { get { return AIWaveIndexALL; } set { AIWaveIndexALL = value; } }
    public static int CurLevel { get { return AIWaveIndex; } set { AIWaveIndex = value; } }
    public static int CurChapter { get { return curWave; } set { curWave = value; } }
    public static int LevelsPerChapter { get { return AIWaveIndexALL; } set { AIWaveIndexALL = value; } }
    /// <summary>
    /// Read-only. With AIWaveIndex 3, curWave 2 and AIWaveIndexALL 5 it gives 3 + (2 - 1) * 5 = 8;
    /// while curWave is 1 it equals AIWaveIndex, and a curWave of 0 makes the second term negative.
    /// </summary>
    public static int endlessWaveCount { get { return AIWaveIndex + (curWave - 1) * AIWaveIndexALL; } }
    public static int shootSpeedScale = 0;
    public static int kill = 0;
    #endregion

    public static bool isBulletCameraMoving = false;
    public static bool wz = false;
    public static bool zo = false;
    public static bool ࣇ = false;
    public static bool isAimOnEnemy = false;

    // The trap's names for the shoot switch and the player's max health; set when the trap hits the player
    public static bool isCanShoot { get { return canShoot; } set { canShoot = value; } }
    public static float playerMaxBlood { get { return playerMaxblood; } set { playerMaxblood = value; } }
    public static bool isTrapKill = false;
    // The battle HUD's, reward screens' and run screens' names for the wave, score, coin and rage members
    public static bool isWujinOver { get { return isEndlessLevel; } set { isEndlessLevel = value; } }
    public static bool finish { get { return isEndlessLevel; } set { isEndlessLevel = value; } }
    public static bool isAngering { get { return isWujinAnger; } set { isWujinAnger = value; } }
    public static float stBloodCur { get { return playerBlood; } set { playerBlood = value; } }
    public static float stBloodMax { get { return playerMaxblood; } set { playerMaxblood = value; } }
    public static int stWujinKillerNumMin { get { return AIWaveIndex; } set { AIWaveIndex = value; } }
    public static int nowWave { get { return AIWaveIndex; } set { AIWaveIndex = value; } }
    public static int stWujinWaveCur { get { return curWave; } set { curWave = value; } }
    public static int currentlevel { get { return curWave; } set { curWave = value; } }
    public static int stMeetKillerOne { get { return AIWaveIndexALL; } set { AIWaveIndexALL = value; } }
    public static int stWujinKillerNumCur { get { return killAICurrentScore; } set { killAICurrentScore = value; } }
    public static int stWujinKillerNumTotal { get { return killAICurrentScore; } set { killAICurrentScore = value; } }
    public static int totalScore { get { return killAICurrentScore; } set { killAICurrentScore = value; } }
    /// <summary>
    /// stKillNum is allHitValue, and stKillMultipleNum is allHitKindValue, which multNum also
    /// names.
    /// </summary>
    public static int stKillNum { get { return allHitValue; } set { allHitValue = value; } }
    public static int stKillMultipleNum { get { return allHitKindValue; } set { allHitKindValue = value; } }
    /// <summary>
    /// wujinPauseCount and isGameEnd both name basePanelState, so a write through either one
    /// changes the panel state that glFuncion.Init resets to 0.
    /// </summary>
    public static int wujinPauseCount { get { return basePanelState; } set { basePanelState = value; } }
    public static float removeTime { get { return Time; } set { Time = value; } }
    public static bool dontMove { get { return isCanMove; } set { isCanMove = value; } }
    public static bool gameOver { get { return isPause; } set { isPause = value; } }
    // The rage meter fills with the endless kills AIFactory counts; the HUD empties it when rage starts.
    public static int stAnger { get { return KillAIMaxNumber; } set { KillAIMaxNumber = value; } }
    public static bool stAngeringIsWork = false;
    // A gold-stage animal's death (AIFactory.HandlWuJinAiDead) gives the coin's kind; CoinFly's landing pays it.
    public static int gl_earnMoneyKind { get { return WUjinSpecialHostageKind; } set { WUjinSpecialHostageKind = value; } }
    public static bool gl_isRefreshMoney { get { return isKilledWEJinSpecialHostage; } set { isKilledWEJinSpecialHostage = value; } }
    public static bool bBeKill = false;
    public static bool stMoneyIsChange { get { return bBeKill; } set { bBeKill = value; } }
    // The run's coins; the gold stage's time-out screen counts them up.
    public static int stWujinMoneyNum = 0;
    /// <summary>
    /// wujinLevelAwardScore and wujinGold also name stWujinMoneyNum.
    /// </summary>
    public static int wujinLevelAwardScore { get { return stWujinMoneyNum; } set { stWujinMoneyNum = value; } }
    public static bool stGetIcom1 = false;
    public static bool stGetIcom2 = false;
    public static int stIconSpNum = 0;
    public static bool isWujinBuff = false;
    public static bool isBuJiao = false;
    public static bool isNuQiBuJiao = false;
    public static bool isBloodBuJiao = false;
    public static int stGetRewardNum1 = 0;
    public static int stGetRewardNum2 = 0;
    public static bool isGetReward = false;
    public static bool isGetReward_2 = false;
    public static bool isGameOverUp = false;
    // The in-level screens' names (UI_Game, UI_Pause, UI_Fail, CoinFly) for the flags PlayerControl and the level flow keep
    public static bool isShoot { get { return isClickShoot; } set { isClickShoot = value; } }
    public static bool onShootButton { get { return isOpenLong; } set { isOpenLong = value; } }
    public static bool isCamFollowAim { get { return isCloseLong; } set { isCloseLong = value; } }
    public static int isLeft { get { return isLeftMove; } set { isLeftMove = value; } }
    public static int isRight { get { return isRightMove; } set { isRightMove = value; } }
    public static bool isCanLeft { get { return CanMoveLeft; } set { CanMoveLeft = value; } }
    public static bool isCanRight { get { return CanMoveRight; } set { CanMoveRight = value; } }
    public static bool useShouleiing { get { return isPickFrag; } set { isPickFrag = value; } }
    public static bool isShouleiFinish { get { return isBthRepickFrag; } set { isBthRepickFrag = value; } }
    public static bool isRocketing { get { return isCanRocket; } set { isCanRocket = value; } }
    public static bool isRocketFinish { get { return isLaunchRocket; } set { isLaunchRocket = value; } }
    public static bool useYiliaoing { get { return isGetBlood; } set { isGetBlood = value; } }
    public static bool isHide { get { return isCameraBullet; } set { isCameraBullet = value; } }
    public static bool isAiming { get { return isSinperLine; } set { isSinperLine = value; } }
    /// <summary>
    /// This property forwards to GlobalValue and holds no storage in gl.
    /// </summary>
    public static bool playerBehaveShoot { get { return GlobalValue.isGunFiring; } set { GlobalValue.isGunFiring = value; } }
    public static bool bCanShoot { get { return isAllowShoot; } set { isAllowShoot = value; } }
    // Set while the reload ring runs (PlayerControl's reload starts it, the HUD ends it).
    public static bool isReLoading { get { return reloading; } set { reloading = value; } }
    public static float playerBloodMax { get { return playerMaxblood; } set { playerMaxblood = value; } }
    public static float levelTimeLeft { get { return Time; } set { Time = value; } }
    public static int isGameEnd { get { return basePanelState; } set { basePanelState = value; } }
    public static int objectiveState { get { return failReason; } set { failReason = value; } }
    public static int fail_place_index { get { return failReason; } set { failReason = value; } }
    public static string[] fail_place { get { return reasons; } set { reasons = value; } }
    public static int zhuWeaponID { get { return ScreenWeaponID; } set { ScreenWeaponID = value; } }
    public static int fuWeaponID { get { return MirrorWeaponID; } set { MirrorWeaponID = value; } }
    public static int currentWeaponId { get { return ScreenWeaponIDOld; } set { ScreenWeaponIDOld = value; } }
    public static int weaponCrosshair { get { return nowGunType; } set { nowGunType = value; } }
    /// <summary>
    /// curBullet and bagBullet forward to GlobalValue's weapon counts; gl keeps no copy of them.
    /// </summary>
    public static int curBullet { get { return GlobalValue.weaponCurrentLeftCount; } set { GlobalValue.weaponCurrentLeftCount = value; } }
    public static int bagBullet { get { return GlobalValue.weaponLoadedCount; } set { GlobalValue.weaponLoadedCount = value; } }
    public static bool isTrain { get { return isEndlessMode; } set { isEndlessMode = value; } }
    public static bool bWujinMode { get { return isEndlessLevel; } set { isEndlessLevel = value; } }
    public static bool isMulKill { get { return isContinueKill; } set { isContinueKill = value; } }
    public static bool showMultDieScore { get { return isRefreshBulletMissNumber; } set { isRefreshBulletMissNumber = value; } }
    public static bool showBingGoDieScore { get { return isRefreshBulletHitNumber; } set { isRefreshBulletHitNumber = value; } }
    /// <summary>
    /// Each name from here to bingGoNum writes one of the kill-score fields, so the HUD and the
    /// score code share these values.
    /// </summary>
    public static int multNOInfo { get { return currentMissValue; } set { currentMissValue = value; } }
    public static int binggo { get { return currentHitValue; } set { currentHitValue = value; } }
    public static int multNum { get { return allHitKindValue; } set { allHitKindValue = value; } }
    public static int bingGoNumTrain { get { return currentHitKindValue; } set { currentHitKindValue = value; } }
    public static int normalEnemyNum { get { return bulletkillAIHitNumber; } set { bulletkillAIHitNumber = value; } }
    public static int bingGoNum { get { return bulletkillAINumber; } set { bulletkillAINumber = value; } }
    public static bool resetFillAmount { get { return isRefreshKillUI; } set { isRefreshKillUI = value; } }
    public static bool showBloodAll { get { return isBigVolume; } set { isBigVolume = value; } }
    public static int parachuteDead { get { return LastDropProp; } set { LastDropProp = value; } }
    public static bool isBufAdd { get { return GlobalValue.isBuffDoubleDamge; } set { GlobalValue.isBuffDoubleDamge = value; } }
    /// <summary>
    /// These three are the prop counters of the vision, damage and first-aid regions under other
    /// names; glFuncion.ClearGiftProp zeroes all three.
    /// </summary>
    public static int shouleiGiftNum { get { return damagePropCount; } set { damagePropCount = value; } }
    public static int rocketGiftNum { get { return visionPropCount; } set { visionPropCount = value; } }
    public static int yiliaoGiftNum { get { return firstAidPropCount; } set { firstAidPropCount = value; } }
    public static string[] sEnemyInfo { get { return d_str; } set { d_str = value; } }
    public static int eSpecialType { get { return enemyType; } set { enemyType = value; } }
    public static bool isPaused { get { return isPause; } set { isPause = value; } }
    /// <summary>
    /// The flags from here to enableWenDing have no other names, and glFuncion.Init does not reset
    /// them, so they keep their values from level to level until written.
    /// </summary>
    public static bool isShootLocked = false;
    public static bool isRepicked = false;
    public static bool isSniper = false;
    public static bool isShowTimeUI = true;
    public static bool isStartTime = false;
    public static bool isPlayerBloodLow = false;
    public static bool useWujinGiftProp = false;
    public static bool bloodRandom = false;
    public static bool cpingLeft = false;
    public static bool useShouleiInit = false;
    public static bool useShouleiIcon = false;
    public static bool playYiliaoEffect = false;
    public static bool playRocketEffect = false;
    public static bool isRocketInit = false;
    public static bool needAddBuf = false;
    public static int bufTimer = 0;
    public static bool refreshXMark = false;
    public static bool isTouchEnable = true;
    public static bool showBlood = false;
    public static bool showCpBlood = false;
    public static bool isLeftEnemy = false;
    public static bool isRightEnemy = false;
    public static bool isCanShowRocketTip = false;
    public static bool isCanShowShouleiTip = false;
    public static bool isCanShowBoomTip = false;
    public static bool isCanShowEnemyHead = false;
    public static bool enableWenDing = false;
    // The fail screen's way back, as the win's levelSlectComplete.
    public static bool isReturnHome { get { return levelSlectComplete; } set { levelSlectComplete = value; } }
    public static bool isSelectLv = false;
    // Seconds (no table holds them): the medkit and rocket cooldowns, the grenade's aim window and cooldown, the rocket's aim window.
    public static float yiliaoTime = 10f;
    public static float rocketTime = 10f;
    public static float shouleiTime = 5f;
    public static float shouleiCDTime = 10f;
    public static float rocketAimTime = 5f;
    // The menu's names. The endless flag that AIFactory and UIManage read; the prepare panel's "endless ready"
    // flag (UI_Wujin sets it on startSl/openSl); the first entry from the start screen plays the logo; the wave counters.
    // backToLevel, the int that UI_MainAnim.GameToMain takes, is not the win's bool levelSlectComplete (nothing here sets it):
    // after a win the menu opens in the lobby, where the guide's next steps (41-56, 58-63) point
    public static bool isWujinGame { get { return isEndlessMode; } set { isEndlessMode = value; } }
    /// <summary>
    /// Unlike isWujinGame above it, this name stores its value in isLookAt, not in isEndlessMode.
    /// </summary>
    public static bool isWujinMode { get { return isLookAt; } set { isLookAt = value; } }
    /// <summary>
    /// Forwards to GlobalData.isBackMain; gl keeps no copy.
    /// </summary>
    public static bool isShowLogo { get { return GlobalData.isBackMain; } set { GlobalData.isBackMain = value; } }
    public static int backToLevel = 0;
    /// <summary>
    /// wujinWave is AIWaveIndex and wujinLevel is AIWaveIndexALL, the same pair that
    /// endlessWaveCount reads.
    /// </summary>
    public static int wujinWave { get { return AIWaveIndex; } set { AIWaveIndex = value; } }
    public static int wujinLevel { get { return AIWaveIndexALL; } set { AIWaveIndexALL = value; } }
    // Set as level select comes up (UI_MainAnim.initLevel); UI_Level then pages to the furthest chapter and clears it.
    public static bool levelInit = false;
    /// <summary>
    /// The fields from here to the end are plain storage, apart from wujinGold, which is
    /// stWujinMoneyNum; glFuncion.Init resets none of them.
    /// </summary>
    public static bool isfirstLottery = true;
    public static int wujinPlayCount = 0;
    public static bool wujinOver = false;
    public static bool wujinWin = false;
    public static int wujinKillCount = 0;
    public static int wujinGold { get { return stWujinMoneyNum; } set { stWujinMoneyNum = value; } }
    public static bool wujinRelive = false;
    public static bool wujinBoss = false;
    public static int wujinTime = 0;
    public static int wujinReliveCount = 0;
    public static int wujinStar = 0;
    public static int wujinExp = 0;
    public static int playerEnergy = 0;
    public static int realmoney = 0;
}
