/*
 * Static helpers keep the cream-theme decoration state in PlayerPrefs: purchase values and in-use
 * sprite numbers under prefixed keys, plus one cumulative decoration level. The shared price and
 * wait arrays hold three entries each.
 */
using UnityEngine;

public class DecorateCreamData : MonoBehaviour
{

	public const string KEY_TIME_WAIT="Dem9";
	public const int MAX_LEVEL_DECORATE=15;
	public const string KEY_CLAIM_CREAM = "KEY_CLAIM_CREAM";

	private const string Key_Buy_Decorate = "DecorateCream";
	private const string Key_Use_Decorate = "DecorateCreamUse";
	private const string Key_Level_Decorate = "DecorateCreamLevel";


	public static int[] PriceCoin = new int[3];
	public static int[] PriceGem = new int[3];
	public static int[] TimeWait = new int[3];

	public static int[] PriceTime = new int[3];

	public static bool isDecorate = false;

	public static string _nameCandy = "candy";
	public static string _nameAnimal = "bear";
	public static string _nameTable = "table";
	public static string _nameFlower = "flower";
	public static string _namePicture = "picture";

	void Start ()
	{
		
	}
	
	/// <summary>
	/// Keys join the prefix with the name, such as "DecorateCream" plus "candy0"; a missing key
	/// reads as 0.
	/// </summary>
	public static int GetValues (string playerPrefName)
	{
		return PlayerPrefsX.GetInt (Key_Buy_Decorate + playerPrefName, 0);
	}

	public static void SetValues (string playerPrefName, int value)
	{
		PlayerPrefs.SetInt (Key_Buy_Decorate + playerPrefName, value);
	}

	public static int GetImageUse (string playerPrefName)
	{
		return PlayerPrefsX.GetInt (Key_Use_Decorate + playerPrefName, 0);
	}

	public static void SetImageUse (string playerPrefName, int value)
	{
		PlayerPrefs.SetInt (Key_Use_Decorate + playerPrefName, value);
	}

	/// <summary>
	/// Adds value to the stored level, refreshes the decoration UI when one exists, and then runs
	/// the decoration achievement check.
	/// </summary>
	public static void AddLevelDecorate(int value){
		PlayerPrefs.SetInt (Key_Level_Decorate, PlayerPrefsX.GetInt (Key_Level_Decorate, 0) + value);

		if (UIDecorateControl.instace) {
			UIDecorateControl.instace.UpdateStatusProcess ();
		}

		AchievementControl.AchievementDecorate ();
	}

	public static int GetLevelDecorate(){
		return PlayerPrefsX.GetInt (Key_Level_Decorate, 0);
	}
}
