// Enemy kinds (AILevelBasic.AIKind) that the guide's close-up names with a tip of its own.
public enum MONSTERTYPE
{
	TYPE_T_TANK_GUIDE_ROCKET = 6,		//火箭筒兵, the guide's close-up target at steps 34 and 35
	TYPE_T_TANK_GUIDE_SPECIAL = 2,		//机枪兵, the close-up target at step 13
	TYPE_F_RHINO_GUIDE_SPECIAL = 4,		//炸弹兵
	TYPE_F_MORTAR_GUIDE_SPECIAL = 5,	//手雷兵, the close-up target at step 18
	// The sniper's kind is not settled here (the levels' tables move it): no enemy carries this one yet.
	TYPE_F_RIFLE_GUIDE_NORMAL = 102,
}
