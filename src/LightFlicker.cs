using UnityEngine;

public class LightFlicker : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	
		// The position offsets the phase so nearby lights do not flicker in step.
		float val = Mathf.Sin(transform.position.x + 15.58213f*Time.time)+Mathf.Sin(transform.position.y+ 6.4624f*Time.time);
		
		// Two sines sum to -2..2; scaling and shifting gives 0..1, so intensity stays within
		// 1.5..1.85.
		val = val*0.25f;
		val = val+0.5f;
		
		light.intensity=1.5f+0.35f*val;
	
	}
}
