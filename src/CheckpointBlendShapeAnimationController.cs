using DG.Tweening;
using UnityEngine;

/// <summary>
/// Plays the checkpoint's cross animation on its skinned meshes when the player crosses it.
/// </summary>
public class CheckpointBlendShapeAnimationController : MonoBehaviour
{
    public float crossAnimationDuration = 0.5f;
    public Ease crossAnimationEase = Ease.OutCubic;

    private BlendShapeAnimator blendShapeAnimator;

    /// <summary>
    /// Tweens the first blend shape of the checkpoint's meshes to full weight.
    /// </summary>
    public void StartCrossAnimation()
    {
        if (blendShapeAnimator == null)
        {
            blendShapeAnimator = gameObject.GetOrAddComponent<BlendShapeAnimator>();
            blendShapeAnimator.SetMeshRenderers(GetComponentsInChildren<SkinnedMeshRenderer>());
        }

        blendShapeAnimator.AnimateWeights(new float[] { 100 }, crossAnimationDuration, null, true).SetEase(crossAnimationEase);
    }
}
