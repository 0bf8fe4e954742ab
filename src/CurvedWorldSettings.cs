using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using VacuumShaders.CurvedWorld;
using System;
using DG.Tweening;

[Serializable]
public class CurvedWorldSettingsSegmentOverride {
	public WorldSegmentTag.Value segment;
	public string settingsID;	//Id of CurvedWorldParams
	public float transitionAnimationDuration;
	public Ease transitionAnimationEase;
}

[Serializable]
public class CurvedWorldSettingsLevelOverride {
	public string levelID;
	public string settingsID;	//Id of CurvedWorldParams
}

[Serializable]
public class CurvedWorldSettings : Singleton<CurvedWorldSettings> {

	public static string settingsIDDefault = "default";
	public static string settingsIDUphill = "uphill";
	public static string settingsIDDownhill = "downhill";

	public bool curvedWorldEnabled;
	public bool autoUpdate;

	//Default curved World Settings to return to after level overrides or segment overrides
	public string defaultSettings;

	//Collection of curved world presets to choose from.
	public CurvedWorldParams[] presets;

	//Collections of CurvedWorldSettings Segment / Level Overrides
	public List<CurvedWorldSettingsSegmentOverride> segmentOverrides;
	public List<CurvedWorldSettingsLevelOverride> levelOverrides;

	//CurvedWorld settings currently loaded into the scene
	string currentSettings;

	//Preset to return to when exiting a Level Override
	string levelSettings;
	CurvedWorldSettingsSegmentOverride lastSegmentOverride;

	void OnEnable() {
		EnterWorldSegmentTrigger.OnEnterWorldSegment += OnEnteredWorldSegment;
	}

	void OnDisable() {
		EnterWorldSegmentTrigger.OnEnterWorldSegment -= OnEnteredWorldSegment;
	}

	/// <summary>
	/// To be called whenever a new game level has started.
	/// This should be called before the level begins though.
	/// </summary>
	/// <param name="levelID">Level ID.</param>
	public void StartGameLevel(string levelID) {
		// With several overrides for the same level, the last one in the list wins.
		string settingsID = defaultSettings;

		foreach (var levelOverride in levelOverrides) {
			if (levelOverride.levelID == levelID) {	//if a override is set for the current level id
				settingsID = levelOverride.settingsID;
			}
		}

		// Level start snaps to the new settings without a transition and becomes the target
		// ReturnToDefault goes back to.
		currentSettings = settingsID;
		levelSettings = settingsID;
	}


	/// <summary>
	/// Called when an entered world segment event has been broadcast by a segment enter trigger.
	/// </summary>
	/// <param name="segment">World Segment that was just entered.</param>
	private void OnEnteredWorldSegment(WorldSegment segment) {

		CurvedWorldSettingsSegmentOverride segmentOverride = null;
		foreach (var segmentOver in segmentOverrides) {
			// The last matching override wins if several share a segment tag.
			if (segmentOver.segment == segment.GetSegmentTag()) {
				segmentOverride = segmentOver;
			}
		}

		// Returns to the level settings only when leaving an overridden segment; plain segments
		// after plain segments change nothing.
		if (segmentOverride == null && lastSegmentOverride != null) {
			ReturnToDefault ();
		} else if (segmentOverride != null) {
			currentSettings = segmentOverride.settingsID;
			lastSegmentOverride = segmentOverride;
			Singleton<CurvedWorldController>.Instance.AnimateBetweenCurveParams (LoadedParams (), lastSegmentOverride.transitionAnimationDuration, lastSegmentOverride.transitionAnimationEase);
		}

	}

	/// <summary>
	/// Return to the default settings withing a transition animation duration.
	/// </summary>
	private void ReturnToDefault() {
		currentSettings = levelSettings;
		// Uses the duration and ease of the override being left, so it must run before
		// lastSegmentOverride is cleared.
		Singleton<CurvedWorldController>.Instance.AnimateBetweenCurveParams (LoadedParams (), lastSegmentOverride.transitionAnimationDuration, lastSegmentOverride.transitionAnimationEase);
		lastSegmentOverride = null;
	}

	/// <summary>
	/// Loads the settings indicated by the loaded parameters.
	/// </summary>
	public CurvedWorldParams LoadedParams(){
		// An unset or empty current id falls back to defaultSettings.
		if (currentSettings == null || currentSettings == string.Empty) {
			currentSettings = defaultSettings;
		}

		return PresetWithName(currentSettings);
	}

	/// <summary>
	/// Search for a <see cref="CurvedWorldParams"/> with a specified name using the <see cref="presets"/> array.
	/// </summary>
	/// <returns>The with name.</returns>
	/// <param name="name">Name.</param>
	public CurvedWorldParams PresetWithName(string name){
		// An unknown name falls back to the first preset, or to new params when there are no
		// presets; with duplicate names the last one wins.
		CurvedWorldParams retParams = presets.Length > 0 ? presets [0] : new CurvedWorldParams ();
		foreach (var param in presets) {
			if (param.name == name) {
				retParams = param;
			}
		}
		return retParams;
	}
}
