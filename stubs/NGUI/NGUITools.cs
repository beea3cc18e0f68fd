// Stand-in for NGUI's NGUITools and NGUIMath: fitting a collider to the widgets under it, resizing a
// widget, and the widget bounds they (and the scroll view) work from.
using UnityEngine;

public static class NGUITools
{
    // Sizes the box collider to the widgets under its object.
    public static void UpdateWidgetCollider(BoxCollider box, bool considerInactive)
    {
        if (box == null) return;
        Vector3 min, max;
        if (!NGUIMath.CalculateRelativeWidgetBounds(box.transform, box.transform, considerInactive, out min, out max)) return;
        box.center = (min + max) * 0.5f;
        box.size = new Vector3(max.x - min.x, max.y - min.y, 0f);
    }

    // The component of that type the object really has (GetComponent on a blank placeholder would add one).
    internal static T Existing<T>(GameObject go)
    {
        T[] found = go.GetComponents<T>();
        return found.Length > 0 ? found[0] : default(T);
    }
}

public static class NGUIMath
{
    // Gives the widget the size (x, y), no smaller than the minimum, keeping the point at pivot in place.
    public static void ResizeWidget(UIWidget w, UIWidget.Pivot pivot, float x, float y, int minWidth, int minHeight)
    {
        if (w == null) return;
        w.Resize(pivot, Mathf.Max(Mathf.RoundToInt(x), minWidth), Mathf.Max(Mathf.RoundToInt(y), minHeight));
    }

    // The box around the enabled widgets under content, in relativeTo's space; false if there are none.
    internal static bool CalculateRelativeWidgetBounds(Transform relativeTo, Transform content, bool considerInactive, out Vector3 min, out Vector3 max)
    {
        min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
        max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
        bool found = false;
        foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>(considerInactive))
        {
            if (!considerInactive && !w.enabled) continue;
            Vector3 lo, hi;
            w.GetLocalCorners(out lo, out hi);
            Transform t = w.transform;
            foreach (Vector3 corner in new[] { lo, new Vector3(lo.x, hi.y), hi, new Vector3(hi.x, lo.y) })
            {
                Vector3 p = relativeTo.InverseTransformPoint(t.TransformPoint(corner));
                min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
                max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
            }
            found = true;
        }
        if (!found) min = max = Vector3.zero;
        return found;
    }
}
