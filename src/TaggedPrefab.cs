using System;
using UnityEngine;

// Attach to prefabs that need a tag. The tag records information about the asset that can be referenced by the tile manager generated level areas list.
[Serializable]
public class TaggedPrefab: MonoBehaviour
{
    /// <summary>
    /// Its fullStringValue is the name that identifies the prefab.
    /// </summary>
    public NestedTag nestedTag;
}
