/*
 * On start this camera eases toward LookPos over movetime seconds using iTween, facing LookPos. On
 * each tween step, once it is within 4 units, it stops the tween, restores timeScale to 1, sets
 * the gl flags and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class SlowCamera : MonoBehaviour {

    public GameObject LookPos;

    public float movetime = 2.0f;

	// Use this for initialization
	void Start () {
        CameraSlowMove();
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void CameraSlowMove()
    {
        Hashtable table = new Hashtable();

        table.Add("easeType", iTween.EaseType.easeOutCubic);
        table.Add("Time", movetime);
        table.Add("looktarget", LookPos.transform.position);
        table.Add("loopType", "none");
        table.Add("Position", LookPos.transform.position);
        table.Add("oncomplete", "RunEnd");
        table.Add("onupdate", "Endupdate");
        iTween.MoveTo(gameObject, table);
    }

    public void RunEnd()
    {
    }
    public void Endupdate()
    {
        glFuncion.ClearShootState();
        // The end state is applied as soon as the camera is within 4 units, which can be before
        // the ease finishes. ClearShootState runs on every step until then.
        if (Vector3.Distance(transform.position, LookPos.gameObject.transform.position) <= 4.0f)
        {
            //相机镜头删除，显示UI界面
            gl.IsCameraInit = true;
            iTween.Stop(transform.gameObject);
            Time.timeScale = 1f; 

            gl.AdvState = -1;
            gl.iState = 3;

            Destroy(gameObject);
        }

    }
}
