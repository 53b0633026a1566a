/*
 * Moves this camera over MoveTime seconds to a fixed offset from the BOSS-tagged object, aiming
 * 2.6 units above it on each tween step. When the move completes, RunEnd sets the gl flags.
 */
using UnityEngine;
using System.Collections;

public class SlowCameraBOSS : MonoBehaviour {

    public float MoveTime = 3.0f;
    public GameObject LookPos;
  
	// Use this for initialization
	void Start () {
        // With no BOSS-tagged object, LookPos keeps its Inspector value.
        if (GameObject.FindGameObjectWithTag("BOSS"))
        {
        LookPos = GameObject.FindGameObjectWithTag("BOSS");
        }

        CameraSlowMove();
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void CameraSlowMove()
    {
        Hashtable table = new Hashtable();

        table.Add("easeType", iTween.EaseType.easeOutSine);
        table.Add("Time", MoveTime);
        Vector3 Pos = LookPos.transform.position;
        // The end point is in world axes, 9.2 units toward negative x and 1.9 up from the target,
        // regardless of which way the target faces.
        Pos += new Vector3(-9.2f, 1.9f, 0f);
        table.Add("Position", Pos);
        table.Add("oncomplete", "RunEnd");
        table.Add("onupdate", "Endupdate");
        iTween.MoveTo(gameObject, table);
    }

    public void RunEnd()
    {
        gl.IsCameraInit = true;
        gl.AdvState = 6;
    }

    public void Endupdate()
    {
        transform.LookAt(LookPos.transform.position + Vector3.up * 2.6f);
    }

}
