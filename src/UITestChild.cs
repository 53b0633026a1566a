/*
 * Holds only a public index; Start and Update do nothing.
 */
using UnityEngine;

public class UITestChild : MonoBehaviour {
  
    public int index;
	void Start () {
	
	}
	
	void Update () {
       
	}

    
}
