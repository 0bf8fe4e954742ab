/*
 * Keeps a static map from cache names to string-keyed enum caches; Clear empties each inner cache
 * but leaves its name registered.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EnumCache {
    public static Dictionary<string, Dictionary<string, Enum>> allCaches = new Dictionary<string, Dictionary<string, System.Enum>>();

    public static void Clear() {
        Debug.Log("Clearing cache");

        foreach(Dictionary<string, Enum> cache in allCaches.Values) {
            cache.Clear();
        }
    }

    public EnumCache() { }
}
