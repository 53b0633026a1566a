/*
 * Records the build index and name of the loaded scene in private fields when the component wakes;
 * Start and Update are empty.
 */
using UnityEngine;

public class SenceDateManage : MonoBehaviour {

    int levelIndex;    //用于记录当前关卡的索引
    string levelName;    //用于记录当前关卡的名字

	void Awake () 
    {
        levelIndex = Application.loadedLevel;
        levelName = Application.loadedLevelName;
	}	
	
	void Start () {
	
	}
	
	void Update () 
    {
	
	}
}
