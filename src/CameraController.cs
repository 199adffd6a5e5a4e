/*
 * Eases this camera toward the target's y and z plus Offset on each physics step while IsFollow is
 * set, keeping x at zero; Instance holds the most recently awakened copy.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public static CameraController Instance;
    public bool IsFollow;
    public Transform Target;
    public Vector3 Offset;
    public float SmoothSpeed = 0.125f;
    private void Awake()
    {
        Instance = this;
    }


    private void OnEnable()
    {
        // If no target is assigned when enabled, the first Move component found becomes the
        // target.
        if (Target== null)
            Target = FindObjectOfType<Move>().transform;
        
    }

    private void FixedUpdate()
    {
        if(IsFollow)
        {
            Vector3 desiredPosition = new Vector3(0f, Target.position.y + Offset.y, Target.position.z + Offset.z);
            // Lerp moves a fixed fraction of the remaining gap per step: with 0.125, a 4-unit gap
            // shrinks by 0.5 on the first step.
            Vector3 smoothPosition = Vector3.Lerp(transform.position, desiredPosition, SmoothSpeed);
            transform.position = smoothPosition;
        }
    }


}
