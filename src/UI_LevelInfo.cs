/*
 * Drives one stage entry on the stage-select screen and the shared side panels it fills. Every
 * frame it sets the selection frame sprites for the current difficulty, the star lights and the
 * lock icon, and rewrites the current and recommended power labels. When its UIToggle turns on, it
 * writes its chapter and stage indices into the LevelDataManager singleton, reloads that stage's
 * tasks, refills the right panel and replays its slide-in tween. The right-side stars, the task
 * lookup and the power labels read the singleton's indices rather than this entry's fields, so
 * they follow whichever entry was selected last.
 */
using UnityEngine;

public class UI_LevelInfo : MonoBehaviour {
	/// <summary>
	/// 表示第几章
	/// </summary>
	public int levelIndex;
	/// <summary>
	/// 表示第几章的第几关
	/// </summary>
	public int levelInfo;
	/// <summary>
	/// 关卡的详细介绍
	/// </summary>
	public UILabel levelDescribe;
	/// <summary>
	/// 关卡的名字
	/// </summary>
	public UILabel levelName;
	/// <summary>
	/// 关卡选中闪光
	/// </summary>
	public UISprite select;
	/// <summary>
	/// 关卡选中时对应左侧框的背景图
	/// </summary>
	public UISprite selectLeft;
	/// <summary>
	/// 关卡选中时对应右侧框的背景图
	/// </summary>
	public UISprite selectRight;
	/// <summary>
	/// 当前关卡开关，用以判断是否选中
	/// </summary>
	private UIToggle toggle;
	/// <summary>
	/// 关卡目标一
	/// </summary>
	public UILabel levelTask1;
	/// <summary>
	/// 关卡目标二
	/// </summary>
	public UILabel levelTask2;
	/// <summary>
	/// 关卡目标三
	/// </summary>
	public UILabel levelTask3;
	/// <summary>
	/// 左上角星星亮的标志
	/// </summary>
	public UISprite[] starLightLeft;
	/// <summary>
	/// 右边的星星亮的标志
	/// </summary>
	public UISprite[] starLightRight;
	/// <summary>
	/// 关卡锁
	/// </summary>
	public UISprite levelLock;
	/// <summary>
	/// 右侧框物体
	/// </summary>
	public GameObject LevelRight;
	/// <summary>
	/// 上一关
	/// </summary>
	public UISprite LastLevel;
	/// <summary>
	/// 下一关
	/// </summary>
	public UISprite NextLevel;
	/// <summary>
	/// 章节名字
	/// </summary>
	public UILabel chapterName;
	/// <summary>
	/// 本章已获得星星的数量
	/// </summary>
	public UILabel thisChapterStarNum;
	/// <summary>
	/// 关卡英文名字
	/// </summary>
	public UILabel levelNameE;

	/// <summary>
	/// 关卡任务
	/// </summary>
	private System.Collections.Generic.List<LevelTask> currLevelTask;
	/// <summary>
	/// 当前的战力
	/// </summary>
	public UILabel nowFirePower;
	/// <summary>
	/// 推荐战力
	/// </summary>
	public UILabel tuijianFirePower;
	/// <summary>
	/// 当前玩家的战力
	/// </summary>
	private int playerFire;
	/// <summary>
	/// The toggle's onChange is hooked to SelectLevel here. The entry whose levelInfo is 0 is
	/// switched on, so the first stage of a chapter starts selected.
	/// </summary>
	void Awake(){
		toggle = transform.GetComponent<UIToggle> ();
		if (toggle != null) {
			EventDelegate.Add(toggle.onChange, SelectLevel);
		}
		if (levelInfo == 0) {
			toggle.value = true;
		}
		// Task ids are 1-based with 8 stages a chapter: chapter index 1, stage index 2 gives
		// 1*8+2+1 = 11. This uses the singleton's current indices, not this entry's own.
		currLevelTask = LevelTaskManager.getLevelTaskData(LevelDataManager.GetInstance().levelIndex*8+LevelDataManager.GetInstance().levelInfo+1);
	}
	void Update(){
		// Everything below runs every frame, so the labels track changes in difficulty, power and
		// weapon without any event.
		ShowAllUI ();
		playerFire = PlayerDataManager.GetFightNum();
		// Current power is shown as the player's fight number plus the attack of the weapon in the
		// main slot.
		nowFirePower.text = "战力" + playerFire.ToString() + "+火力" + PlayerWeaponDataManager.GetInstance().getWeapon(WeaponData.LoadPos.main).weaponAttack; 
		// The recommended power and firepower come from columns 2 and 3 of the levelReward row for
		// the currently selected stage (rows count 8 stages a chapter).
		tuijianFirePower.text = "战力" + 
			LevelDataManager.GetInstance().levelReward[LevelDataManager.GetInstance().levelIndex*8+LevelDataManager.GetInstance().levelInfo,2] + 
				"+火力" + LevelDataManager.GetInstance().levelReward[LevelDataManager.GetInstance().levelIndex*8+LevelDataManager.GetInstance().levelInfo,3]; 
		// Pressing L switches the shared difficulty to nightmare; SelectBG and ShowStar pick it up
		// on the next frame.
		if (Input.GetKeyDown (KeyCode.L)) {
			LevelDataManager.GetInstance().levelDiff = LevelDataManager.levelDifficulty.nightmare;
		}
	}

	/// <summary>
	/// The selected entry is drawn at full scale and any deselected one at 0.9, and the flash
	/// sprite is shown only while selected.
	/// </summary>
	public void SelectLevel(){
		float scale;
		if (toggle.value) {
			scale = 1.0f;
		} else {
			scale = 0.9f;
		}
		transform.localScale = new Vector3(scale, scale, scale);
		NGUITools.SetActive(select.gameObject, toggle.value);
		if (toggle.value) {//判断是否选中
			// The indices are stored first because the task id on the next line and showRightInfo
			// both read them.
			LevelDataManager.GetInstance().levelIndex = levelIndex;
			LevelDataManager.GetInstance().levelInfo = levelInfo;
			currLevelTask = LevelTaskManager.getLevelTaskData(LevelDataManager.GetInstance().levelIndex*8+LevelDataManager.GetInstance().levelInfo+1);
			showRightInfo();
			LevelRight.GetComponent<TweenPosition>().ResetToBeginning();//右边框的动画重新播放
			LevelRight.GetComponent<TweenPosition>().PlayForward();
		}
	}

	public void ShowAllUI(){
		SelectBG ();
		ShowStar ();
		ShowLock ();
	}

	public void ShowLock(){
		// The lock icon shows only when the stored value is -1; any other value counts as
		// unlocked.
		if (LevelDataManager.GetInstance().levelIsLock[levelIndex,levelInfo] != -1) {
			levelLock.enabled = false;
		} else {
			levelLock.enabled = true;
		}
	}
		/// <summary>
		/// 选关界面上选中特效的背景
		/// </summary>
	public void SelectBG(){
		// Each difficulty maps to one flash sprite and one frame sprite used for both sides; any
		// other value leaves the sprites as they are.
		switch (LevelDataManager.GetInstance().levelDiff) {
		case LevelDataManager.levelDifficulty.normal:
			select.spriteName = "select_nor";
			selectLeft.spriteName = "nor_kuang";
			selectRight.spriteName = "nor_kuang";
			break;
		case LevelDataManager.levelDifficulty.hard:
			select.spriteName = "select_hard";
			selectLeft.spriteName = "hard_kuang";
			selectRight.spriteName = "hard_kuang";
			break;
		case LevelDataManager.levelDifficulty.nightmare:
			select.spriteName = "select_most";
			selectLeft.spriteName = "emeng_kuang";
			selectRight.spriteName = "emeng_kuang";
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// 显示左侧框里面的内容
	/// </summary>
	public void ShowLeftInfo(){
		levelName.text = "" + LevelDataManager.levelIndexInfo[levelIndex,levelInfo];
		// The previous arrow shows from chapter index 1 on, and the next arrow only for chapter
		// index 0.
		LastLevel.enabled = levelIndex >= 1;
		NextLevel.enabled = levelIndex <= 0;
		chapterName.text = LevelDataManager.levelName[levelIndex];
		thisChapterStarNum.text = "" + LevelDataManager.GetInstance().GetThisChapterStar(LevelDataManager.GetInstance().levelIndex);
		// The entry's sprite name is the 1-based "chapter-stage" pair: levelIndex 0 with levelInfo
		// 2 gives "1-3".
		gameObject.GetComponent<UISprite>().spriteName = (levelIndex+1)+"-"+(levelInfo+1);
	}
	/// <summary>
	/// 显示右侧框里面的内容
	/// </summary>
	public void showRightInfo(){
		// currLevelTask must hold at least three tasks, one for each task label.
		levelDescribe.text = "" + LevelDataManager.levelIndexDes[levelIndex,levelInfo];
		levelTask1.text = "" + LevelTaskManager.getTaskDes (currLevelTask[0]);
		levelTask2.text = "" + LevelTaskManager.getTaskDes (currLevelTask[1]);
		levelTask3.text = "" + LevelTaskManager.getTaskDes (currLevelTask[2]);
		levelNameE.text = "" + LevelDataManager.levelIndexInfo [levelIndex, levelInfo];
	}
	/// <summary>
	/// 显示关卡目标是否已经完成
	/// </summary>
	public void ShowStar(){
		// The task flags for all difficulties share the third array dimension, and GetDifficulty
		// gives the offset of the current difficulty's three slots; an offset of 3 would read
		// slots 3, 4 and 5.
		int difficulty = LevelDataManager.GetDifficulty(LevelDataManager.GetInstance().levelDiff);
		for(int i = 0 ; i < 3 ; ++i){
			// A flag of 0 leaves the star dark; any other value lights it. These left stars use
			// this entry's own stage.
			if (LevelDataManager.GetInstance().levelTask [levelIndex, levelInfo, i+difficulty] == 0) {
				starLightLeft [i].enabled = false;
			} else {
				starLightLeft [i].enabled = true;
			}
		}
		for(int i = 0 ; i < 3 ; ++i){
			// The right stars read the selected stage from the singleton, so every entry writes
			// the same values to them.
			if (LevelDataManager.GetInstance().levelTask [LevelDataManager.GetInstance().levelIndex, LevelDataManager.GetInstance().levelInfo, i + difficulty] == 0) {
				starLightRight [i].enabled = false;
			} else {
				starLightRight [i].enabled = true;
			}
		}
	}

}
