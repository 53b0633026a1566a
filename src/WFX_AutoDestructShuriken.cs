using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//This script destrpys shuriken source when ends
[RequireComponent(typeof(ParticleSystem))]
public class WFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

    void OnEnable()
    {
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            if (!this.particleSystem.IsAlive(true))
            {
                if (OnlyDeactivate)
                {
                    #if UNITY_3_5
                        this.gameObject.SetActiveRecursively(false);
                    #else
                    gameObject.SetActive(false);
                    #endif
                }
                else
                    GameObject.Destroy(gameObject);

                break;
            }
        }
    }
}
