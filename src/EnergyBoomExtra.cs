using UnityEngine;

/// <summary>
/// The extra prize row of an energy ten-draw (EnergyBoomManager.extraDict): the item, its weight within its tier and
/// the three amounts one of which is given.
/// </summary>
public class EnergyBoomExtra
{
    public int propId;
    public float randomNum;
    public int numA;
    public int numB;
    public int numC;
}
