/*
 * Builds the stage prefab for the saved level and ties the level choice to tickets and run speed.
 * Start reads the saved level name and falls back to earth. Load_Level then sets the ticket target
 * from the saved level index and instantiates the matching prefab under Stages. Level_Selection
 * saves a new name after resetting the pool and hands off to the game manager's home flow; it does
 * not build a stage itself. Speed_Increaser maps the current score onto the train speed in
 * 50-point steps.
 */
using UnityEngine;
using UnityEngine.UI;

public class level_Script : MonoBehaviour
{
    #region PROPERTIES
    /// <summary>
    /// Set in Awake by every instance, so the last one to wake wins.
    /// </summary>
    public static level_Script Instance;
    #endregion

    #region HEADERS
    [Header("REFERENCES")]
    public Transform Stages;

    [Header("Properties")]
    [SerializeField]
    string levelname;
    public bool IsTicketsCollected;

    /// <summary>
    /// Indexed by level as Load_Level uses them: 0 earth, 1 moon, 2 mars.
    /// </summary>
    [Header("Level Collections")]
    [SerializeField]
    GameObject[] Levels;

    [Header("Things To Complete Level")]
    public int TicketMoons;
    public int TicketMars;

    public GameObject LevelMoon_Desc;
    public GameObject LevelMars_Desc;
    #endregion

    #region SYSTEM_METHODS
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        levelname = UserRecord.GetCurrentLevel();
        // Null and empty both count as no saved level. The earth default is kept in levelname but
        // is not written back to UserRecord.
        if (string.IsNullOrEmpty(levelname))
        {
            levelname = "earth";
            Load_Level("earth", Stages);
        }
        else
        {
            Load_Level(levelname, Stages);
        }
    }
    #endregion

    #region HELPER_METHODS
    private void ClearAll()
    {
        // Destroys each child stage under Stages.
        foreach (Transform child in Stages)
        {

            if (Stages.childCount > 0)
            {
                Destroy(child.gameObject);
            }
        }
    }
    void Tickets_Avtivator()
    {
        // Reads the saved level index, not the name passed to Load_Level, so the two must agree.
        // Indices beyond 2 leave totalTickets as it was.
        if (UserRecord.GetCurrentLevel_Index() == 0)
        {
            score_manager.Instance.totalTickets = TicketMoons;
        }
        else if (UserRecord.GetCurrentLevel_Index() == 1)
        {
            score_manager.Instance.totalTickets = TicketMars;
        }
        else if (UserRecord.GetCurrentLevel_Index() == 2)
        {
            score_manager.Instance.totalTickets = TicketMars;
        }
    }
    #endregion

    #region PUBLIC_METHODS
    public void Load_Level(string name, Transform parent)
    {
        // The ticket total is set before GetTicket runs in the case below, so GetTicket sees the
        // new level's target.
        Tickets_Avtivator();

        switch (name)
        {
            case "mars":

                GameObject marsStage = Instantiate(Levels[2], Vector3.zero, Quaternion.identity);
                // Each stage is placed at the world origin with no rotation, parented under the
                // given transform and tagged stage.
                marsStage.transform.parent = parent;
                marsStage.tag = "stage";
                score_manager.Instance.GetTicket();
                break;
            case "moon":
                GameObject moonStage = Instantiate(Levels[1], Vector3.zero, Quaternion.identity);
                moonStage.transform.parent = parent;
                moonStage.tag = "stage";
                score_manager.Instance.GetTicket();
                break;
            case "earth":

                GameObject earthStage = Instantiate(Levels[0], Vector3.zero, Quaternion.identity);
                earthStage.transform.parent = parent;
                earthStage.tag = "stage";
                score_manager.Instance.GetTicket();
                break;

            // An unknown name builds no stage and skips GetTicket, though the ticket total has
            // already been updated.
            default:
                break;
        }               
    }
    public void Level_Selection(string level_name)
    {
        // Resets the object pool first, whatever name is passed.
        Dc_ObjectPooler.Instance.ResetAll();

        switch (level_name)
        {
            case "mars":
                levelname = "mars";
                UserRecord.SetCurrentLevel(levelname);
                GameManager.instance.HomeButton();
                break;

            case "moon":
                levelname = "moon";
                UserRecord.SetCurrentLevel(levelname);
                GameManager.instance.HomeButton();
                break;

            // Any name other than mars or moon, including null, selects earth.
            default:
                levelname = "earth";
                UserRecord.SetCurrentLevel(levelname);
                GameManager.instance.HomeButton();
                break;
        }        
    }
    #endregion

    #region EVENT_METHODS
    public void Speed_Increaser()
    {
        // No speed change during slow motion.
        if (GameManager.instance.IsslowMotion)
            return;

        // Above 200, the bands are 50 points wide and add 0.25 each. A score of 260 falls in the
        // over-250-to-300 band and gets speed 4; 200 or less gets 3.5, and anything above 850 caps
        // at 7. When the speed already equals its band's value, no later band matches either, so
        // nothing is written.
        if (score_manager.Instance.score <= 200 && Move.instance.speed != 3.5f)
        {
            Move.instance.speed = 3.5f;
        }
        else if (score_manager.Instance.score > 200 && score_manager.Instance.score <= 250 && Move.instance.speed != 3.75f)
        {
            Move.instance.speed = 3.75f;
        }
        else if (score_manager.Instance.score > 250 && score_manager.Instance.score <= 300 && Move.instance.speed != 4f)
        {
            Move.instance.speed = 4f;
        }
        else if (score_manager.Instance.score > 300 && score_manager.Instance.score <= 350 && Move.instance.speed != 4.25f)
        {
            Move.instance.speed = 4.25f;
        }
        else if (score_manager.Instance.score > 350 && score_manager.Instance.score <= 400 && Move.instance.speed != 4.5f)
        {
            Move.instance.speed = 4.5f;
        }
        else if (score_manager.Instance.score > 400 && score_manager.Instance.score <= 450 && Move.instance.speed != 4.75f)
        {
            Move.instance.speed = 4.75f;
        }
        else if (score_manager.Instance.score > 450 && score_manager.Instance.score <= 500 && Move.instance.speed != 5f)
        {
            Move.instance.speed = 5f;
        }
        else if (score_manager.Instance.score > 500 && score_manager.Instance.score <= 550 && Move.instance.speed != 5.25f)
        {
            Move.instance.speed = 5.25f;
        }
        else if (score_manager.Instance.score > 550 && score_manager.Instance.score <= 600 && Move.instance.speed != 5.5f)
        {
            Move.instance.speed = 5.5f;
        }
        else if (score_manager.Instance.score > 600 && score_manager.Instance.score <= 650 && Move.instance.speed != 5.75f)
        {
            Move.instance.speed = 5.75f;
        }
        else if (score_manager.Instance.score > 650 && score_manager.Instance.score <= 700 && Move.instance.speed != 6f)
        {
            Move.instance.speed = 6f;
        }
        else if (score_manager.Instance.score > 700 && score_manager.Instance.score <= 750 && Move.instance.speed != 6.25f)
        {
            Move.instance.speed = 6.25f;
        }
        else if (score_manager.Instance.score > 750 && score_manager.Instance.score <= 800 && Move.instance.speed != 6.5f)
        {
            Move.instance.speed = 6.5f;
        }
        else if (score_manager.Instance.score > 800 && score_manager.Instance.score <= 850 && Move.instance.speed != 6.75f)
        {
            Move.instance.speed = 6.75f;
        }
        else if (score_manager.Instance.score > 850 && Move.instance.speed != 7f)
        {
            Move.instance.speed = 7f;
        }
    }
    #endregion
}
