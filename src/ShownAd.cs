/*
 * Stores one ad showing (its context, identifier and date) and answers questions about it from the
 * shared GameData: how many sessions started after it, how long ago it was shown, and which ad is
 * the latest for a given context.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ShownAd 
{
	//Descriptive Data
	public string context;
	public string identifier;
	public PersistedDateTime date;


	//Filtering Data
	public int GamesPlayedSinceAd()
	{
		DateTime shownDate = date.value;
		int count = 0;
		foreach (GameSession session in GameData.Instance.gameSessions)
		{
			if (session.startTime.value > shownDate)
			{
				count++;
			}
		}
		return count;
	}
	public TimeSpan TimeSinceShown()
	{
		return DateTime.Now - date.value;
	}

	//Finding ShownAds
	public static ShownAd MostRecentlyShownAd(string context)
	{
		ShownAd ad = null;
		foreach (ShownAd shownAd in GameData.Instance.GetShownAds())
		{
			if (shownAd.context != context)
				continue;

			if (ad == null ) 
			{
				ad = shownAd;
			}
			else if (shownAd.date.value > ad.date.value) {
				// Because the test is a strict greater-than, the earlier-listed ad wins a date
				// tie. Null is returned when no ad has the context.
				ad = shownAd;
			}
		}
		return ad;
	}

}
