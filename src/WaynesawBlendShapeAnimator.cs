using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

/// <summary>
/// The player's face: blend shapes on the normal body's skinned meshes, and on the super saw
/// body's once LoadSuperSaw has run. Each face is one blend shape at full weight with the others at
/// 0; all at 0 is the resting face.
/// </summary>
public class WaynesawBlendShapeAnimator : BlendShapeAnimator {

    // Values are the blend shape indices on the face meshes, so they stay 0-based and contiguous.
    public enum WaynesawFace {
        Angry,
        Happy,
        Scared,
        Surprised,
        Scream,
        Crazy
    }

    public float emotionDuration = 0.3f;
    public float sawFaceDuration = 0.15f;

    private static readonly List<WaynesawFace> superSawFaces = new List<WaynesawFace>() { WaynesawFace.Scream, WaynesawFace.Crazy, WaynesawFace.Angry };

    /// <summary>
    /// Adds the super saw body's face meshes, found even while that body is hidden, to the normal
    /// body's.
    /// </summary>
    public void LoadSuperSaw() {
        PlayerController player = GetComponent<PlayerController>();

        List<SkinnedMeshRenderer> renderers = new List<SkinnedMeshRenderer>(player.normalModeWaynesawGameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true));
        renderers.AddRange(player.superSawModeWaynesawGameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true));

        SetMeshRenderers(renderers.ToArray());
    }

    /// <summary>
    /// While sawing the face holds the angry face; stopping returns it to rest.
    /// </summary>
    public void SetPlaySawAnimation(bool play) {
        if (play) {
            AnimateToFace(WaynesawFace.Angry, sawFaceDuration);
        } else {
            AnimateToRest(sawFaceDuration);
        }
    }

    public void RandomSuperSawFaceAnimation(float duration, Ease ease) {
        AnimateToFace(superSawFaces.PickRandom(), duration).SetEase(ease);
    }

    public void RandomEmotion() {
        AnimateToFace(EnumHelper.GetEnumValues<WaynesawFace>().PickRandom(), emotionDuration);
    }

    private Tweener AnimateToFace(WaynesawFace face, float duration) {
        float[] endWeights = new float[EnumHelper.GetEnumValues<WaynesawFace>().Count];
        endWeights[(int)face] = 100;

        return AnimateWeights(endWeights, duration, null, true);
    }

    private Tweener AnimateToRest(float duration) {
        return AnimateWeights(new float[EnumHelper.GetEnumValues<WaynesawFace>().Count], duration, null, true);
    }
}
