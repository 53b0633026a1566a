/*
 * Persists across scene loads and prepares the player and camera for each scene.
 * createGameManager, called from init, handles two cases. In scenes whose name contains UI it
 * disables FPScamra's camera and raycaster and parks the player. Otherwise it enables them, makes
 * sure a player exists and instantiates the scene manager prefab.
 */
using System;
using UnityEngine;

public class GameManage : MonoBehaviour 
{

	private int msgSocketState = -1;
	private string ip;
	private int port;
	
	void Awake()
	{
		DontDestroyOnLoad(transform.gameObject);
		// Reuses a Player-tagged object if one exists, so a second player is not spawned.
		player = GameObject.FindGameObjectWithTag("Player");
		if(!player)
		{
			player = Instantiate(PlayerPrefabs) as GameObject;
		}
	}
	
	bool isUiScene()
	{
		string levelName = Application.loadedLevelName;
		// The match is case-sensitive: a level counts as a UI scene only if its name contains the
		// capital letters UI.
		if(levelName.Contains("UI"))
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	private void createPlayer()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		if(!player)
		{
			Debuger.Log("createGameManager create player");
			player = Instantiate(PlayerPrefabs) as GameObject;
		}
	}
	
	private void createSceneManager()
	{
		Instantiate(SceneManagerPrefabs);
	}
	
	public GameObject PlayerPrefabs;
	public GameObject SceneManagerPrefabs;
	
	private GameObject player;
	Camera maincameratemp = null;
	perFrameRaycast rayCastPer;
	public void createGameManager()
	{
		maincameratemp = GameObject.Find("FPScamra").camera;
		rayCastPer = GameObject.Find("FPScamra").GetComponent<perFrameRaycast>();
		
		maincameratemp = GameObject.Find("FPScamra").camera;
		rayCastPer = GameObject.Find("FPScamra").GetComponent<perFrameRaycast>();
		
		if(isUiScene())
		{
			maincameratemp.enabled = false;
			rayCastPer.enabled = false;
			GameObject hidePositon = GameObject.FindGameObjectWithTag("PlayerHidePositions");
			// With a PlayerHidePositions marker, the player and its body take the marker's pose
			// and switch to UIShowInit; without one, the player is moved to (1000,1000,1000).
			if(hidePositon != null)
			{
				createPlayer();
				player.transform.position = hidePositon.transform.position;
				PlayerControl pc = player.GetComponent<PlayerControl>();
				pc.body.transform.rotation = hidePositon.transform.rotation;
				pc.body.transform.position = hidePositon.transform.position;
				PlayerControl pcUI = player.GetComponent<PlayerControl>();
				pcUI.UIShowInit();
			}
			else
			{
				player.transform.position = new Vector3(1000,1000,1000);
			}
		}
		else
		{
			if(player)
			{
				maincameratemp.enabled = true;
				rayCastPer.enabled = true;
			}
			createPlayer();
			// A new scene manager is instantiated on each call in a non-UI scene.
			createSceneManager();
		}
	}
}
