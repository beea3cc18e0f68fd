// Stand-in for NGUI's UIProgressBar, UISlider and UIScrollBar: a 0..1 value that calls its onChange
// list (with UIProgressBar.current set) when it changes, and the widgets that show it.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;

    [SerializeField] protected UIWidget mFG;
    [SerializeField] protected UIWidget mBG;
    [SerializeField] protected float mValue = 1f;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    public UIWidget foregroundWidget { get { return mFG; } }

    public UIWidget backgroundWidget { get { return mBG; } }

    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (mValue == v) return;
            mValue = v;
            UIProgressBar previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = previous;
        }
    }

    // The alpha of the bar's widgets; reads the foreground's.
    public float alpha
    {
        get
        {
            if (mFG != null) return mFG.alpha;
            if (mBG != null) return mBG.alpha;
            return 1f;
        }
        set
        {
            if (mFG != null) mFG.alpha = value;
            if (mBG != null) mBG.alpha = value;
        }
    }
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UISlider { }
