/*
 * A UI sprite that follows the mouse every frame, plus static Set and Clear calls to change or
 * restore its image. instance points at the most recent object to run Awake. Start saves the
 * starting atlas and sprite name for Clear.
 */
using UnityEngine;

/// <summary>
/// Sprite that follows the mouse position on the UI.
/// </summary>

[RequireComponent(typeof(UISprite))]
public class UICursor : MonoBehaviour
{
	public static UICursor instance;

	public Camera uiCamera;

	Transform mTrans;
	UISprite mSprite;
	UIAtlas mAtlas;
	string mSpriteName;

	void Awake ()
	{
		instance = this;
	}

	void OnDestroy ()
	{
		instance = null;
	}

	void Start ()
	{
		mTrans = transform;
		mSprite = GetComponentInChildren<UISprite>();

		// When no camera is assigned, the camera that renders this object's layer is used.
		if (uiCamera == null)
			uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);

		if (mSprite != null)
		{
			mAtlas = mSprite.atlas;
			mSpriteName = mSprite.spriteName;
			// Depth is raised to at least 100 so the cursor draws above most widgets.
			if (mSprite.depth < 100) mSprite.depth = 100;
		}
	}

	void Update ()
	{
		Vector3 pos = Input.mousePosition;

		if (uiCamera != null)
		{
			// Converts pixels to 0–1 viewport coordinates; clamping keeps the cursor on screen
			// when the mouse leaves the window.
			pos.x = Mathf.Clamp01(pos.x / Screen.width);
			pos.y = Mathf.Clamp01(pos.y / Screen.height);
			mTrans.position = uiCamera.ViewportToWorldPoint(pos);

			// With an orthographic camera, local coordinates are rounded to whole units.
			if (uiCamera.isOrthoGraphic)
			{
				Vector3 local = mTrans.localPosition;
				local.x = Mathf.Round(local.x);
				local.y = Mathf.Round(local.y);
				mTrans.localPosition = local;
			}
		}
		else
		{
			// Without a camera, the screen center becomes the origin: on a 1920-wide screen, mouse
			// x 960 gives 0.
			pos.x -= Screen.width * 0.5f;
			pos.y -= Screen.height * 0.5f;
			pos.x = Mathf.Round(pos.x);
			pos.y = Mathf.Round(pos.y);
			mTrans.localPosition = pos;
		}
	}

	/// <summary>
	/// Restores the sprite the cursor started with.
	/// </summary>

	static public void Clear ()
	{
		// Restores the atlas and sprite saved in Start by going through Set.
		if (instance != null && instance.mSprite != null)
			Set(instance.mAtlas, instance.mSpriteName);
	}

	/// <summary>
	/// Changes the cursor sprite.
	/// </summary>

	static public void Set (UIAtlas atlas, string sprite)
	{
		if (instance != null && instance.mSprite)
		{
			instance.mSprite.atlas = atlas;
			instance.mSprite.spriteName = sprite;
			instance.mSprite.MakePixelPerfect();
			// Update runs at once so the new sprite is placed correctly without waiting a frame.
			instance.Update();
		}
	}
}
