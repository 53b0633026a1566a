/*
 * Drives the first-person player in a cover-based shooter. Each frame, Update turns touch or mouse
 * input into camera or body rotation, eases the camera field of view toward the level's or gun's
 * value, and runs getBtnMessage, which reads and clears one-shot flags on the shared static gl
 * class (scope, shoot, throw, rocket, reload, slide between covers, heal). Animation callbacks
 * such as throwFinish, RocketFinish, ShootCallback and VictoryCallback finish the actions
 * getBtnMessage starts, and isAirPlayEnd and gl.isCanReShoot block new input until they do. Cover
 * points are collected and sorted by x so that moving left or right steps through the array by
 * index. OnHit applies incoming damage, scaled by armor, and sets the death, shake and guide
 * flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerControl : MonoBehaviour
{
   
   /// <summary>
   /// Screen DPI reference; on Android a lower-density screen gets a proportional factor in
   /// baiFenBiDPI, for example 240 dpi gives 240/320 = 0.75.
   /// </summary>
   public int BaseDPI = 320;
   float baiFenBiDPI = 1f;
   public float Speed = 5;
   public GameObject FSCamera;
   float ScreenWithTemp = 800;
   float ScreenHeightTemp = 480;
   float YAxisSens = 0.20f;
   float XAxisSens = 0.20f;
   /// <summary>
   /// Only the length of this array is read, as a guard in Update's scoped FOV branch.
   /// </summary>
   float[] vecterSpeed = new float[] { 41, 53, 59 };
   public float TouchSensitivity = 0.25f;
   public float MoveSensitivity = 45f;
   /// <summary>
   /// Target Euler angles for the look direction; moveCamera adds each drag to it, clamps it, and
   /// slerps the camera or body toward it.
   /// </summary>
   Vector3 cameraTemp;
   bool isChangeFragAng = true;
   float fIntervalTime = 0.02f;
   GameObject playControl;
   Shake shakeCtrl;
   /// <summary>
   /// Cleared when a scoped shot is fired and set again by ShootCallback or sliderFininshCallback.
   /// </summary>
   bool _isShootPlayEnd = true;
   bool isLook = true;
   Transform cameraFollow;
   Vector2 MoveLimitXY;
   Vector2 Pos;
     
   UILabel ceShiText;
   init _init;
   public float fovTemp;
   public PlayerAnimManager CAM;
   public cameraFollowPlayer cmp;
   cameraLongShake longLongControl;
   public GameObject CameraShake;
   public Camera fpsCamera;
   int timeIndex = 0;
   public GunManager GM;
   public GameObject body;
   /// <summary>
   /// Mouse yaw and pitch in degrees, summed over frames by moveCameraPc and applied as absolute
   /// local angles.
   /// </summary>
   float tempy = 0;
   float tempx = 0;
   public GameObject rocket;
   public GameObject frag;
   public GameObject blood;
   public static float viewAimFov = 27;
   /// <summary>
   /// Cover points sorted by descending x in sortMoveTagerPositions; nowHideIndex indexes into this
   /// array.
   /// </summary>
   public GameObject[] moveTagerPositions;
   Vector3 tempPostion;
   public GameObject shooter;
   public int nowHideIndex;
   /// <summary>
   /// Yaw (Left/Right) and pitch (Upt/Down) limits in degrees, used both to clamp cameraTemp and to
   /// scale drag distance into rotation.
   /// </summary>
   public float LeftViewCamp;
   public float RightViewCamp;
   public float UptViewCamp;
   public float DownViewCamp;
   /// <summary>
   /// Index into Input touches of the finger that steers the view; it may be set to a value outside
   /// the touch range, in which case moveCamera does nothing that frame.
   /// </summary>
   public int MoveID = 0;


   Vector2 GuidePointEnd = Vector2.zero;

   #region 准星射线

   public GameObject Circle;
   GameObject player_Frag;
   GameObject player_Rocket;
   public GameObject FragPostion;
   public GameObject RocketPostion;
   /// <summary>
   /// True while a rocket is being fired from an unscoped state; Update then zooms to gun FOV 1
   /// whatever the current gun is.
   /// </summary>
   bool isHideRocket;

   #endregion
   
   #region 特效管理
   /// <summary>
   /// True while a throw or rocket animation is in progress; getBtnMessage then drops most queued
   /// input until throwEndWait, wait or RepickBulletFinish clears it.
   /// </summary>
   private bool isAirPlayEnd; 
   public GameObject rocketFireEffect;
   public PlayerEffect playerEffect;
   public GameObject fuhuoTexiao;
   GameObject fuhuoHelper;
   public GameObject angerTexiao;
   GameObject angerHelper;
   bool isWuJinState;

   /// <summary>
   /// Set between TexXieStart and TexXieOver; OnHit ignores damage while it is true.
   /// </summary>
   bool nowShenpao = false;
   /// <summary>
   /// Debug switch: removes the view clamp in moveCamera and shows the current angles and
   /// sensitivity in OnGUI.
   /// </summary>
   public bool isshowView = false;
   #endregion

   /// <summary>
   /// Last sensitivity multiplier computed in moveCamera, kept only for the OnGUI readout.
   /// </summary>
   float chuizhilijiao;
   BasicPlayerGun mPlayerGun;
   private void Awake()
   {
       FSCamera = GameObject.Find("FPScamra");
       fpsCamera = FSCamera.GetComponent<Camera>();
       _init = GameObject.Find("init").GetComponent<init>();
       playControl = GameObject.FindGameObjectWithTag("Player");   
       cameraTemp = FSCamera.transform.eulerAngles;  
       Screen.lockCursor = true;
       timeIndex = 0;   
       fovTemp = fpsCamera.fieldOfView;     
       gl.isCanReShoot = true;
       // The cover sort also starts the entry run in levels 3 and up; the level with index 16 is
       // skipped here.
       if (Application.loadedLevel != 16) sortMoveTagerPositions();
       // The object persists across scene loads, so refresh has to re-read the scene's init object
       // and cover points after each load.
       DontDestroyOnLoad(transform.gameObject);
       isAirPlayEnd = false;
       longLongControl = CameraShake.GetComponent<cameraLongShake>();
       shakeCtrl = CameraShake.GetComponent<Shake>();
       fuhuoTexiao.SetActive(false);
       // On Android, screens at or above BaseDPI use factor 1 and lower-density screens use
       // dpi/BaseDPI; other platforms use 1.
       if (Application.platform == RuntimePlatform.Android)
       {
           if (Screen.dpi > BaseDPI)
               baiFenBiDPI = 1;
           else
               baiFenBiDPI = Screen.dpi/BaseDPI;
       }
       else
           baiFenBiDPI = 1;
       // These handlers are registered with the EventManager singleton; OnDestroy removes them
       // with the same keys.
       EventManager.GetInstance().addEvent(EventKey.GuideViewRight,new EventManager.EventCallBack(LockView));
       EventManager.GetInstance().addEvent(EventKey.GuideViewBack, new EventManager.EventCallBack(DownToUp));
       EventManager.GetInstance().addEvent(EventKey.PlayShenpaoBegin, new EventManager.EventCallBack(TexXieStart));
       EventManager.GetInstance().addEvent(EventKey.PlayShenpaoEnd,new EventManager.EventCallBack(TexXieOver));
       EventManager.GetInstance().addEvent(EventKey.UpdateTaskPoints,new EventManager.EventCallBack(sortMoveTagerPositions));
   }
   void OnDestroy(){
       EventManager.GetInstance().removeEvent(EventKey.GuideViewRight, new EventManager.EventCallBack(LockView));
       EventManager.GetInstance().removeEvent(EventKey.GuideViewBack,new EventManager.EventCallBack(DownToUp));
       EventManager.GetInstance().removeEvent(EventKey.PlayShenpaoBegin, new EventManager.EventCallBack(TexXieStart));
       EventManager.GetInstance().removeEvent(EventKey.PlayShenpaoEnd,new EventManager.EventCallBack(TexXieOver));
       EventManager.GetInstance().removeEvent(EventKey.UpdateTaskPoints,new EventManager.EventCallBack(sortMoveTagerPositions));
    }
   private void TexXieStart(System.Object a=null,int b=0)
   {
       // Slows time to GuiderCfg.shenpaoScale, closes the scope request and hides the FPS camera
       // until TexXieOver restores timescale 1 and the camera.
       gl.isCloseLong = true;
       nowShenpao = true;
       Time.timeScale = GuiderCfg.shenpaoScale;
       isLook = false;
       FSCamera.SetActive(false);
   }
   private void TexXieOver(System.Object a =null,int b=0)
   {
       Time.timeScale = 1;
       isLook = true;
       FSCamera.SetActive(true);
       nowShenpao = false;
   }
  

   private void LockView(System.Object a=null,int type=0)
   {
        // A type of 1 or more turns free looking back on. A type of 0 turns it off and, if a
        // Transform is passed, aims the camera at a point one unit above it.
        isLook = type >=1;
        if (isLook) return;

        Transform target = (Transform)a;
        if (target == null) return;
        Vector3 tt = target.position;
        FSCamera.transform.LookAt(new Vector3(tt.x,tt.y+1,tt.z));

}
   private void DownToUp(System.Object a = null, int b = 0) {
       // Queues a shot for the next getBtnMessage pass and drops the scope, so Shoot will take its
       // unscoped branch.
       gl.isClickShoot = true;
       gl.isSinperLine = false;
   }


   public void ShowGreenEffect()
   {
       if (playerEffect != null) playerEffect.ShowEffect(new Color(0, 1, 0, 0), 1f);
   }


   public void UIShowInit()
   {
       // Stops any running iTween motion before the body is put back at its local origin, so a
       // tween cannot move it again afterward.
       if (body.GetComponent<iTween>())
           iTween.Stop();
       body.transform.localPosition = Vector3.zero;
       CameraShake.transform.localPosition = Vector3.zero;
       // Turns the main camera to 180 degrees of yaw and puts the animator back to stand idle at
       // normal speed.
       GameObject.FindGameObjectWithTag("MainCamera").transform.rotation = Quaternion.Euler(new Vector3(0,180,0));
       CAM.Anim.speed = 1;
       CAM.ResetAll();
       CAM.ResetAnyStateToStandIdle();
   }
   private void init()
   {
       cameraTemp = FSCamera.transform.eulerAngles;
       Screen.lockCursor = true;
       timeIndex = 0;
       fovTemp = fpsCamera.fieldOfView;
       gl.isCanReShoot = true;
   }

   

   /// <summary>
   /// 切换场景时使用
   /// </summary>
   public void refresh()
   {
       gl.isSinperLine = false;
       Screen.lockCursor = true;
       timeIndex = 0;
       // The FOV is set to 70 directly; Update then eases it toward the new level's value.
       fpsCamera.fieldOfView = 70;
       fovTemp = fpsCamera.fieldOfView;
       gl.isCanReShoot = true;
       CAM.ResetAll();
       cameraTemp = FSCamera.transform.eulerAngles;
       sortMoveTagerPositions();
       GM.refresh();
       glFuncion.Init();
       isAirPlayEnd = false;
       _init = GameObject.Find("init").GetComponent<init>();
   }


   void moveCameraPc()
   {
       // Mouse look is skipped while movement is forbidden or before the game has started.
       if (gl.isForbidMove)
           return;
       if (!gl.startGame)
           return;
       // Mouse X drives yaw and Mouse Y drives pitch (inverted) at 100 degrees per axis unit per
       // second; scoped, the body turns instead of the camera.
       tempy += Input.GetAxis("Mouse X") * 100 * Time.deltaTime;
       tempx += Input.GetAxis("Mouse Y") * 100 * Time.deltaTime;
       if (!gl.isSinperLine)
           FSCamera.transform.localEulerAngles = new Vector3(-1 * tempx, 1 * tempy, 0);
       else
           body.transform.localEulerAngles = new Vector3(-1 * tempx, 1 * tempy, 0);
   }

   Vector2 GetCameraMoveRate(float viewIndex)
   {
       // Drag in pixels becomes a fraction of the screen, which is then scaled by the angular
       // limit range, the axis sensitivity and the gun factor. For example, an 80 px horizontal
       // drag on an 800 px screen with a 60 degree yaw range, 0.2 sensitivity and factor 16 gives
       // 0.1*60*0.2*16 = 19.2 degrees.
       float xerry = (Input.GetTouch(MoveID).deltaPosition.x / Screen.width) * Mathf.Abs(RightViewCamp - LeftViewCamp) * XAxisSens * viewIndex;
       float yerry = (Input.GetTouch(MoveID).deltaPosition.y / Screen.height) * Mathf.Abs(UptViewCamp - DownViewCamp) * YAxisSens * (viewIndex+0.1f);
       // The result is swapped: x holds the pitch change from vertical drag and y the yaw change
       // from horizontal drag, matching Euler x and y.
       return new Vector2(yerry, xerry);
   }

/// <summary>
   /// Unity4.6手机触摸逻辑
   /// </summary>
   void moveCamera()
   {
       if (!isLook) return;

        if (!gl.startGame)
            return;
        // With several touches, the first one on the right quarter of the screen is taken as the
        // fire hand, and the other finger, 1 - i, steers the view. A right-quarter touch at index
        // 2 or higher makes MoveID negative and blocks the check at the range test below.
        if (Input.touchCount > 1)//多点触控
        {
            for (int i = 0; i < Input.touchCount; i++)
            {            
                if (Input.GetTouch(i).position.x > Screen.width * 0.75f)
                {
                    MoveID = 1 - i;
                    break;
                }
            }
        }else if(Input.touchCount == 1)
        {
            // A single touch on the right half that is over an NGUI object is taken as a button
            // press, not a drag.
            if (Input.GetTouch(0).position.x > Screen.width * 0.5f)
            {
                if (UICamera.hoveredObject)
                    return;
            }
        }         
        else
        {
            MoveID = 0;
        }

       // A lone touch whose fingerId is 1 (the first finger lifted while the second stays down)
       // steers with index 0.
       if (Input.touches.Length == 1 && Input.touches[0].fingerId == 1)
       { MoveID = 0; }
       if (MoveID < 0 || MoveID >= Input.touchCount) return;

       if (Input.touchCount >= 1)
       {
           if (Input.GetTouch(MoveID).phase == TouchPhase.Moved)
           {
               CheckShiyeGuider();
               // Default factor 16 is used when not scoped in levels 0 to 2; elsewhere it comes
               // from per-gun sensitivity data. gl.CameraSensitivity/100/0.5 gives 1.0 at a
               // setting of 50 and 2.0 at 100.
               float curr = 16;
               Vector3 cameraAim = cameraTemp;
                float xPix = Screen.width / ScreenWithTemp * YAxisSens;
               float yPix = Screen.height / ScreenHeightTemp * XAxisSens;

               if (gl.isSinperLine)
               {
                   // Gun types 1 and 3 share sensitivity entry 1, and types 2 and 4 share entry 2.
                   if (gl.nowGunType == 1 || gl.nowGunType == 3)
                       curr = SenceDateJSON.GetGunMovSens(1) * (gl.CameraSensitivity / 100.0f / 0.5f);
                   if (gl.nowGunType == 2 || gl.nowGunType == 4)
                       curr = SenceDateJSON.GetGunMovSens(2) * (gl.CameraSensitivity / 100.0f / 0.5f);
               }
               else
               {
                   if (Application.loadedLevel > 2)
                       curr = SenceDateJSON.GetGunMovSens(0) * (gl.CameraSensitivity / 100.0f / 0.5f);
               }
               Vector2 limit = GetCameraMoveRate(curr);
               
               cameraAim.x -= limit.x;
               cameraAim.y += limit.y;
               cameraTemp = cameraAim;
               // Yaw is clamped to Left..Right and pitch to Upt..Down, unless the debug view is
               // on.
               if (!isshowView)
               {
                   cameraTemp.y = Mathf.Clamp(cameraTemp.y, LeftViewCamp, RightViewCamp);
                    cameraTemp.x = Mathf.Clamp(cameraTemp.x, UptViewCamp, DownViewCamp);
               }
               chuizhilijiao = curr;
               // Rotation eases toward the target at 20 per second unscoped (camera) and 10 per
               // second scoped (body), so the scope follows more slowly.
               if (!gl.isSinperLine)
                   FSCamera.transform.rotation = Quaternion.Slerp(FSCamera.transform.rotation, Quaternion.Euler(cameraTemp), Time.deltaTime * 20f);
               else
                   body.transform.rotation = Quaternion.Slerp(body.transform.rotation, Quaternion.Euler(cameraTemp), Time.deltaTime * 10f);



           }
       }
   }


   private void RistrictCamera(Vector3 originRotation,Vector3 cameraAim)
   {
       // Keeps each axis at its original value when the CheckVisiable test for that direction says
       // the move is not allowed, then stores the result as the new look target.
       if (!CheckVisiable.CanMoverLeft() && cameraAim.y < originRotation.y)
           cameraAim.y = originRotation.y;
       if (!CheckVisiable.CanMoverRight() && cameraAim.y > originRotation.y)
           cameraAim.y = originRotation.y;
       if (!CheckVisiable.CanMoverUp() && cameraAim.x < originRotation.x)
           cameraAim.x = originRotation.x;
       if (!CheckVisiable.CanMoverDown() && cameraAim.x > originRotation.x)
           cameraAim.x = originRotation.x;
       cameraTemp = cameraAim;
   }
   void CheckShiyeGuider()
   {
       if (!GuiderManager.isInGuide)
           return;
       // During the guide, the first view drag at step 6 advances it to step 7, fires the two
       // guide events, and gives input back to the UI camera.
       if (GuiderManager.guideStep == 6)
       {
           EventManager.GetInstance().dispath(EventKey.pickGreenBullet, null, 0);
           EventManager.GetInstance().dispath(EventKey.GuideViewLeft, null, 0);
           GuiderManager.guideStep = 7;
           GuiderManager.CleanGuider();
           UICamera.handleInput = true;
       }
   }
   void OnGUI()
   {
       
       if (isshowView)
       {
           GUI.Label(new Rect(180, 45, 1000, 30), "左右视野限制：" + cameraTemp.y);
           GUI.Label(new Rect(180, 65, 1000, 30), "上下视野限制：" + cameraTemp.x);
           GUI.Label(new Rect(180, 315, 1000, 30), "当前灵敏度：" + chuizhilijiao+"   Level:"+_init.LevelIndex);
       }
   }
   void Update()
   {
           // Look input is handled only while gl.moveState is true, by mouse on the Windows
           // control model and by touch otherwise; effects and button flags are handled every
           // frame.
           if (gl.moveState)
           {
               if (gl.isWindowsControlModel)
                   moveCameraPc();
               else
                   moveCamera();
           }
           Fuhuo();
           WujinAngerTexiao();
           getBtnMessage();
           if (gl.isSinperLine)
           {
             
               // Each frame the FOV moves one fifth of the remaining gap toward its target; from
               // 70 toward 27 the first step gives 70 + (27 - 70)/5 = 61.4. Gun FOV data is
               // indexed by level index minus 1.
               if (vecterSpeed.Length > 0 && Application.loadedLevel>2)
               {
                   if (isHideRocket)
                   {
                       fpsCamera.fieldOfView += (SenceDateJSON.getGunFov(1, System.Convert.ToInt32(_init.LevelIndex) - 1) - fpsCamera.camera.fieldOfView) / 5;
                   }
                   else
                   {
                       if (GM.getNowGunType() == 1 || GM.getNowGunType() == 3)
                       {
                           fpsCamera.fieldOfView += (SenceDateJSON.getGunFov(1, System.Convert.ToInt32(_init.LevelIndex) - 1) - fpsCamera.camera.fieldOfView) / 5;
                       }
                       if (GM.getNowGunType() == 2 || GM.getNowGunType() == 4)
                       {
                           fpsCamera.fieldOfView += (SenceDateJSON.getGunFov(2, System.Convert.ToInt32(_init.LevelIndex) - 1) - fpsCamera.camera.fieldOfView) / 5;
                       }
                   }
               }
           }
           else
           {
               // Unscoped FOV comes from the current level's cameraFov entry, again at level index
               // minus 1; levels below 3 keep their FOV.
               if (Application.loadedLevel > 2)
                   fpsCamera.fieldOfView += (SenceDateJSON.SenceDatas[System.Convert.ToInt32(_init.LevelIndex) - 1].cameraFov - fpsCamera.camera.fieldOfView) / 5;
           }
   }
   
   #region 无尽愤怒
   void WujinAngerTexiao()
   {
       // The anger effect is spawned once when gl.isWujinAnger turns on, follows the body with an
       // offset that depends on the scope state, and is destroyed as soon as the flag clears.
       if (gl.isWujinAnger)
       {
           if (!isWuJinState)
           {
               isWuJinState = true;
               angerHelper = Instantiate(angerTexiao, body.transform.position, Quaternion.identity) as GameObject;
               angerHelper.SetActive(true);
               angerHelper.transform.parent = body.transform;
           }
           if (gl.isSinperLine)
           {
               if (angerHelper != null)
               {
                   angerHelper.transform.position = body.transform.position + new Vector3(-0.2f, 1, 0);
               }
           }
           else
           {
               if (angerHelper != null)
               {
                   angerHelper.transform.position = body.transform.position - new Vector3(0.2f, 0, 0);
               }
               angerHelper.transform.rotation = Quaternion.EulerAngles(0, 0, 0);
           }
       }
       else
       {
           isWuJinState = false;
           Destroy(angerHelper);
       }
   }
   #endregion

   #region 复活天赋
   void Fuhuo()
   {
       // A revive request spawns the effect if none exists, parents it to the body, destroys it
       // after 3 seconds, and consumes the flag so it fires once.
       if (gl.isLifeRel)
       {
           if (fuhuoHelper == null)
           {
               fuhuoHelper = Instantiate(fuhuoTexiao, body.transform.position, Quaternion.identity) as GameObject;
           }            
           fuhuoHelper.SetActive(true);
           fuhuoHelper.transform.parent = body.transform;
           Destroy(fuhuoHelper, 3);
           gl.isLifeRel = false;
       }
       // Until it is destroyed, the revive effect is placed one unit above the body when scoped
       // and 0.2 units to the left when not.
       if (gl.isSinperLine)
       {
           if (fuhuoHelper != null)
           {
               fuhuoHelper.transform.position = body.transform.position + new Vector3(0f, 1f, 0);
           }
       }
       else
       {
           if (fuhuoHelper != null)
           {
               fuhuoHelper.transform.position = body.transform.position - new Vector3(0.2f, 0, 0);
           }
       }
   }
   #endregion
   void addBlood()
   {
       ShowGreenEffect();
       GameObject a = Instantiate(blood, body.transform.position, Quaternion.identity) as GameObject;
       // Health goes up by the configured amount and is capped at the maximum; the blood effect is
       // removed after 3 seconds.
       gl.playerBlood += PlayerDataManager.instance.AddBlood;
       if (gl.playerBlood >= gl.playerMaxblood)
           gl.playerBlood = gl.playerMaxblood;
       Destroy(a, 3);
   }
   void openLongShoot()
   {
       // If already scoped, firing starts at once. Otherwise the scope is raised first and the
       // coroutine starts fire after 0.3 seconds, giving the aim animation time to play.
       CAM.Aim(1);
       body.transform.rotation = FSCamera.transform.rotation;
       if (gl.isSinperLine)
           GM.OnStartFire();
       else
       {
           gl.isSinperLine = true;
           StartCoroutine(startFire());
       }
       CAM.IsLongShootStart();
   }
   IEnumerator startFire()
   {
       yield return new WaitForSeconds(0.3f);
       GM.OnStartFire();
   }
   void closeLongShoot()
   {
       CAM.IsLongShootStop();
       GM.OnStopFire();
   }

   public void ShootCallback()
   {
        _isShootPlayEnd = true;
   }
   void Shoot()
   {
       // Scoped, a tap fires and marks the shot as in progress. Unscoped, a tap only raises the
       // scope, and only from the idle animator state; gun type 2 also plays the scope-in sound.
       if (gl.isSinperLine)
       {
           CAM.Shoot(1);
           GM.shoot();
           _isShootPlayEnd = false;
       }
       else if (CAM.stateinfo.IsName("idle"))
       {
           CAM.Aim(1);

           body.transform.rotation = FSCamera.transform.rotation;
           gl.isSinperLine = true;
            if (GM.getNowGunType() == 2)
                if (AudioManger.instance != null)
                    AudioManger.instance.PlayGeneAudio(gameObject, AudioCfg.Gun.SniperScopInReal, false, false, 1, false);
        }
   }

    public void sliderFininshCallback()
    {
        _isShootPlayEnd = true;
        gl.isCanReShoot = true;
    }

   public void throwFinish()
   {
       // Aims the thrown object at whatever the ray from the screen center hits. If no object is
       // being held it stops before re-enabling shooting.
       Vector3 center = FSCamera.camera.ScreenToWorldPoint(new Vector3(Screen.width/2,Screen.height/2,0));
       if (player_Frag == null) return;
       Frag sss = player_Frag.GetComponent<Frag>();
       sss.Shooter = shooter;
       gl.isCanReShoot = true;
       sss.go(getRayObj(center, FSCamera.transform.forward), Vector3.zero);
       GM.hideGun(true);
       // Throw input stays blocked for another 0.3 seconds after the release.
       StartCoroutine(throwEndWait());
   }

    IEnumerator throwEndWait()
    {
        yield return new WaitForSeconds(0.3f);
        isAirPlayEnd = false;
    }

   Vector3 getRayObj(Vector3 pos,Vector3 dir)
   {
       int layer = 1 << 15;
       RaycastHit hit;
       // The ray is cast against every layer except the two named ones, whose bits are inverted
       // out of the mask.
       LayerMask m = 1 << LayerMask.NameToLayer("talkRangerLayer") | 1 << LayerMask.NameToLayer("listhenLayer");
       m.value = ~m.value;
       if (Physics.Raycast(pos, dir, out hit, Mathf.Infinity, m.value)) 
       {
           // A hit tagged Ground leaves the Circle marker 0.1 above the point for 3 seconds; a
           // miss returns Vector3.zero as the target.
           if (hit.collider.tag.CompareTo("Ground") == 0)
           {
               Quaternion qu = Quaternion.Euler(hit.transform.forward.normalized);
               GameObject gameTemp = (GameObject)Instantiate(Circle, (hit.point+Vector3.up*0.1f), hit.transform.rotation);
               Destroy(gameTemp, 3);
           }
           return hit.point;
       }
       return Vector3.zero;
   }
   void throwFlag()
   {
       // Lowering the scope before the throw animation keeps the throw and scope animations apart;
       // gl.isSinperLine is then cleared.
       if (gl.isSinperLine)
       {
           CAM.hide();
       }
       GM.hideGun(false);
       CAM.Throw();
       gl.isSinperLine = false;
   }

   public void RocketFinish()
   {
       // The rocket copies the local pose of RocketPostion under the same parent, rolled 90
       // degrees about z, and is launched at once.
       player_Rocket = GameObject.Instantiate(rocket) as GameObject;
       player_Rocket.transform.parent = RocketPostion.transform.parent;
       player_Rocket.transform.localPosition = RocketPostion.transform.localPosition;
       player_Rocket.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
       shootRocket();
       StartCoroutine(wait());
  }
   IEnumerator wait()
   {
       // After 0.8 seconds of launch animation, the scope, the rocket state and the input locks
       // (isCanReShoot, isAirPlayEnd, isHideRocket) are released together.
       yield return new WaitForSeconds(0.8f);
       if (gl.isSinperLine)
       {
           gl.isSinperLine = false;          
       }
        GM.setRocketState(false);
       gl.isCanReShoot = true;
       isAirPlayEnd = false;
       isHideRocket = false;
   }

   public void RestPlyPos()
   {
       body.transform.rotation = this.FSCamera.transform.rotation;
   }

  void shootRocket()
  {
      Vector3 center = FSCamera.camera.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 0));
      RaycastHit hit;
      LayerMask m = 1 << LayerMask.NameToLayer("talkRangerLayer") | 1 << LayerMask.NameToLayer("listhenLayer");
      m.value = ~m.value;
      // The rocket flies only if the center ray hits something within 100 units; otherwise it is
      // left at its spawn point without the fire effect.
      if (Physics.Raycast(center, FSCamera.gameObject.transform.forward, out hit, 100, m.value)
          ) 
      {
          Instantiate(rocketFireEffect, RocketPostion.transform.position, Quaternion.identity);
          Projectile p = player_Rocket.GetComponent<Projectile>();
          p.Shooter = this.gameObject;
          p.smoke.gameObject.SetActive(true);
          p.transform.position = RocketPostion.transform.position;
          p.go(hit.point, false);
      }
  }

   public void resetPlayerPosition()
   {
       // While scoped, the camera and the follow rig take the body's rotation so the view does not
       // jump when the scope drops.
       if (gl.isSinperLine)
       {
           FSCamera.transform.rotation = body.transform.rotation;
           cmp.transform.rotation = body.transform.rotation;
       }
   }

   public void RepickBulletAinmation()
   {
       // Reloading force-closes long shooting and the scope, so the reload animation starts from
       // the unscoped pose.
       gl.isRepick = true;
       gl.isReLoading = true;
       closeLongShoot();
       gl.CanOpenLong = false;
       gl.isCloseLong = true;
       gl.isOpenLong = false;
       gl.isSinperLine = false;
       CAM.Reload();
       resetPlayerPosition();
       GM.repickFinish();
       gl.isBtnClickRepickKey = false;
   }


    /// <summary>
    /// Index 0 is the cover with the largest x, because of the descending sort; a right move goes to
    /// the next index and a left move to the one before (findTarget). With a single cover, both
    /// directions are blocked.
    /// </summary>
    void disPlayBarrised()
    {
        if (nowHideIndex == 0)
        {
            if (moveTagerPositions.Length == 1)
            {
                gl.CanMoveRight = false;
                gl.CanMoveLeft = false;
            }
            else
            {
                gl.CanMoveRight = true;
                gl.CanMoveLeft = false;
            }
        }
        else if (nowHideIndex == moveTagerPositions.Length - 1)
        {
            gl.CanMoveRight = false;
            gl.CanMoveLeft = true;
        }
        else
        {
            gl.CanMoveLeft = true;
            gl.CanMoveRight = true;
        }
    }

   public void RepickBulletFinish()
   {
       // Called when gl.isCameraEnd is seen in getBtnMessage; it also releases the action lock.
       Debuger.Log("换子弹结束");
       GM.repickFinish();
       isAirPlayEnd = false;
   }

   void clearSomeVar()
   {

       // Drops queued input that arrived while an action was blocking, so it is not replayed when
       // the lock lifts. A pending close-scope request is set to true, not cleared.
       if (gl.isOpenLong)
           gl.isOpenLong = false;
       if (gl.isLeftMove != 0)
           gl.isLeftMove = 0;
       if (gl.isCameraBullet)
           gl.isCameraBullet = false;
       if (gl.isClickShoot)
           gl.isClickShoot = false;
       if (!gl.isCloseLong)
           gl.isCloseLong = true;
       if (gl.CanOpenLong)
           gl.CanOpenLong = false;
   }

   void getBtnMessage()
   {
       // Button flags are polled and consumed here once per frame; the movement permissions are
       // refreshed first from nowHideIndex.
       disPlayBarrised();
       // While a throw or rocket animation runs, only a queued second throw, the rocket launch and
       // the end of the camera bullet are acted on; everything else is discarded.
       if (isAirPlayEnd)
       {
           //如果播放动画
           if (gl.isBthRepickFrag)
           {
               player_Frag.transform.position = FragPostion.transform.position + Vector3.up * 0.1f; //防止飞镖与地面碰撞到后复位
               throwFlag();
               gl.isBthRepickFrag = false;
                GM.setUsingGunState(true);
           }
           if (gl.isLaunchRocket)
           {
               Debuger.Log("发射导弹");
               CAM.Rocket();
               gl.isLaunchRocket = false;
           }
           if (gl.isCameraEnd)
           {
               RepickBulletFinish();
           }
           clearSomeVar();
           if (gl.isBtnClickRepickKey)
           {
               gl.isBtnClickRepickKey = false;
           }
           return;
       }
       // During a slide or other non-interruptible action, most input is discarded. A reload
       // request instead starts a slider reload, unless the magazine is already full.
       if (!gl.isCanReShoot)
       {
           clearSomeVar();
           if (gl.isPickFrag)
               gl.isPickFrag = false;
           if (gl.isCanRocket)
               gl.isCanRocket = false;
           if (gl.isBtnClickRepickKey)
           {
               if (GM.isGunFullBullet())
               {
                   return;
               }
               Debuger.Log("滑动中换枪");
               gl.isRepick = true;
               GM.sliderRepick();
               gl.isBtnClickRepickKey = false;
           }
           return;
       }
       //播放动画
       if (gl.isCameraEnd)
       {
           RepickBulletFinish();
       }
       // Starting a throw lowers the scope and spawns the object at the hand, unless the animator
       // is already waiting to throw, in which case the existing one is re-parented and reused.
       if (gl.isPickFrag)
       {
           if (gl.isSinperLine)
           {
               gl.isSinperLine = false;
               CAM.hide();
           }            
          	GM.setUsingGunState (false);
           if (!CAM.inWaitThrowing())
           {
               player_Frag = Instantiate(frag, FragPostion.transform.position, FragPostion.transform.rotation) as GameObject;
           }
           player_Frag.transform.parent = FragPostion.transform;
           player_Frag.transform.position = FragPostion.transform.position;
           CAM.willThrow();
           isAirPlayEnd = true;
       }
       // Preparing a rocket raises the scope if needed and marks it as rocket-only. The body is
       // turned to the camera unless the animator is already waiting to fire.
       if (gl.isCanRocket)
       {           
           if (!gl.isSinperLine)
           {
               gl.isSinperLine = true;
               isHideRocket = true;
           }
           if (!CAM.inWaitSocket())
           {
               body.transform.rotation = FSCamera.transform.rotation;
           }
           GM.setRocketState(true);
           CAM.willRocket();
           isAirPlayEnd = true;
       }
       if (gl.isOpenLong)
       {
           openLongShoot();
           gl.isOpenLong = false;
       }
       if (gl.isGetBlood)
       {
           addBlood();
           gl.isGetBlood = false;
       }
       if (gl.isCloseLong)
       {
           closeLongShoot();

           gl.isCloseLong = false;
       }
       // A left or right request slides to the neighbouring cover only when findTarget finds one.
       // Shooting is locked until sliderFininshCallback, and the flag is cleared either way; left
       // takes precedence over right in the same frame.
       if (gl.isLeftMove == 1)
       {
           if (findTarget(-1, ref tempPostion))
           {
               gl.isCanReShoot = false;
               resetPlayerPosition();
               gl.isSinperLine = false;
               CAM.hide();
               CAM.Slide(tempPostion);
           }
           gl.isLeftMove = 0;
       }
       else if (gl.isRightMove == 1)
       {
           if (findTarget(1, ref tempPostion))
           {
               gl.isCanReShoot = false;
               resetPlayerPosition();
               gl.isSinperLine = false;
               CAM.hide();
               CAM.Slide(tempPostion);
           }
           gl.isRightMove = 0;
       }
       if (gl.isClickShoot)
       {
           Shoot();
           gl.isClickShoot = false;
       }
       // A reload request with a full magazine is dropped and ends this pass early, so the
       // camera-bullet, game-start and heartbeat checks below wait for the next frame.
       if (gl.isBtnClickRepickKey)
       {
           if (GM.isGunFullBullet())
           {
               gl.isBtnClickRepickKey = false;
               return;
           }
           Debuger.Log("换子弹动作");
           RepickBulletAinmation();
       }

       if (gl.isCameraBullet)
       {
           resetPlayerPosition();
           gl.isSinperLine = false;
           shakeCtrl.ResetPos();
           CAM.hide();
           gl.isCameraBullet = false;
       }
       // On the first pass after the game starts, a 2 second dizziness window begins, during which
       // OnHit ignores hits.
       if (gl.IsGameStart == 0)
       {
           StartCoroutine(waitSecond());
           gl.IsGameStart = 1;
       }  
       CheckPlayerHeartBeat();


   }
   void CheckPlayerHeartBeat()
   {
       // The heartbeat loop plays only below 30 percent health while gl.gunLockmode is 0, and
       // stops at 0 health or when either condition no longer holds.
       if (gl.playerBlood / gl.playerMaxblood >= 0.3f || gl.gunLockmode != 0)
       {
           if (AudioManger.instance != null)
               AudioManger.instance.StopGeneAudio(gameObject);
       }
       else
       {
           if (AudioManger.instance != null)
               AudioManger.instance.PlayGeneAudio(gameObject, AudioCfg.Player.HeartBeat, true, false, 1, false);

           if (gl.playerBlood <= 0)
               if (AudioManger.instance != null)
                   AudioManger.instance.StopGeneAudio(gameObject);
       }
   }


   IEnumerator waitSecond()
   {
       gl.isDizziness = true;
       yield return new WaitForSeconds(2f);
       gl.isDizziness = false;
   }

   float AdjustHurt(float playerHurt)
   {
       // Armor reduces damage by ArmorDefense/20 percent, and a random term adds up to about 5
       // percent of that reduced share. For example, armor 200 gives 0.1, so 100 damage becomes 90
       // plus 0.1 times a value in -5..4 (Unity's integer Range excludes the maximum), truncated
       // to 89 or 90.
       float PlayerDeg = PlayerDataManager.instance.ArmorDefense / 20 * 0.01f;//盾甲值
       float curvePro = playerHurt * PlayerDeg * 0.01f * UnityEngine.Random.Range(-5, 5);//盾抗曲伤比例
       float hurtThree = playerHurt * (1 - PlayerDeg) + curvePro;//盾甲 弯曲 响应修正最终伤害值 = （总伤害值 * (1 -盾甲) 盾甲*修正百分比） + 弯曲系数
       return (int)hurtThree;
   }

   public void OnHit(ShootInfo data)
   {
       // Hits are ignored while running, during victory, during the shenpao sequence, in the
       // dizziness window, and during anger mode.
       if (CAM.stateinfo.IsName("Run") || CAM.stateinfo.IsName("Victory"))
           return;
       if (nowShenpao)
       {
           return;
       }
       if (gl.isDizziness)
       {
           return;
       }
       if (gl.isWujinAnger)
           return;
       float attackValue = 0;
       // Bullet type 5 deals a tenth of max health no matter what the shooter's data says; other
       // types use data.playerLoss.
       if (data.beBulletType == 5)
           attackValue = gl.playerMaxblood / 10;
       else
           attackValue = data.playerLoss;

       attackValue = AdjustHurt(attackValue);

       gl.playerBlood -= attackValue;
       if (gl.playerBlood <= 0)
           gl.playerBlood = 0;

       // A single hit above a tenth of max health is flagged as a big hit.
       float large = gl.playerMaxblood / 10;
       if (attackValue > large)//判断是否大量value
       {
           gl.isBigVolume = true;
       }
       else
           gl.isBigVolume = false;
       // Before the guide is finished, health is reset to full after each hit, except at guide
       // step 35 (set to max/11) and when levelInfo is 2 (damage is subtracted a second time).
       if (!GuiderManager.IsFinishGuide())
       {
           int c = LevelDataManager.GetInstance().levelInfo;
               if (GuiderManager.guideStep != 35 && c!= 2)
               {
                   gl.playerBlood = PlayerDataManager.instance.maxBlood;
               }
               else if(c == 2)
               {
                   gl.playerBlood -= attackValue;
               }
               else
               {
                   gl.playerBlood = (int)(PlayerDataManager.instance.maxBlood / 11f);
               }
       }
       // 血量耗尽：进入死亡状态，关卡失败（UIManage 打开复活面板）
       if (gl.playerBlood <= 0 && gl.MyselfState != 4)
       {
           gl.MyselfState = 4;
           gl.basePanelState = -1;
       }
       // The level statistic stores remaining health as a percentage of max.
       LevelAcount.maxBlood = (gl.playerBlood / PlayerDataManager.instance.maxBlood) * 100;
       //引导判断，流血数据用        
       if (GuiderManager.StepCheck(36, 1, 1))
       {
           PlanTool.instance.AddTimeTask("guiderbloodmedical", 0.8f, CheckMedical, null, 1);
       }
       // The rest applies only while scoped and for bullets other than type 5: an attacker with
       // AIKind 3 sets the dog flag, and any other attacker shakes the screen with a 50 percent
       // chance.
       if (!gl.isSinperLine)
           return;
       if (data.beBulletType != 5)
       {
           if (data.to.transform.root.GetComponent<AILevelBasic>().AIKind == 3)//狗的情况
           {
               gl.isShowDog = true;
           }
           else
           {
               float ran = UnityEngine.Random.value;
               if (ran < 0.5f)
               {
                   gl.isScreenShake = true;
                   longLongControl.beHitShake();
               }
           }
       }
   }
   void CheckMedical(System.Object sender)
   {
       // Pauses the game completely before the guide event opens the medical prompt.
       Time.timeScale = 0;
       EventManager.GetInstance().dispath(EventKey.guiderbloodmedical,null,1);
   }
   public void CameraBulletCallback()
   {
       CAM.Victory();
       CAM.PauseAnim(false);
   }

   public void VictoryCallback()
   {
       gl.isSinperLine = false;
       gl.moveState = true;
       // The UI camera is looked up by the instantiated UI root's name and re-enabled so the
       // result panel can take input.
       Camera c = GameObject.Find("UI Root_Game(Clone)").transform.FindChild("UI_Camera").GetComponent<Camera>();
       c.enabled = true;
       gl.gunLockmode = 1;
       // 胜利动作结束，关卡成功（UIManage 打开结算面板）
       gl.basePanelState = 1;
       Debuger.Log("VictoryCallback");
   }

   public void playerBrithRunFinish()
   {
       CAM.BrithRunFinish();
   }
   public void sortMoveTagerPositions(System.Object sender=null,int type=0)
   {
       // Cover points are re-read by tag and bubble-sorted by x in descending order, so index 0 is
       // the right-most in world x. With none found it logs and returns without starting the run.
       moveTagerPositions = GameObject.FindGameObjectsWithTag("PlayerHidePositions");
       if(moveTagerPositions.Length == 0)
       {
           Debuger.Log("获取对象为0");
           return;
       }
       for (int i = 1; i < moveTagerPositions.Length; i++)
       {
           for (int j = 0; j < (moveTagerPositions.Length - i); j++)
           {
               if (moveTagerPositions[j].gameObject.transform.position.x < moveTagerPositions[j + 1].gameObject.transform.position.x)
               {
                   GameObject temp = moveTagerPositions[j];
                   moveTagerPositions[j] = moveTagerPositions[j + 1];
                   moveTagerPositions[j + 1] = temp;
               }
           }
       }
       // In levels 3 and up, look input is turned off, the body pose and animator are reset, and
       // the player runs from the entry point to cover 0 at run speed 7.
       if (Application.loadedLevel >= 3)
       {
           gl.moveState = false;
           body.transform.localPosition = Vector3.zero;
           body.transform.localRotation = Quaternion.Euler(Vector3.zero);
           CAM.ResetAll();
           CAM.Anim.speed = 1.0f;
           CAM.RunSpeed = 7.0f;
           CAM.GameStartRun(GameObject.FindGameObjectWithTag("PlayerEnterPoint").transform.position, moveTagerPositions[0].transform.position);
           nowHideIndex = 0;
       }
   }
   IEnumerator waitTime()
   {
       // Waits one short frame-sized delay, then starts the entry run to cover 0 as
       // sortMoveTagerPositions does.
       yield return new WaitForSeconds(0.01f);
       CAM.GameStartRun(GameObject.FindGameObjectWithTag("PlayerEnterPoint").transform.position, moveTagerPositions[0].transform.position);
       nowHideIndex = 0;
   }

   bool findTarget(int addValue, ref Vector3 position)
   {
       int tempValue = 0;
       int enterTo = -1;

       // The current cover is the first one within 2 units of the animator; if none is that close,
       // no move happens.
       foreach (var item in moveTagerPositions)
       {
           if (item == null) continue;
           if (Mathf.Abs(Vector3.Distance(item.transform.position, CAM.transform.position)) < 2)
           {
               Debuger.Log("找到该物体索引为" + tempValue);
               enterTo = tempValue;
               break;
           }
           Debuger.Log("相距距离为" + Mathf.Abs(Vector3.Distance(item.transform.position, transform.position)));
           tempValue++;
       }

       Debuger.Log("index" + (enterTo + addValue));

       if (enterTo == -1)
       {
           Debuger.Log("findTarget 寻找失败");
           return false;
       }

       // When the destination is the first or last cover, the matching gl move flag is set to -1;
       // otherwise it is set to 0.
       if (addValue == -1)
       {
           if (enterTo + addValue == 0)
           {
               Debuger.Log("gl.isLeft  = -1");
               gl.isLeftMove = -1;
           }
           else
           {
               Debuger.Log("gl.isLeft  = 0");
               gl.isLeftMove = 0;
           }
       }
       else
       {
           if (enterTo + addValue == moveTagerPositions.Length - 1)
           {
               Debuger.Log("gl.isRight  = -1");
               gl.isRightMove = -1;
           }
           else
           {
               Debuger.Log("gl.isRight  = 0");
               gl.isRightMove = 0;
           }
       }


        // Moves past either end of the array are rejected. For example, with 3 covers and the
        // player at index 0, a left move (-1) gives index -1 and returns false, while a right move
        // returns cover 1 and sets nowHideIndex to 1.
        if (enterTo + addValue < 0 || enterTo + addValue > moveTagerPositions.Length - 1)
        {
            Debuger.Log("已经是边缘返回");
            return false;
        }

        position = moveTagerPositions[enterTo + addValue].transform.position;  
        nowHideIndex = enterTo + addValue;
       return true;
   }
}
