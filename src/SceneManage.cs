/*
 * On load, spawns the AI factory, game menu and prop manager prefabs, and aligns the guide step
 * with the current level.
 */
using System;
using UnityEngine;

public class SceneManage : MonoBehaviour 
{
	
	private GameObject player;
	private GameObject mainCamera;
	private GameObject gameManager;
	
	
	public GameObject prefabAIFacroty;
	public GameObject prefabUIGameMenu;
	
	public GameObject propManager;

	private bool checkGuided = false;
	
	void Awake()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		gameManager = GameObject.Find("GameManager");
		
		Instantiate(prefabAIFacroty);
		
		IsShow utils = GameObject.Find("FPScamra").GetComponent<IsShow> () as IsShow;	
		// Called after the AI factory is instantiated, so getAIF runs with the factory already in
		// the scene.
		utils.getAIF();
		
		Instantiate(prefabUIGameMenu);	
		
		Instantiate(propManager);	

		CheckGuider();
	}
	
	void Start()
	{
	}

	private void CheckGuider()
	{
		// LevelIndex comes from the init component. While the guide runs, curId is raised to the
		// first step of level 01, 02 or 03 but never lowered; for level 02, curId 10 becomes 26
		// while 30 stays.
		string level = GameObject.Find("init").GetComponent<init>().LevelIndex ;
		//还在引导阶段中
		if(GuiderManager.isRunning == false )
		{
			return;
		}
		//新手启动指引关卡  切换开始
		if(level.Equals("01") && GuiderManager.curId <5 )
		{
			GuiderManager.curId = 5;
		}
		if(level.Equals("02") && GuiderManager.curId <26 )
		{
			GuiderManager.curId = 26;
		}
		if(level.Equals("03") && GuiderManager.curId <56 )
		{
			GuiderManager.curId = 56;
		}
	}
}
