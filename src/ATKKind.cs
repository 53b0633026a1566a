// Who a hit (ShootInfo.mKind) comes from.
public enum ATKKind
{
	AIRoleBoss = 1,			//boss的攻击
	TreatMonster,		//动物的攻击
}
