// Switches shared by the moving scripts.
public class Global
{
	// While set, AI walks its queued random points.
	public static bool isRandomPointGoing = true;
}
