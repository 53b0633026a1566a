// Stand-in for NGUI's UIRect, UIWidget and UIPanel: they keep the colour, alpha, depth, size and clip region that the game sets; nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;

	public override float alpha { get { return color.a; } set { color.a = Mathf.Clamp01(value); } }

	/// <summary>
	/// The panel that draws this widget: the nearest one up the hierarchy.
	/// </summary>
	public UIPanel panel { get { return GetComponentInParent<UIPanel>(); } }

	/// <summary>
	/// Would size the widget to its art; the stand-in has no art, so the size stays as it is.
	/// </summary>
	public virtual void MakePixelPerfect () { }
}

public class UIPanel : UIRect
{
	float mAlpha = 1f;
	public int depth;
	public Vector4 baseClipRegion;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}
