/*
 * Toggles the required Light every frame from a coroutine; when the _time countdown from time
 * reaches zero, it resets and toggles once more in the same frame.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Light))]
public class WFX_LightFlicker : MonoBehaviour
{	
	float _time;
	public float time = 0.05f; //flickering rate
	
	void Start()
	{
		_time = time;
		
		StartCoroutine("Flicker");
	}
	
	//flicker simulation
	IEnumerator Flicker()
	{
		while(true)
		{			
			light.enabled = !light.enabled; 
			
			if (_time <= 0)
			{
				_time = time;
				continue;
			}
						
			_time -= Time.deltaTime;
			yield return null;
		}
	}
}
