/*
 * Holds named groups of tile objects set in the inspector, exposed through a static Instance
 * assigned in Awake.
 */
using UnityEngine;

public class TilesCollection : MonoBehaviour
{
    public static TilesCollection Instance;
   
    [System.Serializable]
    public class Tiles_Class
    {
        public string name;
        public GameObject[] tiles;
    }

    public Tiles_Class[] Tiles;

    public void Awake()
    {
        Instance = this;
    }

}
