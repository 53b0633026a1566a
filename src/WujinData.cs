using UnityEngine;

/// <summary>
/// 无尽模式存档: 每日成就三档奖励与挑战三档奖励的领取状态(-1 未达成, 0 可领取, 1 已领取), 存 PlayerPrefs
/// </summary>
public class WujinData
{
    /// <summary>
    /// Each state lives under its own PlayerPrefs key and reads -1 when never set.
    /// </summary>
    public static int WJstate { get { return PlayerPrefs.GetInt("wujindailystate1", -1); } set { PlayerPrefs.SetInt("wujindailystate1", value); } }
    public static int WujinKillerNumState { get { return PlayerPrefs.GetInt("wujindailystate2", -1); } set { PlayerPrefs.SetInt("wujindailystate2", value); } }
    public static int WujinMoneyNumState { get { return PlayerPrefs.GetInt("wujindailystate3", -1); } set { PlayerPrefs.SetInt("wujindailystate3", value); } }
    public static int getReward1 { get { return PlayerPrefs.GetInt("wujinchallengereward1", -1); } set { PlayerPrefs.SetInt("wujinchallengereward1", value); } }
    public static int getReward2 { get { return PlayerPrefs.GetInt("wujinchallengereward2", -1); } set { PlayerPrefs.SetInt("wujinchallengereward2", value); } }
    public static int getReward3 { get { return PlayerPrefs.GetInt("wujinchallengereward3", -1); } set { PlayerPrefs.SetInt("wujinchallengereward3", value); } }

    /// <summary>
    /// 换天: 当日分数与每日奖励重置
    /// </summary>
    public static void ChangeDay()
    {
        // Only wujinScoreToday and daily states 1-3 reset. getReward1-3 keep their values across
        // days.
        gl.wujinScoreToday = 0;
        WJstate = -1;
        WujinKillerNumState = -1;
        WujinMoneyNumState = -1;
    }
}
