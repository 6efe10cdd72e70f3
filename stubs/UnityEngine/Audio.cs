// Stand-in for the Unity engine's audio: silent clips of a set length, AudioSource playback time, and the AudioMixer's stored floats; each sound started is logged as `sound NAME volume V`.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { m_Name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour, IFrameUpdate
    {
        float m_Volume = 1f;
        bool m_Playing, m_Paused;
        public AudioClip clip;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public float spatialBlend;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        public float time;

        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public bool isPlaying => m_Playing && !m_Paused;

        void OnEnable() { if (playOnAwake && clip != null && !m_Playing) Play(); }

        static void Log(AudioClip c, float v) =>
            Engine.Write("sound " + c.name + " volume " + v.ToString("0.##", CultureInfo.InvariantCulture));

        public void Play()
        {
            if (!isActiveAndEnabled || clip == null) return;
            m_Playing = true; m_Paused = false; time = 0f;
            Log(clip, volume);
        }
        public void Stop() { m_Playing = false; m_Paused = false; time = 0f; }
        public void Pause() { if (m_Playing) m_Paused = true; }
        public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1f);
        public void PlayOneShot(AudioClip c, float volumeScale)
        {
            if (!isActiveAndEnabled || c == null) return;
            Log(c, volume * volumeScale);
        }

        void IFrameUpdate.FrameUpdate()
        {
            if (!isPlaying || clip == null) return;
            time += Time.unscaledDeltaTime * System.Math.Abs(pitch);
            if (time < clip.length) return;
            if (loop && clip.length > 0f) time %= clip.length;
            else Stop();
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> m_Values = new Dictionary<string, float>();
        /// <summary>
        /// Every name is stored and true returned in this stub, whereas Unity's SetFloat changes
        /// only exposed mixer parameters and returns false for any other name.
        /// </summary>
        public bool SetFloat(string name, float value) { m_Values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => m_Values.TryGetValue(name, out value);
    }

    public class AudioMixerGroup : Object { }
}
