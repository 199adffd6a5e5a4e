/*
 * Holds the tip screen objects that other scripts show by index.
 */
using UnityEngine;

public class HelpTips_Manager : MonoBehaviour
{

    public static HelpTips_Manager instance;
    public GameObject[] TIPS_SCREENS;

    private void Awake()
    {
        instance = this;
    }
}
