using UnityEngine;

public class PlanTaskBase
{
    public string m_Name;
    public int m_Frame;
    public int m_nCurFrame;
    public float m_Time;
    public float m_Endtime = 1;
    public int m_nCall = 1;
    public TaskCallBack m_CallBack;
    public bool m_bRun = true;
    public object m_pam;
    // PlanTool's names for the task name and the running flag
    public string mName { get { return m_Name; } set { m_Name = value; } }
    public bool mIsStart { get { return m_bRun; } set { m_bRun = value; } }
    public delegate void TaskCallBack(object pam = null);
    public virtual bool Update()
    {
        return false;
    }
}
