/*
 * Resizes a particle effect and all of its child particle systems by ScaleSize. Awake records each
 * system's original start size into one flat list, adding the length and velocity scales when a
 * ParticleSystemRenderer is present. Start then sets the transform scale and multiplies each saved
 * value by ScaleSize.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScaleParticles : MonoBehaviour
{
    public float ScaleSize = 1.0f;
    List<float> save = new List<float>();

    public ScaleParticles()
    {

    }
    
	void Awake () 
    {
        var systems = gameObject.GetComponentsInChildren<ParticleSystem>();
        
        foreach (ParticleSystem ps in systems)
        {
            save.Add(ps.startSize);
            var r = ps.GetComponent<ParticleSystemRenderer>();
            if (r)
            {
                save.Add(r.lengthScale);
                save.Add(r.velocityScale);
            }
        }
	
	}

    void Start()
    {
        gameObject.transform.localScale = new Vector3(ScaleSize, ScaleSize, ScaleSize);
        int i = 0;

        var systems = gameObject.GetComponentsInChildren<ParticleSystem>();        
        foreach (ParticleSystem ps in systems)
        {
            // The list has no keys, so values are matched only by walking the same systems in the
            // same order with the same renderer test. For example, with ScaleSize 2 a saved start
            // size of 0.5 becomes 1.0, and scaling from the saved originals keeps sizes from
            // compounding.
            ps.startSize = save[i++] * ScaleSize;
            var r = ps.GetComponent<ParticleSystemRenderer>();
            if (r)
            {
                r.lengthScale = save[i++] * ScaleSize;
                r.velocityScale = save[i++] * ScaleSize;
            }
        }
    }
}
