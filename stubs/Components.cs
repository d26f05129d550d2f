// Stand-in for the Unity engine's Camera, Animator, Canvas, CanvasGroup, UI.Image and audio
// (AudioSource, AudioClip, AudioMixer, AudioMixerGroup): they keep their state for the host to
// read; nothing is drawn or heard. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// The first active camera.
        /// </summary>
        public static Camera main => Engine.Components<Camera>().Find(c => c.enabled);
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
        private readonly HashSet<string> _triggers = new HashSet<string>();

        public void SetFloat(string name, float value) => _floats[name] = value;

        public float GetFloat(string name) => _floats.TryGetValue(name, out var value) ? value : 0;

        public void SetTrigger(string name) => _triggers.Add(name);

        /// <summary>
        /// A trigger that was set reads true, as Unity reads a trigger parameter.
        /// </summary>
        public bool GetBool(string name) => _triggers.Contains(name);
    }

    public class Canvas : Behaviour
    {
    }

    public class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>
    /// Plays until Stop, or for the clip's length when it does not loop.
    /// </summary>
    public class AudioSource : Behaviour
    {
        private bool _playing;
        private float _startTime;
        private float _oneShotEnd = -1;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float pitch { get; set; } = 1;
        public float volume { get; set; } = 1;
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }
        public bool isPlaying
            => _playing && clip != null && (loop || Time.time < _startTime + clip.length) || Time.time < _oneShotEnd;

        public void Play()
        {
            _playing = true;
            _startTime = Time.time;
        }

        /// <summary>
        /// Plays over whatever the source plays, without changing its clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => _oneShotEnd = Time.time + clip.length;

        public void Stop() => _playing = false;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color { get; set; } = new Color(1, 1, 1);
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }

    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> _values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            _values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => _values.TryGetValue(name, out value);
    }
}
