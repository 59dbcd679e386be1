/*
 * Holds cake-shop upgrade levels, cooking times and prices as static fields shared by every
 * instance, and wraps saved-value access under keys prefixed with CakeShop.
 */
using UnityEngine;

public class CakeShopData : MonoBehaviour
{
    public static int CreamMachineUp;
    public static int CreamUp;
    public static int StrawBerryUp;
    public static int BlueBurryUp;
    public static int VanillaUp;
    public static int ChocolateFlakeUp;
    public static int ChocolateIcingUp;
    public static int PinkUp;
    public static int WhiteUp;
    public static int PanVanillaUp;
    public static int CanolliUp;
    public static int CanolliMachineUp;

    public static int TimeCream;
    public static int TimeVanilla;
    public static int TimeCanolli;

    public static int PriceCanolli;
    public static int PriceStrawBerry;
    public static int PriceBlueBurry;
    public static int PriceChocolateIcing;
    public static int PriceChocolateFlake;
    public static int PricePink;
    public static int PriceWhite;
    public static int PriceVanilla;
    public static int PriceCream;

    void Start()
    {
        
    }

    void Update()
    {
        
    }



    /// <summary>
    /// Builds the key by prefixing CakeShop, so "Cream" reads CakeShopCream. The default of 1 is
    /// returned through PlayerPrefsX when the key is absent.
    /// </summary>
    public static int GetValues(string playerPrefName)
    {
        return PlayerPrefsX.GetInt("CakeShop" + playerPrefName,1);
    }
    /// <summary>
    /// Writes through PlayerPrefs directly, while both getters read through PlayerPrefsX.
    /// </summary>
    public static void SetValues(string playerPrefName,int value)
    {
        PlayerPrefs.SetInt("CakeShop"+playerPrefName,value);
    }
    /// <summary>
    /// Uses the same key scheme as GetValues, but the fallback is 7.
    /// </summary>
    public static int GetTime(string playerPrefName)
    {
        return PlayerPrefsX.GetInt("CakeShop" + playerPrefName, 7);
    }
}
