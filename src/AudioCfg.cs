/*
 * Holds the string keys that select audio clips by name. AudioManger's clip finder and the
 * FindAudioClip helpers in the player and enemy audio managers compare these strings with
 * AudioClip.name, so a key works only when it matches a clip name exactly. Keys are grouped into
 * static nested classes by use: player, guns, background music, alarms, UI and world events. Alias
 * properties read and write one backing field, so assigning through any name changes the key for
 * every name that shares it. A few getters build a randomized name on each read, and GetDeadSound
 * maps a kill position to a death clip name.
 */
using UnityEngine;

/// <summary>
/// Nothing here holds instance state. Every member is static, so any script can read or reassign a
/// key without creating an AudioCfg object.
/// </summary>
public class AudioCfg {

    //玩家
    public static class Player {
        //玩家受击
        public static string PlayerBeiJi {
            // Builds a new name on every read. The int overload of Random.Range excludes its
            // maximum, so the suffix is 1 to 4, and two reads can differ.
            get {
                string s = "主角受击" + Random.Range(1,5);
                return s;
            }
        }
        //增加弹药
        public static string AddSubMachine = "重装弹药女";
        //下蹲音效
        public static string xiadun = "下蹲动作切换站立动作时的";
        //走动
        public static string YiDong = "主角移动的脚步声";
        //站立音效
        public static string zhanli = "站立动作切换下蹲进掩体动作时";
        //胜利音效
        public static string victory = "胜利主角";

        //手雷投掷
        public static string Grenade = "手榴弹投掷除去时的（主）";
        //心跳声音
        public static string HeartBeat = "心跳";
        //结束复活走进场景
        public static string LightSp = "跑步入场";
        //人质
        public static string RenZhi = "人质男";
        //boos受击 
        public static string BossDamg ="BOSS击中";
        //boss跑步死亡 
        public static string BossDead = "BOSS跑步死";
        //boss结束扫瞄 
        public static string BossEnd = "BOSS扫尾";
        //boss跳出 
        public static string BossJump = "BOSS跳出";
        //boss张嘴
        public static string BossSmile = "BOSS张嘴";
        //boss 左右警戒 
        public static string BossCrying = "BOSS左右跳";
        // 其他名字 (names the other scripts use)
        public static string Hostage { get { return RenZhi; } set { RenZhi = value; } }
        /// <summary>
        /// startWalk and LightSp are one value, so setting either changes what both return. Hostage
        /// does the same for RenZhi.
        /// </summary>
        public static string startWalk { get { return LightSp; } set { LightSp = value; } }
        /// <summary>
        /// These keys equal their own field names and have no alias.
        /// </summary>
        public static string ctid = "ctid";
        public static string qbqh = "qbqh";
        public static string waitState = "waitState";
        public static string shoot_bird = "shoot_bird";
        public static string seOwnerHit = "seOwnerHit";
        public static string EnemyDying = "EnemyDying";
        public static string CrazySound = "CrazySound";
        public static string TailSound = "TailSound";
        public static string ToGround = "ToGround";
        public static string Thud = "Thud";
        public static string Sbird_LaH = "Sbird_LaH";
    }
    //枪械
    public static class Gun {
        //切换武器音效
        public static string ChangDan = "切换武器";
        //狙击枪开枪
        public static string KaiqiangSn = "狙击枪开枪";
        //狙击枪换弹
        public static string HuanDanSn = "狙击枪换弹";
        //狙击镜开镜
        public static string KaiJingSn = "狙击镜开镜";
        //狙击镜关镜
        public static string GuanJingSn = "狙击镜关镜";
        //突击抢开火
        public static string KaiqiangTj = "突击抢开火";
        //突击抢换弹
        public static string HuandanTj = "突击抢换弹";
        //突击抢连击
        public static string LianjiTj = "突击抢连击";
        //敌人
        public static string Ai = "Ai枪声音";
        /// <summary>
        /// rayGun below reads and writes this same field, so changing either changes both.
        /// </summary>
        public static string NufaGun = "layergun";
        //弓
        public static string Gong = "弓弩击中";
        // 其他名字
        public static string SniperShoot { get { return KaiqiangSn; } set { KaiqiangSn = value; } }
        public static string SniperLoad { get { return HuanDanSn; } set { HuanDanSn = value; } }
        public static string SniperScopInReal { get { return KaiJingSn; } set { KaiJingSn = value; } }
        public static string SniperSingle { get { return KaiqiangTj; } set { KaiqiangTj = value; } }
        public static string changeGun { get { return ChangDan; } set { ChangDan = value; } }
        public static string playerReload { get { return HuandanTj; } set { HuandanTj = value; } }
        /// <summary>
        /// piupiu covers the enemy gun key Ai, and rayGun covers NufaGun.
        /// </summary>
        public static string piupiu { get { return Ai; } set { Ai = value; } }
        public static string rayGun { get { return NufaGun; } set { NufaGun = value; } }
        public static string pupupu = "pupupu";
        public static string rayGun_loop = "rayGun_loop";
        public static string bigReward = "bigReward";
        public static string BHuoguangAndCiqiang = "BHuoguangAndCiqiang";
    }
    //背景音乐
    public static class BackMusic {
        /// <summary>
        /// Music keys are looked up in AudioManger.mBackAudio. SetBackMusic starts bg when music is
        /// switched on.
        /// </summary>
        public static string bg = "base_bg";
        public static string bg_chapter1 = "chapter1_bg";
        public static string bg_chapter2 = "chapter2_bg";
        public static string bg_chapter3 = "chapter3_bg";
        public static string bg_loading = "game_loading";

        public static string bg_success = "success_bg";
        public static string bg_fail = "fail_bg";
        public static string bg_jiaoxue = "jiangliguan";
        // 开始界面的背景音乐, the base track
        public static string MAIN { get { return bg; } set { bg = value; } }
        public static string MainMenu { get { return bg; } set { bg = value; } }
        public static string Fail { get { return bg_fail; } set { bg_fail = value; } }
        public static string success { get { return bg_success; } set { bg_success = value; } }
        /// <summary>
        /// gunplay, HuangShaZhen and TeJingJiZhan alias the chapter 1, 2 and 3 tracks in that
        /// order.
        /// </summary>
        public static string gunplay { get { return bg_chapter1; } set { bg_chapter1 = value; } }
        public static string HuangShaZhen { get { return bg_chapter2; } set { bg_chapter2 = value; } }
        public static string TeJingJiZhan { get { return bg_chapter3; } set { bg_chapter3 = value; } }
        //无尽模式
        public static string WuJinBg = "wujin_bg";
    }
    /// <summary>
    /// Alarm and explosion keys. PlayerAudioManager uses Rgp and GrenadeTimeStop for its tips,
    /// Projectile plays RpgBomb, and TrainSound plays Train and TrainFly.
    /// </summary>
    public static class SystemAlarm {
        //敌人投掷RPG音效
        public static string Rgp = "敌人投掷RPG时的提示";
        //敌人投掷手雷音效
        public static string GrenadeTrip = "敌人投掷手榴弹时的提示";
        //敌人手雷引爆前音效
        public static string GrenadeTimeStop = "敌人投掷手榴弹后手榴弹引爆前提示";
        //连杀
        public static string Multikill = "连杀语言音效";
        //boss集火
        public static string Mulit = "集火道具";
        //手雷爆炸
        public static string GrenadeBomb = "手榴弹爆炸";
        //rpg爆炸
        public static string RpgBomb = "RPG爆炸";
        //炸药警报
        public static string Bomb = "定时炸弹倒计时";
        //爆破自爆
        public static string BobmTimeOut = "爆破兵自爆";
        //使用医疗包
        public static string AddBlood = "使用医疗包";
        //地铁开门
        public static string Train = "地铁驶入开门";
        //地铁 飞过   
        public static string TrainFly = "地铁驶过";
        //复活倒计时
        public static string LeftTimeToLive = "复活倒计时";
        //地铁
        public static string TrianMovie = "地铁循环";
        //警报
        public static string Alarm = "警报";
        // 其他名字
        public static string BloodBack { get { return AddBlood; } set { AddBlood = value; } }
        public static string SystemAlarmReLaunch { get { return LeftTimeToLive; } set { LeftTimeToLive = value; } }
        /// <summary>
        /// ROCKET_WARN and warn_RPG are both Rgp. AudioFragShoot and name_2 below are both
        /// GrenadeTrip.
        /// </summary>
        public static string ROCKET_WARN { get { return Rgp; } set { Rgp = value; } }
        public static string warn_RPG { get { return Rgp; } set { Rgp = value; } }
        public static string AudioFragShoot { get { return GrenadeTrip; } set { GrenadeTrip = value; } }
        public static string name_2 { get { return GrenadeTrip; } set { GrenadeTrip = value; } }
        public static string BEGIN_BOOM_COUNT { get { return GrenadeTimeStop; } set { GrenadeTimeStop = value; } }
        public static string BOOM_EFFC { get { return GrenadeBomb; } set { GrenadeBomb = value; } }
        public static string Subway { get { return TrianMovie; } set { TrianMovie = value; } }
        /// <summary>
        /// Alarm1 aliases Bomb, not Alarm. Alarm2 is a separate literal.
        /// </summary>
        public static string Alarm1 { get { return Bomb; } set { Bomb = value; } }
        public static string Alarm2 = "Alarm2";
        public static string Zhajian = "Zhajian";
    }

    /// <summary>
    /// UI sound keys. Many aliases below collapse onto a few fields.
    /// </summary>
    public static class UISound {
        //打开界面
        public static string UIMain = "打开界面";
        //关闭界面
        public static string UIMainF = "关闭界面";
        //打开铁门
        public static string UITiemen = "打开铁门";
        //购买金币
        public static string UIGoljBuy = "购买金币声";
        //UI左右划入
        public static string UIHuaru = "UI左右划入";
        //查看(替换)装备
        public static string UICHAKAN = "查看替换装备";
        //领取后弹出
        public static string UITanChu = "#领取后弹出";
        //战斗模式选择
        public static string UIXuanZHanDou = "战斗模式选择";
        //武器制造
        public static string UIZhiZao = "武器制造";
        //枪械升星
        public static string UShengXing = "枪械升星";
        //精英突破
        public static string UTuPo = "精英突破";
        //跳数字
        public static string UTiaoZi = "跳数字";
        //选枪
        public static string UXuanQiang = "选枪";
        //按钮
        public static string UAnNiu = "按钮";
        // 其他名字
        public static string close { get { return UIMainF; } set { UIMainF = value; } }
        /// <summary>
        /// All eight close names, from close to CLICK_BACK0, share UIMainF, so reassigning one
        /// changes all of them.
        /// </summary>
        public static string Close { get { return UIMainF; } set { UIMainF = value; } }
        public static string CloseUI { get { return UIMainF; } set { UIMainF = value; } }
        public static string panel_close { get { return UIMainF; } set { UIMainF = value; } }
        public static string window_biguanbi { get { return UIMainF; } set { UIMainF = value; } }
        public static string ui_button_close { get { return UIMainF; } set { UIMainF = value; } }
        public static string BackBtn { get { return UIMainF; } set { UIMainF = value; } }
        public static string CLICK_BACK0 { get { return UIMainF; } set { UIMainF = value; } }
        /// <summary>
        /// The six names from button to CLICK_COMMON all share UAnNiu.
        /// </summary>
        public static string button { get { return UAnNiu; } set { UAnNiu = value; } }
        public static string ok { get { return UAnNiu; } set { UAnNiu = value; } }
        public static string click3 { get { return UAnNiu; } set { UAnNiu = value; } }
        public static string SureButtonKey { get { return UAnNiu; } set { UAnNiu = value; } }
        public static string MainBtnClick { get { return UAnNiu; } set { UAnNiu = value; } }
        public static string CLICK_COMMON { get { return UAnNiu; } set { UAnNiu = value; } }
        /// <summary>
        /// openwin and panel_1 share UIMain. TaskReceived and GetWeapon below share UITanChu.
        /// </summary>
        public static string openwin { get { return UIMain; } set { UIMain = value; } }
        public static string panel_1 { get { return UIMain; } set { UIMain = value; } }
        public static string TaskReceived { get { return UITanChu; } set { UITanChu = value; } }
        public static string GetWeapon { get { return UITanChu; } set { UITanChu = value; } }
        public static string SelectModel { get { return UIXuanZHanDou; } set { UIXuanZHanDou = value; } }
        public static string OpenDoor { get { return UITiemen; } set { UITiemen = value; } }
        public static string Count { get { return UTiaoZi; } set { UTiaoZi = value; } }
        public static string weaponMake { get { return UIZhiZao; } set { UIZhiZao = value; } }
        public static string weaponGrow { get { return UShengXing; } set { UShengXing = value; } }
        public static string Buf = "Buf";
        public static string Revive = "Revive";
        public static string canEat = "canEat";
        public static string targetAppear = "targetAppear";
        public static string BoostKey = "BoostKey";
    }
    /// <summary>
    /// World event keys. Two getters randomize their name, and the rest are fixed.
    /// </summary>
    public static class EventSount {
        //堆箱子爆炸
        public static string BoomBox = "石墩击碎";
        //爆炸牌子
        public static string PaiZi = "撞牌子";
        //燃烧
        public static string RanShao = "怒气燃";
        //子弹擦肩而过
        public static string ZiDanCaJian {
            // Random.Range(1,2) on ints can only return 1, so this always yields the same name
            // with suffix 1.
            get {
                string s = "子弹擦肩而过" + Random.Range(1,2);
                return s;
            }
        }
        //堆箱子受击
        public static string BoxHit {
            // The suffix is 1 or 2, chosen again on each read.
            get {
                string s = "石墩受击" + Random.Range(1,3);
                return s;
            }
        }
        //最后一枪
        public static string Lastfly = "最后一枪飞射";
        // 其他名字
        public static string NuqiKey { get { return RanShao; } set { RanShao = value; } }
        public static string fire_AIfeibei = "fire_AIfeibei";
        public static string BombActive = "BombActive";
        public static string dijiImpactSandGround = "dijiImpactSandGround";
        public static string wxMidNormal = "wxMidNormal";
    }

    /// <summary>
    /// Maps a kill position to a death clip name. Positions 1 to 6 give dead plus that number, and
    /// 10 gives dead6. Any other value, including 0, negatives and 7 to 9, gives dead1.
    /// </summary>
    public static string GetDeadSound(int killpos)
    {
        // Position 6 returns here with dead6, the same name that position 10 gets below.
        if (killpos == 6)
        {
            return "dead" + killpos;
        }
        if (killpos <= 5 && killpos >= 1)//死亡音效
        {
            return "dead" + killpos;
        }
        // Position 10 reuses the dead6 clip rather than having its own.
        if (killpos == 10)//过墙死亡音效
        {
            return "dead6";

        }
        // This fallback covers every other value, e.g. 0, 7 or 11.
        return "dead1";
    }


}
