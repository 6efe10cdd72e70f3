/*
 * Plays one music clip on the required AudioSource, fading it in at start and out near the clip's
 * end through an AudioFader component that it adds. It follows the user's music on/off and volume
 * settings and the game menu's pause, resume and end events, subscribing in Start and
 * unsubscribing in OnDestroy. Pausing records a playback position in wait_time and sets Wait;
 * resuming seeks back to that position. When the source stops while Wait is false, it notifies
 * MusicPlayer and destroys its own GameObject.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class CustomMusicSource : MonoBehaviour {
    public AudioClip Clip;

    /* Settings */
    public bool Fade = true;
    public bool DestroyOnEnd = true;
    public bool DebugMode = false;

    public float MaxVolume = 1f;
    public float FadeTime = 1.5f;

    public bool Wait = false;

    AudioSource s;
    /// <summary>
    /// At most one fader exists at a time, because SetFader removes the previous one before adding
    /// another.
    /// </summary>
    AudioFader fader;

    /// <summary>
    /// Position to seek to on resume. A fading pause at 40s with FadeTime 1.5 stores 41.5, where
    /// the fade-out ends.
    /// </summary>
    float wait_time = 0;
    /// <summary>
    /// Set only by Stop, after which Pause, Resume and ForceResume return without doing anything.
    /// </summary>
    bool stop = false;

    void Start() {
        SetSource();
        // The fade-in ends at the music setting's volume.
        if (MusicPlayer.Instance) {
            HandleMusicVolumeChanged();
        }
        SetStartFade();

        UserSettings.MusicChanged += HandleMusicChanged;
        UserSettings.MusicVolumeChanged += HandleMusicVolumeChanged;
        NGameMenu.PauseEvent += HandlePauseEvent;
        NGameMenu.ResumeEvent += HandleResumeEvent;
        NGameMenu.EndEvent += HandleEndEvent;

        if (MusicPlayer.Instance) {
            // With music disabled the fade-in is dropped and Wait marks the track as paused, so
            // enabling music later calls ForceResume.
            if (!UserSettings.MusicEnabled) {
                if (fader) {
                    Destroy(fader);
                }
                s.volume = 0;
                Wait = true;
            }
            HandleMusicVolumeChanged();
        }

        s.Play();
    }

    void HandleMusicVolumeChanged() {
        s.volume = MaxVolume = UserSettings.MusicVolume * MusicPlayer.Instance.Volume;
    }

    void OnDestroy() {
        if (DebugMode) {
            CDebug.Log("CMS " + gameObject.name + ": OnDestroy");
        }
        UserSettings.MusicChanged -= HandleMusicChanged;
        UserSettings.MusicVolumeChanged -= HandleMusicVolumeChanged;
        NGameMenu.PauseEvent -= HandlePauseEvent;
        NGameMenu.ResumeEvent -= HandleResumeEvent;
        NGameMenu.EndEvent -= HandleEndEvent;
    }

    void HandlePauseEvent() {
        if (DebugMode) {
            CDebug.Log("CMS " + gameObject.name + ": PauseEvent");
        }

        // Tracks that are already waiting are skipped, so a second pause does not overwrite
        // wait_time.
        if (NGameMenu.Instance != null && NGameMenu.Instance.State == NGameMenu.NGameMenuState.Pause) {
            if (!Wait) {
                Pause();
            }
        }
    }

    void HandleResumeEvent() {
        if (DebugMode) {
            CDebug.Log("CMS " + gameObject.name + ": ResumeEvent");
        }

        if (NGameMenu.Instance != null) {
            if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Play) {
                // The volume is refreshed before resuming so the fade-in ends at the current
                // setting.
                s.volume = MaxVolume = UserSettings.MusicVolume * MusicPlayer.Instance.Volume;
                if (Wait) {
                    Resume();
                }
            }
        } else {
            Resume();
        }
    }

    void HandleEndEvent() {
        if (DebugMode) {
            CDebug.Log("CMS " + gameObject.name + ": EndEvent");
        }

        if (NGameMenu.Instance != null) {
            Stop();
        }
    }

    void HandleMusicChanged() {
        if (DebugMode) {
            CDebug.Log("CMS " + gameObject.name + ": MusicChangeEvent");
        }
        if (UserSettings.MusicEnabled) {
            if (Wait) {
                // Resumes at full volume with no fade.
                ForceResume();
            }
        } else {
            if (!Wait) {
                Pause();
            }
        }
    }

    void SetSource() {
        s = GetComponent<AudioSource>();
        s.clip = Clip;
        if (s != null) {
            s.spatialBlend = 0;
        }
    }

    void SetStartFade() {
        if (DebugMode) {
            CDebug.Log("CMS " + gameObject.name + ": Start Fade " + gameObject.name);
        }
        if (Fade) {
            SetFader(0, MaxVolume);
        } else {
            s.volume = MaxVolume;
        }
    }

    void Update() {
        if (!fader) {
            //check if we need to start the fade out
            if (s.time > Clip.length - (Fade ? FadeTime : 0)) {
                SetEndFade();
            }
        }

        // A stopped source while not waiting counts as the end of the track.
        if (!s.isPlaying && !Wait) {
            if (DebugMode) {
                CDebug.Log("CMS " + gameObject.name + ": End play " + gameObject.name);
            }
            if (MusicPlayer.Instance) {
                MusicPlayer.Instance.OnTrackEnd(this);
            }
            Destroy(gameObject);
        }

        if (NMenu.Instance) {
            // While an NMenu instance exists, the volume is re-read every frame.
            s.volume = MaxVolume = UserSettings.MusicVolume * MusicPlayer.Instance.Volume;
        }
    }

    void SetEndFade() {
        if (DebugMode) {
            CDebug.Log("CMS " + gameObject.name + ": End Fade " + gameObject.name);
        }
        if (Fade) {
            SetFader(s.volume, 0, true);
        } else {
            s.volume = 0;
            s.Stop();
        }
    }

    void SetFader(float from, float to, bool stop = false) {
        if (fader) {
            // The old fader is removed at once rather than at the end of the frame, so two faders
            // never drive the source.
            DestroyImmediate(fader);
        }
        // Equal endpoints need no fader. A stop request still stops playback, for example an end
        // fade that starts at volume 0.
        if (from == to) {
            if (stop) {
                s.Stop();
            }
            return;
        }
        if (DebugMode) {
            CDebug.Log("CMS " + gameObject.name + ": Start fade from " + from + " to " + to + " stop = " + stop.ToString());
        }
        fader = gameObject.AddComponent<AudioFader>();
        fader.From = from;
        fader.To = to;
        fader.FadeTime = FadeTime;
        fader.StopOnEnd = stop;
    }

    void Pause() {
        if (stop) {
            return;
        }
        if (DebugMode) {
            CDebug.Log("CMS " + gameObject.name + ": Pause " + gameObject.name);
        }
        if (Fade) {
            SetFader(s.volume, 0);
            wait_time = s.time + FadeTime;
        } else {
            s.volume = 0;
            wait_time = s.time;
        }
        Wait = true;
    }

    void Resume() {
        if (stop) {
            return;
        }
        if (DebugMode) {
            CDebug.Log("CMS " + gameObject.name + ": Resume " + gameObject.name);
        }
        if (Fade) {
            SetFader(0, MaxVolume);
        } else {
            s.volume = MaxVolume;
        }
        // Seeks to where the pause fade ended, skipping what played silently.
        s.time = wait_time;
        Wait = false;
    }

    void ForceResume() {
        if (stop) {
            return;
        }
        if (DebugMode) {
            CDebug.Log("CMS " + gameObject.name + ": ForceResume " + gameObject.name);
        }
        s.volume = MaxVolume;
        s.time = wait_time;
        Wait = false;
    }

    public void Stop() {
        // Clearing Wait lets Update destroy the object once the end fade stops the source.
        Wait = false;
        stop = true;
        if (DebugMode) {
            CDebug.Log("CMS " + gameObject.name + ": Stop");
        }
        SetEndFade();
    }
}
