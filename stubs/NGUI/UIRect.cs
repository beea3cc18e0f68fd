// Stand-in for NGUI's UIRect: the base of widgets and panels, with its alpha and its anchor points.
using System;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    // Where one edge is held: a fraction of the target's size plus a pixel offset.
    [Serializable]
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;

        public void Set(float relative, float absolute)
        {
            this.relative = relative;
            this.absolute = Mathf.FloorToInt(absolute + 0.5f);
        }
    }

    public AnchorPoint bottomAnchor = new AnchorPoint();

    public abstract float alpha { get; set; }
}
