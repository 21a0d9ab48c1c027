using UnityEngine;

/// <summary>
/// The player's choices on the home screen, the unlock tables, and the progress kept between
/// starts of the game with the engine's PlayerPrefs.
/// </summary>
public static class Game
{
	public const string RateNowUrl = "https://example.com/rate";
	public const string MoreGamesUrl = "https://example.com/more-games";
	public const string LikeUrl = "https://example.com/like";

	public static int currentCar = 0;
	public static int currentMap = 0;
	/// <summary>0 cars, 1 maps, 2 missions, 3 store, 4 settings, 5 run result.</summary>
	public static int currentTab = 0;
	public static bool isHomeScreenVisible = true;
	public static bool tutorialOn = true;
	public static float currentScore = 0;
	public static float[] bestScore = new float[16];
	/// <summary>Stars needed for cars 0 to 9; cars 10 and 11 are bought.</summary>
	public static int[] carStarsRequired = {0, 3, 6, 9, 12, 16, 20, 25, 30, 36, 0, 0};
	public static int[] mapStarsRequired = {0, 8, 18};
	/// <summary>Whether cars 10 and 11 are bought.</summary>
	public static bool car1 = false;
	public static bool car2 = false;
	public static int adsRemoved = 0;
	public static int musicMuted = 0;

	public static void setTutorialOff()
	{
		tutorialOn = false;
		PlayerPrefs.SetInt("tutorial", 0);
		PlayerPrefs.Save();
	}

	/// <summary>Reads the saved progress; a new player gets the defaults.</summary>
	public static void Load()
	{
		for (int i = 0; i < 16; i++)
		{
			Common.starsCollected[i] = PlayerPrefs.GetInt("stars" + i, 0);
			bestScore[i] = PlayerPrefs.GetFloat("best" + i, 0);
		}
		Common.starsBought = PlayerPrefs.GetInt("starsBought", 0);
		car1 = PlayerPrefs.GetInt("car1", 0) == 1;
		car2 = PlayerPrefs.GetInt("car2", 0) == 1;
		adsRemoved = PlayerPrefs.GetInt("adsRemoved", 0);
		musicMuted = PlayerPrefs.GetInt("musicMuted", 0);
		tutorialOn = PlayerPrefs.GetInt("tutorial", 1) == 1;
	}

	public static void Save()
	{
		for (int i = 0; i < 16; i++)
		{
			PlayerPrefs.SetInt("stars" + i, Common.starsCollected[i]);
			PlayerPrefs.SetFloat("best" + i, bestScore[i]);
		}
		PlayerPrefs.SetInt("starsBought", Common.starsBought);
		PlayerPrefs.SetInt("car1", car1 ? 1 : 0);
		PlayerPrefs.SetInt("car2", car2 ? 1 : 0);
		PlayerPrefs.SetInt("adsRemoved", adsRemoved);
		PlayerPrefs.SetInt("musicMuted", musicMuted);
		PlayerPrefs.SetInt("tutorial", tutorialOn ? 1 : 0);
		PlayerPrefs.Save();
	}
}
