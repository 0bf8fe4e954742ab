/*
 * Marks one world segment with a tag, environment tags and a sequence index, and caches the
 * Collider on its own GameObject when Unity runs Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class WorldSegment : MonoBehaviour
{
    public WorldSegmentTag worldSegmentTag;
    public List<WorldSegmentEnvironmentTag> environments;

    Collider boundingCollider;
    [HideInInspector]
    public int sequenceIDX;
    void OnEnable()
    {
    }

    void Awake()
    {
        boundingCollider = GetComponent<Collider>();
    }

    public Collider GetBoundingCollider()
    {
        return boundingCollider;
    }

    public WorldSegmentTag.Value GetSegmentTag()
    {   
        // Creates a default tag when none is assigned, so reading the value works.
        if(worldSegmentTag == null)
        {
            worldSegmentTag = new WorldSegmentTag();
        }
        return worldSegmentTag.value;
    }
    public bool IsCheckpoint()
    {
        // Only the WooodsCheckpoint1 value counts as a checkpoint.
        return worldSegmentTag.value == WorldSegmentTag.Value.WooodsCheckpoint1 ;
    }

}
