/*
 * Loads task and achievement settings from JSON text resources into a lazily created singleton,
 * then answers lookups by id or kind. It also picks a daily finish award from two parallel fixed
 * tables, keeping the choice and a seven-bit mask of used picks in PlayerPrefs. This makes each of
 * the seven awards come up once before any repeats. Both load methods return early once their list
 * holds anything, so each file is parsed only once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
public class TaskCfgData{
	public int kind;
	public int id;        
	public int type;        
	public List<int> arg;       
	public int finishstep;       
	public int awardid;         
	public int num;        
	public string title;
	public string des;        
	/// <summary>
	/// Another name for arg; reading or setting it touches the same list.
	/// </summary>
	public List<int> targetInfo{ get{ return arg; } set{ arg = value; } }
}

public class TaskCfgManager {
	private static TaskCfgManager _instance;
	public static TaskCfgManager instance{
		get{
			if (_instance == null){
				_instance = new TaskCfgManager();
			}
			return _instance;
		}
	}
	public static TaskCfgManager Instance{ get{ return instance; } }
	private List<TaskCfgData>  cfgList =new List<TaskCfgData> ();
	private TaskCfgManager(){
		
	}
	public List<TaskAchieveCfg> achieveCfgList = new List<TaskAchieveCfg>();
	public List<TaskAchieveCfg> genAchieveCfgList{ get{ return achieveCfgList; } }
	public List<TaskAchieveCfg> mAchieveCfg{ get{ return achieveCfgList; } }
	public static TaskCfgManager mCfgs{ get{ return instance; } }
	/// <summary>
	/// -1 means not yet read from PlayerPrefs; the stored default is also -1, so an unset value is
	/// read again on each access.
	/// </summary>
	static int mTodayGetFinishAward =-1;
	public static int todayRandomIndex
	{
		get{
			if(mTodayGetFinishAward==-1){
				mTodayGetFinishAward = PlayerPrefs.GetInt("s_TodayRandomFinishAward",-1);			}
			return mTodayGetFinishAward;
		}
		set{
			mTodayGetFinishAward = value;			
			PlayerPrefs.SetInt("s_TodayRandomFinishAward",mTodayGetFinishAward);
		}
	}
	public static int NowTask{ get{ return todayRandomIndex; } set{ todayRandomIndex = value; } }
    /// <summary>
    /// 0 means not yet read; a stored mask of 0 is read again on each access.
    /// </summary>
    static int mAwardRandFlag = 0;
    public static int awardRandFlag
    {
        get
        {
            if(mAwardRandFlag == 0)
            {
                mAwardRandFlag = PlayerPrefs.GetInt("s_awardrandflag");
            }
            return mAwardRandFlag;
        }
        set
        {
            mAwardRandFlag = value;
            PlayerPrefs.SetInt("s_awardrandflag",mAwardRandFlag);
        }
    }

	public static int[] awardList = new int[7]{10401,10402,10403,10404,10405,10406,10407};//礼包ID
	/// <summary>
	/// Counts parallel to awardList by index.
	/// </summary>
	public static int[] awardNumList = new int[7]{5,3,3,2,2,1,1};
	public void LoadCfgData(){
		if(cfgList.Count!=0){
			return;			
		}
		TextAsset bindata =Resources.Load("TaskCfgData") as TextAsset;

		JsonData data = JsonMapper.ToObject(bindata.text);
		int count = data.Count;
		for (int j=0;j<count;j++)
		{
			JsonData newData = data[j];
			TaskCfgData cfg = new TaskCfgData();
			cfg.kind = newData["kind"].ValueAsInt();
			cfg.id = newData["id"].ValueAsInt();
			cfg.type = newData["type"].ValueAsInt();
			
			cfg.arg = AnalyString(newData["arg"]);
			cfg.finishstep = newData["finishstep"].ValueAsInt();
			cfg.awardid = newData["awardid"].ValueAsInt();
			
			cfg.num = newData["num"].ValueAsInt();
			cfg.des = newData["des"].ValueAsString();
			cfg.title = newData["title"].ValueAsString();                       
			cfgList.Add(cfg);
		}
	}

	public void LoadAchieveCfgData(){
		if(achieveCfgList.Count!=0){
			return;			
		}
		TextAsset bindata =Resources.Load("TaskAchieveCfgData") as TextAsset;
		JsonData data = JsonMapper.ToObject(bindata.text);
		int count = data.Count;
		for (int j=0;j<count;j++)
		{
			JsonData newData = data[j];
			TaskAchieveCfg cfg = new TaskAchieveCfg();

			cfg.flagid = newData["cj"].ValueAsInt();
			cfg.awardid = newData["awardid"].ValueAsInt();			
			
			cfg.num = newData["num"].ValueAsInt();

			achieveCfgList.Add(cfg);
		}
	}
	

	/// <summary>
	/// Turns a config field into ints. A null value or the text "null" gives an empty list. An
	/// empty string gives one int read directly. Any other text is split on '_', so "2_3_1" gives
	/// [2,3,1]. int.Parse throws if any piece is not a number.
	/// </summary>
	public static List<int> AnalyString(JsonData data){
		string[] strs;
		List<int> list = new List<int>();
		string value =data.ValueAsString();
		if(value == null||value.Equals("null")){
			return list;		
		}
		if(value.Length<1){
			list.Add(data.ValueAsInt());
			return list;			
		}
		strs = value.Split('_');
		for (int i = 0; i < strs.Length; i++) {
			int num = int.Parse(strs[i]);
			list.Add(num);
		}
		return list;
	}




	/// <summary>
	/// Linear scan that returns the first row with a matching id, or null if there is none.
	/// </summary>
	public TaskCfgData GetTaskCfg(int id){
		for(int i=0;i<cfgList.Count;i++){
			if(cfgList[i].id == id){
				return cfgList[i];
			}		
		}
		return null;
	}

	public List<TaskCfgData> GetCustomTaskCfgList(TaskKind taskkind){
		List<TaskCfgData> clist = new List<TaskCfgData>();
		for(int i=0;i<cfgList.Count;i++){
			if(cfgList[i].kind == (int)taskkind){
				clist.Add(cfgList[i]);
			}		
		}
		return clist;
	}
	/// <summary>
	/// Returns the cached list itself, so changes made by the caller alter the loaded settings.
	/// </summary>
	public List<TaskCfgData> GetAllCfgList(){
		return cfgList;
	}
	/// <summary>
	/// Looks up id and count at the same index, so index 2 gives awardList[2] with count 3.
	/// </summary>
	public static PropData GetTodayFinishAward(){
		PropData data = new PropData();
		int index = GetTodayFinishAwardIndex();
		data.id = awardList[index];
		data.num = awardNumList[index];

		return data;	
	}
    /// <summary>
    /// A new pick happens only while todayRandomIndex is -1. Otherwise the stored pick is returned.
    /// The candidates are the bits 0 to 6 that are still clear, so a mask with bits 0 and 2 set
    /// gives 1, 3, 4, 5 and 6. When all seven bits are set, the mask is cleared and every index
    /// becomes eligible again. Random.Range excludes its upper bound, so ind is always a valid
    /// position. The chosen bit is then set and saved.
    /// </summary>
    static int GetTodayFinishAwardIndex()
    {
        if (todayRandomIndex != -1)
        {
            return todayRandomIndex;
        }
        List<int> cloneflag = new List<int>();
        for (int i = 0; i < 7; i++)
        {
            if (BitTools.GetBitValue(awardRandFlag, i) == false)
            {
                cloneflag.Add(i);
            }
        }
        if (cloneflag.Count == 0)
        {
            awardRandFlag = 0;
            for (int i = 0; i < 7; i++)
            {
                cloneflag.Add(i);
            }
        }
        int ind = UnityEngine.Random.Range(0, cloneflag.Count);
        todayRandomIndex = cloneflag[ind];
        int flag = BitTools.SetBitValue(awardRandFlag, todayRandomIndex, true);
        awardRandFlag = flag;
        return todayRandomIndex;
    }
}
