/*
 * Holds only a private flag, defaulting to true, for hiding particle effects.
 */
using UnityEngine;

public class EffectItem : MonoBehaviour {
	bool isHideFx = true;//是否隐藏粒子特效
}
