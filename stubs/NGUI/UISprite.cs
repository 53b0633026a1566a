// Stand-in for NGUI's UIBasicSprite, UISprite, UITexture, UILabel and UIAtlas: they keep the sprite name, fill amount and text that the game sets; nothing is drawn.
using UnityEngine;

public class UIBasicSprite : UIWidget
{
	float mFillAmount = 1f;

	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UISprite : UIBasicSprite
{
	public UIAtlas atlas;
	public string spriteName;
	// Not in stock NGUI: the game's copy had it. Kept, not used.
	public float transitionTime;
}

public class UITexture : UIBasicSprite
{
}

public class UILabel : UIWidget
{
	string mText = "";

	public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UIAtlas : MonoBehaviour
{
}
