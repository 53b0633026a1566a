/*
 * Shows a level-up panel that compares the player's stats before and after gaining a level. Awake
 * loads the player and strengthening tables and keeps the rocket, grenade and healing counts read
 * right after fetching the previous level's data. Every frame the "old" column is rebuilt from
 * level currentLV-1 and the "new" column from currentLV, each plus the same strengthening bonus.
 * Start finds the labels by child path, plays a scale tween on the header sprite and shows the
 * item effect only when that tween finishes. The "gotoSuccess" button hides the panel and its
 * light.
 */
using UnityEngine;

public class UI_LevelUp : MonoBehaviour {
	/// <summary>
	/// 以前的数据
	/// </summary>
	UILabel oldBaoji;
	UILabel oldDef;
	UILabel oldHp;
	UILabel oldLV;
	UILabel oldMove;
	UILabel oldRocket;
	UILabel oldShoulei;
	UILabel oldYiliao;
	/// <summary>
	/// 现在的数据
	/// </summary>
	UILabel newBaoji;
	UILabel newDef;
	UILabel newHp;
	UILabel newLV;
	UILabel newMove;
	UILabel newRocket;
	UILabel newShoulei;
	UILabel newYiliao;

	int flag;//数据显示的标记位
	float flagBaoji;
	float flagDef;
	float flagHp;
	float flagLV;
	float flagMove;
	float flagRocket;
	float flagShoulei;
	float flagYiliao;

	/// <summary>
	/// 灯光
	/// </summary>
	public GameObject newLight;
	/// <summary>
	/// 物品特效
	/// </summary>
	public GameObject itemTexiao;
	/// <summary>
	/// 特效按钮
	/// </summary>
	GameObject itemBtn;

	UISprite top;
	private bool canPlayTexiao;
	void Awake (){
		// flag is the previous level but never below 1: currentLV 1 gives 1, currentLV 5 gives 4.
		if (pl.currentLV == 1 ){ 
			flag = 1;
		}else {
			flag = pl.currentLV - 1;
		}
		// Each table is loaded before its GetData call, and the flag-level data is fetched before
		// the three counts below are copied.
		PlayerDataManager.LoadInfo ();
		PlayerDataManager.GetData (flag);
		PlayerStrengthenManager.LoadInfo ();
		// The strengthening bonus is keyed by Charge.playerGuanqiaLV, and the same bonus is added
		// to both the old and new columns.
		PlayerStrengthenManager.GetData (Charge.playerGuanqiaLV);
		flagLV = flag;
		// These copies are the "old" counts. ShowOldItem reuses them, while ShowNewItem reads the
		// live values again each frame.
		flagRocket = PlayerDataManager.playerdatamanager.Gfire;
		flagShoulei = PlayerDataManager.playerdatamanager.Gthunder;
		flagYiliao = PlayerDataManager.playerdatamanager.Gelectro;
		// The item effect stays hidden until the header's scale tween calls PlayTexiao.
		itemTexiao.SetActive (false);
	}
	void Start(){
		oldBaoji = transform.Find ("olditem/oldBaoji").GetComponent<UILabel> ();
		oldDef = transform.Find ("olditem/oldDef").GetComponent<UILabel> ();
		oldHp = transform.Find ("olditem/oldHp").GetComponent<UILabel> ();
		oldLV = transform.Find ("olditem/oldLV").GetComponent<UILabel> ();
		oldMove = transform.Find ("olditem/oldMove").GetComponent<UILabel> ();
		oldRocket = transform.Find ("olditem/oldRocket").GetComponent<UILabel> ();
		oldShoulei = transform.Find ("olditem/oldShoulei").GetComponent<UILabel> ();
		oldYiliao = transform.Find ("olditem/oldYiliao").GetComponent<UILabel> ();

		newBaoji = transform.Find ("newitem/newBaoji").GetComponent<UILabel> ();
		newDef = transform.Find ("newitem/newDef").GetComponent<UILabel> ();
		newHp = transform.Find ("newitem/newHp").GetComponent<UILabel> ();
		newLV = transform.Find ("newitem/newLV").GetComponent<UILabel> ();
		newMove = transform.Find ("newitem/newMove").GetComponent<UILabel> ();
		newRocket = transform.Find ("newitem/newRocket").GetComponent<UILabel> ();
		newShoulei = transform.Find ("newitem/newShoulei").GetComponent<UILabel> ();
		newYiliao = transform.Find ("newitem/newYiliao").GetComponent<UILabel> ();
		itemBtn = transform.Find ("gotoSuccess").gameObject;
		// UIEventListener keeps one onClick delegate, so this assignment replaces any earlier
		// handler on the button.
		UIEventListener.Get (itemBtn).onClick = ClosePanel;
		top = transform.Find ("itemTexiao").GetComponent<UISprite>();
		top.GetComponent<TweenScale> ().PlayForward ();
		// The callback runs when the TweenScale finishes playing forward.
		top.GetComponent<TweenScale> ().onFinished.Add(new EventDelegate(new EventDelegate.Callback(PlayTexiao)));
	}
	public void PlayTexiao(){
		itemTexiao.SetActive (true);
	}
	public void ClosePanel(GameObject go){
		// The light is turned off separately from the panel before the panel itself is
		// deactivated, which also stops this Update.
		newLight.SetActive (false);
		gameObject.SetActive (false);
	}
	// Update is called once per frame
	void Update () {
		ShowOldItem ();
		ShowNewItem ();
	}
	public void ShowOldItem(){
		// Each old stat is the base value for level currentLV-1 plus the strengthening bonus, cut
		// to an int: 12.7 plus 3 shows as 15.
		oldBaoji.text = "" + (int)(PlayerDataManager.GetData (pl.currentLV-1).GCrit + PlayerStrengthenManager.GetData (Charge.playerGuanqiaLV).strengthenitemGcrit);
		oldDef.text = "" + (int)(PlayerDataManager.GetData (pl.currentLV-1).GDef + PlayerStrengthenManager.GetData (Charge.playerGuanqiaLV).strengthenitemGdef);
		oldHp.text = "" + (int)(PlayerDataManager.GetData (pl.currentLV-1).Ghp + PlayerStrengthenManager.GetData (Charge.playerGuanqiaLV).strengthenitemGhp);
		oldLV.text = "" + (pl.currentLV-1);
		oldMove.text = "" + (int)(PlayerDataManager.GetData (pl.currentLV-1).GSpeC + PlayerStrengthenManager.GetData (Charge.playerGuanqiaLV).strengthenitemGspeC);
		oldRocket.text = "" + flagRocket;
		oldShoulei.text = "" + flagShoulei;
		oldYiliao.text = "" + flagYiliao;
	}
	public void ShowNewItem(){
		// The new column adds the same bonus, so any difference from the old column comes only
		// from the base stats of the two levels.
		newBaoji.text = "" + (int)(PlayerDataManager.GetData (pl.currentLV).GCrit + PlayerStrengthenManager.GetData (Charge.playerGuanqiaLV).strengthenitemGcrit);
		newDef.text = "" + (int)(PlayerDataManager.GetData (pl.currentLV).GDef + PlayerStrengthenManager.GetData (Charge.playerGuanqiaLV).strengthenitemGdef);
		newHp.text = "" + (int)(PlayerDataManager.GetData (pl.currentLV).Ghp + PlayerStrengthenManager.GetData (Charge.playerGuanqiaLV).strengthenitemGhp);
		newMove.text = "" + (int)(PlayerDataManager.GetData (pl.currentLV).GSpeC + PlayerStrengthenManager.GetData (Charge.playerGuanqiaLV).strengthenitemGspeC);
		newLV.text = "" + pl.currentLV;
		// Read after the GetData(currentLV) calls above in the same method, unlike the snapshot
		// shown as old.
		newRocket.text = "" + PlayerDataManager.playerdatamanager.Gfire;
		newShoulei.text = "" + PlayerDataManager.playerdatamanager.Gthunder;
		newYiliao.text = "" + PlayerDataManager.playerdatamanager.Gelectro;
	}
}
