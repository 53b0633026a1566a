using UnityEngine;

public class WritePoint
{
    /// <summary>
    /// Analytics event id for payments.
    /// </summary>
    public static string pay_event = "event_pay";


    /// <summary>
    /// The key strings differ from the field names, so search by string value.
    /// </summary>
    public static string pay_rongyu = "pay_6neng";
    public static string pay_zhengzu = "pay_10neng";
    public static string  pay_biaoqi = "pay_15neng";
    public static string  pay_huiyao = "pay_30neng";
    public static string  pay_qiangdiao = "pay_6jin";
    public static string  pay_haidao = "pay_10jin";
    public static string  pay_hangkong = "pay_15jin";
    public static string  pay_heilong = "pay_30jin";
    public static string  pay_tehui = "pay_tehui";

    public static string pay_fuyong = "pay_tuhaojin";
    public static string pay_fugui = "pay_tuhaoyin";

    public static string pay_nengliang = "pay_nengliang";
    public static string pay_daoju = "pay_daoju";
}
