using System;
using UnityEngine;

/// <summary>
/// A DateTime that BinaryFormatter and JsonUtility can both keep: it is stored as text written by
/// DateTimeExtension, so it holds whole seconds only.
/// </summary>
[Serializable]
public class PersistedDateTime
{
    [SerializeField]
    private string dateTimeString;

    public DateTime value
    {
        get
        {
            // Nothing stored yet reads as DateTime.MinValue.
            return dateTimeString.DateFromString();
        }
        set
        {
            dateTimeString = value.FormattedString();
        }
    }

    public static PersistedDateTime Now()
    {
        PersistedDateTime dateTime = new PersistedDateTime();
        dateTime.value = DateTime.Now;
        return dateTime;
    }
}
