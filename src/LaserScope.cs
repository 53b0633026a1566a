/*
 * Animates a laser sight on a LineRenderer and, when aimed, swings its transform toward a player
 * target. Update scrolls and pulses the beam texture. It then ray casts along the forward axis to
 * set the beam length and place the pointer at the hit point, and while aiming it calls
 * findPlayerAndStop. aim() starts a two-second sweep around the player; after that the laser locks
 * on and findShootTarget reports true. A coroutine slowly varies the scroll speed and the minimum
 * width.
 */
using UnityEngine;
using System.Collections;

public class LaserScope : MonoBehaviour
{
 
    public GameObject pointer;

    void Start()
    {
        laser = gameObject.GetComponent<LineRenderer>();
        beginTime1 = 0;
        StartCoroutine(ChoseNewAnimationTarget());
    }

    public IEnumerator ChoseNewAnimationTarget()
    {
        while (true)
        {
            // Blends 90% of the old speedLaser with 10% of a random 0.5 to 1.5, so the speed
            // drifts around 1.
            speedLaser = speedLaser * 0.9f + Random.Range(0.5f, 1.5f) * 0.1f;
            yield return null;
            // Raises minWidth by 0.0001 to 0.0004 per cycle. The wait that follows lasts 0.2 to
            // 2.2 seconds.
            minWidth = minWidth + Random.Range(0.01f, 0.04f) * 0.01f;
            yield return new WaitForSeconds(1 + Random.value * 2 - 0.8f);
        }
    }

    public bool findShootTarget() {
        return stopShoot;
    }

    private void findPlayerAndStop() {
        if (player != null)
        {
            if (!stop)
            {
                // beginTime is set by aim, so this branch runs once two seconds have passed since
                // aiming. It marks the lock, and the else branch below then faces the player and
                // turns off further searching.
                if (Time.time - beginTime > 2)
                {
                    stopShoot = true;
                    stop = true;
                    beginTime = Time.time;
                }
                else
                {
                    stopShoot = false;
                    // Each frame the laser aims straight at the player, then turns 0 to 1 degree
                    // about world up in the direction of dirChagen. turnTime sums these angles and
                    // flips the direction once it passes 10, which gives a side-to-side sweep.
                    float angle = Random.Range(0.0f, 1.0f);
                    transform.LookAt(player);
                    transform.RotateAround(transform.position, Vector3.up, angle * dirChagen);
                    if (turnTime > 10)
                    {
                        turnTime = 0;
                        dirChagen *= -1;
                    }
                    else
                    {
                        turnTime += angle;
                    }
                }
            }
            else {
                stopShoot = true;
                transform.LookAt(player);
                enable = false;
            }
        }
    }

    public void aim() {
        beginTime = Time.time;
        stop = false;
        enable = true;
    }

    public float scrollSpeed = 0.5f;
    public float pulseSpeed = 1.5f;
    public float noiseSize = 1f;
    public float maxWidth = 1.0f;
    public float minWidth = 0.2f;
    public float DefaultDisance = 200;

    float orgOffset;
    float speedLaser = 1;
    int dir = -1;

    public float MaintexTilling = 0.3f;
    public float LineWidthPar = 0.4f;
    public float LineLenScale = 0.3f;


    void changLength(float forwardSize) {
        float oldZ = transform.GetComponent<MeshFilter>().mesh.bounds.size.z;
        Vector3 forword = transform.localScale;
        transform.localScale = new Vector3(forword.x, forword.y, forwardSize / oldZ);
    }

    void Update()
    {
        orgOffset += Time.deltaTime  * speedLaser * scrollSpeed;
        GetComponent<Renderer>().material.mainTextureOffset = new Vector2(orgOffset, 0);

        // PingPong runs from 0 to LineWidthPar. The floor minWidth and the scale maxWidth then
        // give the width; with the defaults, a value of 0.1 becomes 0.2.
        float boilPosition = Mathf.PingPong(Time.time * pulseSpeed, LineWidthPar);
        boilPosition = Mathf.Max(minWidth, boilPosition)* maxWidth;

        laser.SetWidth(boilPosition, boilPosition);      
        
        if (enable)
        {
            findPlayerAndStop();
        }
        
        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.forward, out hit))
        {
            //判断是否打中物体
            if (hit.transform)
            {
                // The beam length is the hit distance scaled by LineLenScale. The texture tiling
                // grows in proportion to the same distance, so the texture density stays the same
                // whatever the length.
                laser.SetPosition(1, hit.distance * Vector3.forward * LineLenScale);//LineScale 调整线细分用
                Vector2 forwd = GetComponent<Renderer>().material.mainTextureScale;
                forwd.x = MaintexTilling * hit.distance;
                GetComponent<Renderer>().material.mainTextureScale = forwd;
                
                float x = (Mathf.Cos(Time.time)) * 0.5f + 1.0f;
                float y = (Mathf.Sin(Time.time)) * 0.5f + 1.0f;
               
               
                if (pointer)
                {
                    pointer.GetComponent<Renderer>().enabled = true;
                    // Moving the pointer 1% of the way back toward the laser keeps it just off the
                    // surface. It faces the hit normal, then its x rotation is forced to 90
                    // degrees.
                    pointer.transform.position = hit.point + (transform.position - hit.point) * 0.01f;
                    pointer.transform.rotation = Quaternion.LookRotation(hit.normal, transform.up);
                    Vector3 angle = pointer.transform.eulerAngles;
                    angle.x = 90;
                    pointer.transform.eulerAngles = angle;
                }
            }
        }
        else
        {
            if (pointer)
            {
                pointer.GetComponent<Renderer>().enabled = false;
            }
            // With no hit, the beam is drawn at DefaultDisance and the noise texture is rescaled
            // to that length.
            laser.SetPosition(1, Vector3.forward * DefaultDisance);
            Vector2 forwd = GetComponent<Renderer>().material.mainTextureScale;
            forwd.x = MaintexTilling * DefaultDisance;
            GetComponent<Renderer>().material.mainTextureScale = forwd;
            GetComponent<Renderer>().material.SetTextureScale("_NoiseTex", new Vector2(0.1f * DefaultDisance * noiseSize, noiseSize));
        }
    }
    private LineRenderer laser;
    private float beginTime;
    public Transform player;
    private bool enable;
    private float turnTime;
    private float beginTime1;
    private bool stop;
    private bool stopShoot;
    private int dirChagen = -1;
}
