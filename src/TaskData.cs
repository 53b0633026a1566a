/*
 * Holds the progress of one task, copied from its settings row with a single award. UpdateData
 * chooses an update rule by task type. Each rule reads the row's arg list together with the latest
 * TaskRecord entry or a message, and moves mCurStep. IsFinish then compares mCurStep with
 * mSumStep.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TaskData
{// id   kind  type  mCurStep  mSumStep mTitle mDes mAwards
	public int id;        
	public int kind;        
	public int type;
	public int mCurStep;
	public int mSumStep;
	public string mTitle;
	public string mDes;
	public List<PropData> mAwards;
	public bool mGetAward;
	
	/// <summary>
	/// The settings row for taskid must exist, because cfg is dereferenced without a check.
	/// </summary>
	public TaskData(int taskid){
		id = taskid;
		TaskCfgData cfg = TaskCfgManager.instance.GetTaskCfg(id);
		kind = cfg.kind;
		mCurStep = 0;
		mSumStep = cfg.finishstep;
		mTitle = cfg.title;
		mDes = cfg.des;
		type = cfg.type;
		mAwards = new List<PropData>();
		PropData data = new PropData();
		data.id = cfg.awardid;
		data.num = cfg.num;
		mAwards.Add(data);
		
	}
	/// <summary>
	/// Returns false in every path. Types 2, 3, 5 and 8 read the message, so they need a non-null
	/// one. Type 9 changes nothing, but the red flag is still refreshed for every task whose
	/// settings row exists.
	/// </summary>
	public bool UpdateData(TaskRecord.TaskMessage message=null){
		TaskCfgData cfg = TaskCfgManager.instance.GetTaskCfg(id);
		if(cfg==null){		
			return false;
						
		}
		if(type==1){
			UpdateCopy();
		}
		if(type==2){
			UpdateEndless((int)message.mTaskFindesId);
		}
		if(type==3){//终防
			UpdateSpec(message);

		
		}
		if(type==4){//魂装
			UpdateCollectWeapons();
		}
		if(type==5){//圣物
			UpdateUseProp(message);
		}
		if(type==6){//在线
			UpdateOnline();
		}
		if(type==7){//死魂者
			UpdateEnemy();
		}
		if(type==8){//培养
			UpdateWeaponGrow(message);
		}
		if(type==9){
			
		}
			
		PlayerTaskDataManager.UpdateMainRedFlag();
		return false;
	}

	/// <summary>
	/// Uses only the most recent copy record. An empty arg counts any completion. arg[0] is
	/// compared with level + 1. With three args, chapter and num must match as well, so [2,3,5]
	/// counts level 1, chapter 3, num 5. Progress is capped at mSumStep.
	/// </summary>
	void UpdateCopy(){
		List<TaskRecord.CopyInfo> clist = TaskRecord.Instance.copyList;
		if(	clist.Count<1){
			return;}
		TaskCfgData taskCfg = TaskCfgManager.instance.GetTaskCfg(id);
		List<int> arg = taskCfg.arg;
		if(arg.Count<1){
			mCurStep++;
			if(mCurStep>mSumStep){
				mCurStep = mSumStep;
			}
			return;		
		}
		
		TaskRecord.CopyInfo info = clist[clist.Count-1];
		if(arg.Count==1&&arg[0]==(int)info.level+1){
			mCurStep++;
		}
		if(arg.Count==3&&arg[0]==(int)info.level+1
		   &&arg[1]==info.chapter&&arg[2]==info.num){
			mCurStep++;
		}
		if(mCurStep>mSumStep){
			mCurStep = mSumStep;
		}		
	
	}


	void UpdateEndless(int endlesskind){
		List<TaskRecord.CopyInfo> clist = TaskRecord.Instance.copyList;
		if(	clist.Count<1){
			return;}
		TaskCfgData taskCfg = TaskCfgManager.instance.GetTaskCfg(id);
		List<int> arg = taskCfg.arg;
		// Mode 0 keeps the highest num, mode 1 counts each run, and mode 2 keeps the highest
		// gl.endlessWaveCount. Progress is not capped here.
		if(arg.Count!=1||arg[0]!=endlesskind){
			return;
		}
		TaskRecord.CopyInfo info = clist[clist.Count-1];
		// Only a last record with chapter 0 counts.
		if(info.chapter!=0){
			return;
		}
		if(arg[0]==0&&info.num>mCurStep){
			mCurStep = info.num;		
		}
		if(arg[0]==1){
			mCurStep ++;		
		}
		if(arg[0]==2&&gl.endlessWaveCount>mCurStep){
			mCurStep = gl.endlessWaveCount;		
		}

		
	}
	void UpdateSpec(TaskRecord.TaskMessage message){
		TaskCfgData taskCfg = TaskCfgManager.instance.GetTaskCfg(id);
		List<int> arg = taskCfg.arg;
		if(arg.Count!=1||message.mTaskFindesId!=arg[0]){
			return;
		}
		// Modes 3, 4 and 6 count occurrences. Modes 5, 7 and 8 keep the largest mParam seen,
		// truncated to int.
		if(arg[0]==3||arg[0]==4||arg[0]==6){
			mCurStep++;
		}
		if(arg[0]==5||arg[0]==7||arg[0]==8){
			if(message.mParam>mCurStep){
				mCurStep = (int)message.mParam;
			}	
		
		}

	}
	void UpdateUseProp(TaskRecord.TaskMessage message){
		TaskCfgData taskCfg = TaskCfgManager.instance.GetTaskCfg(id);
		List<int> arg = taskCfg.arg;
		if(arg.Count!=1){
			return;
		}
		if(arg[0]==message.mTaskFindesId){
			mCurStep ++;
		}

	}
	void UpdateCollectWeapons(){
		
		TaskCfgData taskCfg = TaskCfgManager.instance.GetTaskCfg(id);
		List<int> arg = taskCfg.arg;

		List<WeaponData> playerWeaponsList= PlayerWeaponDataManager.GetInstance()._weaponList;		
		// Only arg [0] applies; it sets progress to the player's current weapon count instead of
		// adding to it.
		if(arg.Count==1&&arg[0]==0){
			mCurStep = playerWeaponsList.Count;
		}
	
	
	}
	void UpdateWeaponGrow(TaskRecord.TaskMessage message){
		TaskCfgData taskCfg = TaskCfgManager.instance.GetTaskCfg(id);
		List<int> arg = taskCfg.arg;

		// Modes 1 to 3 each add one. Any other matching mode passes the check but changes nothing.
		if(arg.Count!=1||message.mTaskFindesId!=arg[0]){
			return;		
		}
		if(arg[0] ==1){
			mCurStep++;
		}
		if(arg[0] ==2){
			mCurStep++;
		}
		if(arg[0] ==3){
			mCurStep++;
		}
	


	}
	void UpdateEnemy(){
		List<TaskRecord.KillEnemyInfo> killList = TaskRecord.Instance.killEnemyList;
		if(	killList.Count<1){

			return;}
		TaskCfgData taskCfg = TaskCfgManager.instance.GetTaskCfg(id);
		List<int> arg = taskCfg.arg;
		if(arg.Count<1){
			return;
		}
		TaskRecord.KillEnemyInfo info = killList[killList.Count-1];
		// Each of the four args matches scene, isBing, kind and weapon in order, and 0 matches
		// anything. For example, [0,1,0,0] counts every kill with isBing equal to 1.
		if(arg.Count == 4){
			if(arg[0]==0||arg[0]==info.scene){
				if(arg[1]==0||arg[1]==info.isBing){
					if(arg[2] == 0||arg[2]==info.kind){
						if(arg[3] == 0||arg[3]==info.weapon){
							mCurStep ++;
								
						}
					}		
				}		
			}
		
		}
	}
	void UpdateOnline(){

		int totalTime = mSumStep*60;//n分钟
		int time = TaskOnline.GetCurOnlineTime();
		// Whole minutes from online seconds, so 150 seconds gives 2.
		mCurStep = time/60;

	}
	public  bool IsFinish(){
		return mCurStep>=mSumStep; 
	
	}

}
