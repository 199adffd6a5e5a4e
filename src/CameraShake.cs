/*
 * Jitters the camera's local position while a shake is active. Shake starts the shake, and
 * FixedUpdate then adds a random unit vector scaled by 0.08 on each step. DeactiveShake runs 0.2
 * seconds later, restores the start position and resets the timer.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public static CameraShake Instance;

    Transform CameraHolder;

    const float shakeAmount = 0.08f;
    const float decreaseFactor = 1.0f;
    bool IsShaking;
    Vector3 Defaultpos;
    float shake = 0.1f;
    float Delay = 0.2f;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        Defaultpos = transform.localPosition;
        CameraHolder = transform;
    }

    private void FixedUpdate()
    {

        if (!IsShaking)
        {
            return;
        }
        else
            CameraShakeEffect();
    }

    internal void Shake(bool State)
    {
        IsShaking = State;
        // The reset is scheduled even when State is false.
        Invoke("DeactiveShake", Delay);
    }

    void DeactiveShake()
    {
        transform.localPosition = Defaultpos;
        IsShaking = false;
        shake = 0.1f;
    }

    private void CameraShakeEffect()
    {
        if (CameraHolder != null)
        {
            if (shake > 0f)
            {
                CameraHolder.localPosition += Random.onUnitSphere * shakeAmount;
                // The shake timer counts down from 0.1 by the physics step. At a 0.02 s step that
                // gives 5 nudges, then one step that only refills the timer.
                shake -= Time.deltaTime * decreaseFactor;
            }
            else
            {
            shake = 0.1f;
            }
        }
    }
}
