// Stand-in for NGUI's UICamera: the shared input state that the game reads and sets (with the extra flags of the game's copy of NGUI), and a click hook for tests; no input is read.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ClickNotification { None, Always, BasedOnDelta }

	public class MouseOrTouch
	{
		public GameObject current;
		public GameObject pressed;
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	/// <summary>
	/// The touch being handled, set while its events are sent.
	/// </summary>
	static public MouseOrTouch currentTouch;
	static public GameObject hoveredObject;
	static public Camera lastCamera;

	static Camera mMainCamera;

	/// <summary>
	/// The UI camera: the one the game set, else the camera of the first UICamera in the scene.
	/// </summary>
	static public Camera mainCamera
	{
		get
		{
			if (mMainCamera != null) return mMainCamera;
			foreach (UICamera uiCam in FindObjectsOfType<UICamera>())
			{
				Camera cam = uiCam.GetComponent<Camera>();
				if (cam != null) return cam;
			}
			return null;
		}
		set { mMainCamera = value; }
	}

	// Flags added by the game's copy of NGUI, kept as plain values: the stand-in's clicks do not read them.
	static public bool Dn;
	static public bool isOnHuDong;
	static public bool isOpenGui;
	static public bool lockFlag;
	static public bool weaponActice;
	static public bool disableTouchForOne;
	static public bool disableController;
	static public bool enableInput = true;
	static public bool handleInput = true;
	static public bool inputState = true;
	static public bool touchEnabled = true;

	static UICamera () { Engine.OnReset += Clear; }

	static void Clear ()
	{
		currentTouch = null;
		hoveredObject = null;
		lastCamera = null;
		mMainCamera = null;
		Dn = isOnHuDong = isOpenGui = lockFlag = weaponActice = disableTouchForOne = disableController = false;
		enableInput = handleInput = inputState = touchEnabled = true;
	}

	/// <summary>
	/// The stand-in's own test hook: a tap on the object as NGUI's camera hands it on. The object is pressed and
	/// released (OnPress true, then false) and then gets OnClick, unless a handler turned the touch's click off.
	/// An inactive object cannot be touched, so nothing happens.
	/// </summary>
	static public void SimulateClick (GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return;
		MouseOrTouch touch = new MouseOrTouch();
		touch.current = go;
		touch.pressed = go;
		currentTouch = touch;
		hoveredObject = go;
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		if (touch.clickNotification != ClickNotification.None)
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		currentTouch = null;
		hoveredObject = null;
	}
}
