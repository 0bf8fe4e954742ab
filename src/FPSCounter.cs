using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Samples the real frame time of every frame while enabled. CalculateFPS turns the samples into
/// the reading GetReading returns.
/// </summary>
public class FPSCounter : MonoBehaviour {
	private List<FrameDelta> frames = new List<FrameDelta>();
	FrameRangeStats frameRangeStats;

	void Update() {
		// Unscaled, so slow motion and pauses do not count as a low frame rate.
		float delta = Time.unscaledDeltaTime;
		if(delta > 0) {
			frames.Add(new FrameDelta(delta, Time.timeSinceLevelLoad));
		}
	}

	public void CalculateFPS() {
		frameRangeStats = new FrameRangeStats(frames);
	}

	public FPSReading GetReading() {
		FPSReading reading = new FPSReading();
		reading.HighestFPS = frameRangeStats.max;
		reading.AverageFPS = frameRangeStats.average;
		reading.LowestFPS = frameRangeStats.min;
		return reading;
	}
}
