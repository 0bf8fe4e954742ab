/*
 * Returns the first eight hex digits of a fresh random GUID.
 */
using System;

public class RandomGUID
{
	public static string Get()
	{
		return Guid.NewGuid().ToString().Replace("-", string.Empty).Substring(0,8);
	}
}
