using UnityEngine;

/// <summary>
/// 卷轴存储的信息，不包含其他数据操作
/// </summary>
public class CoinBoomExtra
{
    public int coinBoomExtraId;
    //修改数值
    public int effectMaxPowerCoinNum;
    public int effectPerTime;

    public float effectRadius;
    public float effectTime;

    public int effectLevel;
    public int effectSkin;
    public int effectTrace;


    /// <summary>
    /// Fields stay at zero until SetData is called.
    /// </summary>
    public CoinBoomExtra()
    {


    }

    /// <summary>
    /// Overwrites every field. Same-typed arguments can be swapped without a compile error, so
    /// match the field order.
    /// </summary>
    public void SetData(int _id, int _effectMaxPowerCoinNum, int _effectPerTime, 
        float _effectRadius, float _effectTime,
        int _effectLevel, int _effectSkin, int _effectTrace)
    {
        coinBoomExtraId = _id;

        effectMaxPowerCoinNum = _effectMaxPowerCoinNum;
        effectPerTime = _effectPerTime;
        effectRadius = _effectRadius;
        effectTime = _effectTime;        
        effectLevel = _effectLevel;
        effectSkin = _effectSkin;
        effectTrace = _effectTrace;
    }

    // A ten-draw's extra prize row of CoinBoomManager's table (the item, its weight in its tier, its three amounts)
    public int propId;
    public float randomNum;
    public int numA;
    public int numB;
    public int numC;
}
