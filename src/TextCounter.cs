/*
 * Counts a number into a Text through the CountingAnimation on its object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TextCounter  {

	public Text text;

	public CountingAnimation countingAnimation;

	public TextCounter(Text text) {
		this.text = text;
		// The component is reused if present, so counters on one Text share it, and a new count
		// stops one still playing.
		countingAnimation = text.gameObject.GetOrAddComponent<CountingAnimation> ();
	}


	public Tweener StartCount(int start, int end, float duration, bool formattedInt = true) {

		Tweener tweener = countingAnimation.StartCount (start, end, duration, delegate(int currentCount) {
			if (text != null && text.gameObject != null) {
				if (formattedInt) {
					text.text = StringExtensions.FormattedInt (currentCount);
				} else {
					text.text = currentCount.ToString ();
				}
			}
		});

		return tweener;
	}
}
