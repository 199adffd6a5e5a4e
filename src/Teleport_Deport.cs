/*
 * Moves the level-map marker between the earth, moon and mars checkpoints once enough tickets are
 * held. OnEnable reads the saved level name and index and snaps PlayerIcon to the matching
 * checkpoint. Start then calls MoveTrain, which compares the ticket count with level_Script's
 * thresholds, saves the next level through UserRecord and sets IsMoveUntill. Update glides the
 * icon toward CheckPoints[Index] and, on arrival, re-enables the button and hides level
 * descriptions. For a jump from earth straight to mars, DoubleTeleport makes two hops and waits on
 * Traincanmove, which Update raises after each arrival.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Teleport_Deport : MonoBehaviour
{
    public static Teleport_Deport instance;


    /// <summary>
    /// Level index 0 to 2; it selects the entry in CheckPoints and bounds how many level buttons
    /// are unlocked.
    /// </summary>
    public int Index = 0;
    /// <summary>
    /// While set, Update keeps moving PlayerIcon toward CheckPoints[Index]; it is cleared only on
    /// arrival at index 1 or 2.
    /// </summary>
    bool IsMoveUntill = false;

    public bool IsMove = false;
    public float speed;

    /// <summary>
    /// Distance moved per frame, fixed when MoveTrain runs: speed 5 at a deltaTime of 0.02 gives
    /// 0.1 units every frame.
    /// </summary>
    float step;
    bool IsTeleporting;
    public Vector3 InitialPos;
    public Quaternion InitRotation;
    /// <summary>
    /// Gate for DoubleTeleport: starts true so the first hop begins at once, is cleared when a hop
    /// starts, and is set again by Update on arrival.
    /// </summary>
    public bool Traincanmove = true;
   
   public string LevelName;
    public GameObject PlayerIcon;
    public Transform[] CheckPoints;

    public Button[] Loaked_LevelsBtn;

    public Sprite[] Unloaked_Sprite;

    private void OnEnable()
    {
        // OnEnable runs before Start, so the saved level and icon position are in place before
        // MoveTrain decides whether to move.
        Index =UserRecord.GetCurrentLevel_Index();
        LevelName = UserRecord.GetCurrentLevel();
        SetInitialPos();
    }
    // Use this for initialization
    void Start()
    {
        
        MoveTrain();
        instance = this;
        Unloacked_Level();
       // Hides the description of each station already reached: index 1 hides moon's, and index 2
       // hides both moon's and mars's.
       if(UserRecord.GetCurrentLevel_Index()==1)
        {
            level_Script.Instance.LevelMoon_Desc.SetActive(false);

        }
        else if (UserRecord.GetCurrentLevel_Index() == 2)
        {
            level_Script.Instance.LevelMoon_Desc.SetActive(false);
            level_Script.Instance.LevelMars_Desc.SetActive(false);

        }
    }
    internal void Unloacked_Level()
    {
        // The bound is inclusive: a stored index of 2 unlocks buttons 0, 1 and 2, so both arrays
        // need more entries than the largest index.
        for (int i = 0; i <=UserRecord.GetCurrentLevel_Index(); i++)
        {
            Loaked_LevelsBtn[i].GetComponent<Image>().sprite = Unloaked_Sprite[i];
            Loaked_LevelsBtn[i].GetComponent<Button>().interactable = true;
            Loaked_LevelsBtn[i].transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    internal void SetInitialPos()
    {
        // With tickets collected, the icon follows the saved unlocked level; any other string
        // leaves InitialPos and InitRotation as they were.
        if(level_Script.Instance.IsTicketsCollected)
        {
            if (UserRecord.GetCrrtUnlkLevel() == "earth")
            {
                InitialPos = CheckPoints[0].position;
                InitRotation = CheckPoints[0].transform.rotation;

            }
            else if (UserRecord.GetCrrtUnlkLevel() == "moon")
            {
                InitialPos = CheckPoints[1].position;
                InitRotation = CheckPoints[1].transform.rotation;

            }
            else if (UserRecord.GetCrrtUnlkLevel() == "mars")
            {
                InitialPos = CheckPoints[2].position;
                InitRotation = CheckPoints[2].transform.rotation;

            }
        }
        else
        {
            
            // Otherwise the icon follows the current level name, falling back to earth's
            // checkpoint for any other value, including an empty one.
            if (LevelName == "moon")
            {
                InitialPos = CheckPoints[1].position;
                InitRotation = CheckPoints[1].transform.rotation;

            }
            else if (LevelName == "mars")
            {
                InitialPos = CheckPoints[2].position;
                InitRotation = CheckPoints[2].transform.rotation;

            }
            else
            {
                InitialPos = CheckPoints[0].position;
                InitRotation = CheckPoints[0].transform.rotation;

            }
        }

        PlayerIcon.transform.position = InitialPos;
        PlayerIcon.transform.rotation = InitRotation;
    }

  public void MoveTrain()
    {

        if(level_Script.Instance.IsTicketsCollected)
        {
            // step is set only here, and only when tickets are collected; otherwise Update uses
            // its earlier value.
            step = (speed * Time.deltaTime);

            // With thresholds of 10 and 20: 15 tickets move to moon, exactly 20 reaches mars, and
            // 25 matches neither branch, so nothing moves.
            if (UserRecord.GetTickets() >= level_Script.Instance.TicketMoons && UserRecord.GetTickets() < level_Script.Instance.TicketMars)
            {

                if (LevelName != "moon" && LevelName != "mars")
                {
                    // This runs before the new index is saved, so it unlocks buttons only up to
                    // the previously stored index.
                    Unloacked_Level();
                    Index = 1;
                    UserRecord.SetCurrentLevel_Index(Index);
                    UserRecord.SetCurrentLevel("moon");
                    UserRecord.SetCrrtUnlkLevel("moon");
                    IsMove = true;
                    IsMoveUntill = true;
                    // The first child's button stays disabled until Update reports arrival.
                    transform.GetChild(0).gameObject.GetComponent<Button>().interactable = false;
                }
            }
            else if (UserRecord.GetTickets() > level_Script.Instance.TicketMoons && UserRecord.GetTickets() == level_Script.Instance.TicketMars)
            {
                if (LevelName == "earth")
                {
                    // From earth with the mars threshold met, the marker travels through moon to
                    // mars in two hops.
                    StartCoroutine(DoubleTeleport());
                }
                else if (LevelName == "moon" && LevelName != "mars")
                {

                    Unloacked_Level();
                    Index = 2;
                    UserRecord.SetCurrentLevel_Index(Index);
                    UserRecord.SetCurrentLevel("mars");
                    UserRecord.SetCrrtUnlkLevel("mars");
                    IsMove = true;
                    IsMoveUntill = true;
                    transform.GetChild(0).gameObject.GetComponent<Button>().interactable = false;
                }

            }

        }

    }
    // Update is called once per frame
    void Update()
    {
      if(IsMoveUntill)
        {
          
            // If the icon already sits on the checkpoint, neither block runs and IsMoveUntill
            // stays set.
            if (PlayerIcon.transform.position != CheckPoints[Index].position)
            {
                // MoveTowards snaps to the target once the remaining distance is at most step, so
                // the final frame leaves a distance of exactly 0.
                PlayerIcon.transform.position = Vector3.MoveTowards(PlayerIcon.transform.position, CheckPoints[Index].position, step);

                if (Index == 1)
                {
                    PlayerIcon.transform.localEulerAngles = new Vector3(0, 0, 224);
                }
                else
                {
                    PlayerIcon.transform.localEulerAngles = new Vector3(0, 0, 142);
                }

                // Arrival means a distance of zero, or one small enough that its text uses
                // exponent form, such as 5E-05.
                if (Vector3.Distance(PlayerIcon.transform.position, CheckPoints[Index].position).ToString().Contains("E") || Vector3.Distance(PlayerIcon.transform.position, CheckPoints[Index].position)==0) {

                    if (Index == 1)
                    {
                        // Raising Traincanmove here lets a waiting DoubleTeleport start its second
                        // hop.
                        Traincanmove = true;
                        level_Script.Instance.LevelMoon_Desc.SetActive(false);
                        transform.GetChild(0).gameObject.GetComponent<Button>().interactable = true;
                        IsMoveUntill = false;
                       
                    }
                    else if (Index == 2)
                    {
                        Traincanmove = true;
                        level_Script.Instance.LevelMoon_Desc.SetActive(false);
                        level_Script.Instance.LevelMars_Desc.SetActive(false);
                        transform.GetChild(0).gameObject.GetComponent<Button>().interactable = true;

                        // Only arrival at mars resets the pickup generator's ticket flag.
                        PickupGenerator.Instance.IsTicketgenerated = false;
                        IsMoveUntill = false;
                    }
                   
                }
            }
      }
      else
        {
            return;
            
        }
    }
    IEnumerator DoubleTeleport()
    {
        // The loop ends once the second hop has been started; Update finishes that movement.
        while (Index < 2)
        {
            if (Traincanmove)
            {

                // Saves the level for the hop being started: from index 0 to moon, and from index
                // 1 to mars.
                if (Index == 0)
                {
                    UserRecord.SetCurrentLevel_Index(1);
                    UserRecord.SetCurrentLevel("moon");
                    UserRecord.SetCrrtUnlkLevel("moon");

                }
                else if (Index == 1)
                {
                    UserRecord.SetCurrentLevel_Index(2);
                    UserRecord.SetCurrentLevel("mars");
                    UserRecord.SetCrrtUnlkLevel("mars");

                }

                // Called after the new index is saved, so the destination's button is unlocked as
                // well.
                Unloacked_Level();
                IsMoveUntill = true;
                IsMove = true;
                transform.GetChild(0).gameObject.GetComponent<Button>().interactable = false;
                Index++;
                Traincanmove = false;
            }
            // Waits one frame between checks while a hop is in progress.
            yield return null;
        }
    }

}
