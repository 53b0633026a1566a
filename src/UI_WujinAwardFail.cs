/*
 * Runs an end-of-round panel that counts an award score up and lets the player either buy more
 * time with diamonds, at most twice, or leave for the next scene. Awake clears gl shoot, kill,
 * move and pause values, finds the widgets and subscribes to closeBuyTimePanel, which replays the
 * entry tweens. Update reads gl.wujinLevelAwardScore once per opening, steps the shown count
 * toward it through AddNum, and shows the price of the next purchase. A purchase hides the object
 * and clears isOpen, so the score is read again the next time the panel is shown.
 */
using UnityEngine;

public class UI_WujinAwardFail : MonoBehaviour {
    private UILabel addSocreText;
    private GameObject buyTime;
    private GameObject cancel;

    private bool isExited;

    private GameObject panel;

    private UISprite delayAnim;

    private UISprite title;

    private UITexture bg;

    private UISprite money;

    private int levelAwardScore;

    private int AddScoreNum;

    private GameObject disAble;

    /// <summary>
    /// Purchases made so far, from 0 to 2; it also indexes needMoney.
    /// </summary>
    private int buytimeCount;

    private UILabel needMoneyText;

    private UISprite sprite;

    /// <summary>
    /// Diamond prices of the first and second purchase.
    /// </summary>
    private int[] needMoney = new int[2] { 500, 1000 };

    /// <summary>
    /// False until Update copies the award score; BuyTime clears it again.
    /// </summary>
    private bool isOpen = false;

    void Awake() {
        gl.shootSpeedScale = 0;
        gl.kill = 0;
        gl.isCanMove = false;
        gl.isPause = false;
        addSocreText = transform.Find("UI/kuang/money").GetComponent<UILabel>();
        buyTime = transform.Find("confirm").gameObject;
        cancel = transform.Find("cancel").gameObject;

        panel = transform.Find("UI/kuang").gameObject;

        delayAnim = transform.Find("UI/kuang/jinbi").GetComponent<UISprite>();

        title = transform.Find("title").GetComponent<UISprite>();

        bg = transform.Find("UI/bg").GetComponent<UITexture>();

        money = transform.Find("UI/money").GetComponent<UISprite>();

        UIEventListener.Get(cancel).onClick = Exit;

        UIEventListener.Get(buyTime).onClick = BuyTime;

        disAble = transform.Find("blackBG").gameObject;

        EventManager.GetInstance().addEvent(EventKey.closeBuyTimePanel, PlayAnim);

        UIEventListener.Get(disAble).onClick = AccountOver;

        needMoneyText = transform.Find("UI/kuang/needMoney").GetComponent<UILabel>();

        sprite = transform.Find("UI/kuang/time").GetComponent<UISprite>();
    }

    void Update() {
        if (!isOpen) {
            levelAwardScore = gl.wujinLevelAwardScore;
            isOpen = true;
        }
        addSocreText.text = "" + AddScoreNum;
        AddNum();
        // After two purchases, the price label, the confirm button and the time sprite are hidden.
        if (buytimeCount < 2) {
            needMoneyText.text = "" + needMoney[buytimeCount];
        }
        else {
            needMoneyText.gameObject.SetActive(false);
            buyTime.SetActive(false);
            sprite.enabled = false;
        }
        // Set to 4 on every frame while this panel runs; a purchase sets it to 0.
        gl.wujinPauseCount = 4;
    }

    void OnDestroy() {
        EventManager.GetInstance().removeEvent(EventKey.closeBuyTimePanel, PlayAnim);
    }

    void Exit(GameObject g) {
        EventManager.GetInstance().dispath(EventKey.BgmFade, null, 1);
        gl.Boss1IsComing = false;
        // Uses the same scene choice as UI_WujinAccount: odd waves load wujin101 and even ones
        // load wujin102.
        gl.curWave++;

        if (gl.curWave % 2 == 1) {
            Loading.GetInstance().loadScene("wujin101");
        }
        else if (gl.curWave % 2 == 0) {
            Loading.GetInstance().loadScene("wujin102");
        }
    }

    void BuyTime(GameObject g) {
        //购买2次则不能再购买
        if (buytimeCount < 2) {
            //判断金币是否足够
            if (Charge.diamondNum >= needMoney[buytimeCount]) {
                //购买
                Charge.diamondNum -= needMoney[buytimeCount];
                // A purchase hides this panel, restores normal time and sets gl.removeTime to 40.
                NGUITools.SetActive(this.gameObject, false);
                gl.removeTime = 40;
                Time.timeScale = 1;
                buytimeCount++;
                Helper.ToastShow("购买成功!!");
                isOpen = false;
                gl.wujinPauseCount = 0;
            }
            //如果不足，则弹出购买金币界面
            else {
                // Asks only for the shortfall: with 300 diamonds and a price of 500, the dialog
                // gets 200.
                PropData pData = new PropData(10201, needMoney[buytimeCount] - Charge.diamondNum);
                ComDialog.GetInstance().ShowProp(pData, null, null);
            }
        }
    }

    void PlayAnim(object arg1, int arg2) {
        // After the second purchase the confirm button is hidden, so cancel instead slides from x
        // -500 to -3.
        if (buytimeCount < 2) {
            cancel.GetComponent<TweenPosition>().ResetToBeginning();
            cancel.GetComponent<TweenPosition>().PlayForward();
        }
        else {
            cancel.GetComponent<TweenPosition>().ResetToBeginning();
            cancel.GetComponent<TweenPosition>().from = new Vector3(-500, -130, 0);
            cancel.GetComponent<TweenPosition>().to = new Vector3(-3, -130, 0);
            cancel.GetComponent<TweenPosition>().PlayForward();
        }

        glFuncion.PlayJumpNumFun(this.gameObject, true, AudioCfg.UISound.targetAppear, false);
        buyTime.GetComponent<TweenPosition>().ResetToBeginning();
        buyTime.GetComponent<TweenPosition>().PlayForward();

        panel.GetComponent<TweenPosition>().ResetToBeginning();
        panel.GetComponent<TweenPosition>().PlayForward();

        title.GetComponent<TweenPosition>().ResetToBeginning();
        title.GetComponent<TweenPosition>().PlayForward();

        delayAnim.GetComponent<TweenScale>().ResetToBeginning();
        delayAnim.GetComponent<TweenScale>().PlayForward();

        bg.GetComponent<TweenScale>().ResetToBeginning();
        bg.GetComponent<TweenScale>().PlayForward();

        money.GetComponent<TweenScale>().ResetToBeginning();
        money.GetComponent<TweenScale>().PlayForward();
    }

    void AddNum() {
        // Each step is smaller than the gap that selects it, so the count reaches the target
        // without passing it. For example, a gap of 250000 adds 11111 per frame until the gap
        // drops below 100000, then adds 1111, and so on, ending with steps of 1.
        if (levelAwardScore - AddScoreNum >= 1000000) {
            AddScoreNum += 111111;
        }
        else if (levelAwardScore - AddScoreNum >= 100000) {
            AddScoreNum += 11111;
        }
        else if (levelAwardScore - AddScoreNum >= 10000) {
            AddScoreNum += 1111;
        }
        else if (levelAwardScore - AddScoreNum >= 1000) {
            AddScoreNum += 111;
        }
        else if (levelAwardScore - AddScoreNum >= 100) {
            AddScoreNum += 11;
        }
        else if (levelAwardScore - AddScoreNum > 0) {
            AddScoreNum += 1;
        }
        // From the frame the count reaches the target, this is called on every frame with false
        // and no sound, unlike the call in PlayAnim, which passes true and a sound.
        if (AddScoreNum >= levelAwardScore) {
            glFuncion.PlayJumpNumFun(this.gameObject, false, null, true);
        }
    }

    void AccountOver(GameObject g) {
        // Tapping the dark background skips the count-up and sets the count straight to the award
        // score.
        AddScoreNum = gl.wujinLevelAwardScore;
        glFuncion.PlayJumpNumFun(this.gameObject, false, null, true);
    }
}
