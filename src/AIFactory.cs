/*
 * Loads the current level's enemy spawn data from an XML resource, creates one hidden enemy for
 * each run of points that share a name, and releases the enemies wave by wave. init picks the
 * level path, with a tutorial variant where one applies, and parses it through readAIFromXml and
 * addAIPoint. BurnAI then fills waveList from liveList by wave number and starts the creatAI
 * coroutine, which activates enemies by their burn time. AIdead takes a dead enemy and its
 * ShootInfo: it records kill statistics and streak scores in gl, plays the final-kill camera once
 * every live enemy is removed, and starts the next wave once the current one is all removed.
 * liveList holds every enemy spawned for the level and waveList holds the current wave's subset;
 * Reset destroys the first, empties the second and reloads the level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Globalization;

public class AIFactory : MonoBehaviour
{
	/// <summary>
	/// Found by the "Player" tag in Start; getPlayer and getFrined both return it.
	/// </summary>
	GameObject player;
	GameObject[] aistart;
	
	/// <summary>
	/// Indexed by the XML "kind" value in addAIPoint, so each kind used in the level file must be a
	/// valid index here.
	/// </summary>
	public GameObject[] AIPrefabs;
	private GameObject thisObj;
	private int thisAIKind;
	/// <summary>
	/// Set by addAIPoint to the most recently instantiated enemy, and stays null until the level
	/// file yields one; Update reads its Allwave as the level's total wave count.
	/// </summary>
	private AILevelBasic aiLevelCfg;
	/// <summary>
	/// A single scratch point that every XML point is parsed into; fields a point leaves out keep
	/// the previous point's values, and only parachuteKind is replaced between points.
	/// </summary>
	private AIRunPoint aiPointCfg;
	/// <summary>
	/// Current wave number, counted from 0; FILLAI selects enemies whose waves value equals it, and
	/// Update publishes it as tmpWaves+1.
	/// </summary>
	public int tmpWaves;
	

/// <summary>
/// Time of the last kill that counted toward a streak; compared against hitAcceptRange in AIdead.
/// </summary>
private float lastHitTime;
	public int thisWaveSurvivalNumber;
	
	private PlayerControl playerControl;
	
	/// <summary>
	/// Set when every live enemy is removed; Update does nothing while it is true, until Reset
	/// clears it.
	/// </summary>
	private bool isframe;
	private Camera playerCam;
	public Vector3 beHitPosition;
	private GameObject thisHostage;
	
	
	public GameObject BloodSplatters;
	public GameObject addBloodSpec; //口中吐血特效
	


	/// <summary>
	/// Tick counter for creatAI, advanced once per second; waveIndex below counts the wave members
	/// already activated.
	/// </summary>
	int AIIndex;
	int waveIndex;
	int waveNumber;
	bool isTimerChanged;
	/// <summary>
	/// liveList normally holds no duplicates because AIadd checks first; waveList is emptied
	/// without destroying anything, since its members are also in liveList.
	/// </summary>
	private List<GameObject> liveList = new List<GameObject>();
	private List<GameObject> waveList = new List<GameObject>();
	
	/// <summary>
	/// Seconds; a kill within 6 seconds of the previous counted kill continues the streak, and a
	/// later one starts a new streak.
	/// </summary>
	private float hitAcceptRange = 6f; //连杀距离
	
	/// <summary>
	/// Passes the amount and the effect prefab to addBlood on every current-wave enemy, skipping
	/// any that carry an AIParachute component.
	/// </summary>
	public void AddBlood(int t)
	{
		for(int i=0;i < waveList.Count ;i++)
		{
			if(waveList[i].GetComponent<AIParachute>())
			{
				continue;
			}
			waveList[i].GetComponent<AILevelBasic>().addBlood(t,addBloodSpec);
		}
	}
	
	
	/// <summary>
	/// aiPointCfg must exist before init runs, because readAIFromXml parses every point into it.
	/// </summary>
	void Start()
	{
		 player = GameObject.FindGameObjectWithTag("Player");
		 playerControl = player.GetComponent<PlayerControl>();
		 thisObj = gameObject;
		 aiPointCfg = new AIRunPoint();
		 isframe = false;
		init();
		
	}
	
	/// <summary>
	/// Under a matching tutorial step the path gets a "g" suffix, so level "01" at step 5 loads
	/// "AIPATH/AiPath01g". Only that "01g" case waits for the GuiderCreateAI event before starting
	/// wave 0; every other case starts at once.
	/// </summary>
	public void init()
	{
		string levelStr = GameObject.Find("init").GetComponent<init>().LevelIndex;
		bool isGuiderSecen = CheckGuiderScene(levelStr);
		GuiderManager.isGuideScene = isGuiderSecen;
		if(isGuiderSecen)
		{
			levelStr += "g";
		}
		readAIFromXml("AIPATH/AiPath"+ levelStr);
	    if(!isGuiderSecen || !levelStr.Equals("01g"))
		{
			BurnAI();
			tmpWaves = 0 ;
			lastHitTime = Time.time;
		}else{
			EventManager.GetInstance().addEvent(EventKey.GuiderCreateAI,GuiderCreatAI);
		}
		EventManager.GetInstance().addEvent(EventKey.GuiderRefreshAI,GuiderFrefreshAI);
	}
   
	/// <summary>
	/// Loads the level path without any tutorial suffix and without the wave start that init
	/// performs.
	/// </summary>
	IEnumerator ReadXML()
	{
		string levelIndex = GameObject.Find("init").GetComponent<init>().LevelIndex;
		readAIFromXml("AIPATH/AiPath" + levelIndex);
		yield return 0;
	}
	
	
	/// <summary>
	/// Starts wave 0 when the tutorial event fires; the event arguments are ignored.
	/// </summary>
	private void GuiderCreatAI(object _,int e)
	{
		BurnAI();
		tmpWaves = 0 ;
		lastHitTime = Time.time;
	}
	
	void OnDestroy()
	{
		EventManager.GetInstance().removeEvent(EventKey.GuiderCreateAI,GuiderCreatAI);
		EventManager.GetInstance().removeEvent(EventKey.GuiderRefreshAI,GuiderFrefreshAI);
	}
	
	/// <summary>
	/// True only while guiding is active and the level/step pair is "01"/5, "02"/26 or "03"/56.
	/// </summary>
	private bool CheckGuiderScene(string levelStr)
	{
		if(!GuiderManager.isGuiding)
		{
			return false;
		}
		if(levelStr.Equals("01") && GuiderManager.stepIndex == 5)
		{
			return true;
		}else if(levelStr.Equals("02") && GuiderManager.stepIndex == 26)
		{
			return true;
		}else if(levelStr.Equals("03") && GuiderManager.stepIndex == 56)
		{
			return true;
		}
		return false;
	}
	
	void refresh()
	{
		player.GetComponent<PlayerControl>().refresh();
		Reset();
	}
	
	/// <summary>
	/// When gl.isFreshAI is set, the level is rebuilt and the flag cleared. Whenever aiLevelCfg
	/// exists, the published wave index is then overwritten with tmpWaves+1, for example 3 during
	/// wave 2.
	/// </summary>
	void Update()
	{
		if(isframe == true)
		{
			return;	
		}
		if(gl.isFreshAI == true)
		{
			refresh();
			gl.AIWaveIndex =0;
			gl.isFreshAI = false;
		}

	
		if(aiLevelCfg)
		{
			gl.AIWaveIndex=tmpWaves+1;
			gl.AIWaveIndexALL = aiLevelCfg.Allwave;
		}
			
	}
	
	
	
	/// <summary>
	/// Forwards the flag to SetSlow_EAM on every enemy in liveList, including those outside the
	/// current wave.
	/// </summary>
	public void setAllAIPauesStates(bool t)
	{
		for( int i = 0; i < liveList.Count;++i)
		{
		 	AILevelBasic tmpAILevelConfig = liveList[i].GetComponent<AILevelBasic>();
			tmpAILevelConfig.SetSlow_EAM(t);
		}
	}	
	
	
	/// <summary>
	/// Walks from the end and removes one entry per pass, so the list ends empty; with isDestory
	/// the removed GameObjects are destroyed as well.
	/// </summary>
	private void clearList(ref List<GameObject> obj , bool isDestory)
	{
		if(obj.Count == 0)
		{
			return;	
		}
		
		GameObject tmpObj;
		for(int i = obj.Count -1 ; i > -1 ; i--)
		{
			tmpObj = obj[i];
			obj.Remove(tmpObj);
			if(isDestory)
			{
				Destroy(tmpObj);
			}
		}
		
	}
	
	/// <summary>
	/// Only liveList is destroyed, because every waveList member is also in liveList. init then
	/// rereads the XML, spawns the level's enemies again and starts wave 0, and isframe is cleared
	/// so Update resumes.
	/// </summary>
	public void Reset()
	{
		clearList(ref waveList,false);
        clearList(ref liveList ,true);
		
		init();
        isframe = false;
	}
	
	/// <summary>
	/// Releases the current wave one tick per second: each enemy whose burn time, rounded up to a
	/// whole tick, equals the tick count is activated. The loop ends when every wave member has
	/// been activated.
	/// </summary>
	IEnumerator creatAI()
	{		
		do
		{
			for(int i = 0;i < waveList.Count ; i++)
			{
				GameObject o = waveList[i];
				// A burn time of 2.5 is rounded up to the tick 3, so the enemy waits at least as long.
				if(Mathf.CeilToInt(o.GetComponent<AILevelBasic>().getBurnTime()) == AIIndex)
				{
					waveIndex++;
					o.SetActiveRecursively(true);
					o.GetComponent<AILevelBasic>().live();
				}
			}
			// Tick 0 is checked before the first wait, so a burn time of 0 activates at once. An
			// empty wave passes once, waits one second and ends because 0 < 0 is false.
			yield return new WaitForSeconds(1f);
			AIIndex++;
		}while(waveIndex < waveList.Count);
	}
	
	
	/// <summary>
	/// After the delay, the wave advances only if waveNumber still equals tmpWaves.
	/// </summary>
	IEnumerator DelayBornNextWaveAI(float ft)
	{
		yield return new WaitForSeconds(ft);
		if(waveNumber == tmpWaves)
		{	
			clearList(ref waveList,false);
			tmpWaves++;
			BurnAI();
		}
	}
	/// <summary>
	/// Schedules each wave member through PlanTool as a task named "CreateAI" plus its index, due
	/// at that member's burn time, with the GameObject handed to BornOneAI.
	/// </summary>
	private void MyCreateAI()
	{
		for(int i = 0; i < waveList.Count ; i++)
		{
			GameObject o = waveList[i];
			PlanTool.Instance.AddTimeTask("CreateAI" + i,o.GetComponent<AILevelBasic>().getBurnTime(),BornOneAI,o , 1);
		}
	
	}
	
	/// <summary>
	/// Performs the same activation as creatAI: activates the object recursively, then calls live
	/// on it.
	/// </summary>
	private void BornOneAI(object o)
	{
		if(o == null)
		{
			return;
		}
		
		GameObject obj = o as GameObject ;
		obj.SetActiveRecursively(true);
		obj.GetComponent<AILevelBasic>().live();
	}
	
	
	private void FILLAI()
	{
		waveList.Clear();
		foreach(GameObject obj in liveList)
		{
			AILevelBasic mAICfg = obj.GetComponent<AILevelBasic>();
			if(mAICfg.waves == tmpWaves)
			{
				waveList.Add(obj);
			}else
			{
				continue;
			}
		}
	}
	/// <summary>
	/// The counters are zeroed before the coroutine starts, because creatAI relies on them starting
	/// at 0.
	/// </summary>
	private void BurnAI()
	{
		FILLAI();
		AIIndex = 0;
		waveIndex = 0;
		StartCoroutine(creatAI());
	}
	
	/// <summary>
	/// Shoelace formula. For (0,0), (2,0), (0,2) the signed sum is 4, and halving it gives an area
	/// of 2.
	/// </summary>
	private float triangleArea(float x1, float y1, float x2, float y2, float x3, float y3)
	{
 		return Mathf.Abs((x1*y2+x2*y3+x3*y1-x2*y1-x3*y2-x1*y3)/2);
	}
	
	
	/// <summary>
	/// Works on the ground plane, using x and z and ignoring height. A point is inside when the
	/// three triangles it forms with the corners add up to the whole area; any outside point gives
	/// a larger sum. The 0.01 tolerance absorbs rounding, and points on an edge count as inside.
	/// </summary>
	private bool isINTriangle(Vector3 p,Vector3 v1,Vector3 v2,Vector3 v3)
	{
		float px = p.x;
		float py = p.z;
		
		float v1x = v1.x;
		float v1y = v1.z;
		
		float v2x = v2.x;
		float v2y = v2.z;
		
		float v3x = v3.x;
		float v3y = v3.z;
		
		float s = triangleArea(v1x,v1y,v2x,v2y,v3x,v3y);
		float v = triangleArea(v1x,v1y,v2x,v2y,px,py);
		v += triangleArea(v1x,v1y,px,py,v3x,v3y);
		v += triangleArea(px,py,v2x,v2y,v3x,v3y);
		
		if(Mathf.Abs(s - v) <= 0.01f)
		{
			return true;
		}
		
		return false;
	}
	
	
	/// <summary>
	/// The wedge runs from thisT to two points dist ahead, turned 30 degrees left and right in yaw.
	/// An enemy inside it is assigned to the side whose corner is nearer along world x, not local
	/// x; equal distances block neither side. For example, a first enemy nearer the left corner
	/// gives 1, and a later one nearer the right gives 3, which then stays.
	/// </summary>
	public int AILeftORright(Transform thisT,float dist)
	{	
		//forward
		Quaternion ru = thisT.rotation;
	
		Vector3 centerP = thisT.position + ru * Vector3.forward * dist;
	
		Quaternion rLeft  = Quaternion.Euler(thisT.rotation.eulerAngles.x,thisT.rotation.eulerAngles.y - 30 ,thisT.rotation.eulerAngles.z);
		Quaternion rRight = Quaternion.Euler(thisT.rotation.eulerAngles.x,thisT.rotation.eulerAngles.y + 30 ,thisT.rotation.eulerAngles.z);
		
		Vector3  oLeft = thisT.position + rLeft * Vector3.forward * dist ;
		
		Vector3  oRight = thisT.position + rRight * Vector3.forward * dist ;		
		
		int rel = 0; //0 左右都可以  1 左不可以  2 右不可以   3  左右都不可以
		
		foreach(GameObject o in waveList)
		{
			if(o.GetComponent<AILevelBasic>().isRemove)
			{
				continue;
			}
			
			// Enemies outside the wedge are skipped; only those inside it are counted as blocking
			// a side.
			if(!isINTriangle(o.transform.position , thisT.position,oLeft,oRight) || o.transform == thisT)
			{
				continue;	
			}
			
			if(Mathf.Abs(o.transform.position.x -  oLeft.x) < Mathf.Abs(o.transform.position.x - oRight.x ))
			{
				if(rel == 0)
				{
					rel = 1;
				}
				if(rel == 2)
				{
					rel = 3;
				}
			}
			
			if(Mathf.Abs(o.transform.position.x -  oLeft.x) > Mathf.Abs(o.transform.position.x - oRight.x ))
			{
				if(rel == 0)
				{
					rel = 2;
				}
				if(rel == 1)
				{
					rel = 3;
				}
			}
		}
		
		return rel;
		
	}
	
	public GameObject getPlayer()
	{
		return player;
	}
	
	public GameObject getFrined()
	{
		return player;
	}
	
	private void createAllAI()
	{
		GameObject ai = GameObject.Instantiate(AIPrefabs[thisAIKind],this.transform.position,this.transform.rotation) as GameObject;
	}
	
	/// <summary>
	/// Ignores an object that is already tracked.
	/// </summary>
	public void AIadd(GameObject o)
	{
		if(liveList.Contains(o))
		{
			return ;
		}
		
		liveList.Add(o);
	}
	
	/// <summary>
	/// Counts the entries flagged isRemove. An empty list returns 0, which equals its Count, but
	/// AIdead returns early unless the enemy is in both lists, so its checks never see an empty
	/// list.
	/// </summary>
	private int getDeadNumber(List<GameObject> oList)
	{
		int rel = 0;
		foreach(GameObject o in oList)
		{
			if(o.GetComponent<AILevelBasic>().isRemove)
			{
				rel++;
			}
		}
		
		
		return rel;
		
	}

	/// <summary>
	/// Calls deadCallback on every live enemy flagged isWaitDead.
	/// </summary>
	public void allDead()
	{
		
		foreach(GameObject o in liveList)
		{
			if(o.GetComponent<AILevelBasic>().isWaitDead)
			{
				o.GetComponent<AILevelBasic>().deadCallback();
			}
		}
		
	}
	
	
	/// <summary>
	/// 处理救出的无尽模式特殊AI
	/// </summary>
	/// <param name="t">Hostage Transform</param>
	private void HandlWuJinAiDead(Transform t,ShootInfo s)
	{	
		// Only a primary shot counts. The hostage's kind is read from the AILevelBasic on its root
		// object.
		if(!s.isPrimary)
		{
			return ;
		}
		gl.isKilledWEJinSpecialHostage = true;
		gl.WUjinSpecialHostageKind = (int)t.root.GetComponent<AILevelBasic>().AIKind;
		EventManager.GetInstance().dispath(EventKey.WuJinHostageSaved,t,0);
		
		if(AudioManger.Instance != null)
		{
			AudioManger.Instance.PlayGeneAudio(gameObject,AudioCfg.Gun.bigReward,false,true,1f,false);	
		}
			
	}
	
	/// <summary>
	/// Adds the boss to both lists without the duplicate check that AIadd makes, so it counts
	/// toward both the wave and the all-dead check.
	/// </summary>
	public void AddBOSSTOList(GameObject o)
	{
	    liveList.Add(o);
		waveList.Add(o);
	}
	/// <summary>
	/// Audio and HUD text are cleared for any object passed in, but scoring and wave progress apply
	/// only to enemies tracked in both lists.
	/// </summary>
	public void AIdead(GameObject g, ShootInfo shootInfo)
	{
		
		if(AudioManger.Instance != null)
		{
			AudioManger.Instance.StopGeneAudio(g);
		}
		EnemyHUD hud = g.transform.GetComponent<EnemyHUD>();
		if(hud!=null)
		{
			hud.CleanText();
		}


		Vector3 t = shootInfo.EnemyDead;
		Vector3 e = shootInfo.arrowHitDir;
		int weapon = shootInfo.WeaponTye;
		
	
		// A kill of an enemy outside the current wave stops here, so it neither scores nor
		// advances the wave.
		if(!liveList.Contains(g) || !waveList.Contains(g))
		{
			return ;
		}
		
		AILevelBasic LevelConfig = g.GetComponent<AILevelBasic>() ;
		
		// An animal that escapes (TreatMonster) leaves its wave without counting as a kill.
		if(shootInfo.mKind != ATKKind.TreatMonster)
		{
			TaskRecord.Instance.RecordData(TaskType.killenemy,gl.isEndlessMode == true ? 2 : 1,shootInfo.isArrowHit == true ? 1 : 0,LevelConfig.AIKind,shootInfo.WeaponTye + 1);
			LevelAcount.RecordKillEnemy(shootInfo.passGate ,shootInfo.isArrowHit == true ? 1:0,(int)LevelConfig.AIKind);
		
			if(shootInfo.sameKillTarget != null)
			{
				LevelAcount.RecordSameKill(shootInfo.passGate,shootInfo.sameKillTarget.transform,(int)LevelConfig.AIKind);
			}
		
			LevelAcount.RecordLastKill((int)LevelConfig.AIKind);
		}
		
		// Only weapon values below 5 affect the kill count and streak scores.
		if( weapon < 5)
		{	
			if(gl.isEndlessMode)
			{	
		
				if(!gl.wuJinHostageComing)
				{
					if(!gl.isNormalGateChange)
					{
						gl.KillAIMaxNumber++;
					}
				}else
				{
					HandlWuJinAiDead(g.transform,shootInfo);
				}
				
				if(shootInfo.isSameAiKind)
				{
					gl.currentHitValue = 0;
					gl.currentMissValue = 0;
					gl.bulletHitIsDead = false;
					gl.isRefreshBulletHitNumber = false;
					gl.isRefreshBulletMissNumber = false;
					
					// Starts a new streak. Random.Range(-5,5) on ints gives -5 to 4, so a hit
					// scores 495 to 504 and a miss 295 to 304.
					if(Time.time - lastHitTime > hitAcceptRange)
					{
						gl.allHitKindValue = 0;
						gl.currentHitKindValue = 0;
						if(shootInfo.isArrowHit)
						{
							gl.isRefreshBulletHitNumber = true;
							gl.currentHitKindValue = 1;
							gl.allHitValue += 1;
							gl.currentHitValue = 500 + UnityEngine.Random.Range(-5,5);
							gl.isRefreshKillUI = true;
							gl.isContinueKill = false;
							
						}else
						{
							gl.isRefreshBulletMissNumber = true;
							gl.allHitKindValue = 1;
							gl.currentMissValue = 300 + UnityEngine.Random.Range(-5,5);
							gl.isRefreshKillUI = true;
							gl.isContinueKill = false;
						}
						lastHitTime = Time.time;
					}else
					{
						// Continues the streak. A hit scores 500 plus 100 times the hit count, so
						// a second hit gives 695 to 704; a miss uses allHitKindValue, which counts
						// every kill in the streak.
						if(shootInfo.isArrowHit)
						{
							gl.isRefreshBulletHitNumber = true;
							gl.currentHitKindValue += 1;
							gl.currentHitValue = 500 + gl.currentHitKindValue * 100 + UnityEngine.Random.Range(-5,5);
							gl.allHitValue += 1;
							gl.allHitKindValue += 1;
							TaskRecord.Instance.RecordData(TaskType.specsingle,5f,gl.allHitKindValue,0f,0f);

							gl.bulletHitIsDead = true;
							gl.isRefreshKillUI = true;
							gl.isContinueKill = true;
							
						}else
						{
							gl.isRefreshBulletMissNumber = true;
							gl.allHitKindValue += 1;
							gl.currentMissValue = 300 + gl.allHitKindValue * 100 + UnityEngine.Random.Range(-5,5);
							gl.isRefreshKillUI = true;
							gl.isContinueKill = true;
						}
						lastHitTime = Time.time;
					}

					
					// At most one of the two values is nonzero here, because both were zeroed
					// before the branch.
					int tempWare = gl.allHitKindValue > gl.maxHitKindValue ? gl.allHitKindValue : gl.maxHitKindValue;
					gl.maxHitKindValue = tempWare;
					gl.killAICurrentScore += gl.currentMissValue + gl.currentHitValue;
					gl.killAICurretScoreAppend = gl.killAICurrentScore;
					
					if(gl.killAICurrentScore >= gl.killAISumScore)
					{
						gl.killAISumScore = gl.killAICurrentScore;
					}
				}
						
			}else{
		
				// Normal mode draws 100 to 999 for a hit and 50 to 499 for a miss.
				// bulletkillAIHitNumber counts every kill in the streak and bulletkillAINumber
				// only the hits.
				if(shootInfo.isSameAiKind)
				{
					gl.killAINumber = 0;
					gl.killAIHitNumber = 0;
					gl.bulletHitIsDead = false;
					gl.isRefreshBulletHitNumber = false;
					gl.isRefreshBulletMissNumber = false;

					if(Time.time - lastHitTime > hitAcceptRange)
					{
						gl.bulletkillAINumber = 0;
						gl.bulletkillAIHitNumber = 0;
						LevelAcount.curHeadStraightKill = 0;
						if(shootInfo.isArrowHit)
						{
							gl.isRefreshBulletHitNumber = true;
							gl.bulletkillAINumber = 1;
							gl.killAINumber = UnityEngine.Random.Range(100,1000);
							gl.isRefreshKillUI = true;
							gl.isContinueKill = false;
							LevelAcount.curHeadStraightKill = 1;
						}else{
							gl.isRefreshBulletMissNumber = true;
							gl.bulletkillAIHitNumber = 1;
							gl.killAIHitNumber = UnityEngine.Random.Range(50,500);
							gl.isRefreshKillUI = true;
							gl.isContinueKill = false;
						}
						lastHitTime = Time.time;
					}else{
						if(shootInfo.isArrowHit)
						{
							gl.isRefreshBulletHitNumber = true;
							gl.bulletkillAINumber += 1;
							gl.isRefreshKillUI = true;
							gl.killAINumber = UnityEngine.Random.Range(100,1000);
							gl.isContinueKill = true;
							gl.bulletHitIsDead = true;
							gl.bulletkillAIHitNumber += 1;
							LevelAcount.curHeadStraightKill++;
						}else{
							gl.isRefreshBulletMissNumber = true;
							gl.bulletkillAIHitNumber += 1;
							TaskRecord.Instance.RecordData(TaskType.specsingle,5.0f,gl.bulletkillAIHitNumber,0.0f,0.0f);
							gl.isRefreshKillUI = true;
							gl.isContinueKill = true;
							gl.killAIHitNumber = UnityEngine.Random.Range(50,500);
						}
						// The best streak and RecordHeadStraightKill are updated only while a
						// streak continues, not when a new one starts.
						if(gl.bulletkillAIHitNumber > LevelAcount.maxStraightKill)
						{
							LevelAcount.maxStraightKill = gl.bulletkillAIHitNumber;
						}
						LevelAcount.RecordHeadStraightKill();
						lastHitTime = Time.time;
					}
					gl.killAITotalScore += gl.killAIHitNumber + gl.killAINumber;
				}

			}

		}
		
		// The last live enemy is removed: Update freezes, the UI camera is hidden and a blood
		// effect appears at the death point for 0.5 seconds. Weapons 4 and 5 end at once with the
		// player's camera-bullet callback; other weapons play the camera bullet on this enemy.
		if(getDeadNumber(liveList) == liveList.Count)
		{
			
			isframe = true;

			Camera main = GameObject.Find("UI_Camera").GetComponent<Camera>();
			main.enabled = false;
			
			// arrowHitDir is used as Euler angles for the effect's rotation.
			Quaternion l = Quaternion.Euler(e);
			GameObject bblood = (GameObject)Instantiate(BloodSplatters,t,l);
			Destroy(bblood,0.5f);
			

			if(weapon == 4 || weapon == 5 )
			{
				ClearShoot();
				PlayerControl mPlayerControl = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
				mPlayerControl.CameraBulletCallback();
				return;
			}
			
			ClearShoot();
			gl.isBulletTime = false;
			playerControl.GM.shootCameraBullet(g,t);
			if(gl.isengin)
			{
				return;
			}
			
			
		}
			
		// In scene 11, any tracked kill during wave 0 ends that wave at once without waiting for
		// its other members, and returns before the regular check below.
		if(Application.loadedLevel == 11 )
		{
			
			 if(tmpWaves == 0)
			 {
				clearList(ref waveList,false);
				CheckOilGuider();
				if(gl.isEndlessMode)
				{
			 		TaskRecord.Instance.RecordData(TaskType.endless,0,0,0,0);
				}
				// Tutorial steps 32 and 11 hold the next wave; GuiderFrefreshAI advances it later.
				if(GuiderManager.stepIndex != 32 && GuiderManager.stepIndex != 11)
				{
					tmpWaves ++;
					BurnAI();
				}
				return;	
			 }
			
			if(shootInfo.isCameraBulletShoot)
			{
				ClearShoot();
				PlayerControl mPlayerControl = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
				mPlayerControl.CameraBulletCallback();
			}

		}

				
		// Every member of the current wave is removed, so the wave is closed and, unless a
		// tutorial step holds it, the next one is spawned.
		if( getDeadNumber(waveList) == waveList.Count)
		{
			
			clearList(ref waveList,false);
			
			
			CheckOilGuider();
			
			
			if(gl.isEndlessMode)
			{
				TaskRecord.Instance.RecordData(TaskType.endless,0,0,0,0);
			}
			
			if(GuiderManager.stepIndex != 32 && GuiderManager.stepIndex != 11)
			{
				tmpWaves ++;
				BurnAI();
			}
		}
	}
	
	/// <summary>
	/// Once StepCheck(16,1,1) passes, the first "prop"-tagged object with an oil component sets
	/// step 16 and is sent with the GuiderFindOil event; if none has one, the step becomes 17.
	/// </summary>
	private void CheckOilGuider()
	{
		if(GuiderManager.StepCheck(16,1,1))
		{
			GameObject[] targets = GameObject.FindGameObjectsWithTag("prop");
			for(int i=0;i < targets.Length;i++)
			{
				oil t = targets[i].GetComponent<oil>();
				if(t != null)
				{
					GuiderManager.stepIndex = 16;
					EventManager.GetInstance().dispath(EventKey.GuiderFindOil,targets[i].transform,16);
					return;
				}
			}
			GuiderManager.stepIndex = 17;
		}
	}
	
	/// <summary>
	/// Restores the shooting flags to the state that allows firing again.
	/// </summary>
	private void ClearShoot()
	{
		gl.bulletTris = false;
		gl.canShoot = true;
		gl.isFangHuoYan = false;
	}
	
	/// <summary>
	/// Advances to the next wave on the tutorial event, ignoring the event arguments.
	/// </summary>
	private void GuiderFrefreshAI(object _ , int e)
	{
		tmpWaves ++;
		BurnAI();
	}
	
	/// <summary>
	/// Null entries are skipped, but index still advances so it stays in line with list positions.
	/// Ties keep the earlier entry, and an enemy at 10000 or more is never chosen, so the result
	/// can be null.
	/// </summary>
	public GameObject getNearAI(Transform t)
	{
		
		float min = 10000;
		float tmpDis = 0f;
		int index = 0;
		int cur = -1;
		
		if(liveList.Count <= 0)
		{
			return null;
		}
		
		foreach(GameObject o in liveList)
		{
			
			if(o == null)
			{
				index ++;
				continue;
			}
			
			 tmpDis = glFuncion.distance(o.transform,t);
			
			if(tmpDis < min)
			{
				cur = index;
				min = tmpDis;
			}
			
			// index advances for every entry, so it always matches the list position.
			index ++;
		}
		
		if(cur < 0)
		{
			return null;
		}
		return liveList[cur];
	}
	
	
	/// <summary>
	/// At most six values fit, because readAIFromXml gives each point a fresh six-slot array; empty
	/// text sets only slot 0 to 0.
	/// </summary>
	private void prasePointParachuteKind(ref AIRunPoint mpointCfg , string str)
	{
		if(str.Length == 0)
		{
			mpointCfg.parachuteKind[0] = 0;
			return ;
		}
		string[] strlist = str.Split(',');
		
		for(int i = 0 ; i < strlist.Length;i ++)
		{
			mpointCfg.parachuteKind[i] = int.Parse(strlist[i]);
		}

	}
	
	/// <summary>
	/// The int array is used only for its length. For "2,3", myAttckmode[0]=2, myAttckmode[1]=3 and
	/// attckMode=2; empty text sets the count to 0 and leaves the array unchanged.
	/// </summary>
	private void prasePointAttachMode(ref AIRunPoint mpointCfg , string str)
	{
		if(str.Length == 0)
		{
			mpointCfg.attckMode  = 0;
			return ;
		}
		string[] strlist = str.Split(',');
		int[] list = new int[strlist.Length];
		
		int index = 0;
		foreach(int k in list)
		{
			
			mpointCfg.myAttckmode[index] = int.Parse(strlist[index]);
			index ++;
		}
		
		mpointCfg.attckMode = index;
		
		
	}
	
	/// <summary>
	/// Parsed with the invariant culture, so "1.5,2" gives 1.5 and 2. Empty text changes nothing,
	/// so the previous point's wait times stay in the shared scratch point.
	/// </summary>
	private void prasePointWaitMode(ref AIRunPoint mpointCfg, string str)
	{
		if(str.Length == 0)
		{
			return ;
		}
		string[] strlist = str.Split(',');
		int[] list = new int[strlist.Length];
		
		int index = 0;
		foreach(int k in list)
		{
			mpointCfg.attckWaitTime[index] = float.Parse(strlist[index], CultureInfo.InvariantCulture);
			index ++;
		}
	}
	
	/// <summary>
	/// Empty text sets only slot 0 to 0; otherwise the values are written from slot 0 onward.
	/// </summary>
	private void prasePointBossEventAttach(ref AIRunPoint mpointCfg , string str)
	{
		if(str.Length == 0)
		{
			mpointCfg.BossAttachEvent[0]  = 0;
			return ;
		}
		string[] strlist = str.Split(',');
		int[] list = new int[strlist.Length];
		
		int index = 0;
		foreach(int k in list)
		{
			
			mpointCfg.BossAttachEvent[index] = int.Parse(strlist[index]);
			index ++;
		}

	}
	
	/// <summary>
	/// A point whose name differs from the previous point's name creates a new enemy; consecutive
	/// points with the same name add path points to it. For names A, A, B, the first A spawns an
	/// enemy, the second A extends its path and B spawns another. Kind, level, colour flags and
	/// waves carry over from the previous point when a point omits them.
	/// </summary>
	private bool readAIFromXml(string filepath)
	{
		
		GameObject obj = null; //添加怪物的触发器
		string tmp = string.Empty; //解析名字
		string tmp1 = string.Empty; //解析名字
		
		bool senseLess;
		int AIwaves = 0;
		int AIallWaves = 0;
		
		TextAsset assets = (TextAsset)Resources.Load(filepath,typeof(TextAsset));
		XmlDocument xmldoc = new XmlDocument();
		// With no resolver, external resources referenced by the document are not loaded.
		xmldoc.XmlResolver = null;
		float aiWaveTime = 0;
		
		xmldoc.Load( new StringReader(assets.text));
		
		XmlNodeList xmlNodeList = xmldoc.SelectSingleNode("AIPoint").ChildNodes;
		
		
		int aiCount = 0;
		
		int kindTmp = 0;
		
		int ailevelTmp = 0;
		
		bool airedTmp = false;
		
		bool aipurpleTmp = false;
		
		bool aigreenTmp = false;
		senseLess = false;
		
		foreach( XmlElement node in xmlNodeList)
		{
			senseLess = false;
			foreach(XmlElement n in node.ChildNodes)
			{
				if( n.Name=="x")
					aiPointCfg.transform.x = float.Parse(n.InnerText, CultureInfo.InvariantCulture);
				if( n.Name=="y")
					aiPointCfg.transform.y = float.Parse(n.InnerText, CultureInfo.InvariantCulture);
				
				if( n.Name=="z")
					aiPointCfg.transform.z = float.Parse(n.InnerText, CultureInfo.InvariantCulture);
				
				if( n.Name == "kind")
				{
					kindTmp   = int.Parse(n.InnerText);
				}
				
				if( n.Name == "burnWaitTime")
				{
					aiWaveTime   = float.Parse(n.InnerText, CultureInfo.InvariantCulture);
			
				}
				
				if( n.Name == "name")
				{
					tmp1 = n.InnerText;
					if(string.Compare(tmp,tmp1) != 0)
					{
						senseLess = true;
					    tmp = tmp1;
					}
				}
				
				if(n.Name == "AILevel")
				{
					ailevelTmp   = int.Parse(n.InnerText);
			
				}
				
				if(n.Name == "AIRed")
				{
					 airedTmp = bool.Parse(n.InnerText);	
				}
				
				if(n.Name == "AIPurple")
				{
					aipurpleTmp = bool.Parse(n.InnerText);
				}
				
				if(n.Name == "AIGreen")
				{
					aigreenTmp = bool.Parse(n.InnerText);	
				}
				
				if(n.Name == "ParachuteKind")
				{
					prasePointParachuteKind(ref aiPointCfg,n.InnerText);
				}
				if(n.Name == "attckMode")
				{
					prasePointAttachMode(ref aiPointCfg,n.InnerText);
				}
				if(n.Name == "attckWaitMode")
				{
					prasePointWaitMode(ref aiPointCfg,n.InnerText);
				}
				if(n.Name == "wave")
				{
					AIwaves = int.Parse(n.InnerText);
				}
				
				if(n.Name == "allwave")
				{
					AIallWaves = int.Parse(n.InnerText);
				}
				
				if(n.Name == "BossEvent")
				{
					prasePointBossEventAttach(ref aiPointCfg,n.InnerText);
				}
				
				if(n.Name == "DogEvent_waitTime")
				{
					aiPointCfg.DogEvent_OnattackWaitTime = float.Parse(n.InnerText, CultureInfo.InvariantCulture);
				}
				if(n.Name == "pointKind")
				{
					aiPointCfg.trackKind = int.Parse(n.InnerText);
				}
				
				if(n.Name == "hostageWaiteTime")
				{
					aiPointCfg.hostageWaiteTime = float.Parse(n.InnerText, CultureInfo.InvariantCulture);
				}
				
				if(n.Name == "hostageCatchedFlag")
				{
					aiPointCfg.hostageCatchedFlag = bool.Parse(n.InnerText);
				}
				
			}
			addAIPoint(senseLess,aiPointCfg,ref obj , kindTmp, aiWaveTime,AIwaves,AIallWaves,ailevelTmp,airedTmp,aipurpleTmp,aigreenTmp);
		
			
			// Gives the next point a new array, so parsing it does not write into the one just
			// passed to addAIPoint.
			aiPointCfg.parachuteKind = new int[6];
			
			aiCount ++;
		}
		return true;
		
	}
	
	/// <summary>
	/// A new enemy is instantiated from the prefab for its kind at the point's position,
	/// configured, hidden and tracked in liveList; a repeated name instead adds the point to the
	/// last enemy created. The Animator is disabled in both cases.
	/// </summary>
	private void addAIPoint(bool issame, AIRunPoint point ,ref GameObject obj, int index , float aiburnT,int wave,int allwave,int level,bool isred,bool ispurple,bool green)
	{
		if(issame)
		{
			obj = GameObject.Instantiate(AIPrefabs[index],point.transform,Quaternion.identity) as GameObject;

			aiLevelCfg = obj.GetComponent<AILevelBasic>();
			aiLevelCfg.AILevel = level;
			aiLevelCfg.AIKind = index;
			aiLevelCfg.isRedProperty = isred;
			aiLevelCfg.isPurpleProperty = ispurple;
			aiLevelCfg.isGreenProperty  = green;
			
			aiLevelCfg.ParachuteKind = point.parachuteKind;
			
			aiLevelCfg.setBurnTime(aiburnT);
			aiLevelCfg.waves = wave;
			
			aiLevelCfg.father = this;
			aiLevelCfg.Allwave = allwave;
			
			glFuncion.Hide(obj,false);
			
			AIadd(obj);
			
			// Only kind 10 also receives its spawn point as its first path point.
			if(index == 10)
				aiLevelCfg.AddPoint(point);
			
			
		}else
		{
			if(obj == null)
			{
				return ;
			}
			
			AILevelBasic tmpAILevelConfig = obj.GetComponent<AILevelBasic>();
			tmpAILevelConfig.AddPoint(point);			
		}
		
		Animator a = obj.GetComponent<Animator>();
		if(a)
		{
			a.enabled = false;
		}	
	}
	
	/// <summary>
	/// Every MonoBehaviour in the hierarchy, including inactive ones, is set to the flag, and its
	/// GameObject is activated or deactivated with it.
	/// </summary>
	public void EnabledAIScripts(GameObject obj,bool t)
	{
		MonoBehaviour[] aiScripts = obj.GetComponentsInChildren<MonoBehaviour>(true);
		foreach(MonoBehaviour p in aiScripts)
		{
			p.GetComponent<MonoBehaviour>().enabled = t;
			p.gameObject.SetActive(t);
		}
	}
}
