using System;

/// <summary>
/// DateTime extension.
/// </summary>
public static class DateTimeExtension
{
	/// <summary>
	/// Get the formatted string for the specified <paramref name="dateTime"/>.
	/// </summary>
	/// <param name="dateTime">Date time.</param>
	public static string FormattedString(this DateTime dateTime) 
	{
		// Invariant digits with a 24-hour clock so the result can be read back by DateFromString.
		return dateTime.ToString ("yyyy-MM-dd HH:mm:ss");
	}

	/// <summary>
	/// Get the <c>DateTime</c> object from a string. String is expected
	/// to be formatted by the <see cref="FormattedString"/> method.
	/// </summary>
	/// <param name="dateString">Date string.</param>
	public static DateTime DateFromString(this string dateString)
	{
		DateTime result;
		// Failed parsing is not reported; it returns DateTime.MinValue. Parsing uses the current
		// culture.
		DateTime.TryParse (dateString, out result);
		return result;
	}
}
