/*
 * Store logic that holds the item database, sets whether the fuel and automaker buttons are usable
 * for a given coin count, and spends coins in Buy.
 */
using UnityEngine;
using UnityEngine.UI;

public class Store_Manager : MonoBehaviour
{
    [Header("Singleton")]
    public static Store_Manager Instance;


    [Header("CHECKBOXES")]
    public bool Is_Store_active;
    public bool Issuccess;
    public bool ISpopup;
    public bool Is_local_good;

    [Header("Button REFERENCES")]
    
    public Button FuelBtn;
    public Button AutoMakeBtn;
    public Button HELP_FuelBtn;
    public Button HELP_AutoMakeBtn;

    [Header("Data REFERENCES")]
    public Item_Database Item_DB;

    public class Myitem
    {
        public bool Isvirtual;
        public int myid;
        public string name;
        public int price;
    }
    public void Awake()
    {
        Instance = this;
    }
    
    private void Start()
    {
        CheckButtonsActive(score_manager.Instance.coins);
    }


    public void CheckButtonsActive(int coinnum)
    {
        int Fueltank = UserRecord.GetFuelTank();

        // The fuel button is usable if the coins cover item 0 or a fuel tank is already stored;
        // for example, 0 coins with 1 tank stays enabled.
        if (coinnum >= Item_DB.Items[0].price || Fueltank > 0)
        {
            FuelBtn.interactable = true;
            HELP_FuelBtn.interactable = true;

            
        }
        else if (coinnum < Item_DB.Items[0].price && Fueltank <= 0)
        {
            FuelBtn.interactable = false;
            HELP_FuelBtn.interactable = false;
        }


        // The automaker needs coins for item 1 and no automaker already running. The else branch
        // turns off only the main button, and only when coins are short, so an active automaker
        // with enough coins leaves both buttons as they were.
        if (coinnum >= Item_DB.Items[1].price && AutoMakeBtn != null && !Block_Respawner.Instance.IsAutomaker)
        {
            AutoMakeBtn.interactable = true;
            HELP_AutoMakeBtn.interactable = true;
        }
        else if (coinnum < Item_DB.Items[1].price && AutoMakeBtn != null)
        {
            AutoMakeBtn.interactable = false;
        }
    }
    public bool Buy(int item_id)
    {
        
        // An item_id outside Items throws. When coins are short, nothing changes and the method
        // returns false; otherwise Show_coins refreshes the buttons and the display and saves the
        // new total.
        int price = Item_DB.Items[item_id].price;
        if (score_manager.Instance.coins >= price)
        {
            score_manager.Instance.coins -= price;
            score_manager.Instance.Show_coins();
            return true;
        }
        return false;
    }
}
