using UnityEngine;

public static class VectorHelper
{
    /// <summary>
    /// Faces along the horizontal part of the motion; no horizontal motion gives the identity.
    /// </summary>
    public static Quaternion RotationInDirectionOfMotion(Vector3 velocity)
    {
        velocity.y = 0;
        if (velocity == Vector3.zero)
        {
            return Quaternion.identity;
        }

        return Quaternion.Euler(new Vector3(0, Mathf.Atan2(velocity.x, velocity.z) * Mathf.Rad2Deg, 0));
    }
}
