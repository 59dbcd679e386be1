/*
 * Holds the donut level's upgrade levels, prices and cooking times in static fields that every
 * script can read, and reads and writes stored values under keys prefixed with "Donut".
 * DragButton2 fills the price and time fields from its database when it is enabled, and its tap
 * handler then reads them for clock durations and animation names.
 */
using UnityEngine;

public class DonutData : MonoBehaviour {
	public static int CoffeUp;
	public static int CoffeMachineUp;
	public static int VanillaUp;
	public static int ChocolateUp;
	public static int ChocolateIcingUp;
	public static int SugarUp;
	public static int JellyUp;
	public static int SwirlUp;
	public static int HoleUp;
	public static int HoleMachineUp;
	public static int PanDonutUp;

	public static int PriceCoffe;
	public static int PriceVanilla;
	public static int PriceChocolate;
	public static int PriceChocolateIcing;
	public static int PriceSugar;
	public static int PriceJelly;
	public static int PriceSwirl;
	public static int PriceHole;

	/// <summary>
	/// Starting values only; LoadTimeItem in DragButton2 overwrites all three when a button is
	/// enabled.
	/// </summary>
	public static int TimeHole = 7;
	public static int TimeDonutPan = 7;
	public static int TimeCoffe = 7;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public static int GetValues(string playerPrefName)
	{
		
		// The key becomes "Donut" plus the given name, so GetValues("PanDonut") reads
		// "DonutPanDonut", with 1 passed as the fallback.
		return PlayerPrefsX.GetInt("Donut"+playerPrefName,1);
	}
	
	public static void SetValues(string playerPrefName, int value)
	{
		PlayerPrefs.SetInt("Donut"+playerPrefName, value);
	}
	public static int GetTime(string playerPrefName)
	{
		// Same key scheme as GetValues, but with 7 passed as the fallback.
		return PlayerPrefsX.GetInt("Donut"+playerPrefName,7);
	}
}
