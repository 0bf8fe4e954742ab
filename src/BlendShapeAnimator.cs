using UnityEngine;
using DG.Tweening;

/// <summary>
/// Drives the blend-shape weights (0 to 100) of a set of skinned meshes. Every renderer gets the
/// same weight for the same blend shape index.
/// </summary>
public class BlendShapeAnimator : MonoBehaviour {

    protected SkinnedMeshRenderer[] meshRenderers = new SkinnedMeshRenderer[0];

    // Last weight set for each blend shape index; indices never set count as 0.
    private float[] weights = new float[0];
    private Tweener weightsTweener;

    public void SetMeshRenderers(SkinnedMeshRenderer[] renderers) {
        meshRenderers = renderers;
    }

    protected float GetBlendKeyWeight(int index) {
        return index < weights.Length ? weights[index] : 0;
    }

    public void SetBlendKeyWeight(int index, float weight) {
        if (index >= weights.Length) {
            System.Array.Resize(ref weights, index + 1);
        }
        weights[index] = weight;

        foreach (SkinnedMeshRenderer meshRenderer in meshRenderers) {
            if (meshRenderer != null) {
                meshRenderer.SetBlendShapeWeight(index, weight);
            }
        }
    }

    /// <summary>
    /// Tweens blend shape i to endWeights[i] for every index of the array. With fromCurrentWeights
    /// the tween starts at the weights last set, otherwise at 0. A running weights tween is killed
    /// first, so two tweens never fight over the same weights.
    /// </summary>
    public Tweener AnimateWeights(float[] endWeights, float duration, TweenCallback onComplete, bool fromCurrentWeights) {
        if (weightsTweener != null && weightsTweener.IsActive()) {
            weightsTweener.Kill();
        }

        float[] startWeights = new float[endWeights.Length];
        for (int i = 0; i < endWeights.Length; i++) {
            startWeights[i] = fromCurrentWeights ? GetBlendKeyWeight(i) : 0;
        }

        // The tween runs a progress value from 0 to 1; the ease applies to it, so an overshooting
        // ease also overshoots the weights.
        weightsTweener = DOTween.To(progress => {
            for (int i = 0; i < endWeights.Length; i++) {
                SetBlendKeyWeight(i, startWeights[i] + (endWeights[i] - startWeights[i]) * progress);
            }
        }, 0f, 1f, duration);

        if (onComplete != null) {
            weightsTweener.OnComplete(onComplete);
        }

        return weightsTweener;
    }

    protected virtual void OnDestroy() {
        if (weightsTweener != null) {
            weightsTweener.Kill();
            weightsTweener = null;
        }
    }
}
