/*
 * Moves the camera transform in two ways. One is a one-off iTween LookFrom shake, built from a
 * hashtable that Start fills. The other is a small random drift of local position that runs on
 * each call to Noise. isShakeFinish is true while a one-off shake is running: cameraShake sets it,
 * and onceShakeCallback clears it when iTween completes. Noise does nothing while the flag is set,
 * so the drift pauses during a shake. reboot clears both flags and records in isReboot whether a
 * shake was cut short.
 */
using UnityEngine;
using System.Collections;

public class Shake : MonoBehaviour
{
    /// <summary>
    /// 镜头摇晃节奏（快慢）
    /// </summary>
    public float speed = 0;
    public bool isShake = false;
    private float AnimT;
    private float AnimTime = -0.1f;
    private float Horizontal;
    private float Vertica1;
    private Quaternion originalRotation;
    public bool isNoise = true;
    public float noisedeltaX;
    public float noisedeltaY;

    //呼吸抖动幅度 0.1
    public float breathHolderVal = 0.1f;
    //噪声抖动最大速度
    public float nosieMaxSpeed = 0.01f;
    //噪声抖动最大幅度
    public float nosieMaxRange;

    //单次抖动半径，越大抖动频幅越大 
    public float OnceshakeRange = 1.2f;
    //单次抖动时间 
    private float OnceshakeTime = 0.5f;
    
    private Quaternion noisedTransform;
    public bool isShakeFinish = false;
    Hashtable ht;
    
    

    public int heartIndex = 1;
    private Vector3 oncelookTarget;
    
    void Start()
    {
        ht = new Hashtable();
        oncelookTarget = new Vector3(0, 0, 0);

        //设置初始化抖动参数表
        oncelookTarget = transform.forward + Vector3.up;
        // The table holds the LookFrom settings: 0.5 s duration, an easeOutSine curve, and
        // onceShakeCallback as the completion message. Start must run before cameraShake, because
        // cameraShake edits this table.
        ht.Add("time", OnceshakeTime);
        ht.Add("axis", "x");
        ht.Add("easeType", iTween.EaseType.easeOutSine);

        
        ht.Add("looktarget", oncelookTarget);
        ht.Add("oncomplete", "onceShakeCallback");
    }

    /// <summary>
    ///单次抖动终止回调，可在外部做一些end轮询
    /// </summary>
    void onceShakeCallback()
    {
        isShake = false;
        isShakeFinish = false;
    }

    /// <summary>
    /// 抖动重启
    /// </summary>
    public bool isReboot = false;
    public void reboot ()
    {
        // isReboot is set only if a shake was in progress; reboot itself never clears it.
        if (isShakeFinish)
        {
            isReboot = true;
        }
        isShakeFinish = false;
        isShake = false;
    }
    public void cameraShake()
    {
        if (isShakeFinish == false)
        {
            //第一次从上面开始
            isShake = true;
            AnimT = AnimTime;

            if (isShake )
            {
                isShakeFinish = true;
                // The look target is a world point above the origin at the camera's height plus
                // OnceshakeRange. For example, y 1.5 with a range of 1.2 gives (0, 2.7, 0).
                oncelookTarget = new Vector3(0, transform.position.y + OnceshakeRange, 0);
                // Hashtable.Add throws on a key that already exists, so the old target is removed
                // first.
                ht.Remove("looktarget");
                ht.Add("looktarget", oncelookTarget);
                iTween.LookFrom(transform.gameObject, ht);
            }
        }
    }
    public void ResetPos()
    {
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.Euler(Vector3.zero);
    }
    static float ClampAngle(float angle, float min, float max)
    {
        if (angle <= -360) angle += 360;
        if (angle >= 360) angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }
    public void Noise()
    {
        if (isShakeFinish == true)
        {
            return;
        }
        // Each call moves the offset 1/100 of the way toward a random target. Example:
        // nosieMaxRange 1, a random value of 0.5, cos 1 and speed 0.01 give a target of 0.001.
        // Starting from 0, the offset becomes 0.00001.
        noisedeltaX +=( ( Mathf.Cos(Time.time) * Random.Range(-nosieMaxRange, nosieMaxRange )/5 * nosieMaxSpeed )- noisedeltaX) /100;
        noisedeltaY +=( ( Mathf.Sin(Time.time) * Random.Range(-nosieMaxRange, nosieMaxRange )/5 * nosieMaxSpeed )- noisedeltaY)/100;
        Vector3 localValue = transform.localPosition;
        float xVal =GetLegalValue( localValue.x + noisedeltaX );
        float yVal =GetLegalValue (localValue.y + noisedeltaY );
        transform.localPosition = new Vector3(xVal, yVal, localValue.z);
    }
    float GetLegalValue(float origin)
    {
        // Keeps each drifted axis within ±0.15 local units, so 0.2 becomes 0.15 and -0.3 becomes
        // -0.15.
        if(origin < -0.15f )
        {
            return -0.15f;
        }
        else if (origin >  0.15f)
        {
            return 0.15f;
        }
        return origin;
    }
    
}
