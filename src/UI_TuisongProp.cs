/*
 * Shows a gift offer with two buttons. Buy calls MM.Buy with MM.buyDayGift on every click. Close
 * plays the bg child's TweenScale backwards and deactivates the panel when it ends.
 */
using UnityEngine;

public class UI_TuisongProp : MonoBehaviour
{
    GameObject bottonBuy;
    GameObject bottonClose;

    private void Start()
    {
        // 找到对象
        bottonBuy = transform.Find("bg/propBuy").gameObject;
        bottonClose = transform.Find("bg/propExit").gameObject;

        // 添加事件
        UIEventListener.Get(bottonBuy).onClick = BuyProp;
        UIEventListener.Get(bottonClose).onClick = Close;
    }
    
    void Close(GameObject sender)
    {
        AudioManger.bgDisabled = false;
        // Clearing before adding makes RealClose the only callback when the reverse tween ends.
        transform.FindChild("bg").GetComponent<TweenScale>().onFinished.Clear();
        transform.FindChild("bg").GetComponent<TweenScale>().PlayReverse();
        transform.FindChild("bg").GetComponent<TweenScale>().onFinished.Add(new EventDelegate(RealClose));

        if (AudioManger.instance != null)
        {
            AudioManger.instance.PlayGeneAudio(gameObject, AudioCfg.UISound.window_biguanbi, false);
        }
    }

    void RealClose()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 购买道具
    /// </summary>
    void BuyProp(GameObject sender)
    {
        // Unlike UI_TuisongCZLB, no flag gates this call.
        MM.Buy(MM.buyDayGift);
        if (AudioManger.instance != null)
        {
            AudioManger.instance.PlayGeneAudio(gameObject, AudioCfg.UISound.button, false);
        }
    }
}
