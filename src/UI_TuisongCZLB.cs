/*
 * Shows a one-time gift offer with buy and close buttons. Once TuisongData.todayUnlockPropTips is
 * 1, Update hides propBG and this panel every frame. BuyProp calls MM.Buy only while that flag is
 * 0. Closing plays the bg child's TweenScale backwards before the panel is deactivated.
 */
using UnityEngine;

/// <summary>
/// 游戏礼包
/// </summary>
public class UI_TuisongCZLB : MonoBehaviour
{
    GameObject bottonBuy;
    GameObject bottonClose;
    GameObject propBG;

    private void Start()
    {
        // 找到对象
        bottonBuy = transform.Find("bg/propBuy").gameObject;
        bottonClose = transform.Find("bg/propExit").gameObject;

        // Looked up by name in the whole scene rather than under this panel.
        propBG = GameObject.Find("propBG");
        
        // 添加事件
        UIEventListener.Get(bottonBuy).onClick = BuyProp;
        UIEventListener.Get(bottonClose).onClick = Close;
    }

    private void Update()
    {
        if (TuisongData.todayUnlockPropTips == 1)
        {
            propBG.SetActive(false);
            this.gameObject.SetActive(false);
        }
    }

    void Close(GameObject sender)
    {
        // bgDisabled is cleared as soon as closing starts, before the tween ends.
        AudioManger.bgDisabled = false;
        // Clear, reverse, then add, so only RealClose runs when the bg tween finishes, not
        // callbacks from earlier closes.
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
        if (TuisongData.todayUnlockPropTips == 0)
        {
            MM.Buy(MM.buyTSCZGift);
        }
        else
        {
            Helper.ToastShow("超值礼包仅售一次");
        }
        
        if (AudioManger.instance != null)
        {
            AudioManger.instance.PlayGeneAudio(gameObject, AudioCfg.UISound.button, false);
        }
    }
}
