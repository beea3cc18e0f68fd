// Stand-in for NGUI's UIScrollView and UIDragScrollView. The scroll view moves its content (the
// widgets under it) through its panel's clip region: the object moves one way and the panel's
// clipOffset the other. The drag amount runs 0..1 from the content's top (left) edge to its bottom
// (right) edge, on each axis where the content is bigger than the view; the vertical scroll bar
// shows it and moves the view when changed.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    // A wheel step of 1 scrolls this part of the view.
    const float scrollWheelFactor = 0.25f;
    // The part of the momentum kept from one frame to the next once released.
    const float momentumKept = 0.9f;

    public UIProgressBar verticalScrollBar;
    public Vector3 currentMomentum = Vector3.zero;

    UIPanel mPanel;
    bool mPressed;
    bool mDragStarted;
    bool mIgnoreCallbacks;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null) mPanel = GetComponent<UIPanel>();
            return mPanel;
        }
    }

    public bool isDragging { get { return mPressed && mDragStarted; } }

    public bool shouldMoveVertically
    {
        get
        {
            Vector3 min, max;
            Vector4 clip;
            return GetRegions(out min, out max, out clip) && max.y - min.y > clip.w;
        }
    }

    void Start()
    {
        if (verticalScrollBar != null) EventDelegate.Add(verticalScrollBar.onChange, OnScrollBar);
        UpdateScrollbars(true);
    }

    void LateUpdate()
    {
        if (mPressed || currentMomentum == Vector3.zero) return;
        // Released content glides on, slowing down, and stays within its bounds.
        MoveRelative(currentMomentum);
        currentMomentum *= momentumKept;
        if (currentMomentum.sqrMagnitude < 0.01f) currentMomentum = Vector3.zero;
        if (RestrictWithinBounds(true)) currentMomentum = Vector3.zero;
        UpdateScrollbars(false);
    }

    // The content's box and the clip region (centre x, y, width, height), both in this object's space.
    bool GetRegions(out Vector3 min, out Vector3 max, out Vector4 clip)
    {
        clip = panel != null ? panel.finalClipRegion : Vector4.zero;
        return NGUIMath.CalculateRelativeWidgetBounds(transform, transform, false, out min, out max) && panel != null;
    }

    // Moves the content by rel while the clip region stays where it is on screen.
    void MoveRelative(Vector3 rel)
    {
        transform.localPosition += new Vector3(rel.x, rel.y, 0f);
        if (panel != null) panel.clipOffset -= new Vector2(rel.x, rel.y);
    }

    void GetDragAmount(out float x, out float y)
    {
        x = y = 0f;
        Vector3 min, max;
        Vector4 clip;
        if (!GetRegions(out min, out max, out clip)) return;
        float spareX = max.x - min.x - clip.z, spareY = max.y - min.y - clip.w;
        if (spareX > 0f) x = Mathf.Clamp01((clip.x - clip.z * 0.5f - min.x) / spareX);
        if (spareY > 0f) y = Mathf.Clamp01((max.y - (clip.y + clip.w * 0.5f)) / spareY);
    }

    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        Vector3 min, max;
        Vector4 clip;
        if (!GetRegions(out min, out max, out clip)) return;
        float spareX = max.x - min.x - clip.z, spareY = max.y - min.y - clip.w;
        Vector3 rel = Vector3.zero;
        if (spareX > 0f) rel.x = (clip.x - clip.z * 0.5f) - (min.x + spareX * x);
        if (spareY > 0f) rel.y = (clip.y + clip.w * 0.5f) - (max.y - spareY * y);
        MoveRelative(rel);
        if (updateScrollbars) UpdateScrollbars(false);
    }

    public void ResetPosition()
    {
        currentMomentum = Vector3.zero;
        SetDragAmount(0f, 0f, true);
    }

    // Moves the view back inside the content (or the content back inside a bigger view); true if it moved.
    public bool RestrictWithinBounds(bool instant)
    {
        Vector3 min, max;
        Vector4 clip;
        if (!GetRegions(out min, out max, out clip)) return false;
        Vector3 rel = new Vector3(
            Constrain(min.x, max.x, clip.x - clip.z * 0.5f, clip.x + clip.z * 0.5f),
            Constrain(min.y, max.y, clip.y - clip.w * 0.5f, clip.y + clip.w * 0.5f), 0f);
        if (rel == Vector3.zero) return false;
        MoveRelative(rel);
        currentMomentum = Vector3.zero;
        UpdateScrollbars(false);
        return true;
    }

    // How far the view must move the content along one axis: a bigger content covers the view
    // (from its start edge), a smaller one stays inside it.
    static float Constrain(float contentMin, float contentMax, float viewMin, float viewMax)
    {
        bool bigger = contentMax - contentMin > viewMax - viewMin;
        if (bigger)
        {
            if (contentMin > viewMin) return viewMin - contentMin;
            if (contentMax < viewMax) return viewMax - contentMax;
            return 0f;
        }
        if (contentMin < viewMin) return viewMin - contentMin;
        if (contentMax > viewMax) return viewMax - contentMax;
        return 0f;
    }

    public void UpdateScrollbars()
    {
        UpdateScrollbars(true);
    }

    // Shows the drag amount on the vertical scroll bar (without moving the view back).
    public void UpdateScrollbars(bool recalculateBounds)
    {
        if (verticalScrollBar == null) return;
        float x, y;
        GetDragAmount(out x, out y);
        mIgnoreCallbacks = true;
        verticalScrollBar.value = y;
        mIgnoreCallbacks = false;
    }

    // Moves the view to where the vertical scroll bar says.
    public void UpdatePosition()
    {
        float x, y;
        GetDragAmount(out x, out y);
        if (verticalScrollBar != null) y = verticalScrollBar.value;
        SetDragAmount(x, y, false);
    }

    void OnScrollBar()
    {
        if (!mIgnoreCallbacks) UpdatePosition();
    }

    // A mouse wheel step: positive scrolls up.
    public void Scroll(float delta)
    {
        if (!enabled || !shouldMoveVertically) return;
        MoveRelative(new Vector3(0f, -delta * scrollWheelFactor * panel.finalClipRegion.w, 0f));
        RestrictWithinBounds(true);
        UpdateScrollbars(false);
    }

    internal void Press(bool pressed)
    {
        mPressed = pressed;
        if (pressed)
        {
            currentMomentum = Vector3.zero;
            return;
        }
        mDragStarted = false;
        RestrictWithinBounds(false);
    }

    // Drags the content by delta on the axes it can move along.
    internal void Drag(Vector2 delta)
    {
        if (!mPressed) return;
        mDragStarted = true;
        Vector3 min, max;
        Vector4 clip;
        if (!GetRegions(out min, out max, out clip)) return;
        Vector3 rel = new Vector3(max.x - min.x > clip.z ? delta.x : 0f, max.y - min.y > clip.w ? delta.y : 0f, 0f);
        MoveRelative(rel);
        currentMomentum = rel;
        UpdateScrollbars(false);
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    UIScrollView target
    {
        get { return scrollView != null ? scrollView : GetComponentInParent<UIScrollView>(); }
    }

    void OnPress(bool pressed)
    {
        if (target != null) target.Press(pressed);
    }

    void OnDrag(Vector2 delta)
    {
        if (target != null) target.Drag(delta);
    }
}
