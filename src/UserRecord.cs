/*
 * Persists player progress in PlayerPrefs: level name, unlocked level, level index, coins,
 * tickets, scores, fuel, help flags, a play counter and bonus coins. Static getters read
 * PlayerPrefs directly. Most static setters write the key and also copy the value into a public
 * field on the shared instance, which Start assigns before InitData loads the fields. Missing keys
 * read as 0 or an empty string, and InitData turns those level names into earth for a fresh
 * install.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserRecord : MonoBehaviour
{

    public static UserRecord instance;
    //User level
    public string CURRENTLEVEL;

    /// <summary>
    /// Key strings are stored data; renaming one makes existing saves unreadable under the new
    /// name.
    /// </summary>
    private const string CURRENT_LEVEL = "CURRENT_LEVEL";

    public string CURRENTUNLOACKEDLEVEL;

    private const string CURRENT_UNLOACKEDLEVEL = "CURRENT_UNLOACKEDLEVEL";

    public int CRRTLEVEL_INDEX;

    private const string _CRRTLEVEL_INDEX = "_CRRTLEVEL_INDEX";

    public int COINS;
    private const string USER_COINS = "USER_COINS";

    public int TICKETS;
    private const string USER_TICKETS = "USER_TICKETS";

    public int SCORE;
    private const string USER_SCORE = "USER_SCORE";

    public int TOPSCORE;
    private const string USER_TOPSCORE = "USER_TOPSCORE";

    public int FUEL;
    private const string FUEL_CONT = "FUEL_CONT";

    /// <summary>
    /// Help fields are filled only by InitData; their setters write PlayerPrefs without updating
    /// them.
    /// </summary>
    internal int AUTOMAKE_HELP;
    private const string HELPAUTOMAKE = "HELP_AUTOMAKE";

    internal int FUELSYSTEM_HELP;
    private const string HELPFUELSYSTEM = "HELP_FUELSYSTEM";

    internal int BLOCK_ROT;
    private const string HELPBLOCKROT = "HELP_BLOCKROT";

    internal int AUTO_TIMEROFF;
    private const string HELPAUTO_TIMEROFF = "HELPAUTO_TIMEROFF";


    public int PLAYGAMES_COUNTER;
    private const string USER_PLAYGAMES_COUNTER = "USER_PLAYGAMES_COUNTER";

    public int BonusCoins;
    private const string USER_BonusCoins = "USER_BonusCoins";
    private void Awake()
    {
    }
    private void Start()
    {
        // Setters that copy into instance throw NullReferenceException if called before this line
        // runs, because Awake leaves it unset.
        instance = this;
         InitData();

        // Bonus coins default to 1 whenever the stored value is 0, including on a fresh install.
        if (Get_BonusCoin() == 0)
        {
            Set_BonusCoin(1);
        }
       
    }
    internal void InitData()
    {
        CURRENTLEVEL = GetCurrentLevel();
		CRRTLEVEL_INDEX = GetCurrentLevel_Index();
        TICKETS = GetTickets();
        COINS = GetCoins();
        TOPSCORE = GetTopScore();
        CURRENTUNLOACKEDLEVEL = GetCrrtUnlkLevel();
        FUEL = GetFuelTank();
        FUELSYSTEM_HELP = Get_HelpFUELSYS();
        BLOCK_ROT = Get_HelpBlockRotate();
        AUTOMAKE_HELP = Get_HelpAUTOMAKER();
        AUTO_TIMEROFF = Get_HELPAUTO_TIMEROFF();
        PLAYGAMES_COUNTER = Get_PlayGameCounter();

        // If either name is empty, both are reset to earth; the stored index is left as is, which
        // is 0 on a fresh install.
        if (string.IsNullOrEmpty(CURRENTLEVEL) || string.IsNullOrEmpty(CURRENTUNLOACKEDLEVEL))
        {
            CURRENTLEVEL = "earth";
            CURRENTUNLOACKEDLEVEL = "earth";
            SetCurrentLevel(CURRENTLEVEL);
            SetCrrtUnlkLevel(CURRENTUNLOACKEDLEVEL);
        }
    }
    void Update()
    {
        // In debug builds only, R wipes all saved data, but the cached fields keep their values
        // until InitData runs again.
        if (Debug.isDebugBuild && Input.GetKeyDown(KeyCode.R))
        {
            PlayerPrefs.DeleteAll();
        }
       
    }
    public static void SetCurrentLevel(string value)
    {
        // Nothing here calls PlayerPrefs.Save, so Unity writes pending values to disk on its own,
        // such as on a normal quit.
        PlayerPrefs.SetString(CURRENT_LEVEL, value);

        instance.CURRENTLEVEL = value;
    }


    public static string GetCurrentLevel()
    {
        return PlayerPrefs.GetString(CURRENT_LEVEL);
    }

    public static void SetCrrtUnlkLevel(string value)
    {
        PlayerPrefs.SetString(CURRENT_UNLOACKEDLEVEL, value);

        instance.CURRENTUNLOACKEDLEVEL = value;
    }


    public static string GetCrrtUnlkLevel()
    {
        return PlayerPrefs.GetString(CURRENT_UNLOACKEDLEVEL);
    }


    public static void SetCurrentLevel_Index(int value)
    {
        instance.CRRTLEVEL_INDEX = value;
        PlayerPrefs.SetInt(_CRRTLEVEL_INDEX, value);


    }

    public static int GetCurrentLevel_Index()
    {
        // A missing key returns 0, the earth index.
        return PlayerPrefs.GetInt(_CRRTLEVEL_INDEX);
    }
    public static void SetCoins(int value)
    {
        PlayerPrefs.SetInt(USER_COINS, value);
        instance.COINS = value;
    }
    public static int GetCoins()
    {
        return PlayerPrefs.GetInt(USER_COINS);
    }
    public static void SetTickets(int value)
    {
        PlayerPrefs.SetInt(USER_TICKETS, value);
        instance.TICKETS = value;
    }
    public static int GetTickets()
    {
        return PlayerPrefs.GetInt(USER_TICKETS);
    }
    public static void SetTopScore(int value)
    {
        PlayerPrefs.SetInt(USER_TOPSCORE, value);
        instance.TOPSCORE = value;
    }
    public static int GetTopScore()
    {
        return PlayerPrefs.GetInt(USER_TOPSCORE);
    }
    public static void SetScore(int value)
    {
        // InitData does not load SCORE, so this field holds only values set during this session.
        PlayerPrefs.SetInt(USER_SCORE, value);
        instance.SCORE = value;
    }
    public static int GetScore()
    {
        return PlayerPrefs.GetInt(USER_SCORE);
    }
    public static void SetFuelTank(int value)
    {
        PlayerPrefs.SetInt(FUEL_CONT, value);
        instance.FUEL = value;
    }
    public static int GetFuelTank()
    {
        return PlayerPrefs.GetInt(FUEL_CONT);
    }

    public static void Set_HELPAUTOMAKE(int value)
    {
        // Writes the same key as Set_HelpAUTOMAKER.
        PlayerPrefs.SetInt(HELPAUTOMAKE, value);
    }

    public static void Set_HELPFUEL(int value)
    {
        // Writes the same key as Set_HELPFUELSYS.
        PlayerPrefs.SetInt(HELPFUELSYSTEM, value);
    }

    public static void Set_HELPBLOCK(int value)
    {
        PlayerPrefs.SetInt(HELPBLOCKROT, value);
    }
    public static int Get_HelpBlockRotate()
    {
        return PlayerPrefs.GetInt(HELPBLOCKROT);
    }



    public static void Set_HELPFUELSYS(int value)
    {
        PlayerPrefs.SetInt(HELPFUELSYSTEM, value);
    }

    public static int Get_HelpFUELSYS()
    {
        return PlayerPrefs.GetInt(HELPFUELSYSTEM);
    }


    public static void Set_HelpAUTOMAKER(int value)
    {
        PlayerPrefs.SetInt(HELPAUTOMAKE, value);
    }
    public static int Get_HelpAUTOMAKER()
    {
        return PlayerPrefs.GetInt(HELPAUTOMAKE);
    }
    public static void Set_HELPAUTO_TIMEROFF(int value)
    {
        PlayerPrefs.SetInt(HELPAUTO_TIMEROFF, value);
    }
    public static int Get_HELPAUTO_TIMEROFF()
    {
        return PlayerPrefs.GetInt(HELPAUTO_TIMEROFF);
    }
    public static void Set_PlayGameCounter(int value)
    {
        PlayerPrefs.SetInt(USER_PLAYGAMES_COUNTER, value);
        instance.PLAYGAMES_COUNTER = value;
    }
    public static int Get_PlayGameCounter()
    {
        return PlayerPrefs.GetInt(USER_PLAYGAMES_COUNTER);
    }

    public static void Set_BonusCoin(int value)
    {
        PlayerPrefs.SetInt(USER_BonusCoins, value);
        instance.BonusCoins = value;
    }
    public static int Get_BonusCoin()
    {
        return PlayerPrefs.GetInt(USER_BonusCoins);

    }
}
