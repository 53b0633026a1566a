/*
 * Manages the three daily tasks held in PlayerTaskDataManager.mDailyTask. ChageDay draws one
 * random task from each of three id groups, and Init does this only when the list is empty. On
 * creation the singleton subscribes CheckTask to the haveGetTaskAward event, which passes each
 * task message to the daily tasks of the same type and then saves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TaskDaily
{
	static TaskDaily _instance;
	private TaskDaily(){
		EventManager.GetInstance().addEvent(EventKey.haveGetTaskAward,CheckTask);
	}
	public static TaskDaily instance{
		get{
			if(_instance==null){
				_instance = new TaskDaily();
			}
			return _instance;
		}
	}
	public static TaskDaily Instance{ get{ return instance; } }
	/// <summary>
	/// 0 triggers a read from PlayerPrefs, so a stored 0 is read again on each access.
	/// </summary>
	static int _canGetFinishAward=0;
	public static int canGetFinishAward{
		get{
			if(_canGetFinishAward==0){
				_canGetFinishAward= PlayerPrefs.GetInt("taskdailygetfinishaward",0);
			}
			return _canGetFinishAward;
		
		}
		set{
			_canGetFinishAward = value;
			PlayerPrefs.SetInt("taskdailygetfinishaward",_canGetFinishAward);			
		}
	
	}
	public static int Hasgetaward{ get{ return canGetFinishAward; } set{ canGetFinishAward = value; } }
	public static int NowLayer{ get{ return canGetFinishAward; } set{ canGetFinishAward = value; } }
	public void ChageDay(){
		List<TaskData> taskList = PlayerTaskDataManager.GetInstance().mDailyTask;
		// The list is cleared before the checks, so any early return leaves no daily tasks.
		taskList.Clear();
		List<TaskCfgData> cfgList = TaskCfgManager.instance.GetCustomTaskCfgList(TaskKind.daily);
		if(cfgList.Count<3){
			return;		
		}
		List<TaskData> copys = new List<TaskData>();
		List<TaskData> consumes = new List<TaskData>();
		List<TaskData> speis= new List<TaskData>();
		for(int i=0;i<cfgList.Count;i++){
			int id = cfgList[i].id;
			// Groups ids by thousands above 110000; for example, 112005 gives (2005)/1000 = 2,
			// which is the consumes group. Ids that fall in any other group are ignored.
			int classes = (id-110000)/1000;
			TaskData data = new TaskData(cfgList[i].id);
			if(classes==1){
				copys.Add(data);
			}
			if(classes==2){
				consumes.Add(data);
			}
			if(classes==3){
				speis.Add(data);
			}
			
			
		}
		if(copys.Count<1||consumes.Count<1||speis.Count<1){
		   return;
		}
		int index = UnityEngine.Random.Range(0,copys.Count);
		taskList.Add(copys[index]);
		index = UnityEngine.Random.Range(0,consumes.Count);
		taskList.Add(consumes[index]);
		index = UnityEngine.Random.Range(0,speis.Count);
		taskList.Add(speis[index]);
		// Reset only when a full set of three has been drawn.
		canGetFinishAward = 0;
	
	}
	public void Init(){
		List<TaskData> taskList = PlayerTaskDataManager.GetInstance().mDailyTask;
		if(taskList.Count<1){
			ChageDay();
		}
	}
	public void SaveData(){
	}

	public void GeneNewTask(){

	
	}
	/// <summary>
	/// Compares each task's type with the message type. The message must be a
	/// TaskRecord.TaskMessage, because a failed cast leaves it null and it is then dereferenced.
	/// Progress is saved for every type except killenemy.
	/// </summary>
	public void CheckTask(object param,int pos){

		TaskRecord.TaskMessage message = param as TaskRecord.TaskMessage;
		List<TaskData> taskList = PlayerTaskDataManager.GetInstance().mDailyTask;
		TaskType taskType = message.type;
		for(int i=0;i<taskList.Count;i++){
			if(taskList[i].type == (int)taskType)
				taskList[i].UpdateData(message);
		}
		if(taskType!= TaskType.killenemy)
			PlayerTaskDataManager.SaveData();

	}

}
