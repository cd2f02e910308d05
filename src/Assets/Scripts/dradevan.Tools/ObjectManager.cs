/*
 * Three groups of static helpers over PathologicalGames pools. ObjectManager spawns named prefabs
 * from a named pool; it despawns a transform when that pool spawned it and destroys it otherwise.
 * EffectManager loads an effect prefab from Resources and spawns it from the Effect pool, or
 * instantiates it directly when that pool is not registered; its overloads add local position,
 * rotation and scale on top of the same path. ChangeView loads a UI prefab under a parent, by
 * default GodBLL's UI root, and then destroys the views it replaces.
 */
using UnityEngine;
using PathologicalGames;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

/// <summary>
/// 对象池的预制生成与回收 (PoolManager.Pools[池名])
/// </summary>
public class ObjectManager
{
    public static Transform LoadPrefab(string poolName, string prefabName)
    {
        return LoadPrefab(poolName, prefabName, null);
    }

    public static Transform LoadPrefab(string poolName, string prefabName, Transform parent)
    {
        Transform trans = PoolManager.Pools[poolName].Spawn(prefabName, parent);
        if (trans != null)
        {
            // Renaming to the prefab name makes the spawned object's name match the name it was
            // requested by.
            trans.name = prefabName;
        }
        return trans;
    }

    public static void Destroy(string poolName, Transform trans)
    {
        Destroy(poolName, trans, 0f, false);
    }

    /// <summary> 回收到池里, 并挂回 parent 下 </summary>
    public static void Destroy(string poolName, Transform trans, Transform parent)
    {
        // Despawn runs first, then the transform is reparented with its local values kept, so a
        // returned object can sit under a chosen parent.
        Destroy(poolName, trans, 0f, false);
        if (trans != null && parent != null)
        {
            trans.SetParent(parent, false);
        }
    }

    public static void Destroy(string poolName, Transform trans, bool isRealDestroy)
    {
        Destroy(poolName, trans, 0f, isRealDestroy);
    }

    /// <summary> 延时回收; isRealDestroy 或不是池里生成的则真正销毁 </summary>
    public static void Destroy(string poolName, Transform trans, float time, bool isRealDestroy = false)
    {
        if (trans == null)
        {
            return;
        }
        SpawnPool pool;
        // An object goes back to the pool only when the named pool reports it as spawned; a
        // missing pool, an object from elsewhere, or isRealDestroy all lead to Object.Destroy with
        // the same delay.
        if (!isRealDestroy && PoolManager.Pools.TryGetValue(poolName, out pool) && pool.IsSpawned(trans))
        {
            pool.Despawn(trans, time);
        }
        else
        {
            Object.Destroy(trans.gameObject, time);
        }
    }
}

/// <summary>
/// 特效 (Prefabs/NSNS_Effect) 从 Effect 池生成
/// </summary>
public class EffectManager
{
    public static string strPoolName = Enum_PoolName.Effect.ToString();

    public static Transform LoadEffect(string name)
    {
        return LoadEffect(name, null);
    }

    public static Transform LoadEffect(string name, Transform parent)
    {
        // The prefab is loaded from Resources on every call, before the pool is consulted.
        GameObject prefab = Resources.Load(ConstTools.GetPrefabPath(name, Enum_PrefabType.NSNS_Effect)) as GameObject;
        if (prefab == null)
        {
            Debug.LogError("没有特效: " + name);
            return null;
        }
        SpawnPool pool;
        Transform trans;
        if (PoolManager.Pools.TryGetValue(strPoolName, out pool))
        {
            trans = pool.Spawn(prefab.transform, parent);
        }
        else
        {
            // Instances made here are not pool-spawned, so ObjectManager.Destroy would destroy
            // them rather than despawn them.
            trans = ((GameObject)Object.Instantiate(prefab)).transform;
            trans.SetParent(parent, false);
        }
        // Named after the requested effect, whichever path created it.
        trans.name = name;
        return trans;
    }

    public static Transform LoadEffect(string name, Transform parent, Vector3 localPosition, Quaternion localRotation)
    {
        Transform trans = LoadEffect(name, parent);
        if (trans != null)
        {
            trans.localPosition = localPosition;
            trans.localRotation = localRotation;
        }
        return trans;
    }

    public static Transform LoadEffect(string name, Transform parent, Vector3 localPosition, Quaternion localRotation, Vector3 localScale)
    {
        Transform trans = LoadEffect(name, parent, localPosition, localRotation);
        if (trans != null)
        {
            trans.localScale = localScale;
        }
        return trans;
    }
}

/// <summary>
/// 切换界面: 在 parent (默认 GodBLL.objUi) 下加载界面预制, 销毁被换掉的旧界面
/// </summary>
public class ChangeView
{
    public static Transform ShowView(string name, Enum_PrefabType type, Transform parent = null, params GameObject[] objOld)
    {
        if (parent == null)
        {
            parent = GodBLL.ins.objUi.transform;
        }
        // The new view is loaded before the old ones are removed, and Object.Destroy takes effect
        // at the end of the frame, so both exist for that frame.
        Transform trans = ConstTools.LoadNewPrefab(name, type, parent);
        if (objOld != null)
        {
            foreach (GameObject obj in objOld)
            {
                if (obj != null)
                {
                    Object.Destroy(obj);
                }
            }
        }
        return trans;
    }
}
