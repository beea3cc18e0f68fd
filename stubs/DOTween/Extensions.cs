// Stand-in for DOTween (DG.Tweening): the chained settings (TweenSettingsExtensions), the controls
// (TweenExtensions) and the Transform shortcuts (ShortcutExtensions).
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Insert(s.End, t);
            return s;
        }

        public static Sequence Join(this Sequence s, Tween t)
        {
            s.Insert(s.LastInsert, t);
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.InsertCallback(s.End, callback);
            return s;
        }

        public static Sequence PrependCallback(this Sequence s, TweenCallback callback)
        {
            s.InsertCallback(0f, callback);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.AppendInterval(interval);
            return s;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onKill = action;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (!t.started) t.delay = delay;
            return t;
        }

        // -1 loops for ever; each loop restarts from the beginning.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            // Values below -1 are kept as they are here; DOTween turns them into -1, infinite.
            if (!t.started) t.loops = loops == 0 ? 1 : loops;
            return t;
        }

        // Starts the tween from the given value instead of the current one (set at once).
        public static TweenerCore<T> From<T>(this TweenerCore<T> t, T fromValue, bool setImmediately = true)
        {
            t.SetFrom(fromValue, setImmediately);
            return t;
        }
    }

    public static class TweenExtensions
    {
        // A tween inside a sequence is ruled by the sequence and can't be killed alone.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.isSequenced) return;
            t.Kill(complete);
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t.active && !t.isSequenced) t.isPlaying = true;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.localPosition, x => target.localPosition = Snap(x, snapping), endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.localPosition.x, x =>
            {
                Vector3 p = target.localPosition;
                p.x = snapping ? (float)Math.Round(x) : x;
                target.localPosition = p;
            }, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                p.y = snapping ? (float)Math.Round(y) : y;
                target.localPosition = p;
            }, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.localScale, x => target.localScale = x, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        // Shakes the local position through vibrato-per-second random points, each turned from the
        // last by 180 degrees give or take up to randomness, fading out, and back to the start.
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            Vector3 origin = Vector3.zero;
            Vector3[] points = null;
            return DOTween.Add(new PathTweener(duration, () =>
            {
                origin = target.localPosition;
                int count = Math.Max(2, (int)(vibrato * duration));
                points = new Vector3[count + 1];
                float angle = UnityEngine.Random.Range(0f, 360f);
                for (int i = 0; i < count; i++)
                {
                    float power = fadeOut ? 1f - (float)i / count : 1f;
                    double rad = angle * Math.PI / 180;
                    points[i] = new Vector3(origin.x + (float)Math.Cos(rad) * strength.x * power,
                        origin.y + (float)Math.Sin(rad) * strength.y * power, origin.z);
                    angle += 180f + UnityEngine.Random.Range(-randomness, randomness);
                }
                points[count] = origin;
            }, f =>
            {
                float s = f * points.Length;
                int i = Math.Min((int)s, points.Length - 1);
                Vector3 a = i == 0 ? origin : points[i - 1];
                target.localPosition = Snap(Vector3.LerpUnclamped(a, points[i], s - i), snapping);
            }));
        }

        // The same shake with one strength on every axis.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            return target.DOShakePosition(duration, new Vector3(strength, strength, strength), vibrato, randomness, snapping, fadeOut);
        }

        // Moves to endValue while making numJumps hops of jumpPower height, all in duration.
        public static Sequence DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            int jumps = Math.Max(1, numJumps);
            Vector3 start = Vector3.zero;
            var hop = DOTween.Add(new PathTweener(duration, () => start = target.localPosition, f =>
            {
                float q = f * jumps;
                q -= Math.Min((int)q, jumps - 1);
                Vector3 p = Vector3.LerpUnclamped(start, endValue, f);
                p.y += jumpPower * 4f * q * (1f - q);
                target.localPosition = Snap(p, snapping);
            }));
            hop.ease = Ease.Linear;
            return DOTween.Sequence().Append(hop);
        }

        static Vector3 Snap(Vector3 v, bool snapping)
        {
            return snapping ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v;
        }
    }
}
