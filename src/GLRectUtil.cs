using UnityEngine;


/// <summary>
/// Static utility class for 'Rect'.
/// </summary>
public static class GLRectUtil
{
    /// <summary>
    /// Zero rect.
    /// </summary>
    public static readonly Rect zero = new Rect(0, 0, 0, 0);
    
    /// <summary>
    /// Gets the intersecting rect between lhs and rhs.
    /// </summary>
    /// <param name="lhs">The lhs.</param>
    /// <param name="rhs">The rhs.</param>
    /// <returns>The 'Rect' that is intersection of lhs and rhs.</returns>
    public static Rect Intersect(Rect lhs, Rect rhs)
    {
        // The result is not checked; disjoint inputs give a negative width or height, so test with
        // IsPositiveSize or IsIntersectsWith.
        Rect tIntersection = zero;
        tIntersection.x = Mathf.Max(lhs.x, rhs.x);
        tIntersection.y = Mathf.Max(lhs.y, rhs.y);
        tIntersection.xMax = Mathf.Min(lhs.xMax, rhs.xMax);
        tIntersection.yMax = Mathf.Min(lhs.yMax, rhs.yMax);
        return tIntersection;
    }

    /// <summary>
    /// Is the rect intersects with another?
    /// </summary>
    /// <param name="lhs">The lhs.</param>
    /// <param name="rhs">The rhs.</param>
    /// <returns>True if intersecting, otherwise false.</returns>
    public static bool IsIntersectsWith(Rect lhs, Rect rhs)
    {
        // The comparisons are strict, so rects that only share an edge do not count as
        // intersecting.
        return ((lhs.xMin < rhs.xMax) &&
                (lhs.xMax > rhs.xMin) &&
                (lhs.yMin < rhs.yMax) &&
                (lhs.yMax > rhs.yMin));
    }

    /// <summary>
    /// Is the rect value has non-zero size?
    /// </summary>
    /// <param name="tValue">The rect value.</param>
    /// <returns>True if it has non-zero size, otherwise false.</returns>
    public static bool IsPositiveSize(Rect tValue)
    {
        return ((tValue.width > 0) && (tValue.height > 0));
    }

    /// <summary>
    /// Gets the union rect between lhs and rhs.
    /// </summary>
    /// <param name="lhs">The lhs.</param>
    /// <param name="rhs">The rhs.</param>
    /// <returns>The 'Rect' that is union of lhs and rhs.</returns>
    public static Rect Union(Rect lhs, Rect rhs)
    {
        // This is the bounding box; for (0,0,1,1) and (2,2,1,1) it gives (0,0,3,3), including the
        // gap between them.
        Rect tUnion = zero;
        tUnion.x = Mathf.Min(lhs.x, rhs.x);
        tUnion.y = Mathf.Min(lhs.y, rhs.y);
        tUnion.xMax = Mathf.Max(lhs.xMax, rhs.xMax);
        tUnion.yMax = Mathf.Max(lhs.yMax, rhs.yMax);
        return tUnion;
    }
}
