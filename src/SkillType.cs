// The boss's attacks, as the route's attack kinds (m_n_NextMoveType) number them; -1 is none.
public enum SkillType
{
	throwGraan = 0,		//扔手雷
	SubmachineGun,		//冲锋枪
	Rifle,				//步枪
	HandGun,			//手枪
	RunAway,			//逃跑
}
