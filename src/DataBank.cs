// Stage modifiers and drop flags shared by the enemies.
public class DataBank
{
	// Enemy health is raised by extblood / evblood of its base value.
	public static int extblood = 0;
	public static int evblood = 10;
	// While set, the last enemy alive cannot die.
	public static bool lastAIStillLive = false;
	public static bool recordIsTroll = false;
	public static bool isRed = false;
	public static bool isPuzzle = false;
	public static bool isPurple = false;
	public static bool isSpeedUP = false;
	public static bool isGreen = false;
	// 1 once the round is lost by a hostage's death.
	public static int toWinCondition = 0;
	public static int iissIDDead = 0;

	// The soldiers' names for the stage multiplier (extenalProper, curStage_Data and level_basic_data name this class) and the endless mode
	public static int damageplus { get { return extblood; } set { extblood = value; } }
	public static int CurKillNum { get { return extblood; } set { extblood = value; } }
	public static int damageplus_total { get { return evblood; } set { evblood = value; } }
	public static int KillNumber { get { return evblood; } set { evblood = value; } }
	public static bool isWujinMode { get { return gl.isEndlessMode; } set { gl.isEndlessMode = value; } }
	public static bool Mode { get { return gl.isEndlessMode; } set { gl.isEndlessMode = value; } }
	public static bool isFragActive = false;
	public static bool FragShootHead { get { return isFragActive; } set { isFragActive = value; } }
	public static bool isNeedShowguide = false;
}
