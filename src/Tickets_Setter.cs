/*
 * At Start, fills the moon and mars station labels with level_Script's ticket thresholds; 10 gives
 * "10 Tickets need to Unlock this Station".
 */
using UnityEngine;
using UnityEngine.UI;

public class Tickets_Setter : MonoBehaviour
{

    public Text MoonTicktes_Text;
    public Text MarsTicktes_Text;

    // Use this for initialization
    void Start()
    {
        MoonTicktes_Text.text = level_Script.Instance.TicketMoons + " Tickets need to Unlock this Station";
        MarsTicktes_Text.text = level_Script.Instance.TicketMars + " Tickets need to Unlock this Station";
    }
}
