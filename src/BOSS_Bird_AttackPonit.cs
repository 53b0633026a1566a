using UnityEngine;

/// <summary>
/// Per-point settings for which attacks to use and their timings; read elsewhere.
/// </summary>
public class BOSS_Bird_AttackPonit : MonoBehaviour 
{

    public bool IsGunAttack;
    public bool IsRocketAttack;
    public bool IsTailAttack;
    public bool IsLaserAttack0;
    public bool IsLaserAttack1;

    public float GunAttackTime;
    public float DelayAttack;
    public float AttackedDelay;


	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
