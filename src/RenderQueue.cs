/*
 * Forces the renderer's shared material onto a fixed render queue, 3100 by default, either every
 * frame or just once in play mode when runOnlyOnce is set.
 */
using UnityEngine;

public class RenderQueue : MonoBehaviour 
{
    public int renderQueue = 3100;
    public bool runOnlyOnce = false;

    public RenderQueue()
    {

    }

	void Start () 
    {
        // Calling Update here applies the queue before the first frame; with runOnlyOnce this call
        // also disables the component.
        Update();		
	}
	
	
	void Update () 
    {
        // Changing sharedMaterial affects every object that uses the same material.
        if (renderer != null && renderer.sharedMaterial != null)
            renderer.sharedMaterial.renderQueue = renderQueue;

        if (runOnlyOnce && Application.isPlaying)
            enabled = false;       
	}
}
