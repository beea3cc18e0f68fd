/*
 * Picks random points inside a triangle formed by three collider centers.
 */
using System;
using UnityEngine;

[Serializable]
public struct TriangleArea
{
    public BoxCollider p1;
    public BoxCollider p2;
    public BoxCollider p3;

    public Vector3 GetRandomPoint()
    {
        float r1 = UnityEngine.Random.Range(0, 1f);
        float r2 = UnityEngine.Random.Range(0, 1f);

        // The weights r1 and (1 − r1)·r2 sum to at most 1, so the point always lies inside the
        // triangle.
        return p1.center
            + r1 * (p2.center - p1.center)
            + (1 - r1) * r2 * (p3.center - p1.center);
    }

    public Vector3 GetRandomPointInRange(Vector3 source, float distance = 10)
    {
        // 近い範囲で動くと速度も遅くなるので
        var next = source;
        // At most ten samples are drawn; if none is far enough, the last sample is returned.
        for (int i = 0; Vector3.Distance(source, next) < distance && i < 10; next = GetRandomPoint(), i++){ }

        return next;
    }
}
