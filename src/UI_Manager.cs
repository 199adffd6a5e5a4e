/*
 * Times the opening UI. Each non-manual screen from ScreenCollection index 1 onward is hidden
 * along with the Play button, then shown after its start_time. The first animator entry is
 * released after its own delay. The serializable classes below are the inspector rows those
 * collections hold.
 */
using UnityEngine;
using System.Collections;

public class UI_Manager : MonoBehaviour
{
    public static UI_Manager Instance;

    [Header("COLLECTIONS")]
    public screen_class[] ScreenCollection;
    public Anim_class[] AnimatorCollection;
    public Tutorial_Class[] TutorialCollection;
    public void Awake()
    {
        Instance = this;
    }

    IEnumerator Anim_play(int priority, Animator an, float delay)
    {
       
        // A visible entry shows its object frozen until the delay ends; otherwise the object is
        // hidden and its animator is enabled while still inactive.
        if (AnimatorCollection[priority].Isvisible)
        {
            an.enabled = false;
            an.gameObject.SetActive(true);
        }
        else
        {
            an.gameObject.SetActive(false);
        }
        yield return new WaitForSeconds(delay);
        an.enabled = true;

      

    }
    IEnumerator Screen_show(int priority, GameObject gm, float delay)
    {
        gm.SetActive(false);
        // Every started screen hides and later shows the shared Play button, so the button returns
        // at the shortest delay among them.
        GameManager.instance.Playbutton.SetActive(false);
        yield return new WaitForSeconds(delay);
        gm.SetActive(true);
        GameManager.instance.Playbutton.SetActive(true);
    }
    public void visible()
    {
        // Needs at least four ScreenCollection entries.
        ScreenCollection[3].screen_obj.SetActive(true);
    }
    // Use this for initialization
    private void Start()
    {
        StartCoroutine(Anim_play(0, AnimatorCollection[0].Animtr, AnimatorCollection[0].start_time));
        // Index 0 is skipped.
        for (int i = 1; i < ScreenCollection.Length; i++)
        {
            if (!ScreenCollection[i].Ismanual)
            {
                StartCoroutine(Screen_show(0, ScreenCollection[i].screen_obj, ScreenCollection[i].start_time));
            }
        }
    }



}
//screen
[System.Serializable]
public class screen_class
{
    public string Name;
    public float start_time;
    [Header("CHECKBOXES")]
    public bool Ismanual;
    public bool Isvisible;
    public bool Isloop;
    public GameObject screen_obj;
    public Screen_type Screen_name;

}
//animation
[System.Serializable]
public class Anim_class
{
    public string Name;
    public float start_time;
    public bool Isvisible;
    public bool Isloop;
    public Screen_type Screen_name;
    public Animator Animtr;

}


/// <summary>
/// Inspector row describing a tutorial screen, its flags and its animator.
/// </summary>
[System.Serializable]
public class Tutorial_Class
{

    [Header("Properties")]
    public string Name;
    public float start_time;
    [Header("CHECKBOXES")]
    public bool Ismanual;
    public bool Isvisible;
    public bool Isloop;
    public GameObject screenObject;
    public Screen_type screenSpace;


    [Header("Animation")]
    public Animator scr_animator;

}
