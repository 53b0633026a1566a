/*
 * Lets the player pick a mode with two buttons. The left button dispatches ENTER_LEVEL and the
 * right one ENTER_WUJIN through EventManager. Each first sets UICamera.isOpenGui and
 * AudioManger.isplay to false and afterwards plays the close sound.
 */
using UnityEngine;

public class UI_SelectModel : MonoBehaviour {
    private GameObject levelBtn;
    private GameObject wujinBtn;
	// Use this for initialization
	void Awake () {
        levelBtn = transform.Find("left").gameObject;
        wujinBtn = transform.Find("right").gameObject;
        UIEventListener.Get(levelBtn).onClick = GotoLevel;
        UIEventListener.Get(wujinBtn).onClick = GotoWujin;
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    void GotoLevel(GameObject g)
    {
        UICamera.isOpenGui = false;
        AudioManger.isplay = false;
        EventManager.GetInstance().dispath(EventKey.ENTER_LEVEL, null, 0);
        CloseUI();
    }

    void GotoWujin(GameObject g)
    {
        UICamera.isOpenGui = false;
        AudioManger.isplay = false;
        EventManager.GetInstance().dispath(EventKey.ENTER_WUJIN, null, 0);
        CloseUI();
    }

    void CloseUI()
    {
        // The sound plays only when an AudioManger instance exists. The picker object itself is
        // not deactivated here.
        if (AudioManger.ins != null)
        {

            AudioManger.ins.PlayGeneAudio(gameObject, AudioCfg.UISound.ui_button_close, false, false, 1, false);
        }
    }
}
