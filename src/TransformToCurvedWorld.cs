/*
 * Takes the object's starting position as its flat world position and, every frame, places it at
 * the point the curved-world controller maps that position to.
 */
using UnityEngine;

public class TransformToCurvedWorld : MonoBehaviour
{
    public Vector3 worldPosition;

    void Start()
    {
        worldPosition = transform.position;
    }

    void Update()
    {
        // Writing transform.position from elsewhere is overwritten here; change worldPosition to
        // move the object.
        transform.position = CameraController.Main().CurvedWorldController().TransformPoint(worldPosition);
    }
}
