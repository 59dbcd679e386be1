/*
 * Holds cake-shop decoration data: static price and wait-time arrays of three entries, family name
 * strings, and PlayerPrefs accessors. The accessors put a different prefix on each key to keep
 * purchase values, in-use image numbers and the overall decoration level apart.
 */
using UnityEngine;

public class DecorateCakeData : MonoBehaviour
{
    public const string KEY_TIME_WAIT = "Dem2";
    public static int[] PriceCoin = new int[3];
    public static int[] PriceGem = new int[3];
    public static int[] TimeWait = new int[3];
    public static int[] PriceTime = new int[3];
    public static bool isDecorate = false;

    void Start()
    {

    }

    private const string Key_Buy_Decorate = "DecorateCake";
    private const string Key_Use_Decorate = "DecorateCakeUse";
    private const string Key_Level_Decorate = "DecorateCakeLevel";
    public const int MAX_LEVEL_DECORATE = 15;

    public static string _nameCrown = "crown";
    public static string _nameBag = "bag";
    public static string _nameTable = "table";
    public static string _nameFlower = "flower";
    public static string _nameMachine = "picture";

    public const string KEY_CLAIM_CAKE = "KEY_CLAIM_CAKE";

    /// <summary>
    /// Reads through PlayerPrefsX and writes through PlayerPrefs under the same prefixed key; a
    /// missing key reads as 0.
    /// </summary>
    public static int GetValues(string playerPrefName)
    {
        return PlayerPrefsX.GetInt(Key_Buy_Decorate + playerPrefName, 0);
    }

    public static void SetValues(string playerPrefName, int value)
    {
        PlayerPrefs.SetInt(Key_Buy_Decorate + playerPrefName, value);
    }

    public static int GetImageUse(string playerPrefName)
    {
        return PlayerPrefsX.GetInt(Key_Use_Decorate + playerPrefName, 0);
    }

    public static void SetImageUse(string playerPrefName, int value)
    {
        PlayerPrefs.SetInt(Key_Use_Decorate + playerPrefName, value);
    }

    /// <summary>
    /// Adds value to the stored level and refreshes the progress display only when a
    /// UIDecorateControl instance exists. It then calls AchievementControl.AchievementDecorate.
    /// </summary>
    public static void AddLevelDecorate(int value)
    {
        PlayerPrefs.SetInt(Key_Level_Decorate, PlayerPrefsX.GetInt(Key_Level_Decorate, 0) + value);

        if (UIDecorateControl.instace)
        {
            UIDecorateControl.instace.UpdateStatusProcess();
        }
		AchievementControl.AchievementDecorate ();
    }

    public static int GetLevelDecorate()
    {
        return PlayerPrefsX.GetInt(Key_Level_Decorate, 0);
    }
}
