/*
 * Cover made of six child blocks with per-block HP that vanish as ray hits wear them down. Start
 * loads the level's HP, and ShowAll reactivates every block and resets each BlockHP to that value.
 * OnRayHit ignores hits from the wrong side, subtracts damage from the struck block, spawns a hit
 * effect and then removes at most one spent block, in a fixed order among blocks 0 to 4.
 */
using UnityEngine;

public class BarrierCtrol : MonoBehaviour {

    public GameObject[] BarrierBlock;
    private int offset;

    public float BarrierHP = 100.0f;

    public GameObject DirtPrefab;
    public GameObject ShootedEffect;
    private string DirBlockName;
    private float[] BlockHP = new float[6];
    private GameObject shoot;

    public float ShootedHP = 10.0f; //弹孔展现条件阈值
    public Transform LefttHandTarget;   // 左手点

    public bool isPropFriendly;

	// Use this for initialization
	void Start () {

        if (isPropFriendly)
        {
            // GetCurrentLevel is used one-based, so level 1 reads entry 0. Friendly cover sums the
            // rely-mod and edge-friendly HP, and enemy cover sums the edge and flank enemy HP.
            BarrierHP = SenceDateJSON.mPropertyInfor[(SenceDateJSON.GetCurrentLevel() -1)].PropertyRelyModSceneHP + SenceDateJSON.mPropertyInfor[(SenceDateJSON.GetCurrentLevel() - 1)].PropertyEdgeFriendlySceneHP;
        }
        else
        {
            BarrierHP = SenceDateJSON.mPropertyInfor[(SenceDateJSON.GetCurrentLevel() - 1)].PropertyEdgeEnemySceneHP + SenceDateJSON.mPropertyInfor[(SenceDateJSON.GetCurrentLevel() - 1)].PropertyFlankEnemySceneHP;
        }
        // The blocks start with the level's HP read above.
        ShowAll();

	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ShowAll()
    {
        for (int i = 0; i < BarrierBlock.Length; i++)
        {
            BarrierBlock[i].SetActive(true);
        }
        offset = 0;
        for (int j = 0; j < BlockHP.Length; j++)
        {
            BlockHP[j] = BarrierHP;
        }
    }

    void PlayHitSound()
    {
        // Range(1,100) yields 1 to 99, so the sound plays only for 80 to 99, about 20 hits in 99.
        int b = UnityEngine.Random.Range(1, 100);

        if (b < 80)
        {
            return;
        }

        if (AudioManger.Instance != null)
        {
            AudioManger.Instance.PlayGeneAudio(this.gameObject, AudioCfg.EventSount.wxMidNormal, false, true, 1.0f);
        }
    }


    public void OnRayHit(BarrierInfo hitBarrrierInfor)
    {
        // Friendly cover only takes hits with isEnemy set, and other cover only hits with isEnemy
        // clear.
        if (hitBarrrierInfor.isEnemy && !isPropFriendly)
        {
            return;
        }
        if (isPropFriendly && !hitBarrrierInfor.isEnemy)
        {
            return;
        }
        for (int j = 0; j < BarrierBlock.Length; j++)
        {
            if (hitBarrrierInfor.raycastHit.collider.name == BarrierBlock[j].name && BarrierBlock[j].activeSelf)
            {
                // Block 5 never loses HP itself. A hit on it goes to a random block from 0 to 5,
                // and a draw of 5 does nothing. A drawn block at or below zero becomes
                // DirBlockName.
                if (j == 5)
                {
                    int off = UnityEngine.Random.Range(0, 6);
                    if (off != 5 && BlockHP[off] >= 0)
                    {
                        BlockHP[off] -= hitBarrrierInfor.hurt;
                        PlayHitSound();
                    }
                    if (BlockHP[off] <= 0 && off != 5)
                    {
                        DirBlockName = BarrierBlock[off].transform.name;
                    }
                }
                else
                {
                    BlockHP[j] -= hitBarrrierInfor.hurt;
                }

                // DirBlockName persists between calls, so a block named earlier stays the removal
                // target below while it remains active.
                if (BlockHP[j] <= 0 && j != 5)
                {
                    DirBlockName = hitBarrrierInfor.raycastHit.collider.name;
                }

                // The effect is placed half a unit back along the hit object's forward axis,
                // measured from the hit transform's position rather than the exact hit point.
                shoot = Instantiate(ShootedEffect, hitBarrrierInfor.raycastHit.transform.position + hitBarrrierInfor.raycastHit.transform.forward * -0.5f, Quaternion.identity) as GameObject;
                shoot.transform.Rotate(UnityEngine.Random.Range(-30, 120), UnityEngine.Random.Range(30, 160), UnityEngine.Random.Range(-30, 120));
            }
        }

        for (int i = 0; i < BarrierBlock.Length; i++)
        {
            if (DirBlockName == BarrierBlock[i].name && BarrierBlock[i].activeSelf)
            {

                Instantiate(DirtPrefab, hitBarrrierInfor.raycastHit.transform.position, Quaternion.identity);

                if (AudioManger.Instance != null)
                {
                    AudioManger.Instance.PlayGeneAudio(this.gameObject, AudioCfg.EventSount.dijiImpactSandGround, false, false);
                }

                // Block 3 goes only after blocks 1 and 2 are gone. Until then each kill on block 3
                // removes the first active one of 1 and 2, so with both active, block 1 goes
                // first.
                if (DirBlockName == BarrierBlock[3].name)
                {
                    if (!BarrierBlock[1].activeSelf && !BarrierBlock[2].activeSelf)
                    {
                        BarrierBlock[3].SetActive(false);
                    }
                    else
                    {
                        for (int y = 1; y <= 2; y++)
                        {
                            if (BarrierBlock[y].activeSelf)
                            {
                                BarrierBlock[y].SetActive(false);
                                offset++;
                                break;
                            }
                        }
                    }
                }
                else if (DirBlockName == BarrierBlock[4].name)
                {
                    // Block 4 works the same way behind block 0: while 0 is active, 0 is removed
                    // instead of 4.
                    offset++;
                    if (!BarrierBlock[0].activeSelf)
                    {
                        BarrierBlock[4].SetActive(false);
                    }
                    else
                    {
                        if (BarrierBlock[0].activeSelf)
                        {
                            offset++;
                            BarrierBlock[0].SetActive(false);
                        }
                    }
                }
                else
                {
                    offset++;
                    BarrierBlock[i].SetActive(false);
                }
                break;
            }
        }
    }


}
