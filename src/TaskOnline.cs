/*
 * Tracks today's online time as a saved sum of seconds plus the time since a saved start
 * timestamp. SaveOnlineTime, run by the saveOnlineTime event that Init registers, adds the elapsed
 * time to the sum and restarts the clock. It then updates the unfinished online tasks. ChangeDay
 * sets the sum back to zero.
 */
using System.Collections.Generic;
using UnityEngine;
public class TaskOnline  {  
	static int _sumOnlineTime = 0;
	/// <summary>
	/// The comment gives 0 as the normal mark.
	/// </summary>
	public static int exMark = 0;	//在线奖励角标(0 普通)
	//玩家当天第一次登陆，记录时间
	static int _firstDayPlay=0;
	public static int firstDayPlay{ 
		get{
			if(_firstDayPlay == 0){
				_firstDayPlay= PlayerPrefs.GetInt("playerfirstdayplay" ,0 );
			}
			return _firstDayPlay;
		}
		set{
			_firstDayPlay = value;			
			PlayerPrefs.SetInt("playerfirstdayplay" , _firstDayPlay );
		}
	
	}
	/// <summary>
	/// 0 means not yet read; the value is stored in PlayerPrefs as a float.
	/// </summary>
	static double _onLineStartTime = 0;
	//玩家在线开始计时时间
	public static double onLineStartTime{
		get{
			if(_onLineStartTime == 0){
				_onLineStartTime = PlayerPrefs.GetFloat("onlinetime",0);
			}
			return _onLineStartTime;
		}
		set{
			_onLineStartTime = value;			
			PlayerPrefs.SetFloat("onlinetime",(float)_onLineStartTime);		
		}
	}
	public static int mSumOnlineTime
	{
		get{
			if(_sumOnlineTime == 0){
				_sumOnlineTime = PlayerPrefs.GetInt("sumonlinetime" ,0 );			
			}
			return _sumOnlineTime;		
		}
		set{
			_sumOnlineTime = value;			
			PlayerPrefs.SetInt("sumonlinetime" ,_sumOnlineTime );						
		}
	
	}

	public static void Init(){
		onLineStartTime = TimeTool.GetCurTimeUnix();
		EventManager.GetInstance().addEvent(EventKey.saveOnlineTime,HandleOnlineTime);	
	}

	static void HandleOnlineTime(object param ,int pos){
		SaveOnlineTime();	
	}
	
	public static  void ChangeDay(){
		mSumOnlineTime = 0;	
		onLineStartTime = TimeTool.GetCurTimeUnix();
	
	}
	public static void SaveOnlineTime(){
		mSumOnlineTime = GetCurOnlineTime();
		onLineStartTime = TimeTool.GetCurTimeUnix();
		UpdatePlayData();

	}
	/// <summary>
	/// Tasks already at or past mSumStep are skipped.
	/// </summary>
	static void UpdatePlayData(){
		List<TaskData> datas = PlayerTaskDataManager.GetInstance().mOnlineTask;
		for(int i=0;i<datas.Count;i++){
			if(datas[i].mCurStep<datas[i].mSumStep){
				datas[i].UpdateData(null);
			}
		}
	}
	
	/// <summary>
	/// For example, a sum of 600 with a start of 1000 and a current time of 1090 gives 690 seconds.
	/// </summary>
	public static int GetCurOnlineTime(){
		return mSumOnlineTime + (int)( TimeTool.GetCurTimeUnix()-onLineStartTime);
	}




}
