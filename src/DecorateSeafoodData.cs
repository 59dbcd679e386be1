/*
 * Keeps the price tables and name prefixes for seafood decorations, and persists ownership, the
 * chosen variant and a total decoration level in PlayerPrefs. Each key is one prefix constant plus
 * a caller-supplied suffix, such as "bottle2".
 */
using UnityEngine;

public class DecorateSeafoodData : MonoBehaviour
{
	public const string KEY_TIME_WAIT = "Dem8";

	public const int MAX_LEVEL_DECORATE = 15;

	public const string KEY_CLAIM_SEAFOOD = "KEY_CLAIM_SEAFOOD";

	private const string Key_Buy_Decorate = "DecorateSeafood";

	private const string Key_Use_Decorate = "DecorateSeafoodUse";

	private const string Key_Level_Decorate = "DecorateSeafoodLevel";

	/// <summary>
	/// The three price and time arrays are indexed by item number minus one.
	/// </summary>
	public static int[] PriceCoin = new int[3];

	public static int[] PriceGem = new int[3];

	public static int[] TimeWait = new int[3];

	public static int[] PriceTime = new int[3];

	public static bool isDecorate = false;

	public static string _nameBottle = "bottle";

	public static string _nameChar = "char";

	public static string _nameTable = "table";

	public static string _nameTree = "tree";

	public static string _namePicture = "picture";

	private void Start()
	{
	}

	/// <summary>
	/// Returns 0 for items never bought. Callers treat any value above 0 as owned.
	/// </summary>
	public static int GetValues(string playerPrefName)
	{
		return PlayerPrefsX.GetInt("DecorateSeafood" + playerPrefName, 0);
	}

	public static void SetValues(string playerPrefName, int value)
	{
		PlayerPrefs.SetInt("DecorateSeafood" + playerPrefName, value);
	}

	/// <summary>
	/// Defaults to 0, the default look, when no variant has been chosen.
	/// </summary>
	public static int GetImageUse(string playerPrefName)
	{
		return PlayerPrefsX.GetInt("DecorateSeafoodUse" + playerPrefName, 0);
	}

	public static void SetImageUse(string playerPrefName, int value)
	{
		PlayerPrefs.SetInt("DecorateSeafoodUse" + playerPrefName, value);
	}

	/// <summary>
	/// Increases the saved level by value, refreshes the decoration progress UI only when it
	/// exists, and then runs the decoration achievement check.
	/// </summary>
	public static void AddLevelDecorate(int value)
	{
		PlayerPrefs.SetInt("DecorateSeafoodLevel", PlayerPrefsX.GetInt("DecorateSeafoodLevel", 0) + value);
		if ((bool)UIDecorateControl.instace)
		{
			UIDecorateControl.instace.UpdateStatusProcess();
		}
		AchievementControl.AchievementDecorate();
	}

	public static int GetLevelDecorate()
	{
		return PlayerPrefsX.GetInt("DecorateSeafoodLevel", 0);
	}
}
