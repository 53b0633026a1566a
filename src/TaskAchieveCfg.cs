/*
 * Achievement reward config with three stored ints; the other properties are aliases that read and
 * write the same fields. needNum is the threshold that PlayerTaskDataManager compares with
 * CurAchieve and Charge.AllConsum.
 */
using UnityEngine;

//成就 成就配置文件
public class TaskAchieveCfg
{
    public int needNum;
    public int taskNum;

    public int getnum;
    /// <summary>
    /// flagid and mTargetCharge are needNum, awardid and mRewardID are taskNum, num and mRewardNum
    /// are getnum.
    /// </summary>
    public int flagid { get { return needNum; } set { needNum = value; } }
    public int awardid { get { return taskNum; } set { taskNum = value; } }
    public int num { get { return getnum; } set { getnum = value; } }
    public int mTargetCharge { get { return needNum; } set { needNum = value; } }
    public int mRewardID { get { return taskNum; } set { taskNum = value; } }
    public int mRewardNum { get { return getnum; } set { getnum = value; } }
}
