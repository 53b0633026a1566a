// Enemy kinds (AILevelBasic.AIKind) that the guide's close-up names with a tip of its own.
public enum MONSTERTYPE
{
	TYPE_T_TANK_GUIDE_ROCKET = 6,		//火箭筒兵, the guide's close-up target at steps 34 and 35
	TYPE_T_TANK_GUIDE_SPECIAL = 2,		//机枪兵, the close-up target at step 13
	TYPE_F_MORTAR_GUIDE_SPECIAL = 5,	//手雷兵, the close-up target at step 18
	// Kinds that no close-up of the guide shows: their tips never show.
	TYPE_F_RIFLE_GUIDE_NORMAL = 102,
	TYPE_F_RHINO_GUIDE_SPECIAL,
}
