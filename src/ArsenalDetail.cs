/*
 * Drives the weapon detail panel. refreshUI is called directly or through the eJoystickShow event.
 * It stores the weapon, rebuilds the attribute list, sets the main and back load buttons, shows
 * the gun on UIGunModelManager and plays two light sweeps on rightbg. Load button clicks equip
 * through PlayerWeaponDataManager and then recompute the buttons. OnDestroy removes the PlanTool
 * tasks and the event handlers that Awake and PlayLightAna register.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArsenalDetail : MonoBehaviour 
{

	private WeaponData m_curData;
	private UIScrollView scrollView;
	private GameObject attr_union;
	private GameObject loadMainBtn;
	private GameObject loadBackBtn;
	public GameObject gunPos;
	public GameObject mGunModel;
	private GameObject rightbg;
	/// <summary>
	/// Id of the gun currently shown; HideWallWeapon sets it to 0, so the next ShowSelWeapon shows
	/// the model again.
	/// </summary>
	public int curModelId=0;

	/// <summary>
	/// Sweep bounds in panel local units: horizontal lights run from interval_X_min to
	/// interval_X_max, vertical ones from interval_Y_top to interval_Y_bottom.
	/// </summary>
	private float interval_X_min = -129;
	private float interval_X_max = 350;
	private float interval_Y_top = 245;
	private float interval_Y_bottom = -217;
	private float singleY = 31.55f;
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		gunPos = transform.Find("UIGunPos").gameObject;
		mGunModel = GameObject.Find("GunModel");
		
		scrollView = transform.Find("AttrList").GetComponent<UIScrollView>();
		attr_union = transform.Find("Attrunion").gameObject;
		attr_union.SetActive(false);
		loadMainBtn = transform.Find("LoadMainBtn").gameObject;
		UIEventListener.Get(loadMainBtn).onClick = clickReplaceMain;
		loadBackBtn = transform.Find("LoadBackBtn").gameObject;
		UIEventListener.Get(loadBackBtn).onClick = clickReplaceBack;
		rightbg = transform.Find("rightbg").gameObject;
		EventManager.GetInstance().addEvent(EventKey.eJoystickShow,PushRefreshModel);
		EventManager.GetInstance().addEvent(EventKey.GuiderUIClickPugonG, GuiderLoadMain);
	}
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	void OnDestroy()
	{
		if(PlanTool.instance != null)
		{
			PlanTool.instance.RemoveTask("arsenaldetailone");
			PlanTool.instance.RemoveTask("arsenaldetailtwo");
		}
		EventManager.GetInstance().removeEvent(EventKey.eJoystickShow,PushRefreshModel);
		EventManager.GetInstance().removeEvent(EventKey.GuiderUIClickPugonG, GuiderLoadMain);
	}
	/// <summary>
	/// Refreshs the UI.
	/// </summary>
	/// <param name="data">Data.</param>
	/// <param name="source">Source. 如果来自摇杆点击则为1，其他的则为0 因为在同个界面中有两个相同的脚本在处理事件</param>
	public void refreshUI(WeaponData data,int source = 0)
	{
		// A null weapon, such as an eJoystickShow payload that is not WeaponData, leaves the panel
		// unchanged.
		if(data == null)
		{
			return;
		}
		m_curData = data;
		refreshAttrList();
		ShowLoadBtn();

		//元素切换
		ShowSelWeapon(source);
		PlayLightAna();
	}
	/// <summary>
	/// Shows the SelWeapon.
	/// </summary>
	public void ShowSelWeapon(int source)
	{
		// The same weapon with source 0 is skipped; source 1, from the joystick event, always
		// shows the model again.
		if(m_curData.id == curModelId ) //相同则不处理
		{
			if(source == 0) //如果是摇杆则更新，否则不处理
			{
				return;
			}
		}
		UIGunModelManager model = mGunModel.GetComponent<UIGunModelManager>();
		model.ShowWeapon(m_curData.id, 0,UIGunModelManager.ShowPos.UIDetail,m_curData.isBroken );
		curModelId = m_curData.id;
	}
	/// <summary>
	/// Pushs the ShowModel.
	/// </summary>
	/// <param name="tObj">T object.</param>
	/// <param name="iParam">I parameter.</param>
	private void PushRefreshModel(System.Object tObj,int iParam)
	{
		WeaponData weaponW2 = tObj as WeaponData;
		refreshUI(weaponW2, 1);
	}
	///模型的隐藏移动到UIGunModelManager
	public void HideWallWeapon()
	{
		UIGunModelManager model = mGunModel.GetComponent<UIGunModelManager>();
		model.ShowWallWeapon();
		curModelId = 0;
	}
	/// <summary>
	/// Shows the LoadBtn.
	/// </summary>
	private void ShowLoadBtn()
	{
		loadMainBtn.SetActive(m_curData.buyFlag);
		loadBackBtn.SetActive(m_curData.buyFlag);

		WeaponData backWeapon = PlayerWeaponDataManager.GetInstance().getWeapon(WeaponData.LoadPos.back);
		// one is true for a weapon in the main slot (loadPos 1) while the back slot is empty; both
		// buttons are then hidden, and otherwise they follow buyFlag.
		bool one = (m_curData.loadPos == 1 && backWeapon == null);
		loadBackBtn.SetActive(!one && m_curData.buyFlag);
		loadMainBtn.SetActive(!one && m_curData.buyFlag);

		// Marks the button of the slot the weapon occupies with its Check sprite; any loadPos
		// other than 1 or 2 leaves both buttons showing Bg.
		CheckLoadBtn (loadMainBtn, m_curData.loadPos == 1);
		CheckLoadBtn (loadBackBtn, m_curData.loadPos == 2);
	}
	/// <summary>
	/// Refreshs the attr list.
	/// </summary>
	private void refreshAttrList()
	{
		// Children are detached before Destroy because Destroy only takes effect at the end of the
		// frame; without unparenting, childCount would never drop and this loop would not end.
		while(scrollView.transform.childCount > 0)
		{
			GameObject go = scrollView.transform.GetChild(0).gameObject;
			go.transform.parent = null;
			Object.Destroy(go);
		}
		
		List<float> attrList = m_curData.getAttrNumList(m_curData);
		for(int i = 0;i < attrList.Count;i++)
		{
			GameObject pClone = NGUITools.AddChild(scrollView.gameObject,attr_union);
			pClone.SetActive(true);
			UILabel Name = pClone.transform.Find("Name").GetComponent<UILabel>();
			// Names come from WeaponData.listAttr at the same index, so that list needs at least
			// as many entries as attrList.
			Name.text = WeaponData.listAttr[i];
			UILabel Num = pClone.transform.Find("Num").GetComponent<UILabel>();
			Num.text = attrList[i].ToString();
		}
		UIGrid grid = scrollView.transform.GetComponent<UIGrid>();
		if(grid != null)
		{
			grid.Reposition();
		}
	}
	/// <summary>
	/// Raises the click replace main event.
	/// </summary>
	/// <param name="go">Go.</param>
	private void clickReplaceMain(GameObject go)
	{
		PlayerWeaponDataManager.GetInstance().loadWeapon(m_curData.id,WeaponData.LoadPos.main);
		ShowLoadBtn();
		Helper.ToastShow("装备成功", ArsenalEditor.view);
		// If guide step 69 passes StepCheck, curId is moved to 69 before GuiderStarTab checks step
		// 70.
		if (GuiderManager.StepCheck (69, 1, 1)) {
			GuiderManager.curId = 69;
		}
		GuiderStarTab();
	}
	/// <summary>
	/// Raises the click replace back event.
	/// </summary>
	/// <param name="go">Go.</param>
	private void clickReplaceBack(GameObject go)
	{
		PlayerWeaponDataManager.GetInstance().loadWeapon(m_curData.id,WeaponData.LoadPos.back);
		ShowLoadBtn();
		Helper.ToastShow("装备成功", ArsenalEditor.view);
	}
	/// <summary>
	/// Closes the U.
	/// </summary>
	private void CloseUI()
	{
		HideWallWeapon();
		this.gameObject.SetActive(false);
	}
	/// <summary>
	/// Plays the light ana.
	/// </summary>
	private void PlayLightAna()
	{
		if(PlanTool.instance == null)
		{
			return;
		}
		// Plays both sweeps at once, then registers them with PlanTool at 1 and 0.7 seconds under
		// the names that OnDestroy removes.
		PlayOne(null);
		PlayTwo(null);
		PlanTool.instance.AddTimeTask("arsenaldetailone",1f,PlayOne,null,0);
		PlanTool.instance.AddTimeTask("arsenaldetailtwo",0.7f,PlayTwo,null,0);
	}
	private void PlayOne(System.Object id)
	{
		GameObject l1 = rightbg.transform.Find("light1").gameObject;
		// The base y is 7.26, plus a whole row offset. Random.Range over ints excludes 3, so k
		// runs from -3 to 2. For example, k = -3 gives 7.26 - 94.65 = -87.39.
		float pos1_Y = 14.95f - 7.69f ;
		pos1_Y += singleY * Random.Range(-3,3);
		PlayOneTween(l1,pos1_Y,true);
	}
	private void PlayTwo(System.Object id)
	{
		GameObject l2 = rightbg.transform.Find("light2").gameObject;
		// This light sweeps vertically, so the value is an x position. The base x is 23.45,
		// shifted by the same -3..2 rows; k = 2 gives 23.45 + 63.1 = 86.55.
		float pos2_Y = 30.85f - 7.4f ;
		pos2_Y += singleY * Random.Range(-3,3);
		PlayOneTween(l2,pos2_Y ,false);
	}
	/// <summary>
	/// Plays the one tween.
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="pos">Position.</param>
	/// <param name="top">If set to <c>true</c> top.</param>
	private void PlayOneTween(GameObject go,float pos,bool top)
	{
		// rate is 1..99, so the stretch S runs from 0.307 to 0.993; rate 50 gives 0.3 + 0.35 =
		// 0.65.
		int rate = Random.Range(1,100);
		float S = 0.3f + 0.7f * rate /100;
		// Top lights are stretched along x and sweep horizontally at y = pos; the others are
		// stretched along y and sweep vertically at x = pos.
		if(top)
		{
			go.transform.localScale = new Vector3(S,1,1);
		}
		else
		{
			go.transform.localScale = new Vector3(1,S,1);
		}
		TweenPosition posTweener = go.transform.GetComponent<TweenPosition>();
		TweenAlpha alphaTweener = go.transform.GetComponent<TweenAlpha>();
		// Tweeners are added on first use and reused afterwards, so each call only resets their
		// settings.
		if(posTweener == null)
		{
			posTweener = go.AddComponent<TweenPosition>();
		}
		if(alphaTweener == null)
		{
			alphaTweener = go.AddComponent<TweenAlpha>();
		}
		float x1 = interval_X_min;
		float x2 = interval_X_max;
		float y1 = interval_Y_top;
		float y2 = interval_Y_bottom;
		if(top)
		{
			y1 = pos;
			y2 = pos;
		}
		else
		{
			x1 = pos;
			x2 = pos;
		}
		posTweener.from = new Vector3(x1,y1,0);
		posTweener.to = new Vector3(x2,y2,0);
		posTweener.duration  =0.8f;
		posTweener.style = UITweener.Style.Once;
		int type = Random.Range(1,100);
		// For type 51..99 the sweep runs from `from` to `to` at once; for 1..50 it runs from `to`
		// back to `from` after a one-second delay.
		if(type > 50)
		{
			posTweener.delay = 0;
			posTweener.PlayForward();
		}
		else
		{
			posTweener.delay = 1;
			posTweener.PlayReverse();
		}
		
		alphaTweener.from = 1;
		alphaTweener.to = 0;
		alphaTweener.duration = 0.8f;
		alphaTweener.delay = 0;
		alphaTweener.PlayForward();
	}
	/// <summary>
	/// Checks the load button.
	/// </summary>
	/// <param name="btn">Button.</param>
	private void CheckLoadBtn(GameObject btn,bool isShow = true)
	{
		GameObject Bg = btn.transform.Find("Bg").gameObject;
		GameObject CheckSp = btn.transform.Find("Check").gameObject;
		Bg.SetActive(!isShow);
		CheckSp.SetActive(isShow);
	}
	/// <summary>
	/// 引导来摇杆的时候点击对应按钮 先判断自己是否为引导 然后再判定是否为需要执行引导的标签
	/// </summary>
	/// <param name="go"></param>
	/// <param name="iResult"></param>
	private void GuiderLoadMain(System.Object go,int iResult)
	{	
		//摇杆
		GameObject lightBtnEffect  = GuiderManager.CheckGuidClone(68, loadMainBtn);
	}
	/// <summary>
	/// 引导使用完子弹后 运行到这才可以启动武器库指引动画
	/// </summary>
	private void GuiderStarTab()
	{
		if (GuiderManager.StepCheck (70, 1, 1)) {
			EventManager.GetInstance().dispath(EventKey.GuiderTableEnd, null, 0);
		}
	}
}
