using UnityEngine;

public class UI_Adjustor : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Fixes this camera to a 1280:768 (5:3) aspect on every screen.
        this.transform.camera.aspect = 1280.0f / 768.0f;
	}
	

}
