using UnityEngine;

/// <summary>
/// Set EnDirtAndDust to request one burst at this object's position; Update clears it the same
/// frame, even if no prefab is assigned.
/// </summary>
public class DirtAndDustCtrol : MonoBehaviour
{
	public bool EnDirtAndDust = false;
	public GameObject hitParticles;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	   if(EnDirtAndDust)
		{
			
		if (hitParticles){
                Instantiate(hitParticles, transform.position,Quaternion.identity);
				
				}
				
				EnDirtAndDust = false ;
				}
	}
}
