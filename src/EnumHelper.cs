using System;
using System.Collections.Generic;

/// <summary>
/// Enum names and values. Names come from Enum.GetName, never ToString, since the [Flags] enums
/// number their values in sequence and ToString would split a value into several flags.
/// </summary>
public static class EnumHelper
{
    /// <summary>
    /// The value with that name, or default(T) for a null or unknown name.
    /// </summary>
    public static T GetEnum<T>(string name) where T : struct
    {
        if (string.IsNullOrEmpty(name))
        {
            return default(T);
        }

        Enum value;
        if (CacheFor(typeof(T)).TryGetValue(name, out value))
        {
            return (T)(object)value;
        }

        return default(T);
    }

    public static List<T> GetEnumValues<T>()
    {
        List<T> values = new List<T>();
        foreach (T value in Enum.GetValues(typeof(T)))
        {
            values.Add(value);
        }

        return values;
    }

    public static string GetNameFromEnum<T>(T value)
    {
        return Enum.GetName(typeof(T), value);
    }

    public static string GetName(Enum value)
    {
        return Enum.GetName(value.GetType(), value);
    }

    /// <summary>
    /// "EnumTypeName.ValueName", e.g. "PickupTypeValue.Coin": the same string as
    /// NestedTag.fullStringValue, since prefabs are found by it.
    /// </summary>
    public static string GetFullName(Enum value)
    {
        return NestedTag.GetStringName(value.GetType().Name, GetName(value));
    }

    // Name to value for one enum type, kept in EnumCache. EnumCache.Clear empties the inner
    // dictionaries, so an empty one is filled again.
    static Dictionary<string, Enum> CacheFor(Type enumType)
    {
        Dictionary<string, Enum> cache;
        if (!EnumCache.allCaches.TryGetValue(enumType.FullName, out cache))
        {
            cache = new Dictionary<string, Enum>();
            EnumCache.allCaches[enumType.FullName] = cache;
        }

        if (cache.Count == 0)
        {
            foreach (string name in Enum.GetNames(enumType))
            {
                cache[name] = (Enum)Enum.Parse(enumType, name);
            }
        }

        return cache;
    }
}
