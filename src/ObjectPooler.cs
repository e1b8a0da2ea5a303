/*
 * Keeps reusable copies of one prefab. Start creates pooledAmount inactive copies, and later
 * requests hand out an inactive copy.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler : MonoBehaviour
{
    private List<GameObject> pooledObjects;
    public GameObject pooledObject;
    public int pooledAmount;

    void Start()
    {
        pooledObjects = new List<GameObject>();

        for (int objectNumber = 0; objectNumber < pooledAmount; objectNumber++)
        {
            GameObject obj = Instantiate(pooledObject);
            obj.SetActive(false);
            pooledObjects.Add(obj);
        }
    }

    /// <summary>
    /// Returns the first inactive copy in list order without activating it, so callers must
    /// activate it or they will get the same object again. When every copy is active, a new
    /// inactive copy is created and kept, so the pool grows.
    /// </summary>
    public GameObject GetPooledObject()
    {
        for (int objectNumber = 0; objectNumber < pooledObjects.Count; objectNumber++)
        {
            if (!pooledObjects[objectNumber].activeInHierarchy)
                return pooledObjects[objectNumber];
        }

        GameObject obj = Instantiate(pooledObject);
        obj.SetActive(false);
        pooledObjects.Add(obj);
        return obj;
    }
}
