/*
 * Holds static price and time buffers plus name keys for pizza decorations, and wraps the stored
 * purchase, chosen-image and overall decoration-level values. Reads go through PlayerPrefsX.GetInt
 * and writes through PlayerPrefs.SetInt, each under a fixed prefix.
 */
using UnityEngine;

public class DecoratePizzaData : MonoBehaviour
{
	public const string KEY_TIME_WAIT = "Dem7";
	public const int MAX_LEVEL_DECORATE = 15;
	public const string KEY_CLAIM_PIZZA = "KEY_CLAIM_PIZZA";
	private const string Key_Buy_Decorate = "DecoratePizza";
	private const string Key_Use_Decorate = "DecoratePizzaUse";
	private const string Key_Level_Decorate = "DecoratePizzaLevel";


	public static int[] PriceCoin = new int[3];
	public static int[] PriceGem = new int[3];
	public static int[] TimeWait = new int[3];
	public static int[] PriceTime = new int[3];

	public static bool isDecorate = false;

	/// <summary>
	/// Name keys that callers pass in; for example, GetValues("left0") reads key
	/// "DecoratePizzaleft0".
	/// </summary>
	public static string _nameDrink = "left";
	public static string _nameFood = "right";
	public static string _nameTable = "table";
	public static string _nameTree = "tree";
	public static string _namePicture = "picture";

	void Start () {
	
	}

	/// <summary>
	/// Returns 0 when nothing has been stored.
	/// </summary>
	public static int GetValues(string playerPrefName)
	{
		int checkBuy = PlayerPrefsX.GetInt(Key_Buy_Decorate + playerPrefName, 0);
		return checkBuy;
	}
	public static void SetValues(string playerPrefName, int value)
	{
		PlayerPrefs.SetInt(Key_Buy_Decorate + playerPrefName, value);
	}

	public static int GetImageUse(string playerPrefName)
	{
		int checkBuy = PlayerPrefsX.GetInt(Key_Use_Decorate + playerPrefName, 0);
		return checkBuy;
	}
	public static void SetImageUse(string playerPrefName, int value)
	{
		PlayerPrefs.SetInt(Key_Use_Decorate + playerPrefName, value);
	}
		
	public static void AddLevelDecorate(int value)
	{
		// Adds to the stored total, which defaults to 0; for example, stored 4 plus value 1 saves
		// 5. The UI is then refreshed if present, and achievements are notified.
		PlayerPrefs.SetInt(Key_Level_Decorate, PlayerPrefsX.GetInt(Key_Level_Decorate, 0) + value);
		if (UIDecorateControl.instace)
		{
			UIDecorateControl.instace.UpdateStatusProcess();
		}
		AchievementControl.AchievementDecorate();
	}
	public static int GetLevelDecorate()
	{
		return PlayerPrefsX.GetInt(Key_Level_Decorate, 0);
	}
}
