/*
 * Drives the train's rigidbody and handles what it runs into. While the game is started and not
 * paused, each physics step nudges it toward -Z and rescales its velocity to speed, which
 * level_Script raises with the score. With the fuel system on, it also drains the fuel gauge.
 * Trigger hits collect coins, fuel and tickets and switch slow motion. Hitting a block or running
 * the tank empty calls Gameover_Setup, which shuts the train down, counts the game and posts
 * play-count achievements.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class Move : MonoBehaviour
{
    #region PROPERTIES
    public static Move instance;
    [Header("CHECKBOXES")]
    public bool Iseffecton;
    public bool Isrevereted;
    public bool IsGameStarted;
    public bool IsTeleport;
    
    public bool Isdead;
    public bool Isempty;
    public bool Isjump;
    public bool Iscarriage;
    public bool Iscoin;
    public bool IsFuelup;
    public bool IsTicketup;
    public bool IsLowFuel;
    public bool IsAutoArrange;

    [Header("Properties")]
    public int tempo;
    public float speed; 
    public float variable_speed;
    public Vector3 magnitude_sign;
    #endregion

    #region HEADERS
    [Header("References")]
    public GameObject player;
    public GameObject TrainController;
    /// <summary>
    /// tempPos, tempQ, tempV and tempAV hold the pose and motion captured on first enable; all-zero
    /// vectors mean nothing has been saved yet.
    /// </summary>
    private Vector3 tempPos = Vector3.zero;
    private Quaternion tempQ;
    private Rigidbody Rigid;
    private Vector3 tempV = Vector3.zero;
    private Vector3 tempAV = Vector3.zero;
    public Rigidbody rigidbody_train;
    public Renderer TrainRender;
    public Material BeforeTeleport;
    public Material AfterTeleport;
    #endregion
    
    #region SYSTEM_METHODS
    void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        rigidbody_train = GetComponent<Rigidbody>();
        Setphysicsconstraints();
        transform.TransformDirection(0, 0, -1);
    }
    void OnEnable()
    {
        // OnEnable runs before Start, so Setphysicsconstraints is called here to fetch Rigid
        // before it is read.
        if (!GameManager.instance.IsTeleported)
        {
            Setphysicsconstraints();

            // If the saved position, velocity and angular velocity are all zero, they count as
            // unsaved and are captured now, even when the real state happened to be zero. Later
            // enables restore them unless a teleport happened.
            if (tempPos.Equals(Vector3.zero) && tempV.Equals(Vector3.zero) && tempAV.Equals(Vector3.zero))
            {
                tempPos = transform.position;
                tempQ = transform.rotation;
                tempV = Rigid.velocity;
                tempAV = Rigid.angularVelocity;
            }
            else
            {
                transform.position = tempPos;
                transform.rotation = tempQ;
                Rigid.velocity = tempV;
                Rigid.angularVelocity = tempAV;
            }
        }
        // Runs on every enable, teleport or not, and brings back the player, the controller and
        // the controller's parent.
        player.gameObject.SetActive(true);
        TrainController.gameObject.SetActive(true);
        TrainController.transform.parent.gameObject.SetActive(true);
    }
    void FixedUpdate()
    {
        if (IsGameStarted && !GameManager.instance.IsGamePause)
        {
            transform.TransformDirection(0, 0, -1);
            rigidbody_train.AddForce(-1f * Vector3.forward * Time.deltaTime);
            // Keeps the direction but fixes the magnitude: speed 4 and velocity (0,0,-2) give
            // (0,0,-4). A zero velocity normalizes to zero and stays zero.
            rigidbody_train.velocity = speed * rigidbody_train.velocity.normalized;
        }

        // Fuel drains whenever the fuel system is on, independent of IsGameStarted and the pause
        // flag.
        if(GameManager.instance.IsFuelSystem)
        Fuel_Gauage_Manager();
    }
    void Fuel_Gauage_Manager()
    {
        // Drops 0.04 per second of scaled time, so a drop of 1.0 takes 25 seconds. Game over fires
        // only when the value is exactly 0.
        GameManager.instance.Fuel_Gauge.value -= 0.04f* Time.deltaTime;
        if (GameManager.instance.Fuel_Gauge.value == 0)
        {
            Isempty = true;
            Gameover_Setup();
        }
        else if (GameManager.instance.Fuel_Gauge.value < 0.3f)
        {
            // The fuel tip appears only while its help flag is 0 and the player holds at least 10
            // coins or a stored tank. Setting timeScale to 0 also stops FixedUpdate until time is
            // resumed.
            if (UserRecord.Get_HelpFUELSYS() == 0)
            {
                if (UserRecord.GetCoins() >= 10 || UserRecord.GetFuelTank() > 0)
                {
                    HelpTips_Manager.instance.TIPS_SCREENS[1].SetActive(true);
                    Time.timeScale = 0;
                }
            }
            GameManager.instance.ShowWarning();
            IsLowFuel = true;
            IsFuelup = false;
            Ingame_text_manager.Instance.Show_Ingame_text();
        }
    }
    void ShowGameoverpanel()
    {
        GameManager.instance.Show_gameover_panel();
        GameManager.instance.HUD.SetActive(false);
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("coin"))
        {
            Iscoin = true;
            IsFuelup = false;
            IsTicketup = false;
            EffectController.Instance.GenEffect(Effects.Coin, other.transform.position, other.transform);
            score_manager.Instance.coins++;
            score_manager.Instance.Show_coins();
            Sound_Manager.Instance.Coin_Play();
            StartCoroutine(Gameobject_off(other.gameObject));
            // Collider and renderer go off at once so the coin cannot be collected twice.
            // Gameobject_off returns the object itself to the pooler and deactivates it 0.35
            // seconds later.
            other.GetComponent<BoxCollider>().enabled = false;
            other.GetComponentInChildren<MeshRenderer>().enabled = false;



        }
        else if (other.gameObject.CompareTag("Fuel"))
        {
            Iscoin = false;
            IsLowFuel = false;
            IsFuelup = false;
            IsTicketup = false;
            other.GetComponent<BoxCollider>().enabled = false;
            other.GetComponentInChildren<MeshRenderer>().enabled = false;
            EffectController.Instance.GenEffect(Effects.Fuel, transform.position, transform);

            StartCoroutine(Gameobject_off(other.gameObject));
            Sound_Manager.Instance.FuelPickup_sound_play();
            // A fuel pickup adds a stored tank rather than changing the gauge, then refreshes the
            // count text and the store buttons.
            UserRecord.SetFuelTank(UserRecord.GetFuelTank() + 1);
            GameManager.instance.FuelCountText.text = UserRecord.GetFuelTank().ToString();
            Store_Manager.Instance.CheckButtonsActive(score_manager.Instance.coins);

        }
        else if (other.gameObject.CompareTag("Ticket"))
        {
            Iscoin = false;
            IsFuelup = false;
            IsTicketup = true;

            score_manager.Instance.ShowTicket();
            Ingame_text_manager.Instance.Show_Ingame_text();
            EffectController.Instance.GenEffect(Effects.Ticket, transform.position, transform);
            Sound_Manager.Instance.Ticket_sound_play();
            other.GetComponent<BoxCollider>().enabled = false;
            // StartCoroutine fails on an inactive object, so the delayed return is scheduled only
            // while this object is active.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(Gameobject_off(other.gameObject));
            }
            other.GetComponentInChildren<MeshRenderer>().enabled = false;



        }


        // This chain runs after the pickup chain for every trigger. Any tag other than the two
        // slow-motion ones ends in the else branch, which leaves Iscoin, IsFuelup and IsTicketup
        // false.
        if (other.gameObject.CompareTag("Slow_mo"))
        {
            Time_Manager.Instance.IsSlowmoActive = true;
            GameManager.instance.Activate_Slowmotion();

        }
        else if (other.gameObject.CompareTag("Slow_mo_off"))
        {
            GameManager.instance.Deactive_Slowmotion();
            Time_Manager.Instance.IsSlowmoActive = false;
            if (UserRecord.GetCurrentLevel() == "earth")
            {
                LeaderBoard.instance.PostAchievement(3);
            }
            
        }
        else
        {
            Iscoin = false;
            IsFuelup = false;
            IsTicketup = false;
        }
    }
    IEnumerator Gameobject_off(GameObject gm)
    {
        yield return new WaitForSeconds(0.35f);
        // Reparenting to the pooler detaches the object from its spawn point, so PickupGenerator's
        // child-count check sees that point as free again.
        gm.transform.parent = Dc_ObjectPooler.Instance.transform;
        gm.SetActive(false);
    }
    void OnCollisionEnter(Collision node)
    {
        if (node.gameObject.tag == "block")
        {
            Gameover_Setup();

        }
    }
    public void Gameover_Setup()
    {
        Isdead = true;
        GameManager.instance.IsPlayerDead = true;
        Setphysicsconstraints();
        TrainController.GetComponent<Control>().Setphysicsconstraints();
        // Deactivating this object stops the coroutines it started.
        gameObject.SetActive(false);
        player.SetActive(false);
        Ingame_text_manager.Instance.Show_Ingame_text();
        CameraShake.Instance.Shake(true);
        Sound_Manager.Instance.Crash_sound();
        Sound_Manager.Instance.Train_run_src.enabled = false;
        Sound_Manager.Instance.Wipe_clip_src.enabled = false;
        EffectController.Instance.GenEffect(Effects.Fireworks, gameObject.transform.position, transform);
        GameManager.instance.Move_Script.gameObject.SetActive(false);
        GameManager.instance.Train_Ctrl_script.gameObject.SetActive(false);
        GameManager.instance.HUD.SetActive(false);
        Invoke("ShowGameoverpanel", 1f);
        UserRecord.Set_PlayGameCounter(UserRecord.Get_PlayGameCounter() + 1);
        int temp = UserRecord.Get_PlayGameCounter();
        // The counter checks use equality, so each achievement is posted once, as the count
        // reaches 10, 50 and 100.
        if (temp == 10)
        {
            LeaderBoard.instance.PostAchievement(8);
        }
        else if(temp==50)
        {
            LeaderBoard.instance.PostAchievement(9);
        }
        else if (temp ==100)
        {
            LeaderBoard.instance.PostAchievement(10);
        }

    }
    public void Setphysicsconstraints()
    {
        if(Rigid == null)
        {
            Rigid = GetComponent<Rigidbody>();
        }
        Rigid.constraints = RigidbodyConstraints.None;
        // The second assignment replaces the first, leaving position free and all rotation frozen.
        Rigid.constraints = RigidbodyConstraints.FreezeRotation;
    }
    #endregion
}
