using UnityEngine;

public class controlFire : MonoBehaviour {
	
	public GameObject centerFire;
	// Use this for initialization
	void Start () {
	}	
	
	float nowWaitTime;
	
	// Update is called once per frame
	void Update () {
		// The counter gains 3 per second and its whole-number parity toggles the flash, about
		// every third of a second.
		nowWaitTime+=Time.deltaTime*3;
		if((int)nowWaitTime%2==0)
		{
			centerFire.renderer.enabled=true;
		}
		else
		{
			centerFire.renderer.enabled=false;
		}
	}
}
