/*
 * Stores sound, music and quality settings as strings in PlayerPrefs, and reads and writes
 * serializable objects to files with BinaryFormatter, setting a Mono environment variable before
 * each load or save.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class PersistenceController : MonoBehaviour 
{
	private static string soundEnabledKey = "sound";
	private static string musicEnabledKey = "music";
	private static string qualitySettingsKey = "qualitySettings";


	public static bool SoundEnabled() 
	{
		bool soundMightBeEnabled = !Application.isEditor;
		// Booleans are stored as their ToString text, so the check compares against "True"; unset
		// keys default to off in the editor and on in builds.
		return PlayerPrefs.GetString(soundEnabledKey, soundMightBeEnabled.ToString()) == true.ToString();
	}
	
	public static string GetQualitySettings()
	{
		return PlayerPrefs.GetString(qualitySettingsKey, QualitySettingsManager.QualitySettingsUnset);
	}
	
	public static bool MusicEnabled()
	{
		bool musicMightBeEnabled = !Application.isEditor;
		return PlayerPrefs.GetString(musicEnabledKey, musicMightBeEnabled.ToString()) == true.ToString();
	}

	public static void SetSoundEnabled(bool enabled)
	{
		PlayerPrefs.SetString(soundEnabledKey, enabled.ToString());
		// Save writes the preference to disk straight away instead of waiting for the application
		// to quit.
		PlayerPrefs.Save();
	}

	public static void SetMusicEnabled(bool enabled)
	{
		PlayerPrefs.SetString(musicEnabledKey, enabled.ToString());
		PlayerPrefs.Save();
	}
	
	public static void SetQualitySettings(string settings)
	{
		PlayerPrefs.SetString(qualitySettingsKey, settings);
		PlayerPrefs.Save();
	}

	public static void SetEnvironmentVariable() {
		System.Environment.SetEnvironmentVariable ("MONO_REFLECTION_SERIALIZER", "yes");
	}

	public static object LoadAndDeserialize(string filePath) {
		SetEnvironmentVariable();
		object data = null;
		// A missing file yields null; a deserialization error still closes the stream in the
		// finally block and then propagates.
		if (File.Exists(filePath)) {
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Open(filePath, FileMode.Open);
			try {
				data = bf.Deserialize (file);
			} finally {
				file.Close ();
			}
		}

		return data;
	}

	public static void SaveData(string filePath, object data) {
		SetEnvironmentVariable ();
		BinaryFormatter bf = new BinaryFormatter();
		// Serialized in memory first, so a failure leaves the saved file as it was.
		MemoryStream buffer = new MemoryStream();
		bf.Serialize(buffer, data);
		File.WriteAllBytes(filePath, buffer.ToArray());
	}

	/// <summary>
	/// Does nothing when the file is absent.
	/// </summary>
	public static void DeleteFile(string filePath) {
		if (File.Exists(filePath)) {
			File.Delete(filePath);
		}
	}
}
