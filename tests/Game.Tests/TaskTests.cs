// Tasks and their progress, the timers and the day's turn, and a level's accounting, stars and difficulty locks.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TaskTests : GameTest
{
    /// <summary>
    /// Clears the singletons and TaskRecord.Instance so each test reads its data afresh, as a new
    /// start of the game would.
    /// </summary>
    public TaskTests()
    {
        // The singletons a fresh start of the game would build anew.
        ForgetSingletons(typeof(PlayerTaskDataManager), typeof(LevelDataManager), typeof(PlanTool));
        TaskRecord.Instance = null;
    }

    [Fact]
    public void KillsRecordedReachTheAchievementsAndAreKeptOverARestart()
    {
        PlayerTaskDataManager.Init();
        int dot = 0;
        // Captures the int that the TaskFlag event carries; a finished task must raise it with 1.
        EventManager.GetInstance().addEvent(EventKey.TaskFlag, (p, v) => dot = v);
        // i % 2 marks every other kill as a headshot: 100 kills give 50 headshots, the step
        // checked for 130002.
        for (int i = 0; i < 100; i++)
            TaskRecord.Instance.RecordData(TaskType.killenemy, 1, i % 2, 1, 1); // each kill, headshot every other one
        TaskRecord.Instance.RecordData(TaskType.crosscopy);                      // the level is won
        List<TaskData> achieve = PlayerTaskDataManager.GetInstance().mAchieveTask;
        Assert.True(achieve.Single(t => t.id == 130001).IsFinish());
        Assert.Equal(50, achieve.Single(t => t.id == 130002).mCurStep);
        Assert.Equal(1, dot);

        // Forgetting the manager and reloading the prefs simulates a restart, so the 100 kills
        // must come back from saved data.
        ForgetSingletons(typeof(PlayerTaskDataManager));
        Engine.ReloadPlayerPrefs();
        PlayerTaskDataManager.Init();
        Assert.Equal(100, PlayerTaskDataManager.GetInstance().mAchieveTask.Single(t => t.id == 130001).mCurStep);
    }

    [Fact]
    public void TheHeartbeatRenewsTheDailyTasksOnceWhenTheDayTurns()
    {
        Make("GameThread", null, typeof(GameThread));
        // One Step lets GameThread start, and the daily list then holds today's three tasks.
        Engine.Step();
        List<TaskData> daily = PlayerTaskDataManager.GetInstance().mDailyTask;
        TaskData[] today = daily.ToArray();
        Assert.Equal(3, today.Length);
        TaskRecord.Instance.RecordData(TaskType.crosscopy);

        // Backdating both the running timer and the saved time by 24 h makes the next heartbeat
        // within 400 frames see a new day. All three tasks must be replaced and the copy records
        // cleared.
        double yesterday = TimeTool.GetCurTimeUnix() - 24 * 3600; // the game has run since yesterday
        GameThread.timePass = yesterday;
        PlayerPrefs.SetString("playerontimerecorddong", yesterday.ToString());
        Engine.Run(400);
        Assert.Equal(3, daily.Count);
        Assert.Empty(daily.Intersect(today));
        Assert.Empty(TaskRecord.Instance.copyList);

        TaskData[] renewed = daily.ToArray();
        // A second heartbeat on the same day must leave the renewed tasks alone and keep the new
        // copy record, so renewal happens once per turn of the day.
        TaskRecord.Instance.RecordData(TaskType.crosscopy);
        Engine.Run(400);
        Assert.Equal(renewed, daily);
        Assert.Single(TaskRecord.Instance.copyList);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TimedAndFramedPlansRunTheirCountAndStop()
    {
        Make("GameThread", null, typeof(GameThread));
        int seconds = 0, frames = 0;
        // The timed plan fires once per second, three times; the frame plan fires every 5 frames,
        // twice. After 150 frames both counts must be exact, and a finished plan is no longer
        // registered.
        PlanTool.Instance.AddTimeTask("count-seconds", 1f, p => seconds++, null, 3);
        PlanTool.Instance.AddFrameTask("count-frames", 5, p => frames++, null, 2);
        Engine.Run(150);
        Assert.Equal(3, seconds);
        Assert.Equal(2, frames);
        Assert.False(PlanTool.Instance.HasTask("count-seconds"));
    }

    [Fact]
    public void KillsHeadshotsPropsAndTimeOfALevelBecomeItsSavedStars()
    {
        // Ten kills, a headshot streak of 2 and 120 s left are expected to meet all three of level
        // 1-1's tasks, hence { 1, 1, 1 }.
        LevelAcount.Reset();                                   // level 1-1 starts
        for (int i = 0; i < 10; i++) LevelAcount.RecordKillEnemy(1, 1, 1);
        LevelAcount.curHeadStraightKill = 2;                  // two headshots in a row
        LevelAcount.RecordHeadStraightKill();
        GlobalValue.stageTime = 120f;                          // won with 120 s of 300 left
        Assert.Equal(new List<int> { 1, 1, 1 }, LevelAcount.GetLevelAcount(0));

        // After a restart the three stars read back from saved data, so the accounting saved them.
        ForgetSingletons(typeof(LevelDataManager));
        Engine.ReloadPlayerPrefs();
        LevelDataManager.readLoaclData();
        Assert.Equal(3, LevelDataManager.GetInstance().GetTotalStar());

        LevelAcount.Reset();                                   // level 1-2: a grenade thrown, no headshot
        // levelInfo 1 selects level 1-2. One prop use meets only its third task, and the chapter
        // total becomes 3 + 1 = 4.
        LevelDataManager.GetInstance().levelInfo = 1;
        LevelAcount.RecordUseProp(1);
        Assert.Equal(new List<int> { 0, 0, 1 }, LevelAcount.GetLevelAcount(0));
        Assert.Equal(4, LevelDataManager.GetInstance().GetThisChapterStar(0));
    }

    [Fact]
    public void HardButtonUnlocksWhenTheChapterHasTheStarsAndThenSelectsHard()
    {
        GameObject hard = Make("level-hard", null, typeof(UIToggle));
        // The children the hard button's code looks up by name.
        foreach (string part in new[] { "lock", "circle", "white", "bg" }) Make(part, hard, typeof(UISprite));
        LevelUnlock button = hard.AddComponent<LevelUnlock>();
        button.initButton(LevelUnlock.LevelType.hard);
        // Before the chapter has enough stars, neither click changes the difficulty and the lock
        // sprite stays shown.
        UICamera.SimulateClick(hard.transform.Find("bg").gameObject);
        UICamera.SimulateClick(hard);
        Assert.Equal(LevelDataManager.levelDifficulty.normal, LevelDataManager.GetInstance().levelDiff);
        Assert.True(hard.transform.Find("lock").GetComponent<UISprite>().enabled);

        // Marks four levels of chapter 0 with all three tasks done, 12 stars, and saves them.
        for (int l = 0; l < 4; l++)                          // four levels won with all three stars
            for (int i = 0; i < 3; i++) LevelDataManager.GetInstance().levelTask[0, l, i] = 1;
        LevelDataManager.SaveData();
        // The refresh is what lets the next click on bg unlock hard, seen as isLevelHard[0]
        // becoming 2 and the lock hidden.
        button.updateButtonState(1);                           // the level screen refreshes its buttons
        UICamera.SimulateClick(hard.transform.Find("bg").gameObject);
        Assert.Equal(2, LevelDataManager.GetInstance().isLevelHard[0]);
        Assert.False(hard.transform.Find("lock").GetComponent<UISprite>().enabled);
        // Resets to normal so the following click is what selects hard.
        LevelDataManager.GetInstance().levelDiff = LevelDataManager.levelDifficulty.normal;
        UICamera.SimulateClick(hard);
        Assert.Equal(LevelDataManager.levelDifficulty.hard, LevelDataManager.GetInstance().levelDiff);
    }

    [Fact]
    public void TodaysOnlineTimeIsSavedByTheHeartbeatAndKeptOverARestart()
    {
        Make("GameThread", null, typeof(GameThread));
        Engine.Step();
        // Backdating the session start by 600 s makes the next heartbeat record 10 minutes on the
        // first online task.
        TaskOnline.onLineStartTime = TimeTool.GetCurTimeUnix() - 600; // ten minutes played
        Engine.Run(400);                                                // a heartbeat
        Assert.Equal(10, PlayerTaskDataManager.GetInstance().mOnlineTask[0].mCurStep);

        Engine.ReloadPlayerPrefs();                                     // a restart
        // Zeroes the private static total so Init has to restore it from the prefs. The 600–610
        // range allows for the seconds the run itself takes.
        typeof(TaskOnline).GetField("_sumOnlineTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, 0);
        TaskOnline.Init();
        Assert.InRange(TaskOnline.GetCurOnlineTime(), 600, 610);
    }

    /// <summary>The object at path under root, made with the parents it lacks.</summary>
    static GameObject At(GameObject root, string path, params Type[] components)
    {
        // Walks the path one segment at a time, reusing an existing child or making a missing one,
        // so root ends at the leaf. Components go on the leaf only.
        foreach (string name in path.Split('/')) root = root.transform.Find(name) ? root.transform.Find(name).gameObject : Make(name, root);
        foreach (Type t in components) root.AddComponent(t);
        return root;
    }

    /// <summary>The task panel (TaskPanel) as the main menu scene holds it: its tabs, bottom bars, row template, reward popup and tweens.</summary>
    internal static GameObject TaskPanelObjects(GameObject parent = null)
    {
        GameObject panel = Make("TaskPanel", parent);
        foreach (string tab in new[] { "AchieveTab", "DailyTab", "OnlineTab" }) At(panel, "View/Top/" + tab, typeof(UIToggle));
        foreach (string s in new[] { "Bg", "Online/LeftTip", "Online/RightTip", "Online/LeftAward/Icon", "Online/LeftAward/Bg", "Online/RightAward/Icon", "Online/RightAward/Bg", "Daily/RightAward/Icon", "Achieve/RightAward/Icon", "Achieve/RightAward/Bg" })
            At(panel, "View/Bottom/" + s, typeof(UISprite));
        foreach (string l in new[] { "Online/LeftTime", "Online/RightTime", "Achieve/Progress", "Achieve/Num" }) At(panel, "View/Bottom/" + l, typeof(UILabel));
        foreach (string o in new[] { "View/Bottom/Flare", "View/Right/CloseBtn", "blackBG", "PopWin/Button", "PopWin/bg", "PopWin/RWHD/Beijing", "PopWin/RWHD/Xian", "PopWin/RWHD/ZiTi", "View/Center/TaskUnion/AwardOne", "View/Center/TaskUnion/LightOn", "View/Center/TaskUnion/LightOff" }) At(panel, o);
        // PopWin's scale tween, its text and its icon make up the reward popup the panel shows.
        At(panel, "PopWin", typeof(TweenScale));
        At(panel, "PopWin/Des", typeof(UILabel));
        At(panel, "PopWin/Icon", typeof(UISprite));
        At(panel, "View/Center/TaskUnion/Bg", typeof(UISprite));
        At(panel, "View/Center/TaskUnion/State", typeof(UISprite), typeof(BoxCollider));
        At(panel, "View/Center/TaskUnion/Des", typeof(UILabel));
        At(panel, "View/Center/TaskUnion/Progess", typeof(UILabel));
        At(panel, "View/Center/ScrollView", typeof(UIPanel), typeof(UIScrollView), typeof(UIGrid));
        // What the menu's animated opening moves: the view, its close and bottom bars, the rows and the bottom's flares.
        foreach (string t in new[] { "View", "View/Right", "View/Bottom", "View/Center/TaskUnion" }) At(panel, t, typeof(TweenPosition));
        foreach (string f in new[] { "FlareLeft", "FlareRight" }) At(panel, "View/Bottom/Flare/" + f, typeof(TweenScale));
        return panel;
    }

    [Fact]
    public void AFinishedTasksRewardIsClaimedFromItsRowOnlyOnce()
    {
        PlayerTaskDataManager.Init();
        // Zeroes both achievement point counters so the claim below is measured from nothing.
        Charge.achieve = TaskAchieve.CurAchieve = 0;
        // Ten endless runs finish achievement 130005.
        for (int i = 0; i < 10; i++) TaskRecord.Instance.RecordData(TaskType.endless, 1); // achievement 130005: ten endless runs, 1000 achievement points
        GameObject panel = TaskPanelObjects();
        panel.AddComponent<TaskPanel>().OpenUI(false);
        UICamera.SimulateClick(At(panel, "View/Top/AchieveTab"));

        // The claim button is the State child of the row showing 130005.
        GameObject award = panel.GetComponentsInChildren<Taskunion>().Single(u => u.mCurData.id == 130005).transform.Find("State").gameObject;
        UICamera.SimulateClick(award);
        Assert.Equal(1000, Charge.achieve);
        Assert.True(PlayerTaskDataManager.GetInstance().mAchieveTask.Single(t => t.id == 130005).mGetAward);
        // A second click on a claimed row pays nothing.
        UICamera.SimulateClick(award);
        Assert.Equal(1000, Charge.achieve);

        // The points fill the achievement bar: its first milestone (100) pays 2000 coins, then it shows the next (500).
        int coins = Charge.Money;
        // Claiming the bar's reward pays 2000 coins for the 100 milestone, and the label then
        // shows the points against the next milestone, 500.
        UICamera.SimulateClick(At(panel, "View/Bottom/Achieve/RightAward"));
        Assert.Equal(coins + 2000, Charge.Money);
        Assert.Equal("1000/500", At(panel, "View/Bottom/Achieve/Progress").GetComponent<UILabel>().text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheTaskPanelOpensOnItsOnlineTabAndSlidesInItsFirstThreeRows()
    {
        Make("GameThread", null, typeof(GameThread));
        Engine.Step();
        GameObject panel = TaskPanelObjects();
        // OpenUI() with no argument is the animated opening. The 60 frames let the rows slide in
        // until their x is back at 0.
        panel.AddComponent<TaskPanel>().OpenUI();                      // as the main menu's task button opens it
        Engine.Run(60);

        Transform rows = At(panel, "View/Center/ScrollView").transform;
        Assert.Equal(3, rows.childCount);                              // the online tab's shipped rows
        for (int i = 0; i < 3; i++) Assert.Equal(0f, rows.GetChild(i).localPosition.x);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheOnlineBoxPaysOnceEvenOverARestartTheSameDay()
    {
        PlayerTaskDataManager.Init();
        // 1800 s online is enough for the left box, which pays 2000 coins.
        TaskOnline.mSumOnlineTime = 1800;                              // thirty minutes online today
        GameObject panel = TaskPanelObjects();
        panel.AddComponent<TaskPanel>().OpenUI(false);
        int coins = Charge.Money;
        UICamera.SimulateClick(At(panel, "View/Bottom/Online/LeftAward/Icon"));
        Assert.Equal(coins + 2000, Charge.Money);

        GameObject.Destroy(panel);                                     // a restart
        // The Step lets the destroy finish before the restart, so only the new panel handles the
        // clicks.
        Engine.Step();
        ForgetSingletons(typeof(PlayerTaskDataManager));
        Engine.ReloadPlayerPrefs();
        PlayerTaskDataManager.Init();
        panel = TaskPanelObjects();
        panel.AddComponent<TaskPanel>().OpenUI(false);
        // After the restart the box pays nothing, because its claimed flag on task 100001 was
        // saved.
        UICamera.SimulateClick(At(panel, "View/Bottom/Online/LeftAward/Icon"));
        Assert.Equal(coins + 2000, Charge.Money);
        Assert.True(PlayerTaskDataManager.GetInstance().mOnlineTask.Single(t => t.id == 100001).mGetAward);
    }

    [Fact]
    public void DailyTasksOfEqualStandingKeepTheirOrderOnTheDailyTab()
    {
        PlayerTaskDataManager.Init();
        List<TaskData> daily = PlayerTaskDataManager.GetInstance().mDailyTask;
        // Replaces today's tasks with three new ones. Having equal standing, they must be listed
        // in the order they were added.
        daily.Clear();                                                 // today's three tasks: one step each, none done
        foreach (int id in new[] { 111002, 112001, 113002 }) daily.Add(new TaskData(id));
        GameObject panel = TaskPanelObjects();
        // The daily tab's bottom reward parts that the shared builder does not make.
        At(panel, "View/Bottom/Daily/Num", typeof(UILabel));           // the daily tab's all-done reward
        At(panel, "View/Bottom/Daily/RightAward/Bg", typeof(UISprite));
        panel.AddComponent<TaskPanel>().OpenUI(false);

        UICamera.SimulateClick(At(panel, "View/Top/DailyTab"));
        Transform rows = At(panel, "View/Center/ScrollView").transform;
        Assert.Equal(new[] { 111002, 112001, 113002 }, Enumerable.Range(0, 3).Select(i => rows.GetChild(i).GetComponent<Taskunion>().mCurData.id));
        Assert.Empty(Engine.Errors);
    }
}
