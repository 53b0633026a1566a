/*
 * Caches the Animator and, when its controller has a second layer, gives layer 1 full weight.
 */
using UnityEngine;

public class testLayer : MonoBehaviour
{
	public Animator anim;
	
	void Start()
	{
		anim = this.transform.GetComponent<Animator>();
		if(anim.layerCount >= 2)
		{
			anim.SetLayerWeight(1,1);
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo(0); 
		if(info.IsName("Run"))
		{
		}
	}
}
