/*
 * Plain data record with no behaviour of its own. SetData copies its ten arguments one-to-one onto
 * the effect fields. The prize-row fields at the end are not set by SetData, so callers assign
 * them separately.
 */
using UnityEngine;


public class CoinBoom
{
    public int coinBoomId;
    public int effectCenterX;
    public int effectCenterY;

    public float interval;
    public float effectTime;
    public float closeWallTime;
    public float showupTime;
    public int bigBoomId;
    public int smallBoomId;
    public int boomRange;
    public CoinBoom()
    {


    }

    /// <summary>
    /// Arguments are positional and several share a type, so swapping two floats (for example
    /// _interval and _effectTime) still compiles but stores wrong values.
    /// </summary>
    public void SetData(int _id, int _centerx, int _centery,
     float _interval, float _effectTime, float _closeWallTime, float _showupTime,
     int _bigBoomId, int _smallBoomId, int _boomRange
     )
    {
        coinBoomId = _id;
        effectCenterX = _centerx;
        effectCenterY = _centery;
        interval = _interval;
        effectTime = _effectTime;
        closeWallTime = _closeWallTime;
        showupTime = _showupTime;
        bigBoomId = _bigBoomId;
        smallBoomId = _smallBoomId;
        boomRange = _boomRange;
    }



    // A lottery prize row of CoinBoomManager's table (the item, its weight in its tier, its three amounts)
    public int propId;
    public float randomNum;
    public int NumA;
    public int NumB;
    public int NumC;
}
