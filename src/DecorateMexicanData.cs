/*
 * Holds the shared price tables and the stored state for the decoration shop: which items are
 * bought, which one each slot shows, and a total decoration level. Each key is built from a fixed
 * prefix plus the slot name and item id, for example "DecorateMexican" plus "char3". Reads default
 * to 0 when nothing has been stored.
 */
using UnityEngine;

public class DecorateMexicanData : MonoBehaviour
{
    /// <summary>
    /// Three entries each, indexed by item id minus 1, for both coin and gem prices.
    /// </summary>
    public static int[] PriceCoin = new int[3];
    public static int[] PriceGem = new int[3];

    /// <summary>
    /// Hours to wait after a purchase, added to the current time by the shop.
    /// </summary>
    public static int[] TimeWait = new int[3];
    public static int[] PriceTime = new int[3];
    public static bool isDecorate = false;

    /// <summary>
    /// The same prefix is used as a literal in the shop for the countdown keys.
    /// </summary>
    public const string KEY_TIME_WAIT = "Dem4";
    public const int MAX_LEVEL_DECORATE = 15;

    public const string KEY_CLAIM_MEXICAN = "KEY_CLAIM_MEXICAN";

    public static string _nameAnimal = "animal";
    public static string _nameChar = "char";
    public static string _nameTable = "table";
    public static string _nameTree = "tree";
    public static string _namePicture = "picture";

    private const string Key_Buy_Decorate = "DecorateMexican";
    private const string Key_Use_Decorate = "DecorateMexicanUse";
    private const string Key_Level_Decorate = "DecorateMexicanLevel";
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// A value above 0 means that the item is owned.
    /// </summary>
    public static int GetValues(string playerPrefName)
    {
        return PlayerPrefsX.GetInt(Key_Buy_Decorate + playerPrefName, 0);
    }
    public static void SetValues(string playerPrefName, int value)
    {
        PlayerPrefs.SetInt(Key_Buy_Decorate + playerPrefName, value);
    }

    /// <summary>
    /// Gives the selected item id, 0..3, for a slot.
    /// </summary>
    public static int GetImageUse(string playerPrefName)
    {
        return PlayerPrefsX.GetInt(Key_Use_Decorate + playerPrefName, 0);
    }
    public static void SetImageUse(string playerPrefName, int value)
    {
        PlayerPrefs.SetInt(Key_Use_Decorate + playerPrefName, value);
    }
    /// <summary>
    /// Adds value to the stored level, refreshes the decorate UI only when its instance exists, and
    /// then updates achievements.
    /// </summary>
    public static void AddLevelDecorate(int value)
    {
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
