/*
 * Static state and helpers for endless mode across nine restaurants, indexed 0–8 from Burger to
 * Cream. It holds the per-level tables for the seven endless levels, the PlayerPrefs keys for
 * unlock flags, best scores and tickets, and level-range arithmetic that sums per-level "LevelUp"
 * values. The static indexRestaurant is a shared selector read by the name, table and best-score
 * helpers, so callers set it before using them. The unlock helpers take an explicit id instead.
 */
using UnityEngine;

public class SupportEndless : MonoBehaviour
{
    public static bool hasVipEndless;
    public static State_Endless StateEndless;

    /// <summary>
    /// Full-star thresholds equal 3 times the level count of each range: 15 Burger levels, 25 Cake
    /// levels and 30 levels for every later restaurant.
    /// </summary>
    private static int num_full_star_burger = 45;
    private static int num_full_star_cake = 75;
    private static int num_full_star_other = 90;
    /// <summary>
    /// From index 2 onward, each restaurant starts at level 41 + 30 × (index − 2) and spans 30
    /// levels.
    /// </summary>
    private static int start_lv_default = 41;
    private static int num_level_default = 30;
    public const string NUM_TICKET_ENDLESS = "NUM_TICKET_ENDLESS";
    public const string KEY_OPEN_ENDLESS = "KEY_OPEN_ENDLESS";
    public const int NumTicketAddUnlockBurger = 3;
    public const int NumTicketAddUnlock = 1;
    public static int PriceUnlock = 149;
    public static int PriceCoinUnlock = 499;
    public static int indexRestaurant = 0;
    public static int priceBuyX1 = 199;
    public static int priceBuyX3 = 549;

    public const string OPEN_ENDLESS_BURGER = "OPEN_ENDLESS_BURGER";
    public const string OPEN_ENDLESS_CAKE = "OPEN_ENDLESS_CAKE";
    public const string OPEN_ENDLESS_MEXICAN = "OPEN_ENDLESS_MEXICAN";
    public const string OPEN_ENDLESS_DONUT = "OPEN_ENDLESS_DONUT";
    public const string OPEN_ENDLESS_SUBWAY = "OPEN_ENDLESS_SUBWAY";
    public const string OPEN_ENDLESS_SUSHI = "OPEN_ENDLESS_SUSHI";
    public const string OPEN_ENDLESS_PIZZA = "OPEN_ENDLESS_PIZZA";
    public const string OPEN_ENDLESS_SEAFOOD = "OPEN_ENDLESS_SEAFOOD";
    public const string OPEN_ENDLESS_CREAM = "OPEN_ENDLESS_CREAM";

    public const string BEST_SCORE_BURGER = "BEST_SCORE_BURGER";
    public const string BEST_SCORE_CAKE = "BEST_SCORE_CAKE";
    public const string BEST_SCORE_MEXICAN = "BEST_SCORE_MEXICAN";
    public const string BEST_SCORE_DONUT = "BEST_SCORE_DONUT";
    public const string BEST_SCORE_SUBWAY = "BEST_SCORE_SUBWAY";
    public const string BEST_SCORE_SUSHI = "BEST_SCORE_SUSHI";
    public const string BEST_SCORE_PIZZA = "BEST_SCORE_PIZZA";
    public const string BEST_SCORE_SEAFOOD = "BEST_SCORE_SEAFOOD";
    public const string BEST_SCORE_CREAM = "BEST_SCORE_CREAM";

    // Bien chay
    public static int[] List_Goal_Endless = new int[7];
    /// <summary>
    /// Each array has one slot per endless level, indexed by LevelEndless − 1.
    /// </summary>
    public static int[] List_Time_Cus = new int[7];
    public static int[] List_Time_Init_Cus = new int[7];
    public static int[] List_Time_Burn = new int[7];
    public static int[] List_Coin_Init_Vip = new int[7];

    /// <summary>
    /// These reward arrays are filled from the database by RewardEndlessMap.LoadRewardEndless and
    /// read when the level reward is built.
    /// </summary>
    public static int[] List_Reward_Coin = new int[7];
    public static int[] List_Reward_Gem = new int[7];
    public static int[] List_Reward_HappyHour = new int[7];
    public static int[] List_Reward_Groceries = new int[7];
    public static int[] List_Reward_Lollipop = new int[7];
    public static int[] List_Reward_Ticket = new int[7];
    public static int[] List_Reward_Percent_Coin = new int[7];

    /// <summary>
    /// Endless level, 1-based when used as an index; the default 0 is not a valid level.
    /// </summary>
    public static int LevelEndless = 0;
    public static int GoalEndless = 0;
    public static int Id_Restaurant_Click = 0;

    public const string COIN_EARN_ENDLESS = "COIN_EARN_ENDLESS";
    public const string KEY_INDEX_RESTAURANT = "KEY_INDEX_RESTAURANT";
    public const string KEY_LEVEL_ENDLESS = "KEY_LEVEL_ENDLESS";
    public static bool isTutorial = false;

    /// <summary>
    /// Level ranges are 1–15 for id 0 and 16–40 for id 1; for id 3 they are 41 + 30 = 71 to 100.
    /// Missing LevelUp keys count as 0, and the summed score is compared with that restaurant's
    /// threshold. A negative id falls through to the 1–15 range but is held to the 90-star
    /// threshold.
    /// </summary>
    public static bool GetStarRestaurant(int idRestaurant)
    {
        int score = 0;
        var firstLevelOfRestaurant = 1;
        var lastLevelOfRessaurant = 15;

        if (idRestaurant == 1)
        {
            firstLevelOfRestaurant = 16;
            lastLevelOfRessaurant = 40;
        }
        else if (idRestaurant > 1)
        {
            firstLevelOfRestaurant = start_lv_default + num_level_default * (idRestaurant - 2);
            lastLevelOfRessaurant = firstLevelOfRestaurant + num_level_default - 1;
        }
        for (int i = firstLevelOfRestaurant; i <= lastLevelOfRessaurant; i++)
        {
            score += PlayerPrefs.GetInt("LevelUp" + i, 0);
        }

        if (idRestaurant == 0)
        {
            if (score >= num_full_star_burger)
            {
                return true;
            }
        }
        else if (idRestaurant == 1)
        {
            if (score >= num_full_star_cake)
            {
                return true;
            }
        }
        else
        {
            if (score >= num_full_star_other)
            {
                return true;
            }

        }
        return false;
    }

    /// <summary>
    /// name cho db
    /// </summary>
    /// <returns></returns>
    public static string CheckNameRestaurant()
    {
        // Returns the database table suffix for indexRestaurant; an out-of-range index returns
        // empty, leaving the bare "EndlessReward" table name.
        switch (indexRestaurant)
        {
            case 0:
                return "Burger";
            case 1:
                return "Cake";
            case 2:
                return "Mexican";
            case 3:
                return "Donut";
            case 4:
                return "Subway";
            case 5:
                return "Sushi";
            case 6:
                return "Pizza";
            case 7:
                return "Seafood";
            case 8:
                return "Cream";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Japanese uses a separate set of text keys. The keys do not follow index order: index 5 uses
    /// ui_126 and 983, which sit between those of indexes 1 and 2.
    /// </summary>
    public static string GetNameRestaurant()
    {
        switch (indexRestaurant)
        {
            case 0:
                if (LocalizationText.GetLanguage() != "JA")
                {
                    return LocalizationText.GetText("ui_124");
                }
                else
                {
                    return LocalizationText.GetText("981");
                }
            case 1:
                if (LocalizationText.GetLanguage() != "JA")
                {
                    return LocalizationText.GetText("ui_125");
                }
                else
                {
                    return LocalizationText.GetText("982");
                }
            case 2:
                if (LocalizationText.GetLanguage() != "JA")
                {
                    return LocalizationText.GetText("ui_127");
                }
                else
                {
                    return LocalizationText.GetText("984");
                }
            case 3:
                if (LocalizationText.GetLanguage() != "JA")
                {
                    return LocalizationText.GetText("ui_128");
                }
                else
                {
                    return LocalizationText.GetText("985");
                }
            case 4:
                if (LocalizationText.GetLanguage() != "JA")
                {
                    return LocalizationText.GetText("ui_129");
                }
                else
                {
                    return LocalizationText.GetText("986");
                }
            case 5:
                if (LocalizationText.GetLanguage() != "JA")
                {
                    return LocalizationText.GetText("ui_126");
                }
                else
                {
                    return LocalizationText.GetText("983");
                }
            case 6:
                if (LocalizationText.GetLanguage() != "JA")
                {
                    return LocalizationText.GetText("ui_130");
                }
                else
                {
                    return LocalizationText.GetText("987");
                }
            case 7:
                if (LocalizationText.GetLanguage() != "JA")
                {
                    return LocalizationText.GetText("ui_131");
                }
                else
                {
                    return LocalizationText.GetText("988");
                }
            case 8:
                if (LocalizationText.GetLanguage() != "JA")
                {
                    return LocalizationText.GetText("ui_132");
                }
                else
                {
                    return LocalizationText.GetText("989");
                }
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// load ra level restaurant dc mo
    /// neu burger: lv >= 16 va unlocked toi stage hien tai >= 16 hoac dungf tu 15 level tro len
    /// neu cake: lv >= 41
    /// neu mexican: lv >= 30 + 41
    /// neu donut: lv >= 60 + 41
    /// neu sub: lv >= 90 + 41
    /// neu sushi: lv >= 120 + 41
    /// neu pizza: lv >= 150 + 41
    /// neu seafood: lv >= 180 +41
    /// neu creame: lv >= 210 + 41
    /// </summary>
    /// <param name="idRestaurant"></param>
    /// <returns></returns>
    public static bool GetLevelRestaurant(int idRestaurant)
    {
        // Burger opens on any one of three conditions: open level above 15 with at least 17 stars
        // from levels 1–15, unlock level above 15, or KEY_OPEN_ENDLESS equal to 1. For ids of 2 or
        // more, the threshold is 40 + 30 × (id − 1): id 2 needs an open level above 70, and id 8
        // needs one above 250. A negative id returns false.
        var currentLevel = GameConstan.GetLevelOpen();
        if (idRestaurant == 0)
        {
            if ((currentLevel > 15 && GetStarBurger() >= 17)
                || (GameConstan.GetLevelUnlock() > 15 || PlayerPrefs.GetInt(KEY_OPEN_ENDLESS) == 1))
            {
                return true;
            }
        }
        else if (idRestaurant == 1)
        {
            if (currentLevel > 40)
            {
                return true;
            }
        }
        else if (idRestaurant >= 2)
        {
            int startLevelOfRestaurant = start_lv_default - 1 + (idRestaurant - 1) * num_level_default;
            if (currentLevel > startLevelOfRestaurant)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sums the same levels 1–15 that GetStarRestaurant uses for id 0.
    /// </summary>
    public static int GetStarBurger()
    {
        int starr = 0;
        for (int i = 1; i < 16; i++)
        {
            starr += PlayerPrefs.GetInt("LevelUp" + i);
        }
        return starr;
    }

    /// <summary>
    /// Only a stored value of exactly 1 counts as unlocked; ids outside 0–8 return false.
    /// </summary>
    public static bool CheckUnlockEndless(int idRestaurant)
    {
        var result = false;
        switch (idRestaurant)
        {
            case 0:
                if (PlayerPrefs.GetInt(OPEN_ENDLESS_BURGER) == 1)
                {
                    result = true;
                }
                break;
            case 1:
                if (PlayerPrefs.GetInt(OPEN_ENDLESS_CAKE) == 1)
                {
                    result = true;
                }
                break;
            case 2:
                if (PlayerPrefs.GetInt(OPEN_ENDLESS_MEXICAN) == 1)
                {
                    result = true;
                }
                break;
            case 3:
                if (PlayerPrefs.GetInt(OPEN_ENDLESS_DONUT) == 1)
                {
                    result = true;
                }
                break;
            case 4:
                if (PlayerPrefs.GetInt(OPEN_ENDLESS_SUBWAY) == 1)
                {
                    result = true;
                }
                break;
            case 5:
                if (PlayerPrefs.GetInt(OPEN_ENDLESS_SUSHI) == 1)
                {
                    result = true;
                }
                break;
            case 6:
                if (PlayerPrefs.GetInt(OPEN_ENDLESS_PIZZA) == 1)
                {
                    result = true;
                }
                break;
            case 7:
                if (PlayerPrefs.GetInt(OPEN_ENDLESS_SEAFOOD) == 1)
                {
                    result = true;
                }
                break;
            case 8:
                if (PlayerPrefs.GetInt(OPEN_ENDLESS_CREAM) == 1)
                {
                    result = true;
                }
                break;
        }
        return result;
    }

    /// <summary>
    /// Writes 1, the value CheckUnlockEndless tests for; ids outside 0–8 are ignored.
    /// </summary>
    public static void SetKeyUnlockEndless(int idRestaurant)
    {
        switch (idRestaurant)
        {
            case 0:
                PlayerPrefs.SetInt(OPEN_ENDLESS_BURGER, 1);
                break;
            case 1:
                PlayerPrefs.SetInt(OPEN_ENDLESS_CAKE, 1);
                break;
            case 2:
                PlayerPrefs.SetInt(OPEN_ENDLESS_MEXICAN, 1);
                break;
            case 3:
                PlayerPrefs.SetInt(OPEN_ENDLESS_DONUT, 1);
                break;
            case 4:
                PlayerPrefs.SetInt(OPEN_ENDLESS_SUBWAY, 1);
                break;
            case 5:
                PlayerPrefs.SetInt(OPEN_ENDLESS_SUSHI, 1);
                break;
            case 6:
                PlayerPrefs.SetInt(OPEN_ENDLESS_PIZZA, 1);
                break;
            case 7:
                PlayerPrefs.SetInt(OPEN_ENDLESS_SEAFOOD, 1);
                break;
            case 8:
                PlayerPrefs.SetInt(OPEN_ENDLESS_CREAM, 1);
                break;
        }
    }

    /// <summary>
    /// Overwrites the stored value without comparing it with the previous best, so callers must do
    /// that check. The key is chosen by indexRestaurant, not by a parameter.
    /// </summary>
    public static void SetHightScoreEndless(int score)
    {
        switch (indexRestaurant)
        {
            case 0:
                PlayerPrefs.SetInt(BEST_SCORE_BURGER, score);
                break;
            case 1:
                PlayerPrefs.SetInt(BEST_SCORE_CAKE, score);
                break;
            case 2:
                PlayerPrefs.SetInt(BEST_SCORE_MEXICAN, score);
                break;
            case 3:
                PlayerPrefs.SetInt(BEST_SCORE_DONUT, score);
                break;
            case 4:
                PlayerPrefs.SetInt(BEST_SCORE_SUBWAY, score);
                break;
            case 5:
                PlayerPrefs.SetInt(BEST_SCORE_SUSHI, score);
                break;
            case 6:
                PlayerPrefs.SetInt(BEST_SCORE_PIZZA, score);
                break;
            case 7:
                PlayerPrefs.SetInt(BEST_SCORE_SEAFOOD, score);
                break;
            case 8:
                PlayerPrefs.SetInt(BEST_SCORE_CREAM, score);
                break;
        }
    }

    /// <summary>
    /// Returns 0 when the key has never been written or indexRestaurant is outside 0–8.
    /// </summary>
    public static int GetHightScoreEndless()
    {
        switch (indexRestaurant)
        {
            case 0:
                return PlayerPrefs.GetInt(BEST_SCORE_BURGER, 0);
            case 1:
                return PlayerPrefs.GetInt(BEST_SCORE_CAKE, 0);
            case 2:
                return PlayerPrefs.GetInt(BEST_SCORE_MEXICAN, 0);
            case 3:
                return PlayerPrefs.GetInt(BEST_SCORE_DONUT, 0);
            case 4:
                return PlayerPrefs.GetInt(BEST_SCORE_SUBWAY, 0);
            case 5:
                return PlayerPrefs.GetInt(BEST_SCORE_SUSHI, 0);
            case 6:
                return PlayerPrefs.GetInt(BEST_SCORE_PIZZA, 0);
            case 7:
                return PlayerPrefs.GetInt(BEST_SCORE_SEAFOOD, 0);
            case 8:
                return PlayerPrefs.GetInt(BEST_SCORE_CREAM, 0);
        }
        return 0;
    }

    public static void SetTicketEndless(int numberSet)
    {
        PlayerPrefs.SetInt(NUM_TICKET_ENDLESS, numberSet);
    }

    /// <summary>
    /// Read-modify-write on the stored count. A negative numberAdd subtracts with no floor at zero.
    /// The analytics event fires only for positive amounts, so adding 0 records nothing.
    /// </summary>
    public static void AddTicketEndless(int numberAdd)
    {
        PlayerPrefs.SetInt(NUM_TICKET_ENDLESS, GetTicketEndless() + numberAdd);
        if (numberAdd > 0)
        {
            UnityAnalyticsManager.Buffet_ticket_collected();
        }
    }

    public static int GetTicketEndless()
    {
        return PlayerPrefs.GetInt(NUM_TICKET_ENDLESS, 0);
    }
}
