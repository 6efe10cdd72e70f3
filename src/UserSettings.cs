/*
 * Keeps the sound and music volumes and on/off switches in static properties, filled from prefs
 * when the class is first used. Each setter ignores a value equal to the current one. Otherwise it
 * updates the property, writes it to prefs through PlayerPrefsHelper and then raises its event, so
 * a listener that reads the property already sees the new value.
 */
using System;

/// <summary>
/// Sound and music volumes and switches, read from prefs on first use and saved on each change,
/// which raises the matching event.
/// </summary>
public static class UserSettings
{
    public static event Action SoundChanged;
    public static event Action SoundVolumeChanged;
    public static event Action MusicChanged;
    public static event Action MusicVolumeChanged;

    public static float SoundVolume { get; private set; }
    public static bool SoundEnabled { get; private set; }
    public static float MusicVolume { get; private set; }
    public static bool MusicEnabled { get; private set; }

    static UserSettings()
    {
        ReadPrefs();
    }

    /// <summary>
    /// It can also be called to reload all four values, but it raises none of the change events;
    /// missing keys give volume 1 and switches on.
    /// </summary>
    public static void ReadPrefs()
    {
        SoundVolume = PlayerPrefsHelper.GetFloat("SoundVolume", 1f);
        SoundEnabled = PlayerPrefsHelper.GetBool("SoundEnabled", true);
        MusicVolume = PlayerPrefsHelper.GetFloat("MusicVolume", 1f);
        MusicEnabled = PlayerPrefsHelper.GetBool("MusicEnabled", true);
    }

    public static void SetSoundVolume(float value)
    {
        if (SoundVolume == value)
            return;
        SoundVolume = value;
        PlayerPrefsHelper.SetFloat("SoundVolume", value);
        SoundVolumeChanged?.Invoke();
    }

    public static void SetSoundEnabled(bool value)
    {
        if (SoundEnabled == value)
            return;
        SoundEnabled = value;
        PlayerPrefsHelper.SetBool("SoundEnabled", value);
        SoundChanged?.Invoke();
    }

    public static void SetMusicVolume(float value)
    {
        if (MusicVolume == value)
            return;
        MusicVolume = value;
        PlayerPrefsHelper.SetFloat("MusicVolume", value);
        MusicVolumeChanged?.Invoke();
    }

    public static void SetMusicEnabled(bool value)
    {
        if (MusicEnabled == value)
            return;
        MusicEnabled = value;
        PlayerPrefsHelper.SetBool("MusicEnabled", value);
        MusicChanged?.Invoke();
    }
}
