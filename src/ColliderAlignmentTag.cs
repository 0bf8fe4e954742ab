/// <summary>
/// An edge of a collider's bounds on one axis, used to line colliders up with each other.
/// </summary>
[System.Serializable]
public class ColliderAlignmentTag : SerializableEnum<ColliderAlignmentTag.Value> {
    public enum Value { xMin=0, xCenter=1, xMax=2, yMin=3, yCenter=4, yMax=5, zMin=6, zCenter=7, zMax=8 }
}
