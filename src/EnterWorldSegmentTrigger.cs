using UnityEngine;

/// <summary>
/// Trigger volume over a world segment's bounds. The player crossing into it at the segment's
/// start raises OnEnterWorldSegment with that segment.
/// </summary>
public class EnterWorldSegmentTrigger : MonoBehaviour
{
    public delegate void EnterWorldSegment(WorldSegment segment);
    public static event EnterWorldSegment OnEnterWorldSegment;

    public WorldSegment segment;

    /// <summary>
    /// Adds the trigger to a segment that has none, sized to the segment's bounding collider where
    /// the segment stands now, so call it after the segment has been aligned.
    /// </summary>
    public static void SetUp(WorldSegment segment)
    {
        EnterWorldSegmentTrigger trigger = segment.GetComponentInChildren<EnterWorldSegmentTrigger>();
        if (trigger == null)
        {
            Bounds bounds = segment.GetBoundingCollider().bounds;

            GameObject triggerObject = new GameObject();
            triggerObject.name = "EnterWorldSegmentTrigger";
            triggerObject.transform.SetParent(segment.transform);
            triggerObject.transform.position = bounds.center;

            BoxCollider box = triggerObject.AddComponent<BoxCollider>();
            box.size = new Vector3(bounds.max.x - bounds.min.x, bounds.max.y - bounds.min.y, bounds.max.z - bounds.min.z);
            box.isTrigger = true;

            trigger = triggerObject.AddComponent<EnterWorldSegmentTrigger>();
        }
        trigger.segment = segment;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponentInParent<PlayerController>() == null)
        {
            return;
        }

        if (OnEnterWorldSegment != null)
        {
            OnEnterWorldSegment(segment);
        }
    }
}
