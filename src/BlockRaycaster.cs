/*
 * Turns taps into world actions by casting a ray from the camera under the pointer. Tagged blocks
 * are rotated, the Play object starts a game, and the wagon opens a UI screen. Presses in the
 * bottom-left and bottom-right corners of the screen are dropped before any raycast is made.
 */
using UnityEngine;

public class BlockRaycaster : MonoBehaviour {

    
	public RaycastHit hit;
	public Camera Maincam;
	public static BlockRaycaster Instance;


    [SerializeField]
    private float heightpercent =18f;

    [SerializeField]
    private float widthpercent = 20f;
    private float Height;
    private float Width;

    // Use this for initialization
    void Awake () 
	{
		
		Instance = this;

    }

    private void Start()
    {
        if (Maincam == null)
        {
            Maincam = Camera.main;
        }
        // Screen size is read only once, so the corner zones do not follow later resolution
        // changes.
        Height = Screen.height;
        Width = Screen.width;
    }

    // Update is called once per frame

 void Update ()
	{
		if (Input.GetMouseButtonDown (0))
		{
            // Example: on a 1080×1920 screen with 18 and 20, a press below y 345.6 whose x is
            // under 216 or over 864 is dropped.
            if (Input.mousePosition.y < (heightpercent / 100) * Height)
            {
                if ( (Input.mousePosition.x<(widthpercent/100)*Width)||(Input.mousePosition.x>((100f-widthpercent)/100)*Width))
                {
                    return;
                }

            }

            if (Maincam != null) {
				Ray rays = Maincam.ScreenPointToRay (Input.mousePosition);

				if (Physics.Raycast (rays, out hit)) {
				if (hit.transform.gameObject.CompareTag("clickables") && (Block_Respawner.Instance.IsAutomaker==false)&&(!HelpTips_Manager.instance.TIPS_SCREENS[2].activeSelf)&&(!HelpTips_Manager.instance.TIPS_SCREENS[1].activeSelf) && (!HelpTips_Manager.instance.TIPS_SCREENS[0].activeSelf)&&(!HelpTips_Manager.instance.TIPS_SCREENS[3].activeSelf)) {
						// NoUI is set before ClickOnBlock. Block taps count only when auto mode is
						// off and no help tip is shown.
						hit.transform.gameObject.GetComponent<Rotate> ().NoUI = true;
						hit.transform.gameObject.GetComponent<Rotate> ().ClickOnBlock ();
						}
				else if(hit.transform.gameObject.CompareTag("Play")&&!GameManager.instance.IsGameStarted&&!GameManager.instance.DailyReawrd_Screen.activeSelf&&!GameManager.instance.MapScreen.activeSelf&&!GameManager.instance.Settings_Panel.activeSelf&&!GameManager.instance.Infoscreen.activeSelf &&!GameManager.instance.ExitPopup.activeSelf)
                        {
                        GameManager.instance.Hide_Mainmenu_panel();
                        Sound_Manager.Instance.Click_Play();
                        // Starting from the main menu arms the rare-tile timer and resets the rare
                        // pickup counter to -1, so the first earth rare tile advances it to 0.
                        Block_Respawner.Instance.IsTimerActive = true;
                        Block_Respawner.Instance.RareTilePickupCounter = -1;
                        GameManager.instance.IsMoveBack = false;
                        NiobiumStudios.DailyRewardsInterface.Instance.SetCoinOnUI();
                        }

                    else if (hit.transform.gameObject.CompareTag("daily_reward_wagon") && !GameManager.instance.IsGameStarted && !GameManager.instance.DailyReawrd_Screen.activeSelf && !GameManager.instance.MapScreen.activeSelf && !GameManager.instance.Settings_Panel.activeSelf && !GameManager.instance.Infoscreen.activeSelf && !GameManager.instance.ExitPopup.activeSelf)
                    {
                        // Shows screen 2 and hides screen 4 of the UI manager's collection.
                        UI_Manager.Instance.ScreenCollection[2].screen_obj.SetActive(true);
                        UI_Manager.Instance.ScreenCollection[4].screen_obj.SetActive(false);
                        Sound_Manager.Instance.Click_Play();
                    }

                }
			}
            

        }
	}



}
