using UnityEngine;

/// <summary>
/// luu gia level, time upgrade
/// </summary>
public class MexicanData : MonoBehaviour
{
    /// <summary>
    /// Upgrade times default to 7, matching the fallback in GetTime.
    /// </summary>
    public static int TimeBurrito = 7, TimeTaco = 7, TimeMachineGuacamol = 7, TimeSoda = 7;
    public static int PriceGuacamol, PriceMeatTaco, PriceMeatBurrito, PriceTomato, PriceSoda, PriceCheese, PriceBurrito, PriceTaco, PriceSalad, PriceRice;
    public static int BurritoUp, TacoUp, SaladUp, CheeseUp, TomatoUp, MeatTacoUp, MeatBurritoUp, RiceUp, SodaUp, GuacamolUp;
    public static int SodaMachineUp, GuacamolMachineUp;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// All keys are prefixed with "Mexican"; an unset value reads as level 1.
    /// </summary>
    public static int GetValues(string playerPrefName)
    {
        return PlayerPrefsX.GetInt("Mexican" + playerPrefName, 1);
    }

    /// <summary>
    /// Writes through PlayerPrefs while reads go through PlayerPrefsX, both with the same prefixed
    /// key.
    /// </summary>
    public static void SetValues(string playerPrefName, int value)
    {
        PlayerPrefs.SetInt("Mexican" + playerPrefName, value);
    }

    public static int GetTime(string playerPrefName)
    {
        return PlayerPrefsX.GetInt("Mexican" + playerPrefName, 7);
    }
}
