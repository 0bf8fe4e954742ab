/*
 * Finds the SAWBLADE child at Start, then each frame spins it the negative way about its local x
 * axis at the shared rotationsPerSecond, in scaled time.
 */
using UnityEngine;

public class SawBladeAnimation : MonoBehaviour {
    private Transform sawBlade;

    void Start() {
        sawBlade = transform.FindDeepChild("SAWBLADE");
    }

    void Update () {
        SuperSawBladeAnimationParams parameters = Singleton<GameVariables>.Instance.superSawAnimationParams;
        float angle = -parameters.rotationsPerSecond * Time.deltaTime * 360;
        sawBlade.Rotate(new Vector3(angle, 0f, 0f));
    }
}
