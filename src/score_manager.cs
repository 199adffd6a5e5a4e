/*
 * Keeps score, coins and tickets, saving them through UserRecord and writing them to the UI texts.
 * Score gains update the top score at once. Ticket gains move the target from TicketMoons to
 * TicketMars, show a station-unlock popup and enable teleporting. Coin changes refresh the store
 * buttons. The game-over screen shows the score and best score with coroutines that count up in
 * steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class score_manager : MonoBehaviour
{
    public static score_manager Instance;
    [Header("Values")]
    public int score;
    public int coins;
    public int totalTickets;
    internal int Topscore;
    int tickets;

    [Header("Text REFERENCES")]
    [SerializeField] Text score_txt;
    [SerializeField] Text Ticket_txt;
    [SerializeField] Text Ticket_txt1;
    [SerializeField] Text Ticket_txt2;
    
    [SerializeField] Text Gameover_score_txt;
    [SerializeField] Text Gameover_Topsore_txt;
    [SerializeField] internal Text[] coin_txt;
    private void Awake()
    {
        Instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        // Store_Manager sets its Instance in Awake, and all Awake calls run before Start, so the
        // button check here can use it.
        Topscore = UserRecord.GetTopScore();
        Load_Coins();
        GetTicket();
        Instance = this;
        Store_Manager.Instance.CheckButtonsActive(coins);
        
    }
    public void GetTicket()
    {
        tickets = UserRecord.GetTickets();
        // Shows saved tickets against the current target and against both station thresholds.
        Ticket_txt.text = tickets.ToString() + "/" + totalTickets;
        Ticket_txt1.text = tickets + "/" + level_Script.Instance.TicketMoons;
        Ticket_txt2.text = tickets + "/" + level_Script.Instance.TicketMars;
    }
  
    public void ShowTicket()
    {
        // Only the in-memory count is raised first; the save happens in the branches below.
        tickets++;
        if (tickets < totalTickets)
        {
            Ticket_txt.text = tickets + "/" + totalTickets;
            Ticket_txt1.text = tickets + "/" + level_Script.Instance.TicketMoons;
            Ticket_txt2.text = tickets + "/" + level_Script.Instance.TicketMars;
            UserRecord.SetTickets(tickets);

        }
        else if (tickets == totalTickets)
        {
            // Hitting the target exactly shows the unlock popup, saves the count and then picks
            // the next target.
            LevelPopup_Activator();
            
            UserRecord.SetTickets(tickets);
            GameManager.instance.HideWarning();
            SetTicketToNextLevel();
        }
       
    }

    internal void LevelPopup_Activator()
    {
        // TicketMoons is checked first, so if both thresholds were equal, only the station 2 popup
        // would show. The station 3 branch also clears the pickup generator's ticket flag.
        if (tickets == level_Script.Instance.TicketMoons)
        {
            GameManager.instance.LevelUnlock_Popup.transform.GetChild(0).GetComponent<Text>().text = "Station 2 UNLOCKED";
            GameManager.instance.LevelUnlock_Popup.SetActive(true);
            LeaderBoard.instance.PostAchievement(6);
        }
        else if (tickets == level_Script.Instance.TicketMars)
        {

            PickupGenerator.Instance.IsTicketgenerated = false;
            GameManager.instance.LevelUnlock_Popup.transform.GetChild(0).GetComponent<Text>().text = "Station 3 UNLOCKED";
            GameManager.instance.LevelUnlock_Popup.SetActive(true);
            LeaderBoard.instance.PostAchievement(7);
        }
    }
    internal void SetTicketToNextLevel() {
        // Below TicketMoons the target is TicketMoons, and at TicketMoons it becomes TicketMars;
        // above TicketMoons the target stays unchanged.
        if (UserRecord.GetTickets() < level_Script.Instance.TicketMoons)
        {
            totalTickets = level_Script.Instance.TicketMoons;
        }
        else if (UserRecord.GetTickets() == level_Script.Instance.TicketMoons)
        {
            totalTickets = level_Script.Instance.TicketMars; 
        }
        Ticket_txt.text = UserRecord.GetTickets() + "/" + totalTickets;
        Ticket_txt1.text = tickets + "/" + level_Script.Instance.TicketMoons;
        Ticket_txt2.text = tickets + "/" + level_Script.Instance.TicketMars;
        

        GameManager.instance.CanTeleport = true;

    }
    
    public void Show_score(int temp_score)
    {
        // Adds the points, saves the running score and updates the top score.
        score += temp_score;
        score_txt.text = score.ToString();
        UserRecord.SetScore(score);
        Save_Top_Score();
    }
    internal void ShowScore_GameoverScrren()
    {
        StartCoroutine(CurrentScoreTelly());
        // The best-score count-up runs only when this score equals or beats the saved top;
        // otherwise the top score appears at once.
        if (score >= UserRecord.GetTopScore())
        {
            StartCoroutine(BestScoreTelly());
        }
        else
        {
            Gameover_Topsore_txt.text = Topscore.ToString();
        }

    }
    public void Score_Resetter()
    {
        // Zeros only the three displays and the field; the saved score and top score are not
        // changed.
        score = 0;
        score_txt.text = score.ToString();
        Gameover_score_txt.text = score.ToString();
        Gameover_Topsore_txt.text = score.ToString();
    }
    public void Show_coins()
    {

        
        // Refreshes the store buttons, updates every coin text and saves the total.
        Store_Manager.Instance.CheckButtonsActive(coins);
        
        foreach(Text text in coin_txt)
        {
            text.text = coins.ToString();
        }
        Save_Coin();
    }

    void Save_Coin()
    {
        UserRecord.SetCoins(coins);
    }
    
    void Save_Top_Score()
    {
        // The >= check means a tie rewrites the same top score.
        if (score >= Topscore)
        {
            Topscore = score;
            UserRecord.SetTopScore(Topscore);
        }
    }

    internal void Load_Coins()
    {
        coins = UserRecord.GetCoins();
        foreach (Text text in coin_txt)
        {
            text.text = coins.ToString();
        }
    }
    public IEnumerator CurrentScoreTelly()
    {
        // WaitForSeconds uses scaled time, so the count-up pauses while timeScale is 0.
        yield return new WaitForSeconds(0.8f);
        int _Score = 0;
        if(UserRecord.GetScore() >= 10)
        {
            // With a score of 57, DIFF is 5, so the text shows 5, 10 and so on up to 55. Larger
            // steps pass 57 and are not shown, though the loop still waits out all 20 steps.
            // Scores below 10 skip straight to the final value.
            int DIFF = UserRecord.GetScore() / 10;
            for (int i = 0; i < 20; i++)
            {
                _Score += DIFF;
                if (_Score <= UserRecord.GetScore())
                {
                    Gameover_score_txt.text = _Score.ToString();
                }

                yield return new WaitForSeconds(0.02f);
            }
        }
        // Always finishes on the exact saved score, covering the remainder that integer division
        // drops.
        Gameover_score_txt.text = UserRecord.GetScore().ToString();
    }

    public IEnumerator BestScoreTelly()
    {
        yield return new WaitForSeconds(0.8f);
        int _TopScore = 0;
        if(UserRecord.GetTopScore() >= 10)
        {
            int DIFF = UserRecord.GetTopScore() / 10;
            for (int i = 0; i < 20; i++)
            {
                _TopScore += DIFF;
                if (_TopScore <= UserRecord.GetTopScore())
                {
                    Gameover_Topsore_txt.text = _TopScore.ToString();
                }
                yield return new WaitForSeconds(0.02f);


            }
        }
        // Always finishes on the exact saved top score, as in CurrentScoreTelly.
        Gameover_Topsore_txt.text = UserRecord.GetTopScore().ToString();
    }

    public IEnumerator ShowRewardedCoins(int RewardedCoins)
    {
        yield return new WaitForSeconds(0.2f);
        // Expects the reward to be saved already, so the count runs from the old total up to the
        // saved one; a reward of 30 gives 31 updates, one every 0.02 seconds.
        int PreviousCoins = UserRecord.GetCoins() - RewardedCoins;
        int CurrentCoins = UserRecord.GetCoins();
        

        for (int i = PreviousCoins; i <= CurrentCoins; i++)
        {
            // Only the first two coin texts animate, so coin_txt needs at least two entries.
            coin_txt[0].text = i.ToString();
            coin_txt[1].text = i.ToString();
            yield return new WaitForSeconds(0.02f);
        }
        Store_Manager.Instance.CheckButtonsActive(UserRecord.GetCoins());
    }
}
