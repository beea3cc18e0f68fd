// Stand-in for NGUI's tweens: UITweener and TweenPosition, TweenAlpha, TweenScale, TweenRotation and
// TweenColor. An enabled tween runs its delay, then goes from `from` to `to` (or back) over duration
// seconds of real time, one step a frame; at the end it disables itself and calls onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    bool mStarted;
    float mDelayLeft;
    float mFactor;
    // 1 plays forward, -1 in reverse.
    int mDirection = 1;

    void Update()
    {
        float delta = Time.unscaledDeltaTime;
        if (!mStarted)
        {
            // The first frame only starts the clock.
            mStarted = true;
            mDelayLeft = delay;
            return;
        }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= delta;
            if (mDelayLeft > 0f) return;
            delta = -mDelayLeft;
        }
        mFactor += duration > 0f ? mDirection * delta / duration : mDirection;
        bool finished = mDirection > 0 ? mFactor >= 1f : mFactor <= 0f;
        mFactor = Mathf.Clamp01(mFactor);
        Sample(mFactor);
        if (finished)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    // Each time it is enabled again, the delay runs again.
    void OnDisable()
    {
        mStarted = false;
    }

    public void PlayForward() { Play(true); }

    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        mDirection = forward ? 1 : -1;
        enabled = true;
    }

    // Back to the start of the way it plays (`from` forward, `to` in reverse), shown at once.
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDirection > 0 ? 0f : 1f;
        Sample(mFactor);
    }

    protected abstract void Sample(float factor);

    // Gets (or adds) the tween on go and starts it forward from the beginning.
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = NGUITools.Existing<T>(go);
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.mFactor = 0f;
        comp.mDirection = 1;
        comp.duration = duration;
        comp.enabled = true;
        return comp;
    }

    // A tween of no length shows its end at once and stays off.
    protected void EndIfInstant()
    {
        if (duration > 0f) return;
        mFactor = 1f;
        Sample(1f);
        enabled = false;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    public bool worldSpace;

    Vector3 value
    {
        get { return worldSpace ? transform.position : transform.localPosition; }
        set
        {
            if (worldSpace) transform.position = value;
            else transform.localPosition = value;
        }
    }

    protected override void Sample(float factor)
    {
        value = from * (1f - factor) + to * factor;
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = comp.value;
        comp.to = pos;
        comp.EndIfInstant();
        return comp;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIRect mRect;

    // The alpha of the object's widget or panel, else of the first one under it.
    UIRect rect
    {
        get
        {
            if (mRect == null)
            {
                mRect = GetComponent<UIRect>();
                if (mRect == null) mRect = GetComponentInChildren<UIRect>();
            }
            return mRect;
        }
    }

    float value
    {
        get { return rect != null ? rect.alpha : 1f; }
        set { if (rect != null) rect.alpha = value; }
    }

    protected override void Sample(float factor)
    {
        value = Mathf.Lerp(from, to, factor);
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        comp.EndIfInstant();
        return comp;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Sample(float factor)
    {
        transform.localScale = from * (1f - factor) + to * factor;
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = go.transform.localScale;
        comp.to = scale;
        comp.EndIfInstant();
        return comp;
    }
}

// Turns between two sets of Euler angles.
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float factor)
    {
        transform.localRotation = Quaternion.Euler(new Vector3(
            Mathf.Lerp(from.x, to.x, factor),
            Mathf.Lerp(from.y, to.y, factor),
            Mathf.Lerp(from.z, to.z, factor)));
    }

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation comp = Begin<TweenRotation>(go, duration);
        comp.from = go.transform.localEulerAngles;
        comp.to = rot.eulerAngles;
        comp.EndIfInstant();
        return comp;
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    UIWidget mWidget;

    UIWidget widget
    {
        get
        {
            if (mWidget == null) mWidget = GetComponent<UIWidget>();
            return mWidget;
        }
    }

    Color value
    {
        get { return widget != null ? widget.color : Color.white; }
        set { if (widget != null) widget.color = value; }
    }

    protected override void Sample(float factor)
    {
        value = Color.Lerp(from, to, factor);
    }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor comp = Begin<TweenColor>(go, duration);
        comp.from = comp.value;
        comp.to = color;
        comp.EndIfInstant();
        return comp;
    }
}
