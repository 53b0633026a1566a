using UnityEngine;

public class ManyouCamera : MonoBehaviour {


    Animator canim;
	// Use this for initialization
	void Start () {
        canim = transform.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
	    
	}


    /// <summary>
    /// Called by the camera's animation at its end. The Animator is stopped before Destroy so it
    /// does not drive the object in the same frame.
    /// </summary>
    void CameraMoveEndEvent()
    {
        canim.enabled = false;

        Destroy(gameObject);
    }
}
