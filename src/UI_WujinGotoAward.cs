/*
 * Shows an end-of-run result panel. On Awake it resets shared game flags, caches its child widgets
 * and works out the wave and score to show. When the wujin_next event fires, PlayAnim slides the
 * panel parts in, and the end of the title's slide starts the number effect. Each frame, Update
 * writes both labels and AddNum counts the shown score up toward the total. Tapping the black
 * background jumps the count to the end, and the confirm button raises the level event and loads
 * the reward scene.
 */
using UnityEngine;

public class UI_WujinGotoAward : MonoBehaviour
{
    private int currentWave;

    UILabel currentWaveNum;
    UILabel currentScoreNum;
    GameObject confirmBtn;
    UITexture backgroundEffect;
    UISprite earth;
    GameObject accountMain;

    bool canShootPlayAni = false;

    UISprite waveNum;

    int nowWave;
    int nowScore = 0;
    int totalGoldScore = 0;

    GameObject blackBg;

    // Use this for initialization
    void Awake()
    {

        gl.shootSpeedScale = 0;
        gl.kill = 0;
        gl.dontMove = false;
        gl.gameOver = false;
        currentScoreNum = transform.Find("UI/kuang/score").GetComponent<UILabel>();
        currentWaveNum = transform.Find("title/ wave").GetComponent<UILabel>();
        backgroundEffect = transform.Find("UI/bg").GetComponent<UITexture>();
        waveNum = transform.Find("title").GetComponent<UISprite>();
        confirmBtn = transform.Find("confirm").gameObject;
        accountMain = transform.Find("UI/kuang").gameObject;
        earth = transform.Find("UI/kuang/earth").GetComponent<UISprite>();

        UIEventListener.Get(confirmBtn).onClick = GotoWujinAward;
        EventManager.GetInstance().addEvent(EventKey.wujin_next, PlayAnim);

        blackBg = transform.Find("blackBG").gameObject;
        UIEventListener.Get(blackBg).onClick = AccountOver;

        // The overall wave counts earlier levels as full blocks of gl.wujinLevel waves: nowWave 3,
        // currentlevel 2 and wujinLevel 10 give 3 + 10 = 13.
        currentWave = gl.nowWave + (gl.currentlevel - 1) * gl.wujinLevel;
        // The total is copied once here, so AddNum counts toward this value even if gl.totalScore
        // changes later.
        totalGoldScore = gl.totalScore;

    }

    // Update is called once per frame
    void Update()
    {
        currentScoreNum.text = nowScore + "";
        currentWaveNum.text = currentWave + "";
        AddNum();
    }

    void OnDestroy()
    {
        // Unsubscribes so the event no longer calls PlayAnim on a destroyed screen.
        EventManager.GetInstance().removeEvent(EventKey.wujin_next, PlayAnim);
    }

    void GotoWujinAward(GameObject go)
    {
        EventManager.GetInstance().dispath(EventKey.wujin_gaun_level_add, null);
        gl.finish = true;
        nowScore = totalGoldScore;
        Loading.GetInstance().loadScene("wujin_jiangli");
    }

    void PlayAnim(object data, int index)
    {
        confirmBtn.GetComponent<TweenPosition>().ResetToBeginning();
        confirmBtn.GetComponent<TweenPosition>().PlayForward();

        waveNum.GetComponent<TweenPosition>().ResetToBeginning();
        waveNum.GetComponent<TweenPosition>().PlayForward();
        // PlayNum runs when the title's slide-in ends.
        waveNum.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(PlayNum));

        accountMain.GetComponent<TweenPosition>().ResetToBeginning();
        accountMain.GetComponent<TweenPosition>().PlayForward();

        backgroundEffect.GetComponent<TweenScale>().ResetToBeginning();
        backgroundEffect.GetComponent<TweenScale>().PlayForward();
    }


    void PlayNum()
    {

        canShootPlayAni = true;
        // Called with true here, and with false in AddNum and AccountOver once the count reaches
        // its total.
        glFuncion.PlayJumpNumFun(this.gameObject, true, AudioCfg.UISound.Count, false);

    }

    void AddNum()
    {
        // Each step is smaller than the gap that selects it, so the count never passes the total.
        // A gap of 250,000 adds 11,111 per frame until the gap is under 100,000, then 1,111, and
        // so on down to single steps.
        if (totalGoldScore - nowScore >= 1000000)
        {
            nowScore += 111111;
        }
        else if (totalGoldScore - nowScore >= 100000)
        {
            nowScore += 11111;
        }
        else if (totalGoldScore - nowScore >= 10000)
        {
            nowScore += 1111;
        }
        else if (totalGoldScore - nowScore >= 1000)
        {
            nowScore += 111;
        }
        else if (totalGoldScore - nowScore >= 100)
        {
            nowScore += 11;
        }
        else
        {
            if (totalGoldScore - nowScore > 0)
            {
                nowScore++;
            }
        }

        // Once the total is reached, this stop call repeats on every frame, because Update keeps
        // calling AddNum.
        if (nowScore >= totalGoldScore)
        {
            glFuncion.PlayJumpNumFun(this.gameObject, false, null, true);
        }
    }

    void AccountOver(GameObject go)
    {
        // Reads gl.totalScore directly rather than the copy taken in Awake.
        nowScore = gl.totalScore;
        glFuncion.PlayJumpNumFun(this.gameObject, false, null, true);
    }
}
