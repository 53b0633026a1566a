/*
 * Each LateUpdate places this camera at looKtarget's position plus offsets along fps_camere's
 * forward, up and right axes. Awake starts it 5 units to the left of target, and LateUpdate does
 * nothing while target is unset. In the gl.isFPS branch, this transform and fps_camere are first
 * turned to match looKtarget's forward.
 */
using UnityEngine;  
  
public class cameraFollowPlayer : MonoBehaviour  
{
    public Transform target;    //玩家 
    public Transform looKtarget;
    public float height = 0.6f; 
    public float distance = 1.0f;  
    public float rotationDamping = 3.0f;  
    public float heightDamping = 1.0f;  
    bool g_isRot1;

    public Transform fps_camere;
    int i;
    bool isRotate;
    public float offexX;
    public float offexY;
    public float offexZ;

    void Awake()
    {
        transform.position = target.position - target.transform.right * 5;   
    }

   
    void LateUpdate ()  
    {  
        if (!target)
            return;
        
        if (gl.isFPS)
        {
            transform.forward = looKtarget.forward;
            fps_camere.forward = looKtarget.forward;
            // offexX, offexY and offexZ run along forward, up and right respectively, so offexX of
            // -2 puts the camera 2 units behind looKtarget.
            transform.position = looKtarget.position + fps_camere.forward * offexX + fps_camere.up * offexY + fps_camere.right * offexZ;
            return;
        }

        isRotate = false;
        g_isRot1 = gl.isShootMod;

        float wantedRotationAngle = target.eulerAngles.y;  
        float wantedRotationAngleXX = target.eulerAngles.x - 10;
        float wantedHeight = target.position.y + height;  

        float currentRotationAngle = transform.eulerAngles.y;  
        float currentRotationAngleXX = transform.eulerAngles.x;  
        float currentHeight = transform.position.y;

        currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);  
      
        int off = -1;


        // Outside the FPS branch only the position is set here, using fps_camere's current axes,
        // and the camera's facing is left as is.
        transform.position = looKtarget.position + fps_camere.forward * offexX + fps_camere.up * offexY + fps_camere.right * offexZ;
    }  
} 
