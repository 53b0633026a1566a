/*
 * Plays the child particle systems and the "Take 001" animation clip by real time since startup,
 * so they keep moving while Time.timeScale is slowed or zero.
 */
using UnityEngine;

public class ParticleIgnoreTime : MonoBehaviour {
    ParticleSystem[] particles;
    private Animation anim;
    private AnimationState state;

	// Use this for initialization
	void Start () {
        particles = gameObject.transform.GetComponentsInChildren<ParticleSystem>(true);

        anim = gameObject.transform.GetComponent<Animation>();
        if (anim != null)
        {
            state = anim["Take 001"]; 
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (particles != null)
        {
            for (int i = 0; i < particles.Length; i++)
            {
                if (particles[i] != null)
                {
                    // Each frame this restarts the system, children included, and simulates it up
                    // to the total real time since startup.
                    particles[i].Simulate(Time.realtimeSinceStartup, true);
                }
            }
        }

        if (anim != null)
        {
            // Wraps real time into the clip's length to loop it; when an Animation is present, it
            // must hold a clip named "Take 001".
            float time = Time.realtimeSinceStartup % state.length;
            state.time = time;
            anim.Sample();
        }
	}
}
