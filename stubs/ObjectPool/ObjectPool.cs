// Stand-in for the object pool's extension methods: Spawn reuses recycled copies of a prefab.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPoolExtensions
{
    static readonly Dictionary<GameObject, List<GameObject>> pooled = new Dictionary<GameObject, List<GameObject>>();
    static readonly Dictionary<GameObject, GameObject> spawnedFrom = new Dictionary<GameObject, GameObject>();

    public static GameObject Spawn(this GameObject prefab, Transform parent, Vector3 position)
    {
        if (!pooled.TryGetValue(prefab, out List<GameObject> free)) pooled[prefab] = free = new List<GameObject>();
        free.RemoveAll(g => g == null);
        GameObject obj;
        if (free.Count > 0)
        {
            obj = free[0];
            free.RemoveAt(0);
        }
        else
        {
            obj = Object.Instantiate(prefab);
            spawnedFrom[obj] = prefab;
        }
        obj.transform.parent = parent;
        obj.transform.position = position;
        obj.SetActive(true);
        return obj;
    }

    public static GameObject Spawn(this GameObject prefab) { return Spawn(prefab, null, prefab.transform.position); }
    public static GameObject Spawn(this GameObject prefab, Vector3 position) { return Spawn(prefab, null, position); }
    public static GameObject Spawn(this GameObject prefab, Transform parent) { return Spawn(prefab, parent, parent.position); }

    /// <summary>Hides a spawned object for later reuse; anything else is destroyed.</summary>
    public static void Recycle(this GameObject obj)
    {
        if (spawnedFrom.TryGetValue(obj, out GameObject prefab))
        {
            obj.SetActive(false);
            pooled[prefab].Add(obj);
        }
        else Object.Destroy(obj);
    }

    public static void Recycle(this Component component) { Recycle(component.gameObject); }
}
