/*
 * Drives an exit-confirmation popup. Start binds the confirm button under bg to quit the
 * application. It binds the cancel button to a close that plays bg's scale tween in reverse and
 * deactivates the whole object once that tween finishes.
 */
using UnityEngine;

public class UI_ExitGame : MonoBehaviour {
    //确定按钮
    private GameObject _comfirmBtn;
    //取消按钮
    private GameObject _cancleButton;
    // Use this for initialization

    
	void Start () {
        _cancleButton=transform.Find ("bg/cancel").gameObject;
        _comfirmBtn=transform.Find ("bg/confirm").gameObject;
            
        UIEventListener.Get(_comfirmBtn).onClick=ExitGame;
        UIEventListener.Get(_cancleButton).onClick=Close;
        
	}

    private void   Close(GameObject game)
    {

        AudioManger.Th = false;
        // Clearing first keeps handlers from piling up across repeated closes, so the finished
        // tween calls RealClose once.
        this.gameObject.transform.FindChild("bg").GetComponent<TweenScale>().onFinished.Clear();
        this.gameObject.transform.FindChild("bg").GetComponent<TweenScale>().PlayReverse();
        this.gameObject.transform.FindChild("bg").GetComponent<TweenScale>().onFinished.Add(new EventDelegate(() =>
        {
            RealClose();
        }));

        if (AudioManger.thisAudio != null)
        {
            AudioManger.thisAudio.PlayGeneAudio(this.gameObject, AudioCfg.UISound.Close);
        }

    }
    private void RealClose()
    {
        this.gameObject.SetActive(false);
    }

    private void  ExitGame(GameObject game)
       
    {
        Application.Quit();
    }
}
