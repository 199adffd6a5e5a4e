/*
 * Keeps one persistent object that signs the player in to Google Play Games and reports scores and
 * achievements through Unity's Social API. Each public method forwards to an Android helper, and
 * every helper first checks reachability. The two show methods also need the IS_LOGIN flag, which
 * is set only by a successful sign-in. When the player is not signed in, a show request starts a
 * login with an action code, so the success callback reopens the same screen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;
using UnityEngine.UI;

public class LeaderBoard : MonoBehaviour
{
	#region PROPERTIES
	public static LeaderBoard instance;
	public GameObject tempNoNet;
	/// <summary>
	/// Set true only inside the sign-in callback on success; nothing in this class sets it back to
	/// false.
	/// </summary>
	private bool IS_LOGIN;
    #endregion

    private void Awake()
	{
		// A second copy that comes with a newly loaded scene destroys itself. That keeps instance
		// pointing at the first copy, which DontDestroyOnLoad carries across scene changes.
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(transform.gameObject);
	}
    void ProcessAuthentication(bool success)
    {
        if (success == true)
        {
        }
        else
        {

        }
    }
    IEnumerator LoadPic()
    {
        // Waits five seconds, then polls once per frame until the local user's profile image is
        // available.
        yield return new WaitForSeconds(5);
        while (UnityEngine.Social.localUser.image == null)
        {
            yield return null;
        }
    }
    #region PLATFORM
    /////////////////////////////////////////////////////////////////////////////////////   PLATFORM
    private void Start()
    {
        // Signs in with action 0 at startup, which only authenticates and opens no screen
        // afterwards.
        if(UnityEngine.Social.localUser.authenticated == false)
        Login(0);
    }

    public void Login(int actionID)
    {
            // Activates Play Games as the Social implementation before authenticating, so the
            // Social calls below go to it.
            GooglePlayGames.PlayGamesPlatform.Activate();
            LoginAndroid(actionID);  
    }

    public void PostScore()
    {
            PostScoreAndroid();
    }
   
    public void PostAchievement(int key)
    {
            string achievementtorelease = GetKeyAndroid(key);
            PostAchievementAndroid(achievementtorelease,key);
    }

    public void ShowAchievement()
    {
            ShowAchievementAndroid();
    }

    public void ShowLeaderBoard()
    {
            ShowLeaderBoardAndroid();
    }

    #region HELPER_METHODS
    /// <summary>
    /// Maps achievement numbers 1 to 10 onto the LeaderBoardAndroid ids; any other number falls to
    /// default and yields an empty id.
    /// </summary>
    string GetKeyAndroid(int key)
    {
        string ReturnKey = string.Empty;
        switch (key)
        {
            case 1:
                ReturnKey = LeaderBoardAndroid.achievement_achievements_1;
                break;
            case 2:
                ReturnKey = LeaderBoardAndroid.achievement_achievements_2;
                break;
            case 3:
                ReturnKey = LeaderBoardAndroid.achievement_achievements_3;
            break;
            case 4:
                ReturnKey = LeaderBoardAndroid.achievement_achievements_4;
            break;
            case 5:
                ReturnKey = LeaderBoardAndroid.achievement_achievements_5;
            break;
            case 6:
                ReturnKey = LeaderBoardAndroid.achievement_achievements_6;
            break;
            case 7:
                ReturnKey = LeaderBoardAndroid.achievement_achievements_7;
            break;
            case 8:
                ReturnKey = LeaderBoardAndroid.achievement_achievements_8;
            break;
            case 9:
                ReturnKey = LeaderBoardAndroid.achievement_achievements_9;
            break;
            case 10:
                ReturnKey = LeaderBoardAndroid.achievement_achievements_10;
            break;
            default:
                break;
        }
        return ReturnKey;
    }
    internal bool IsConnection(bool flag)
    {
        // Returns true whenever the device reports any reachability. With flag set and no network,
        // it also shows the tempNoNet prefab at the origin, rotated -90 degrees about X, and
        // destroys it after two seconds. Show requests pass true and background calls pass false.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            return true;
        }
        else
        {
            if (flag)
            {
                GameObject t = Instantiate(tempNoNet, new Vector3(0, 0, 0), Quaternion.Euler(new Vector3(-90, 0, 0)));
                Destroy(t, 2.0f);
            }
            return false;
        }
    }
    #endregion

    #region ANDROID_METHODS
    void LoginAndroid(int actionID)
    {
        if (IsConnection(false) == true)
        {
            UnityEngine.Social.localUser.Authenticate((bool success) => {
                if (success)
                {
                    IS_LOGIN = true;
                    // Actions 1 and 2 reopen the leaderboard or achievements screen that asked for
                    // this login. IS_LOGIN is already true here, so the show method goes straight
                    // to the UI.
                    if (actionID == 1)
                    {
                        ShowLeaderBoard();
                    }
                    else if (actionID == 2)
                    {
                        ShowAchievement();
                    }
                }
                else
                {
                }

            });
        }

    }
    void PostScoreAndroid()
    {
        if (IsConnection(false) == true)
        {
            // Reports score_manager's Topscore value to the board.
            UnityEngine.Social.ReportScore(score_manager.Instance.Topscore, "LEADERBOARD_ID", (bool success) => {

                if (success)
                {
                }
                else
                {
                }

            });
        }
    }
    void PostAchievementAndroid(string id,int key)
    {
        if (IsConnection(false) == true)
        {
            // Progress 100 marks the achievement fully complete in one report.
            UnityEngine.Social.ReportProgress(id, 100.0f, (bool success) =>
            {
                if (success)
                {
                }
                else
                {
                }

            });
        }
    }
    void ShowLeaderBoardAndroid()
    {
        if (IsConnection(true) == true)
        {
            if (IS_LOGIN)
            {
                // Posts Topscore each time before the board is opened.
                PostScore();
                UnityEngine.Social.ShowLeaderboardUI();
            }
            else
            {
                Login(1);
            }
        }
    }
    void ShowAchievementAndroid()
    {
        if (IsConnection(true) == true)
        {
            if (IS_LOGIN)
            {
                UnityEngine.Social.ShowAchievementsUI();
            }
            else
            {
                Login(2);
            }
        }
    }
    #endregion
    #endregion
}
