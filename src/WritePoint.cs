/*
 * Holds event and payment-point id strings as mutable statics, with properties that give each id a
 * second name.
 */
using UnityEngine;

public class WritePoint
{
    public static string pay_event = "event_pay";


    /// <summary>
    /// These four back Buy6RmbEnergy through Buy30RmbEnergy, in the order 6, 10, 15, 30.
    /// </summary>
    public static string pay_rongyu = "pay_6neng";
    public static string pay_zhengzu = "pay_10neng";
    public static string  pay_biaoqi = "pay_15neng";
    public static string  pay_huiyao = "pay_30neng";
    /// <summary>
    /// These four back Buy6RMBGold through Buy30RMBGold, in the same order.
    /// </summary>
    public static string  pay_qiangdiao = "pay_6jin";
    public static string  pay_haidao = "pay_10jin";
    public static string  pay_hangkong = "pay_15jin";
    public static string  pay_heilong = "pay_30jin";
    /// <summary>
    /// Backs SixPackFirstTime.
    /// </summary>
    public static string  pay_tehui = "pay_tehui";

    /// <summary>
    /// These two back GoldBoss and SliverBoss.
    /// </summary>
    public static string pay_fuyong = "pay_tuhaojin";
    public static string pay_fugui = "pay_tuhaoyin";

    /// <summary>
    /// These back EnergyBoss and SuperPropPackage.
    /// </summary>
    public static string pay_nengliang = "pay_nengliang";
    public static string pay_daoju = "pay_daoju";

    // MMSDK's names for the same ids.
    public static string BuyGoldPackagePoint { get { return pay_event; } set { pay_event = value; } }
    /// <summary>
    /// Setters write through to the fields, so changing an id under either name changes it for
    /// both.
    /// </summary>
    public static string Buy6RMBGold { get { return pay_qiangdiao; } set { pay_qiangdiao = value; } }
    public static string Buy10RMBGold { get { return pay_haidao; } set { pay_haidao = value; } }
    public static string Buy15RMBGold { get { return pay_hangkong; } set { pay_hangkong = value; } }
    public static string Buy30RMBGold { get { return pay_heilong; } set { pay_heilong = value; } }
    public static string Buy6RmbEnergy { get { return pay_rongyu; } set { pay_rongyu = value; } }
    public static string Buy10RmbEnergy { get { return pay_zhengzu; } set { pay_zhengzu = value; } }
    public static string Buy15RmbEnergy { get { return pay_biaoqi; } set { pay_biaoqi = value; } }
    public static string Buy30RmbEnergy { get { return pay_huiyao; } set { pay_huiyao = value; } }
    public static string GoldBoss { get { return pay_fuyong; } set { pay_fuyong = value; } }
    public static string SliverBoss { get { return pay_fugui; } set { pay_fugui = value; } }
    public static string EnergyBoss { get { return pay_nengliang; } set { pay_nengliang = value; } }
    public static string SixPackFirstTime { get { return pay_tehui; } set { pay_tehui = value; } }
    public static string SuperPropPackage { get { return pay_daoju; } set { pay_daoju = value; } }
}
