// Stand-in for PathologicalGames PoolManager: PoolManager.Pools (pools by name) and SpawnPool, a pool component that
// reuses despawned instances of a prefab, parents them under itself and sends OnSpawned/OnDespawned to them.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string poolName]
        {
            get
            {
                SpawnPool pool;
                if (!TryGetValue(poolName, out pool)) throw new KeyNotFoundException("PoolManager: no SpawnPool named '" + poolName + "'");
                return pool;
            }
        }

        public bool ContainsKey(string poolName) { SpawnPool pool; return TryGetValue(poolName, out pool); }

        public bool TryGetValue(string poolName, out SpawnPool pool)
        {
            return pools.TryGetValue(poolName, out pool) && pool != null;
        }

        // 新建一个挂着 SpawnPool 的空物体
        public SpawnPool Create(string poolName)
        {
            SpawnPool pool = new GameObject(poolName).AddComponent<SpawnPool>();
            pool.poolName = poolName;
            Add(pool);
            return pool;
        }

        internal void Add(SpawnPool pool) { pools[pool.poolName] = pool; }

        internal void Remove(SpawnPool pool)
        {
            SpawnPool current;
            if (pools.TryGetValue(pool.poolName, out current) && ReferenceEquals(current, pool)) pools.Remove(pool.poolName);
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        public Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();

        readonly List<Transform> spawned = new List<Transform>();
        readonly Dictionary<Transform, List<Transform>> despawned = new Dictionary<Transform, List<Transform>>();
        readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();

        void Awake()
        {
            if (string.IsNullOrEmpty(poolName))
            {
                poolName = gameObject.name.Replace("(Clone)", "");
                // PathologicalGames' SpawnPool fills a missing name by deleting every "Pool" from
                // the object's name. This stub strips "(Clone)" and then only a leading "Pool_".
                if (poolName.StartsWith("Pool_")) poolName = poolName.Substring(5);
            }
            PoolManager.Pools.Add(this);
        }

        void OnDestroy() { PoolManager.Pools.Remove(this); }

        public Transform Spawn(Transform prefab) { return Spawn(prefab, (Transform)null); }
        public Transform Spawn(GameObject prefab) { return Spawn(prefab.transform, (Transform)null); }
        public Transform Spawn(GameObject prefab, Transform parent) { return Spawn(prefab.transform, parent); }
        public Transform Spawn(string prefabName) { return Spawn(prefabName, null); }

        public Transform Spawn(string prefabName, Transform parent)
        {
            Transform prefab;
            if (!prefabs.TryGetValue(prefabName, out prefab) || prefab == null)
            {
                // When the name is not among the registered prefabs, this stub falls back to
                // Resources.Load. PoolManager's SpawnPool spawns only prefabs already known to the
                // pool.
                GameObject go = Resources.Load(prefabName) as GameObject;
                if (go == null) { Debug.LogError("SpawnPool " + poolName + ": no prefab '" + prefabName + "'"); return null; }
                prefab = go.transform;
            }
            return Spawn(prefab, parent);
        }

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot) { return Spawn(prefab, pos, rot, null); }
        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent) { return Spawn(prefab, parent, true, pos, rot); }
        public Transform Spawn(Transform prefab, Transform parent) { return Spawn(prefab, parent, false, Vector3.zero, Quaternion.identity); }

        Transform Spawn(Transform prefab, Transform parent, bool place, Vector3 pos, Quaternion rot)
        {
            if (!prefabs.ContainsKey(prefab.name)) prefabs[prefab.name] = prefab;
            Transform inst = null;
            List<Transform> free;
            if (despawned.TryGetValue(prefab, out free))
            {
                while (inst == null && free.Count > 0)  // 已被销毁的实例跳过
                {
                    inst = free[free.Count - 1];
                    free.RemoveAt(free.Count - 1);
                }
            }
            if (parent == null) parent = transform;
            if (inst == null)
            {
                inst = Object.Instantiate(prefab.gameObject, parent).transform;
                // Here a new instance keeps the bare prefab name. PoolManager appends a
                // three-digit count to each new instance's name.
                inst.name = prefab.name;
                prefabOf[inst] = prefab;
            }
            else
            {
                inst.SetParent(parent, false);
                inst.localPosition = prefab.localPosition;
                inst.localRotation = prefab.localRotation;
                inst.localScale = prefab.localScale;
            }
            if (place)
            {
                inst.position = pos;
                inst.rotation = rot;
            }
            spawned.Add(inst);
            inst.gameObject.SetActive(true);
            inst.gameObject.SendMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
            return inst;
        }

        public bool IsSpawned(Transform inst) { return spawned.Contains(inst); }

        public void Despawn(Transform inst)
        {
            if (!spawned.Remove(inst))
            {
                Debug.LogWarning("SpawnPool " + poolName + ": " + (inst == null ? "null" : inst.name) + " is not spawned by this pool");
                return;
            }
            List<Transform> free;
            Transform prefab = prefabOf[inst];
            if (!despawned.TryGetValue(prefab, out free)) despawned[prefab] = free = new List<Transform>();
            free.Add(inst);
            inst.gameObject.SendMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
            inst.SetParent(transform, false);
            inst.gameObject.SetActive(false);
        }

        public void Despawn(Transform inst, float seconds)
        {
            if (seconds <= 0f) Despawn(inst);
            else StartCoroutine(DespawnLater(inst, seconds));
        }

        IEnumerator DespawnLater(Transform inst, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            if (inst != null && IsSpawned(inst)) Despawn(inst);
        }
    }
}
