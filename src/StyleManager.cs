// Display switches shared by the in-level scripts.
public class StyleManager
{
	// While set, enemy name labels are hidden.
	public static bool isShowGUI = false;

	// The sniper's name for the rocket warning flag
	public static bool isRPC { get { return gl.isRocket; } set { gl.isRocket = value; } }
}
