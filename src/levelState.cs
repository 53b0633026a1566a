// The level's boss-event flags, set by the ground boss (AIBOSS); nothing in these scripts reads them yet.
public static class levelState
{
	public static bool isfeedBack;			//BOSS关卡开始
	public static bool isBossEvents;		//BOSS冲刺事件
	public static bool isBossOrBombEvent;	//BOSS或炸弹事件已触发
	public static float CurrentAttakckPoint;	//当前攻击点
}
