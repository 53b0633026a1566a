/*
 * Moves a tunnel segment forward along its own axis on each physics step at the parent
 * SubwaySenceMove's speed. On touching EndPonit, the segment is placed 170.5 units behind another
 * one, so three segments cycle: 1 goes behind 3, 2 behind 1, and 3 behind 2.
 */
using UnityEngine;
public class TunnelMove : MonoBehaviour {
    /// <summary>
    /// 返回的位置
    /// </summary>
    private Vector3 Pos;
    /// <summary>
    /// 需要获取的线路组
    /// </summary>
    private SubwaySenceMove SceneMove;
	void Start () {
        if (AudioManger.Instance != null)
        {
            AudioManger.Instance.PlayGeneAudio(transform.root.gameObject, AudioCfg.SystemAlarm.Subway, true, false, 1.0f);
        }
	    
        // The parent must carry SubwaySenceMove, since FixedUpdate reads MoveSpeed from it on
        // every step.
        SceneMove = transform.parent.GetComponent<SubwaySenceMove>();
	}
	
	// Update is called once per frame
	void Update() 
    {
       
    }
    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime is the fixed step, so 26 × 0.02 gives 0.52 units per
        // step.
        transform.Translate(Vector3.forward * Time.deltaTime * SceneMove.MoveSpeed, Space.Self);
    }
    void OnTriggerEnter(Collider other)
    {
        //地图通过start和end节点进行循环
        if (other.transform.name == "EndPonit")
        {
            string str = transform.name;
            switch (str)
            {
                // The new local z is the other segment's minus 170.5. Segment names other than
                // these three are left in place.
                case "sui_dao01Prefab": Pos = SceneMove.TunnelPrefab03.transform.localPosition; Pos.z -= 170.5f; transform.localPosition =  Pos;  break;
                case "sui_dao02Prefab": Pos = SceneMove.TunnelPrefab01.transform.localPosition; Pos.z -= 170.5f; transform.localPosition =  Pos;  break;
                case "sui_dao03Prefab": Pos = SceneMove.TunnelPrefab02.transform.localPosition; Pos.z -= 170.5f; transform.localPosition =  Pos;  break;
                default: break;
            }
        }
    }
}
