/*
 * Each frame turns TurnAxis a further minus 30 degrees about world X, on top of its current
 * rotation.
 */
using UnityEngine;

public class MachineGunSoldierTurnBody : MonoBehaviour
{

    public Transform TurnAxis;
    public Transform ShootTarget;

    void Start()
    {

    }

    void Update()
    {
        Quaternion Angle = Quaternion.Euler(30, 0, 0);
        TurnAxis.rotation = Quaternion.Inverse(Angle) * TurnAxis.rotation;
    }
}
