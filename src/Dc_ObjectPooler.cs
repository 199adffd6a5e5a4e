/*
 * Creates inactive copies of each configured prefab under this object, hands them out by tag, and
 * also registers the initial copies in PickupGenerator's Pickups list. GetPooledObject returns the
 * first inactive match. If there is none and the prefab allows expanding, it creates a new copy.
 * ResetAll and SpawnBack return objects to an inactive state.
 */
using System.Collections.Generic;
using UnityEngine;

public class Dc_ObjectPooler : MonoBehaviour
{
    public static Dc_ObjectPooler Instance;
    public List<ObjectPoolItem> itemsToPool;
    public List<GameObject> pooledObjects;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        InitPickups();
    }

    internal void InitPickups()
    {
        // The list is replaced rather than cleared, so a second call loses track of earlier copies
        // without destroying them.
        pooledObjects = new List<GameObject>();

        foreach (var item in itemsToPool)
        {
            for (int i = 0; i < item.amountToPool; i++)
            {
                GameObject go = Instantiate( item.objectToPool );
                go.transform.parent = this.transform;
                go.SetActive( false );
                pooledObjects.Add( go );
                // PickupGenerator.Instance must already exist at Start, and copies made later by
                // expansion are not added to its list.
                PickupGenerator.Instance.Pickups.Add( go );
            }
        }
    }

    internal void ResetAll()
    {
        foreach (var item in pooledObjects)
        {
            if (item != null)
            {
                item.transform.parent = this.transform;
                item.transform.position = Vector3.zero;
                item.transform.rotation = Quaternion.identity;
                item.SetActive( false );
            }
        }
    }

    internal void SpawnBack(GameObject gm, Vector3 pos, Quaternion rot, Transform parent)
    {
        gm.GetComponent<BoxCollider>().enabled = true;
        gm.GetComponentInChildren<MeshRenderer>().enabled = true;

        gm.transform.position = pos;
        gm.transform.rotation = rot;
        gm.transform.parent = parent;
        // The object is positioned and parented but left inactive, so the caller must activate it.
        gm.SetActive( false );
    }

    internal GameObject GetPooledObject(string tag)
    {
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            // Entries for destroyed objects are skipped, not removed.
            if (pooledObjects[i] != null && !pooledObjects[i].activeInHierarchy && pooledObjects[i].tag == tag)
            {
                return pooledObjects[i];
            }
        }

        foreach (var item in itemsToPool)
        {
            if (item.objectToPool.tag == tag)
            {
                if (item.shouldExpand)
                {

                    // Expanded copies are not parented under the pooler, unlike the initial ones.
                    GameObject obj = Instantiate( item.objectToPool );
                    obj.SetActive( false );
                    pooledObjects.Add( obj );
                    return obj;
                }
            }
        }

        return null;
    }
}

/// <summary>
/// Inspector entry for one prefab: how many copies to create up front and whether more may be made
/// on demand.
/// </summary>
[System.Serializable]
public class ObjectPoolItem
{
    public string name;
    public int amountToPool;
    public GameObject objectToPool;
    public bool shouldExpand;
}
