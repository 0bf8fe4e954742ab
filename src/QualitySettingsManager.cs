/*
 * Chooses, saves and applies one of four named graphics quality tiers. Start restores the saved
 * tier, or Medium when none is saved, through SetQuality, the single path that records the tier,
 * persists it, switches Unity's quality level by name, pushes the tier's post-processing to the
 * main camera, sets tilt-shift, and raises OnQualitySettingsChanged. The tier names must match
 * entries in QualitySettings.names, since both the level switch and GetQuality go by those names.
 */
using UnityEngine;
using System.Collections.Generic;

public class QualitySettingsManager : Singleton<QualitySettingsManager>
{
	//----------PROPERTIES----------
	public delegate void QualitySettingsChangedDelegate(string qualitySettings);
	/// <summary>
	/// Raised at the end of every SetQuality with the new tier name; being static, listeners need
	/// no instance.
	/// </summary>
	public static event QualitySettingsChangedDelegate OnQualitySettingsChanged;
	public bool autoUpdate = false;

	/// <summary>
	/// These strings serve both as settingsDict keys and as Unity quality level names.
	/// </summary>
	public static string QualitySettingFastest = "Fastest";
	public static string QualitySettingMedium = "Medium";
	public static string QualitySettingGood = "Good";
	public static string QualitySettingBest = "Best";
	/// <summary>
	/// Start compares the saved value to this and falls back to the default tier on a match.
	/// </summary>
	public static string QualitySettingsUnset = "Unset";

	public GraphicsQualitySettings bestGraphicsSettings;
	public GraphicsQualitySettings goodGraphicsSettings;
	public GraphicsQualitySettings mediumGraphicsSettings;
	public GraphicsQualitySettings fastestGraphicsSettings;

	private string currentQuality;
	private PostProcessingSettings postProcessingSettings;

	/// <summary>
	/// Built on first lookup from the instance's four fields; it holds those objects, so edits to
	/// their contents show through but later reassigning a field does not.
	/// </summary>
	private static Dictionary<string, GraphicsQualitySettings> settingsDict;

	//----------STATIC----------
	static bool isEditorPlayer()
	{
		return false;
	}

	//----------METHODS----------
	void Start()
	{
		string startingQuality = GetDefaultQuality();
		string savedQuality = PersistenceController.GetQualitySettings();
		if (savedQuality == QualitySettingsUnset)
		{
			savedQuality = startingQuality;
		}
		SetQuality(savedQuality);
	}

	string GetDefaultQuality()
	{
		return QualitySettingMedium;
	}

	//----------STATIC----------
	public static void CycleQuality()
	{
		// Cycle order is Fastest to Medium to Good to Best and back to Fastest; any other name
		// falls to Medium.
		string currentQuality = GetQuality();
		Debug.Log (currentQuality);
		string newQuality = QualitySettingMedium;
		if (currentQuality == QualitySettingBest)
		{
			newQuality = QualitySettingFastest;
		}
		else if (currentQuality == QualitySettingMedium)
		{
			newQuality = QualitySettingGood;
		}
		else if (currentQuality == QualitySettingFastest)
		{
			newQuality = QualitySettingMedium;
		}
		else if (currentQuality == QualitySettingGood)
		{
			newQuality = QualitySettingBest;
		}

		SetQuality(newQuality);
	}

	public static void ToggleQuality()
	{
		string currentQuality = GetQuality();
		string defaultQuality = Singleton<QualitySettingsManager>.Instance.GetDefaultQuality();
		string batterySaver = QualitySettingFastest;
		// Flips between the default Medium and Fastest; any other tier, such as Good, goes to
		// Medium.
		if (currentQuality == defaultQuality)
		{
			currentQuality = batterySaver;
		}
		else 
		{
			currentQuality = defaultQuality;
		}
		SetQuality(currentQuality);
	}

	public static string DisplayNameQuality(string qualitySettingsString)
	{
		// Only Fastest reads as battery saver on; every other tier reads as off.
		string displayName = "Battery Saver\nOff";
		if (qualitySettingsString == QualitySettingFastest)
		{
			displayName = "Battery Saver\nOn";
		}

		return displayName;
	}

	public static string GetQuality()
	{
		return QualitySettings.names[QualitySettings.GetQualityLevel()];
	}

	public static GraphicsQualitySettings GetGraphicsQualitySettings(string qualitySettingString)
	{
		if (settingsDict == null)
		{
			settingsDict = new Dictionary<string, GraphicsQualitySettings>
			{
				{QualitySettingFastest, Singleton<QualitySettingsManager>.Instance.fastestGraphicsSettings},
				{QualitySettingMedium, Singleton<QualitySettingsManager>.Instance.mediumGraphicsSettings},
				{QualitySettingGood, Singleton<QualitySettingsManager>.Instance.goodGraphicsSettings},
				{QualitySettingBest, Singleton<QualitySettingsManager>.Instance.bestGraphicsSettings},
			};
		}

		// Throws for any name outside the four tiers, Unset included.
		return settingsDict[qualitySettingString];
	}

	public static PostProcessingSettings GetPostProcessingSettings(string qualitySettingString)
	{
		return GetGraphicsQualitySettings(qualitySettingString).postProcessing;
	}

	public static void SetQuality(string qualitySettingString)
	{
		Singleton<QualitySettingsManager>.Instance.currentQuality = qualitySettingString;

		// Save
		PersistenceController.SetQualitySettings(qualitySettingString);

		// Apply
		int indexOfQualitySetting = System.Array.IndexOf(QualitySettings.names, qualitySettingString);
		QualitySettings.SetQualityLevel(indexOfQualitySetting);

		PostProcessingSettings settings = GetPostProcessingSettings(qualitySettingString);
		Singleton<QualitySettingsManager>.Instance.postProcessingSettings = settings;

		// Runs after the field above is set, since UpdatePostProcessingSettings reads it.
		Singleton<QualitySettingsManager>.Instance.UpdatePostProcessingSettings();

		CameraController.Main().allowTiltShift = settings.useTiltShift;

		// Notify
		if (OnQualitySettingsChanged != null)
		{
			OnQualitySettingsChanged(qualitySettingString);
		}
	}

	void UpdatePostProcessingSettings()
	{
		if (this.postProcessingSettings != null)
		{
			CameraController.Main().SetPostProcessingSettings(this.postProcessingSettings);
		}
	}
}
