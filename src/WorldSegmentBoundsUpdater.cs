using UnityEngine;

/// <summary>
/// Editor helper in segment templates that keeps the segment's bounding collider in step with its
/// contents while the segment is edited. Baking removes it; it does nothing at run time.
/// </summary>
public class WorldSegmentBoundsUpdater : EditorBehavior
{
    public override void SetInitialProperties()
    {
    }
}
