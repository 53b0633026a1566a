/// <summary>
/// 礼包数据
/// </summary>
public class PackageData
{
    public int price;
    public PacageType type;
    public bool issale;

    public PackageData()
    {
    }

    /// <summary>
    /// Energy and yin packages share the "redbox" sprite and gold uses "yellowbox"; a type outside
    /// the enum, such as the field's default of 0, yields an empty string.
    /// </summary>
    public string iconName
    {
        get
        {
            switch (type)
            {
                case PacageType.energy:
                    return "redbox";
                case PacageType.yin:
                    return "redbox";
                case PacageType.gold:
                    return "yellowbox";
                default:
                    return string.Empty;
            }
        }
    }

    public enum PacageType
    {
        energy = 1,
        yin = 2,
        gold = 3,
    }
}
