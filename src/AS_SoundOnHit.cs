using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Plays one of its hit sounds, picked at random, through its mixer group.
/// </summary>
public class AS_SoundOnHit : MonoBehaviour
{
    public AudioClip[] Sounds;
    public AudioMixerGroup MG;

    void Start()
    {
        if (Sounds == null || Sounds.Length == 0)
            return;
        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.outputAudioMixerGroup = MG;
        source.PlayOneShot(Sounds[Random.Range(0, Sounds.Length)]);
    }
}
