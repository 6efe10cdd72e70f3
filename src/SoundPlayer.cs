using UnityEngine;

/// <summary>
/// Plays the menu's named sound clips once, scaled by the sound volume, and nothing while sound is
/// off.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundPlayer : MonoBehaviour
{
    public static SoundPlayer Instance;

    public AudioClip[] clips;
    public string clickSound = "click";

    AudioSource source;

    void Awake()
    {
        Instance = this;
        source = GetComponent<AudioSource>();
    }

    public void Play(string name)
    {
        Play(name, 1f);
    }

    public void Play(string name, float volume)
    {
        if (!UserSettings.SoundEnabled)
            return;
        for (int i = 0; i < clips.Length; i++)
        {
            if (clips[i].name == name)
            {
                source.PlayOneShot(clips[i], volume * UserSettings.SoundVolume);
                return;
            }
        }
    }

    public void PlayClick()
    {
        Play(clickSound);
    }
}
