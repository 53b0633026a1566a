// Stand-in for NGUI's TweenPosition, TweenScale, TweenRotation, TweenAlpha, TweenWidth and TweenHeight: each applies its value to the transform or widget of its object.
using System.Collections.Generic;
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	/// <summary>
	/// Tweens the world position instead of the local one.
	/// </summary>
	public bool worldSpace;
	// Not in stock NGUI: a flag of the game's copy, kept and not used.
	public bool loop;

	protected override void OnUpdate (float factor, bool isFinished)
	{
		Vector3 v = Vector3.Lerp(from, to, factor);
		if (worldSpace) transform.position = v;
		else transform.localPosition = v;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
	// Not in stock NGUI: a field of the game's copy, kept and not used.
	public float duration2;

	protected override void OnUpdate (float factor, bool isFinished)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}

public class TweenRotation : UITweener
{
	/// <summary>
	/// Euler angles; each is interpolated on its own, so 0 to 360 turns a full circle.
	/// </summary>
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate (float factor, bool isFinished)
	{
		transform.localRotation = Quaternion.Euler(new Vector3(
			Mathf.Lerp(from.x, to.x, factor), Mathf.Lerp(from.y, to.y, factor), Mathf.Lerp(from.z, to.z, factor)));
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIRect mRect;

	// The widget or panel on the object, else the first one below it.
	UIRect rect
	{
		get
		{
			if (mRect == null) mRect = GetComponent<UIRect>();
			if (mRect == null) mRect = GetComponentInChildren<UIRect>();
			return mRect;
		}
	}

	public float value
	{
		get { return rect != null ? rect.alpha : 0f; }
		set { if (rect != null) rect.alpha = value; }
	}

	protected override void OnUpdate (float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }
}

public class TweenWidth : UITweener
{
	public int from = 100;
	public int to = 100;

	protected override void OnUpdate (float factor, bool isFinished)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.width = Mathf.RoundToInt(Mathf.Lerp(from, to, factor));
	}
}

public class TweenHeight : UITweener
{
	public int from = 100;
	public int to = 100;

	protected override void OnUpdate (float factor, bool isFinished)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.height = Mathf.RoundToInt(Mathf.Lerp(from, to, factor));
	}
}
