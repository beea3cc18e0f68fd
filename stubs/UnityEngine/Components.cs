// Stand-in for the engine components of UnityEngine (Unity engine) the scripts drive: Animation, AudioSource,
// ParticleSystem, colliders and Camera. Nothing is drawn or heard; playing lasts as long as the clip, in game time.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationState
    {
        internal float startTime;
        internal bool playing;

        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
        public float speed { get; set; } = 1f;
        public bool enabled { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }

        public float time
        {
            get { return playing ? (Time.time - startTime) * speed : stoppedTime; }
            set { stoppedTime = value; startTime = speed != 0f ? Time.time - value / speed : Time.time; }
        }
        float stoppedTime;

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 1f; }
            set { time = value * length; }
        }

        internal bool IsRunning
        {
            get
            {
                if (!playing) return false;
                float t = time;
                if (t >= length || t < 0f) { playing = false; enabled = false; stoppedTime = length; return false; }
                return true;
            }
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        internal override void Copied()
        {
            var own = new Dictionary<string, AnimationState>();
            foreach (var s in states) own[s.Key] = new AnimationState { name = s.Value.name, clip = s.Value.clip, speed = s.Value.speed };
            states = own;
        }

        // A blank object's default clip is blank too (length 0), as the clips asked for by name.
        AnimationClip mClip;
        public AnimationClip clip { get { return mClip ?? (owner.isBlank ? mClip = new AnimationClip { name = owner.name } : null); } set { mClip = value; } }
        public bool playAutomatically { get; set; } = true;

        // As the object becomes active, its clip plays if playAutomatically (a blank's clip, of no length, is not played).
        internal void AutoPlay() { if (playAutomatically && mClip != null && mClip.length > 0f && enabled) Play(mClip.name); }

        // The clips are art that is not in the repository; a clip asked for by name is blank (length 0) until one is added.
        public AnimationState this[string name] { get { return State(name); } }

        AnimationState State(string name)
        {
            if (!states.TryGetValue(name, out AnimationState s))
            {
                var c = clip != null && clip.name == name ? clip : new AnimationClip { name = name };
                s = new AnimationState { name = name, clip = c };
                states[name] = s;
            }
            return s;
        }

        public AnimationClip GetClip(string name) { return State(name).clip; }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in states.Values)
                    if (s.IsRunning) return true;
                return false;
            }
        }

        public bool Play() { return clip != null ? Play(clip.name) : Play(""); }

        /// <summary>
        /// Unity returns false and logs an error when no clip of that name exists; here the name
        /// gets a blank clip of length 0, and the call returns true.
        /// </summary>
        public bool Play(string animation)
        {
            foreach (AnimationState other in states.Values) other.playing = false;
            AnimationState s = State(animation);
            s.time = 0f;
            s.playing = true;
            s.enabled = true;
            return true;
        }

        /// <summary>
        /// Unity rewinds stopped states to the start; here each keeps its last time.
        /// </summary>
        public void Stop()
        {
            foreach (AnimationState s in states.Values) { s.playing = false; s.enabled = false; }
        }

        public void Rewind() { foreach (AnimationState s in states.Values) s.time = 0f; }

        public void Rewind(string name) { State(name).time = 0f; }

        public IEnumerator GetEnumerator() { return new List<AnimationState>(states.Values).GetEnumerator(); }
    }

    public sealed class AudioSource : Behaviour
    {
        float startTime;
        bool playing;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }
        public float panStereo { get; set; }
        public bool playOnAwake { get; set; } = true;
        public int priority { get; set; } = 128;
        public bool bypassEffects { get; set; }
        public bool bypassListenerEffects { get; set; }

        public float time
        {
            get { return playing ? Time.time - startTime : 0f; }
            set { startTime = Time.time - value; }
        }

        public bool isPlaying
        {
            get
            {
                if (!playing) return false;
                // Pitch is not applied. At pitch 2 the clip still lasts its full length here,
                // where Unity finishes it in half the time.
                if (!loop && (clip == null || time >= clip.length)) playing = false;
                return playing;
            }
        }

        public void Play() { startTime = Time.time; playing = true; }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }

        // Nothing is heard; a one-shot doesn't touch the source's own clip.
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public sealed class ParticleSystem : Component
    {
        public Color startColor { get; set; } = Color.white;

        // Nothing is drawn.
        public void Play() { }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;
    }

    public enum CollisionFlags
    {
        None = 0,
        Sides = 1,
        Above = 2,
        Below = 4
    }

    // An orthographic camera of orthographicSize half-heights, centred on its transform, filling the screen.
    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 1f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public RenderTexture targetTexture { get; set; }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            var local = new Vector3((position.x * 2f - 1f) * orthographicSize * aspect, (position.y * 2f - 1f) * orthographicSize, position.z);
            return transform.TransformPoint(local);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }
    }
}
