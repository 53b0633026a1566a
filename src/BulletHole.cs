/*
 * A pooled bullet-hole decal: when the pool spawns it, it takes a random material from hole and
 * despawns itself into EeffectPool after liveSecond seconds.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class BulletHole : MonoBehaviour {

    public Material[] hole;

    public float liveSecond = 3;

    void OnSpawned() {
        int index = Random.Range(0, hole.Length);
        GetComponent<Renderer>().material = hole[index];
        StartCoroutine(clear());
    }


    IEnumerator clear() {
        yield return new WaitForSeconds(liveSecond);
        PoolManager.Pools["EeffectPool"].Despawn(transform);
    }

}
