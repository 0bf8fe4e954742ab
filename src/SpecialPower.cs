/*
 * Defines four special powers as static instances built in the static constructor, plus a list of
 * them in that order that the identifier lookup scans.
 */
using System.Collections.Generic;

public class SpecialPower
{
	public string name;
	public string identifier;

	public static SpecialPower BubbleShield;
	public static SpecialPower Nuke;
	public static SpecialPower CoinBoost;
	public static SpecialPower ScoreBoost;

	public static List<SpecialPower> AllPowers;

	public SpecialPower(string name, string identifier)
	{
		this.name = name;
		this.identifier = identifier;
	}
	public static SpecialPower PowerWithIdentifier(string identifier)
	{
		SpecialPower returnPower = null;
		// The scan has no early exit, so with duplicate identifiers the last match wins. An
		// unknown identifier returns null. The comparison is ordinal and case-sensitive.
		foreach (SpecialPower power in AllPowers)
		{
			if (power.identifier == identifier)
			{
				returnPower = power;
			}
		}
		return returnPower;
	}

	static SpecialPower()
	{
		BubbleShield = new SpecialPower("BubbleShield", "bubbleShield");
		Nuke = new SpecialPower("Nuke", "nuke");
		CoinBoost = new SpecialPower("Coin Boost", "coinBoost");
		ScoreBoost = new SpecialPower("Score Boost", "scoreBoost");

		AllPowers = new List<SpecialPower>(){
			BubbleShield,
			Nuke,
			CoinBoost,
			ScoreBoost
		};
	}

}
