// Stand-in for NGUI's UIEventListener: the delegates that a script hangs on an object, run by the OnClick and OnPress messages that UICamera sends.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate (GameObject go);
	public delegate void BoolDelegate (GameObject go, bool state);

	public VoidDelegate onClick;
	public BoolDelegate onPress;

	void OnClick () { if (onClick != null) onClick(gameObject); }
	void OnPress (bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }

	/// <summary>
	/// The object's listener, added on first use.
	/// </summary>
	static public UIEventListener Get (GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}
