/*
 * About panel. On Awake it shows the APK version, or 1.0 when none is returned. It shows the state
 * label only when the app id equals Channel.dm. Close plays the background's scale tween in
 * reverse and deactivates the panel when it ends.
 */
using UnityEngine;

public class UI_About : MonoBehaviour {
    private GameObject buttonClose;
    private UILabel version;
    private UILabel stateLabel;
	// Use this for initialization
	void Awake () {
        buttonClose = transform.Find("bg/exit").gameObject;
        UIEventListener.Get(buttonClose).onClick = Close;
         version = transform.Find("bg/version").GetComponent<UILabel>();
         stateLabel = transform.Find("bg/state").GetComponent<UILabel>();
        if (MM.getAPKVersionName()!=null)
        { version.text = " 版 本 号 ： " + MM.getAPKVersionName(); }
        else { version.text = " 版 本 号 ： 1.0"; }
       
        if (MM.getAppid() != null)
        {
            // int.Parse throws a FormatException if the app id is not numeric.
            stateLabel.enabled = int.Parse(MM.getAppid()) == Channel.dm;
        }
        else {
            stateLabel.enabled = false;
            }
	}
    void Close(GameObject g)
    {
        AudioManger.aboutState = false;
        // Clearing first means RealClose is the only callback left when the reverse tween ends.
        gameObject.transform.FindChild("bg").GetComponent<TweenScale>().onFinished.Clear(); 
        gameObject.transform.FindChild("bg").GetComponent<TweenScale>().PlayReverse();
        gameObject.transform.FindChild("bg").GetComponent<TweenScale>().onFinished.Add(new EventDelegate(RealClose));
        if (AudioManger.Instance != null)
        {
            AudioManger.Instance.PlayGeneAudio(gameObject, AudioCfg.UISound.panel_close, false, false, 1.0f);
        }
        
    }

    void RealClose() {
        gameObject.SetActive(false);
    }
}
