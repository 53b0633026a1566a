/*
 * Turns an object about its Y axis. Horizontal drags turn target, or this object when target is
 * null. Between drags, Update advances this object's yaw by 0.2 degrees a frame and pins X and Z
 * to their starting angles. OnDragEnd reloads the accumulated yaw from this object's current
 * angle.
 */
using UnityEngine;

public class DragChater : MonoBehaviour {

    public Transform target;
    bool isDraging = false;
    float yRota = 0;
    Transform mTransform;
    Vector3 InitRota;
    public float speed = 1;
    public float RoatoSpeed = 1;

    void Start () {
        mTransform = transform;
        InitRota = transform.localRotation.eulerAngles;
    }

    void OnDrag(Vector2 wheel)
    {
        isDraging = true;
        UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;

       
        if (target != null)
        {
            // Premultiplying applies the turn about the parent's Y axis; a drag with x = 20 at
            // speed 1 turns by -10 degrees.
            target.localRotation = Quaternion.Euler(0, -0.5f * wheel.x * speed, 0) * target.localRotation;
        }
        else
        {
            mTransform.localRotation = Quaternion.Euler(0, -0.5f * wheel.x * speed, 0) * mTransform.localRotation;
        }
    }

    void OnDragEnd()
    {
        isDraging = false;
        yRota = mTransform.localRotation.eulerAngles.y;
    }

    void Update()
    {
            yRota += 0.2f;
            if (!isDraging)
            {
                 // The saved Z euler angle is kept as the Z value here.
                 mTransform.localRotation = Quaternion.Euler(InitRota.x, yRota, InitRota.z);
            }
        
    }
}
