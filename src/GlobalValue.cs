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
}
