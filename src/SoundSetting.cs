/*
 * Static wrappers that store the music and sound choices as PlayerPrefs integers. Sound_Manager
 * writes 0 for on and 1 for off. GetInt returns 0 for a missing key, so a first launch reads both
 * as on.
 */
using UnityEngine;

public class SoundSetting : MonoBehaviour
{
    public static SoundSetting instance;
    private const string MUSIC = "MUSIC";
    private const string SOUND = "SOUND";





    void Start()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        // Only in development builds, pressing R deletes every PlayerPrefs key.
        if (Debug.isDebugBuild && Input.GetKeyDown(KeyCode.R))
        {
            PlayerPrefs.DeleteAll();
        }
    }
    public static void SetMusic(int value)
    {
        PlayerPrefs.SetInt(MUSIC, value);
    }
    public static int GetMusic()
    {
        return PlayerPrefs.GetInt(MUSIC);
    }
    public static void SetSound(int value)
    {
        PlayerPrefs.SetInt(SOUND, value);
    }
    public static int GetSound()
    {
        return PlayerPrefs.GetInt(SOUND);
    }

}
