/*
 * Collects statistics for one stage in static fields that the whole game shares, and grades the
 * stage's three tasks against them. The statistics are props used, kills with their type, skill
 * class and level, kill streaks, runs of kills on one enemy, last-hit streaks, boss hits and skill
 * unlocks. Record methods are called during play to fill the counters, and Reset zeroes them
 * between stages. GetLevelAcount looks up the stage's tasks and sends each one through
 * CheckTaskState to its matching Check method. It then ORs the pass or fail results into the saved
 * task array.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One destroyed enemy. RecordKillEnemy fills it, and CheckKillEnemy matches it field by field
/// against a task's filters.
/// </summary>
public class KillEnemyStru
{
    public int atype; //敌机类型
    public int aclass; //技能类型
    public int alevel; //等级
}
//
// 关卡统计
//
public class LevelAcount
{
    //---------阶梯使用-----------------
    public static int Dlevel = -1;
    /// <summary>
    ///使用的道具
    /// </summary>
    public static Dictionary<int, int> usePropUnit = new Dictionary<int, int>();
    /// <summary>
    ///击毁敌机
    /// </summary>
    public static List<KillEnemyStru> killEnemysStru = new List<KillEnemyStru>();
    /// <summary>
    /// 连杀
    /// </summary>
    public static int conKillNum = 0;
    /// <summary>
    /// 爆头连杀
    /// </summary>
    public static int HeadStraightKillNum = 0;
    /// <summary>
    /// Current head-shot streak. curHeadStraightKill is a property over this same field, and
    /// RecordHeadStraightKill copies the value into HeadStraightKillNum when it is higher.
    /// </summary>
    public static int AKillNum = 0;
    public static int curHeadStraightKill { get { return AKillNum; } set { AKillNum = value; } }
    public static int maxStraightKill = 0;     // 最大连击
    public static float maxBlood = 0f;         // 剩余血量百分比
    public static int NianXinAddPeople = 0;    // 复活次数
    public static int AddExplosiveKillSpirit = 0; // 油桶爆炸次数
    /// <summary>
    /// 快速消灭同类敌机
    /// </summary>
    public static List<int> tempkillEnemysClass = new List<int>();
    /// <summary>
    /// Per-run counts for RecordSameKill. The key is a run's index in tempkillEnemysClass and the
    /// value holds one counter per energy slot, so the two collections must be cleared together, as
    /// Reset does.
    /// </summary>
    public static Dictionary<int, int[]> killEnemysClassNum = new Dictionary<int, int[]>();
    //--------------快速消灭同类 开始------------------
    public static int killEnemysNum = 0;
    /// <summary>
    /// One counter per energy slot for the current run of kills on a single enemy.
    /// </summary>
    public static int[] curPlayerTeamInfo; //匹配技能
    /// <summary>
    /// Enemy of the current run. A kill on a different Transform starts a new run.
    /// </summary>
    public static Transform curPlayerTeamTrans; // 当前匹配的技能对应的敌人
    //--------------快速消灭同类 结束--------------------
    //-------------------------------------------------
    public static float switchWorldNum;
    /// <summary>
    /// Read only by the upLevelSkill task, which needs it to be 1.
    /// </summary>
    public static int levelFlag = 0;
    // 最后一击
    public static int lastKillNum = 0;
    public static int lastKillTimes = 0;
    // boss攻击统计
    public static Dictionary<int, int> lastKillStatistics = new Dictionary<int, int>();

    /// <summary>
    /// Zeroes the counters and collections that the task checks read. curPlayerTeamInfo gets a
    /// fresh array sized to the energy slots instead of being left null.
    /// </summary>
    public static void Reset()
    {
        levelFlag = 0;
        Dlevel = -1;
        usePropUnit.Clear();
        killEnemysStru.Clear();
        killEnemysClassNum.Clear();
        listSkillType.Clear();
        curPlayerTeamTrans = null;
        conKillNum = 0;
        HeadStraightKillNum = 0;
        AKillNum = 0;
        switchWorldNum = 0f;
        killEnemysNum = 0;
        curPlayerTeamInfo = new int[GlobalValue.EnergySlot.Length];
        killEnemysNum = 0;
        lastKillNum = 0;
        lastKillTimes = 0;
        lastKillStatistics.Clear();
        tempkillEnemysClass.Clear();
    }
    /// <summary>
    /// 获取关卡统计
    /// </summary>
    /// <param name="playerid"></param>
    /// <returns></returns>
    public static List<int> GetLevelAcount(int playerid)
    {
        // The task table is loaded before the lookup. Each of the three statuses starts at 0,
        // which means not done.
        LevelTaskManager.LoadInfo();
        List<int> statuslist = new List<int>(3);
        statuslist.Add(0);
        statuslist.Add(0);
        statuslist.Add(0);
        // The task id is levelIndex * 8 + levelInfo + 1, so levelIndex 2 and levelInfo 3 give 20.
        // If fewer than three tasks are found, all statuses stay 0.
        List<LevelTask> listTask = LevelTaskManager.getLevelTaskData(LevelDataManager.GetInstance().levelIndex * 8 + LevelDataManager.GetInstance().levelInfo + 1);
        if (listTask != null && listTask.Count >= 3)
        {
            for (int i = 0; i < 3; i++)
            {
                statuslist[i] = CheckTaskState(listTask[i], playerid);
            }
        }
        // The results are written even when no tasks were found.
        WriteData(statuslist);
        return statuslist;
    }
    /// <summary>
    /// 写入
    /// </summary>
    /// <param name="statuslist"></param>
    static void WriteData(List<int> statuslist)
    {
        // diff offsets the third index, so each difficulty keeps its own three task slots in
        // levelTask.
        int diff = LevelDataManager.GetDifficulty(LevelDataManager.GetInstance().levelDiff);
        for (int i = 0; i < 3; i++)
        {
            int curKey = LevelDataManager.GetInstance().levelTask[LevelDataManager.GetInstance().levelIndex, LevelDataManager.GetInstance().levelInfo, i + diff];
            // OR-ing keeps an earlier success: a stored 1 with a new 0 still gives 1, so a task
            // once completed stays marked.
            LevelDataManager.GetInstance().levelTask[LevelDataManager.GetInstance().levelIndex, LevelDataManager.GetInstance().levelInfo, i + diff] = statuslist[i] | curKey;
        }
        LevelDataManager.SaveData();
    }
    /// <summary>
    /// 检查操作状态
    /// </summary>
    /// <param name="task"></param>
    public static int CheckTaskState(LevelTask task, int playerid)
    {
        // Every branch also requires playerid 0, so any other player id gets 0. Task types without
        // a case here also give 0.
        switch (task.taskType)
        {
            case LevelConState.liveCount: //剩余血量
                {
                    // Passes when Dlevel is at or below the task's limit. A limit of -1 turns the
                    // task off.
                    if (Dlevel <= task.arrayIntData[0] && task.arrayIntData[0] != -1 && playerid == 0)
                        return 1;
                    else
                        return 0;
                }
            case LevelConState.useProp://使用道具
                {
                    if (CheckUseProp(task) == 1 && playerid == 0)
                        return 1;
                    else
                        return 0;
                }
            case LevelConState.conKill://连续击毁不同种类杀
                {
                    if (CheckConKill(task) == 1 && playerid == 0)
                        return 1;
                    else
                        return 0;
                }
            case LevelConState.killEnemy: //击毁敌机
                {
                    if (CheckKillEnemy(task) == 1 && playerid == 0)
                        return 1;
                    else
                        return 0;
                }
            case LevelConState.killSameEnemy://快速摧毁同类敌机
                {
                    if (CheckSameKill(task) == 1 && playerid == 0)
                        return 1;
                    else
                        return 0;
                }
            case LevelConState.overTime:
                {
                    // killEnemysNum is refreshed to the remaining seconds first, so the check uses
                    // the time at the moment of grading.
                    RecordGameTime();
                    if (killEnemysNum <= task.arrayIntData[0] && playerid == 0)
                        return 1;
                    else
                        return 0;
                }
            case LevelConState.unLockSkill: //解锁技能
                {
                    if (GetPropCheck(task) == 1 && playerid == 0)
                        return 1;
                    else
                        return 0;
                }
            case LevelConState.switchWworldSkill: //切换破副世界
                {
                    // The float switchWorldNum is compared with an integer threshold.
                    if (switchWorldNum >= task.arrayIntData[0] && playerid == 0)
                        return 1;
                    else
                        return 0;
                }
            case LevelConState.finalHit: //最后一击
                {
                    if (CheckLastKill(task) == 1 && playerid == 0)
                        return 1;
                    else
                        return 0;
                }
            case LevelConState.hurtBoss: //攻击boss
                {
                    if (CheckBossHurt(task) == 1 && playerid == 0)
                        return 1;
                    else
                        return 0;
                }
            case LevelConState.upLevelSkill:
                {
                    // Needs Dlevel at 0 or below and levelFlag set to 1.
                    if (Dlevel <= 0 && levelFlag == 1 && playerid == 0)
                        return 1;
                    else
                        return 0;
                }
        }
        return 0;
    }
    /// <summary>
    /// 检查连杀
    /// </summary>
    /// <param name="task"></param>
    /// <returns></returns>
    public static int CheckConKill(LevelTask task)
    {
        if (task == null)
            return 0;
        // A second value of 1 checks the best head-shot streak. Any other value checks the plain
        // streak conKillNum. Both are compared with arrayIntData[0].
        if (task.arrayIntData[1] == 1)
        {
            // 爆头连杀
            if (HeadStraightKillNum >= task.arrayIntData[0])
                return 1;
            else
                return 0;
        }
        if (conKillNum >= task.arrayIntData[0])
        {// 普通连杀
            return 1;
        }
        return 0;

    }
    /// <summary>
    /// 检查使用道具
    /// </summary>
    /// <param name="task"></param>
    /// <returns></returns>
    public static int CheckUseProp(LevelTask task)
    {
        if (task == null)
            return 0;
        // arrayIntData[0] is the prop id and arrayIntData[1] the required use count. Only ids 1, 2
        // and 3 are graded; other ids give 0.
        switch (task.arrayIntData[0])
        {
            case 1:
                if (GetUsePropNum(1) >= task.arrayIntData[1])
                    return 1;
                else
                    return 0;

            case 2:
                if (GetUsePropNum(2) >= task.arrayIntData[1])
                    return 1;
                else
                    return 0;
            case 3:
                if (GetUsePropNum(3) >= task.arrayIntData[1])
                    return 1;
                else
                    return 0;
        }
        return 0;
    }
    /// <summary>
    /// 获取道具使用数量
    /// </summary>
    /// <param name="prop_id"></param>
    /// <returns></returns>
    public static int GetUsePropNum(int prop_id)
    {
        // A prop that was never recorded counts as 0 uses.
        if (usePropUnit.ContainsKey(prop_id))
        {
            int num = usePropUnit[prop_id];
            return num;
        }
        return 0;
    }
    /// <summary>
    /// 检查击毁敌机
    /// </summary>
    /// <param name="task"></param>
    /// <returns></returns>
    public static int CheckKillEnemy(LevelTask task)
    {
        // arrayIntData[0], [1] and [2] filter type, skill class and level, with 0 meaning any
        // value. The matching kills are counted and compared with arrayIntData[3]. For example,
        // {0, 2, 0, 5} counts kills of class 2 at any type and level and passes at five.
        int stateNum = 0;
        for (int i = 0; i < killEnemysStru.Count; i++)
        {
            if (task.arrayIntData[0] == 0)
            {//默认类型
                if (task.arrayIntData[1] == 0)
                {// 默认技能
                    if (task.arrayIntData[2] == 0)
                    {// 默认等级
                        stateNum++;
                    }
                    else if (killEnemysStru[i].alevel == task.arrayIntData[2])
                    {// 指定等级
                        stateNum++;
                    }
                }
                else if (killEnemysStru[i].aclass == task.arrayIntData[1])
                {// 指定世界
                    if (task.arrayIntData[2] == 0)
                    {// 默认等级
                        stateNum++;
                    }
                    else if (killEnemysStru[i].alevel == task.arrayIntData[2])
                    {// 指定等级
                        stateNum++;
                    }
                }
            }
            else if (killEnemysStru[i].atype == task.arrayIntData[0])
            {// 指定类型
                if (task.arrayIntData[1] == 0)
                {// 默认世界
                    if (task.arrayIntData[2] == 0)
                    {// 默认等级
                        stateNum++;
                    }
                    else if (killEnemysStru[i].alevel == task.arrayIntData[2])
                    {// 指定等级
                        stateNum++;
                    }

                }
                else if (killEnemysStru[i].aclass == task.arrayIntData[1])
                {// 指定世界
                    if (task.arrayIntData[2] == 0)
                    {// 默认等级
                        stateNum++;
                    }
                    else if (killEnemysStru[i].alevel == task.arrayIntData[2])
                    {// 指定等级
                        stateNum++;
                    }

                }
            }
        }
        // With no kills recorded stateNum is 0, so a required count of 0 or less still passes.
        if (stateNum >= task.arrayIntData[3])
            return 1;
        else
            return 0;
    }
    /// <summary>
    /// 快速消灭同类
    /// </summary>
    /// <param name="task"></param>
    /// <returns></returns>
    public static int CheckSameKill(LevelTask task)
    {
        // arrayIntData[1] is the required count. arrayIntData[2] is a 1-based energy slot, and 0
        // means the sum of all slots.
        int killlimitnum = task.arrayIntData[1];
        // Type 0 accepts any run, and the best value over all runs is taken. For example, runs
        // whose slot sums are 3 and 5 give 5.
        if (task.arrayIntData[0] == 0)
        {// 任意同类
            int curlimitnum = 0;
            for (int m = 0; m < tempkillEnemysClass.Count; m++)
            {
                // Run m's counters. The key matches because RecordSameKill adds key Count - 1
                // right after appending to tempkillEnemysClass.
                int[] arrayTemp = killEnemysClassNum[m];
                int index = task.arrayIntData[2];
                if (index != 0)
                {
                    // A slot outside the array is skipped, leaving curlimitnum unchanged.
                    if (index - 1 >= 0 && index - 1 < arrayTemp.Length)
                    {
                        curlimitnum = curlimitnum < arrayTemp[index - 1] ? arrayTemp[index - 1] : curlimitnum;
                    }
                }
                else
                {
                    int num = 0;
                    for (int n = 0; n < arrayTemp.Length; n++)
                    {
                        num = num + arrayTemp[n];
                    }
                    curlimitnum = curlimitnum < num ? num : curlimitnum;
                }
            }
            if (curlimitnum >= killlimitnum)
                return 1;
            else
                return 0;
        }
        else
        {
            for (int i = 0; i < tempkillEnemysClass.Count; i++)
            {
                int classTempNum = tempkillEnemysClass[i];
                // Recorded types are offset by 3 from the task's type, so task type 1 matches
                // recorded type 4. Only the first matching run is graded, and its result is
                // returned at once.
                if (classTempNum == task.arrayIntData[0] + 3)
                {// 相同类型
                    int[] arraytemp = killEnemysClassNum[i];
                    int index = task.arrayIntData[2];
                    if (index != 0)
                    {
                        if (index - 1 >= 0 && index - 1 < arraytemp.Length)
                        {
                            if (arraytemp[index - 1] >= killlimitnum)
                                return 1;
                            else
                                return 0;
                        }

                        // A slot outside the run's array fails the task.
                        return 0;
                    }
                    else
                    {
                        int num = 0;
                        for (int n = 0; n < arraytemp.Length; n++)
                        {
                            num = num + arraytemp[n];
                        }
                        if (num >= killlimitnum)
                            return 1;
                        else
                            return 0;
                    }
                }
            }
            // No run of the requested type was recorded.
            return 0;
        }
    }

    // 解锁技能
    public static Dictionary<int, int> listSkillType = new Dictionary<int, int>();

    // 检查
    public static int GetPropCheck(LevelTask task)
    {
        // Passes when the count recorded for skill arrayIntData[0] reaches arrayIntData[1]. A
        // skill with no record gives 0.
        if (listSkillType.ContainsKey(task.arrayIntData[0]))
        {
            if (listSkillType[task.arrayIntData[0]] >= task.arrayIntData[1])
                return 1;
            else
                return 0;
        }
        return 0;
    }
    /// <summary>
    /// 记录使用道具
    /// </summary>
    /// <param name="id"></param>
    public static void RecordUseProp(int id)
    {
        // Counts uses per prop id. The first use of an id stores 1.
        if (usePropUnit.ContainsKey(id))
            usePropUnit[id]++;
        else
            usePropUnit.Add(id, 1);
    }
    /// <summary>
    /// 记录击杀敌机
    /// </summary>
    /// <param name="typeID"></param>
    /// <param name="skillID"></param>
    /// <param name="level"></param>
    public static void RecordKillEnemy(int typeID, int skillID, int level)
    {
        // Each kill is appended, and CheckKillEnemy scans the whole list at grading time.
        KillEnemyStru stru = new KillEnemyStru();
        stru.atype = typeID;
        stru.aclass = skillID;
        stru.alevel = level;
        killEnemysStru.Add(stru);
    }
    /// <summary>
    /// 记录快速消灭同类
    /// </summary>
    /// <param name="typeID"></param>
    /// <param name="activeEnemy"></param>
    /// <param name="currentTeamType"></param>
    public static void RecordSameKill(int typeID, Transform activeEnemy, int currentTeamType)
    {
        // currentTeamType is a 1-based slot, so values outside 1 to EnergySlot.Length are ignored.
        // Only enemy types 4 to 6 are tracked.
        if (currentTeamType < 1 || currentTeamType > GlobalValue.EnergySlot.Length)
            return;
        if (typeID >= 4 && typeID <= 6)
        { //连续击毁 写死 (1,2,3,4,5) 指定个体连杀
            // Another kill on the same enemy extends the run. Three kills in slot 2 leave that
            // slot's counter at 3, and the run's stored count is raised to at least that.
            if (curPlayerTeamTrans != null && curPlayerTeamTrans == activeEnemy)
            {// 连杀
                curPlayerTeamInfo[currentTeamType - 1]++; ;
                if (killEnemysClassNum[tempkillEnemysClass.Count - 1][currentTeamType - 1] < curPlayerTeamInfo[currentTeamType - 1])
                    killEnemysClassNum[tempkillEnemysClass.Count - 1][currentTeamType - 1] = curPlayerTeamInfo[currentTeamType - 1];
            }
            else
            {// 不同步
                // A different enemy starts a new run. Its type is appended, a new zeroed array
                // gets 1 in the slot, and that same array becomes the dictionary entry under the
                // new run's index.
                tempkillEnemysClass.Add(typeID);
                curPlayerTeamInfo = new int[GlobalValue.EnergySlot.Length];
                curPlayerTeamInfo[currentTeamType - 1] = 1;
                killEnemysClassNum.Add(tempkillEnemysClass.Count - 1, curPlayerTeamInfo);
                curPlayerTeamTrans = activeEnemy;
            }
        }
    }

    public static void RecordGameTime()
    {
        // Remaining time is 300 minus stageTime, truncated and clamped at 0. A stageTime of 120.5
        // gives 179; a stageTime of 310 gives 0.
        int overTime = (int)(300f - GlobalValue.stageTime);
        killEnemysNum = overTime >= 0 ? overTime : 0;
    }
    // 解锁或 升级技能
    public static void RecordGetProp(int skillid, int addNum = 1)
    {
        // A skill seen for the first time starts at addNum. A skill already present is incremented
        // by one.
        if (listSkillType.ContainsKey(skillid))
            listSkillType[skillid]++;
        else
            listSkillType.Add(skillid, addNum);
    }
    /// <summary>
    /// 记录最后一击
    /// </summary>
    /// <param name="killType"></param>
    public static void RecordLastKill(int killType)
    {
        // A different kill type restarts the streak at 1, and the same type extends it. Types 2,
        // 2, 3 leave lastKillNum 3 and lastKillTimes 1.
        if (killType != lastKillNum)
        {
            lastKillNum = killType;
            lastKillTimes = 1;
        }
        else
        {
            lastKillTimes++;
        }
    }
    /// <summary>
    /// 检查最后一击
    /// </summary>
    /// <param name="task"></param>
    public static int CheckLastKill(LevelTask task)
    {
        // Passes only when the current streak's type equals arrayIntData[0] and the streak is at
        // least arrayIntData[1] long.
        if (lastKillNum == task.arrayIntData[0])
            if (task.arrayIntData[1] <= lastKillTimes)
                return 1;
            else
                return 0;
        return 0;
    }
    /// <summary>
    /// 检查对boss攻击数量是否达成
    /// </summary>
    /// <param name="task"></param>
    public static int CheckBossHurt(LevelTask task)
    {
        // Passes when boss type arrayIntData[0] has been hit at least arrayIntData[1] times.
        // RecordHurtBoss records type 6 only, so other boss types give 0.
        if (lastKillStatistics.ContainsKey(task.arrayIntData[0]))
            if (task.arrayIntData[1] <= lastKillStatistics[task.arrayIntData[0]])
                return 1;
            else
                return 0;
        return 0;
    }

    #region 无尽模式统计
    public static void RecordHurtBoss(int bossType)
    {
        // Only boss type 6 is counted. Other types return without recording anything.
        if (bossType != 6)
        {
            return;
        }
        if (lastKillStatistics.ContainsKey(bossType))
            lastKillStatistics[bossType]++;
        else
            lastKillStatistics.Add(bossType, 1);
    }

    public static void RecordHeadStraightKill()
    {
        // Keeps the best head-shot streak seen so far, taken from the current streak in AKillNum.
        if (AKillNum > HeadStraightKillNum)
            HeadStraightKillNum = AKillNum;
    }
    #endregion
}
