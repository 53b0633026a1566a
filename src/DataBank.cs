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
}
