/*
 * Sets up a level. Awake may pick a random LevelIndex, then loads player, AI and weapon data.
 * Start creates the persistent GameManage once, calls its createGameManager and loads the scene
 * JSON data. Update copies isComputerControl into gl every frame.
 */
using System;
using UnityEngine;
using System.Collections;

public class init : MonoBehaviour
{
	GameManage Gamemanager;
	
	private GameObject gmObj;
	
	private int count;
	private void Awake()
	{
		//随机选择一个关卡进入
		if(Application.loadedLevel == 20 &&  gl.isRandomLevel)
		{
			// Random.Range over ints excludes the upper bound, so level 20 picks from 26 to 28 and
			// level 21 picks from 29 to 31.
			LevelIndex = UnityEngine.Random.Range(26,29).ToString();
		}
		if(Application.loadedLevel == 21 &&  gl.isRandomLevel)
		{
			LevelIndex = UnityEngine.Random.Range(29,32).ToString();
		}
		Application.targetFrameRate = gl.frameRate;
		AIDataManager.LoadInfo();
		
		LoadInfo();

		PropManager.GetInstance().Init();
		PlayerWeaponDataManager.GetInstance().Init();
		
		LevelAcount.Reset();
	}
	/// <summary>
	/// 加载玩家自身信息
	/// </summary>
	void LoadInfo()
	{
		PlayerDataManager.LoadInfo();
		PlayerDataManager.GetData(pl.SelectPlayerIndex);
		PlayerStrengthenManager.LoadInfo();
		PlayerStrengthenManager.GetData(Charge.SelectChargeIndex);
		// Starting and maximum blood both equal the character's Bloodtemp plus the selected
		// strengthen's ADDBLOOD; for example, 100 + 20 gives 120.
		gl.blood_Player = PlayerDataManager.Datainfo.Bloodtemp + PlayerStrengthenManager.strengthen.ADDBLOOD;
        gl.blood_Player_Max = PlayerDataManager.Datainfo.Bloodtemp + PlayerStrengthenManager.strengthen.ADDBLOOD;
	}
	
	//initialization of level
	private void Start()
	{
		onInit();
		// Once gl.canCreate is set, the GameManager prefab is not instantiated again; the lookup
		// below needs an object tagged gameManager either way.
		if (!gl.canCreate)
		{
			Instantiate(GameManagerPrefabs);
			gl.canCreate = true;
		}
		
		gmObj = GameObject.FindGameObjectWithTag("gameManager");
		Gamemanager = gmObj.GetComponent<GameManage>();
		Gamemanager.createGameManager();
		
		SenceDateJSON.LoadDateSecenFromJSON("");
		SenceDateJSON.LoadPropDateFromJSON("");
	}
	
	/**
	 * @remark 多久进入一次
	 * */
	IEnumerator WaitCameraAnimStop(float time)
	{
		// After the delay, repeats Start's GameManager creation and JSON loading.
		yield return new WaitForSeconds(time);
		
		if (!gl.canCreate)
		{
			Instantiate(GameManagerPrefabs);
			gl.canCreate = true;
		}
		
		gmObj = GameObject.FindGameObjectWithTag("gameManager");
		Gamemanager = gmObj.GetComponent<GameManage>();
		Gamemanager.createGameManager();
		
		SenceDateJSON.LoadDateSecenFromJSON("");
		SenceDateJSON.LoadPropDateFromJSON("");
	}
	
	public GameObject GameManagerPrefabs;
	public string LevelIndex;	
	
	public void onInit()
	{
		glFuncion.Init();
	}
	
	public bool isComputerControl = false;
	
	private void Update()
	{
		gl.isComputerControl = isComputerControl;
	}
}
