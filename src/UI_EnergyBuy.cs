/*
 * Energy purchase panel. Start finds four buy buttons and a close button and wires their clicks.
 * Each buy builds a PropData and passes it to ComDialog.ShowProp with no callback. Closing plays
 * the view's scale tween in reverse, and ShowMain then hides the panel and notifies the main UI.
 */
using UnityEngine;

public class UI_EnergyBuy : MonoBehaviour
{
    private GameObject btn_0;
    private GameObject btn_1;
    private GameObject btn_2;
    private GameObject btn_3;
    private GameObject btn_close;
    private GameObject moneyPanelView;

    void Start()
    {
        btn_0 = transform.Find("MoneyPanelview/Money/Grid/moneyBuy0").gameObject;
        btn_1 = transform.Find("MoneyPanelview/Money/Grid/moneyBuy1").gameObject;
        btn_2 = transform.Find("MoneyPanelview/Money/Grid/moneyBuy2").gameObject;
        btn_3 = transform.Find("MoneyPanelview/Money/Grid/moneyBuy3").gameObject;
        btn_close = transform.Find("MoneyPanelview/closeMoneyPanel").gameObject;
        moneyPanelView = transform.Find("MoneyPanelview").gameObject;
        UIEventListener.Get(btn_0).onClick = BuyMoney0;
        UIEventListener.Get(btn_1).onClick = BuyMoney1;
        UIEventListener.Get(btn_2).onClick = BuyMoney2;
        UIEventListener.Get(btn_3).onClick = BuyMoney3;
        UIEventListener.Get(btn_close).onClick = ExitMoney;
    }

    void Update()
    {

    }

    public void ExitMoney(GameObject gameObj)
    {
        moneyPanelView.GetComponent<TweenScale>().PlayReverse();
        // One-shot, so ShowMain fires once per close, and repeated closes don't register it again.
        EventDelegate.Add(moneyPanelView.GetComponent<TweenScale>().onFinished, ShowMain, true);
    }
    public void ShowMain()
    {
        // Only the panel is deactivated; Start runs once per object, so the button wiring stays in
        // place when it is shown again.
        NGUITools.SetActive(this.gameObject, false);
        // Same events as the settings panel's ShowMain: refresh diamonds with type 1, then turn
        // the camera state on.
        EventManager.GetInstance().dispath(EventKey.REFRESH_GAMEMAINUI_DIAMOND, null, 1);
        EventManager.GetInstance().dispath(EventKey.CAMERA_STATE, (bool)true);
    }
    public void BuyMoney0(GameObject gameObj)
    {
        // The four buttons differ only in which ComDialogWin.energyPrice entry they pass, indexes 0 to 3;
        // each has item id 10202 and price 1.
        PropData propData = new PropData(10202, ComDialogWin.energyPrice[0]);
        propData.price = 1;
        ComDialog.GetInstance().ShowProp(propData, null);
    }
    public void BuyMoney1(GameObject gameObj)
    {
        PropData propData = new PropData(10202, ComDialogWin.energyPrice[1]);
        propData.price = 1;
        ComDialog.GetInstance().ShowProp(propData, null);
       
    }
    public void BuyMoney2(GameObject gameObj)
    {
        PropData propData = new PropData(10202, ComDialogWin.energyPrice[2]);
        propData.price = 1;
        ComDialog.GetInstance().ShowProp(propData, null);
      
    }
    public void BuyMoney3(GameObject gameObj)
    {
        PropData propData = new PropData(10202, ComDialogWin.energyPrice[3]);
        propData.price = 1;
        ComDialog.GetInstance().ShowProp(propData, null);
    }
}
