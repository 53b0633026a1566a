// Stand-in for NGUI's UISlider: a value from 0 to 1 whose change runs the onChange list; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UISlider : MonoBehaviour
{
	static public UISlider current;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	float mValue = 1f;

	/// <summary>
	/// Clamped to 0..1; a change runs onChange with UISlider.current set.
	/// </summary>
	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue) return;
			mValue = v;
			UISlider prev = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = prev;
		}
	}

	/// <summary>
	/// NGUI's older name for value.
	/// </summary>
	public float sliderValue { get { return value; } set { this.value = value; } }
}
