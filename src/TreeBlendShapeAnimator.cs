/*
 * Sways a tree's skinned mesh by tweening its two blow blend shapes between 0 and 100 in an
 * endless cycle. Awake adds a BlendShapeAnimator to the same object and points it at the first
 * SkinnedMeshRenderer found in the children. Unless homeScreenEnvironmentTrees is set, a coroutine
 * polls how far ahead of the player the tree is and starts the cycle once it is close. Each
 * finished tween's OnComplete calls StartWindAnimation again, which moves blowDirection one state
 * on and tweens toward new target weights. OnDisable stops the polling, and OnEnable restarts it
 * once Start has run.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;

public class TreeBlendShapeAnimator : MonoBehaviour {
    public float treeAnimationDuration = 1.5f;
    public float startAtDistance = 30;
    public bool shouldCheckDistance = true;

    private BlendShapeAnimator blendShapeAnimator;
    private SkinnedMeshRenderer baseRenderer;

    public enum TreeBlendShape {
        BlowRight,
        BlowLeft
    }

    public enum TreeBlowDirection {
        None,
        Left,
        LeftReset,
        RightReset,
        Right
    }

    /// <summary>
    /// Target weights of the current tween, not the live mesh weights. It is empty until the first
    /// StartWindAnimation or ClearWeights, which both write both keys.
    /// </summary>
    private Dictionary<TreeBlendShape, float> weights;
    private Tweener animationTweener;
    private TreeBlowDirection blowDirection;

    public bool homeScreenEnvironmentTrees;

    private bool checkingDistance = false;
    /// <summary>
    /// Lets OnEnable tell a re-enable from the first enable, which runs before Start.
    /// </summary>
    private bool hasStarted = false;

    private void Awake() {
        weights = new Dictionary<TreeBlendShape, float>();

        baseRenderer = transform.GetComponentInChildren<SkinnedMeshRenderer>();

        blendShapeAnimator = gameObject.AddComponent<BlendShapeAnimator>();
        blendShapeAnimator.SetMeshRenderers(new SkinnedMeshRenderer[] { baseRenderer });

        blowDirection = TreeBlowDirection.None;
    }

    private void Start() {
        hasStarted = true;

        // Home screen trees are never polled, so something outside this class has to call
        // StartWindAnimation for them.
        if (!checkingDistance && !homeScreenEnvironmentTrees) {
            StartCoroutine(CheckDistance());
        }
    }

    private void OnEnable() {
        if (hasStarted && !homeScreenEnvironmentTrees) {
            shouldCheckDistance = true;
            StartCoroutine(CheckDistance());
        }
    }

    private void OnDisable() {
        shouldCheckDistance = false;
    }

    private IEnumerator CheckDistance() {
        checkingDistance = true;

        float startDistance = GameVariables.Instance.treeWindAnimation.startDistanceFromPlayer;
        float maxOffset = GameVariables.Instance.treeWindAnimation.randomOffsetTime;

        // Drawn once per run and used as the wait on every pass, so trees do not all poll on the
        // same frame.
        float offset = UnityEngine.Random.Range(0, maxOffset);

        while (shouldCheckDistance && this.gameObject != null && this.gameObject.activeSelf) {
            yield return new WaitForSeconds(offset);

            // Positive while the tree is ahead of the player in z. With a start distance of 30, a
            // tree at z 100 and a player at z 75 gives 25, which is under 30, so the wind starts.
            float distance = transform.position.z - PlayerController.Instance().transform.position.z;

            if (distance < startDistance) {
                StartWindAnimation();
                // The sway keeps itself going through OnComplete after this, so polling ends here.
                shouldCheckDistance = false;
            }
        }

        checkingDistance = false;
    }

    public void StopWindAnimation() {
        if (animationTweener != null && animationTweener.IsPlaying()) {
            animationTweener.Kill();
            animationTweener = null;
        }
    }

    public Tweener StartWindAnimation(bool ignoreTimeScale = false) {
        // The on/off switch is read from the gameplay tree settings even when the home screen
        // settings supply the timing and eases.
        bool shouldAnimate = GameVariables.Instance.treeWindAnimation.animateWind;

        TreeAnimation animation = homeScreenEnvironmentTrees ?  GameVariables.Instance.homescreenTreeAnimation : GameVariables.Instance.treeWindAnimation;

        // `this == null` is Unity's check for a destroyed component; a tween's OnComplete can
        // still fire after the tree is gone.
        if (shouldAnimate == false || this == null || this.gameObject == null || !this.gameObject.activeSelf) {
            return null;
        }

        StopWindAnimation();

        // Cycle after a random first side: Right, then RightReset once BlowRight reached 100, then
        // Left once it is back to 0, then LeftReset, then Right again. The weight checks hold
        // because the previous call set those targets and the tween ran to completion.
        if (blowDirection == TreeBlowDirection.None) {
            blowDirection = new List<TreeBlowDirection>() { TreeBlowDirection.Right, TreeBlowDirection.Left }.PickRandom();
        } else if (blowDirection == TreeBlowDirection.Right && weights[TreeBlendShape.BlowRight] == 100) {
            blowDirection = TreeBlowDirection.RightReset;
        } else if (blowDirection == TreeBlowDirection.Left && weights[TreeBlendShape.BlowLeft] == 100) {
            blowDirection = TreeBlowDirection.LeftReset;
        } else if (blowDirection == TreeBlowDirection.LeftReset && weights[TreeBlendShape.BlowLeft] == 0) {
            blowDirection = TreeBlowDirection.Right;
        } else if (blowDirection == TreeBlowDirection.RightReset && weights[TreeBlendShape.BlowRight] == 0) {
            blowDirection = TreeBlowDirection.Left;
        }

        // Blows out to a side use easeOutwards; returns to rest switch to easeInwards below.
        Ease ease = animation.easeOutwards;

        if (blowDirection == TreeBlowDirection.Left) {
            weights[TreeBlendShape.BlowRight] = 0;
            weights[TreeBlendShape.BlowLeft] = 100;
        }
        else if (blowDirection == TreeBlowDirection.Right) {
            weights[TreeBlendShape.BlowLeft] = 0;
            weights[TreeBlendShape.BlowRight] = 100;
        }
        else if (blowDirection == TreeBlowDirection.LeftReset || blowDirection == TreeBlowDirection.RightReset) {
            weights[TreeBlendShape.BlowLeft] = 0;
            weights[TreeBlendShape.BlowRight] = 0;
            ease = animation.easeInwards;
        }
        
        // Re-entering StartWindAnimation from OnComplete is what loops the animation;
        // ignoreTimeScale is passed along so every later leg keeps the same setting.
        animationTweener = AnimateWeights(animation.duration, ignoreTimeScale).SetEase(ease).OnComplete(() => {
            if (this != null && this.gameObject != null) {
                StartWindAnimation(ignoreTimeScale);
            }
        });

        if (ignoreTimeScale) {
            animationTweener.IgnoreTimeScale();
        }

        return animationTweener;
    }

    /// <summary>
    /// Snaps both shapes to 0 on the mesh at once, without a tween, and resets the targets that the
    /// direction checks read.
    /// </summary>
    public void ClearWeights() {
        var values = EnumHelper.GetEnumValues<TreeBlendShape>();

        foreach (TreeBlendShape treeShape in values) {
            weights[treeShape] = 0;
            blendShapeAnimator.SetBlendKeyWeight((int)treeShape, 0);
        }
    }

    private Tweener AnimateWeights(float duration, bool ignoreTimeScale = false) {
        // Each enum value's int is used as its blend shape index, so the array needs both keys
        // present: BlowRight goes to slot 0 and BlowLeft to slot 1.
        float[] endValues = new float[weights.Count];

        foreach (TreeBlendShape shape in weights.Keys) {
            endValues[(int)shape] = weights[shape];
        }

        return Animate(endValues, duration, ignoreTimeScale);
    }

    private Tweener Animate(float[] endWeights, float duration, bool ignoreTimeScale = false) {
        Tweener tweener = blendShapeAnimator.AnimateWeights(endWeights, duration, null, true);

        if (ignoreTimeScale) {
            tweener.IgnoreTimeScale();
        }

        return tweener;
    }
}
