/*
 * On enable, reads the current level record and sets the Current material as the scene skybox.
 */
using UnityEngine;

public class Skybox_Manager : MonoBehaviour
{
    public int level;
    public string CurrentLevel;
    public Material Current;
    void OnEnable()
    {
        CurrentLevel = UserRecord.GetCurrentLevel();
        RenderSettings.skybox = Current;
    }
}
