/*
 * Shows a loading screen while the scene named by SceneManager's nextScene loads in the
 * background, and lets Unity switch to that scene only once a smoothed percentage reaches 100.
 * Awake enables one of three backgrounds. Start begins the load with activation held back, picks a
 * random tip and starts loading music unless the target is UIMain. Each frame, Update advances the
 * displayed percentage from the load progress, fills the bar from it and redraws the tip.
 */
using UnityEngine;
using System.Collections;
using System;

public class UI_GameLoading : MonoBehaviour
{
	private AsyncOperation async;
	
	private UISprite progress_max;
	private UITexture progress;
	private float width;
  
    private UILabel percet;
    private UILabel tip;
    private Int32 temp; //真实进度
    private Int32 lastInt; //上一次的真实进度
    private UITexture backNor; //背景
    private UITexture backWujin; //背景
    private UITexture backWujinGold; //背景
    private int tipsIndex;

    public string[] Tips = new string[]{"当你觉得过关困难的时候,可以考虑更换更强力的枪支", "灵活使用道具,可以让你通关更容易", "掩体会被击毁,及时换位也是通关的要点", "炸弹兵会导致通关失败,要第一时间击杀", "远处的敌人可以使用狙击枪击杀", "主角的等级会影响主角的生命值上限和其他属性", "机枪兵血厚攻高,必须小心!!", "狙击兵伤害很高,需要第一时间消灭!!", "手雷兵只要躲过他的手雷,就没什么可害怕的了"};
	
	
	void Awake(){
        backNor = transform.Find("bgNor").GetComponent<UITexture>();
        backWujin = transform.Find("bgWujin").GetComponent<UITexture>();
        backWujinGold = transform.Find("bgWujinGold").GetComponent<UITexture>();

        // Exactly one of the three backgrounds stays enabled; gl.isEndlessLevel only matters when gl.isEndlessMode is set.
        if (gl.isEndlessMode) //无尽版动态路径背景
        {
            if (gl.isEndlessLevel) //金币版
            {
                backNor.enabled = false;
                backWujin.enabled = false;
                backWujinGold.enabled = true;
            }
            else
            {
                backNor.enabled = false;
                backWujin.enabled = true;
                backWujinGold.enabled = false;
            }
        } else
        {
            backNor.enabled = true;
            backWujin.enabled = false;
            backWujinGold.enabled = false;
        }
    }
	// Use this for initialization
	void Start () {
        this.progress = transform.Find("progress_max").gameObject.GetComponent<UITexture>();
        this.tip = transform.Find("Tips").GetComponent<UILabel>();

        string name = SceneManager.GetInstance().nextScene;
		StartCoroutine(loadScene(name));
        if (name.Equals("UIMain") == false && AudioManger.Instance != null)
        {
            AudioManger.Instance.PlayBackAudio(AudioCfg.BackMusic.bg_loading, false, 1f);
        }


        // The upper bound 9 is exclusive and equals the length of Tips, so it must change with the
        // array or Update will index out of range or never show new tips.
        this.tipsIndex = UnityEngine.Random.Range(0, 9); //[0, 9)
    }
    
    IEnumerator loadLevel()
    {
        yield return new WaitForSeconds(1f);
        string name = SceneManager.GetInstance().nextScene;
        StartCoroutine(loadScene(name));
    }
    
    IEnumerator loadScene(String levelName)
    {
        this.async = Application.LoadLevelAsync(levelName);
        // With activation off, Unity holds async.progress at 0.9 until allowSceneActivation is
        // set, so handleProgress sees at most 90 while loading.
        this.async.allowSceneActivation = false;
        yield return this.async;
    } 
    
    void Update()
    {    
		handleProgress();
        this.tip.text = "Tips:" + this.Tips[this.tipsIndex];
    }
	

	/// <summary>
    /// 更新进度条
    /// </summary>
    private void handleProgress()
    {   
        // Once the counter reaches 100, or before loadScene has created async, the bar is left
        // alone.
        if (this.temp == 100 || this.async == null)
        {
            return;
        }
        // The counter rises by 2 while it is behind the real percentage, or by 1 when it did not
        // move, so it keeps climbing while progress sits at 90. For example, it goes 0, 2, …, 90
        // in 45 frames, then 91 to 100 one per frame.
        Int32 i = (Int32)(this.async.progress * 100);
        if (this.temp < i)
        {
            this.temp += 2;
        }

        if (this.temp == this.lastInt)
        {
            this.temp++;
            this.temp = this.temp > 100 ? 100 : this.temp;
        }
        // This is the only place the held scene is released, so the switch waits for the bar even
        // if loading finished earlier.
        if (this.temp > 99)
        {
            this.async.allowSceneActivation = true;
        }
        this.lastInt = this.temp;
        progress.fillAmount = this.temp / 100f; 
    }
		
	
	

}
