/*
 * Pause panel with two layouts, chosen by GlobalData.isTeshu. One shows the score and a wave
 * number; the other shows the level name, three task descriptions and their stars. Awake caches
 * the widgets of the active layout, loads the task list for the normal layout and binds the
 * buttons. Update then refreshes the labels every frame through showInfo. The buttons resume play,
 * exit, or move lingminSlider in steps of 0.01, which is copied into GlobalData.CTRL and
 * CTRLValue.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_Pause : MonoBehaviour {
	GameObject exit;
	GameObject goBt;
	UILabel levelName;
	UILabel taskOne;
	UILabel taskTwo;
	UILabel taskThree;
	UILabel finishnameLabel;
	public UISprite[] star;
	GameObject lingminMax;
	GameObject lingminMin;
	UISprite lingminSlider;
	public GameObject PausePanel;

	List<LevelTask> list;
	public GameObject WujinFinishPanel;
	/// <summary>
	/// showInfo uses fontColor for a task whose levelTask entry is nonzero, and the grey fontColor2
	/// for a task whose entry is zero.
	/// </summary>
	Color fontColor = new Color(0, 223f / 255f, 1);
	Color fontColor2 = new Color(139f / 255f, 139f / 255f, 139f / 255f);

	void Awake() {
		exit = transform.Find("Global/Exit").gameObject;
		goBt = transform.Find("Global/Goto").gameObject;
		lingminMax = transform.Find("Global/lingminMax").gameObject;
		lingminMin = transform.Find("Global/lingminMin").gameObject;
		finishnameLabel = GameObject.Find("lingminNum").GetComponent<UILabel>();
		lingminSlider = transform.Find("Global/lingminSlider").GetComponent<UISprite>();
		// The slider starts from the stored GlobalData.CTRL.
		lingminSlider.GetComponent<UISlider>().sliderValue = GlobalData.CTRL;
		normal = transform.Find("normal").gameObject;
		wujinSpecial = transform.Find("wujinSpecial").gameObject;
		
		// Only the active layout's labels are cached; the others stay null. showInfo checks the
		// same flag, so isTeshu is expected to match its value at Awake.
		normal.SetActive(!GlobalData.isTeshu);
		wujinSpecial.SetActive(GlobalData.isTeshu);
		
		if (GlobalData.isTeshu) {
			scoreLabel = transform.Find("wujinSpecial/score").GetComponent<UILabel>();
			wujinWaveLabel = transform.Find("wujinSpecial/wave").GetComponent<UILabel>();
		} else {
			levelName = transform.Find("normal/levelName").GetComponent<UILabel>();
			taskOne = transform.Find("normal/task/pause_task1").GetComponent<UILabel>();
			taskTwo = GameObject.Find("normal/task/pause_task2").GetComponent<UILabel>();
			taskThree = GameObject.Find("normal/task/pause_task3").GetComponent<UILabel>();
			
			LevelTaskManager.LoadInfo();
			// The task key is levelIndex * 8 + levelInfo + 1. For example, levelIndex 2 and
			// levelInfo 3 give 20. LoadInfo runs before this lookup.
			list = LevelTaskManager.getLevelTaskData(LevelDataManager.GetInstance().levelIndex * 8 + LevelDataManager.GetInstance().levelInfo + 1);
		}

		AddEvent();
	}

	void Update() {
		showInfo();
	}

	public void AddEvent() {
		UIEventListener.Get(goBt).onClick = GotoGame;
		UIEventListener.Get(exit).onClick = ExitGame;
		// Anonymous delegates drop the clicked GameObject that these two methods do not take.
		UIEventListener.Get(lingminMax).onClick = delegate { AddLingmin(); };
		UIEventListener.Get(lingminMin).onClick = delegate { RemoveLingmin(); };
	}

	public void GotoGame(GameObject go) { //continue
		// Restores normal time before hiding the panel and sending the restart event.
		Time.timeScale = 1;
		GlobalData.isPause = true;
		NGUITools.SetActive(PausePanel, false);
		EventManager.GetInstance().dispath(EventKey.AIM_RESTART_GAME, null, 1);
	}

	public void ExitGame(GameObject go) {
		
		if(AudioManger.instance != null){
			// Plays the sound on the first UIRoot's object.
			AudioManger.instance.PlayGeneAudio (UIRoot.list[0].gameObject, AudioCfg.UISound.ok, false);
		}

		// In the special mode the scene stays loaded: the pause panel is swapped for
		// WujinFinishPanel, and timeScale is not changed here. In the normal mode timeScale is
		// reset to 1 before the main scene loads.
		if (GlobalData.isTeshu) {
			PausePanel.SetActive(false);
			WujinFinishPanel.SetActive(true);
			if(GlobalData.isTempWujin){
				EventManager.GetInstance().dispath(EventKey.ASH_CHEAT_SEND_LEVEL,null,1);
			}
		} else {
			Time.timeScale = 1;
			GlobalData.isPause = true;
			GlobalData.isInGame = false;
			EventManager.GetInstance().dispath(EventKey.REMOVE_TIME_TASK, null); // level 1-3's air-raid timer ends with the level
			Loading.GetInstance().loadSceneToMain("UIMain");
		}
		// Task data is saved on both exit paths.
		PlayerTaskDataManager.SaveData ();
	}

	public void AddLingmin() {
		lingminSlider.GetComponent<UISlider>().sliderValue += 0.01f;
		getValue();
	}

	public void RemoveLingmin() {
		lingminSlider.GetComponent<UISlider>().sliderValue -= 0.01f;
		getValue();
	}

	public void getValue() {
		// CTRLValue is the slider value as a whole percentage. For example, 0.456 becomes 46, and
		// the label shows that number.
		GlobalData.CTRLValue = Mathf.RoundToInt(lingminSlider.GetComponent<UISlider>().sliderValue * 100);
		GlobalData.CTRL = lingminSlider.GetComponent<UISlider>().sliderValue;
		finishnameLabel.text = GlobalData.CTRLValue.ToString();
	}

	UILabel scoreLabel;
	UILabel wujinWaveLabel;
	GameObject normal;
	GameObject wujinSpecial;

	public void showInfo() {
		if (GlobalData.isTeshu) {
			scoreLabel.text = "" + GlobalData.score+"";
			if (!GlobalData.isTempWujin) {
				// With wujinBestWave 10, wujinCount 3 and everyWujinOffWave 5, this shows 10 + 2 *
				// 5 = 20. The isTempWujin branch below shows 10 + 3 * 5 = 25.
				wujinWaveLabel.text = "" + (GlobalData.wujinBestWave + (GlobalData.wujinCount - 1)* GlobalData.everyWujinOffWave) + "";
			}else {
				wujinWaveLabel.text = "" + (GlobalData.wujinBestWave + GlobalData.wujinCount * GlobalData.everyWujinOffWave) + "";
			}
		}else {
			levelName.text = LevelDataManager.ptArr[LevelDataManager.GetInstance().levelIndex, LevelDataManager.GetInstance().levelInfo];
			// list is read at indexes 0 to 2, so the task data must hold at least three entries.
			taskOne.text = LevelTaskManager.getTaskDes(list[0]);
			taskTwo.text = LevelTaskManager.getTaskDes(list[1]);
			taskThree.text = LevelTaskManager.getTaskDes(list[2]);

			// The difficulty offset selects the column block in levelTask. Task i's star and label
			// colour come from column i + offset of the current level.
			int pdPageOffset = LevelDataManager.GetDifficulty(LevelDataManager.GetInstance().levelDiff);
			UILabel[] taskLabels = { taskOne, taskTwo, taskThree };
			for (int i = 0; i < 3; i++) {
				if (LevelDataManager.GetInstance().levelTask[LevelDataManager.GetInstance().levelIndex,LevelDataManager.GetInstance().levelInfo, i + pdPageOffset] == 0) {
					star[i].enabled = false;
					taskLabels[i].color = fontColor2;
				} else {
					star[i].enabled = true;
					taskLabels[i].color = fontColor;
				}
			}
		}
	}
}
