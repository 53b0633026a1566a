/*
 * Homing rocket that steers toward targetpoint while on is set and explodes on touching Ground or
 * a shuinidun object. Explosion damage comes from an overlap sphere of radius boobRadius, and
 * OnHit goes once to each root that owns a PlayerBody collider. AdjustDemageValue works out a
 * figure by target type: players get 55% of the maximum blood, and AI characters get a share of
 * their HP spread by speed and a random factor.
 */
using UnityEngine;
using System.Collections.Generic;

public class BOSS_Bird_Rocket : MonoBehaviour {

    public float Speed = 0f;
    public float seekRate = 0f;

    private Vector3 targetPos;
    public GameObject targetpoint;

    public GameObject ExplodPrefab;
    public bool on;

    public float boobRadius = 5;
    public float DemageValue;
   
    public bool showEffect;

    public GameObject Shooter;
    private ShootInfo shootInfo;
	// Use this for initialization
	void Start () 
    {
        // Unparenting keeps the rocket's flight apart from the launcher's later movement.
        transform.parent = null;
        shootInfo = new ShootInfo();
	}
	
	// Update is called once per frame
    void Update()
    {
        if (on)
        {
            // Velocity is reset each frame along the current facing, so rotating the transform is
            // what steers the rocket.
            rigidbody.velocity = transform.forward * Speed;

            Quaternion targetRotation = Quaternion.LookRotation(targetpoint.transform.position - transform.position);

            // With seekRate 2 and a 0.02 s frame, the rocket turns 4% of the remaining angle each
            // frame.
            transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * seekRate);

        }
    }

	void OnCollisionEnter(Collision col)
	{
        if (col.transform.CompareTag("Ground") || col.transform.CompareTag("shuinidun"))
		{
            if (showEffect)
            {
                GameObject.Instantiate(ExplodPrefab, transform.position, Quaternion.identity);
                // The flag lets only one explosion prefab spawn.
                showEffect = false;
            }


            ExplodHit();
            Destroy(gameObject);
		}
	}

    private void ExplodHit()
    {
        // Every collider tagged "PlayerBody" within boobRadius is hit, with each target root
        // hit at most once.
        Collider[] cols = Physics.OverlapSphere(transform.position, boobRadius);
        shootInfo.mKind = ATKKind.AIRoleBoss;
        // Several colliders can share one root; Add returns false on a repeat, so each root is hit
        // once.
        HashSet<Transform> hitRoots = new HashSet<Transform>();

        foreach (Collider col in cols)
        {
            if (col.tag.Equals("PlayerBody") && hitRoots.Add(col.transform.root))
            {

                AdjustDemageValue(col, shootInfo);

                shootInfo.Damage = DemageValue;

                shootInfo.Shooter = Shooter;

                // Roots without an OnHit receiver are skipped without error.
                col.transform.root.SendMessage("OnHit", shootInfo, SendMessageOptions.DontRequireReceiver);
            }
        }


    }

    void AdjustDemageValue(Collider col,ShootInfo shootInfo)
    {
        PlayerControl controlObj = col.transform.root.GetComponent<PlayerControl>();

        if (controlObj != null)
        {
            float bloodTemp = PlayerDataManager.Instab.MaxBlood;
            shootInfo.Damage = bloodTemp * 0.55f;
        }

        // A root with both components ends with the AI figure, because this check runs second.
        AILevelBasic obj = col.transform.root.GetComponent<AILevelBasic>();

        if (obj != null && obj.my_data != null)
        {
            float sum = obj.my_data.HP;

            float adjust;

            if (obj.AIKind == 10)
            {
                adjust = 0.1f;
            }
            else
            {
                adjust = 0.75f;
            }

            float demage = adjust;
            shootInfo.Damage = sum * demage;

            float zhankai = shootInfo.Damage * obj.my_data.Speed * 0.01f * UnityEngine.Random.Range(-5, 5);

            // Example: HP 200 with AIKind not 10 gives 150; Speed 10 and a Random.Range result of
            // 2 (the integer overload, -5 to 4) make zhankai 150*0.1*2 = 30, so the result is
            // (int)(150*0.9+30) = 165.
            shootInfo.Damage = (int)(shootInfo.Damage * (1 - obj.my_data.Speed * 0.01f) + zhankai);
        }
    }
}
