// Stand-in for Unity's audio, animation, collider and renderer components and Color. It plays no
// sound and draws nothing: a clip played is recorded, an animation's state only set.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public AudioClip clip;
        public List<AudioClip> played = new List<AudioClip>();

        public void Play() { played.Add(clip); }
        /// <summary>
        /// Stop has an empty body here, so nothing is removed from played, whereas Unity's
        /// AudioSource.Stop halts playback.
        /// </summary>
        public void Stop() { }
        public void PlayOneShot(AudioClip clip) { played.Add(clip); }
    }

    public class AnimationState
    {
        public float speed = 1;
        public float time;
        public float length;
    }

    public class Animation : Behaviour
    {
        public Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public bool isPlaying;

        public AnimationState this[string name] { get { return states[name]; } }

        public void Play() { isPlaying = true; }
    }

    public class Collider : Component
    {
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }

        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color green { get { return new Color(0, 1, 0); } }

        public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
    }
}
