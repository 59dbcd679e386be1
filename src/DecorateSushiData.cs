/*
 * Holds the sushi decoration shop's shared prices and wait times, and persists ownership, the
 * selected variant and the total decoration level in PlayerPrefs under prefixed keys. The static
 * arrays start as zeros, so until something assigns them every slot displays as Free with no wait.
 */
using UnityEngine;

public class DecorateSushiData : MonoBehaviour
{

    private const string Key_Buy_Decorate = "DecorateSushi";
    private const string Key_Use_Decorate = "DecorateSushiUse";
    private const string Key_Level_Decorate = "DecorateSushiLevel";

    /// <summary>
    /// Indexes 0 to 2 hold variants 1 to 3, and the same slots serve every decoration type.
    /// </summary>
    public static int[] PriceCoin = new int[3];
    public static int[] PriceGem = new int[3];
    public static int[] TimeWait = new int[3];
    public static int[] PriceTime = new int[3];
    public static bool isDecorate = false;

    /// <summary>
    /// Matches the literal prefix DecorateSushi writes for purchase timers.
    /// </summary>
    public const string KEY_TIME_WAIT = "Dem3";
    public const int MAX_LEVEL_DECORATE = 15;
    public const string KEY_CLAIM_SUSHI = "KEY_CLAIM_SUSHI";

    public static string _nameTree = "tree";
    public static string _nameChar = "char";
    public static string _nameTable = "table";
    public static string _namePlant = "plant";
    public static string _namePicture = "picture";

    void Start()
    {
    }

    public static int GetValues(string playerPrefName)
    {
        // The key is the prefix plus the given name, for example DecorateSushitree2; an unset key
        // reads as 0, meaning not owned.
        return PlayerPrefsX.GetInt(DecorateSushiData.Key_Buy_Decorate + playerPrefName, 0);
    }

    public static void SetValues(string playerPrefName, int value)
    {
        PlayerPrefs.SetInt(DecorateSushiData.Key_Buy_Decorate + playerPrefName, value);
    }

    public static int GetImageUse(string playerPrefName)
    {
        return PlayerPrefsX.GetInt(DecorateSushiData.Key_Use_Decorate + playerPrefName, 0);
    }

    public static void SetImageUse(string playerPrefName, int value)
    {
        PlayerPrefs.SetInt(DecorateSushiData.Key_Use_Decorate + playerPrefName, value);
    }

    public static void AddLevelDecorate(int value)
    {
        // Adds to the stored level, refreshes the progress display if its controller exists, then
        // updates achievements.
        PlayerPrefs.SetInt(DecorateSushiData.Key_Level_Decorate, PlayerPrefsX.GetInt(DecorateSushiData.Key_Level_Decorate, 0) + value);

        if (UIDecorateControl.instace)
        {
            UIDecorateControl.instace.UpdateStatusProcess();
        }
        AchievementControl.AchievementDecorate();

    }

    public static int GetLevelDecorate()
    {
        return PlayerPrefsX.GetInt(DecorateSushiData.Key_Level_Decorate, 0);
    }

}
