/*
 * Runs a callback on a time interval measured with Time.realtimeSinceStartup, which Time.timeScale
 * does not affect. Update fires once more than m_Endtime seconds have passed since the last
 * firing. It returns true while running and false when stopped or once the count is used up, with
 * a count of 0 repeating without limit.
 */
using UnityEngine;

/// <summary>
/// 间隔时间类型的任务
/// </summary>
public class PlanTime : PlanTaskBase
{
    public PlanTime(string sName, float a_fFlag, TaskCallBack a_CallBack, object a_pam = null, int a_Count = 1)
	{
		m_Name = sName;
		m_Endtime = a_fFlag;
		m_Time = Time.realtimeSinceStartup;
	 	m_nCall = a_Count;
		m_CallBack = a_CallBack;
		m_bRun = true;
	    m_pam = a_pam;
	}

    public override bool Update()
    {
        if (m_bRun==false)
        {
            return false;
        }
		if (Time.realtimeSinceStartup - m_Time > m_Endtime)
		{
			// The interval restarts from the moment of firing, so a late Update pushes later
			// firings back instead of catching up.
			m_Time = Time.realtimeSinceStartup;
			if (m_CallBack!=null)
				m_CallBack(m_pam);
			//执行次数到了
			if (m_nCall == 0)
				return true;
			m_nCall--;
			if (m_nCall <= 0)
			{
				return false;
			}

		}


        return true;
    }
}
