// The gift panels, the endless menu and its wave results, and the arsenal's gun model, as a player reaches them.
using UnityEngine;
using Xunit;

public class PanelTests : GameTest
{
    [Fact]
    public void GunModelShownByWeaponIdTurnsWhenDraggedAndSpinsOnFromThere()
    {
        // Each model has a plain child and a "_tupo" child, named from its weapon id.
        GameObject models = Make("GunModel");
        foreach (string id in new[] { "1020002", "1020007" }) { GameObject m = Make(id, models); Make(id + "g", m); Make(id + "g_tupo", m); }
        UIGunModelManager manager = models.AddComponent<UIGunModelManager>();
        // With the final argument true, the test expects only 1020007 shown, with its _tupo child
        // on and its plain child off.
        manager.ShowWeapon(1020007, 0, UIGunModelManager.ShowPos.UIDetail, true);
        Transform gun = models.transform.Find("1020007");
        Assert.True(gun.gameObject.activeSelf);
        Assert.False(models.transform.Find("1020002").gameObject.activeSelf);
        Assert.True(gun.Find("1020007g_tupo").gameObject.activeSelf);
        Assert.False(gun.Find("1020007g").gameObject.activeSelf);

        // Each step spins the shown gun 0.2 degrees about y.
        Engine.Step();
        Assert.Equal(0.2f, gun.localEulerAngles.y, 2);
        UICamera.currentTouch = new UICamera.MouseOrTouch(); // NGUI's camera hands the drag on
        // A drag of -60 on x turns the gun from 0.2 to 30.2 degrees, which is half a degree per
        // unit, with a negative x giving a positive turn.
        gun.gameObject.SendMessage("OnDrag", new Vector2(-60, 0));
        gun.gameObject.SendMessage("OnDragEnd");
        Assert.Equal(30.2f, gun.localEulerAngles.y, 2);
        // After the drag ends, the spin resumes from the dragged angle: 30.2 + 0.2 = 30.4.
        Engine.Step();
        Assert.Equal(30.4f, gun.localEulerAngles.y, 2);
    }

    /// <summary>
    /// Builds a gift panel with a tweened bg holding the buy and exit buttons. The panel's script
    /// is added by each caller.
    /// </summary>
    static GameObject GiftPanel(string name)
    {
        GameObject panel = Make(name);
        GameObject bg = Make("bg", panel, typeof(TweenScale));
        Make("propBuy", bg);
        Make("propExit", bg);
        return panel;
    }

    [Fact]
    public void GiftPanelsAskBillingForTheirPackAndUnpaidGrantNothing()
    {
        // propBG exists from the start, and the last check shows the purchases leave it in place.
        Make("propBG");
        GameObject czlb = GiftPanel("TuisongCZLB");
        czlb.AddComponent<UI_TuisongCZLB>();
        GameObject daily = GiftPanel("TuisongProp");
        daily.AddComponent<UI_TuisongProp>();
        Engine.Step();

        // MM.Bought records each billing request in order. The third click, three frames later,
        // shows the same panel can ask again.
        UICamera.SimulateClick(czlb.transform.Find("bg/propBuy").gameObject);
        UICamera.SimulateClick(daily.transform.Find("bg/propBuy").gameObject);
        Engine.Run(3);
        UICamera.SimulateClick(czlb.transform.Find("bg/propBuy").gameObject);
        Assert.Equal(new[] { MM.buyTSCZGift, MM.buyDayGift, MM.buyTSCZGift }, MM.Bought);
        // No payment is reported, so the unlock count stays 0 and the panel stays open.
        Assert.Equal(0, TuisongData.todayUnlockPropTips);
        Assert.True(czlb.activeSelf && GameObject.Find("propBG") != null);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EndlessMenuShowsTheBestScoreAndTheWaveResultsSendTheGameToTheNextWave()
    {
        GameObject menu = Make("UI_Wujin");
        GameObject earth = Make("leftEarth", menu, typeof(UISprite), typeof(TweenPosition));
        Make("Sl", earth, typeof(Renderer));
        UISprite progress = Make("wujinProgress", earth, typeof(UISprite)).GetComponent<UISprite>();
        foreach (string c in new[] { "redCircle1", "redCircle2", "yellowCircle1", "yellowCircle2" }) Make(c, earth, typeof(UISprite), typeof(TweenScale), typeof(TweenAlpha));
        GameObject right = Make("rightPart", menu, typeof(UIWidget), typeof(TweenAlpha));
        GameObject challenge = Make("challengeAward", right);
        Make("everydayAward", right);
        UILabel score = Make("wujinScore", right, typeof(UILabel)).GetComponent<UILabel>();
        Make("wujinScore0", right, typeof(UILabel));
        Make("WujinProp", Make("WujinPrepare", menu, typeof(TweenPosition)), typeof(UIWidget), typeof(TweenAlpha));
        GameObject rewards = Make("WujinChallengeReward", menu);
        rewards.SetActive(false);
        Make("WujinEveryReward", menu).SetActive(false);
        // Both reward panels are named "rewardPanel" under different parents, so they are assigned
        // to the script directly after it is added.
        UI_Wujin wujin = menu.AddComponent<UI_Wujin>();
        wujin.ChallRewardPanel = Make("rewardPanel", rewards, typeof(TweenScale));
        wujin.EveryRewardPanel = Make("rewardPanel", menu.transform.Find("WujinEveryReward").gameObject, typeof(TweenScale));

        // The showUI event, followed by 25 frames, must write the best score and fill the progress
        // sprite.
        gl.removeScore = 123456;
        EventManager.GetInstance().dispath(EventKey.showUI);
        Engine.Run(25);
        Assert.Equal("123456", score.text);
        Assert.True(progress.fillAmount >= 1);
        // Opening the challenge rewards also turns off the Sl renderer.
        UICamera.SimulateClick(challenge);
        Assert.True(rewards.activeSelf);
        Assert.False(earth.transform.Find("Sl").GetComponent<Renderer>().enabled);

        GameObject account = Make("UI_WujinAccount");
        // The label's name keeps its leading space.
        UILabel wave = Make(" wave", account, typeof(UILabel)).GetComponent<UILabel>();
        Make("score", account, typeof(UILabel));
        GameObject confirm = Make("confirm", account);
        account.AddComponent<UI_WujinAccount>();
        // With these wave, total and status values, the wave label must read 8.
        gl.curWave = 2;
        gl.wujinWaveTotal = 3;
        gl.LevelStatusCount = 5;
        Engine.Step();
        Assert.Equal("8", wave.text);
        // Confirming is expected to load GameLoading with wujin101 queued as the next scene.
        UICamera.SimulateClick(confirm);
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == Loading.GameLoading, 10));
        Assert.Equal("wujin101", SceneManager.GetInstance().nextScene);   // the 3rd battle, odd
        Assert.Empty(Engine.Errors);
    }
}
