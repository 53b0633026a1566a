// Stand-in for NGUI's UIButton: runs its onClick list when clicked while enabled, and colours its widget with the default colour.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	static public UIButton current;

	public Color pressed = new Color(0.7f, 0.7f, 0.7f, 1f);
	public List<EventDelegate> onClick = new List<EventDelegate>();

	Color mDefaultColor = Color.white;

	/// <summary>
	/// The colour of the button at rest; setting it recolours the widget on the same object.
	/// </summary>
	public Color defaultColor
	{
		get { return mDefaultColor; }
		set
		{
			mDefaultColor = value;
			UIWidget widget = GetComponent<UIWidget>();
			if (widget != null) widget.color = value;
		}
	}

	void OnClick ()
	{
		if (!enabled) return;
		UIButton prev = current;
		current = this;
		EventDelegate.Execute(onClick);
		current = prev;
	}
}
