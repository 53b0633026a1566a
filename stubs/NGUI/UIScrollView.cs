// Stand-in for NGUI's UIScrollView, UIDragScrollView and SpringPanel: scrolling moves the scroll view's transform plainly; there is no dragging, clipping or spring.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	Vector3 mStartPosition;
	bool mHasStart;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	void Awake ()
	{
		if (mHasStart) return;
		mHasStart = true;
		mStartPosition = transform.localPosition;
	}

	/// <summary>
	/// Scrolls back to the start: the position the view had when it woke.
	/// </summary>
	public void ResetPosition ()
	{
		Awake();
		transform.localPosition = mStartPosition;
	}

	/// <summary>
	/// Moves the view by an offset given in world units.
	/// </summary>
	public void MoveAbsolute (Vector3 absolute)
	{
		Vector3 a = transform.InverseTransformPoint(absolute);
		Vector3 b = transform.InverseTransformPoint(Vector3.zero);
		transform.localPosition += a - b;
	}
}

public class UIDragScrollView : MonoBehaviour
{
}

public class SpringPanel : MonoBehaviour
{
}
