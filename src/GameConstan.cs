using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's totals (coins, gems, lives, stars, boosts, unlocked and opened levels), kept in
/// PlayerPrefs under the keys PlayerGameData reads and restores ("PlayerCoins", "PlayerGems1",
/// "PlayerHeart", "PlayerStar", "Levels", "LevelUnlock", "numberNotFire", "numberDoubleCoin",
/// "numberFastCook", "BoostTimeCharacter", "NumberCupcake", "BoostFastFood"), plus the session
/// flags and tuning values shared by the scenes and the names of the data files.
/// </summary>
public static class GameConstan
{
    #region Keys and file names
    const string KEY_COIN = "PlayerCoins";
    const string KEY_GEM = "PlayerGems1";
    const string KEY_HEART = "PlayerHeart";
    const string KEY_STAR = "PlayerStar";
    const string KEY_LEVEL_OPEN = "Levels";
    const string KEY_LEVEL_UNLOCK = "LevelUnlock";
    const string KEY_NOT_FIRE = "numberNotFire";
    const string KEY_DOUBLE_COIN = "numberDoubleCoin";
    const string KEY_FAST_COOK = "numberFastCook";
    const string KEY_BOOST_STOP_TIME = "BoostTimeCharacter";
    const string KEY_CUPCAKE = "NumberCupcake";
    const string KEY_BOOST_SERVE_FAST = "BoostFastFood";
    const string KEY_TOTAL_COIN_EARNED = "TotalCoinEarned";
    const string KEY_NUMBER_MISSION = "NumberMissionDone";
    const string KEY_NOTIFI_BONUS = "NotifiBonus";

    /// <summary>Levels 1..15 (the burger restaurant) are unlocked on a new game.</summary>
    const int DEFAULT_LEVEL_UNLOCK = 15;

    /// <summary>The game database, in dataPath (or persistentDataPath on Android).</summary>
    public static string dataName = "KB.db";
    /// <summary>The promotion database, downloaded into persistentDataPath.</summary>
    public static string dataPromoteName = "PromoteKBAndroid.db";
    /// <summary>The remote settings plist, downloaded into persistentDataPath.</summary>
    public static string dataPlistName = "CookIT.plist";

    /// <summary>PlayerPrefs key (float 0..1) of the sound effect volume.</summary>
    public static string valeSound = "valeSound";
    /// <summary>PlayerPrefs key (float 0..1) of the music volume.</summary>
    public static string valeMusic = "valeMusic";
    /// <summary>PlayerPrefs key whose value "NOW" asks for the daily happiness notification.</summary>
    public static string dailyHappinessKeyPref = "DailyHappinessNotifi";
    #endregion

    #region Session flags and tuning
    /// <summary>Set by TimerHeart for tester builds: shorter timers.</summary>
    public static bool _isTestMode = false;

    /// <summary>Boosts chosen on the level screen for the next level.</summary>
    public static bool doubleCoin, fastCooking, notFire;

    /// <summary>The "what's new" popup is due on the map.</summary>
    public static bool isWhatNewShow;

    /// <summary>The heart shop was opened because the level LevelUnlockWhenNoHeart needs a life.</summary>
    public static bool whenNoheart;
    public static int LevelUnlockWhenNoHeart;

    /// <summary>Shop tab last chosen.</summary>
    public static bool gemChoose, coinChoose, boostChose, freeChose, bundlesChose;

    /// <summary>What the last rewarded video was for.</summary>
    public static bool isGemReward, isHeartReward, Earn1GemVideo;

    public static bool ClosePupupRewardAdsFreeMenu;
    public static bool IsGameWin;
    public static bool LostEndlessLV;
    public static bool isSpinWheel;
    public static int num_click_comingSoon;

    /// <summary>Coins per gem when gems make up a coin shortfall (SingleParams column 17).</summary>
    public static int exchangeRate = 100;

    /// <summary>Seconds a finished dish waits before it burns (TimeBurnItem table, endless stages).</summary>
    public static float TimeBurnItem = 7f;
    /// <summary>The same for the burger pans.</summary>
    public static float TimeBurnItemBurger = 7f;

    /// <summary>Customer walking speed, world units per second.</summary>
    public static float speedCus = 3f;

    /// <summary>Life cap: 5 with the heart boost ("BoostShopHeart"), else 3; the map sets it.</summary>
    public static int maxHeart = 3;

    /// <summary>Minutes between two rewarded videos (SingleParams, GameSetting.timeDelayWatchAds).</summary>
    public static float _timeAds
    {
        get { return GameSetting.timeDelayWatchAds; }
    }

    /// <summary>Base values of the mission counters SERVE, DRINK, SANDWICH, COINS, TIPS, LOSE, THROW.</summary>
    public static long _numberResultUpdate1, _numberResultUpdate2, _numberResultUpdate3, _numberResultUpdate4,
        _numberResultUpdate5, _numberResultUpdate6, _numberResultUpdate7;
    #endregion

    #region Coins and gems
    public static int GetCoin()
    {
        return PlayerPrefs.GetInt(KEY_COIN, 0);
    }

    public static int GetGem()
    {
        return PlayerPrefs.GetInt(KEY_GEM, 0);
    }

    /// <summary>
    /// Adds (or, when negative, takes) coins; the total never drops below 0. isSave writes the
    /// PlayerPrefs to disk at once, isAddTotalCoin counts the coins in the lifetime total,
    /// IsAnalytics logs the change.
    /// </summary>
    public static void AddCoin(int number, bool isSave = false, bool isAddTotalCoin = false, bool IsAnalytics = false)
    {
        int total = Mathf.Max(0, GetCoin() + number);
        PlayerPrefs.SetInt(KEY_COIN, total);
        GameSetting.PlayerCoins = total;
        if (isAddTotalCoin && number > 0)
        {
            PlayerPrefs.SetInt(KEY_TOTAL_COIN_EARNED, PlayerPrefs.GetInt(KEY_TOTAL_COIN_EARNED, 0) + number);
        }
        if (IsAnalytics && number != 0)
        {
            GameSetting.LogEvent(number > 0 ? "coin_earn" : "coin_spend", Mathf.Abs(number));
        }
        if (isSave)
        {
            PlayerPrefs.Save();
        }
    }

    /// <summary>Adds (or takes) gems; the total never drops below 0. Flags as for AddCoin.</summary>
    public static void AddGem(int number, bool isSave = false, bool IsAnalytics = false)
    {
        int total = Mathf.Max(0, GetGem() + number);
        PlayerPrefs.SetInt(KEY_GEM, total);
        GameSetting.PlayerGems = total;
        if (IsAnalytics && number != 0)
        {
            GameSetting.LogEvent(number > 0 ? "whisk_earn" : "whisk_spend", Mathf.Abs(number));
        }
        if (isSave)
        {
            PlayerPrefs.Save();
        }
    }

    /// <summary>Pays an upgrade: coin coins and gem gems.</summary>
    public static void BuyUpgrade(int coin, int gem, bool isSave)
    {
        AddCoin(-coin);
        AddGem(-gem, isSave);
    }
    #endregion

    #region Lives and stars
    /// <summary>Lives left; a new game starts full.</summary>
    public static int GetHeart()
    {
        return PlayerPrefs.GetInt(KEY_HEART, maxHeart);
    }

    /// <summary>Adds (or takes) lives, kept between 0 and maxHeart.</summary>
    public static void AddHeart(int number)
    {
        int total = Mathf.Clamp(GetHeart() + number, 0, Mathf.Max(maxHeart, 0));
        PlayerPrefs.SetInt(KEY_HEART, total);
    }

    /// <summary>Stars (cards) collected and not yet spent on unlocking a restaurant.</summary>
    public static int GetStar()
    {
        return PlayerPrefs.GetInt(KEY_STAR, 0);
    }

    public static void AddStar(int number)
    {
        PlayerPrefs.SetInt(KEY_STAR, Mathf.Max(0, GetStar() + number));
    }
    #endregion

    #region Levels
    /// <summary>The highest level open to play ("Levels", 1 on a new game).</summary>
    public static int GetLevelOpen()
    {
        return PlayerPrefs.GetInt(KEY_LEVEL_OPEN, 1);
    }

    /// <summary>The last level of the restaurants unlocked so far (15, 40, 70 ... 250).</summary>
    public static int GetLevelUnlock()
    {
        return PlayerPrefs.GetInt(KEY_LEVEL_UNLOCK, DEFAULT_LEVEL_UNLOCK);
    }

    public static void SetlevelUnlock(int level)
    {
        PlayerPrefs.SetInt(KEY_LEVEL_UNLOCK, level);
    }
    #endregion

    #region Boosts
    public static int GetNumberNotFire() { return PlayerPrefs.GetInt(KEY_NOT_FIRE, 0); }
    public static int GetNumberDoubleCoin() { return PlayerPrefs.GetInt(KEY_DOUBLE_COIN, 0); }
    public static int GetNumberFastCook() { return PlayerPrefs.GetInt(KEY_FAST_COOK, 0); }
    // A new player starts with 3 of the two level boosts, as BoostStopTime and BoostServeFast read them.
    public static int GetNumberBoostStopTime() { return PlayerPrefs.GetInt(KEY_BOOST_STOP_TIME, 3); }
    public static int GetNumberCupcake() { return PlayerPrefs.GetInt(KEY_CUPCAKE, 0); }
    public static int GetNumberBoostServeFast() { return PlayerPrefs.GetInt(KEY_BOOST_SERVE_FAST, 3); }

    public static void AddNumberNotFire(int number) { AddCount(KEY_NOT_FIRE, GetNumberNotFire(), number); }
    public static void AddNumberDoubleCoin(int number) { AddCount(KEY_DOUBLE_COIN, GetNumberDoubleCoin(), number); }
    public static void AddNumberFastCook(int number) { AddCount(KEY_FAST_COOK, GetNumberFastCook(), number); }
    public static void AddNumberBoostStopTime(int number) { AddCount(KEY_BOOST_STOP_TIME, GetNumberBoostStopTime(), number); }
    public static void AddNumberCupcake(int number) { AddCount(KEY_CUPCAKE, GetNumberCupcake(), number); }
    public static void AddNumberBoostServeFast(int number) { AddCount(KEY_BOOST_SERVE_FAST, GetNumberBoostServeFast(), number); }

    /// <summary>Adds to a stored count that never drops below 0.</summary>
    static void AddCount(string key, int current, int number)
    {
        PlayerPrefs.SetInt(key, Mathf.Max(0, current + number));
    }
    #endregion

    #region Missions and notifications
    /// <summary>Missions completed and not yet claimed.</summary>
    public static int getNumberMission()
    {
        return PlayerPrefs.GetInt(KEY_NUMBER_MISSION, 0);
    }

    /// <summary>Adds delta (1 on completion, -1 on claim) to the count of missions to claim.</summary>
    public static void setNumberMission(int delta)
    {
        AddCount(KEY_NUMBER_MISSION, getNumberMission(), delta);
    }

    /// <summary>Marks key as done (PlayerPrefs 1), e.g. a mission counted once.</summary>
    public static void isSaveSomeThing(string key)
    {
        PlayerPrefs.SetInt(key, 1);
    }

    /// <summary>A flag stored as PlayerPrefs int 1.</summary>
    public static bool GetBool(string key)
    {
        return PlayerPrefs.GetInt(key, 0) == 1;
    }

    /// <summary>Raises the notification flag named key.</summary>
    public static void OnActiveNotifiFromVariable(string key)
    {
        PlayerPrefs.SetInt(key, 1);
    }

    /// <summary>Raises the bonus button's notification (the last happiness task can be claimed).</summary>
    public static void ActiveButtonNotifiBonus()
    {
        OnActiveNotifiFromVariable(KEY_NOTIFI_BONUS);
    }

    public static void DisableButtonNotifiBonus()
    {
        PlayerPrefs.SetInt(KEY_NOTIFI_BONUS, 0);
    }

    /// <summary>True when at least one level from fromLevel to toLevel has been won (stars stored).</summary>
    public static bool IsPlayedGame(int fromLevel, int toLevel)
    {
        for (int level = fromLevel; level <= toLevel; level++)
        {
            if (PlayerPrefs.GetInt("LevelUp" + level, 0) > 0)
            {
                return true;
            }
        }
        return false;
    }
    #endregion

    #region UI helpers
    /// <summary>Sets the image's alpha from 0..255, keeping its colour.</summary>
    public static void OnSetAlpha(Image img, int alpha)
    {
        if (img == null)
        {
            return;
        }
        Color color = img.color;
        color.a = Mathf.Clamp(alpha, 0, 255) / 255f;
        img.color = color;
    }

    /// <summary>A countdown in seconds as "mm:ss", or "h:mm:ss" from one hour up.</summary>
    public static string convertTime(float seconds)
    {
        TimeSpan time = TimeSpan.FromSeconds(Mathf.Max(0f, Mathf.Ceil(seconds)));
        if (time.TotalHours >= 1)
        {
            return ((int)time.TotalHours) + ":" + time.Minutes.ToString("00") + ":" + time.Seconds.ToString("00");
        }
        return time.Minutes.ToString("00") + ":" + time.Seconds.ToString("00");
    }
    #endregion
}
