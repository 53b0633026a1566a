using UnityEngine;
using System.Collections.Generic;

/// <summary> 事件管理系统
/// </summary>
public class EventKey
{
    //微变游戏事件 
    public static string GetAwardRefreshArsenalEditor = "getawardrefresharsenaleditor";

    //武器系统
    public static string OpenGoldBoom = "opengoldboom";
    /// <summary>
    /// Keys are matched by exact string, so two keys with the same value share one set of
    /// listeners.
    /// </summary>
    public static string PauseGame = "pausegame";
    public static string HandleModelCamera = "handlemodelcamera";               //飘出武器信息
    public static string UIStopPlayerSound = "uistopplayersound";                 //停止音乐
    public static string UIManagerOpenShop = "uimangeropenshop";
    public static string UIManagerOpenMain = "uimangeropenmain";
    public static string UIManagerOpenPlayerInfo = "uimangeropenplayerinfo";
    public static string UIManagerOpenLevel = "uimangeropenlevel";
    public static string UIManagerOpenArsenal = "uimangeropenarsenal";
    public static string UIShowGetWeapons = "uishowgetweapons";
    public static string UIShowJinbiTexiao = "uishowjinbitexiao";
    public static string UICancelSelectWeapon = "uicancleselectweapon";
    public static string UIShopWeaponLeftRightMover = "uishopweaponleftrightmover";
    public static string UIBoomShowPopWin = "uiboomshowpopwin";
    public static string UIBoomAgainMessage = "uiboomagainmessage";
    //军火库
    public static string ArsenalOpenMain = "arsenal_open_main";
    public static string ArsenalOpenDetail = "arsenal_open_detail";
    public static string ArsenalOpenList = "arsenal_open_list";
    public static string ArsenalResetMainBtn = "arsenal_rest_main_btn";
    public static string UpdateMainArsenalRedFlag = "updatemainarsenalredflag";
    public static string ArsenalMainToDetailAndList = "arsenalmaintodetailandlist";
    public static string PushRefreshWeaponModel = "pushrefreshweaponmodel";
    public static string OpenBuyWeaponWinEvent = "openbuyweaponwinevent";           //打开军火库购买界面
    public static string CloseBuyWeaponWinEvent = "closebuyweaponwinevent";
    public static string EventCloseAllSound = "eventcloseallsound";
    public static string EventPauseAllSound = "eventpauseallsound";
    public static string UpdateMainTaskRedFlag = "updatemaintaskredflag";
    public static string HostageRunAgain = "hostagerunagainhaha";             //疯狂跑 的N倍速赠送活动
    public static string BoomExplodeEvent = "boomexplodeevent";                //飞路上点击土豪页面
    //引导专用
    public static string GuiderStopFire = "guiderstopfire";
    public static string GuiderClickMainArsenal = "guiderclickmainarsenal";
    public static string GuiderCloseCoinBoomBtn = "guiderclosecoinboombtn";
    public static string GuiderCoinBoomBtn = "guidercoinboombtn";
    public static string GuiderCoinBoom = "guidercoinboom";
    public static string GuiderShootGoods = "guidershootgoods";
    public static string GuiderGoods = "guidergoods";
    public static string GuiderCloseArsenal = "guiderclosearsenal";
    public static string GuiderBreakMaterial = "guiderbreakmaterial";
    public static string GuiderBreakTab = "guiderbreaktab";
    public static string GuiderBreakWeaponList = "guiderbreakweaponlist";
    public static string GuiderUpStarTab = "guiderupstartab";
    public static string GuiderLoadMain = "guiderloadmain";
    public static string GuiderMakeMaterial = "guidermakematerial";
    public static string GuiderAdAvoidUI = "guideradavoidui";
    public static string GuiderAdAvoid = "guideradavoid";
    public static string GuiderAdAlarm = "guideradalarm";
    public static string GuiderLevelThree = "guiderlevelthree";
    public static string GuiderClickMainAttrBtn = "guiderclickmainattrbtn";
    public static string GuiderClickGetTaskAward = "guiderclickgettaskaward";
    public static string GuiderOilBoxShoot = "guideroliboxshoot";
    public static string GuiderOilBox = "guideroilbox";
    public static string GuiderBeginBlueBar = "guiderbeginbluebar";
    public static string GuiderCreateAI = "guidercreateai";
    public static string GuiderCloseGuider = "guidercloseguider";
    public static string GuiderAimFirstTarget = "guideraimfirsettarget";
    public static string GuiderAimedFirstTarget = "guideraimedfirsettarget";
    public static string GuiderLockView = "guiderlocakview";
    public static string GuiderDownToUp = "guiderdowntoup";
    public static string GuiderTexieUpToDown = "guidertexieuptodown";
    public static string GuiderTexieSolider = "guidertexiesolider";             //血条
    public static string GuiderTexieSoliderOver = "guidertexiesoliderover";         //血条
    public static string GuiderReload = "guiderreload";
    public static string GuiderFireAim = "guiderfireaim";
    public static string GuiderAvoidFrag = "guideravoidfrag";
    public static string GuiderThrowFrag = "guiderthrowfrag";
    public static string GuiderThrowFragEx = "guiderthrowfragex";
    public static string GuiderChangeWeaponEx = "guiderchangeweaponex";
    public static string GuiderSniperAim = "guidersniperaim";
    public static string GuiderSniperAimEx = "guidersniperaimex";
    public static string GuiderSniperOpenAim = "guidersniperopenaim";
    public static string GuiderSniperOpenAimFindTarget = "guidersniperopenaimfindtarget";
    public static string GuiderSniperClose = "guidersniperclose";
    public static string GuiderRefreshAI = "guiderrefreshai";                //重启AI创造了
    public static string GuiderUseMedical = "guiderusemedical";
    public static string GuiderUseRocket = "guideruserocket";
    public static string GuiderUserAimFragTarget = "guideruseraimfragtarget";
    public static string GuiderEnableHide = "guiderenablehide";
    public static string GuiderShowFrag = "guidershowfrag";
    public static string GuiderShowMedical = "guidershowmedical";
    public static string GuiderShowRocket = "guidershowrocket";
    public static string GuiderBloodFlash = "guiderbloodflash";               //屏幕闪烁
    public static string GuiderRocketTarget = "guiderrockettarget";
    public static string GuiderAfterSelectLevel = "guiderafterselectlevel";

    //时间线   炸起的灰屏 接到指令关闭
    public static string SlowCameraHideHuohua = "SlowCameraHideHuohua";

    // idle 状态的后续所有动作事件都传兵编号
    public static string SortMoveTargetPositions = "sortMoveTagerPositions";
    //index=0 起飞 index=1 盘旋 index与lethound的标记对应
    public static string BossBirdJumpEnterSceneEvent = "bossBirdJumpEnterSenceEvent";
    //无尽 相关event
    public static string OpenWujinPanel = "openWujinPanel";  //无尽外部入口  
    public static string OpenWujinPrepare = "openWujinPrepare"; //无尽整备界面 
    public static string CloseWujinPrepare = "closeWujinPrepare"; //关闭无尽整备
    public static string CloseUVSprite = "closeUVsprite";     //划线
    public static string OpenAwardPanel = "openAwardPanel";    //开启奖励界面
    public static string OpenGotoAwardPanel = "openGotoAwardPanel";  //关开启前往奖励界面
    public static string SelectLevel = "selectLevel";          //地图界面选择关卡
    public static string SelectWujin = "selectWujin";           //选中无尽地图
    public static string PropAward = "propAward";             //道具奖励

    //每日任务
    public static string TaskSystemDataUpdate = "tasksystemdataupdate";          //任务信息更新
    public static string Task30MinTickMsg = "task30mintickmsg";              //信息条倒计时
    public static string Task50MinTickMsg = "task50mintickmsg";              //角标倒计时

    /*--------------------------活动系统---------------------*/
    // 游戏心跳事件 
    public static string SystemHeartBeatEvent = "systemheatbeatevent";            // 系统心跳
    // 无限宝箱有礼 页面
    public static string EnterWujinAwardLevel = "enterwujinawardlevel";          //无限宝箱有礼
    // 其他名字: the same events under the names the audio scripts use
    public static string StopGameAudio = EventCloseAllSound;
    public static string afpasueVideoOrOtherAudio = EventPauseAllSound;
}

/// <summary> 事件管理者
/// </summary>
public class EventManager
{
    private static EventManager _instance;
    /// <summary>
    /// Each key maps to its callbacks in the order they were added; one callback is stored at most
    /// once per key.
    /// </summary>
    Dictionary<string, List<EventCallBack>> _eventDic = new Dictionary<string, List<EventCallBack>>();

    // 单例 
    public static EventManager GetInstance()
    {
        // Lazily created and not locked, so it is meant to be used from the main thread only.
        if (_instance == null)
        {
            _instance = new EventManager();
        }
        return _instance;
    }
    // 添加一个事件
    public void addEvent(string key, EventCallBack callBack)
    {
        if (_eventDic.ContainsKey(key))
        {
            // Adding the same callback again is ignored, so repeated Awake calls do not
            // double-fire.
            if (!_eventDic[key].Contains(callBack))
            {
                _eventDic[key].Add(callBack);
            }
        }
        else
        {
            List<EventCallBack> list = new List<EventCallBack>();
            list.Add(callBack);
            _eventDic.Add(key, list);
        }
    }
    // 移除一个事件
    public void removeEvent(string key, EventCallBack callBack)
    {
        // Removing an unknown key or callback does nothing.
        if (_eventDic.ContainsKey(key))
        {
            if (_eventDic[key].Contains(callBack))
            {
                _eventDic[key].Remove(callBack);
            }
        }
    }
    // 触发一个事件
    public void dispath(string key, object param = null, int actKey = 0) 
    {
        // Dispatching a key with no listeners only logs; the event is not kept for listeners added
        // later.
        if (_eventDic.ContainsKey(key))
        {
            List<EventCallBack> list = _eventDic[key];
            if (list==null || list.Count<1)
            {
                return;
            }

            // Callbacks run in order with the same param and actKey. The list is walked by index
            // while they run, so adding or removing handlers for this key inside a callback
            // changes what runs next.
            for (int i = 0; i < list.Count; i++)
            {
                list[i](param, actKey);
            }

        }
        else
        {
            Debuger.Log("no event ");
        }
    }

    // 事件回调
    public delegate void EventCallBack(object param, int key); 

}
