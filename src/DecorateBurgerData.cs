/*
 * Holds the burger restaurant's decoration prices and wait times in static arrays. It also stores
 * ownership, the in-use choice and the decoration level in player prefs under keys starting with
 * "DecorateBurger". DecorateBurger and CountTimeDecorate read and write these values.
 */
using UnityEngine;

public class DecorateBurgerData : MonoBehaviour
{
	public const string KEY_TIME_WAIT = "Dem1";
	/// <summary>
	/// Three entries each, indexed by item number minus one. They start at zero.
	/// </summary>
	public static int[] PriceCoin = new int[3];
	public static int[] PriceGem = new int[3];
	public static float[] TimeWait = new float[3];
	public static int[] PriceTime = new int[3];
	public static bool isDecorate = false;
	public static string _nameCar = "car";
	public static string _nameChar = "char";
	public static string _nameTable = "table";
	public static string _nameFlower = "flower";
	public static string _nameMachine = "machine";
	public const int MAX_LEVEL_DECORATE = 15;
    public const string KEY_CLAIM_BURGER = "KEY_CLAIM_BURGER";
	private void Start()
	{
	}
	public static int GetValues(string playerPrefName)
	{
		return PlayerPrefsX.GetInt("DecorateBurger" + playerPrefName, 0);
	}
	public static void SetValues(string playerPrefName, int value)
	{
		PlayerPrefs.SetInt("DecorateBurger" + playerPrefName, value);
	}
	public static int GetImageUse(string playerPrefName)
	{
		return PlayerPrefsX.GetInt("DecorateBurgerUse" + playerPrefName, 0);
	}
	public static void SetImageUse(string playerPrefName, int value)
	{
		PlayerPrefs.SetInt("DecorateBurgerUse" + playerPrefName, value);
	}
	/// <summary>
	/// Adds to the saved level, then refreshes the progress UI if it exists and checks decoration
	/// achievements.
	/// </summary>
	public static void AddLevelDecorate(int value)
	{
		PlayerPrefs.SetInt("DecorateBurgerLevel", PlayerPrefsX.GetInt("DecorateBurgerLevel", 0) + value);
		if (UIDecorateControl.instace)
		{
			UIDecorateControl.instace.UpdateStatusProcess();
		}
		AchievementControl.AchievementDecorate();
	}
	public static int GetLevelDecorate()
	{
		return PlayerPrefsX.GetInt("DecorateBurgerLevel", 0);
	}
}
