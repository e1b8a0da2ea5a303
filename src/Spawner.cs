using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays out the six colour buttons, one from each pool, on the six places in a random order. The
/// buttons are children of this object, so they hide with it.
/// </summary>
public class Spawner : MonoBehaviour
{
    public ObjectPooler[] theObjectPoolers;
    public Transform[] spawnPoints;

    List<GameObject> shownButtons = new List<GameObject>();

    public void CreateButtons()
    {
        // The buttons shown last go back to their pools first.
        foreach (GameObject button in shownButtons)
        {
            button.SetActive(false);
        }
        shownButtons.Clear();

        List<Transform> freePoints = new List<Transform>(spawnPoints);
        foreach (ObjectPooler pooler in theObjectPoolers)
        {
            GameObject button = pooler.GetPooledObject();
            // ObjectClick matches the exact name, so the clone takes its template's name.
            button.name = pooler.pooledObject.name;
            button.transform.SetParent(transform);
            int point = Random.Range(0, freePoints.Count);
            button.transform.position = freePoints[point].position;
            freePoints.RemoveAt(point);
            button.SetActive(true);
            shownButtons.Add(button);
        }
    }
}
