/*
 * Exposes a static Instance and, at Start, resets time to normal speed: timeScale 1 and
 * fixedDeltaTime 0.02.
 */
using UnityEngine;
using UnityEngine.UI;

public class Time_Manager : MonoBehaviour {
    public static Time_Manager Instance;

    public Button SlowMotion;

    public bool IsSlowmoActive = false;

    public float slowdownFactor = 0.05f;
    public float SlowdownLength = 2f;
    private void Awake()
    {
        Instance = this;
    }
    void Start ()
    {
        offSlowMotion();
    }

    public void DoSlowMotion()
    {
        // Caps Move.instance.speed at 4.5: a speed of 6 becomes 4.5, while 3 is left unchanged.
        if (Move.instance.speed > 4.5f)
        {
            Move.instance.speed = 4.5f;
        }
    }

    public void offSlowMotion()
    {
      
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;
    }
}
