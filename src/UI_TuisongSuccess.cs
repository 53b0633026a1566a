/*
 * Runs the gift offer that UI_Success opens from the level-complete screen. Like UI_Tuisong, it
 * refreshes the flat level number each frame to choose price and background. Going on calls
 * UI_Success.GotoNextGame on the root's SuccessPanel once this panel's reverse TweenScale
 * finishes, so the next level loads only after the offer has closed. Exit just deactivates the
 * panel.
 */
using UnityEngine;

/// <summary>
/// 充值选择界面
/// </summary>
public class UI_TuisongSuccess : MonoBehaviour
{
    GameObject buygotoGame;
    GameObject stillgotoGame;
    GameObject exit;
    UISprite price;
    int levelInfo;
    UITexture goldBcakground;
    UITexture yinBackground;
    GameObject successPanelGO;

    void Awake()
    {
        buygotoGame = transform.Find("BuyGotoGame").gameObject;
        stillgotoGame = transform.Find("stillGotoGame").gameObject;
        exit = transform.Find("exit").gameObject;
        goldBcakground = transform.Find("tuisongGoldBG").GetComponent<UITexture>();
        yinBackground = transform.Find("tuisongYinBG").GetComponent<UITexture>();
        // levelInfo is 0 during Awake, so tuisongYinBG shows until Update runs.
        goldBcakground.gameObject.SetActive(levelInfo >= 8);
        yinBackground.gameObject.SetActive(levelInfo < 8);

        price = transform.Find("BuyGotoGame/charge").GetComponent<UISprite>();

        // Found from the root, so SuccessPanel has to be a direct child of the root carrying
        // UI_Success.
        successPanelGO = transform.root.Find("SuccessPanel").gameObject;

        UIEventListener.Get(stillgotoGame).onClick = GotoGame;
        UIEventListener.Get(exit).onClick = Exit;
        UIEventListener.Get(buygotoGame).onClick = BuyThenGotoGame;
    }
    void Update()
    {
        levelInfo = LevelDataManager.GetInstance().levelInfo + LevelDataManager.GetInstance().levelIndex * 8;
        ShowGift();
    }

    void ShowGift()
    {
        if(GuiderManager.IsFinishGuide())
        {
            goldBcakground.gameObject.SetActive(levelInfo >= 8);
            yinBackground.gameObject.SetActive(levelInfo < 8);
        }
        // Below 8 means levelIndex 0, the same range for which UI_Success.GotoGame checks the
        // first gift flag.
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
            // The panel closes, and GotoNextGame follows after the tween, whatever MM.Buy does.
            MM.Buy(MM.buyXingyouGift);
        }
        else
        {
            MM.Buy(MM.buyJishouliuGift);
        }
        ExitAndGotoGame();
    }

    /// <summary>
    /// 退出后进入下一关
    /// </summary>
    private void GoGo()
    {
        successPanelGO.GetComponent<UI_Success>().GotoNextGame();
    }

    private void ExitAndGotoGame()
    {
        // Clearing first leaves GoGo as the only callback of this reverse tween.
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
