/*
 * A loading screen with no progress bar. Start loads SceneManager's nextScene in the background
 * with activation held back, picks a random tip and starts loading music unless the target is
 * UIMain. Each frame, Update rewrites the tip and runs a smoothed counter that releases the scene
 * once it passes 99, so that counter, not the real load, paces the switch.
 */
using UnityEngine;
using System.Collections;
using System;

public class UI_GameToMain : MonoBehaviour
{
    private AsyncOperation async;
	
	private UISprite progress_max;
	private float width;
    private UILabel percet;
    private int temp; //真实进度
    private int lastInt; //上一次的真实进度
    private UILabel tip;
    private UISprite progress;
    private int tipsIndex;

    public string[] Tips = new string[] { "当你觉得过关困难的时候,可以考虑更换更强力的枪支", "灵活使用道具,可以让你通关更容易", "掩体会被击毁,及时换位也是通关的要点", "炸弹兵会导致通关失败,要第一时间击杀", "远处的敌人可以使用狙击枪击杀", "主角的等级会影响主角的生命值上限和其他属性", "机枪兵血厚攻高,必须小心!!", "狙击兵伤害很高,需要第一时间消灭!!", "手雷兵只要躲过他的手雷,就没什么可害怕的了" };

    // Use this for initialization
    void Start () {
        this.tip = transform.Find("Tips").GetComponent<UILabel>();
        string name = SceneManager.GetInstance().nextScene;
        StartCoroutine(loadScene(name));

        if (name.Equals("UIMain") == false && AudioManger.Instance != null)
        {
            AudioManger.Instance.PlayBackAudio(AudioCfg.BackMusic.bg_loading, false, 1f);
        }


        this.tipsIndex = UnityEngine.Random.Range(0, 9); //[0 , 9)
    }
	
    IEnumerator loadScene(String levelName)
    {
        this.async = Application.LoadLevelAsync(levelName);
        this.async.allowSceneActivation = false;
        yield return this.async;
    } 
	
	// Update is called once per frame
	void Update () {
		handleProgress();
        this.tip.text = "Tips:" + this.Tips[this.tipsIndex];
    }
		
	/// <summary>
    /// 更新进度条
    /// </summary>
    void handleProgress()
    {   
        if (this.temp == 100 || async == null)
        {
            return;
        }
        // The counter rises by 2 while it is below the real percentage (at most 90 while
        // activation is held) and by 1 when it stalled, so activation comes no sooner than about
        // 55 frames after loading starts.
        int i = (int)(async.progress * 100);
        if (this.temp < i)
        {
            this.temp += 2;
        }
       
        if (this.temp == this.lastInt)
        {
            this.temp ++;
            this.temp = this.temp > 100 ? 100 : this.temp;
        }

        if (this.temp > 99)
        {
            async.allowSceneActivation = true;
        }
        this.lastInt = this.temp;
    } 
}
