/*
 * Wraps PlayerPrefs so each getter returns the caller's default whenever the key is absent. Bools
 * are stored as the ints 1 and 0 and dates as strings; only the bool and date setters call
 * PlayerPrefs.Save right away.
 */
using System;
using UnityEngine;

public class SafePlayerPrefs
{
    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static int GetInt(string key, int defaultValue)
    {
        int retValue = defaultValue;
        if (PlayerPrefs.HasKey(key))
        {
            retValue = PlayerPrefs.GetInt(key);
        }
        return retValue;
    }

    public static bool GetBool(string key, bool defaultValue)
    {
        bool retValue = defaultValue;
        if (PlayerPrefs.HasKey(key))
        {
            int intValue = PlayerPrefs.GetInt(key);
            // Only a stored 1 reads true; any other int, such as 2, reads false.
            retValue = intValue == 1;
        }
        return retValue;
    }

    public static void SetBool(string key, bool value)
    {
        int intValue = ((!value) ? 0 : 1);
        PlayerPrefs.SetInt(key, intValue);
        PlayerPrefs.Save();
    }

    public static float GetFloat(string key, float defaultValue)
    {
        float retValue = defaultValue;
        if (PlayerPrefs.HasKey(key))
        {
            retValue = PlayerPrefs.GetFloat(key);
        }
        return retValue;
    }

    public static string GetString(string key, string defaultValue)
    {
        string retValue = defaultValue;
        if (PlayerPrefs.HasKey(key))
        {
            retValue = PlayerPrefs.GetString(key);
        }
        return retValue;
    }

    public static void SetDateTime(string key, DateTime dateTime)
    {
        // Stored as text that SafePlayerPrefsGetDateTime reads back with DateTime.TryParse.
        string value = DateTimeExtension.FormattedString(dateTime);
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }

    public static DateTime? SafePlayerPrefsGetDateTime(string key, DateTime? defaultValue)
    {
        // A null default lets an absent key be told apart from a stored string.
        string storedValue = GetString(key, null);
        DateTime? result = defaultValue;
        if (storedValue != null)
        {
            // When the stored text does not parse, TryParse leaves parsedValue at
            // DateTime.MinValue, and that is returned rather than defaultValue.
            DateTime.TryParse(storedValue, out var parsedValue);
            result = parsedValue;
        }
        return result;
    }
}
