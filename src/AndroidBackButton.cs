/*
 * Handles the Escape key, which Android raises for its back button, from one object that survives
 * scene loads. Each press plays a click. In the GamePlay scene it then closes the first open panel
 * in a fixed priority order, from settings down to the daily-reward screen. With nothing open, it
 * shows the exit popup before a game starts, or pauses a running game unless a help tip is
 * showing. The exit popup's buttons call the Yes and No handlers, which quit the app or close the
 * popup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AndroidBackButton : MonoBehaviour {

    public static AndroidBackButton instance;



    /// <summary>
    /// Holds the wagon-animation coroutine started when the daily-reward screen is closed after a
    /// claim.
    /// </summary>
    internal Coroutine DailyRewardanim;

    void Awake()
    {
        // The first instance becomes the shared one, and later copies destroy their own object.
        if (!instance) // Initiailize the Object
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject); // Destroy if allready exsit
        }

        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Sound_Manager.Instance.Click_Play();
            if (Application.loadedLevelName.Equals("GamePlay"))
            {
                // Only the first open panel in this chain closes on each press, so settings take
                // priority over pause, pause over game over, and so on down the list.
                if (GameManager.instance.Settings_Panel.activeInHierarchy)
                {
                    GameManager.instance.Hide_Settings();
                }
                else if (GameManager.instance.Pausepanel.activeInHierarchy)
                {
                    GameManager.instance.Hide_pause_panel();
                }
                else if (GameManager.instance.Gameoverpanel.activeInHierarchy)
                {
                    GameManager.instance.HomeButton();
                }
                else if (GameManager.instance.Infoscreen.activeInHierarchy)
                {
                    GameManager.instance.Infoscreen.SetActive(false);
                }
                else if (GameManager.instance.MapScreen.activeInHierarchy)
                {
                    GameManager.instance.HomeButton();
                }
                else if (GameManager.instance.ExitPopup.activeInHierarchy)
                {
                    GameManager.instance.ExitPopup.SetActive(false);
                }
                else if (GameManager.instance.DailyReawrd_Screen.activeInHierarchy)
                {
                        GameManager.instance.DailyReawrd_Screen.SetActive(false);
                        GameManager.instance.MainMenu.SetActive(true);
                    // After a claim, the wagon animation runs, the daily reward is reinitialised 5
                    // seconds later through Invoke, and the flag is cleared so the next close
                    // skips this step.
                    if (NiobiumStudios.DailyRewardsInterface.Instance.IsrewardClaimed)
                    {
                        DailyRewardanim = StartCoroutine(NiobiumStudios.DailyRewardsInterface.Instance.WaitforWagonAnimation());
                        Invoke("DeactiveWagonanimator", 5f);
                        NiobiumStudios.DailyRewardsInterface.Instance.IsrewardClaimed = false;
                    }
                }
               
                else if(!GameManager.instance.IsGameStarted)
                {
                    GameManager.instance.ExitPopup.SetActive(true);
                }
                else if(!HelpTips_Manager.instance.TIPS_SCREENS[0].activeSelf && !HelpTips_Manager.instance.TIPS_SCREENS[1].activeSelf && !HelpTips_Manager.instance.TIPS_SCREENS[2].activeSelf && !HelpTips_Manager.instance.TIPS_SCREENS[3].activeSelf)
                {
                    GameManager.instance.Show_pause_panel();
                }

            }
            
        }

      
    }

    /// <summary>
    /// This is the target of the delayed Invoke by name, so renaming it breaks that call.
    /// </summary>
    void DeactiveWagonanimator()
    {
        NiobiumStudios.DailyRewardsInterface.Instance.InitDailyReward();
    }

    public void ExitPopup_YesEvent()
    {
        Sound_Manager.Instance.Click_Play();
        Application.Quit();
    }

    public void ExitPopup_NoEvent()
    {
        Sound_Manager.Instance.Click_Play();
        GameManager.instance.ExitPopup.SetActive(false);
    }
}
