using UnityEngine;
using LitJson;

public class Channel
{
	/// <summary>
	/// Codes are mutable statics; reassigning one changes it for every caller.
	/// </summary>
	public static int bill_wechat = 8955;
	public static int finish_guide = 8968;

	public static int bill_wechat_new = 8950;
	public static int success_IAP = 8951;

	// App id of the build that shows the state label on the About page.
	public static int dm = 0;

	// The channels whose builds use the SDK's own exit (UI_MainAnim); their ids are not known, and MM.getAppid() is null here
	public static int MegafonId;
	public static int CMMM1;
}
