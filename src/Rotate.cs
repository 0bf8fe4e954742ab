/*
 * Spins the transform each frame by rotationalVelocity degrees per second on each Euler axis,
 * using unscaled time by default so it keeps turning while the game is paused.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
    public Vector3 rotationalVelocity = new Vector3(0f, 10f, 0f);
    public bool unscaledTime = true;

    void Update() {
        Vector3 rotation = transform.rotation.eulerAngles;

        float delta = 0.0f;
        if (unscaledTime) {
            delta = Time.unscaledDeltaTime;
        } else {
            delta = Time.deltaTime;
        }
        rotation += (delta * rotationalVelocity);

        transform.rotation = Quaternion.Euler(rotation);
    }
}
