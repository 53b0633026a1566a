// Input state of the shoot button, shared by the HUD and the guide.
public class GlobalUtils
{
	public static bool isStartTouchShootBtn = false;
	// True while no shot is pending; GuiderManager.ClearShootState puts it back.
	public static bool ShootFlag = true;
}
