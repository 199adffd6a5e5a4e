/*
 * Builds an endless track of tiles laid along negative z. A pool of inactive copies is made from
 * the current level's prefab set, and each tile is placed at spawnZ, which then steps back by that
 * tile's length. During play, once the player comes close enough, one tile is spawned and the
 * oldest is returned to the pool. A timer now and then swaps in a fixed rare tile. Pickups are
 * generated at tagged positions, except that the first normal tile gets none and the second gets
 * only flagged slots. The Rotate components of each tile's four sections are gathered into
 * Clickables, which Automake walks by MoveCounter.
 */
using UnityEngine;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

public class Block_Respawner : MonoBehaviour {


    public static Block_Respawner Instance;




    [Header("CHECKBOXES")]
    public bool IsSpawn;
    /// <summary>
    /// Gates RareTIleTimer. It is set on every spawn in TileGeneration and cleared when a rare tile
    /// spawns.
    /// </summary>
    public bool IsTimerActive;
    public bool IsRandomize_tile;
    /// <summary>
    /// When true, the next SpawnTile uses the rare tile, then clears this flag.
    /// </summary>
    public bool IsRareTile;
    public bool IsAutomaker;

    [Header("REFERENCES")]
    public Transform playerTransform;



    [SerializeField] private Transform TilesParent;


    [Header("PROPERTIES")]
    public int MoveCounter;
    private float dis;
    private string levelName;
    /// <summary>
    /// A rare tile moves spawnZ back 48 units, a normal tile tileLength (32).
    /// </summary>
    public const float rareTileLength = 48f;
    const float tileLength = 32f;
    /// <summary>
    /// Margin subtracted from the player's z in the spawn-distance check.
    /// </summary>
    [SerializeField]private float safeZone = 40f;
    [SerializeField]
    int amntTileOnScreen;
    [SerializeField]
    int lastPrefabIndex;
    [SerializeField]
    int rareTile_Timer;
    [SerializeField]
    private float spawnZ;
    public float timer;


    [Header("Tile Collections")]
    GameObject[] tileprefabs;
    List<GameObject> activeTiles;
    List<GameObject> pooledObjects;
   [Header("Clickables Collection")]
   internal  List<Rotate> Clickables=new List<Rotate>();


    int Index;
    /// <summary>
    /// Four slot flags, two of them set by IsPosOccupiedCheck. They filter pickups on the second
    /// normal tile.
    /// </summary>
    bool[] IsPickupPosOccupied= new bool[4];
    /// <summary>
    /// Counts 0 to 1 to 2 over the first two normal tiles, then stays at 2.
    /// </summary>
    internal int FuelCounterOnGameStart;

    internal int SecondblockSpawnCounter;

    internal int RareTilePickupCounter=-1;

    #region UNITY FUNCTIONS

    void Awake()
    {
        Instance = this;
        // The slot flags must be ready before Start spawns the second tile.
        IsPosOccupiedCheck();
    }

    // Use this for initialization
    void Start () {
        Clickables.Clear();
        // Choose_TilesOnStart sets levelName, which SetLightData reads next, so this order
        // matters.
        Choose_TilesOnStart();
        SetLightData();  
    }
	
	// Update is called once per frame
	void Update () {
        if (GameManager.instance.IsGameStarted&&!GameManager.instance.IsPlayerDead)
        {
            RareTIleTimer();
            TileGeneration();
        }
    }
    #endregion

   

    void GetLevelName()
    {
        levelName = UserRecord.GetCurrentLevel();
    }

    internal void load_Reference()
    {
        // Until this runs with a player present, TileGeneration does nothing.
        if (GameManager.instance.Move_Script!=null)
        playerTransform = GameManager.instance.Move_Script.gameObject.transform;
    }

    internal void LoadTiles()
    {
        Invoke("Choose_Tiles",0.1f);
    }

    void InitiateTiles()
    {
        // A fresh list each time, so earlier tile references are dropped.
        activeTiles = new List<GameObject>();

        for (int i = 0; i < amntTileOnScreen; i++)
        {
            if (i < amntTileOnScreen)
            {
                SpawnTile();
            }
            else
            {
                SpawnTile();
            }

        }
        GetAllClickables();
    }

    void SetLightData()
    {
        // Copies the ambient sky, equator and ground colours for moon or mars, and uses earth data
        // for any other name.
        switch (levelName)
        {
            case "moon":
                       RenderSettings.ambientSkyColor = GameManager.instance.Moon.Data.Sky;
                RenderSettings.ambientEquatorColor = GameManager.instance.Moon.Data.Equator;
                RenderSettings.ambientGroundColor = GameManager.instance.Moon.Data.Ground;
                break;

            case "mars":
                RenderSettings.ambientSkyColor = GameManager.instance.Mars.Data.Sky;
                RenderSettings.ambientEquatorColor =GameManager.instance.Mars.Data.Equator;
                RenderSettings.ambientGroundColor = GameManager.instance.Mars.Data.Ground;
                break;

            default:
                RenderSettings.ambientSkyColor =GameManager.instance.Earth.Data.Sky;
                RenderSettings.ambientEquatorColor = GameManager.instance.Earth.Data.Equator;
                RenderSettings.ambientGroundColor = GameManager.instance.Earth.Data.Ground;
                break;

        }
    }

    internal void Choose_TilesOnStart()
    {
        GetLevelName();
        // Moon uses tile set 2, mars set 1 and anything else set 0. The pool is built before
        // InitiateTiles because SpawnTile draws from it.
        switch (levelName)
        {
            case "moon":
                tileprefabs = TilesCollection.Instance.Tiles[2].tiles;
                ActivatePool_Items();
                InitiateTiles();
                TilesParent = this.transform;
                break;
            case "mars":
                tileprefabs = TilesCollection.Instance.Tiles[1].tiles;
                ActivatePool_Items();
                InitiateTiles();
                TilesParent = this.transform;
                break;
            default:
                tileprefabs = TilesCollection.Instance.Tiles[0].tiles;
                ActivatePool_Items();
                InitiateTiles();
                TilesParent = this.transform;
                break;

        }
    }

    internal void Choose_TilesOnReStart()
    {
        // Restart reuses the existing pool, so Choose_TilesOnStart must have run first.
        spawnZ = 0f;
        GetLevelName();
        switch (levelName)
        {
            case "moon":
                tileprefabs = TilesCollection.Instance.Tiles[2].tiles;
                InitiateTiles();
                TilesParent = this.transform;
                break;
            case "mars":
                tileprefabs = TilesCollection.Instance.Tiles[1].tiles;
                InitiateTiles();
                TilesParent = this.transform;
                break;
            default:
                tileprefabs = TilesCollection.Instance.Tiles[0].tiles;
                InitiateTiles();
                TilesParent = this.transform;
                break;

        }
    }

    void ActivatePool_Items()
    {
        // Creates one inactive copy per prefab, parented here, so the pool size equals the prefab
        // count.
        pooledObjects = new List<GameObject>();
        foreach(GameObject data in tileprefabs)
        {
            GameObject obj = Instantiate(data);
            obj.transform.parent = transform;
            obj.SetActive(false);
            pooledObjects.Add(obj);
        }
    }

    internal  GameObject GetPooledObject()
    {
        for(int i=0;i< pooledObjects.Count; i++)
        {
            // Range's upper bound is exclusive, so indices run from 0 to Count-2. With 7 items,
            // index 6 is never drawn. After Count misses, the method calls itself again.
            Index = Random.Range(0, pooledObjects.Count - 1);
            if (!pooledObjects[Index].activeInHierarchy)
            {
                return pooledObjects[Index];
            }
        }
        return GetPooledObject();
    }

    void PoolObjectsClickable_Activate()
    {
        for(int i = 0; i < activeTiles.Count; i++)
        {
            for(int j=0;j<4 ;j++)
            {
               
                // Assumes every tile has at least four children, each holding a Rotate below it.
                Rotate data=activeTiles[i].transform.GetChild(j).GetComponentInChildren<Rotate>();

                data.Isclickable = true;
                data.NoUI = false;
            }
        }
    }

    void RareTIleTimer()
    {
        if (IsTimerActive)
        {
            // Example: with 10, once accumulated deltaTime passes 10 seconds, timer resets and a
            // rare tile is queued.
            if (timer < rareTile_Timer)
            {
                timer += 1 * Time.deltaTime;
            }
            if (timer > rareTile_Timer)
            {
                timer = 0;
                IsRareTile = true;
            }

        }
    }

    internal void GetAllClickables()
    {
        for (int i = 0; i < activeTiles.Count; i++)
        {
            for (int j = 0; j < 4; j++)
            {
               
                Rotate data = activeTiles[i].transform.GetChild(j).GetComponentInChildren<Rotate>();

                Clickables.Add(data);
            }
        }

    }

    internal void Automake()
    {
        // Each branch rotates only a block that exists and is still clickable.
        if (MoveCounter == 0)
        {
            if (Clickables[MoveCounter] != null && Clickables[MoveCounter].GetComponent<Rotate>().Isclickable == true)
            {
               Clickables[0].GetComponent<Rotate>().AutoRotate();
            }
        }
        else if (MoveCounter < 8)
        {
            if (Clickables[MoveCounter] != null && Clickables[MoveCounter].GetComponent<Rotate>().Isclickable == true)
            {
                Clickables[MoveCounter].GetComponent<Rotate>().AutoRotate();
            }
        }
        else
        {
                // Example: at MoveCounter 8 it drops to 4, rebuilds the list, and rotates entry 4,
                // the first block of the second tile.
                MoveCounter = 4;
                Clickables.Clear();
                GetAllClickables();
            if (Clickables[MoveCounter] != null && Clickables[MoveCounter].GetComponent<Rotate>().Isclickable == true)
            {
                Clickables[MoveCounter].GetComponent<Rotate>().AutoRotate();
            }
        }
    }


    void clearTiles()
    {
        // Destroys every child of TilesParent, including pooled copies, and zeroes spawnZ.
        foreach (Transform t in TilesParent)
        {
            if (TilesParent.childCount > 0)
            {
                Destroy(t.gameObject);
                spawnZ = 0;
            }

        }


    }

    void SpawnTile()
    {
        if (IsRareTile)
        {
            // The rare tile is always pool entry 6, not a random pick, and it pushes spawnZ back
            // by rareTileLength.
            GameObject gm = pooledObjects[6].gameObject;
            gm.transform.SetParent(transform);
            gm.transform.position = Vector3.forward * spawnZ;
            gm.SetActive(true);
            spawnZ -= (rareTileLength);
            activeTiles.Add(gm);
            IsRareTile = false;
            IsTimerActive = false;
            // Integer Range gives 10 to 29 seconds.
            rareTile_Timer = Random.Range(10,30);
            timer = 0;

            // On earth the counter cycles 0, 1, 2, 0 with each rare tile.
            if (UserRecord.GetCurrentLevel() == "earth")
            {
                if (RareTilePickupCounter < 2)
                {
                    RareTilePickupCounter++;
                }
                else
                {
                    RareTilePickupCounter = 0;
                }

                // Visits every child but the last, then looks two levels under each one's first
                // grandchild for positions tagged "pikcup_position".
                for (int i = 0; i < gm.transform.childCount - 1; i++)
                {

                    foreach (Transform child in gm.transform.GetChild(i).GetChild(0).GetChild(0))
                    {

                        foreach (Transform childs in child)
                        {
                            if (childs.CompareTag("pikcup_position"))
                            {
                                PickupGenerator.Instance.InvokeGenerate_pickups(childs);
                            }
                        }


                    }


                }
            }
        }
        else
        {

         
        GameObject gm = GetPooledObject();
            Random_Rotation_Tiles(gm);
            gm.transform.position = Vector3.forward * spawnZ;
            gm.SetActive(true);
            spawnZ -= (tileLength);
            activeTiles.Add(gm);

            // The first normal tile spawned gets no pickups.
            if (FuelCounterOnGameStart == 0)
                FuelCounterOnGameStart++;
            else if (FuelCounterOnGameStart == 1)
            {
                for (int i = 0; i < gm.transform.childCount - 1; i++)
                {

                    foreach (Transform child in gm.transform.GetChild(i).GetChild(0).GetChild(0))
                    {

                        foreach (Transform childs in child)
                        {
                            if (childs.CompareTag("pikcup_position"))
                            {
                                // On the second tile, pickup positions are numbered in the order
                                // found, and only those whose slot flag is true get a pickup.
                                if (IsPickupPosOccupied[SecondblockSpawnCounter])
                                {
                                    PickupGenerator.Instance.InvokeGenerate_pickups(childs);
                                }
                                SecondblockSpawnCounter++;
                            }
                        }


                    }


                }

                FuelCounterOnGameStart++;
            }
            else
            {
                for (int i = 0; i < gm.transform.childCount - 1; i++)
                {

                    foreach (Transform child in gm.transform.GetChild(i).GetChild(0).GetChild(0))
                    {

                        foreach (Transform childs in child)
                        {
                            if (childs.CompareTag("pikcup_position"))
                            {
                                PickupGenerator.Instance.InvokeGenerate_pickups(childs);
                            }
                        }


                    }


                }
            }

        }
    }
    

    void DeleteTile()
    {
        // Makes every active block clickable again, with NoUI off.
        PoolObjectsClickable_Activate();

        // Tiles tagged "special" keep their rotations. Others have the tile, its four sections and
        // their first children reset before going back to the pool.
        if (activeTiles[0].gameObject.tag != "special")
        {
            activeTiles[0].transform.localRotation = Quaternion.identity;
            for (int i = 0; i < 4; i++)
            {
                activeTiles[0].transform.GetChild(i).transform.localRotation = Quaternion.identity;
                activeTiles[0].transform.GetChild(i).GetChild(0).transform.localRotation = Quaternion.identity;

            }


        }
        // Deactivating returns the tile to the pool for GetPooledObject to reuse.
        activeTiles[0].SetActive(false);
        activeTiles.RemoveAt(0);
        
        if(GameManager.instance.JunctionParent.GetChild(0).GetChild(0).gameObject.activeSelf==true)
        {
            GameManager.instance.JunctionDeactive();
        }

    }

    int RandomPrefabIndex()
    {
        // With one prefab or none, the reroll loop below could never find a different index, so 0
        // is returned.
        if(tileprefabs.Length<=1)
        {
            return 0;
        }
        int randomIndex=lastPrefabIndex;
        // Rerolls until the index differs from the last one, so the same prefab never comes twice
        // in a row.
        while (randomIndex==lastPrefabIndex)
        {
            randomIndex = Random.Range(0, tileprefabs.Length);
        }
        lastPrefabIndex = randomIndex;
        return randomIndex;
    }

   void Random_Rotation_Tiles(GameObject Gm)
    {
        if(IsRandomize_tile)
        {
            foreach (Transform child in Gm.transform)
            {
                // Integer Range gives 0 to 2, so each section is turned to 90, 180 or 270 degrees
                // about z, never left at 0 by this call.
                switch (Random.Range(0, 3))
                {
                    case 0:
                        child.transform.GetChild(0).transform.eulerAngles = new Vector3(0, 0, 90);
                        break;
                    case 1:
                        child.transform.GetChild(0).transform.eulerAngles = new Vector3(0, 0, 180);
                        break;
                    case 2:
                        child.transform.GetChild(0).transform.eulerAngles = new Vector3(0, 0, 270);
                        break;

                }


            }



        }
      
    }

   
    void TileGeneration()
    {
        if (playerTransform != null)
        {
            // Example: with 5 tiles, spawnZ -160 and safeZone 40, dis = z - 40 + 320. It drops
            // below 110 once the player's z falls under -170, and each spawn pushes that point 32
            // further.
            dis = playerTransform.position.z - safeZone - (spawnZ - (amntTileOnScreen * tileLength));
            if (dis < 110)
            {
                IsTimerActive = true;
                // Spawns ahead, rebuilds Clickables, then retires the oldest tile, so the number
                // of active tiles stays the same.
                SpawnTile();
                IsSpawn = true;
                Clickables.Clear();
                GetAllClickables();
                DeleteTile();
                dis = 120;
            }
            else
            {

            }
        }
        

    }


  internal  void IsPosOccupiedCheck()
    {
        // Marks two slots that were not yet set, retrying recursively until two are set. At least
        // two slots must be false on entry.
        int count = 0;
        for (int i=0; i < 4; i++)
        {
            int Index = Random.Range(0,IsPickupPosOccupied.Length);
            if(!IsPickupPosOccupied[Index]&&count<2)
            {
                IsPickupPosOccupied[Index] = true;
                count++;
            }
        }
        if(count<2)
        {
            IsPosOccupiedCheck();
        }
    }

   internal void ResetPosOccupied()
    {
        // Clears all four slot flags so IsPosOccupiedCheck can choose again.
        for(int i=0;i< IsPickupPosOccupied.Length;i++)
        {
            IsPickupPosOccupied[i] = false;
        }
    }
}
