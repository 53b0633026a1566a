// Flags the player's animation shares with the level.
public class GameConst
{
	public static bool IsRunFinished = false;
	public static bool IsStandShoot = false;
	public static bool IsPlayerWaitingRocket = false;
	public static bool RockFinishEndflg = false;
	// While set, the level ends with the victory pose in place rather than a run.
	public static bool Disable_PlayerRun = false;
}
