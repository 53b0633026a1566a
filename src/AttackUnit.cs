/*
 * Plain data holder for one boss: its position slot, a left and a right bound, and its current
 * attack state. CurrState reads and writes the same field as CurrAttackState.
 */
using UnityEngine;

public class AttackUnit
{
    public enum BossCurrentPos
    {
        Center,
        Left,
        Right,
        Back,
        BackUp
    }

    public enum BossCurrAttackState
    {
        GunAttack,
        RocketAttack,
        LaserAttack,
        CollideAttack,
        Jump,
        Idel,
        Dead
    }

    public AttackUnit.BossCurrentPos CurrentPos;

    public float LeftBound;

    public float RightBound;

    public AttackUnit.BossCurrAttackState CurrAttackState;

    // BOSS_Bird's name for the attack state
    public AttackUnit.BossCurrAttackState CurrState { get { return CurrAttackState; } set { CurrAttackState = value; } }
}
