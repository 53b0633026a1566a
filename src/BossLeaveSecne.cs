// Whether the player may leave while the bird boss jumps in: BOSS_Bird_Animator clears it for the entry jump and sets it again at its end.
public static class BossLeaveSecne
{
	public static bool CanLeave = true;
}
