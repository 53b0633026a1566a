// Switches shared by the moving scripts.
public class Global
{
	// While set, AI walks its queued random points.
	public static bool isRandomPointGoing = true;
	// The sniper gun's names for the gun state that AutoShootGun keeps in GlobalValue and gl
	public static bool IsInAiming { get { return gl.isSinperLine; } set { gl.isSinperLine = value; } }
	public static bool InfinitBullet { get { return GlobalValue.hackGun; } set { GlobalValue.hackGun = value; } }
	public static bool needToPick { get { return gl.isRepick; } set { gl.isRepick = value; } }
	public static bool bForbidShoot { get { return GlobalValue.isPausingGameStart; } set { GlobalValue.isPausingGameStart = value; } }
	public static int challengeScore { get { return gl.headshotCount; } set { gl.headshotCount = value; } }
	public static int BulletMax { get { return GlobalValue.weaponLoadedCount; } set { GlobalValue.weaponLoadedCount = value; } }
	public static int BulletLeft { get { return GlobalValue.weaponCurrentLeftCount; } set { GlobalValue.weaponCurrentLeftCount = value; } }
	// While set (scoped), the sniper's view sways.
	public static bool bCanShake = false;
	// Set when a shot at an "EnemyHead" collider has destroyed the sniper gun.
	public static bool HaveDestroyGun = false;
}
