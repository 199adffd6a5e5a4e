/*
 * Runs a single round of the train game. It caches the start poses of the player sphere, train and
 * camera, and starts play from the main menu. It also drives pausing, slow motion, fuel refills
 * and the timed automatic block maker, and rebuilds the round on restart. Load_References must run
 * before any restart, because Delayed_restart moves objects back to the poses it stored. Other
 * scripts reach this object through the static instance and its public flags, and FixedUpdate
 * checks the train's heading against the camera each physics step and counts down the automaker
 * while it is on.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the GameManager that woke last; other scripts read it as
    /// GameManager.instance, and SetFuelTank_Properties reaches the fuel gauge through it.
    /// </summary>
    public static GameManager instance;

    [Header("CHECKBOXES")]
    public bool IsslowMotion;
    public bool IsFuelSystem;
    public bool IsPlayerDead;
    public bool Isblocks_Interactable;
    public bool IsGameStarted;
    public bool IsTutorialSystem;
    public bool IsTeleported;
    public bool IsGamePause;
    /// <summary>
    /// When true, HomeButton and Game_Reset open the planet teleport screen instead of their normal
    /// action; ShowPlanetTeleportScreen clears it again.
    /// </summary>
    public bool CanTeleport;

    //DATA
    Quaternion TrainRot, MoveRot;
    /// <summary>
    /// Start poses captured by Load_References and written back onto the objects in
    /// Delayed_restart.
    /// </summary>
    private Vector3 StartPos_Camera, StartPos_Train, StartPos_Sphere;


    [Header("REFERENCES Screens")]
    public GameObject HUD;
    public GameObject MainMenu, Gameoverpanel, Pausepanel, Settings_Panel, Infoscreen, MapScreen, ExitPopup, DailyReawrd_Screen, LevelUnlock_Popup;
    [SerializeField] GameObject FuelWarningScreen;
    [SerializeField] GameObject FadeInScreen;
    [SerializeField] Transform InGameLogo;

    [Header("REFERENCES Objects")]
    [SerializeField] GameObject Tracks_parent;
    public GameObject Move_Script;
    public Animator Train_Anim_Ctrl;
    public Renderer Train_render;
    public Control Train_Ctrl_script;
    public Slider Fuel_Gauge;
    [SerializeField] Slider SlideTimer;
    [SerializeField] GameObject AutomakeTimer;
    public Text FuelCountText;
    public Lighting Earth, Moon, Mars;
    public Transform JunctionParent;
    public GameObject Playbutton;

    [Header("PROPERTIES")]
    float maxslidervalue = 10f;
    float timerslice = 0.01f;
    /// <summary>
    /// Gates the automaker countdown in FixedUpdate; set by AutoMaker after a successful start and
    /// cleared by AutoMakerTurnOFF and by restart.
    /// </summary>
    bool IsAutoON;
    public delegate void ResetTips();
    /// <summary>
    /// Raised at the start of each restart, before any state is reset; it is null when nothing has
    /// subscribed, hence the check before the call.
    /// </summary>
    public static event ResetTips OnRest;
    Transform Train, MainCamera;
    /// <summary>
    /// Keeps CheckTrainDirection from calling Gameover_Setup more than once per round;
    /// Delayed_restart clears it.
    /// </summary>
    internal bool IsMoveBack;

    [SerializeField] Text Help_AutoTimer;

    #region unity_funcs

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        // References and start poses are loaded first so the later steps and the first restart
        // have them.
        Load_References();
        Initiate();
        IsPlayerDead = false;
        Isblocks_Interactable = false;
        StopAllCoroutines();
        CancelInvoke();
        Hide_Settings();
        FuelCountText.text = UserRecord.GetFuelTank().ToString();
        AutomakeTimer.SetActive(false);
        // Keeps the device screen from dimming for the whole session.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    #endregion unity_funcs


    #region custom_funcs
    public void Initiate()
    {
        Gameoverpanel.SetActive(false);
    }

    /// <summary>
    /// Looks up the Move and Control objects only when they are not assigned in the inspector. The
    /// sphere's start pose is recorded only on the lookup path, while the train and camera poses
    /// are recorded on both paths.
    /// </summary>
    public void Load_References()
    {
        if (Move_Script == null)
        {
            Move_Script = FindObjectOfType<Move>().gameObject;
            StartPos_Sphere = Move_Script.transform.position;
            MoveRot = Move_Script.transform.rotation;
        }

        if (Train_Ctrl_script == null)
        {
            Train_Ctrl_script = FindObjectOfType<Control>().GetComponent<Control>();

            StartPos_Camera = Camera_manager.Instance.transform.position;

            if (Train_Ctrl_script != null)
            {
                StartPos_Train = Train_Ctrl_script.transform.position;
                TrainRot = Train_Ctrl_script.transform.rotation;
                // The animator is taken from the train's first child; the renderer is the first
                // one found among the train's children.
                Train_Anim_Ctrl = Train_Ctrl_script.transform.GetChild(0).gameObject.GetComponent<Animator>();
                Train_render = Train_Ctrl_script.transform.GetComponentInChildren<Renderer>();
            }
        }
        else
        {
            StartPos_Camera = Camera_manager.Instance.transform.position;
            StartPos_Train = Train_Ctrl_script.transform.position;
            TrainRot = Train_Ctrl_script.transform.rotation;
            Train_Anim_Ctrl = Train_Ctrl_script.transform.GetChild(0).gameObject.GetComponent<Animator>();
            Train_render = Train_Ctrl_script.transform.GetComponentInChildren<Renderer>();
        }

        // Fills the daily reward interface's wagon and coin references by tag when they are unset.
        if (NiobiumStudios.DailyRewardsInterface.Instance.Wagon == null)
        {
            NiobiumStudios.DailyRewardsInterface.Instance.Wagon = GameObject.FindGameObjectWithTag("daily_reward_wagon");
        }

        if (NiobiumStudios.DailyRewardsInterface.Instance.AnimatedCoins == null)
        {
            NiobiumStudios.DailyRewardsInterface.Instance.AnimatedCoins = GameObject.FindGameObjectWithTag("AnimatedCoins");
        }

        if (Move_Script.transform != null)
        {
            // Hands the sphere's transform to the block respawner as the player.
            Block_Respawner.Instance.playerTransform = Move_Script.transform;
        }
    }


    /// <summary>
    /// Load References after a short delay
    /// </summary>
    public void Delayed_Load()
    {
        // Uses Invoke, which counts scaled time, so it does not fire while timeScale is 0.
        Invoke(nameof(Load_References), 0.3f);
    }

    /// <summary>
    /// Runs 2 s after Hide_Mainmenu_panel. It turns off the intro camera animator, gives the camera
    /// to CameraController, enables train and sphere control and physics, shows the HUD and lets
    /// blocks be used.
    /// </summary>
    public void Delayed_Start()
    {
        Camera_manager.Instance.Main_Camera.GetComponent<Animator>().enabled = false;
        Camera_manager.Instance.Main_Camera.GetComponentInParent<CameraController>().enabled = true;

        Block_Respawner.Instance.IsTimerActive = true;

        if (Train_Ctrl_script != null)
        {
            Train_Ctrl_script.enabled = true;
        }

        if (Move_Script != null)
        {
            Move_Script.GetComponent<Move>().enabled = true;
        }

        Move_Script.GetComponent<Rigidbody>().isKinematic = false;

        HUD.SetActive(true);

        Train_Anim_Ctrl.enabled = false;
        Isblocks_Interactable = true;

        //tips screen 1
        if (UserRecord.instance.BLOCK_ROT == 0)
        {
            Time.timeScale = 0;
            HelpTips_Manager.instance.TIPS_SCREENS[0].SetActive(true);
        }
    }

    /// <summary>
    /// Runs 0.2 s after Activate_Slowmotion has switched to the slow-motion camera; only then is
    /// time slowed and the sounds started.
    /// </summary>
    public void Delayed_active()
    {
        Time_Manager.Instance.DoSlowMotion();
        Sound_Manager.Instance.Slow_mo_Play();
        Sound_Manager.Instance.Train_Play();
    }

    /// <summary>
    /// Runs 0.6 s after Deactive_Slowmotion; it hides the text and clears the jump flag that method
    /// set.
    /// </summary>
    private void Delayed_Hide()
    {
        Ingame_text_manager.Instance.Hide_Ingame_text();
        Move.instance.Isjump = false;
    }

    /// <summary>
    /// Restart The Game
    /// </summary>
    IEnumerator Delayed_restart()
    {
        if (OnRest != null)
        {
            OnRest();
        }

        // Spawner counters go back to their round-start values; RareTilePickupCounter starts at
        // -1, not 0.
        Block_Respawner.Instance.FuelCounterOnGameStart = 0;
        Block_Respawner.Instance.RareTilePickupCounter = -1;
        Block_Respawner.Instance.SecondblockSpawnCounter = 0;
        Block_Respawner.Instance.ResetPosOccupied();
        Block_Respawner.Instance.IsPosOccupiedCheck();
        IsMoveBack = false;

        Isblocks_Interactable = false;
        IsPlayerDead = false;
        HUD.SetActive(true);
        Hide_pause_panel();
        Hide_gameover_panel();
        AutomakeTimer.SetActive(false);


        Block_Respawner.Instance.MoveCounter = 0;
        IsAutoON = false;
        SlideTimer.value = 10f;

        SetFuelTank_Properties();

        score_manager.Instance.Score_Resetter();

        Sound_Manager.Instance.Stop_all_audio_Source();
        Sound_Manager.Instance.Stop_Music_Source();
        Sound_Manager.Instance.Stop_all_audio_Source1();
        Sound_Manager.Instance.Stop_Music_Source1();

        Train_Ctrl_script.Iscontrol = true;
        // The sphere is made kinematic and its Move disabled while constraints are set and both
        // bodies are put back on their stored poses; it is made dynamic and enabled again right
        // after.
        Move_Script.GetComponent<Rigidbody>().isKinematic = true;
        Move_Script.GetComponent<Move>().enabled = false;
        IsslowMotion = false;

        Move_Script.GetComponent<Move>().Setphysicsconstraints();
        Train_Ctrl_script.GetComponent<Control>().Setphysicsconstraints();

        Move_Script.transform.position = StartPos_Sphere;
        Move_Script.transform.rotation = MoveRot;

        Train_Ctrl_script.transform.position = StartPos_Train;
        Train_Ctrl_script.transform.rotation = TrainRot;

        UserRecord.SetScore(0);

        Block_Respawner.Instance.IsAutomaker = false;
        Block_Respawner.Instance.Clickables.Clear();
        Block_Respawner.Instance.timer = 0;
        Block_Respawner.Instance.IsTimerActive = false;
        Block_Respawner.Instance.IsRareTile = false;

        CameraController.Instance.enabled = false;
        Train_Ctrl_script.Mesh.SetActive(true);

        Move_Script.GetComponent<Rigidbody>().isKinematic = false;
        Move_Script.GetComponent<Move>().enabled = true;
        Move_Script.GetComponent<Move>().Isdead = false;

        // Refreshes store buttons against the current coin count.
        Store_Manager.Instance.CheckButtonsActive(score_manager.Instance.coins);

        // Waits for the length of the button click clip in scaled time; Hide_pause_panel above has
        // already set timeScale to 1, which this wait needs in order to finish.
        yield return new WaitForSeconds(Sound_Manager.Instance.Button_Click_src.clip.length);

        Move_Script.GetComponent<Move>().enabled = true;
        Move_Script.SetActive(true);

        FadeInScreen.SetActive(true);


        // Hides tip screens 0 to 2; screen 3 is left as it is.
        HelpTips_Manager.instance.TIPS_SCREENS[0].SetActive(false);
        HelpTips_Manager.instance.TIPS_SCREENS[1].SetActive(false);
        HelpTips_Manager.instance.TIPS_SCREENS[2].SetActive(false);

        Camera_manager.Instance.Main_Camera.gameObject.SetActive(true);
        Camera_manager.Instance.Slow_mo_Camera[0].gameObject.SetActive(false);
        // 3.5 is the round-start speed; variable_speed is cleared because Activate_Slowmotion
        // stores the speed there.
        Move.instance.speed = 3.5f;
        Move.instance.variable_speed = 0;
        CameraController.Instance.enabled = true;
        CameraController.Instance.transform.position = StartPos_Camera;
        // The pool is reset and every track child is disabled before the spawner picks the restart
        // tiles.
        Dc_ObjectPooler.Instance.ResetAll();

        DisableTiles();
        Block_Respawner.Instance.Choose_TilesOnReStart();


        // The fade screen stays on for 0.52 s while the new tiles are set up; then the block timer
        // starts.
        yield return new WaitForSeconds(0.52f);

        Block_Respawner.Instance.IsTimerActive = true;
        FadeInScreen.SetActive(false);

        // Tickets count as already generated on level indices 0 and 1, and are generated on index
        // 2 and up.
        if (UserRecord.GetCurrentLevel_Index() < 2)
        {
            PickupGenerator.Instance.IsTicketgenerated = true;
        }
        else
        {
            PickupGenerator.Instance.IsTicketgenerated = false;
        }
    }

    /// <summary>
    /// Deactivates each direct child of Tracks_parent; i holds the child count, read once before
    /// the loop.
    /// </summary>
    private void DisableTiles()
    {
        for (int i = Tracks_parent.transform.childCount, j = 0; j < i; j++)
        {
            Tracks_parent.transform.GetChild(j).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Blocks input, hides the in-game text and the fuel warning, stops the train and music audio
    /// and shows the round's score on the game-over panel.
    /// </summary>
    public void Show_gameover_panel()
    {
        Isblocks_Interactable = false;
        Ingame_text_manager.Instance.Hide_Ingame_text();
        HideWarning();
        Gameoverpanel.SetActive(true);
        Sound_Manager.Instance.Train_horn_src.Stop();
        Sound_Manager.Instance.Train_run_src.Stop();
        Sound_Manager.Instance.Popup_sound();
        Sound_Manager.Instance.Music_clip_src.Stop();
        score_manager.Instance.ShowScore_GameoverScrren();
    }

    public void Hide_gameover_panel()
    {
        Isblocks_Interactable = true;
        Gameoverpanel.SetActive(false);
        IsGamePause = false;
    }

    /// <summary>
    /// Full pause: freezes time, mutes the music, pauses the train sounds and disables blocks and
    /// the fuel system; Hide_pause_panel reverses it, with music at 0.5.
    /// </summary>
    public void Show_pause_panel()
    {
        IsGamePause = true;
        Pausepanel.SetActive(true);
        Sound_Manager.Instance.Train_horn_src.Pause();
        Sound_Manager.Instance.Train_run_src.Pause();
        Sound_Manager.Instance.Popup_sound();
        Sound_Manager.Instance.Music_clip_src.volume = 0;
        Ingame_text_manager.Instance.Hide_Ingame_text();
        Isblocks_Interactable = false;
        IsFuelSystem = false;
        Time.timeScale = 0;
    }

    /// <summary>
    /// Pauses without touching timeScale by deactivating the sphere object and disabling train
    /// control; UnPauseGame turns both back on and sets music volume to 1.
    /// </summary>
    public void PauseGame()
    {
        Sound_Manager.Instance.Train_horn_src.Pause();
        Sound_Manager.Instance.Train_run_src.Pause();
        Sound_Manager.Instance.Popup_sound();
        Sound_Manager.Instance.Music_clip_src.volume = 0;
        Isblocks_Interactable = false;
        Move_Script.gameObject.SetActive(false);
        Train_Ctrl_script.enabled = false;
    }

    public void UnPauseGame()
    {
        Sound_Manager.Instance.Train_horn_src.Play();
        Sound_Manager.Instance.Train_run_src.Play();
        Sound_Manager.Instance.Popup_sound();
        Sound_Manager.Instance.Music_clip_src.volume = 1;
        Isblocks_Interactable = true;
        Move_Script.gameObject.SetActive(true);
        Train_Ctrl_script.enabled = true;
    }

    public void Hide_pause_panel()
    {
        Time.timeScale = 1f;
        IsGamePause = false;
        Pausepanel.SetActive(false);
        Sound_Manager.Instance.Train_horn_src.Play();
        Sound_Manager.Instance.Train_run_src.Play();
        Sound_Manager.Instance.Music_clip_src.volume = 0.5f;
        Isblocks_Interactable = true;
        IsFuelSystem = true;
    }

    /// <summary>
    /// Opens the pause panel, not MainMenu.
    /// </summary>
    public void Show_Mainmenu_panel()
    {
        Ingame_text_manager.Instance.Hide_Ingame_text();
        Pausepanel.SetActive(true);
        Isblocks_Interactable = false;
    }

    /// <summary>
    /// Leaves the main menu: resumes time, marks the game started, zeroes the score and plays the
    /// camera intro animation; Delayed_Start completes the handover 2 s later in scaled time.
    /// </summary>
    public void Hide_Mainmenu_panel()
    {
        InGameLogo.transform.gameObject.SetActive(false);
        Pausepanel.SetActive(false);
        Time.timeScale = 1f;
        MainMenu.SetActive(false);
        IsGameStarted = true;
        UserRecord.SetScore(0);

        CameraController.Instance.IsFollow = true;
        Camera_manager.Instance.Main_Camera.GetComponent<Animator>().SetBool("Trigger_play", true);
        Camera_manager.Instance.Main_Camera.GetComponent<Animator>().enabled = true;

        Invoke(nameof(Delayed_Start), 2f);

        Move_Script.gameObject.SetActive(true);
    }

    public void ShowInfo()
    {
        Infoscreen.SetActive(true);
    }

    public void HideInfo()
    {
        Infoscreen.SetActive(false);
    }

    public void Show_Settings()
    {
        Settings_Panel.SetActive(true);
    }

    public void Hide_Settings()
    {
        Settings_Panel.SetActive(false);
    }

    /// <summary>
    /// Loads the scene at build index 1 unless a teleport is pending.
    /// </summary>
    public void HomeButton()
    {
        if (CanTeleport)
            ShowPlanetTeleportScreen();
        else
        {
            SceneManager.LoadScene(1);
        }
    }

    /// <summary>
    /// A pending teleport takes priority, and because ShowPlanetTeleportScreen clears CanTeleport,
    /// the next call restarts. The junction object is turned on before the restart coroutine
    /// begins.
    /// </summary>
    public void Game_Reset()
    {
        if (CanTeleport)
            ShowPlanetTeleportScreen();
        else
        {
            JunctionActive();
            StartCoroutine(Delayed_restart());
        }
    }

    /// <summary>
    /// Stores the current speed in variable_speed so Deactive_Slowmotion can restore it; for
    /// example, a speed of 3.5 is saved here and written back on exit.
    /// </summary>
    public void Activate_Slowmotion()
    {
        IsslowMotion = true;
        Time_Manager.Instance.enabled = true;
        Camera_manager.Instance.Active_Slowmo_cam();
        Move.instance.variable_speed = Move.instance.speed;
        Invoke(nameof(Delayed_active), 0.2f);
    }

    public void Deactive_Slowmotion()
    {
        IsslowMotion = false;
        // Isjump is set before Show_Ingame_text so that, unless fuel is low, the text picks a
        // compliment.
        Move.instance.Isjump = true;
        Time_Manager.Instance.offSlowMotion();
        Camera_manager.Instance.Active_Main_cam();
        Ingame_text_manager.Instance.Show_Ingame_text();
        Invoke(nameof(Delayed_Hide), 0.6f);
        Move.instance.speed = Move.instance.variable_speed;
        Sound_Manager.Instance.Music_clip_src.volume = 0.5f;
    }

    /// <summary>
    /// When the fuel help flag is 0, the first call records the flag, closes tip screen 1, posts
    /// achievement 1 and resumes time, then refills like any other call.
    /// </summary>
    public void Fuelup()
    {
        if (UserRecord.Get_HelpFUELSYS() == 0)
        {
            UserRecord.Set_HELPFUELSYS(1);
            HelpTips_Manager.instance.TIPS_SCREENS[1].SetActive(false);
            LeaderBoard.instance.PostAchievement(1);
            Time.timeScale = 1;
        }

        int temp = UserRecord.GetFuelTank();

        // A stored tank is used first: with 3 tanks the count drops to 2 and the gauge rises by
        // one. With 0 tanks a purchase through Buy(0) is tried, and the refill happens only if it
        // returns true. On both paths a dead player gets no refill.
        if (temp > 0)
        {
            if (!IsPlayerDead)
            {
                UserRecord.SetFuelTank(temp - 1);

                SetFuelTank_Properties();
                Sound_Manager.Instance.Refill_sound_play();
                Ingame_text_manager.Instance.Hide_Ingame_text();
            }
        }
        else
        {
            if (Store_Manager.Instance.Buy(0))
            {
                if (!IsPlayerDead)
                {
                    SetFuelTank_Properties();
                    Sound_Manager.Instance.Refill_sound_play();
                    Ingame_text_manager.Instance.Hide_Ingame_text();
                }
            }
        }
    }

    private void SetFuelTank_Properties()
    {
        Move.instance.IsFuelup = true;
        Move.instance.IsLowFuel = false;
        // A Unity Slider clamps its value at its maximum, so adding one to a full gauge changes
        // nothing.
        instance.Fuel_Gauge.value += 1;
        EffectController.Instance.GenEffect(Effects.Fuel, this.transform.position, this.transform);
        HideWarning();
        FuelCountText.text = UserRecord.GetFuelTank().ToString();
    }

    /// <summary>
    /// Resets the countdown to 10 and shows the timer. The first use while alive, with the
    /// automaker help flag at 0, is free and posts achievement 2; later uses go through Buy(1). On
    /// success the spawner's automake starts and the store button stays locked until
    /// AutoMakerTurnOFF.
    /// </summary>
    public void AutoMaker()
    {
        maxslidervalue = 10f;
        AutomakeTimer.SetActive(true);

        if (!IsPlayerDead && UserRecord.Get_HelpAUTOMAKER() == 0)
        {
            Block_Respawner.Instance.IsAutomaker = true;
            Store_Manager.Instance.AutoMakeBtn.interactable = false;
            Block_Respawner.Instance.Automake();
            IsAutoON = true;
            UserRecord.Set_HelpAUTOMAKER(1);
            HelpTips_Manager.instance.TIPS_SCREENS[2].SetActive(false);
            LeaderBoard.instance.PostAchievement(2);
            Time.timeScale = 1;
        }
        else
        {
            if (!IsPlayerDead)
            {
                if (Store_Manager.Instance.Buy(1))
                {
                    Block_Respawner.Instance.IsAutomaker = true;
                    Store_Manager.Instance.AutoMakeBtn.interactable = false;
                    Block_Respawner.Instance.Automake();
                    IsAutoON = true;
                }
            }
        }
    }

    /// <summary>
    /// The heading check runs every physics step; the countdown runs only while IsAutoON is true.
    /// </summary>
    private void FixedUpdate()
    {
        CheckTrainDirection();

        if (!IsAutoON) { return; }

        if (maxslidervalue >= 0)
        {
            // Counts down only while the player is alive, the game is not paused and the spawner
            // still has the automaker on; otherwise the value holds.
            if (!IsPlayerDead && !IsGamePause && Block_Respawner.Instance.IsAutomaker)
            {
                maxslidervalue -= timerslice;
                // The shown number is the whole part plus one: 9.99 shows 10, 4.00 shows 5 and
                // 3.99 shows 4. fillAmount falls from 1 to 0 as the value goes from 10 to 0.
                SlideTimer.value = ((int)maxslidervalue) + 1;
                AutomakeTimer.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = SlideTimer.value.ToString();
                AutomakeTimer.transform.GetChild(0).GetComponent<Image>().fillAmount = (maxslidervalue / 10);

                //help screen 3
                if (UserRecord.Get_HELPAUTO_TIMEROFF() == 0 && SlideTimer.value < 5)
                {
                    Help_AutoTimer.text = SlideTimer.value.ToString();
                    HelpTips_Manager.instance.TIPS_SCREENS[3].SetActive(true);
                    Time.timeScale = 0;
                }
            }
        }
        else
        {
            // Once the value drops below zero, the automaker is switched off.
            AutoMakerTurnOFF();
        }
    }

    /// <summary>
    /// Trigger game over when the train turns away from the camera
    /// </summary>
    private void CheckTrainDirection()
    {
        // Lazily caches the train transform, searching the scene for a Control when none is
        // assigned, and then the main camera transform.
        if (Train_Ctrl_script != null && Train == null) { Train = Train_Ctrl_script.transform; }
        else if (Train_Ctrl_script == null && Train == null)
        {
            Train_Ctrl_script = FindObjectOfType<Control>().GetComponent<Control>();
            Train = Train_Ctrl_script.transform;
        }

        if (Camera_manager.Instance.Main_Camera != null && MainCamera == null) { MainCamera = Camera_manager.Instance.Main_Camera; }

        if (Train != null && MainCamera != null)
        {
            // Vector3.Angle returns 0 to 180 degrees between the train's forward and the direction
            // to the camera, and under 90 means the camera is ahead of the train. For example,
            // with forward (0,0,1) and the camera straight behind, the angle is 180, so
            // Gameover_Setup runs once.
            float AngleBetween = Vector3.Angle(Train.forward, MainCamera.position - Train.position);

            if (Mathf.Abs(AngleBetween) < 90f && Mathf.Abs(AngleBetween) >= 0f)
            {
                return;
            }
            else
            {
                if (!IsMoveBack)
                {
                    Move.instance.Gameover_Setup();
                    IsMoveBack = true;
                }

            }
        }
    }


    public void ShowWarning()
    {
        FuelWarningScreen.SetActive(true);
    }

    public void HideWarning()
    {
        // Also clears Move's fuel-up flag, so hiding the warning ends the fuel-up state.
        Move.instance.IsFuelup = false;
        FuelWarningScreen.SetActive(false);
    }

    public void ShowLeaderBoard()
    {
        LeaderBoard.instance.ShowLeaderBoard();
    }

    public void ShowAchivement()
    {
        LeaderBoard.instance.ShowAchievement();
    }

    /// <summary>
    /// Marks the tickets as collected, opens screen 3 of UI_Manager and clears CanTeleport.
    /// </summary>
    internal void ShowPlanetTeleportScreen()
    {
        level_Script.Instance.IsTicketsCollected = true;
        UI_Manager.Instance.ScreenCollection[3].screen_obj.SetActive(true);
        CanTeleport = false;
    }

    internal void JunctionDeactive()
    {
        // The junction object is the first child of JunctionParent's first child.
        JunctionParent.GetChild(0).GetChild(0).gameObject.SetActive(false);
    }

    internal void JunctionActive()
    {
        JunctionParent.GetChild(0).GetChild(0).gameObject.SetActive(true);
    }

    /// <summary>
    /// IsPaused is not read, so during a started round with a live player the pause panel opens on
    /// this call whatever its value, unless one of tip screens 0 to 3 is showing.
    /// </summary>
    private void OnApplicationPause(bool IsPaused)
    {
        if (IsGameStarted && !IsPlayerDead)
        {
            if (!HelpTips_Manager.instance.TIPS_SCREENS[0].activeSelf &&
                !HelpTips_Manager.instance.TIPS_SCREENS[1].activeSelf &&
                !HelpTips_Manager.instance.TIPS_SCREENS[2].activeSelf &&
                !HelpTips_Manager.instance.TIPS_SCREENS[3].activeSelf)
                Show_pause_panel();
        }
    }

    /// <summary>
    /// The first time, this closes help screen 3, records its flag and resumes time. It then hides
    /// the timer, stops the spawner's automaker, resets the slider and re-checks the store buttons.
    /// </summary>
    public void AutoMakerTurnOFF()
    {
        //help screen 3
        if (UserRecord.Get_HELPAUTO_TIMEROFF() == 0)
        {
            HelpTips_Manager.instance.TIPS_SCREENS[3].SetActive(false);
            UserRecord.Set_HELPAUTO_TIMEROFF(1);
            Time.timeScale = 1;
        }

        AutomakeTimer.SetActive(false);
        Block_Respawner.Instance.IsAutomaker = false;
        SlideTimer.value = 10f;
        Store_Manager.Instance.CheckButtonsActive(score_manager.Instance.coins);
        IsAutoON = false;
    }

    #endregion
}
