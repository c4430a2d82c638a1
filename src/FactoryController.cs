using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Object pools, one per ObjectType: create reuses an inactive object of that type or instantiates
/// the type's prefab, recycle deactivates an object and puts it back.
/// </summary>
public class FactoryController : MonoInstance<FactoryController>
{
    // Parallel lists: prefabs[i] is the prefab of types[i].
    public ObjectType[] types;
    public GameObject[] prefabs;

    private Dictionary<ObjectType, List<GameObject>> poolDict = new Dictionary<ObjectType, List<GameObject>>();

    public GameObject create(ObjectType type, Vector3 pos)
    {
        List<GameObject> pool = getPool(type);
        GameObject go;
        if (pool.Count > 0)
        {
            go = pool[pool.Count - 1];
            pool.RemoveAt(pool.Count - 1);
        }
        else
        {
            int index = System.Array.IndexOf(types, type);
            if (index < 0)
            {
                if (GameController.isLogWarning)
                {
                    Debug.LogWarning("no prefab for " + type);
                }
                return null;
            }
            go = Instantiate(prefabs[index]) as GameObject;
        }
        go.transform.position = pos;
        go.SetActiveRecursively(true);
        return go;
    }

    public void recycle(ObjectType type, GameObject go)
    {
        go.SetActiveRecursively(false);
        List<GameObject> pool = getPool(type);
        if (!pool.Contains(go))
        {
            pool.Add(go);
        }
    }

    List<GameObject> getPool(ObjectType type)
    {
        List<GameObject> pool;
        if (!poolDict.TryGetValue(type, out pool))
        {
            pool = new List<GameObject>();
            poolDict[type] = pool;
        }
        return pool;
    }
}
