// Stand-in for NGUI's UIToggle: a checkbox or tab whose value runs its onChange list; toggles of one group switch each other off.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	/// <summary>
	/// The toggle whose onChange list is running.
	/// </summary>
	static public UIToggle current;

	/// <summary>
	/// Toggles with the same non-zero group act as radio buttons: one is on, and clicking it again keeps it on.
	/// </summary>
	public int group;
	public bool startsActive;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive;
	bool mStarted;

	/// <summary>
	/// Before the toggle starts, the value is kept as startsActive and applied at Start.
	/// </summary>
	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else if (group == 0 || value) Set(value);
		}
	}

	/// <summary>
	/// Not in stock NGUI: the game's copy gave the toggle a depth, which is its widget's.
	/// </summary>
	public int depth
	{
		get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.depth : 0; }
		set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.depth = value; }
	}

	// The starting state is announced too, so onChange sets up what goes with either state.
	void Start ()
	{
		if (mStarted) return;
		mStarted = true;
		mIsActive = !startsActive;
		Set(startsActive);
	}

	void OnClick () { if (enabled) value = !value; }

	void Set (bool state)
	{
		if (mIsActive == state) return;
		if (state && group != 0)
		{
			foreach (UIToggle other in FindObjectsOfType<UIToggle>())
			{
				if (other == this || other.group != group) continue;
				if (other.mStarted) other.Set(false);
				else other.startsActive = false;
			}
		}
		mIsActive = state;
		UIToggle prev = current;
		current = this;
		EventDelegate.Execute(onChange);
		current = prev;
	}
}
