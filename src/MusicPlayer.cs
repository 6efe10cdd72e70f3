using UnityEngine;

/// <summary>
/// Plays its tracks one after another, each through a CustomMusicSource that reports its end.
/// </summary>
public class MusicPlayer : MonoBehaviour
{
    public static MusicPlayer Instance;

    public AudioClip[] tracks;
    public float Volume = 1f;
    int current = -1;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        PlayNext();
    }

    public void OnTrackEnd(CustomMusicSource source)
    {
        PlayNext();
    }

    void PlayNext()
    {
        if (tracks.Length == 0)
            return;
        current = (current + 1) % tracks.Length;
        GameObject track = new GameObject(tracks[current].name);
        track.transform.SetParent(transform);
        CustomMusicSource source = track.AddComponent<CustomMusicSource>();
        source.Clip = tracks[current];
    }
}
