/*
 * Runs a two-sided dialogue panel for the current level. Each story step takes a line and a head
 * id from StoryData's tables, indexed by LevelDataManager's levelInfo and the shared
 * StoryData.step counter, and shows them on the left or right speaker with a slide-in tween. Awake
 * shows step 0 and freezes Time.timeScale. Each nextButton click shows a step and advances the
 * counter. Update hides the panel and restores time once the counter passes allStep.
 */
using UnityEngine;

public class UI_Story : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so SetPanel can only toggle the panel after this component has woken.
    /// </summary>
    public static GameObject Child_Panel;

    GameObject nextButton;
    GameObject leftObj;
    GameObject rightObj;
    UISprite leftHead;
    UISprite rightHead;
    UISprite leftName;
    UISprite rightName;
    UILabel leftLabel;
    UILabel rightLabel;

    private void Awake()
    {
        nextButton = transform.Find("nextButton").gameObject;
        UIEventListener.Get(nextButton).onClick = NextStep;
        leftObj = transform.Find("left").gameObject;
        rightObj = transform.Find("right").gameObject;
        Child_Panel = transform.gameObject;
        
        leftHead = transform.Find("left/leftHead").GetComponent<UISprite>();
        rightHead = transform.Find("right/rightHead").GetComponent<UISprite>();
        leftLabel = transform.Find("left/leftLabel").GetComponent<UILabel>();
        rightLabel = transform.Find("right/rightLabel").GetComponent<UILabel>();
        leftName = transform.Find("left/leftHeadName").GetComponent<UISprite>();
        rightName = transform.Find("right/rightHeadName").GetComponent<UISprite>();


        SetTime(0);
        PlayLeft();
        // Step 0 is shown here, so the first click handles step 1. For example, with allStep 2,
        // Awake shows step 0, two clicks show steps 1 (right) and 2 (left), and the counter then
        // reads 3, which Update treats as the end.
        StoryData.step++;
    }

    private void Update()
    {
       
        if (StoryData.step > StoryData.allStep[LevelDataManager.GetInstance().levelInfo])
        {
            NGUITools.SetActive(Child_Panel, false);
            SetTime(1);
            Debug.Log("结束剧情");
        }
    }

    public void NextStep(GameObject obj)
    {
        // Only steps 1 to 3 pick a side; any other value shows nothing, yet the counter below
        // still moves on.
        switch (StoryData.step)
        {
            case 0:
                break;
            case 1:
                PlayRight();
                break;
            case 2:
                PlayLeft();
                break;
            case 3:
                PlayRight();
                break;
        }
        StoryData.step++;
    }

    public void PlayLeft()
    {
        // Resetting before playing restarts the slide-in even when the tween already ran for an
        // earlier line.
        leftObj.GetComponent<TweenPosition>().ResetToBeginning();
        leftObj.GetComponent<TweenPosition>().PlayForward();

        leftLabel.text = StoryData.storyContent[LevelDataManager.GetInstance().levelInfo,StoryData.step];
        // Both sprite names use the same head id, e.g. id 3 gives "people3" and "peopleName3".
        leftHead.spriteName = "people" + StoryData.storyHead[LevelDataManager.GetInstance().levelInfo,StoryData.step];
        leftName.spriteName = "peopleName" + StoryData.storyHead[LevelDataManager.GetInstance().levelInfo, StoryData.step];

    }

    public void PlayRight()
    {
        rightObj.GetComponent<TweenPosition>().ResetToBeginning();
        rightObj.GetComponent<TweenPosition>().PlayForward();

        rightLabel.text = StoryData.storyContent[LevelDataManager.GetInstance().levelInfo, StoryData.step];
        rightHead.spriteName = "people" + StoryData.storyHead[LevelDataManager.GetInstance().levelInfo, StoryData.step];
        rightName.spriteName = "peopleName" + StoryData.storyHead[LevelDataManager.GetInstance().levelInfo, StoryData.step];
    }

    public void SetTime(int value)
    {
        Time.timeScale = value;
    }

    public static void SetPanel(bool value=true)
    {
        NGUITools.SetActive(Child_Panel, value);
    }
}
