/*
 * Shows a medal sprite that steps through frames, and a label with GlobalData.openRemainSeconds
 * formatted by TimeTool.
 */
using UnityEngine;

public class UI_Medal : MonoBehaviour {
	UISprite medalIcon;
	UILabel medalTime;
	int cout = -1;
	UI_MainAnim uiMainAnim;
	void Awake () {
		uiMainAnim = GameObject.Find("3DCamera").GetComponent<UI_MainAnim>();
		medalIcon = transform.Find("medalBt/medalUI").GetComponent<UISprite>();
		medalTime = transform.Find("medalBt/medalTime").GetComponent<UILabel>();
	}
	
	void Update () {
	}
	
	private void ShowIcon(){
		cout ++;
		// The frame changes every third call on a 20-step cycle, and steps 9 to 19 show medal0.
		// For example, cout 24 gives medal8 and cout 27 gives medal0.
		if ((cout/3)%20>8) {
			medalIcon.spriteName = "medal0";
		}else{
			medalIcon.spriteName = "medal"+((cout/3)%20);
		}
		medalTime.text = "" + TimeTool.Time2Normal2((int)GlobalData.openRemainSeconds);
	}
}
