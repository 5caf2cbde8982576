// Stand-in for PoolManager (PathologicalGames): a small working pool. A SpawnPool component
// keeps one PrefabPool per prefab; Spawn reuses a despawned instance of that prefab or
// instantiates a new one, Despawn deactivates the instance and keeps it under the pool's
// transform for the next Spawn.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    /// <summary>
    /// Unlike PoolManager's PrefabPool, this one has no preload, limit or culling settings: it
    /// grows by one new instance whenever Spawn finds none despawned.
    /// </summary>
    public class PrefabPool
    {
        public Transform prefab;
        public List<Transform> spawned = new List<Transform>();
        internal readonly List<Transform> despawned = new List<Transform>();

        public PrefabPool(Transform prefab) { this.prefab = prefab; }
    }

    public class SpawnPool : MonoBehaviour
    {
        // Keyed by prefab name; a copy of the pool starts its own, as the engine doesn't serialize it.
        [System.NonSerialized]
        public Dictionary<string, PrefabPool> prefabPools = new Dictionary<string, PrefabPool>();

        public Transform Spawn(Transform prefab)
        {
            return Spawn(prefab, prefab.position, prefab.rotation, null);
        }

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            return Spawn(prefab, pos, rot, null);
        }

        /// <summary>
        /// Neither this nor the other Spawn overloads sends OnSpawned to the instance, unlike
        /// PoolManager.
        /// </summary>
        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
        {
            Transform instance = Take(prefab);
            instance.SetParent(parent != null ? parent : transform, true);
            instance.position = pos;
            instance.rotation = rot;
            instance.gameObject.SetActive(true);
            return instance;
        }

        // Under parent, at the prefab's local position and rotation.
        public Transform Spawn(Transform prefab, Transform parent)
        {
            Transform instance = Take(prefab);
            instance.SetParent(parent, false);
            instance.localPosition = prefab.localPosition;
            instance.localRotation = prefab.localRotation;
            instance.gameObject.SetActive(true);
            return instance;
        }

        public Transform Spawn(GameObject prefab) { return Spawn(prefab.transform); }

        public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot) { return Spawn(prefab.transform, pos, rot, null); }

        public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot, Transform parent) { return Spawn(prefab.transform, pos, rot, parent); }

        public Transform Spawn(GameObject prefab, Transform parent) { return Spawn(prefab.transform, parent); }

        public void Despawn(Transform instance)
        {
            Despawn(instance, transform);
        }

        /// <summary>
        /// Sends no OnDespawned message to the instance, unlike PoolManager.
        /// </summary>
        public void Despawn(Transform instance, Transform parent)
        {
            PrefabPool pool = PoolOf(instance);
            if (pool == null)
            {
                Debug.LogWarning("SpawnPool " + name + ": " + instance.name + " was not spawned by this pool");
                return;
            }
            pool.spawned.Remove(instance);
            pool.despawned.Add(instance);
            instance.gameObject.SetActive(false);
            instance.SetParent(parent, false);
        }

        public void Despawn(Transform instance, float seconds)
        {
            Despawn(instance, seconds, transform);
        }

        public void Despawn(Transform instance, float seconds, Transform parent)
        {
            StartCoroutine(DespawnLater(instance, seconds, parent));
        }

        public bool IsSpawned(Transform instance)
        {
            return PoolOf(instance) != null;
        }

        IEnumerator DespawnLater(Transform instance, float seconds, Transform parent)
        {
            yield return new WaitForSeconds(seconds);
            if (instance != null && IsSpawned(instance))
                Despawn(instance, parent);
        }

        PrefabPool PoolOf(Transform instance)
        {
            foreach (PrefabPool pool in prefabPools.Values)
            {
                if (pool.spawned.Contains(instance)) return pool;
            }
            return null;
        }

        // A despawned instance of the prefab if there is one, else a new instance.
        Transform Take(Transform prefab)
        {
            PrefabPool pool;
            if (!prefabPools.TryGetValue(prefab.name, out pool))
            {
                pool = new PrefabPool(prefab);
                prefabPools.Add(prefab.name, pool);
            }
            pool.despawned.RemoveAll(t => t == null);
            Transform instance;
            if (pool.despawned.Count > 0)
            {
                instance = pool.despawned[0];
                pool.despawned.RemoveAt(0);
            }
            else
            {
                // The copy keeps Instantiate's name, unlike PoolManager, which renames each
                // instance after its prefab with a running number.
                instance = (Transform)Instantiate(prefab);
            }
            pool.spawned.Add(instance);
            return instance;
        }
    }
}
