/*
 * Loads the next scene in the background behind a loading screen. Start begins an async load with
 * activation held back, and each frame Update spins a circle and calls handleProgress.
 * handleProgress moves a shown percentage toward the real load progress and releases the scene
 * once it passes 99.
 */
using UnityEngine;
using System.Collections;

public class UI_MainLoading : MonoBehaviour {

	private string scenenext = "UIMain";
	AsyncOperation async = null;
	UISprite progressMax;
	UILabel jindu;
	GameObject bigCircle;
	int progress;
	int lastProgress;
	int angle;
	int leftTime;

	private void Awake () {
		progressMax = transform.Find("progress_max").gameObject.GetComponent<UISprite>();
		jindu = transform.Find("jindu").gameObject.GetComponent<UILabel>();
		bigCircle = transform.Find("bigCircle").gameObject;
		GlobalData.isBackMain = true;
		Handheld.PlayFullScreenMovie ("movie.mp4", Color.black, FullScreenMovieControlMode.Hidden);
	}

	private void handleProgress(){
		// Does nothing until loadScene has created the operation, and stops once the shown value
		// reaches 100.
		if(progress == 100 || async == null){
			return;
		}
		int tempProgress = (int)(async.progress*100);
		// While behind the real progress the value climbs by 2 per frame. If it did not move this
		// frame, it creeps by 1 instead, so it still reaches 100. For example, with the real value
		// at 90 it climbs 88, 90, 91 and on to 100.
		if(progress < tempProgress){
			progress = progress + 2;
		}
		if(progress == lastProgress){
			progress++;
			progress = progress > 100 ? 100 : progress;
		}
		if(progress > 99){
			async.allowSceneActivation = true;
		}

		this.lastProgress = progress;
		progressMax.fillAmount = progress/99.0f;
		jindu.text = progress + "%";
	}
	
	void Update(){
		leftTime ++;
		if(leftTime > 2){
			angle -= 40;
			leftTime = 0;
		}
		// The angle drops by 40 every third frame, so the circle turns in steps.
		bigCircle.transform.rotation = Quaternion.Euler(0,0,angle);
		handleProgress();
	}

	void Start () {
		if(AudioManger.instance != null){
			AudioManger.instance.PlayBackAudio(AudioCfg.BackMusic.MAIN,true);
		}
		StartCoroutine(loadScene());
	}
	
	IEnumerator loadScene(){
		async = Application.LoadLevelAsync(scenenext);
		async.allowSceneActivation = false;
		yield return async;
	}

}
