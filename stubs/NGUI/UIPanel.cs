// Stand-in for NGUI's UIPanel and UIRoot. A panel holds its alpha, depth, render order and clip
// region (moved by clipOffset), and knows the widgets under it; UIRoot lists the UI roots.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
    [SerializeField] float mAlpha = 1f;
    [SerializeField] int mDepth;
    [SerializeField] int mSortingOrder;
    [SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
    [SerializeField] Vector2 mClipOffset = Vector2.zero;

    public int startingRenderQueue = 3000;

    // The enabled widgets whose nearest panel this is.
    readonly List<UIWidget> widgets = new List<UIWidget>();

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public int sortingOrder
    {
        get { return mSortingOrder; }
        set { mSortingOrder = value; }
    }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set { mClipOffset = value; }
    }

    // The clip region in the panel's space, offset included: centre x, y, width, height.
    internal Vector4 finalClipRegion
    {
        get { return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w); }
    }

    public Vector2 GetViewSize()
    {
        return new Vector2(mClipRange.z, mClipRange.w);
    }

    internal void AddWidget(UIWidget w)
    {
        if (!widgets.Contains(w)) widgets.Add(w);
    }

    internal void RemoveWidget(UIWidget w)
    {
        widgets.Remove(w);
    }

    // Renders now: each visible widget with a material gets its onRender call.
    public void Refresh()
    {
        foreach (UIWidget w in widgets.ToArray())
        {
            if (w == null || !w.isActiveAndEnabled || w.onRender == null) continue;
            Material mat = w.material;
            if (mat != null) w.onRender(mat);
        }
    }

    void LateUpdate()
    {
        Refresh();
    }
}

public class UIRoot : MonoBehaviour
{
    public static List<UIRoot> list = new List<UIRoot>();

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }
}
