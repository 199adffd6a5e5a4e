/*
 * Teleports the player object and the train to Destination when an object tagged Player enters
 * this trigger. OnTriggerEnter hides that object and starts WaitForTeleport. That coroutine plays
 * the rise animation, switches cameras, moves both objects, plays the descent, then restores the
 * train's material, the main camera and the player object. GameManager.IsTeleported stays true for
 * the whole sequence, about 4.1 seconds of scaled time.
 */
using UnityEngine;
using System.Collections;

public class Teleporter : MonoBehaviour {

    public bool Isvanish;
    public GameObject Sphere;
    public GameObject Train;
    public Transform Destination;
    /// <summary>
    /// The player object lands this far before Destination on z: a destination z of 50 puts it at
    /// 49.
    /// </summary>
    float Offset = 1.0f;
    

    public void PlayTeleport()
    {
        GameManager.instance.Train_Anim_Ctrl.Play("TeleportUp");
        Isvanish = true;
        GameManager.instance.IsTeleported = true;
    }
    public void StopTeleport()
    {
        GameManager.instance.Train_Anim_Ctrl.Play("TeleportDown");
        Isvanish = true;
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            GameManager.instance.IsTeleported = true;
            Camera_manager.Instance.InfoTeleportCamera();
            Sphere = other.gameObject;
            Sphere.SetActive(false);
            Train = GameManager.instance.Train_Ctrl_script.gameObject;
            
            StartCoroutine(WaitForTeleport());
           
        }
    }

    IEnumerator WaitForTeleport()
    {
       
        GameManager.instance.Train_Anim_Ctrl.enabled = true; 
        PlayTeleport();
        yield return new WaitForSeconds(1.6f);
        Camera_manager.Instance.ActiveTeleportCam();
        yield return new WaitForSeconds(1f);

        // Both objects move only after 2.6 seconds, while the teleport camera is active.
        Sphere.transform.position = new Vector3(Destination.position.x,Destination.position.y,Destination.position.z- Offset);

        Train.transform.position = Destination.position;

        StopTeleport();
        yield return new WaitForSeconds(1.5f);

        GameManager.instance.Train_Anim_Ctrl.enabled = false; 
        // Returns both material floats to 0 once the animator is off.
        GameManager.instance.Train_render.material.SetFloat("_SliceAmount", 0);
        GameManager.instance.Train_render.material.SetFloat("_BurnSize", 0);
        Camera_manager.Instance.DeactiveInfoTeleportCamera();
        Camera_manager.Instance.Active_Main_cam();
        Sphere.SetActive(true);
        GameManager.instance.IsTeleported = false;
        string CurrentLevel = UserRecord.GetCurrentLevel();
        
        // Achievement 4 goes with the saved level moon and 5 with mars; any other level posts
        // none.
        if(CurrentLevel == "moon")
        {
            LeaderBoard.instance.PostAchievement(4);
        }
        else if (CurrentLevel == "mars")
        {
            LeaderBoard.instance.PostAchievement(5);
        }
    }
}
