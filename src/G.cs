// The player's gun state shared between the gun scripts. Guns are numbered by weapon id less 1020000, as gl keeps them.
public class G
{
    // The gun in hand; GunManager switches to it when it changes.
    public static int usingGun { get { return gl.ScreenWeaponIDOld; } set { gl.ScreenWeaponIDOld = value; } }
    // The main (lastGun) and back (thirdGun) weapons; -1 is an empty slot.
    public static int lastGun { get { return gl.ScreenWeaponID; } set { gl.ScreenWeaponID = value; } }
    public static int thirdGun { get { return gl.MirrorWeaponID; } set { gl.MirrorWeaponID = value; } }
    // ShootObj.Type of the gun in hand, a gl.GunType value.
    public static int gunType = 0;
    // The laser gun's names for the gun state that AutoShootGun keeps in GlobalValue and gl
    public static bool isPause1 { get { return GlobalValue.bUpdateBulletUI; } set { GlobalValue.bUpdateBulletUI = value; } }
    public static bool invincible { get { return GlobalValue.hackGun; } set { GlobalValue.hackGun = value; } }
    public static bool repicking { get { return gl.isRepick; } set { gl.isRepick = value; } }
    public static bool isRayShooting { get { return GlobalValue.isGunFiring; } set { GlobalValue.isGunFiring = value; } }
    public static int curentBullNum { get { return GlobalValue.weaponLoadedCount; } set { GlobalValue.weaponLoadedCount = value; } }
    public static int restBullNum { get { return GlobalValue.weaponCurrentLeftCount; } set { GlobalValue.weaponCurrentLeftCount = value; } }
    public static bool isGunPause { get { return GlobalValue.isPausingGameStart; } set { GlobalValue.isPausingGameStart = value; } }
    public static bool isHide { get { return gl.isHideAllGun; } set { gl.isHideAllGun = value; } }
    // The level's row in the scene table (the level number counts from 1, the rows from 0).
    public static int scenceType { get { return SenceDateJSON.GetCurrentLevel() - 1; } }
}
