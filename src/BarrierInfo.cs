using UnityEngine;

/// <summary>
/// Data about one ray hit on cover: where it hit, how much damage, and whether an enemy fired it.
/// </summary>
public class BarrierInfo
{
    public RaycastHit raycastHit;
    public float hurt;
    public bool isEnemy;
}
