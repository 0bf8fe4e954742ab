using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Plays the player's Animator states (run, jumps, squish, saw mode, death, the pre-run jump) on
/// every Animator of the player prefab, and hands out the face blend-shape animator.
/// </summary>
public class WaynesawAnimationController : MonoBehaviour {

    private const string runState = "Run";
    private const string jumpUpState = "JumpUp";
    private const string jumpLeftState = "JumpLeft";
    private const string jumpRightState = "JumpRight";
    private const string squishState = "Squish";
    private const string sawModeState = "SawMode";
    private const string normalDeathState = "Death";

    private static readonly List<string> prejumpStates = new List<string>() { "PreJump01", "PreJump02", "PreJump03" };

    /// <summary>
    /// Length of every pre-run jump, in scaled seconds.
    /// </summary>
    private const float prejumpDuration = 1f;

    private Animator[] animators;
    private WaynesawBlendShapeAnimator blendShapeAnimator;
    private bool squishing = false;

    /// <summary>
    /// Runs at the start of each run, after the appearance is applied: the Animators are looked up
    /// again and the run state starts.
    /// </summary>
    public void ReloadFromLoadout() {
        animators = null;
        squishing = false;
        StartRunning();
    }

    /// <summary>
    /// Plays one of the pre-run jumps and calls onDone once it is over.
    /// </summary>
    public void PlayRandomPrejumpAnimation(Action onDone) {
        StartCoroutine(PlayPrejump(prejumpStates.PickRandom(), onDone));
    }

    private IEnumerator PlayPrejump(string state, Action onDone) {
        squishing = false;
        Play(state);

        yield return new WaitForSeconds(prejumpDuration);

        StartRunning();
        onDone();
    }

    public WaynesawBlendShapeAnimator GetBlendShapeAnimator() {
        if (blendShapeAnimator == null) {
            blendShapeAnimator = gameObject.GetOrAddComponent<WaynesawBlendShapeAnimator>();
            PlayerController player = GetComponent<PlayerController>();
            blendShapeAnimator.SetMeshRenderers(player.normalModeWaynesawGameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true));
        }
        return blendShapeAnimator;
    }

    public void StartSquish() {
        squishing = true;
        Play(squishState);
    }

    /// <summary>
    /// Leaves the squish for the run; does nothing when not squishing, so other states keep
    /// playing.
    /// </summary>
    public void ResetSquish() {
        if (squishing) {
            squishing = false;
            Play(runState);
        }
    }

    public void JumpUp() {
        squishing = false;
        Play(jumpUpState);
    }

    public void JumpLeft() {
        squishing = false;
        Play(jumpLeftState);
    }

    public void JumpRight() {
        squishing = false;
        Play(jumpRightState);
    }

    public void StartSawMode() {
        squishing = false;
        Play(sawModeState);
    }

    public void ExitSawMode() {
        Play(runState);
    }

    public void StartRunning() {
        squishing = false;
        Play(runState);
    }

    public void PlayNormalDeath() {
        squishing = false;
        Play(normalDeathState);
    }

    /// <summary>
    /// Clears what the last run left playing (squish, death) before a revive.
    /// </summary>
    public void ResetTriggeredAnimations() {
        squishing = false;
        Play(runState);
    }

    private void Play(string state) {
        if (animators == null) {
            animators = GetComponentsInChildren<Animator>(true);
        }

        foreach (Animator animator in animators) {
            if (animator != null && animator.gameObject.activeInHierarchy) {
                animator.Play(state);
            }
        }
    }
}
