/*
 * The first left click while the block-rotate tip is unseen resumes time, hides that tip and marks
 * it seen.
 */
using UnityEngine;
public class OnMouse_Handler : MonoBehaviour {
	void Update () {
        if (Input.GetMouseButtonDown(0) && UserRecord.Get_HelpBlockRotate() == 0)
        {
            Time.timeScale = 1;
            HelpTips_Manager.instance.TIPS_SCREENS[0].SetActive(false);
            UserRecord.Set_HELPBLOCK(1);
        }

    }
}
