// Stand-in for Unity's art and sound: blank Sprite and AudioClip placeholders, an AudioSource that only
// keeps its state, an Animator that keeps its parameters, a ParticleSystem that plays or pauses.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public float length { get; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        bool playing, paused;
        float startedAt;

        public bool isPlaying
        {
            get { return playing && !paused && (clip == null || Time.realtimeSinceStartup - startedAt < clip.length); }
        }

        public void Play() { playing = true; paused = false; startedAt = Time.realtimeSinceStartup; }
        public void Pause() { paused = true; }
        public void UnPause() { paused = false; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetTrigger(string name) { parameters[name] = true; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; } = true;
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
    }

    public class AnimationCurve { }
}
