// Display switches shared by the in-level scripts.
public class StyleManager
{
	// While set, enemy name labels are hidden.
	public static bool isShowGUI = false;
}
