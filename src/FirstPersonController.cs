/*
 * Empty Unity component; its explicit constructor does nothing.
 */
using UnityEngine;
public class FirstPersonController : MonoBehaviour {
	
	public FirstPersonController()
	{

	}


}
