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
        public float weight { get; set; } = 1f;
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

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;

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

        public void AddClip(AnimationClip clip, string newName)
        {
            states[newName] = new AnimationState { name = newName, clip = clip };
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

        public bool IsPlaying(string name) { return states.TryGetValue(name, out AnimationState s) && s.IsRunning; }

        public bool Play() { return clip != null ? Play(clip.name) : Play(""); }

        public bool Play(string animation)
        {
            foreach (AnimationState other in states.Values) other.playing = false;
            AnimationState s = State(animation);
            s.time = 0f;
            s.playing = true;
            s.enabled = true;
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState s in states.Values) { s.playing = false; s.enabled = false; }
        }

        public void Stop(string name) { if (states.TryGetValue(name, out AnimationState s)) { s.playing = false; s.enabled = false; } }

        public void Rewind() { foreach (AnimationState s in states.Values) s.time = 0f; }

        public void Rewind(string name) { State(name).time = 0f; }

        public void Sample() { }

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
                if (!loop && (clip == null || time >= clip.length)) playing = false;
                return playing;
            }
        }

        public void Play() { startTime = Time.time; playing = true; }
        public void Play(ulong delay) { Play(); }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
    }

    public sealed class ParticleSystem : Component
    {
        bool playing;

        public Color startColor { get; set; } = Color.white;
        public bool isPlaying { get { return playing; } }

        public void Play() { playing = true; }
        public void Play(bool withChildren) { playing = true; }
        public void Stop() { playing = false; }
        public void Stop(bool withChildren) { playing = false; }
        public void Clear() { }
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
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 1f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public RenderTexture targetTexture { get; set; }
        public int cullingMask { get; set; } = -1;
        public float depth { get; set; }

        public static Camera main
        {
            get
            {
                foreach (Object o in FindObjectsOfType(typeof(Camera)))
                    if (((Camera)o).CompareTag("MainCamera")) return (Camera)o;
                return null;
            }
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            var local = new Vector3((position.x * 2f - 1f) * orthographicSize * aspect, (position.y * 2f - 1f) * orthographicSize, position.z);
            return transform.TransformPoint(local);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            return new Vector3((local.x / (orthographicSize * aspect) + 1f) / 2f, (local.y / orthographicSize + 1f) / 2f, local.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }
}
