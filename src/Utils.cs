/*
 * Checks for null or zero-length strings.
 */
using UnityEngine;

public static class Utils
{
    public static bool IsEmpty(object obj)
    {
        bool isEmpty = false;

        if (obj == null)
        {
            isEmpty = true;
        }
        else if (obj is string && ((string)obj).Length == 0)
        {
            isEmpty = true;
        }

        // Whitespace strings and empty collections are not treated as empty.
        return isEmpty;
    }
}
