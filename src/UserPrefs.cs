using UnityEngine;

/// <summary>
/// The player's settings and progress, kept through PlayerPrefs. A key that was never saved keeps the
/// value below: a new player has sound and music on, level 1 of episode 1, vehicle 1 (1-based) and the
/// first mode and episode unlocked.
/// </summary>
public static class UserPrefs
{
	public static bool isSound = true, isMusic = true, isGameplaySound = true, isAudioDisabled, isloading;
	public static int totalCoins, coinsCollected, CoinsToAdd;
	public static int currentLevel = 1, currentVehicle = 1, currentLevelForRateUs = 1;
	public static bool isRatesUS, RateUsNeverClicked, isAppFirstLaunch = true;
	public static bool isIgnoreAds, isCoinsPurchsed, isAllUnlocked, isAmazonBuild;
	public static string adLastTime = "";
	public static int adCounter, accelerometerFactor, resolution;
	public static bool isPrimaryControls = true, ShowCategory;
	public static float height = 3, distance = 6;
	public static int highScore, currentScore;

	/// <summary>Indexed by episode - 1: the highest unlocked level of each episode.</summary>
	public static int[] unlockLevelsArrays = { 1, 1, 1, 1, 1 };
	public static bool[] modesUnlockArray = { true, false, false, false, false };
	/// <summary>Episodes are the game modes (see currentEpisode), so both names hold one array.</summary>
	public static bool[] episodeUnlockArray = modesUnlockArray;
	public static bool[] vehicleUnlockArray = { true, false, false, false, false };

	/// <summary>
	/// Episodes follow the game mode picked in the main menu: the normal mode is episode 1, the career
	/// in GameScene, and every other mode races online.
	/// </summary>
	public static int currentEpisode { get { return (int)Constants.GameMode + 1; } }

	public static bool isMultiplayerMode { get { return currentEpisode != 1; } }

	/// <summary>The saved values are loaded on first use, before the first screen reads them.</summary>
	static UserPrefs()
	{
		Load();
	}

	public static void Load()
	{
		Keep(false);
	}

	public static void Save()
	{
		Keep(true);
		PlayerPrefs.Save();
	}

	static void Keep(bool save)
	{
		Bool("isSound", ref isSound, save);
		Bool("isMusic", ref isMusic, save);
		Bool("isGameplaySound", ref isGameplaySound, save);
		Bool("isAudioDisabled", ref isAudioDisabled, save);
		Int("totalCoins", ref totalCoins, save);
		Int("coinsCollected", ref coinsCollected, save);
		Int("currentLevel", ref currentLevel, save);
		Int("currentVehicle", ref currentVehicle, save);
		Int("currentLevelForRateUs", ref currentLevelForRateUs, save);
		Bool("isRatesUS", ref isRatesUS, save);
		Bool("RateUsNeverClicked", ref RateUsNeverClicked, save);
		Bool("isAppFirstLaunch", ref isAppFirstLaunch, save);
		Bool("isIgnoreAds", ref isIgnoreAds, save);
		Bool("isCoinsPurchsed", ref isCoinsPurchsed, save);
		Bool("isAllUnlocked", ref isAllUnlocked, save);
		Int("adCounter", ref adCounter, save);
		Int("accelerometerFactor", ref accelerometerFactor, save);
		Int("resolution", ref resolution, save);
		Bool("isPrimaryControls", ref isPrimaryControls, save);
		Float("height", ref height, save);
		Float("distance", ref distance, save);
		Int("highScore", ref highScore, save);
		if (save)
		{
			PlayerPrefs.SetString("adLastTime", adLastTime);
		}
		else
		{
			adLastTime = PlayerPrefs.GetString("adLastTime", adLastTime);
		}
		for (int i = 0; i < unlockLevelsArrays.Length; i++)
		{
			Int("unlockLevels" + i, ref unlockLevelsArrays[i], save);
			Bool("modesUnlock" + i, ref modesUnlockArray[i], save);
			Bool("vehicleUnlock" + i, ref vehicleUnlockArray[i], save);
		}
	}

	static void Int(string key, ref int value, bool save)
	{
		if (save)
		{
			PlayerPrefs.SetInt(key, value);
		}
		else
		{
			value = PlayerPrefs.GetInt(key, value);
		}
	}

	static void Bool(string key, ref bool value, bool save)
	{
		int stored = value ? 1 : 0;
		Int(key, ref stored, save);
		value = stored == 1;
	}

	static void Float(string key, ref float value, bool save)
	{
		if (save)
		{
			PlayerPrefs.SetFloat(key, value);
		}
		else
		{
			value = PlayerPrefs.GetFloat(key, value);
		}
	}
}
