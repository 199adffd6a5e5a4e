/*
 * Audio hub that survives scene loads. It holds one AudioSource per effect plus a music source,
 * each played through its own method, and two pairs of mirrored toggles for sound and music. Awake
 * keeps a single instance, and Start reads the saved choices from SoundSetting to set the flags
 * and toggles. The toggle handlers enable or disable sources, save 0 for on and 1 for off, and
 * copy the new state to the twin toggle. Muting works by disabling sources, because a disabled
 * AudioSource does not play.
 */
using UnityEngine;
using UnityEngine.UI;
public class Sound_Manager : MonoBehaviour
{
    public static Sound_Manager Instance;
    public bool IsSound_On;
    public bool ISMusic_On;

    /// <summary>
    /// Each setting has two toggles kept equal; each handler reads one toggle and writes the other.
    /// </summary>
    public Toggle Sound_Check;
    public Toggle Sound_Check1;
    public Toggle Music_Check;
    public Toggle Music_Check1;

    [Header("Audio Clip and Source Collection")]
    public AudioClip Click_Clip;
    public AudioSource Button_Click_src;

    public AudioClip Music_clip;
    public AudioSource Music_clip_src;
    public AudioClip Train_horn;
    public AudioSource Train_horn_src;
    public AudioClip Train_run_clip;
    public AudioSource Train_run_src;
    public AudioClip Coin_clip;
    public AudioSource Coin_clip_src;
    public AudioClip Wipe_clip;
    public AudioSource Wipe_clip_src;
    public AudioClip Slow_mo_clip;
    public AudioSource Slow_mo_src;
    public AudioClip Crash_clip;
    public AudioSource Crash_src;
    public AudioClip Refill_Clip;
    public AudioSource Refill_src;
    public AudioClip FuelCollect_Clip;
    public AudioSource FuelCollect_Src;
    public AudioClip Ticket_Clip;
    public AudioSource Ticket_src;
    public AudioClip Popup_clip;
    public AudioSource Popup_clip_src;

    public void Click_Play()
    {
        // PlayOneShot layers the clip on the source without replacing the source's assigned clip,
        // so rapid repeats overlap.
        Button_Click_src.PlayOneShot(Click_Clip);
    }
    public void Wipe_Play()
    {
        Wipe_clip_src.PlayOneShot(Wipe_clip);
    }
    public void Slow_mo_Play()
    {
        // Play starts the clip assigned on the source itself and restarts it if it is already
        // playing; the music is then ducked to 0.1 volume and left there.
        Slow_mo_src.Play();
        Music_clip_src.volume = 0.1f;
    }
    public void Train_Run_sound()
    {
        Train_run_src.Play();
    }
    public void Train_Play()
    {
        Train_horn_src.PlayOneShot(Train_horn);
    }
    public void Crash_sound()
    {
        // Music stops first, so the crash clip is heard alone.
        Music_clip_src.Stop();
        Crash_src.PlayOneShot(Crash_clip);
    }
    public void Coin_Play()
    {
        Coin_clip_src.PlayOneShot(Coin_clip);
    }
    public void Refill_sound_play()
    {
        Refill_src.PlayOneShot(Refill_Clip);
    }
    public void FuelPickup_sound_play()
    {
        FuelCollect_Src.PlayOneShot(FuelCollect_Clip);

    }
    public void Ticket_sound_play()
    {
        Ticket_src.PlayOneShot(Ticket_Clip);
    }
    public void Popup_sound()
    {

        Popup_clip_src.PlayOneShot(Popup_clip);
    }
    public void IsSound_on_off()
    {

    }
    public void Stop_all_audio_Source()
    {
        // Handler for the first sound toggle, which covers every effect source but not
        // Music_clip_src, so muting effects leaves music playing.
        if (Sound_Check.isOn)
        {
            Button_Click_src.enabled = true;
            Slow_mo_src.enabled = true;
            Train_horn_src.enabled = true;
            Train_run_src.enabled = true;
            Popup_clip_src.enabled = true;
            Coin_clip_src.enabled = true;
            Wipe_clip_src.enabled = true;
            Crash_src.enabled = true;
            Refill_src.enabled = true;
            FuelCollect_Src.enabled = true;
            Ticket_src.enabled = true;
            // Saving 0 means on, which matches the check in UpdateSoundSetting.
            SoundSetting.SetSound(0);
            IsSound_On = true;
            // Setting the twin's isOn fires its onValueChanged only when the value changes. If
            // that callback is Stop_all_audio_Source1, it writes the same value back here, so the
            // exchange stops after one round.
            Sound_Check1.isOn = true;
        }
        else
        {
            Button_Click_src.enabled = false;
            Slow_mo_src.enabled = false;
            Train_horn_src.enabled = false;
            Train_run_src.enabled = false;
            Popup_clip_src.enabled = false;
            Coin_clip_src.enabled = false;
            Wipe_clip_src.enabled = false;
            Crash_src.enabled = false;
            Refill_src.enabled = false;
            Ticket_src.enabled = false;
            FuelCollect_Src.enabled = false;
            IsSound_On = false;
            Sound_Check1.isOn = false;
            SoundSetting.SetSound(1);
        }
    }
    public void Stop_all_audio_Source1()
    {
        // Mirror of Stop_all_audio_Source driven by the second toggle, with the roles of the two
        // toggles swapped.
        if (Sound_Check1.isOn)
        {
            Button_Click_src.enabled = true;
            Slow_mo_src.enabled = true;
            Train_horn_src.enabled = true;
            Train_run_src.enabled = true;
            Popup_clip_src.enabled = true;
            Coin_clip_src.enabled = true;
            Wipe_clip_src.enabled = true;
            Crash_src.enabled = true;
            Refill_src.enabled = true;
            FuelCollect_Src.enabled = true;
            Ticket_src.enabled = true;
            SoundSetting.SetSound(0);
            IsSound_On = true;
            Sound_Check.isOn = true;
        }
        else
        {
            Button_Click_src.enabled = false;
            Slow_mo_src.enabled = false;
            Train_horn_src.enabled = false;
            Train_run_src.enabled = false;
            Popup_clip_src.enabled = false;
            Coin_clip_src.enabled = false;
            Wipe_clip_src.enabled = false;
            Crash_src.enabled = false;
            Refill_src.enabled = false;
            Ticket_src.enabled = false;
            FuelCollect_Src.enabled = false;
            IsSound_On = false;
            Sound_Check.isOn = false;
            SoundSetting.SetSound(1);
        }
    }
    public void Stop_Music_Source()
    {
        // Re-enabling the music source and calling Play restarts the track from the beginning.
        if (Music_Check.isOn)
        {
            SoundSetting.SetMusic(0);
            Music_clip_src.enabled = true;
            Music_clip_src.Play();
            Music_Check1.isOn = true;
            ISMusic_On = true;
        }
        else
        {
            SoundSetting.SetMusic(1);
            // Disabling the source also stops any playback in progress.
            Music_clip_src.enabled = false;
            ISMusic_On = false;
            Music_Check1.isOn = false;
        }

    }
    public void Stop_Music_Source1()
    {
        if (Music_Check1.isOn)
        {
            SoundSetting.SetMusic(0);
            Music_clip_src.enabled = true;
            Music_clip_src.Play();
            Music_Check.isOn = true;
            ISMusic_On = true;
        }
        else
        {
            SoundSetting.SetMusic(1);
            Music_clip_src.enabled = false;
            ISMusic_On = false;
            Music_Check.isOn = false;
        }

    }


    private void Awake()
    {
        if (Instance == null)
        {
            // The first instance claims Instance; any later copy destroys its own GameObject.
            // Destroy takes effect at the end of the frame, so the DontDestroyOnLoad call below
            // still runs on that copy.
            Instance = this;
        }
        else if (Instance != null)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }
    void Start()
    {

        UpdateSoundSetting();
    }

    void UpdateSoundSetting()
    {
        // A saved 0 means on. Setting isOn here can fire the toggles' onValueChanged callbacks
        // when the value changes.
        if (SoundSetting.GetSound() == 0)
        {
            IsSound_On = true;
            Sound_Check.isOn = true;
            Sound_Check1.isOn = true;
            // The train horn plays once at startup whenever sound is on.
            Train_Play();
        }
        else
        {
            IsSound_On = false;
            Sound_Check.isOn = false;
            Sound_Check1.isOn = false;

        }

        if (SoundSetting.GetMusic() == 0)
        {
            ISMusic_On = true;
            Music_Check.isOn = true;
            Music_Check1.isOn = true;
            // Music starts only when the saved choice is on; otherwise the source keeps its state
            // from the scene.
            Music_clip_src.Play();
        }
        else
        {
            ISMusic_On = false;
            Music_Check.isOn = false;
            Music_Check1.isOn = false;
        }
    }
}
