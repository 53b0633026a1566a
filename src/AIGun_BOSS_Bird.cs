/*
 * Gun subclass that adds only empty Start and Update methods to AIGun.
 */
using UnityEngine;

public class AIGun_BOSS_Bird : AIGun
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
