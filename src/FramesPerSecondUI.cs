/*
 * Keeps a sliding window of per-frame samples covering the last timeRange seconds. Every
 * refreshInterval seconds it summarises the window with FrameRangeStats and writes the average,
 * max and min FPS into a UI Text as bold values.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

struct FrameDelta {
	public float deltaTime;
	public float timeSinceLevelLoad;
	public float fps;
	public	FrameDelta(float deltaTime, float timeSinceLevelLoad) {
		this.deltaTime = deltaTime;
		this.timeSinceLevelLoad = timeSinceLevelLoad;
		// For example, a delta of 0.02 s gives 50 FPS.
		fps = 1 / this.deltaTime;
	}
}
struct FrameRangeStats {
	public float latestFPS;
	public float average;
	public float min;
	public float max; 
	public FrameRangeStats(List<FrameDelta> frames) {
		latestFPS = 0;
		if(frames.Count > 0) {
			latestFPS = frames[frames.Count - 1].fps;
		}
		// Because min starts at 1000, any frame under 1000 FPS becomes the minimum. An empty list
		// leaves min at 1000 and max at 0.
		float min = 1000;
		float max = 0;
		float sum = 0;
		foreach(FrameDelta frame in frames) {
			if(frame.fps > max) {
				max = frame.fps;
			}
			if(frame.fps < min) {
				min = frame.fps;
			}
			sum += frame.fps;
		}
		this.min = min;
		this.max = max;
		int frameCount = frames.Count;
		// Guards against dividing by zero, so an empty list gives an average of 0.
		if(frameCount == 0) { frameCount = 1; }
		average = sum / frameCount;
	}
}
public class FramesPerSecondUI : MonoBehaviour {
	private List<FrameDelta> frames = new List<FrameDelta>();
	private float lastRefresh;
	private float timeRange = 5;
	private float refreshInterval = 0.5f;
	public Text text;
	FrameRangeStats frameRangeStats;

	void Update() {
		float delta = Time.deltaTime;
		float timeSinceLevelLoad = Time.timeSinceLevelLoad;
		// Zero-delta frames are skipped because they would give an infinite FPS.
		if(delta > 0) {
			CleanOldFrames(timeSinceLevelLoad, timeRange);
			FrameDelta frameDelta = new FrameDelta(Time.deltaTime, timeSinceLevelLoad);
			frames.Add(frameDelta);
			// With refreshInterval 0.5 and lastRefresh 0, the first refresh happens on the first
			// frame after 0.5 s.
			if(timeSinceLevelLoad - lastRefresh > refreshInterval) {
				lastRefresh = timeSinceLevelLoad;
				frameRangeStats = new FrameRangeStats(frames);
				UpdateText(frameRangeStats);
			}
		}
	}

	void UpdateText(FrameRangeStats stats) {
		string average = BoldedFloat(stats.average);
		string max = BoldedFloat(stats.max);
		string min = BoldedFloat(stats.min);
		text.text = string.Format("FPS: {0}\nMax: {1}\nMin: {2}", average, max, min);
	}

	string BoldedFloat(float num) {
		// Formats to one decimal, so 59.94 gives "59.9". Because of "#", 0.5 gives ".5".
		return BoldedString(num.ToString("##.0"));
	}
	string BoldedString(string str) {
		return string.Format("<b>{0}</b>", str);
	}
	void CleanOldFrames(float timeSinceLevelLoad, float maxAge) {
		// With a maxAge of 5 at time 12, frames recorded before 7 are removed.
		frames.RemoveAll(frame => timeSinceLevelLoad - (frame.timeSinceLevelLoad) > maxAge);
	}
}
