// Stand-in for LeanTween: value tweens of a float, linear over time seconds, advanced once per engine
// frame (EngineLoop.Updating) by the scaled frame time; a tween ends early when its object is destroyed.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    static int lastId;

    internal readonly GameObject target;
    internal readonly Action<float> onUpdate;
    internal readonly float from, to, time;
    internal float passed;

    internal LTDescr(GameObject target, Action<float> onUpdate, float from, float to, float time)
    {
        id = ++lastId;
        this.target = target;
        this.onUpdate = onUpdate;
        this.from = from;
        this.to = to;
        this.time = time;
    }

    public int id { get; private set; }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LeanTween()
    {
        EngineLoop.Updating += () => Update(Time.deltaTime);
    }

    // Calls onUpdate each frame with a value going from `from` to `to` in time seconds.
    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        var d = new LTDescr(gameObject, callOnUpdate, from, to, time);
        tweens.Add(d);
        return d;
    }

    public static bool isTweening(int uniqueId)
    {
        return tweens.Exists(d => d.id == uniqueId);
    }

    static void Update(float deltaTime)
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (d.target == null)
            {
                tweens.Remove(d);
                continue;
            }
            d.passed += deltaTime;
            float ratio = d.time > 0f ? Mathf.Clamp01(d.passed / d.time) : 1f;
            try
            {
                d.onUpdate(d.from + (d.to - d.from) * ratio);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                tweens.Remove(d);
                continue;
            }
            if (ratio >= 1f) tweens.Remove(d);
        }
    }
}
