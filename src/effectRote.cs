/*
 * Each frame for showTime seconds, shows the renderer at a random 0.5–1.5 scale and a random Z
 * angle, then hides it until isShow is set again.
 */
using UnityEngine;

public class effectRote : MonoBehaviour {

	public  float time = 0;
	public  bool isShow = true;
	public  float showTime = 2.0f;
	
	// Update is called once per frame
	void Update () {
		if(isShow)
		{
			if(time > showTime)
			{
			     time = 0;
				isShow = false;
				transform.renderer.enabled = false;
			}
			else
			{
		         time +=  Time.deltaTime;
				
				
			     transform.localScale = Vector3.one * Random.Range(0.5f,1.5f);
				// The integer Range overload yields whole degrees from 0 to 89.
				transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y,Random.Range(0,90));
				transform.renderer.enabled = true;
			}
		}
		
	}
}
