/*
 * Drags this rigidbody object behind a target while Iscontrol is set, keeping it one unit away,
 * and after a delay turns it to face the target. On the first enable it stores the position,
 * rotation and velocities. On later enables it restores them, unless GameManager reports a
 * teleport.
 */
using UnityEngine;

public class Control : MonoBehaviour
{
    private Rigidbody Rigid;

    public Animator Train;
    public GameObject Mesh;
    public Transform target;
    public Vector3 distance;
    public Vector3 offset;
    public Quaternion lastRot;
    public bool Iscontrol;
    Quaternion tempQ;
    bool IsLookAtActive;
    RigidbodyConstraints Defaultconstraints;
    Vector3 tempPos = Vector3.zero, tempV = Vector3.zero, tempAV = Vector3.zero;

    void Start()
    {

        Train.enabled = false;
        IsLookAtActive = false;
        Setphysicsconstraints();
        Invoke("SetLookat", 1.5f);

    }

    void FixedUpdate()
    {
        if (Iscontrol == true)
        {
            distance = target.position - transform.position;
            // The object is placed at the target minus the normalized gap. For example, a gap of
            // (0,0,4) becomes (0,0,1), so the object ends up 1 unit behind the target.
            transform.position = target.position - distance.normalized;
            if (IsLookAtActive)
                transform.LookAt( target.position );
        }
    }

    void OnEnable()
    {
        Train.enabled = false;
        IsLookAtActive = false;
        if (!GameManager.instance.IsTeleported)
        {
            Setphysicsconstraints();
            // An all-zero snapshot counts as no snapshot yet, so a body at the origin and at rest
            // is captured again instead of restored.
            if (tempPos.Equals( Vector3.zero ) && tempV.Equals( Vector3.zero ) && tempAV.Equals( Vector3.zero ))
            {
                tempPos = this.transform.position;
                tempQ = this.transform.rotation;
                tempV = Rigid.velocity;
                tempAV = Rigid.angularVelocity;
            }
            else
            {
                transform.position = tempPos;
                transform.rotation = tempQ;
                Rigid.velocity = tempV;
                Rigid.angularVelocity = tempAV;
            }
        }
        Invoke("SetLookat", 0.5f);
    }

    void SetLookat()
    {
        IsLookAtActive = true;
    }

    internal void Setphysicsconstraints()
    {
        if (Rigid == null)
        {
            Rigid = GetComponent<Rigidbody>();
        }
        Defaultconstraints = Rigid.constraints;
        Rigid.constraints = RigidbodyConstraints.None;
        Rigid.constraints = Defaultconstraints;
    }

}
