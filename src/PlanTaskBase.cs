/*
 * Shared state for scheduled tasks: PlanFrame uses the frame fields and PlanTime the time fields.
 * Update returns whether the task keeps running, and this base version returns false.
 */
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
    public delegate void TaskCallBack(object pam = null);
    public virtual bool Update()
    {
        return false;
    }
}
