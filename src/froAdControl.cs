/// <summary>
/// 广告开关：购买后由支付回调设置
/// </summary>
public class froAdControl
{
    public static bool isClose;
}
