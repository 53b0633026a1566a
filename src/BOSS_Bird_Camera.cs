using UnityEngine;

/// <summary>
/// Keeps the boss camera aimed every frame at the boss's "bossbip" object.
/// </summary>
public class BOSS_Bird_Camera : MonoBehaviour {

    private GameObject BOSS;
    private GameObject bosstip;
	// Use this for initialization
	void Start () 
    {
        // Needs an object tagged "BOSS" carrying BOSS_Bird_Animator.
        BOSS = GameObject.FindGameObjectWithTag("BOSS");
        bosstip = BOSS.GetComponent<BOSS_Bird_Animator>().bossbip;
	}
	
	// Update is called once per frame
	void Update () 
    {
        transform.LookAt(bosstip.transform.position);
	}
}
