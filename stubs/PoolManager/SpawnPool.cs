// Stand-in for PoolManager's SpawnPool: spawns copies of its prefabs (Object.Instantiate), reusing despawned ones, and despawns by deactivating.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        // The prefabs by name, as the pool is set up in the scene; a prefab spawned by reference joins them.
        public Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();
        private readonly Dictionary<Transform, Transform> spawned = new Dictionary<Transform, Transform>();
        private readonly Dictionary<Transform, Transform> despawned = new Dictionary<Transform, Transform>();

        private void Awake()
        {
            if (poolName == "") poolName = gameObject.name;
            PoolManager.Pools[poolName] = this;
        }

        private void OnDestroy()
        {
            SpawnPool p;
            if (PoolManager.Pools.TryGetValue(poolName, out p) && p == this) PoolManager.Pools.Remove(poolName);
        }

        public Transform Spawn(string prefabName) { return Spawn(prefabs[prefabName]); }

        public Transform Spawn(Transform prefab)
        {
            prefabs[prefab.name] = prefab;
            Transform inst = null;
            foreach (KeyValuePair<Transform, Transform> d in despawned) if (d.Value == prefab && d.Key) { inst = d.Key; break; }
            if (inst == null)
            {
                inst = (Transform)Instantiate(prefab);
                inst.parent = transform;
            }
            despawned.Remove(inst);
            spawned[inst] = prefab;
            inst.position = prefab.position;
            inst.rotation = prefab.rotation;
            inst.gameObject.SetActive(true);
            inst.BroadcastMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
            return inst;
        }

        public void Despawn(Transform instance)
        {
            Transform prefab;
            if (!spawned.TryGetValue(instance, out prefab))
            {
                Debug.LogError(poolName + ": " + instance.name + " was not spawned by this pool");
                return;
            }
            spawned.Remove(instance);
            instance.BroadcastMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
            instance.gameObject.SetActive(false);
            despawned[instance] = prefab;
        }
    }
}
