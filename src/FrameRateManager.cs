/*
 * Sets Application.targetFrameRate either at once or after a delay in seconds. It also manages one
 * FPSCounter component on this object, added a set number of frames after StartFPSCount and read
 * back through StopFPSCounter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FrameRateManager : Singleton<FrameRateManager> {
	static FrameRateManager instance;
	public static int TargetMenuFrameRate = 30;
	public static int TargetGameplayFrameRate = 60;
	bool measureFrameRate = true;
	public void SetTargetFrameRate(int frameRate) {
		Application.targetFrameRate = frameRate;
	}

	public void StartFPSCount(int framesToDelay = 1) {
		// A running counter is destroyed first, so at most one counter is attached.
		if(fpsCounter != null) {
			Destroy(fpsCounter);
			fpsCounter = null;
		}
		StartCoroutine(StartFPSCountAfterDelay(framesToDelay));
	}

	IEnumerator StartFPSCountAfterDelay(int framesToDelay) {
		// Each yield waits one frame. With framesToDelay 0 the loop is skipped and the counter is
		// added inside the StartFPSCount call.
		for(int i = 0; i < framesToDelay; i++) {
			yield return null;
		}
		fpsCounter = gameObject.AddComponent<FPSCounter>();
	}

	public FPSCounter StopFPSCounter() {
		// Disabling the counter freezes its samples before CalculateFPS runs. This relies on the
		// delayed add having already happened.
		fpsCounter.enabled = false;
		fpsCounter.CalculateFPS();
		return fpsCounter;
	}

	public void SetTargetFrameRate(int frameRate, float delay) {
		// A negative delay also goes to the coroutine. It skips the wait there and applies the
		// rate immediately.
		if(delay == 0) {
			SetTargetFrameRate(frameRate);
		}
		else {
			StartCoroutine(UpdateFrameRate(frameRate, delay));
		}
	}
	IEnumerator UpdateFrameRate(int frameRate, float delay) {
		if(delay > 0) {
			yield return new WaitForSeconds(delay);
		}
		SetTargetFrameRate(frameRate);
	}

	List<FrameRangeStats> frameRanges;
	float rangeInterval;
	FPSCounter fpsCounter;
}
