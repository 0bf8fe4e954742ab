using UnityEngine;

/// <summary>
/// Editor helper in segment templates: keeps an element's collider edge lined up with an edge of
/// another collider. Baking runs it a last time and removes it.
/// </summary>
public class WorldBuildingAlignment : EditorBehavior
{
    public ColliderAlignmentTag alignment = new ColliderAlignmentTag();
    public Collider alignToCollider;
    public ColliderAlignmentTag alignToEdge = new ColliderAlignmentTag();

    public override void SetInitialProperties()
    {
    }

    public override void EditorUpdate()
    {
        if (alignToCollider != null)
        {
            transform.AlignWithCollider(alignment.value, alignToCollider, alignToEdge.value);
        }
    }
}
