/*
 * Runs a callback on a frame count. Each Update call counts one frame, and every m_Frame calls the
 * counter resets and the callback receives m_pam. Update returns true while the task should keep
 * running, and false once it is stopped or its call count is used up.
 */
using UnityEngine;

/// <summary>
/// 基于帧的任务
/// </summary>
public class PlanFrame : PlanTaskBase
{
    public PlanFrame(string sName,int a_Frame,TaskCallBack a_CallBack, object a_pam = null, int a_Count = 1)
    {
        m_Name = sName;
        m_Frame = a_Frame;
        m_nCall = a_Count;
        m_nCurFrame = 0;
        m_CallBack = a_CallBack;
        m_bRun = true;
        m_pam = a_pam;
    }

    public override bool Update()
    {
        if (m_bRun == false)
        {
            return false;
        }
        m_nCurFrame++;
        // A count of 0 repeats without limit, because the method returns true before the
        // decrement.
        if (m_nCurFrame >= m_Frame)
        {
            m_nCurFrame = 0;
            if (m_CallBack != null)
                m_CallBack(m_pam);
            //次数到了
            if (m_nCall == 0)
                return true;
            m_nCall--;
            // With a_Count 2 and a_Frame 3, the callback fires on calls 3 and 6, and call 6
            // returns false.
            if (m_nCall <= 0)
            {
                return false;
            }
        }
        return true;
    }
}
