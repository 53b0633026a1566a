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
}
