using UnityEngine;

public class BoobFinish : MonoBehaviour {

    public float deadTime;
	// Use this for initialization
	void Start () {
	
        // Removes the effect after deadTime seconds; 0 destroys it at the end of the frame.
        Destroy(gameObject, deadTime);
	}
	
	
}
