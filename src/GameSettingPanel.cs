/*
 * Keeps a music slider and a sound slider in step with UserSettings, and shows an enabled or a
 * disabled indicator object for each depending on whether its volume is above zero. Start loads
 * the stored volumes into the sliders. SetSoundVolume and SetMusicVolume save slider changes and
 * the matching enabled flag. The button handlers toggle mute, keeping the slider value from the
 * moment of muting in prevValueSound or prevValueMus so the next click can restore it.
 */
using UnityEngine;

public class GameSettingPanel : MonoBehaviour {

    public GameObject SoundEnable;
    public GameObject SoundDisable;
    public GameObject MusicEnable;
    public GameObject MusicDisable;
    public UISlider Music;
    public UISlider Sound;
    /// <summary>
    /// Volume to restore when music is unmuted by the button; it is set in Start and overwritten
    /// each time MusicButtonClick mutes.
    /// </summary>
    float prevValueMus;
    float prevValueSound;

    // Use this for initialization
    void Start () {
        Music.value = UserSettings.MusicVolume;
        Sound.value = UserSettings.SoundVolume;

        // Seeds the restore values from the stored volumes, so an unmute click before any mute
        // restores the saved level.
        prevValueMus = Music.value;
        prevValueSound = Sound.value;

        // A value of exactly 0 counts as off, and any positive value counts as on.
        if (Music.value > 0)
        {
            MusicEnable.SetActive(true);
            MusicDisable.SetActive(false);
        }
        else
        {
            MusicEnable.SetActive(false);
            MusicDisable.SetActive(true);
        }

        if (Sound.value > 0)
        {
            SoundEnable.SetActive(true);
            SoundDisable.SetActive(false);
        }
        else
        {
            SoundEnable.SetActive(false);
            SoundDisable.SetActive(true);
        }

        // Refreshes the sliders so they show the values just assigned.
        Music.ForceUpdate();
        Sound.ForceUpdate();
    }

    public void SetSoundVolume()
    {
        // The volume is saved first, then the enabled flag derived from it, so dragging the slider
        // to 0 stores 0 and also marks sound disabled.
        UserSettings.SetSoundVolume(Sound.value);
        if (Sound.value > 0)
        {
            UserSettings.SetSoundEnabled(true);
            SoundEnable.SetActive(true);
            SoundDisable.SetActive(false);
        }
        else
        {
            UserSettings.SetSoundEnabled(false);
            SoundEnable.SetActive(false);
            SoundDisable.SetActive(true);
        }
    }

    public void SetMusicVolume()
    {
        UserSettings.SetMusicVolume(Music.value);
        if (Music.value > 0)
        {
            UserSettings.SetMusicEnabled(true);
            MusicEnable.SetActive(true);
            MusicDisable.SetActive(false);
        }
        else
        {
            UserSettings.SetMusicEnabled(false);
            MusicEnable.SetActive(false);
            MusicDisable.SetActive(true);
        }
    }

    public void SoundButtonClick()
    {
        // The indicator's active state decides whether this click mutes or unmutes, not the slider
        // value. Neither branch changes the enabled flag in UserSettings.
        if (SoundEnable.activeSelf)
        {
            prevValueSound = Sound.value;
            UserSettings.SetSoundVolume(0);
            SoundEnable.SetActive(false);
            SoundDisable.SetActive(true);
            Sound.value = 0f;
        }
        else
        {
            UserSettings.SetSoundVolume(prevValueSound);
            SoundEnable.SetActive(true);
            SoundDisable.SetActive(false);
            Sound.value = prevValueSound;
            Sound.ForceUpdate();
        }
    }

    public void MusicButtonClick()
    {
        // Same mute toggle as SoundButtonClick, applied to music and prevValueMus.
        if (MusicEnable.activeSelf)
        {
            prevValueMus = Music.value;
            UserSettings.SetMusicVolume(0);
            MusicEnable.SetActive(false);
            MusicDisable.SetActive(true);
            Music.value = 0f;
        }
        else
        {
            UserSettings.SetMusicVolume(prevValueMus);
            MusicEnable.SetActive(true);
            MusicDisable.SetActive(false);
            Music.value = prevValueMus;
            Music.ForceUpdate();
        }
    }
}
