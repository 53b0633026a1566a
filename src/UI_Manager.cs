/*
 * Wires the panels under this UI root to event-manager keys. Awake finds the panels, adding
 * ShopPanel and ArsenalPanel as new components and fetching the other two as existing ones, then
 * registers one handler per key. OnDestroy unregisters the same handlers. Each handler opens its
 * panel by activating it; the shop handler also calls initUI.
 */
using UnityEngine;

public class UI_Manager : MonoBehaviour {
	ShopPanel shopPanel;
	UI_Level uiLevel;
	UI_PlayerInfo playerInfo;
	ArsenalPanel arsenalPanel;
	void Awake(){
		shopPanel      = transform.Find("ShopPanel").gameObject.AddComponent<ShopPanel>();
		uiLevel        = transform.Find("LevelPanel").GetComponent<UI_Level>();
		playerInfo     = transform.Find("PlayerPanel").GetComponent<UI_PlayerInfo>();
		arsenalPanel   = transform.Find("Arsenal").gameObject.AddComponent<ArsenalPanel>();
		addEvent();
	}
	void OnDestroy(){
		removeEvent();
	}

	/// <summary>
	/// Returns the UI_Manager on the first UIRoot in UIRoot.list, or null when that list is null.
	/// </summary>
	public static UI_Manager getInstance(){
		if(UIRoot.list == null){
			return null;
		}
		UIRoot temp = UIRoot.list[0];
		return temp.transform.GetComponent<UI_Manager>();
	}
	
	private void addEvent(){
		EventManager.GetInstance().addEvent(EventKey.AIM_OPEN_MAIN,openMainUI);
		EventManager.GetInstance().addEvent(EventKey.AIM_OPEN_PETSHOP,openShopUI);
		EventManager.GetInstance().addEvent(EventKey.AIM_OPEN_PLAYERINFO,openPlayerUI);
		EventManager.GetInstance().addEvent(EventKey.AIM_OPEN_LEVELINFO,openLevelUI);
		EventManager.GetInstance().addEvent(EventKey.AIM_OPEN_ZHENGFA,openArsenalUI);
	}

	/// <summary>
	/// Passes the same method groups that addEvent registered, so each removal matches its
	/// registration.
	/// </summary>
	private void removeEvent(){
		EventManager.GetInstance().removeEvent(EventKey.AIM_OPEN_MAIN,openMainUI);
		EventManager.GetInstance().removeEvent(EventKey.AIM_OPEN_PETSHOP,openShopUI);
		EventManager.GetInstance().removeEvent(EventKey.AIM_OPEN_PLAYERINFO,openPlayerUI);
		EventManager.GetInstance().removeEvent(EventKey.AIM_OPEN_LEVELINFO,openLevelUI);
		EventManager.GetInstance().removeEvent(EventKey.AIM_OPEN_ZHENGFA,openArsenalUI);
	}
	
	private void openMainUI(object context=null,int param=0){
	}

	private void openShopUI(object context=null,int param=0){
		shopPanel.gameObject.SetActive(true);
		shopPanel.initUI();
	}

	private void openLevelUI(object param, int param2 = 0){
		uiLevel.gameObject.SetActive(true);
	}

	private void openPlayerUI(object param, int param2 = 0){
		playerInfo.gameObject.SetActive(true);
	}
	private void openArsenalUI(object param, int param2 = 0){
		arsenalPanel.gameObject.SetActive(true);
	}
}
