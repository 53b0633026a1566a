/*
 * Each frame, puts every child renderer's material one render queue step above the NGUI panel
 * depth of mTarget's widget, so the effects draw over that panel; the work is skipped while the
 * depth matches the last applied value.
 */
using UnityEngine;

public class AdjustEffectRQ : MonoBehaviour
{
	UIWidget widget;
	public GameObject mTarget;
	float valueRenderQueue=0;
	// Use this for initialization
	void Awake()
	{
		if (mTarget == null)
			return;
		widget = mTarget.GetComponent<UIWidget>();
		AdjustRQ();
	}
	
	// Update is called once per frame
	void Update()
	{
		AdjustRQ();
	}
	
	public void AdjustRQ(GameObject a_win=null)
	{
		if (a_win != null)
		{
			widget = a_win.GetComponent<UIWidget>();
			mTarget = a_win;
			if (widget == null)
			{
				UIWidget[] child_widgets = a_win.GetComponentsInChildren<UIWidget>();
				if (child_widgets != null && child_widgets.Length >= 1)
				{
					widget = child_widgets[0];
				}
			}
		}
		if (widget == null)
		{
			return;
		}
		if (widget.panel == null)
		{
			return;
		}
		// valueRenderQueue starts at 0, so a panel of depth 0 is not applied until its depth
		// changes; a depth of 3 gives renderQueue 4.
		if (widget.panel.depth == valueRenderQueue)
		{
			return;
		}
		Renderer[] items = transform.GetComponentsInChildren<Renderer>(true);
		if (items == null && items.Length < 1)
		{
			return;
		}
		foreach (Renderer item in items)
		{
			item.material.renderQueue = widget.panel.depth + 1;
		}
		valueRenderQueue = widget.panel.depth;
	}
}
