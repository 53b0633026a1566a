// Kinds of level task (LevelTask.taskType) that LevelAcount checks for stars.
public enum LevelConState
{
	liveCount = 1,		//剩余血量
	useProp,			//使用道具
	conKill,			//连续击杀不同种类
	killEnemy,			//击杀敌人
	killSameEnemy,		//快速击杀同类
	overTime,			//限时
	unLockSkill,		//获得道具
	switchWworldSkill,	//切换副世界
	finalHit,			//最后一击
	hurtBoss,			//攻击boss
	upLevelSkill,		//升级技能
}
