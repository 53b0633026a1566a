// Enemy kinds (AILevelBasic.AIKind) that the guide's close-up names with a tip of its own.
public enum MONSTERTYPE
{
	TYPE_T_TANK_GUIDE_ROCKET = 6,		//火箭筒兵, the guide's close-up target at steps 34 and 35
	// Kinds that no enemy of this game carries: their tips never show.
	TYPE_T_TANK_GUIDE_SPECIAL = 101,
	TYPE_F_RIFLE_GUIDE_NORMAL,
	TYPE_F_RHINO_GUIDE_SPECIAL,
	TYPE_F_MORTAR_GUIDE_SPECIAL,
}
