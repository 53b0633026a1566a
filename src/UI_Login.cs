/*
 * Keeps two check-in counters in PlayerPrefs behind static caches and, while enabled, raises
 * mNowCount by one each time the calendar date passes, capped at 7.
 */
using UnityEngine;
using System;

public class UI_Login : MonoBehaviour {
	public DateTime lastTime;
	static int m_CheckInCount;
	static int m_NowCount = 1;
	public static int GetCount{
		get{
			if (m_CheckInCount == 0) {
				m_CheckInCount = PlayerPrefs.GetInt ("staticgetcount", 0);
			}
			return m_CheckInCount;
		}
		set {
			m_CheckInCount = value;
			PlayerPrefs.SetInt ("staticgetcount", m_CheckInCount);
		}
	}
	public static int mNowCount{
		get{
			if (m_NowCount == 1) {
				m_NowCount = PlayerPrefs.GetInt ("mNowCount", 1);
			}
			return m_NowCount;
		}
		set {
			m_NowCount = value;
			PlayerPrefs.SetInt ("mNowCount", m_NowCount);
		}
	}
	void Awake(){
		lastTime = System.DateTime.Now;
	}
	void Update(){
		// lastTime is reset after each increment, so one date change adds exactly one.
		if (System.DateTime.Now.Date > lastTime.Date) {
			if (lastTime.Date != System.DateTime.Now.Date) {
				mNowCount++;
				if (mNowCount >= 7) {
					mNowCount = 7;
				}
				lastTime = DateTime.Now;
			}
		}
	}
}
