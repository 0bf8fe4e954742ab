/// <summary>
/// This class can be used to create a number count up / count down animation with DOTween.
/// The class uses an internal double (float) variable to hold the value and round's it internally to provide
/// and int based CountingAnimationUpdate callback.
/// </summary>

using UnityEngine;
using DG.Tweening;

public class CountingAnimation : MonoBehaviour {

	public Tweener countingTweener;

	int currentCount;
	float currentFloatCount;

	/// <summary>
	/// A sentinel that a real count is assumed never to equal, so the first update always reports.
	/// </summary>
	int previousCount = -999;

	public delegate void CountingAnimationUpdate(int currentCount);


	public void Kill() {
		if (countingTweener != null) {
			countingTweener.Kill	();
			countingTweener = null;
		}
	}

	/// <summary>
	/// A paused or finished tween is not killed here, only replaced; callers wanting to stop it
	/// should call Kill.
	/// </summary>
	public Tweener StartCount(int start, int end, float duration, CountingAnimationUpdate onUpdate) {
		
		if (countingTweener != null && countingTweener.IsPlaying ()) {
			countingTweener.Kill	();
			countingTweener = null;
		}

		// Each count reports its first value, even one equal to where the last count ended.
		previousCount = -999;
		countingTweener = DOTween.To (delegate(float x) {
			currentFloatCount = x;
		}, start, end, duration).OnUpdate (delegate() {
			// Unity's overloaded null check makes this skip updates after the component is
			// destroyed while the tween is still running.
			if (this != null && this.gameObject != null) {
				currentCount = Mathf.RoundToInt (currentFloatCount);
				// Reports only when the rounded value changes, so a 0 to 3 count over one second
				// fires about four times, not once per frame.
				if (currentCount != previousCount) {
					if (onUpdate != null) {
						onUpdate (currentCount);
					}

					previousCount = currentCount;
				}
			}
		});

		return countingTweener;
	}
}
