/*
 * Money-purchase panel. Start finds four buy buttons and a close button under MoneyPanelview and
 * binds their clicks. Each buy button opens ComDialog for one entry of ComDialogWin.moneyArr.
 * Closing plays the panel's scale tween in reverse, and ShowMain then hides this object and tells
 * the shop and the main UI to update.
 */
using UnityEngine;

public class UI_MoneyBuy : MonoBehaviour {
	GameObject buymoney0;
	GameObject buymoney1;
	GameObject buymoney2;
	GameObject buymoney3;
	GameObject closeMoneyPanel;
	GameObject MoneyPanelview;

	/// <summary>
	/// The paths are relative to this object, so the panel hierarchy must keep these names.
	/// </summary>
	void Start () {
		buymoney0 = transform.Find("MoneyPanelview/Money/Grid/moneyBuy0").gameObject;
		buymoney1 = transform.Find("MoneyPanelview/Money/Grid/moneyBuy1").gameObject;
		buymoney2 = transform.Find("MoneyPanelview/Money/Grid/moneyBuy2").gameObject;
		buymoney3 = transform.Find("MoneyPanelview/Money/Grid/moneyBuy3").gameObject;
		closeMoneyPanel = transform.Find("MoneyPanelview/closeMoneyPanel").gameObject;
		MoneyPanelview = transform.Find("MoneyPanelview").gameObject;

		UIEventListener.Get (buymoney0).onClick = BuyMoney0;
		UIEventListener.Get (buymoney1).onClick = BuyMoney1;
		UIEventListener.Get (buymoney2).onClick = BuyMoney2;
		UIEventListener.Get (buymoney3).onClick = BuyMoney3;
		UIEventListener.Get (closeMoneyPanel).onClick = ExitMoney;
	}

	void Update () {
	
	}

	/// <summary>
	/// The handler is added once per close and removed after it runs, so ShowMain fires once
	/// at the end of the reverse tween.
	/// </summary>
	public void ExitMoney(GameObject go){
		MoneyPanelview.GetComponent<TweenScale>().PlayReverse ();
		EventDelegate.Add (MoneyPanelview.GetComponent<TweenScale> ().onFinished, ShowMain, true);
	}

	/// <summary>
	/// Runs once the close tween has ended.
	/// </summary>
	public void ShowMain(){
		// Hides this object first, then sends a shop refresh with parameter 1 and a show-main
		// event with true.
		NGUITools.SetActive(this.gameObject,false);
		EventManager.GetInstance().dispath(EventKey.AIM_REFRESH_SHOP,null,1);
		EventManager.GetInstance().dispath(EventKey.AIM_SHOW_MAIN,true,0);
	}

	/// <summary>
	/// The four buy handlers differ only in the index they read from ComDialogWin.moneyArr (0 to
	/// 3). Each one builds a PropData with id 10201, sets its price to 1 and passes it to
	/// ComDialog.
	/// </summary>
	public void BuyMoney0(GameObject go){
		PropData data = new PropData(10201,ComDialogWin.moneyArr[0]);
		data.price = 1;
		ComDialog.GetInstance().ShowProp(data);
	}

	public void BuyMoney1(GameObject go){
		PropData data = new PropData(10201,ComDialogWin.moneyArr[1]);
		data.price = 1;
		ComDialog.GetInstance().ShowProp(data);
	}

	public void BuyMoney2(GameObject go){
		PropData data = new PropData(10201,ComDialogWin.moneyArr[2]);
		data.price = 1;
		ComDialog.GetInstance().ShowProp(data);
	}

	public void BuyMoney3(GameObject go){
		PropData data = new PropData(10201,ComDialogWin.moneyArr[3]);
		data.price = 1;
		ComDialog.GetInstance().ShowProp(data);
	}
}
