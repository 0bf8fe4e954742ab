/*
 * Each class binds one stored setting to a key and a default. Every read or write of value goes
 * straight to SafePlayerPrefs, so nothing is held in memory, and the default is returned only
 * while the key is absent.
 */
using UnityEngine;

public class PersistedBool {
    /// <summary>
    /// Public and writable: changing it makes later reads and writes use another stored entry and
    /// leaves the old one in place.
    /// </summary>
    public string key;
    private bool defaultVal;

    public PersistedBool(string key, bool defaultValue) {
        this.key = key;
        this.defaultVal = defaultValue;
    }

    public bool value {
        get {
            return SafePlayerPrefs.GetBool(key, defaultVal);
        }
        // Through SetBool, this write is also saved at once with PlayerPrefs.Save, unlike the int,
        // string and float setters.
        set {
            SafePlayerPrefs.SetBool(key, value);
        }
    }
}

public class PersistedInt {
    public string key;
    private int defaultVal;

    public PersistedInt(string key, int defaultValue) {
        this.key = key;
        this.defaultVal = defaultValue;
    }

    public int value {
        get {
            return SafePlayerPrefs.GetInt(key, defaultVal);
        }
        set {
            SafePlayerPrefs.SetInt(key, value);
        }
    }
}

public class PersistedString {
    public string key;
    private string defaultVal;

    public PersistedString(string key, string defaultValue) {
        this.key = key;
        this.defaultVal = defaultValue;
    }

    public string value {
        get {
            return SafePlayerPrefs.GetString(key, defaultVal);
        }
        set {
            SafePlayerPrefs.SetString(key, value);
        }
    }
}

public class PersistedFloat {
    public string key;
    private float defaultVal;

    public PersistedFloat(string key, float defaultValue) {
        this.key = key;
        this.defaultVal = defaultValue;
    }

    public float value {
        get {
            return SafePlayerPrefs.GetFloat(key, defaultVal);
        }
        set {
            SafePlayerPrefs.SetFloat(key, value);
        }
    }
}
