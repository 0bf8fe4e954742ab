using System.Collections.Generic;

public static class ListExtensions
{
    /// <summary>
    /// A uniformly random element; default(T) for an empty list.
    /// </summary>
    public static T PickRandom<T>(this IList<T> list)
    {
        if (list.Count == 0)
        {
            return default(T);
        }

        return list[UnityEngine.Random.Range(0, list.Count)];
    }

    /// <summary>
    /// A new list without the null and destroyed entries.
    /// </summary>
    public static List<T> RemoveNull<T>(this List<T> list) where T : UnityEngine.Object
    {
        List<T> result = new List<T>();
        foreach (T item in list)
        {
            // UnityEngine.Object's operator: a destroyed object compares equal to null.
            if (item != null)
            {
                result.Add(item);
            }
        }

        return result;
    }
}
