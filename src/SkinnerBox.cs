using System;
using UnityEngine;

[System.Serializable]
public class SkinnerBox 
{
	//all boxes have the same time since last box

	//data
	public PersistedDateTime dateOpened;
	public int coinsReward;
	public int gemsReward;
	public string customRewardTag;

	//generation functions
	public static SkinnerBox CoinSkinnerBox()
	{
		return new SkinnerBox() { coinsReward = RandomCoinAmount() };
	}

	public static int RandomCoinAmount()
	{
		int minSteps = 2;
		int step = 10;

		// Random.Range with ints excludes the maximum, so this is 0 or 1 step: the reward is 20 or
		// 30 coins.
		int coins = 20 + (UnityEngine.Random.Range(0, minSteps) * step);
		return coins;
	}

	//time Math
	public static TimeSpan TimeSpanBetweenBoxes()
	{
		// The interval is in seconds, e.g. 3600 gives one hour between boxes.
		int inSeconds = Singleton<GameVariables>.Instance.skinnerBoxTimeInterval;
		return new TimeSpan(0,0,inSeconds);
	}
}
