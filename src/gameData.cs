using UnityEngine;

/// <summary>
/// Saved progress over PlayerPrefs: cash, the newest unlocked level and mission, reward coins, sound and
/// the first-time flag.
/// </summary>
public static class gameData
{
	public static int GetCoins()
	{
		return PlayerPrefs.GetInt("cash");
	}

	public static void AddCoins(int coins)
	{
		PlayerPrefs.SetInt("cash", GetCoins() + coins);
	}

	public static int GetCurrentLevel()
	{
		return PlayerPrefs.GetInt("currentLevel", 1);
	}

	public static void SetCurrentLevel(int level)
	{
		PlayerPrefs.SetInt("currentLevel", level);
	}

	public static int GetCurrentMission()
	{
		return PlayerPrefs.GetInt("currentMission", 1);
	}

	public static void SetCurrentMission(int mission)
	{
		PlayerPrefs.SetInt("currentMission", mission);
	}

	public static int GetRewardCoin()
	{
		return PlayerPrefs.GetInt("rewardCoin");
	}

	public static void SetRewardCoin(int coins)
	{
		PlayerPrefs.SetInt("rewardCoin", coins);
	}

	// 1 is sound on.
	public static int GetSoundStatus()
	{
		return PlayerPrefs.GetInt("soundStatus", 1);
	}

	public static int GetFirstTimeStatus()
	{
		return PlayerPrefs.GetInt("firstTime");
	}

	public static void SetFirstTimeStatus()
	{
		PlayerPrefs.SetInt("firstTime", 1);
	}
}
