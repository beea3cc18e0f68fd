// Stand-in for DOTween (DG.Tweening): tweens, tweeners and sequences. A tween runs its delay, then
// its loops; it captures its start value when it starts, calls OnStart, OnComplete, then is killed
// (OnKill). Tweens inside a sequence are driven by the sequence's clock.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal Ease ease;
        internal bool active = true;
        internal bool isPlaying = true;
        internal bool isSequenced;
        internal bool started;
        internal bool complete;
        // Time since play, delay included.
        internal float time;
        internal TweenCallback onStart, onComplete, onKill;

        internal bool Infinite { get { return loops < 0; } }

        internal float FullDuration { get { return Infinite ? float.PositiveInfinity : delay + duration * loops; } }

        // One frame of a top-level tween.
        internal void Advance(float deltaTime)
        {
            if (!isPlaying) return;
            GotoTime(time + deltaTime);
            if (complete && active) Despawn();
        }

        // Moves the tween to a time (delay included): starts it when the delay is past, applies the
        // value of the loop and place reached, completes it at the end of its last loop.
        internal void GotoTime(float t)
        {
            if (complete) return;
            time = t;
            if (t < delay) return;
            if (!started)
            {
                started = true;
                Startup();
                Call(onStart);
                if (!active || complete) return;
            }
            float local = t - delay;
            bool done = duration <= 0f || (!Infinite && local >= duration * loops);
            int loop;
            float pos;
            if (done)
            {
                loop = Math.Max(loops, 1) - 1;
                pos = duration;
            }
            else
            {
                loop = (int)(local / duration);
                pos = local - loop * duration;
            }
            Apply(loop, pos);
            if (!active) return;
            if (done && !complete)
            {
                complete = true;
                Call(onComplete);
            }
        }

        // A callback that throws is logged and the tween goes on.
        internal static void Call(TweenCallback callback)
        {
            if (callback == null) return;
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal float EasedFraction(float pos)
        {
            return duration <= 0f ? 1f : DOTween.Evaluate(ease, Math.Min(1f, pos / duration));
        }

        // Back to the start of the first loop, keeping the start values captured (a looping sequence
        // replays its tweens this way).
        internal virtual void Rewind()
        {
            time = 0f;
            complete = false;
        }

        internal virtual void Startup() { }

        internal abstract void Apply(int loop, float pos);

        internal void Kill(bool completeFirst)
        {
            if (!active) return;
            if (completeFirst && !Infinite)
            {
                GotoTime(FullDuration);
                if (!active) return;
            }
            Despawn();
        }

        internal virtual void Despawn()
        {
            if (!active) return;
            active = false;
            DOTween.Remove(this);
            Call(onKill);
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener()
        {
            ease = DOTween.defaultEase;
        }
    }

    // A tween of one value between its start (read when it starts, or given by From) and its end.
    public sealed class TweenerCore<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly Func<T, T, float, T> lerp;
        internal T startValue, endValue;
        internal bool hasFromValue;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
        }

        internal void SetFrom(T fromValue, bool setImmediately)
        {
            startValue = fromValue;
            hasFromValue = true;
            if (setImmediately) setter(fromValue);
        }

        internal override void Startup()
        {
            if (!hasFromValue) startValue = getter();
        }

        internal override void Apply(int loop, float pos)
        {
            setter(lerp(startValue, endValue, EasedFraction(pos)));
        }

        internal override void Rewind()
        {
            if (started) setter(startValue);
            base.Rewind();
        }
    }

    // A tween whose value at each eased fraction is worked out by the shortcut that made it
    // (shakes, jumps); its start is captured by the shortcut's own startup.
    internal sealed class PathTweener : Tweener
    {
        readonly Action startup;
        readonly Action<float> apply;

        internal PathTweener(float duration, Action startup, Action<float> apply)
        {
            this.duration = duration;
            this.startup = startup;
            this.apply = apply;
        }

        internal override void Startup() { startup(); }

        internal override void Apply(int loop, float pos) { apply(EasedFraction(pos)); }

        internal override void Rewind()
        {
            if (started) apply(0f);
            base.Rewind();
        }
    }

    // Tweens and callbacks placed on one timeline. Append puts at the end, Join at the place of the
    // last tween, callback or interval added, PrependCallback at the beginning.
    public sealed class Sequence : Tween
    {
        struct Item
        {
            public float at;
            public Tween tween;
            public TweenCallback callback;
        }

        readonly List<Item> items = new List<Item>();
        float lastInsert;
        // Place reached in the current loop, and which loop.
        float prevPos;
        int prevLoop;
        bool loopBegun;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        internal void Insert(float at, Tween tween)
        {
            if (tween == null || tween.isSequenced || !tween.active) return;
            tween.isSequenced = true;
            DOTween.Remove(tween);
            Add(new Item { at = at, tween = tween });
            lastInsert = at;
            duration = Math.Max(duration, at + tween.FullDuration);
        }

        internal void InsertCallback(float at, TweenCallback callback)
        {
            Add(new Item { at = at, callback = callback });
            lastInsert = at;
            duration = Math.Max(duration, at);
        }

        internal void AppendInterval(float interval)
        {
            lastInsert = duration;
            duration += interval;
        }

        internal float End { get { return duration; } }

        internal float LastInsert { get { return lastInsert; } }

        // Items stay ordered by place; at equal places, in the order they were added.
        void Add(Item item)
        {
            int i = items.Count;
            while (i > 0 && items[i - 1].at > item.at) i--;
            items.Insert(i, item);
        }

        internal override void Apply(int loop, float pos)
        {
            float eased = duration <= 0f ? 0f : EasedFraction(pos) * duration;
            if (loop != prevLoop)
            {
                // Play out the rest of the loop left, then replay from the start.
                Forward(prevPos, duration);
                for (int l = prevLoop + 1; l < loop && active; l++)
                {
                    RewindItems();
                    Forward(0f, duration);
                }
                RewindItems();
                prevLoop = loop;
            }
            if (active) Forward(prevPos, eased);
        }

        // Runs the items met between two places of the current loop, in order of place.
        void Forward(float from, float to)
        {
            bool inclusive = !loopBegun;
            loopBegun = true;
            prevPos = to;
            foreach (Item item in items.ToArray())
            {
                if (!active) return;
                if (item.at > to) break;
                if (item.callback != null)
                {
                    if (item.at > from || (inclusive && item.at >= from)) Call(item.callback);
                }
                else if (!item.tween.complete)
                {
                    item.tween.GotoTime(Math.Min(to - item.at, item.tween.FullDuration));
                }
            }
        }

        void RewindItems()
        {
            for (int i = items.Count - 1; i >= 0; i--)
                if (items[i].tween != null) items[i].tween.Rewind();
            prevPos = 0f;
            loopBegun = false;
        }

        internal override void Rewind()
        {
            RewindItems();
            prevLoop = 0;
            base.Rewind();
        }

        internal override void Despawn()
        {
            if (!active) return;
            base.Despawn();
            foreach (Item item in items.ToArray())
                if (item.tween != null) item.tween.Despawn();
        }
    }
}
