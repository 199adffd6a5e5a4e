/*
 * Offers one public callback that hides the game manager's level-unlock popup.
 */
using UnityEngine;

public class Animation_Manager : MonoBehaviour {

    public void Hide_LevelPopup()
    {
        GameManager.instance.LevelUnlock_Popup.SetActive(false);
    }
}
