/*
 * Keeps one shared list of PlanTaskBase tasks and advances them whenever its owner calls Update,
 * dropping each task whose own Update returns false. Tasks are added by name through AddTimeTask,
 * which builds a PlanTime, or AddFrameTask, which builds a PlanFrame. RemoveTask only flags a
 * task, so the next Update drops it. Init registers a heartbeat task whose callback dispatches
 * SysHeatBeatEvent through EventManager. PlanToolCfg holds the string names used as task keys.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlanTool
{
    static private PlanTool inst = null;

    private List<PlanTaskBase> mTaskList;

    private PlanTool()
    {
        mTaskList = new List<PlanTaskBase>();
    }

    /// <summary>
    /// Lazily creates the single instance on first access; every alias below returns this same
    /// object.
    /// </summary>
    static public PlanTool Instance
    {
        get
        {
            if (inst == null)
            {
                inst = new PlanTool();
            }

            return inst;
        }
    }
    static public PlanTool instance { get { return Instance; } }
    static public PlanTool mInstance { get { return Instance; } }
    static public PlanTool SingleInstance { get { return Instance; } }
    static public PlanTool InstanceEX { get { return Instance; } }
    static public PlanTool staticRef { get { return Instance; } }
    static public PlanTool ZZCoroutines { get { return Instance; } }
    static public PlanTool GetInstance() { return Instance; }
    static public PlanTool getInstance() { return Instance; }

    public void Update()
    {
        if (mTaskList == null)
        {
            return;
        }
            
        if (mTaskList.Count < 1)
        {
            return;
        }

        // Walking backwards lets RemoveAt drop the current task without skipping the next one; a
        // task added during the loop is appended past i and first runs on the following call.
        for (int i = mTaskList.Count-1; i >=0; --i)
        {
            bool result = mTaskList[i].Update();
            if (!result)
            {
                mTaskList.RemoveAt(i);
            }
        }
    }

    public void AddTimeTask(string name,float time,PlanTaskBase.TaskCallBack callback,object param = null,int reentry = 1)
    {
        for (int i = 0; i < mTaskList.Count; ++i) 
        {
            // Only a running task with the same name blocks the add, so a task stopped by
            // RemoveTask but not yet dropped can be replaced at once.
            if (mTaskList[i].m_Name.Equals(name) && mTaskList[i].m_bRun == true)
            {
                return;
            }
        }

        PlanTime task = new PlanTime(name,time,callback,param,reentry);
        mTaskList.Add(task);
    }

    public void AddFrameTask(string name,int time,PlanTaskBase.TaskCallBack callback,object param = null,int reentry = 1)
    {
        for (int i = 0; i < mTaskList.Count; ++i) 
        {
            // Unlike AddTimeTask, any entry with this name blocks the add, even one whose m_bRun
            // was cleared by RemoveTask.
            if (mTaskList[i].m_Name.Equals(name))
            {
                return;
            }
        }

        PlanFrame task = new PlanFrame(name,time,callback,param,reentry);
        mTaskList.Add(task);
    }

    public void RemoveTask(string name)
    {
        for (int i = mTaskList.Count-1; i >=0; --i)
        {
            if (mTaskList[i].m_Name.Equals(name))
            {
                // Only clears m_bRun; the entry stays in the list until its next Update returns
                // false, so HasTask can still report it as present.
                mTaskList[i].m_bRun = false;
            }
        }
    }

    public bool HasTask(string name)
    {
        for (int i = mTaskList.Count-1; i >=0; --i)
        {
            if (mTaskList[i].m_Name.Equals(name))
            {
                return true;
            }
        }
        return false;
    }

    public void Init()
    {
        AddTimeTask("systemheatbeatevent-plantool",GameThread.SysHeatTime,new PlanTaskBase.TaskCallBack(HeatBeat),null,0);
    }

    void HeatBeat(object param)
    {
        // Broadcasts SysHeatBeatEvent with no payload each time the heartbeat task fires its
        // callback.
        EventManager.GetInstance().dispath(EventKey.SysHeatBeatEvent, null, 0);
    }
}

public class PlanToolCfg
{
    // guider key
    static public string GuiderAimTargetPlan = "guideraimtargetplan";
    static public string GuiderShootAgainPlan = "guidershootagainplan";
    static public string GuiderAvoidFragPlan = "guideravoidfragplan";
    static public string GuiderShowBackPlan = "guidershowbackplan";
    /// <summary>
    /// Each property reads and writes one of the static fields above, so assigning aimFirstTarget
    /// also changes what AimTargetEx returns.
    /// </summary>
    static public string AimTargetEx { get { return GuiderAimTargetPlan; } set { GuiderAimTargetPlan = value; } }
    static public string GuiderShootAgain { get { return GuiderShootAgainPlan; } set { GuiderShootAgainPlan = value; } }
    static public string aimFirstTarget { get { return GuiderAimTargetPlan; } set { GuiderAimTargetPlan = value; } }
    static public string autoAvoidFrag { get { return GuiderAvoidFragPlan; } set { GuiderAvoidFragPlan = value; } }
    static public string removeguiderviewforheadshoot = "removeguiderviewforheadshoot";
}
