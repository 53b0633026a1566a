/*
 * Boss weapon built on AIGun. Awake prepares a ShootInfo carrying the gun's damage and finds the
 * player body and the AI's aim point. Two spawn methods either fire a rocket at the player body or
 * throw a prefab at the player's current hide point.
 */
using UnityEngine;

public class BOSSAIGun : AIGun
{

    //手雷相关

   public GameObject muzzleFlashFront;
   public GameObject m_Projectile;
   public GameObject m_Frag;
   public GameObject m_Sos;
    public GameObject[] muzzleFlarshFrontArray;

    public Transform player;
    init ma;
    Vector3 tagerPosition = Vector3.zero;

    void Awake()
    {
        // AIGun's Awake runs before the ShootInfo is built from shooter and ShootDamage.
        base.Awake();
        m_st_ShootInfo = new ShootInfo();
        m_st_ShootInfo.to = shooter;
        m_st_ShootInfo.ShootDamage = ShootDamage;
        m_st_BarrierInfo = new BarrierInfo();
        player = GameObject.FindGameObjectWithTag("PlayerBody").transform;
        // Needs an AILevelBasic on the same object and copies whatever shootingPlayerPos it holds
        // when this Awake runs.
        shootTarget = gameObject.GetComponent<AILevelBasic>().shootingPlayerPos;
    }


    void Start()
    {


    }

    void Update()
    {

    }

    //=================================火箭筒攻击================================
    public void BossShootRecoket()
    {

        // Spawns at the muzzle with the gun's rotation and sends the rocket toward the player
        // body's position at this moment.
        GameObject vc_Projectile = GameObject.Instantiate(m_Projectile, muzzleFlashFront.transform.position, transform.rotation) as GameObject;
        Projectile vv_Projecttile = vc_Projectile.GetComponent<Projectile>();
            vv_Projecttile.Shooter = this.gameObject;
            vv_Projecttile.go(player.position, true);
    }

    //========================扔手雷=====================================
    public void BossthrowFrag()
    {

        // Instantiates the m_Sos prefab, using m_Frag only as the spawn point; the target is
        // looked up on each call from the player's moveTagerPositions at nowHideIndex.
        GameObject vc_Frag = GameObject.Instantiate(m_Sos, m_Frag.transform.position, Quaternion.identity) as GameObject;
        Frag vv_Frag = vc_Frag.GetComponent<Frag>();
        vv_Frag.Shooter = this.gameObject;
        PlayerControl aaaa = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
        tagerPosition = aaaa.moveTagerPositions[aaaa.nowHideIndex].transform.position;
        vv_Frag.go(tagerPosition, tagerPosition);
    }
}
