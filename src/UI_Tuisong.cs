/*
 * Runs a gift offer panel on its own GameObject. Each frame, Update recomputes the flat level
 * number (levelIndex * 8 + levelInfo), and ShowGift uses whether it is below 8 to pick the price
 * sprite and, once the guide is finished, the background. Every button plays the panel's
 * TweenScale backwards and acts only when that ends. Going on calls UI_MainAnim.GotoGame on the
 * 3DCamera object; exit deactivates the panel.
 */
using UnityEngine;

public class UI_Tuisong : MonoBehaviour
{
    GameObject buygotoGame;
    GameObject stillgotoGame;
    GameObject exit;
    UISprite price;
    GameObject sceneGO;
    int levelInfo;
    UITexture goldBcakground;
    UITexture yinBackground;

    void Start ()
    {
        buygotoGame = transform.Find("BuyGotoGame").gameObject;
        stillgotoGame = transform.Find("stillGotoGame").gameObject;
        exit = transform.Find("exit").gameObject;
        goldBcakground = transform.Find("tuisongGoldBG").GetComponent<UITexture>();
        yinBackground = transform.Find("tuisongYinBG").GetComponent<UITexture>();
        // levelInfo is still 0 before the first Update, so tuisongYinBG is the one shown at first.
        goldBcakground.gameObject.SetActive(levelInfo >= 8);
        yinBackground.gameObject.SetActive(levelInfo < 8);

        sceneGO = GameObject.Find("3DCamera");
        price = transform.Find("BuyGotoGame/charge").GetComponent<UISprite>();

        UIEventListener.Get(stillgotoGame).onClick = GotoGame;
        UIEventListener.Get(exit).onClick = Exit;
        UIEventListener.Get(buygotoGame).onClick = BuyThenGotoGame;
    }
    private void Update()
    {
        levelInfo= LevelDataManager.GetInstance().levelInfo + LevelDataManager.GetInstance().levelIndex * 8;
        ShowGift();
    }
    void ShowGift()
    {
        if (GuiderManager.IsFinishGuide())
        {
            goldBcakground.gameObject.SetActive(levelInfo >= 8);
            yinBackground.gameObject.SetActive(levelInfo < 8);
        }


        if (levelInfo < 8)
        {
            price.spriteName = "15元";
        }
        else
        {
            price.spriteName = "30元";
        }
    }

    void GotoGame(GameObject sender)
    {
        ExitAndGotoGame();
    }
    void BuyThenGotoGame(GameObject sender)
    {
        if (levelInfo < 8)
        {
            // ExitAndGotoGame follows whatever MM.Buy does, so buying and skipping both go on once
            // the tween ends.
            MM.Buy(MM.buyXingyouGift);
        }
        else
        {
            MM.Buy(MM.buyJishouliuGift);
        }
        ExitAndGotoGame();
    }

    /// <summary>
    /// 退出并进入下一关
    /// </summary>
    private void GoGo()
    {
        sceneGO.GetComponent<UI_MainAnim>().GotoGame();
    }

    private void ExitAndGotoGame()
    {
        // Clearing first drops callbacks from an earlier close, so only GoGo runs when the reverse
        // tween ends.
        this.gameObject.GetComponent<TweenScale>().onFinished.Clear();
        this.gameObject.GetComponent<TweenScale>().PlayReverse();
        this.gameObject.GetComponent<TweenScale>().onFinished.Add(new EventDelegate(GoGo));
    }

    void Exit(GameObject sender)
    {
        this.gameObject.GetComponent<TweenScale>().onFinished.Clear();
        this.gameObject.GetComponent<TweenScale>().PlayReverse();
        this.gameObject.GetComponent<TweenScale>().onFinished.Add(new EventDelegate(Close));
    }
    private void Close()
    {
        this.gameObject.SetActive(false);
    }
}
