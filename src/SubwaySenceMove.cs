using UnityEngine;
/// <summary>
/// Holds the three tunnel pieces and the speed that TunnelMove reads.
/// </summary>
public class SubwaySenceMove : MonoBehaviour {

    /// <summary>
    /// 三个固定的预制地图
    /// </summary>
    public GameObject TunnelPrefab01;//地图1
    public GameObject TunnelPrefab02;//地图2
    public GameObject TunnelPrefab03;//地图3
    /// <summary>
    /// 地图移动速度
    /// </summary>
	public float MoveSpeed=26f;	
	// Use this for initialization
	void Awake () {
	}

    void Start () {
    }	
	
	// Update is called once per frame
	void Update () {
		
	}
		
}
