/*
 * Starts the shared services and keeps daily state. Start stores the singleton, then GameInit sets
 * up PlanTool, the prop, weapon and task systems, subscribes to the heartbeat event and records
 * the current time. Update ticks PlanTool every frame. Writing lastCheck saves the time to
 * PlayerPrefs and calls ChangeDay when the day differs from the saved value. The heartbeat handler
 * writes lastCheck only on a day change, and it dispatches saveOnlineTime every time.
 */
using UnityEngine;

/// <summary> 公共管理线程  定时管理 统一管理缓存
/// </summary>
public class GameThread : MonoBehaviour
{
    public static GameThread _instance;     // 单例

    public static float CHECKTIME = 10f;    // 检测周期
    public static double timePass = 0;      // 经过的时间
    /// <summary>
    /// A property view of CHECKTIME; reading or writing it reads or writes that field.
    /// </summary>
    public static float SysHeatTime { get { return CHECKTIME; } set { CHECKTIME = value; } }

    /// <summary>
    /// Setting this has side effects. It compares the new time with the one saved under the
    /// PlayerPrefs key, where a first run reads the default "0". On a day change it calls
    /// ChangeDay, then saves the new time as text.
    /// </summary>
    static double lastCheck
    {
        get { return timePass; }
        set
        {
            timePass = value;
            string oldTime = PlayerPrefs.GetString("playerontimerecorddong", "0");
            double oldDouble = double.Parse(oldTime);
            bool isChangeDay = TimeTool.IsChangeDay(timePass, oldDouble);
            if (isChangeDay)
            {
                // Relies on _instance being set, which Start does before GameInit writes
                // lastCheck.
                _instance.ChangeDay();
            }
            PlayerPrefs.SetString("playerontimerecorddong", timePass.ToString());

        }
    }
    void Start()
    {
        // Must come before GameInit, because the lastCheck setter called there uses _instance.
        _instance = this;
        GameInit();
    }
    void Update()
    {
        PlanTool.instance.Update();
    }
    void GameInit()
    {
        // 时间管理
        PlanTool.instance.Init();

        // 添加系统心跳事件
        EventManager.GetInstance().addEvent(EventKey.SystemHeartBeatEvent, SystemHeatBeat);

        //道具系统初始化
        PropManager.GetInstance().Init();

        // 武器系统
        PlayerWeaponDataManager.GetInstance().Init();

        //任务系统
        PlayerTaskDataManager.Init();

        // 计时
        lastCheck = TimeTool.GetCurTimeUnix();
    }

    public void ChangeDay()
    {
        PlayerTaskDataManager.ChangeDay();
        WujinData.ChangeDay();
        UI_Lottery.ChangeDay();
    }

    // 系统心跳
    void SystemHeatBeat(object param,int key) 
    {
        double curTime = TimeTool.GetCurTimeUnix();
        // Compares with the in-memory time. The setter then checks against the saved copy, which
        // normally holds the same value, so ChangeDay fires once per day change.
        bool isChange = TimeTool.IsChangeDay(curTime, lastCheck);
        if (isChange)
        {
            lastCheck = curTime;
        }
        // 保存今日在线时间 (TaskOnline)
        EventManager.GetInstance().dispath(EventKey.saveOnlineTime, null, 0);
    }
}
