/// <summary>
/// Ice cream shop upgrades, prices and cooking times, shared by the gameplay (DragButton9,
/// DragOrderFood9) and the upgrade screen (DragProductUpgrade9, SetInforProduct9). Levels are
/// saved under the "Cream" prefix like the other restaurants' data classes; a level never saved
/// reads as 1. The *Up levels read and write those saved values directly.
/// </summary>
public static class CreamData
{
    const string PREFIX = "Cream";

    public static int WaffleUp { get { return GetValues("WaffleUp"); } set { SetValues("WaffleUp", value); } }
    public static int CreamWaffleUp { get { return GetValues("CreamWaffleUp"); } set { SetValues("CreamWaffleUp", value); } }
    public static int SauceUp { get { return GetValues("SauceUp"); } set { SetValues("SauceUp", value); } }
    public static int CherryUp { get { return GetValues("CherryUp"); } set { SetValues("CherryUp", value); } }
    public static int CookieUp { get { return GetValues("CookieUp"); } set { SetValues("CookieUp", value); } }
    public static int CreamCookieUp { get { return GetValues("CreamCookieUp"); } set { SetValues("CreamCookieUp", value); } }
    public static int ChocolateUp { get { return GetValues("ChocolateUp"); } set { SetValues("ChocolateUp", value); } }
    public static int SprinkesUp { get { return GetValues("SprinkesUp"); } set { SetValues("SprinkesUp", value); } }
    public static int BeerUp { get { return GetValues("BeerUp"); } set { SetValues("BeerUp", value); } }
    public static int BeerMachineUp { get { return GetValues("BeerMachineUp"); } set { SetValues("BeerMachineUp", value); } }

    /// <summary>Current selling prices, loaded from the UpgradeIceCream table by DragButton9.</summary>
    public static int PriceWaffle, PriceCreamWaffle, PriceSauce, PriceCherry, PriceCookie, PriceCreamCookie,
        PriceChocolate, PriceSprinkes, PriceBeer;

    /// <summary>Cooking times in seconds; 7 until DragButton9 or an upgrade sets them.</summary>
    public static int TimeWaffle = 7;
    public static int TimeCookie = 7;
    public static float TimeBeer = 7f;

    public static int GetValues(string playerPrefName)
    {
        return PlayerPrefsX.GetInt(PREFIX + playerPrefName, 1);
    }

    public static void SetValues(string playerPrefName, int value)
    {
        UnityEngine.PlayerPrefs.SetInt(PREFIX + playerPrefName, value);
    }
}
