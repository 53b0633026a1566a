/*
 * Keeps one gun from the guns array active in gunTmp and forwards firing, reload, field-of-view
 * and bullet queries to it. Start and refresh reset every gun through HideGuns, then enable and
 * show the gun at G.usingGun. On each frame, Update compares gunTmp with guns[G.usingGun]. When
 * they differ it calls changeGun, which stops the guns at G.lastGun and G.thirdGun, hides all
 * guns, and picks one of those two. Update also copies the current gun's ShootObj.Type into
 * G.gunType on every frame.
 */
using UnityEngine;

public class GunManager : MonoBehaviour
{
    public BasicPlayerGun[] guns;
    
    public BasicPlayerGun gunTmp;
    
    private PlayerControl PC;
    
    public GameObject rocket;
    /// <summary>
    /// When true, Update plays PC.CAM.RunChangeGun before every switch; nothing in this class
    /// changes it.
    /// </summary>
    public static bool HasInitGun = true;
    //武器数据有变（WeaponData 写入）
    public static bool bUpWeaponChanged;
    //金色AK换装时的武器锁（AutoShootGun 写入）
    public static bool weaponLock;
    /// <summary>
    /// Chooses between G.lastGun and G.thirdGun in changeGun; it is flipped before use, so the
    /// first switch after Start or refresh goes to G.thirdGun.
    /// </summary>
    private bool useGun1 = true;
    

    private void Start()
    {
        useGun1 = true;
        refreshGunStates();
        gunTmp = guns[G.usingGun];
        gunTmp.enabled = true;
        gunTmp.IsHide(true);
        PC = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
        rocket.SetActive(false);
    }

    void HideGuns()
    {
        // Every gun, the current one included, ends up inactive and disabled, and each gets
        // InitGunStates; callers must re-enable the gun they want afterwards.
        for(int i =0; i<guns.Length;i++)
        {
            guns[i].gameObject.SetActive(false);
            guns[i].enabled = false;
            guns[i].InitGunStates();
        }
    }
    void ResetGunBullet()
    {
        for (int i = 0; i < guns.Length; i++)
        {
            guns[i].RestBullets();
        }
    }
    public void refresh()
    {
        useGun1 = true;
        ResetGunBullet();
        refreshGunStates();
        gunTmp = guns[G.usingGun];
        gunTmp.enabled = true;
        gunTmp.IsHide(true);
        rocket.SetActive(false);
    }
    public bool isLongShoot()
    {
        return gunTmp.isKeepShoot;
    }
    private void Update()
    {
        // Update keeps calling changeGun on each frame for as long as gunTmp is not the same
        // object as guns[G.usingGun].
        if (gunTmp != guns[G.usingGun])
        {
            if (HasInitGun)
            {
                PC.CAM.RunChangeGun();
            }
            changeGun();
        }
        G.gunType = gunTmp.ShootObj.Type;
    }

    public float getFov()
    {
        return gunTmp.guessFov;
    }
    public void setFov(float val)
    {
        gunTmp.guessFov = val;
    }
    /// <summary>
    /// 传入陪枪动画进行开枪
    /// </summary>
    public void shootCameraBullet(GameObject cameraBullet,Vector3 from)
    {
        // HideGuns disables every gun, gunTmp too, before gunTmp fires the camera bullet; the
        // camera animation is then paused and the gun's states are stopped.
        HideGuns();
        gunTmp.IsHide(true);
        gunTmp.ShootCameraBullet(from, cameraBullet);
        gunTmp.HideFakeBullet(true);
        PC.CAM.PauseAnim(true);
        gunTmp.stopGunStates();
    }
    private void refreshGunStates()
    {
        HideGuns();
    }
    public void setUsingGunState(bool b)
    {
        // The same flag drives both visibility and the component's enabled state, so a hidden gun
        // also stops running its Update.
        gunTmp.IsHide(b);
        gunTmp.enabled = b;
    }
    public void setRocketState(bool state)
    {
        rocket.SetActive(state);
        // Showing the rocket hides and disables the current gun, and hiding the rocket brings the
        // gun back.
        setUsingGunState(!state);
    }
    private void changeGun()
    { 
        // Any held fire on the outgoing gun is stopped before the swap.
        OnStopFire();
        Debuger.Log("开始换枪");
        if (G.lastGun != -1)
        {
            // The previous gun gets InitGunBullet while the third gun gets RecordLastBullet, so
            // the two outgoing slots are treated differently.
            guns[G.lastGun].stopGunStates();
            guns[G.lastGun].InitGunBullet();

        }
        if(G.thirdGun !=-1)
        {
            guns[G.thirdGun].stopGunStates();
            guns[G.thirdGun].RecordLastBullet();
        }
        refreshGunStates();
        if(AudioManger.instance!=null)
        {
            AudioManger.instance.PlayGeneAudio(gameObject, AudioCfg.Gun.changeGun, false);
        }
        // Example: if useGun1 is true, G.lastGun is 0 and G.thirdGun is 2, the flip makes it false
        // and gunTmp becomes guns[2]. On the next switch it becomes guns[0]. If the chosen index
        // is -1, gunTmp stays as it was and is simply re-enabled.
        useGun1 = !useGun1;
        if (useGun1 && G.lastGun >= 0)
        {
            gunTmp = guns[G.lastGun];
        }
        else if(G.thirdGun >=0)
        {
            gunTmp = guns[G.thirdGun];
        }
        gunTmp.enabled = true;
        gunTmp.IsHide(true);

    }

    public int getNowGunType()
    {
        return gunTmp.ShootObj.Type;
    }
    public void shoot()
    {
        gunTmp.Shoot();
    }
    public void OnStartFire()
    {
        gunTmp.startLongshoot();
    }
    public void OnStopFire()
    {
        // Returns when gunTmp is null, since changeGun calls this before any gun may be assigned.
        if (gunTmp == null)
        {
            return;
        }
        gunTmp.stopLongshoot();
    }
    public bool isGunFullBullet()
    {
        return gunTmp.isGunFullBullet();
    }

    public void startrepick()
    {
        PC.RepickBulletAinmation();
    }

    public void sliderRepick()
    {
        gunTmp.sliderRepick();
    }

    public void repickFinish()
    {
        gunTmp.repick();
    }

    public void hideGun(bool state) 
    {
        Debuger.Log("隐藏枪");
    }
}
