// Stand-in for DOTween (DG.Tweening): the DOTween entry points, the eases, and the update that
// advances every playing tween once per engine frame (EngineLoop.Updating), by the scaled frame time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease
    {
        Linear,
        InSine,
        OutSine,
        InOutSine,
        InQuad,
        OutQuad,
        InOutQuad,
        InCubic,
        OutCubic,
        InOutCubic,
        OutQuart,
        InQuint,
        OutQuint,
        InOutExpo,
        OutCirc,
        OutBounce,
        Flash,
    }

    public static class DOTween
    {
        // Tweens start with this ease; sequences are linear.
        internal const Ease defaultEase = Ease.OutQuad;
        // Flash eases flash this many times (rounded) over the tween.
        internal const float defaultEaseOvershoot = 1.70158f;

        static readonly List<Tween> playing = new List<Tween>();

        static DOTween()
        {
            EngineLoop.Updating += () => Update(Time.deltaTime);
        }

        public static TweenerCore<float> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new TweenerCore<float>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t));
        }

        public static TweenerCore<int> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Add(new TweenerCore<int>(getter, setter, endValue, duration, (a, b, t) => (int)Math.Round(a + (b - a) * t)));
        }

        public static TweenerCore<Vector3> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Add(new TweenerCore<Vector3>(getter, setter, endValue, duration, Vector3.LerpUnclamped));
        }

        public static TweenerCore<Color> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Add(new TweenerCore<Color>(getter, setter, endValue, duration,
                (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t)));
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            playing.Add(tween);
            return tween;
        }

        // A tween leaves the update list when a sequence takes it in or when it is killed.
        internal static void Remove(Tween tween)
        {
            playing.Remove(tween);
        }

        // Advances every playing top-level tween by one frame, in the order they were made.
        internal static void Update(float deltaTime)
        {
            foreach (Tween t in playing.ToArray())
            {
                if (!t.active || t.isSequenced) continue;
                try
                {
                    t.Advance(deltaTime);
                }
                catch (Exception e)
                {
                    // A tween whose getter or setter fails is dropped; the others go on.
                    Debug.LogException(e);
                    t.Despawn();
                }
            }
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return -t * (t - 2f);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: { float u = t - 1f; return u * u * u + 1f; }
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : (t - 1f) * (2f * t - 2f) * (2f * t - 2f) + 1f;
                case Ease.OutQuart: { float u = t - 1f; return 1f - u * u * u * u; }
                case Ease.InQuint: return t * t * t * t * t;
                case Ease.OutQuint: { float u = t - 1f; return u * u * u * u * u + 1f; }
                case Ease.InOutExpo:
                    if (t <= 0f) return 0f;
                    if (t >= 1f) return 1f;
                    return t < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * t - 10) : 1f - 0.5f * (float)Math.Pow(2, -20 * t + 10);
                case Ease.OutCirc: { float u = t - 1f; return (float)Math.Sqrt(1f - u * u); }
                case Ease.OutBounce:
                    if (t < 1f / 2.75f) return 7.5625f * t * t;
                    if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
                case Ease.Flash:
                {
                    // Goes to the end and back in turns, the same number of times, and ends at the end.
                    int flashes = Math.Max(1, (int)Math.Round(defaultEaseOvershoot));
                    float s = t * (2 * flashes - 1);
                    int k = Math.Min((int)s, 2 * flashes - 2);
                    float f = s - k;
                    return k % 2 == 0 ? f : 1f - f;
                }
                default: return t;
            }
        }
    }
}
