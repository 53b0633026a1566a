/*
 * Advances the attached particle system by hand each frame using real elapsed time, so it keeps
 * moving even when game time is scaled or paused.
 */
using UnityEngine;

public class ParticaleAnimator : MonoBehaviour
{
    double time;
    ParticleSystem particle;

    public ParticaleAnimator()
    {

    }

    void Awake()
    {
        particle = GetComponent<ParticleSystem>();	
    }
	
	void Start ()
    {
        time = Time.realtimeSinceStartup;
	}
	
	
	void Update ()
    {
        float dt = (Time.realtimeSinceStartup - (float)time);
        // restart is false, so each call continues from the current state instead of starting
        // over.
        particle.Simulate(dt, true, false);
        time = Time.realtimeSinceStartup;
	}
}
