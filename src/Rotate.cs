/*
 * Turns its parent object in quarter turns about the Z axis. Change_Rotation composes 90 degrees
 * onto target_rotation and sets Isrotated, and FixedUpdate slerps the parent toward that target
 * until the truncated Z angles match. Clicks reach Change_Rotation through ClickOnBlock. In the
 * Block_Respawner automaker mode, AutoRotate counts the turns that bring the parent back to zero,
 * and FixedUpdate issues them one at a time. Entering a Control-tagged trigger scores the block,
 * and staying inside it locks further animation. Init resets all of this state on every enable.
 */
using UnityEngine;
public class Rotate : MonoBehaviour
{
    public bool Isstartclickable;
    public bool NoUI;    
    public bool Isclickable;
    public bool IsWipeSound;
    public bool Isclickon;
    /// <summary>
    /// Accumulated goal rotation, seeded from the parent's local rotation in Init; each quarter
    /// turn is multiplied onto it, so queued turns add up instead of replacing each other.
    /// </summary>
    public Quaternion target_rotation;
    public bool Isrotated;
    bool Canrotate;
    /// <summary>
    /// In automaker mode this is set when a quarter turn is issued and cleared when it lands, which
    /// lets the FixedUpdate loop issue only one turn at a time.
    /// </summary>
    bool rotfinish;
    bool start;
    /// <summary>
    /// counter is the number of turns AutoRotate queued and i is how many have been issued; i is a
    /// field so the loop resumes where it stopped on the next FixedUpdate.
    /// </summary>
    int counter;
    int i;
    float angle;
    /// <summary>
    /// Slerp fraction for the current turn; once it reaches 1 the parent stops moving.
    /// </summary>
    float Timer;

    void Init()
    {
        Isstartclickable = false;
        NoUI = false;
        Isclickable = true;
        IsWipeSound = true;
        Isclickon = true;
        target_rotation = transform.parent.transform.localRotation;
        Canrotate = false;
        rotfinish = false;
        start = false;
        counter = 0;
        i = 0;
        angle = 0;
        Timer = 0.0f;
        Isrotated = false;
    }
    void OnEnable()
    {
        // Hooking OnRest lets a reset cancel a pending tips Invoke; OnDisable removes the handler
        // so a disabled block is no longer called.
        GameManager.OnRest += CancelAll_Invokes;
        Init();
    }

    private void OnDisable()
    {
        GameManager.OnRest -= CancelAll_Invokes;
    }


    void FixedUpdate()
    {
        
       
        if (Isrotated)
        {
            if(Isclickable)
            if (!GameManager.instance.IsPlayerDead)
            {
                if (GameManager.instance.Isblocks_Interactable)
                {
                        // Both branches advance the same way. Each step slerps from the parent's
                        // current rotation rather than the start, by a growing fraction, so the
                        // turn eases out and lands on the target when Timer reaches 1.
                        if (!Block_Respawner.Instance.IsAutomaker)
                        {
                            if (Timer < 1)
                            {
                                Timer += Time.deltaTime * Move.instance.speed;
                                transform.parent.rotation = Quaternion.Slerp(transform.parent.transform.rotation, target_rotation, Timer);
                            }
                        }
                    else
                        {
                            if (Timer < 1)
                            {
                               
                                Timer += Time.deltaTime * Move.instance.speed;
                                transform.parent.rotation = Quaternion.Slerp(transform.parent.transform.rotation, target_rotation, Timer);
                            }
                        }
                    
                }

            }
            // This completion test runs even while the animation above is gated off. It compares Z
            // angles truncated to whole degrees, and a match ends the turn and resets Timer. In
            // automaker mode it also clears rotfinish so the next queued turn may start.
            if ((int)transform.parent.localEulerAngles.z == (int)target_rotation.eulerAngles.z)
            {
                
                if (Block_Respawner.Instance.IsAutomaker) {

                    rotfinish = false;
                
                }
                Timer = 0;
                Isrotated = false;
            }

        }
        

        if (start)
        {
            if (Canrotate)
            {
                // Trace with counter 3: on the first step, i 0 issues a turn that sets rotfinish,
                // i becomes 1, and the next pass returns. Later steps skip ahead until the turn
                // lands and clears rotfinish. Then i 1 issues the next turn, and so on.
                for (; i < counter; i ++)
                {
                    if (!rotfinish)
                    {
                        Change_Rotation();
                    }
                    else
                    { 
                        return;
                    }
                }
                // Reached only after all counter turns have been issued; any return above leaves
                // start and Canrotate set so the loop resumes.
                Canrotate = false;
                start = false;
            }
            else
            return;
        }
        else
            return;
    }


    private void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.CompareTag("Control"))
        {
            // Blocks marked start-clickable neither score nor drive the automaker here. The 20
            // points are skipped once the player is dead, but the speed increase and move count
            // still apply.
            if (!Isstartclickable)
            {
                if (!GameManager.instance.IsPlayerDead)
                {
                    score_manager.Instance.Show_score(20);
                }
                level_Script.Instance.Speed_Increaser();
         
                Block_Respawner.Instance.MoveCounter++;
                Block_Respawner.Instance.Automake();

                if (UserRecord.Get_HelpAUTOMAKER() == 0 && Block_Respawner.Instance.MoveCounter >= 1)
                {
                    // Scheduled by name 0.6 seconds later in scaled time, only while the saved
                    // automaker-help flag is 0; CancelAll_Invokes drops it on GameManager.OnRest.
                    Invoke("Activate_AutoFitTips", 0.6f);

                }
            }
     
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Control")
        {
            if (!Isstartclickable)
            {


                // Locks the block while it overlaps a Control collider, but only between turns, so
                // a turn already under way finishes animating.
                if (Isclickable != false && !Isrotated)
                {
                    Isclickable = false;
                }
                
            }
        }
    }
    void Activate_AutoFitTips()
    {
        if (!GameManager.instance.IsPlayerDead)
        {
            HelpTips_Manager.instance.TIPS_SCREENS[2].SetActive(true);
            // Showing the tip freezes scaled time, which also halts FixedUpdate and any pending
            // Invoke.
            Time.timeScale = 0;
        }
        
    }
    internal void ClickOnBlock()
    {
        if (Isclickon)
        {
            if (GameManager.instance.Isblocks_Interactable)
            {
                // Clicks rotate only when NoUI and IsWipeSound are both true; Init sets NoUI
                // false, so clicks do nothing until NoUI is set true.
                if (NoUI)
                {
                    if (IsWipeSound)
                    {
                        Change_Rotation();
                        Sound_Manager.Instance.Wipe_Play();
                    }
                    
                }
                    
            }
        }
    }
    internal void Change_Rotation()
    {
        if (Block_Respawner.Instance.IsAutomaker)
        {
            // Automaker mode queues another quarter turn even while one is in progress, and it
            // marks rotfinish so the FixedUpdate loop waits for this turn to land.
            Timer = 0;
            rotfinish = true;
            Isrotated = true;
            target_rotation *= Quaternion.AngleAxis(90, Vector3.forward);
        }
        else
        {
            // Timer resets before the guard, so a click during a turn restarts the easing but adds
            // no extra quarter turn.
            Timer = 0;
            if (Isrotated) { return; }
            Isrotated = true;
            target_rotation *= Quaternion.AngleAxis(90, Vector3.forward);
        }
    }
    
    internal void AutoRotate()
    {
        if (Block_Respawner.Instance.IsAutomaker)
        {
            angle = transform.parent.localEulerAngles.z;
            // Maps the local Z angle from 0..360 to the range -180..180; for example, 270 becomes
            // -90.
            angle = angle > 180 ? angle - 360 : angle;
            counter = 0;
            // A zero angle needs no turns. A string containing E is scientific notation, which in
            // this range occurs only for magnitudes near zero.
            if (angle == 0.0f || angle == 360 || angle.ToString().Contains("E"))
            {
                return;
            }
            if (angle > 0)
            {
                // Counts the +90 turns needed to reach 360. The cast applies before integer
                // division, so an angle of 90 gives 270/90 = 3 turns.
                counter = ((int)(360f - angle) / 90);
                counter = Mathf.Abs(counter);
                i = 0;
                start = true;
                Canrotate = true;
            }
            else if (angle < 0)
            {
                // An angle of -90, which is 270 on the gimbal, gives -1; Abs makes that 1, and one
                // +90 turn reaches 360.
                counter = (int)(angle) / 90;
                counter = Mathf.Abs(counter);
                i = 0;
                start = true;
                Canrotate = true;
            }

        }

    }

    void CancelAll_Invokes()
    {
        CancelInvoke();
    }
}
