/*
 * Animates an object every frame: Update runs each effect whose flag is set, spinning about local
 * axes or rescaling it, so several effects can stack.
 */
using UnityEngine;

public class gunfire : MonoBehaviour {
	
	public bool isRoteX;
	public bool isScale;
	public bool isRoteZ;
	public bool isRoteY;
	public bool isRoteYSlow;
	
	Vector3 originalScale;
	public float speed = 300f;
	// Use this for initialization
	void Start () {
		originalScale = transform.localScale;
	}	
	void RoteX(){
		// Turns speed degrees every frame regardless of frame time, e.g. 300 degrees per frame.
		transform.Rotate(Vector3.right*speed ,Space.Self);
	}
	void RoteZ(){
		transform.Rotate(Vector3.forward*speed  ,Space.Self);
	}
	void RoteY(){
		transform.Rotate(Vector3.up*speed  ,Space.Self);
	}
	void Scale(){
		// Scaling from the Start-time size keeps factors from compounding; a scale of 2 becomes
		// 0.4 to 2.4.
		transform.localScale = originalScale*Random.Range(0.2f,1.2f);
	}
	void RoteYSlow(){
		// Turns about local forward at speed degrees per second.
		transform.Rotate(Vector3.forward*Time.deltaTime*speed ,Space.Self);
	}
	
	
	// Update is called once per frame
	void Update () {
		if(isRoteZ)
			RoteZ();
		if(isScale)
			Scale ();
		if(isRoteX)
			RoteX();
		if(isRoteY)
			RoteY();
		if(isRoteYSlow)
			RoteYSlow();
	}
}
