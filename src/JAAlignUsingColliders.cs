using UnityEngine;
using DG.Tweening;

/// <summary>
/// Moves transforms so that an edge of a collider's bounds lands on a coordinate or on another
/// collider's edge. Only the axis of the edge is aligned.
/// </summary>
public static class JAAlignUsingColliders
{
    /// <summary>
    /// Moves the transform to position, shifted on the edge's axis so that the collider's edge (not
    /// the pivot) lands on position. Animated returns the move tween; otherwise it moves at once and
    /// returns null.
    /// </summary>
    public static Tweener AlignToPosition(this Transform transform, ColliderAlignmentTag.Value edge, Vector3 position, Collider collider, bool animated, float duration)
    {
        int axis = Axis(edge);
        float pivotToEdge = AxisValue(transform.position, axis) - EdgeValue(collider.bounds, edge);
        Vector3 target = WithAxisValue(position, axis, AxisValue(position, axis) + pivotToEdge);

        if (animated)
        {
            return DOTween.To(value => transform.position = WithAxisValue(transform.position, axis, value),
                AxisValue(transform.position, axis), AxisValue(target, axis), duration);
        }

        transform.position = target;
        return null;
    }

    /// <summary>
    /// Shifts the transform on the edge's axis so that the edge of its own collider meets the other
    /// collider's edge.
    /// </summary>
    public static void AlignWithCollider(this Transform transform, ColliderAlignmentTag.Value ownEdge, Collider otherCollider, ColliderAlignmentTag.Value otherEdge)
    {
        Collider ownCollider = transform.GetComponent<Collider>();
        int axis = Axis(ownEdge);
        float shift = EdgeValue(otherCollider.bounds, otherEdge) - EdgeValue(ownCollider.bounds, ownEdge);

        Vector3 position = transform.position;
        transform.position = WithAxisValue(position, axis, AxisValue(position, axis) + shift);
    }

    // 0 = x, 1 = y, 2 = z
    static int Axis(ColliderAlignmentTag.Value edge)
    {
        return (int)edge / 3;
    }

    static float EdgeValue(Bounds bounds, ColliderAlignmentTag.Value edge)
    {
        int axis = Axis(edge);
        switch ((int)edge % 3)
        {
            case 0:
                return AxisValue(bounds.min, axis);
            case 1:
                return AxisValue(bounds.center, axis);
            default:
                return AxisValue(bounds.max, axis);
        }
    }

    static float AxisValue(Vector3 vector, int axis)
    {
        switch (axis)
        {
            case 0:
                return vector.x;
            case 1:
                return vector.y;
            default:
                return vector.z;
        }
    }

    static Vector3 WithAxisValue(Vector3 vector, int axis, float value)
    {
        switch (axis)
        {
            case 0:
                vector.x = value;
                break;
            case 1:
                vector.y = value;
                break;
            default:
                vector.z = value;
                break;
        }

        return vector;
    }
}
