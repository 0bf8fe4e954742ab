/*
 * Extension helpers that format numbers, escape URLs, add a combining strike-through and build
 * Unity rich-text markup. They also turn camelCase identifiers into lower-case words for display.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static System.String;

public static class StringExtensions
{
    // Format ints as a comma seperated string. 100000 -> 100,000
    public static string FormattedInt(this int count)
    {
        // The "n0" format uses the current culture's group separator, so the output can differ by
        // locale, for example "100.000" instead of "100,000".
        return $"{count:n0}";
    }

    public static string EscapeURL(this string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    public static string StrikeThrough(this string s)
    {
        var strikethrough = Empty;
        foreach (char c in s)
        {
            strikethrough = strikethrough + c + '\u0336';
        }

        return strikethrough;
    }

    public static string RichTextTag(this string s, string tag, string tagValue = null)
    {
        string firstTag = tag;
        if (tagValue != null)
        {
            firstTag = firstTag + "=" + tagValue;
        }

        string secondTag = tag;
        // Only the opening tag carries the value: ("size", "14") gives "<size=14>text</size>".
        return Format("<{0}>{1}</{2}>", firstTag, s, secondTag);
    }

    public static string RichTextColor(this string s, string color)
    {
        return s.RichTextTag("color", color);
    }

    public static string RichTextBold(this string s)
    {
        return s.RichTextTag("b");
    }

    public static string RichTextSize(this string s, int size)
    {
        return s.RichTextTag("size", size.ToString());
    }
    
    public static string DisplayCamelCaseString(this string camelCase)
    {
        // Null or empty input returns an empty string rather than throwing.
        if (camelCase == null || camelCase.Length <= 0)
        {
            return string.Empty;
        }

        var camelCaseValueToChars = new List<char>();
        camelCaseValueToChars.Add(camelCase[0]);
        // The first character is copied unchanged, so "PlayerSpeed" becomes "Player speed". Each
        // later capital starts a new word, so "HUD" becomes "H u d".
        foreach (char c in camelCase.Skip(1))
        {
            if (char.IsUpper(c))
            {
                camelCaseValueToChars.Add(' '); // Seperate strings
                camelCaseValueToChars.Add(char.ToLower(c)); // Convert to lower
            }
            else
            {
                camelCaseValueToChars.Add(c);
            }
        }

        return new string(camelCaseValueToChars.ToArray());
    }
    
    public static List<string> CamelDisplayAll(this List<string> stringArray)
    {
        var displayCamelCased = new List<string>();
        foreach (var value in stringArray)
        {
            // A null element becomes an empty string, but a null list throws.
            displayCamelCased.Add(value.DisplayCamelCaseString());
        }

        return displayCamelCased;
    }
}
