// 道具配置里金币和能量的道具编号
public class PropCfgMag
{
    /// <summary>
    /// Const ints, so usable as switch case labels.
    /// </summary>
    public const int coin = (int)PropData.SpecialPropId.coin;
    public const int energy = (int)PropData.SpecialPropId.energy;
}
