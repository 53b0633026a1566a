/*
 * Combines child meshes under this object for static batching in Awake.
 */
using UnityEngine;

public class StaticBatch : MonoBehaviour {
    void Awake()
    {
        StaticBatchingUtility.Combine(this.gameObject);
    }
}
