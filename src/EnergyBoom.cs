using UnityEngine;

/// <summary>
/// A prize row of the energy lottery (EnergyBoomManager.boomDict): the item, its weight within its tier and the
/// three amounts one of which is given.
/// </summary>
public class EnergyBoom
{
    public int propId;
    public float randomNum;
    public int NumA;
    public int NumB;
    public int NumC;
}
