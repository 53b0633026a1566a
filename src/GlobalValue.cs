// Values shared by the level's gun and score scripts.
public class GlobalValue
{
	// One slot per enemy team kind that LevelAcount counts kills for (kinds 1 to 5).
	public static int[] EnergySlot = new int[5];
	// Seconds left in the stage: the level's countdown.
	public static float stageTime { get { return gl.Time; } set { gl.Time = value; } }
	public static bool isMainGunSwitchToBackGun = false;
	public static bool isEnterGuadan = false;
	public static bool bUpdateBulletUI = false;
	public static bool isBuffDoubleDamge = false;
	// Cheat switch: endless ammo.
	public static bool hackGun = false;
	// Set (as gl.isRepick) when PlayerControl reloads; the gun refills once and clears it.
	public static bool isRepickReady { get { return gl.isRepick; } set { gl.isRepick = value; } }
	public static int playerStatisticsHeapShotCount { get { return gl.headshotCount; } set { gl.headshotCount = value; } }
	public static bool isGunFiring = false;
	// Clip size and rounds left of the gun in hand, for the HUD.
	public static int weaponLoadedCount = 0;
	public static int weaponCurrentLeftCount = 0;
	// While set at the level's start, the gun does not fire.
	public static bool isPausingGameStart = false;
	public static bool isGuiderOpenFire = false;
	public static bool isGuiderOver = false;
	public static bool _IsNeedHideFakeBullet { get { return gl.isHideAllGun; } set { gl.isHideAllGun = value; } }
}
