/*
 * Drives the level-select screen: eight level cards for one chapter, chapter arrows, three
 * difficulty buttons, a locked-chapter overlay and a start button. Awake finds the child objects,
 * adds LevelUnlock to the difficulty buttons, wires the clicks and picks the chapter-switch
 * tweens; Start then clones the card template eight times. The chapter and level indices live in
 * LevelDataManager, which every handler reads and writes. The arrows shift each card's chapter,
 * rewrite that shared index and play a two-tween fade. Starting a game checks the lock table and
 * may open TuisongPanel before the camera's UI_MainAnim loads the game.
 */
using UnityEngine;
using System.Collections;

public class UI_Level : MonoBehaviour
{
    public GameObject levelPanel; //关卡面板
    public GameObject levelBottom; //故关卡障底部信息
    public GameObject levelStart; //故关卡障开始游戏
    public GameObject levelRight;//故关卡障右边信息
    private GameObject LevelInfo; //故关卡障信息
    private GameObject levelStart2; //故关卡障开始游戏2
    private GameObject letLevelNext; //关卡轮换-下一个
    private GameObject letLevelLast; //关卡轮换-上一次
    private GameObject levelIndexR; //关卡索引面板_右
    private GameObject levelPrefab;  //故关卡障卡片预设
    public GameObject TuisongPanel;  
    private UILabel chapterName;  //大关卡名称
    private UILabel starTotalNum; //总星星数
    private UILabel lockchapterName;
    private UIScrollView levelSC;
    private UIGrid levelGrid2;
    private UITexture indexLock;
    private UILabel CoinLabel;
    private TweenAlpha tweenBeforeShow;
    private TweenAlpha tweenCloud;

    private GameObject cam;

    private LevelUnlock levelPanel_normals;
    private LevelUnlock levelPanel_hards;
    private LevelUnlock levelPanel_nightmares;

    private bool isSlowShowMan;

    private int levelIndex = 1;

    /// <summary>
    /// RewardShow toggles this between 0 and 1, and InitLevel resets it to 1.
    /// </summary>
    private int rewardLevel;
    private int levelState;
    private int currentLevelNumber;

    void Awake()
    {
        OnFindObj();
        AddEvent();
        getTweens();
    }

	// Use this for initialization
	void Start ()
    {
        InitLevel();
    }

    void getTweens()
    {
        // Of the TweenAlphas on LevelIndexR, the Loop-style one becomes tweenBeforeShow and any
        // other becomes tweenCloud; with several non-loop tweens the last one wins.
        TweenAlpha[] t = levelIndexR.GetComponents<TweenAlpha>(); //关卡右框
        if (t == null)
        {
            return;
        }
        for (int i = 0; i < t.Length; i++)
        {
            if (t[i].style == UITweener.Style.Loop)
            {
                this.tweenBeforeShow = t[i];
            }
            else
            {
                this.tweenCloud = t[i];
            }
        }
    }

    void Update ()
    {
        ShowInfo();
        //刷新关卡上面锁的信息
        refreshLevelBut();

        // A flat level number with eight levels per chapter; for example, chapter index 1 and
        // level 3 give 11. ShowTuisong branches on this value.
        currentLevelNumber = LevelDataManager.GetInstance().levelInfo + LevelDataManager.GetInstance().levelIndex * 8;
        // A one-shot request: when set, jump to the furthest chapter reached, select the current
        // level there and clear the flag so this runs only once.
        if (gl.levelInit == true)
        {
            LevelDataManager.GetInstance().GetRealLevel();
            LevelDataManager.GetInstance().levelIndex = LevelDataManager.GetInstance().maxLevelIndex; //最大的关卡走到哪一关
            levelPanel.GetComponent<UI_Level>().SelCurrentLevel(); //选中关卡
            gl.levelInit = false;
        }
    }

    public void OnFindObj()
    {
        chapterName = transform.Find("LevelIndexR/chapterName").GetComponent<UILabel>();
        levelSC = transform.Find("LevelIndexR/LevelLeft/LevelInfo").GetComponent<UIScrollView>();
        levelGrid2 = transform.Find("LevelIndexR/LevelLeft/LevelInfo/LevelGrid").GetComponent<UIGrid>();
        levelStart2 = transform.Find("LeveBottomPanel/LevelBottom/levelStartGame").gameObject;
        letLevelLast = transform.Find("LevelIndexR/ButtonSelectLevel/LastLevel").gameObject;
        letLevelNext = transform.Find("LevelIndexR/ButtonSelectLevel/NextLevel").gameObject;
        levelIndexR = transform.Find("LevelIndexR").gameObject;

        levelPrefab = transform.Find("LevelIndexR/LevelLeft/LevelInfo/levelPrefab").gameObject;
        // The template stays hidden; InitLevel clones it and activates each copy.
        levelPrefab.SetActive(false);
        starTotalNum = transform.Find("LevelIndexR/starTotal/starTotalNum").GetComponent<UILabel>();
        indexLock = transform.Find("LevelIndexR/indexLockPanel/indexLock").GetComponent<UITexture>();
        this.lockchapterName = transform.Find("LevelIndexR/indexLockPanel/indexLock/lockchapterName").GetComponent<UILabel>();


        NGUITools.SetActive(indexLock.gameObject, false);

        // Found by name; its UI_MainAnim is what starts the game in ShowTuisong and StartGame.
        cam = GameObject.Find("3DCamera");
        this.initLevelBut();
    }

    void initLevelBut()
    {
        //----------------普通关----------------
        this.levelPanel_normals = transform.Find("LeveBottomPanel/LevelBottom/level-nor").gameObject.AddComponent<LevelUnlock>();
        this.levelPanel_normals.initButton(LevelUnlock.LevelType.general);

        //----------------噩梦关----------------
        this.levelPanel_hards = transform.Find("LeveBottomPanel/LevelBottom/level-hard").gameObject.AddComponent<LevelUnlock>();
        this.levelPanel_hards.initButton(LevelUnlock.LevelType.hard);

        //----------------噩梦难度----------------
        this.levelPanel_nightmares = transform.Find("LeveBottomPanel/LevelBottom/level-nightmare").gameObject.AddComponent<LevelUnlock>();
        this.levelPanel_nightmares.initButton(LevelUnlock.LevelType.Emeng);
    }

    /// <summary>
    /// 刷新选关按钮
    /// </summary>
    public void refreshLevelBut()
    {
        // Called every frame from Update so the difficulty buttons follow any unlock change and the
        // chapter shown (button ids count chapters from 1).
        this.levelPanel_normals.updateButtonState(LevelDataManager.GetInstance().levelIndex + 1);
        this.levelPanel_hards.updateButtonState(LevelDataManager.GetInstance().levelIndex + 1);
        this.levelPanel_nightmares.updateButtonState(LevelDataManager.GetInstance().levelIndex + 1);
    }

    public void AddEvent()
    {
        UIEventListener.Get(levelStart2).onClick = this.StartGame;
        UIEventListener.Get(letLevelLast).onClick = this.GotoLastLevel;
        UIEventListener.Get(letLevelNext).onClick = this.GotoNextLevel;
    }

    //放大的动画
    public void RewardShow(GameObject button)
    {
        // Values other than 0 or 1 are left unchanged.
        if (this.rewardLevel == 0)
        {
            this.rewardLevel = 1;
        }
        else if (this.rewardLevel == 1)
        {
            this.rewardLevel = 0;
        }
    }

    public void ShowInfo()
    {
        starTotalNum.text = string.Empty + LevelDataManager.GetInstance().GetTotalStar();
    }

    public void SelCurrentLevel()
    {
        // Stays 0 if no card matches selectID, which scrolls the list to the top.
        int selectIndex = 0;
        if (levelGrid2.transform.childCount == 0)
        {
            return;
        }
        for (int i = 0; i < levelGrid2.transform.childCount; i++)
        {
            Transform child = levelGrid2.transform.GetChild(i);
            UI_LevelInfo info = child.GetComponent<UI_LevelInfo>();
            if (info.levelInfo == LevelDataManager.GetInstance().selectID)
            {
                selectIndex = i;
                UIToggle t = child.GetComponent<UIToggle>();
                t.value = true;
                break;
            }
        }

        // The index is clamped to two below the last child, then stepped back one row, and indices
        // 0 and 1 both give offset 0. For example, with eight cards and selectID 7, index 7
        // becomes 6 and the offset is 5 * 105 = 525.
        if (selectIndex >= levelGrid2.transform.childCount - 2)
        {
            selectIndex = levelGrid2.transform.childCount - 2;
        }

        float conY;
        if (selectIndex != 0)
        {
            conY = (selectIndex - 1) * 105;
        }
        else
        {
            conY = selectIndex * 105;
        }
       
        // The offset is scaled by 2 / activeHeight of the first UIRoot, because MoveAbsolute takes
        // a world-space amount.
        float distance = 2f / UIRoot.list[0].activeHeight;
        Vector3 v = new Vector3(0f, conY * distance, 0f);
        levelSC.MoveAbsolute(v);

    }

    //选关界面初始化
    public void InitLevel()
    {
        rewardLevel = 1;

        // Guards against rebuilding: once the grid has cards, later calls only reset rewardLevel.
        if (levelGrid2.transform.childCount != 0)
        {
            return;
        }

        // Every card gets the same chapter (the furthest reached, read again on each pass) and its
        // own level number i. The arrow handlers and SelCurrentLevel assume exactly these eight
        // children.
        for (int i = 0; i < 8; i++)
        {
            LevelInfo = NGUITools.AddChild(levelGrid2.gameObject, levelPrefab);
            LevelInfo.SetActive(true);
            LevelInfo.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);

            LevelInfo.GetComponent<UI_LevelInfo>().levelInfo = i;
            LevelDataManager.GetInstance().GetMaxLevelIndex();
            LevelInfo.GetComponent<UI_LevelInfo>().levelIndex = LevelDataManager.GetInstance().maxLevelIndex;

            LevelInfo.name = i.ToString();
            // Sprite names are the 1-based chapter and level joined by a dash; for example,
            // maxLevelIndex 1 and i = 2 give "2-3".
            LevelInfo.GetComponent<UISprite>().spriteName = (LevelInfo.GetComponent<UI_LevelInfo>().levelIndex + 1) + "-" + (LevelInfo.GetComponent<UI_LevelInfo>().levelInfo + 1);
            LevelInfo.GetComponent<UI_LevelInfo>().ShowLeftInfo();

            if (i == 0)
            {
                UIToggle t = LevelInfo.transform.GetComponent<UIToggle>();
                t.value = true;
            }
        }
        
        // Grid layout and scroll position are reset only after all cards exist.
        levelGrid2.Reposition();
        levelSC.ResetPosition();
    }


    public void InitLevelScroll()
    {
      
        levelGrid2.Reposition();
        levelSC.ResetPosition();

    }

    public void ExitLevel(GameObject btn)
    {
        this.levelBottom.GetComponent<TweenPosition>().PlayReverse();
        this.levelRight.GetComponent<TweenPosition>().PlayReverse();
        this.levelStart.GetComponent<TweenPosition>().PlayReverse();

        // All three panels slide back. The callback named ShowMainPanel is queued by name on
        // levelRight's tween, so it runs when that slide finishes.
        this.levelRight.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(this, "ShowMainPanel"));

    }

    //注释弹出选定的关卡
    public void ShowTuisong()
    {
        // There are three bands: 2 or lower goes straight to the game; 3 to 7 opens TuisongPanel
        // only when TuisongData.ࠏ is 0; 8 and above test TuisongData.cpm the same way. For
        // example, chapter 1, level 0 gives 8 and takes the last branch.
        if (currentLevelNumber < 8 && currentLevelNumber > 2)
        {
            if (TuisongData.ࠏ == 0)
            {
                OpenTuisong();
            }
            else
            {
                cam.GetComponent<UI_MainAnim>().GotoGame();
            }
        }
        else if (currentLevelNumber <= 2)
        {
            cam.GetComponent<UI_MainAnim>().GotoGame();
        }
        else
        {
            if (TuisongData.cpm == 0)
            {
                OpenTuisong();
            }
            else
            {
                cam.GetComponent<UI_MainAnim>().GotoGame();
            }
        }
    }

    public void OpenTuisong()
    {
        NGUITools.SetActive(TuisongPanel, true);
        // Clearing onFinished first drops callbacks left from earlier plays before the scale tween
        // runs again.
        TuisongPanel.GetComponent<TweenScale>().onFinished.Clear();
        TuisongPanel.GetComponent<TweenScale>().PlayForward();
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    /// <param name="button"></param>
    public void StartGame(GameObject button)
    {
        // A -1 in levelIsLock for the current chapter and level means locked; any other value lets
        // the game start.
        if (LevelDataManager.GetInstance().levelIsLock[LevelDataManager.GetInstance().levelIndex, LevelDataManager.GetInstance().levelInfo] != -1)
        {
            // Until the guide is finished, TuisongPanel is skipped entirely.
            if (GuiderManager.IsFinishGuide())
            {
                ShowTuisong();
            }
            else
            {
                cam.GetComponent<UI_MainAnim>().GotoGame();
            }
        }
        else
        {
            Helper.ToastShow("关卡未解锁");
        }
    }

    //前往上一关
    public void GotoLastLevel(GameObject button)
    {
        AudioManger.rn = false;
        if (AudioManger.Instance != null)
        {
            AudioManger.Instance.PlayGeneAudio(this.gameObject, AudioCfg.UISound.UIHuaru, false, false, 1f, false);
        }
        // The 1-based levelIndex field is clamped at 1 here, but the cards are shifted separately
        // below.
        this.levelIndex--;
        if (this.levelIndex < 1)
        {
            this.levelIndex = 1;
        }


        // GetChild(0..7) needs the eight cards built by InitLevel; each card drops one chapter,
        // with a floor of 0.
        for (int i = 0; i < 8; i++)
        {
            Transform child = levelGrid2.transform.GetChild(i);
            UI_LevelInfo info = child.GetComponent<UI_LevelInfo>();
            info.levelIndex -= 1;
            if (info.levelIndex < 0)
            {
                info.levelIndex = 0;
            }
            else //播放动画
            {
                // A missing tween returns from the whole method, so the refresh, reposition and
                // selection below are skipped too.
                if (this.tweenBeforeShow == null || this.tweenCloud == null)
                {
                    return;
                }
                this.tweenBeforeShow.from = 1f;
                this.tweenCloud.from = 1f;
                // The chapter-back animation fades the cloud back from 1, then BeforeAnim plays
                // tweenBeforeShow in reverse.
                this.tweenCloud.PlayReverse();
                EventDelegate.Add(this.tweenCloud.onFinished, new EventDelegate.Callback(this.BeforeAnim));
            }
            info.ShowLeftInfo();

            // The shared chapter index follows the card. GetRealLevel then refreshes selectID, and
            // the card whose position equals it is toggled on and fills the right-hand info.
            LevelDataManager.GetInstance().levelIndex = info.levelIndex;
            showLockPanel(info.levelIndex);

            UIToggle t = child.GetComponent<UIToggle>();
            LevelDataManager.GetInstance().GetRealLevel();
            if (i == LevelDataManager.GetInstance().selectID)
            {
                t.value = true;
                info.showRightInfo();
            }
        }

        levelGrid2.Reposition();
        levelSC.ResetPosition();

        // Scrolls the list to the newly selected card, as Update's one-shot jump does.
        levelPanel.GetComponent<UI_Level>().SelCurrentLevel();
    }

    public void BeforeAnim()
    {
        if (this.tweenBeforeShow == null || this.tweenCloud == null)
        {
            return;
        }
        // Both lists are cleared so this callback and its chain fire once per arrow press.
        this.tweenCloud.onFinished.Clear();
        this.tweenBeforeShow.onFinished.Clear();
        this.tweenBeforeShow.PlayReverse();
    }

    /// <summary>
    /// 前往下一关
    /// </summary>
    /// <param name="button"></param>
    public void GotoNextLevel(GameObject button)
    {
        AudioManger.rn = false;
        if (AudioManger.Instance != null)
        {
            AudioManger.Instance.PlayGeneAudio(this.gameObject, AudioCfg.UISound.UIHuaru, false, false, 1f, false);
        }
        this.levelIndex++;
        // The field is capped at the length of isLevelHard, read as a 1-based count.
        if (this.levelIndex > LevelDataManager.GetInstance().isLevelHard.Length)
        {
            this.levelIndex = LevelDataManager.GetInstance().isLevelHard.Length;
        }

        for (int i = 0; i < 8; i++)
        {
            Transform child = levelGrid2.transform.GetChild(i);
            UI_LevelInfo info = child.GetComponent<UI_LevelInfo>();
            // Going forward, cards stop at chapter index 2; for example, a card at 2 becomes 3, is
            // set back to 2 and plays no animation.
            info.levelIndex += 1;
            if (info.levelIndex > 2)
            {
                info.levelIndex = 2;
            }
            else
            {
                if (this.tweenBeforeShow == null)
                {
                    return;
                }
                // The forward order mirrors GotoLastLevel: tweenBeforeShow fades up from 0, then
                // NextAnim plays the cloud tween forward.
                this.tweenBeforeShow.from = 0f;
                this.tweenCloud.from = 0f;
                this.tweenBeforeShow.PlayForward();
                EventDelegate.Add(this.tweenBeforeShow.onFinished, new EventDelegate.Callback(this.NextAnim));
            }
            info.ShowLeftInfo();

            LevelDataManager.GetInstance().levelIndex = info.levelIndex;
            showLockPanel(info.levelIndex);
            UIToggle t = child.GetComponent<UIToggle>();
            LevelDataManager.GetInstance().GetRealLevel();
            if (i == LevelDataManager.GetInstance().selectID)
            {
                t.value = true;
                info.showRightInfo();
            }
        }

        levelGrid2.Reposition();
        levelSC.ResetPosition();

        levelPanel.GetComponent<UI_Level>().SelCurrentLevel();
    }

    public void NextAnim()
    {
        if (this.tweenBeforeShow == null || this.tweenCloud == null)
        {
            return;
        }
        // Completes the forward chain started in GotoNextLevel after clearing both callback lists.
        this.tweenBeforeShow.onFinished.Clear();
        this.tweenCloud.onFinished.Clear();
        this.tweenCloud.PlayForward();
    }

    public void showLockPanel(int index)
    {
        // Each call starts its own coroutine, so the arrow handlers start eight; each one applies
        // the overlay for its given index after 0.2 s.
        StartCoroutine(this.SlowShow(0.2f, index));
    }


    IEnumerator SlowShow(float timeYR, int index)
    {
        yield return new WaitForSeconds(timeYR);
        // A chapter counts as locked when its first level is -1 in levelIsLock; the overlay then
        // shows, labelled with the chapter's name from WorldNames.
        if (LevelDataManager.GetInstance().levelIsLock[index,0] == -1)
        {
            NGUITools.SetActive(this.indexLock.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(this.indexLock.gameObject, false);
        }

        this.lockchapterName.text = string.Empty + LevelDataManager.WorldNames[index];
    }
}
