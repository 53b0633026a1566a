/*
 * On entering any trigger, this copies the view-angle limits for the player's current hiding spot
 * from the level's scene data into PlayerControl. Start finds the Player-tagged object and reads
 * the level index from the init object. It then caches which SenceDateJSON.mSenceInfor row has
 * that RowID, so the trigger handler needs no search.
 */
using UnityEngine;

public class PlayerViewClamp : MonoBehaviour {


    //初始化
    init menuLoption;
    string level;
    int levelPos;
    GameObject player;
    PlayerControl playerControl;

	// Use this for initialization
	void Start () {

        player = GameObject.FindGameObjectWithTag("Player");
        playerControl = player.GetComponent<PlayerControl>();

        //menuLoption
        if (GameObject.Find("init") != null)
        {
            menuLoption = GameObject.Find("init").GetComponent<init>();
            level = menuLoption.LevelIndex;
        }
        else
        {
            Debuger.Log("init组件无法获取！");
        }

        // If init is missing, level stays null and Convert.ToInt32 returns 0, while a non-numeric
        // string throws. If no row matches, levelPos stays 0 and the first row is used.
        int levelInt = System.Convert.ToInt32(level);
        for (int i = 0; i < SenceDateJSON.mSenceInfor.Count; i++)
        {
            if (SenceDateJSON.mSenceInfor[i].RowID == levelInt)
            {
                levelPos = i;
                break;
            }
        }

	}
	
	// Update is called once per frame
	void Update () {
	
	}


    void OnTriggerEnter(Collider other)
    {
        // nowHideIndex 0, 1 and 2 select the truck, car and wood limits. Any other value logs an
        // error and leaves the limits unchanged.
        switch (playerControl.nowHideIndex)
        {
            case 0:
                playerControl.LeftViewCamp = SenceDateJSON.mSenceInfor[levelPos].HideTruckLeftViewCamp;
                playerControl.RightViewCamp = SenceDateJSON.mSenceInfor[levelPos].HideTruckRightViewCamp;
                playerControl.UptViewCamp = SenceDateJSON.mSenceInfor[levelPos].HideTruckUptViewCamp;
                playerControl.DownViewCamp = SenceDateJSON.mSenceInfor[levelPos].HideTruckDownViewCamp;
                break;
            case 1:
                playerControl.LeftViewCamp = SenceDateJSON.mSenceInfor[levelPos].HideCarLeftViewCamp;
                playerControl.RightViewCamp = SenceDateJSON.mSenceInfor[levelPos].HideCarRightViewCamp;
                playerControl.UptViewCamp = SenceDateJSON.mSenceInfor[levelPos].HideCarUptViewCamp;
                playerControl.DownViewCamp = SenceDateJSON.mSenceInfor[levelPos].HideCarDownViewCamp;
                break;
            case 2:
                playerControl.LeftViewCamp = SenceDateJSON.mSenceInfor[levelPos].HideWoodLeftViewCamp;
                playerControl.RightViewCamp = SenceDateJSON.mSenceInfor[levelPos].HideWoodRightViewCamp;
                playerControl.UptViewCamp = SenceDateJSON.mSenceInfor[levelPos].HideWoodUpdViewCamp;
                playerControl.DownViewCamp = SenceDateJSON.mSenceInfor[levelPos].HideWoodDownViewCamp;
                break;
            default:
                Debuger.LogError("墩子序号错误：" + playerControl.nowHideIndex);
                break;
        }
    }

}
