/*
 * Decides which pooled pickup, if any, appears at a spawn point. Awake sums the weights in Items1
 * once, and Start allows tickets only on the first two level indices. InvokeGenerate_pickups then
 * takes a coin, fuel or ticket from the pooler, re-enables the collider and renderer that Move
 * switched off on collection, and parents the object to the spawn point. Non-bridge points force
 * fuel when the player has no stored tank and otherwise roll GetDrop1.
 */
using System.Collections.Generic;
using UnityEngine;

public class PickupGenerator : MonoBehaviour
{

    #region PROPERTIES
    public static PickupGenerator Instance;
    [Header("Properties")]
    public int nexttime;
    public int Pickupcount;
    public int random_Num;
    [Header("CHECKBOXES")]
    public bool IsTicketgenerated;

    [Header("REFERENCES")]
    public GameObject Coin_prefab;
    public GameObject Fuel_prefab;
    public GameObject Ticket_prefab;
    public Dc_ObjectPooler objectpooler;
    [SerializeField]
    private Item[] Items1;
    /// <summary>
    /// Sum of every Chance in Items1, computed once in Awake; changing Items1 at runtime needs
    /// CalculateTotalWeight1 to run again.
    /// </summary>
    int totalWeight1;
    [Header("COLLECTIONS")]
    public List<GameObject> Pickups = new List<GameObject>();
    #endregion

    #region SYSTEM_METHODS
    public void Awake()

    {
        Instance = this;
        CalculateTotalWeight1();
    }
    void Start()
    {
        objectpooler = Dc_ObjectPooler.Instance;
        // Indices 0 and 1 allow tickets; index 2 and above turn ticket rolls into coins.
        if (UserRecord.GetCurrentLevel_Index() < 2)
        {
            IsTicketgenerated = true;
        }
        else
        {
            IsTicketgenerated = false;
        }
    }
    #endregion

    #region EVENT_METHODS
    public void InvokeGenerate_pickups(Transform Spawnpos)
    {

        // A spawn point that already holds a child, such as an uncollected pickup, gets nothing
        // new.
        if (Spawnpos.childCount != 0)
            return;
        if (Spawnpos.name == "Bridge")
        {
            // Bridge points yield only coins, and only while the respawner's RareTilePickupCounter
            // is 0.
            if (Block_Respawner.Instance.RareTilePickupCounter != 0)
                return;
            GameObject Coin = objectpooler.GetPooledObject("coin");
            // When no pooled coin is returned, this point stays empty.
            if (Coin != null)
            {
                Coin.GetComponent<BoxCollider>().enabled = true;
                Coin.GetComponentInChildren<MeshRenderer>().enabled = true;
                Coin.transform.position = Spawnpos.position;
                Coin.transform.rotation = Spawnpos.rotation;
                Coin.transform.parent = Spawnpos;
                Coin.SetActive(true);
            }
        }
        else
        {
            // The int overload of Random.Range excludes its maximum, so Random.Range(1, 2) is
            // always 1. Fuel is therefore forced whenever the stored tank count is below 1.
            if (UserRecord.GetFuelTank() < Random.Range(1, 2))
            {
                GameObject Obj = objectpooler.GetPooledObject("Fuel");
                if (Obj != null)
                {
                    Obj.GetComponent<BoxCollider>().enabled = true;
                    Obj.GetComponentInChildren<MeshRenderer>().enabled = true;
                    Obj.transform.position = Spawnpos.position;
                    Obj.transform.rotation = Spawnpos.rotation;
                    Obj.transform.parent = Spawnpos;
                    Obj.SetActive(true);
                }
            }
            else
            {
                Item i = GetDrop1();
                if (i.name == ItemName.Coin)
                {
                    GameObject Coin = objectpooler.GetPooledObject("coin");
                    if (Coin != null)
                    {
                        Coin.GetComponent<BoxCollider>().enabled = true;
                        Coin.GetComponentInChildren<MeshRenderer>().enabled = true;
                        Coin.transform.position = Spawnpos.position;
                        Coin.transform.rotation = Spawnpos.rotation;
                        Coin.transform.parent = Spawnpos;
                        Coin.SetActive(true);
                    }
                }
                else if (i.name == ItemName.Fuel)
                {
                    GameObject Obj = objectpooler.GetPooledObject("Fuel");
                    if (Obj != null)
                    {
                        Obj.GetComponent<BoxCollider>().enabled = true;
                        Obj.GetComponentInChildren<MeshRenderer>().enabled = true;
                        Obj.transform.position = Spawnpos.position;
                        Obj.transform.rotation = Spawnpos.rotation;
                        Obj.transform.parent = Spawnpos;
                        Obj.SetActive(true);
                    }
                }
                else if (i.name == ItemName.Ticket)
                {
                    // With tickets off for this level, a ticket roll still yields a coin rather
                    // than nothing.
                    if (IsTicketgenerated)
                    {
                        GameObject Obj = objectpooler.GetPooledObject("Ticket");
                        if (Obj != null)
                        {
                            Obj.GetComponent<BoxCollider>().enabled = true;
                            Obj.GetComponentInChildren<MeshRenderer>().enabled = true;
                            Obj.transform.position = Spawnpos.position;
                            Obj.transform.rotation = Spawnpos.rotation;
                            Obj.transform.parent = Spawnpos;
                            Obj.SetActive(true);
                        }
                    }
                    else
                    {
                        GameObject Coin = objectpooler.GetPooledObject("coin");
                        if (Coin != null)
                        {
                            Coin.GetComponent<BoxCollider>().enabled = true;
                            Coin.GetComponentInChildren<MeshRenderer>().enabled = true;
                            Coin.transform.position = Spawnpos.position;
                            Coin.transform.rotation = Spawnpos.rotation;
                            Coin.transform.parent = Spawnpos;
                            Coin.SetActive(true);
                        }
                    }
                }
                else if (i.name == ItemName.Null)
                {
                    // A Null item spawns nothing and leaves the point free for a later call.
                    Debug.Log("NULL");
                    return;
                }
            }
        }
    }
    #endregion

    #region HELPER_METHODS
    private void CalculateTotalWeight1()
    {
        totalWeight1 = 0;
        for (int i = 0; i < Items1.Length; i++)
        {
            // For example, Coin 6, Fuel 3 and Ticket 1 give a total of 10.
            totalWeight1 += Items1[i].Chance;
        }
    }
    public Item GetDrop1()
    {
        int current = 0;
        // The roll runs from 0 to total minus 1, and the first item whose running sum exceeds it
        // wins. With weights 6, 3, 1 and a roll of 7, the sums are 6 then 9, so Fuel is picked;
        // the odds are 6, 3 and 1 in 10.
        int roll = Random.Range(0, totalWeight1);
        for (int i = 0; i < Items1.Length; i++)
        {
            current += Items1[i].Chance;
            if (current > roll)
            {
                return Items1[i];
            }

        }
        // Reached only when no running sum exceeds the roll, as when every Chance is zero.
        return null;
    }
    #endregion
}
/// <summary>
/// Class Item is used to store the item name and its generation chance.
/// </summary>
[System.Serializable]
public class Item
{
    public ItemName name;
    /// <summary>
    /// Relative weight against the sum of all entries' Chance values, not a percentage.
    /// </summary>
    public int Chance;
    public Item(ItemName _name, int _Chance)
    {
        name = _name;
        Chance = _Chance;
    }
}
