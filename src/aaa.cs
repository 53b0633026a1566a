/*
 * Drives a camera around a target. Start places it at distance in front of the target and starts a
 * coroutine that runs once per frame. The coroutine first orbits the target at RSpeed until the
 * yaw has turned startAngle degrees from where it began. After that, it holds the camera behind
 * the target along its own yaw, with the height eased toward target height plus height. goWith can
 * reposition the camera sideways on demand.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class aaa : MonoBehaviour
{
    public float distance = 10.0f;
    public float height = 20.0f;
    public Transform target;
    private float heightDamping = 2.0f;
    float realTimeSinceStartup;
    float startAngle = 20f;
    float starttime = 0.1f;
	float everytime;
    bool start;
    bool start1 = false;
    public MotionBlur mb;
    public float RSpeed = 10f;
    public void stopFollow()
    {
        start = true;
    }
	public void goWith()
	{
        float rotatoin = transform.eulerAngles.y;
        float height = transform.position.y;
        Quaternion newRotation = Quaternion.Euler(0, rotatoin, 0);
        // Subtracting the left vector puts the camera distance units to the right of the target in
        // its own yaw frame, at its current height.
        Vector3 pos = target.position - (newRotation * Vector3.left * distance);
        transform.position = new Vector3(pos.x, height, pos.z);

    }
    public void Start()
    {
        float rotatoin = transform.position.y;
        // Keeps the camera's own height; target must already be set here.
        Vector3 pos = target.position + (Vector3.forward * distance);
        transform.position = new Vector3(pos.x, rotatoin, pos.z);
        StartCoroutine(rotae());
    }
    IEnumerator rotae()
    {
        realTimeSinceStartup = Time.realtimeSinceStartup;
        float startYrotatoin = transform.eulerAngles.y;

        while (true)
        {
            // While target is null the loop idles without moving the camera.
            if (target)
            {
                everytime += 0.1f;
                realTimeSinceStartup = Time.realtimeSinceStartup;
                // Holds the camera's y position, eased toward target height plus height.
                float wantedYRotation = transform.position.y;
                float currentHeight = target.position.y + height;
                // The factor is 2 × 30 × deltaTime, which is 1 at 60 frames a second, so the
                // height snaps there in one frame.
                wantedYRotation = Mathf.Lerp(wantedYRotation, currentHeight, heightDamping * RealTime.deltaTime * 30f);
                float wantedRotationAngle = transform.eulerAngles.y;
                Quaternion currentBackY = Quaternion.Euler(0, wantedRotationAngle, 0);
                if (!start1)
                {
                    // Orbit phase: with RSpeed 10 a turn of startAngle 20 degrees takes about 2
                    // seconds, then following starts.
                    if (Mathf.DeltaAngle(startYrotatoin, transform.eulerAngles.y) < startAngle && transform.eulerAngles.y - startYrotatoin < 180f)
                    {
                        transform.RotateAround(target.position, Vector3.up, RSpeed * RealTime.deltaTime);
                    }
                    else
                    {
                        start1 = true;
                    }
                }
                else
                {
                    // Follow phase: the camera sits distance units behind the target along its own
                    // current yaw.
                    Vector3 pos = target.position - (currentBackY * Vector3.forward * distance);
                    transform.position = new Vector3(pos.x, wantedYRotation, pos.z);
                }
                transform.LookAt(target);
            }
            yield return 0;
        }
    }

}
