/*
 * Switches which camera object is active among the main camera, the slow-motion cameras and a
 * teleport camera, and turns the shake component off or on to match. The teleport camera and its
 * animator are cached after a tag lookup on the first InfoTeleportCamera call, and the later
 * methods reuse them. Activation methods hide the main camera while another view shows, and
 * Active_Main_cam brings it back.
 */
using UnityEngine;

public class Camera_manager : MonoBehaviour
{
    [SerializeField] private Transform TeleportCamera;
    [SerializeField] private Animator TeleportAnimator;
    public Transform Main_Camera;
    public Transform[] Slow_mo_Camera;
    [SerializeField] private Random_Generator Random_number;
    [SerializeField] private CameraShake cams_shaker;
    [SerializeField] private int temp_index;
    public static Camera_manager Instance;

    private void Awake()
    {
        Instance = this;
    }

    internal void InfoTeleportCamera()
    {
        // The lookup runs only when both references are unassigned, and the animator is taken from
        // the tagged object itself.
        if (TeleportCamera == null && TeleportAnimator == null)
        {
            TeleportCamera = GameObject.FindGameObjectWithTag( "Teleporter_camera" ).transform;
            TeleportAnimator = TeleportCamera.GetComponent<Animator>();
        }

        TeleportCamera.gameObject.SetActive(true);
        TeleportCamera.GetComponentInChildren<Camera>().enabled = true;
        Main_Camera.gameObject.SetActive(false);


    }

    internal void DeactiveInfoTeleportCamera()
    {
        // Puts the teleport camera back at a fixed local pose before hiding it, so the next
        // activation starts from the same position and angle.
        TeleportCamera.transform.localPosition = new Vector3(11.68f, 10.91f, -9.65f);
        TeleportCamera.transform.localRotation = Quaternion.Euler(20.0f, -90.0f, 0f);
        TeleportCamera.gameObject.SetActive(false);
        TeleportCamera.GetComponentInChildren<Camera>().enabled = false;
        TeleportAnimator.enabled = false;
    }

    private void Random_Camera()
    {
        Random_number.maxNumbers = 1;
        Random_number.GenerateRandomList();
        // Integer Random.Range excludes its upper bound, so temp is 0 or 1 and Slow_mo_Camera
        // needs at least two entries.
        int temp = Random.Range(0, 2);
        Slow_mo_Camera[temp].gameObject.SetActive(true);
        temp_index = temp;

    }


    internal void ActiveTeleportCam()
    {
        Slow_mo_Camera[0].gameObject.SetActive(false);
        Main_Camera.gameObject.SetActive(false);
        TeleportCamera.gameObject.SetActive(true);
        TeleportCamera.GetComponentInChildren<Camera>().enabled = true;
        TeleportAnimator.enabled = true;
    }

    internal void Active_Slowmo_cam()
    {
        Main_Camera.gameObject.SetActive(false);
        Slow_mo_Camera[0].gameObject.SetActive(true);
        // Shake stays off during slow motion and is turned back on by Active_Main_cam.
        cams_shaker.enabled = false;
    }

    internal void Active_Main_cam()
    {
        Slow_mo_Camera[0].gameObject.SetActive( false );
        Main_Camera.gameObject.SetActive( true );
        if (TeleportCamera != null)
        {
            TeleportCamera.gameObject.SetActive(false);
        }
        if (TeleportCamera != null)
        {
            TeleportAnimator.enabled = false;
        }
        cams_shaker.enabled = true;

    }
}
