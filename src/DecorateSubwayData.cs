/*
 * Keeps three-slot static price and wait-time arrays and wraps PlayerPrefs storage for subway
 * decoration purchases, the image in use and a running decoration level. Reads go through
 * PlayerPrefsX.GetInt and writes through PlayerPrefs.SetInt, each under a fixed private prefix
 * joined to the caller's key.
 */
using UnityEngine;

public class DecorateSubwayData : MonoBehaviour {
	public const string KEY_TIME_WAIT = "Dem6";
	public static int[] PriceCoin = new int[3];
	public static int[] PriceGem = new int[3];
	public static int[] TimeWait = new int[3];
	public static int[] PriceTime = new int[3];	
	public const int MAX_LEVEL_DECORATE = 15;//max level decorate
	public const string KEY_CLAIM_SUBWAY = "KEY_CLAIM_SUBWAY";
	public static bool isDecorate = false;
	
	public static string _nameCandy = "candy";
	public static string _nameBox = "box";
	public static string _nameTable = "table";
	public static string _nameTree = "tree";
	public static string _nameMachine = "machine";
	
	private const string Key_Buy_Decorate = "DecorateSubway";//luu da mua
	private const string Key_Use_Decorate = "DecorateSubwayUse";//luu cai gi duoc su dung
	private const string Key_Level_Decorate = "DecorateSubwayLevel";// luu % level
	// Use this for initialization
	void Start () {
	}
	
	//Lay value
	public static int GetValues(string playerPrefName)
	{
		// A key that was never set reads as 0.
		return PlayerPrefsX.GetInt(Key_Buy_Decorate+playerPrefName,0);
	}
	
	//Set value
	public static void SetValues(string playerPrefName,int value)
	{
		PlayerPrefs.SetInt(Key_Buy_Decorate+playerPrefName,value);
	}
	
	//Lay value
	public static int GetImageUse(string playerPrefName)
	{
		// The caller's key is joined to a prefix separate from the purchase prefix, so both can
		// share one item name.
		return PlayerPrefsX.GetInt(Key_Use_Decorate+playerPrefName,0);
	}
	
	//Set value
	public static void SetImageUse(string playerPrefName,int value)
	{
		PlayerPrefs.SetInt(Key_Use_Decorate+playerPrefName,value);
	}
	
	public static void AddLevelDecorate(int value)
	{
		// Adds to the stored total; for example, stored 4 plus value 3 saves 7.
		PlayerPrefs.SetInt (Key_Level_Decorate, PlayerPrefsX.GetInt (Key_Level_Decorate, 0)+value);
		// The UI refresh runs only when that instance exists, but the level is saved either way.
		if (UIDecorateControl.instace) {
			UIDecorateControl.instace.UpdateStatusProcess ();
		}
		AchievementControl.AchievementDecorate ();
	}
	public static int GetLevelDecorate()
	{
		return PlayerPrefsX.GetInt (Key_Level_Decorate, 0);
	}
}
