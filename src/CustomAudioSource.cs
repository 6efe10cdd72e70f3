/*
 * Drives the sibling AudioSource from user settings and game menu state. The effective volume is
 * the inspector volume times UserSettings.SoundVolume, and SoundEnabled decides whether the source
 * is enabled. Playback can be delayed, repeated with a random clip each pass, paused while the
 * menu is in Pause or Loss, and resumed when it returns to Play. Start captures the volume and
 * subscribes to the UserSettings events; OnDestroy unsubscribes. Pause records in needToContinue
 * whether anything was playing or scheduled, and Resume only replays in that case.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class CustomAudioSource : MonoBehaviour
{
    public bool ForceSpartialBlend = true;
    public bool MuteOnPause = true;

    public float DelayedStart;

    public bool AutoPlay;

    [Header("Loop")]
    public bool CustomLoop;
    public float LoopInterval;
    public AudioClip[] LoopSounds;

    public bool DestroyOnEnd;

    public bool MuteOnEnd = true;

    private AudioSource source;
    /// <summary>
    /// The base volume captured in Start. The settings multiplier is always applied to this base,
    /// so repeated changes don't compound: 0.8 with SoundVolume 0.5 gives 0.4.
    /// </summary>
    private float preferredVolume;

    // Use this for initialization
    void Start()
    {
        source = GetComponent<AudioSource>();
        if (source)
        {
            preferredVolume = source.volume;
            HandleSoundVolumeChanged();

            if (ForceSpartialBlend)
            {
                source.spatialBlend = 1f;
            }
            Subscribe();
            if(AutoPlay)
            {
                if(DelayedStart > 0f)
                {
                    // Keeps the source silent until the delayed Play_Internal enables it.
                    source.enabled = false;
                    Invoke("Play_Internal", DelayedStart);
                }
                else
                {
                    Play_Internal();
                }
            }
            else
            {
                // Without AutoPlay, the source stays disabled until Play is called.
                source.enabled = false;
            }
        }
        else
        {
            Destroy(this);
        }
    }


    private void OnDestroy()
    {
        Unsubscribe();
    }

    void Subscribe()
    {
        UserSettings.SoundVolumeChanged += HandleSoundVolumeChanged;
        UserSettings.SoundChanged += HandleSoundChanged;
    }

    void HandleSoundVolumeChanged()
    {
        source.volume = preferredVolume * UserSettings.SoundVolume;
    }

    void Unsubscribe()
    {
        UserSettings.SoundChanged -= HandleSoundChanged;
        UserSettings.SoundVolumeChanged -= HandleSoundVolumeChanged;
    }

    /// <summary>
    /// Only toggles enabled and never starts playback itself.
    /// </summary>
    void HandleSoundChanged()
    {
        source.enabled = UserSettings.SoundEnabled;
    }

    /// <summary>
    /// Set when Pause finds the source playing or a loop pass waiting. Resume plays again only in that case.
    /// </summary>
    private bool needToContinue;
    // Update is called once per frame
    void Update()
    {
        // Pause is called every frame while the menu is in Pause or Loss. needToContinue is only
        // OR-ed or set true there, so the repeated calls keep the first result.
        if (NGameMenu.Instance)
        {
            if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Play)
            {
                if (needToContinue)
                    Resume();
            }
            else if (
                (MuteOnPause && NGameMenu.Instance.State == NGameMenu.NGameMenuState.Pause) ||
                (MuteOnEnd && NGameMenu.Instance.State == NGameMenu.NGameMenuState.Loss)
                )
            {
                Pause();
            }
        }

    }

    /// <summary>
    /// Also the target of each loop Invoke, so DelayedStart is added before every pass.
    /// LoopInterval 5 with DelayedStart 1 gives a pass every 6 seconds.
    /// </summary>
    public void Play()
    {
        if(DelayedStart > 0f)
        {
            Invoke("Play_Internal", DelayedStart);
        }
        else
        {
            Play_Internal();
        }
    }

    void Play_Internal()
    {
        if (UserSettings.SoundEnabled)
        {
            // Random.Range with int bounds excludes the upper bound, so any index from 0 to
            // Length-1 can be picked.
            if (CustomLoop && LoopSounds.Length > 0)
            {
                source.clip = LoopSounds[Random.Range(0, LoopSounds.Length)];
            }

            source.enabled = true;
            source.Play();
        }
        else
        {
            source.enabled = false;
        }

        // The next pass is scheduled even when sound is disabled, so the loop keeps running and
        // resumes audibly once sound is enabled.
        if (CustomLoop)
        {
            Invoke("Play", LoopInterval);
        }
        else
        {
            // Removes the object one second after the clip's length.
            if (DestroyOnEnd)
                Destroy(this.gameObject, source.clip.length + 1f);
        }
    }

    public void Stop()
    {
        CancelInvoke("Play");

        // source may be unset if this is called before Start, so it is fetched here.
        if (!source)
            source = GetComponent<AudioSource>();

        source.Stop();

        if (DestroyOnEnd)
            Destroy(this.gameObject);
    }

    public void Pause()
    {
        // A pending loop pass is recorded before it is cancelled, so that Resume can restart the
        // loop.
        needToContinue |= IsInvoking("Play");
        CancelInvoke("Play");

        if (!source)
            source = GetComponent<AudioSource>();

        if (source.isPlaying)
        {
            needToContinue = true;
        }

        source.Pause();
    }

    public void Resume()
    {
        if (!source)
            source = GetComponent<AudioSource>();

        // The flag is cleared first. Play_Internal then schedules the next loop pass again if
        // CustomLoop is set.
        if(needToContinue)
        {
            needToContinue = false;

            Play_Internal();
        }
    }
}
