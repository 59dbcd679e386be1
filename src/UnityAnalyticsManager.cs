/*
 * Sends the game's analytics events as Unity Analytics custom events, and at startup compares a
 * remotely configured database number with the one last stored on the device. Start reads remote
 * settings, raises the download flag on GameSetting when the numbers differ, activates the
 * download object, creates the Adjust prefab and reports a broken sandbox. DownloadNewDataBase
 * then writes the remote number to local storage, so the two methods share dataBaseDate and the
 * PlayerPrefs key DatabaseId. Most other methods build a small parameter dictionary, or pass just
 * an event name, to Analytics.CustomEvent. Transactions also reports revenue to Adjust. Static
 * reporters can be called from anywhere, while instance ones need a reference to this component.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.adjust.sdk;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using Facebook.Unity;

public class UnityAnalyticsManager : MonoBehaviour
{
    /// <summary>
    /// Remote database number, filled in Start. Until Start runs it keeps whatever value the scene
    /// serialized, so a DownloadNewDataBase call made earlier compares against that value.
    /// </summary>
    public int dataBaseDate;
    /// <summary>
    /// Filled from remote settings in Start and kept static, so other code can read it without a
    /// reference to this component.
    /// </summary>
    public static bool isAdjustProductionEnabled;
    public static bool isDownloadDB;

    /// <summary>
    /// Activated in Start whether or not a new database is pending. It must be assigned in the
    /// inspector, or Start throws here before the Adjust prefab is created.
    /// </summary>
    public GameObject easyDownload;
    /// <summary>
    /// Instantiated once per Start call, so each instance of this component that starts adds its
    /// own copy to the scene.
    /// </summary>
    public GameObject AdjustPrefab;

    private void Awake()
    {
    }
    void OnApplicationPause(bool pauseStatus)
    {
    }
    /// <summary>
    /// The order matters. Remote values are read first, so that the comparison and the flag use
    /// this launch's settings before the download object is switched on.
    /// </summary>
    private void Start()
    {
        // RemoteSettings.GetInt returns 0 when the key is absent or settings have not arrived. A
        // fresh install with no stored id also reads 0, so the two match and no new database is
        // flagged.
        dataBaseDate = RemoteSettings.GetInt("dataBaseDate");
        isAdjustProductionEnabled = RemoteSettings.GetBool("isAdjustProductionEnabled");
        Debug.Log("dataBaseDate : " + dataBaseDate);

        Debug.Log("<color=red>dataBaseDate:</color> dataBaseDate" + dataBaseDate);

        // Example: a remote value of 7 against a stored 5 is a mismatch and sets the flag. A
        // remote 7 against a stored 7 leaves the flag as it was, since nothing here clears it.
        if (dataBaseDate != PlayerPrefs.GetInt("DatabaseId", 0))
        {
            // Start only sets the flag and never updates the stored id. The mismatch is therefore
            // seen again on every launch until DownloadNewDataBase writes the new id.
            GameSetting.isDownloadDB = true;
        }

        // Runs whether or not the flag was set, so the activated object must read the flag itself
        // to decide whether to download.
        easyDownload.SetActive(true);

        Instantiate(AdjustPrefab);
        // A sandbox reported as broken is logged as an AndroidRootedCheck event with check set to
        // true. The other sandbox states send nothing.
        if (Application.sandboxType == ApplicationSandboxType.SandboxBroken)
        {
            AndroidRootedCheck(true);
        }
    }

    /// <summary>
    /// Returns true and stores dataBaseDate as the new DatabaseId only when the two differ.
    /// Example: with a stored 5 and a dataBaseDate of 7, the first call returns true and writes 7,
    /// and the next call returns false.
    /// </summary>
    public bool DownloadNewDataBase()
    {
        // Reads 0 when no id has been stored yet, matching the default that Start uses for its own
        // comparison.
        int tmp = PlayerPrefs.GetInt("DatabaseId", 0);
        if (dataBaseDate == tmp)
        {
            return false;
        }
        // Writing the id here is what ends the mismatch that Start detects on later launches.
        PlayerPrefs.SetInt("DatabaseId", dataBaseDate);
        return true;
    }
    
    /// <summary>
    /// Static, so screen code can report a visit without finding this component in the scene.
    /// </summary>
    public static void Screen_visit(string screen_name)
    {

        // Each reporter builds a fresh dictionary on every call, so no parameter object is shared
        // between events. The keys become the parameter names attached to the event.
        var parameters = new Dictionary<string, object>
        {
            {"screen_name", screen_name }

        };
        // The AnalyticsResult that CustomEvent returns is discarded here and in the other
        // reporters, so a rejected or disabled event gives the caller no signal.
        Analytics.CustomEvent("screen_visit", parameters);
    }
    public static void Game_start(string levelNumber)
    {
        var parameters = new Dictionary<string, object>
        {
            {"levelNumber", levelNumber }
        };
        Analytics.CustomEvent("game_start", parameters);
    }
    /// <summary>
    /// Instance reporters like this one need a reference to the component, unlike Screen_visit and
    /// Game_start, which are static.
    /// </summary>
    public void Game_over(string levelNumber)
    {
        var parameters = new Dictionary<string, object>
        {
            {"levelNumber", levelNumber }
        };
        Analytics.CustomEvent("game_over", parameters);
    }
    public void Level_start(string levelNumber)
    {
        var parameters = new Dictionary<string, object>
        {
            {"levelNumber", levelNumber }
        };
        Analytics.CustomEvent("level_start", parameters);
    }

    public void Level_complete(string levelNumber)
    {
        var parameters = new Dictionary<string, object>
        {
            {"levelNumber", levelNumber }
        };
        Analytics.CustomEvent("level_complete", parameters);
    }
    public void Level_fail(string levelNumber)
    {
        var parameters = new Dictionary<string, object>
        {
            {"levelNumber", levelNumber }
        };
        Analytics.CustomEvent("level_fail", parameters);
    }

    public void Level_quit(string levelNumber)
    {
        var parameters = new Dictionary<string, object>
        {
            {"levelNumber", levelNumber }
        };
        Analytics.CustomEvent("Level_quit", parameters);
    }

    /// <summary>
    /// The achievement value is sent under the key index, the same key used by the store, signup
    /// and tutorial step reporters.
    /// </summary>
    public void Achievement_unlocked(string achievemnent)
    {
        var parameters = new Dictionary<string, object>
        {
            {"index", achievemnent }
        };
        Analytics.CustomEvent("Achievement_unlocked", parameters);
    }
    public void Achievement_step(string index)
    {
        var parameters = new Dictionary<string, object>
        {
            {"index", index }
        };
        Analytics.CustomEvent("Achievement_step", parameters);
    }
    /// <summary>
    /// The argument is sent as a string under index, exactly as it arrives.
    /// </summary>
    public void User_signup(string achievemnent)
    {
        var parameters = new Dictionary<string, object>
        {
            {"index", achievemnent }
        };
        Analytics.CustomEvent("user_signup", parameters);
    }

    public void Store_opened(string index)
    {
        var parameters = new Dictionary<string, object>
        {
            {"index", index }
        };
        Analytics.CustomEvent("store_opened", parameters);
    }

    public void store_item_click(string medium)
    {
        var parameters = new Dictionary<string, object>
        {
            {"index", medium }
        };
        Analytics.CustomEvent("store_item_click", parameters);
    }
    public void iap_transaction(string index)
    {
        var parameters = new Dictionary<string, object>
        {
            {"index", index }
        };
        Analytics.CustomEvent("iap_transaction", parameters);
    }

    /// <summary>
    /// Events without parameters use the single-argument CustomEvent overload and carry only the
    /// event name.
    /// </summary>
    public void video_button_clicked()
    {

        Analytics.CustomEvent("video_button_clicked");
    }
    /// <summary>
    /// The count is sent as a string here. Later whisk reporters such as Whisk_purchase send the
    /// raw int, so the two kinds of event carry different value types.
    /// </summary>
    public static void Whisk_earning(int whiskPacks)
    {

        var parameters = new Dictionary<string, object>
        {
            {"Whisks", whiskPacks.ToString() }

        };
        Analytics.CustomEvent("whisk_earning", parameters);

    }
    public static void Whisk_spending(int whiskPacks)
    {
        var parameters = new Dictionary<string, object>
        {
            {"Whisks", whiskPacks.ToString() }

        };
        Analytics.CustomEvent("whisk_spending", parameters);
    }
    /// <summary>
    /// The six pack click reporters differ only in the number in the event name. Each one sends a
    /// bare event.
    /// </summary>
    public static void whisk_pack_1_clicked()
    {
        Analytics.CustomEvent("whisk_pack_1_clicked");
    }
    public static void whisk_pack_2_clicked()
    {
        Analytics.CustomEvent("whisk_pack_2_clicked");
    }
    public static void whisk_pack_3_clicked()
    {
        Analytics.CustomEvent("whisk_pack_3_clicked");
    }
    public static void whisk_pack_4_clicked()
    {
        Analytics.CustomEvent("whisk_pack_4_clicked");
    }
    public static void whisk_pack_5_clicked()
    {
        Analytics.CustomEvent("whisk_pack_5_clicked");
    }
    public static void whisk_pack_6_clicked()
    {
        Analytics.CustomEvent("whisk_pack_6_clicked");
    }
    /// <summary>
    /// The enum is sent by its member name through ToString. A value with no named member would be
    /// sent as its number instead.
    /// </summary>
    public void Daily_task_completion(DailyTask dailyTask)
    {
        var parameters = new Dictionary<string, object>
        {
            {"DailyTask", dailyTask.ToString() }

        };
        Analytics.CustomEvent("Daily_task_completion", parameters);
    }
    public void Boost_lvscreen_clicked(BoostLevelScreenName boostLvlScreenName)
    {
        var parameters = new Dictionary<string, object>
        {
            {"DailyTask", boostLvlScreenName.ToString() }
        };
        Analytics.CustomEvent("boost_lvscreen_clicked", parameters);
    }
    public void Boost_store_clicked(BoostStoreName boostStoreName)
    {
        var parameters = new Dictionary<string, object>
        {
            {"DailyTask", boostStoreName.ToString() }
        };
        Analytics.CustomEvent("boost_store_clicked", parameters);
    }
    /// <summary>
    /// Static and parameterless, so any spin handler can call it directly.
    /// </summary>
    public static void Wheel_spinned()
    {
        Analytics.CustomEvent("wheel_spinned");
    }
    public void Ad_start()
    {
        Analytics.CustomEvent("ad_start");
    }
    public void Ad_complete()
    {
        Analytics.CustomEvent("ad_complete");
    }
    public void Ad_skip()
    {
        Analytics.CustomEvent("ad_skip");
    }
    public void Post_ad_action(string index)
    {
        Analytics.CustomEvent("post_ad_action");
    }
    public void Level_screen_opened()
    {
        Analytics.CustomEvent("level_screen_opened");
    }
    public static void Boost_store_opened()
    {
        Analytics.CustomEvent("boost_store_opened");
        // Besides sending the event, writes the event name to the Unity console.
        Debug.Log("Boost_store_opened");
    }
    public void Retry_screen_triggered()
    {
        Analytics.CustomEvent("retry_screen_triggered");
    }
    /// <summary>
    /// The level is stored as a boxed int, not a string, so it keeps its numeric type in the event.
    /// </summary>
    public static void Fail_screen_triggered(int level)
    {
        var parameters = new Dictionary<string, object>
        {
            {"level", level }
        };
        Analytics.CustomEvent("fail_screen_triggered", parameters);
    }
    public static void Achievement_screen_opened()
    {
        Analytics.CustomEvent("achievement_screen_opened");
    }
    public static void Daily_challenge_screen_opened()
    {
        Analytics.CustomEvent("daily_challenge_screen_opened");
    }
    public void Upgrade_screen_opened()
    {
        Analytics.CustomEvent("upgrade_screen_opened");
    }
    public static void Pause_during_play_screen_opened()
    {
        Analytics.CustomEvent("pause_during_play_screen_opened");
    }
    public static void Burger_restaurant_played()
    {
        Analytics.CustomEvent("burger_restaurant_played");
    }
    public static void Cake_restaurant_played()
    {
        Analytics.CustomEvent("cake_restaurant_played");
    }
    public static void Sushi_restaurant_played()
    {
        Analytics.CustomEvent("sushi_restaurant_played");
    }
    public static void Mexican_restaurant_played()
    {
        Analytics.CustomEvent("mexican_restaurant_played");
    }
    public static void Donut_restaurant_played()
    {
        Analytics.CustomEvent("donut_restaurant_played");
    }
    public static void Deli_restaurant_played()
    {
        Analytics.CustomEvent("deli_restaurant_played");
    }
    public static void Pizza_restaurant_played()
    {
        Analytics.CustomEvent("pizza_restaurant_played");
    }
    public static void Seafood_restaurant_played()
    {
        Analytics.CustomEvent("seafood_restaurant_played");
    }
    /// <summary>
    /// Shows an interstitial through the Android activity first, then reports the retry with the
    /// level and star count.
    /// </summary>
    public static void Retry_level(int level, int star)
    {
        // interstitial AD
        Debug.Log("Retry");
        // The Java calls run before the event is built. If creating the class, fetching the
        // instance or calling showInters throws, the retry event below is not sent.
        AndroidJavaClass unityClass = new AndroidJavaClass("com.asc.sdk.test.MainActivity");
        AndroidJavaObject unityActivity = unityClass.CallStatic<AndroidJavaObject>("GetInstance");
        unityActivity.Call("showInters");

        // The star value is reported one higher than it is passed: a caller passing 0 sends 1, and
        // a caller passing 2 sends 3.
        star = star + 1;
        var parameters = new Dictionary<string, object>
        {
            {"level", level },
            {"stars", star }
        };
        Analytics.CustomEvent("retry_level", parameters);
    }
    /// <summary>
    /// Applies the same star adjustment as Retry_level, without the interstitial. Win_level(4, 1)
    /// sends level 4 and stars 2.
    /// </summary>
    public static void Win_level(int level, int star)
    {
        star = star + 1;
        var parameters = new Dictionary<string, object>
        {
            {"level", level },
            {"stars", star }
        };
        Analytics.CustomEvent("win_level", parameters);
    }
    /// <summary>
    /// Also adds one to the star value before sending it.
    /// </summary>
    public static void Lose_level(int level, int star)
    {
        star = star + 1;
        var parameters = new Dictionary<string, object>
        {
            {"level", level },
            {"star", star }
        };
        Analytics.CustomEvent("lose_level", parameters);
    }

    public static void IAP_store_free_gift_claimed()
    {
        Analytics.CustomEvent("IAP_store_free_gift_claimed");
    }
    public static void IAP_store_rotational_sale_clicked()
    {
        Analytics.CustomEvent("IAP_store_rotational_sale_clicked");
    }
    public static void Starter_pack_purchase_clicked()
    {
        Analytics.CustomEvent("starter_pack_purchase_clicked");
    }
    /// <summary>
    /// Sends the restaurant code as an int. Decoration_made uses the same shape under its own event
    /// name.
    /// </summary>
    public static void Upgrade_made(int restaurantCode)
    {
        var parameters = new Dictionary<string, object>
        {
            {"restaurantCode",restaurantCode}
        };
        Analytics.CustomEvent("upgrade_made", parameters);
    }
    public static void Decoration_made(int restaurantCode)
    {
        var parameters = new Dictionary<string, object>
        {
            {"restaurantCode",restaurantCode}
        };
        Analytics.CustomEvent("decoration_made", parameters);
    }
    public void Watch_ads_button_clicked_on_map_UI()
    {
        Analytics.CustomEvent("watch_ads_button_clicked_on_map_UI");
    }
    public static void Watch_ads_level_complete()
    {
        Analytics.CustomEvent(" watch_ads_level_complete");
    }
    public static void IAP_store_clicked_on_map_UI()
    {
        Analytics.CustomEvent("IAP_store_clicked_on_map_UI");
    }
    public static void IAP_store_opened()
    {
        Analytics.CustomEvent("IAP_store_opened");
        Debug.Log("IAP_store_opened");
    }
    public static void IAP_store_opened_during_gameplay()
    {
        Analytics.CustomEvent("IAP_store_opened_during_gameplay");
    }
    public static void IAP_store_opened_upgrade_screen()
    {
        Analytics.CustomEvent("IAP_store_opened_upgrade_screen");
    }
    public static void IAP_store_opened_customization_screen()
    {
        Analytics.CustomEvent("IAP_store_opened_customization_screen");
    }
    public static void Coin_spending_upgrade(int coins)
    {
        var parameters = new Dictionary<string, object>
        {
            {"coins", coins }
        };
        Analytics.CustomEvent("coin_spending_upgrade", parameters);
    }
    public static void Coin_spending_customization(int coins)
    {
        var parameters = new Dictionary<string, object>
        {
            {"coins", coins }
        };
        Analytics.CustomEvent("coin_spending_customization", parameters);
    }
    public static void Whisk_spending_customization(int whisks)
    {
        var parameters = new Dictionary<string, object>
        {
            {"whisks", whisks }
        };
        Analytics.CustomEvent("whisk_spending_customization", parameters);
    }
    public static void Coin_earning_play_level(int coins, int level, int star)
    {
        // Example: Coin_earning_play_level(50, 3, 1) sends coins 50, star 2 and level 3.
        star = star + 1;
        var parameters1 = new Dictionary<string, object>
        {
            {"star", star },
            {"level", level }
        };
        var parameters2 = new Dictionary<string, object>
        {
            {"coins", coins },
            {"star", star },
            {"level", level }
        };
        // Sends the three-key dictionary with coins, the incremented star and the level.
        Analytics.CustomEvent("coin_earning_play_level", parameters2);
    }
    /// <summary>
    /// Unlike Coin_earning_play_level, the star value is sent as passed, so
    /// Whisk_earning_play_level(5, 3, 1) sends star 1.
    /// </summary>
    public static void Whisk_earning_play_level(int whisks, int level, int star)
    {
        var parameters1 = new Dictionary<string, object>
        {
            {"star", star },
            {"level", level }
        };
        var parameters2 = new Dictionary<string, object>
        {
            {"whisks", whisks },
            {"star", star },
            {"level", level }
        };
        Analytics.CustomEvent("whisk_earning_play_level", parameters2);
    }
    public static void Whisk_purchase(int whisks)
    {
        var parameters = new Dictionary<string, object>
        {
            {"whisks", whisks }
        };
        Analytics.CustomEvent("whisk_purchase", parameters);
    }
    /// <summary>
    /// Sends the pack name and the coin count together in one event.
    /// </summary>
    public static void Coin_purchase(int coins, string coin_pack)
    {
        var parameters = new Dictionary<string, object>
        {
            {"coin_pack", coin_pack},
            {"coins",coins}
        };
        Analytics.CustomEvent("coin_purchase", parameters);
    }
    /// <summary>
    /// Reports each purchase twice: to Adjust as revenue with a transaction id, and to Unity
    /// Analytics as a transaction for the product.
    /// </summary>
    public static void Transactions(string productId, float localizedPrice, string iso, string transactionId)
    {
        AdjustEvent adjustEvent = new AdjustEvent("ADJUST_EVENT_TOKEN");
        // Revenue is the localized amount in the given ISO currency code, so iso must name the
        // currency of localizedPrice for the amount to be read correctly.
        adjustEvent.setRevenue(localizedPrice, iso);
        // The transaction id lets Adjust recognize a repeated report of the same purchase.
        adjustEvent.setTransactionId(transactionId);
        Adjust.trackEvent(adjustEvent);
        // The float price is cast to decimal, which keeps about seven significant digits, so 0.99f
        // arrives as 0.99. Receipt and signature are passed as null.
        Analytics.Transaction(productId, (decimal)localizedPrice, iso, null, null);

    }
    /// <summary>
    /// The coin reporters from here on send the amount as an int under coins. Only the event name
    /// tells the source or use apart.
    /// </summary>
    public static void Coin_earning(int coins)
    {
        var parameters = new Dictionary<string, object>
        {
            {"coins", coins }
        };
        Analytics.CustomEvent("coin_earning", parameters);
    }
    public static void Coin_spending(int coins)
    {
        var parameters = new Dictionary<string, object>
        {
            {"coins", coins }
        };
        Analytics.CustomEvent("coin_spending", parameters);
    }
    public static void Coin_earning_jackpot_wheel(int coins)
    {
        var parameters = new Dictionary<string, object>
        {
            {"coins", coins }
        };
        Analytics.CustomEvent("coin_earning_jackpot_wheel", parameters);
    }
    public static void Coin_earning_achievement(int coins)
    {
        var parameters = new Dictionary<string, object>
        {
            {"coins", coins }
        };
        Analytics.CustomEvent("coin_earning_achievement", parameters);
    }
    public static void Coin_earning_daily_goals(int coins)
    {
        var parameters = new Dictionary<string, object>
        {
            {"coins", coins }
        };
        Analytics.CustomEvent("coin_earning_daily_goals", parameters);
    }
    public static void Coin_earning_freetoclaim_IAP_store(int coins)
    {
        var parameters = new Dictionary<string, object>
        {
            {"coins", coins }
        };
        Analytics.CustomEvent("coin_earning_freetoclaim_IAP_store", parameters);
    }
    /// <summary>
    /// The whisk reporters in this group send the amount as an int under whisks, unlike
    /// Whisk_earning, which sends a string.
    /// </summary>
    public static void Whisk_earning_achievement(int whisks)
    {
        var parameters = new Dictionary<string, object>
        {
            {"whisks", whisks }
        };
        Analytics.CustomEvent("whisk_earning_achievement", parameters);
    }
    public static void Whisk_earning_daily_goals(int whisks)
    {
        var parameters = new Dictionary<string, object>
        {
            {"whisks", whisks }
        };
        Analytics.CustomEvent("whisk_earning_daily_goals", parameters);
    }
    public static void Whisk_earning_jackpot_wheel(int whisks)
    {
        var parameters = new Dictionary<string, object>
        {
            {"whisks", whisks }
        };
        Analytics.CustomEvent("whisk_earning_jackpot_wheel", parameters);
    }
    public static void Whisk_spending_restore_heart(int whisks)
    {
        var parameters = new Dictionary<string, object>
        {
            {"whisks", whisks }
        };
        Analytics.CustomEvent("whisk_spending_restore_heart", parameters);
    }
    /// <summary>
    /// Each map click reporter sends a bare event named after the place that was clicked.
    /// </summary>
    public static void Lollipop_truck_clicked_on_map()
    {
        Analytics.CustomEvent("lollipop_truck_clicked_on_map_UI");
    }

    public static void Burger_restaurant_clicked_on_map()
    {
        Analytics.CustomEvent("burger_restaurant_clicked_on_map");
    }
    public static void Cake_restaurant_clicked_on_map()
    {
        Analytics.CustomEvent("cake_restaurant_clicked_on_map");
    }
    public static void Sushi_restaurant_clicked_on_map()
    {
        Analytics.CustomEvent("sushi_restaurant_clicked_on_map");
    }
    public static void Deli_restaurant_clicked_on_map()
    {
        Analytics.CustomEvent("deli_restaurant_clicked_on_map");
    }
    public static void Pizza_restaurant_clicked_on_map()
    {
        Analytics.CustomEvent("pizza_restaurant_clicked_on_map");
    }
    public static void Mexican_restaurant_clicked_on_map()
    {
        Analytics.CustomEvent("Mexican_restaurant_clicked_on_map");
    }
    public static void seafood_restaurant_clicked_on_map()
    {
        Analytics.CustomEvent("seafood_restaurant_clicked_on_map");
    }
    public static void Donut_restaurant_clicked_on_map()
    {
        Analytics.CustomEvent("donut_restaurant_clicked_on_map");
    }
    public static void Timed_sale_clicked_on_map_UI()
    {
        Analytics.CustomEvent("timed_sale_clicked_on_map_UI");
    }
    public static void Timed_quest_clicked_on_map_UI()
    {
        Analytics.CustomEvent("timed_quest_clicked_on_map_UI");
    }
    public static void Pantry_clicked_on_map_UI()
    {
        Analytics.CustomEvent("pantry_clicked_on_map_UI");
    }
    public static void Settings_clicked_on_map_UI()
    {
        Analytics.CustomEvent("settings_clicked_on_map_UI");
    }
    public static void Happiness_offerwall_clicked_on_map_UI()
    {
        Analytics.CustomEvent("happiness_offerwall_clicked_on_map_UI");
    }
    public static void Happiness_offerwall_claimed_individual()
    {
        Analytics.CustomEvent("happiness_offerwall_claimed_individual");
    }
    public static void Happiness_offerwall_claimed_final()
    {
        Analytics.CustomEvent("happiness_offerwall_claimed_final");
    }
    public static void Daily_signin_bonus_claimed()
    {
        Analytics.CustomEvent("daily_signin_bonus_claimed");
    }
    public static void Watch_ads_jackpot_wheel()
    {
        Analytics.CustomEvent("watch_ads_jackpot_wheel");
    }
    public static void Jackpot_wheel_displayed()
    {
        Analytics.CustomEvent("jackpot_wheel_displayed");
    }
    /// <summary>
    /// Boost store reporters attach the whisk amount as an int. The level screen and play screen
    /// variants below send no parameters.
    /// </summary>
    public static void boost_store_moneymaker_clicked(int whisks)
    {
        var parameters = new Dictionary<string, object>
       {
           {"whisks", whisks }
       };
        Analytics.CustomEvent("boost_store_moneymaker_clicked", parameters);
    }
    public static void boost_store_teflon_clicked(int whisks)
    {
        var parameters = new Dictionary<string, object>
       {
           {"whisks", whisks }
       };
        Analytics.CustomEvent("boost_store_teflon_clicked", parameters);
    }
    public static void boost_store_flashfry_clicked(int whisks)
    {
        var parameters = new Dictionary<string, object>
       {
           {"whisks", whisks }
       };
        Analytics.CustomEvent("boost_store_flashfry_clicked", parameters);
    }
    public static void boost_store_lollipop_clicked(int whisks)
    {
        var parameters = new Dictionary<string, object>
       {
           {"whisks", whisks }
       };
        Analytics.CustomEvent("boost_store_lollipop_clicked", parameters);
    }
    public static void boost_store_happyhour_clicked(int whisks)
    {
        var parameters = new Dictionary<string, object>
       {
           {"whisks", whisks }
       };
        Analytics.CustomEvent("boost_store_happyhour_clicked", parameters);
    }
    public static void boost_store_groceries_clicked(int whisks)
    {
        var parameters = new Dictionary<string, object>
       {
           {"whisks", whisks }
       };
        Analytics.CustomEvent("boost_store_groceries_clicked", parameters);
    }
    public static void boost_lvscreen_moneymaker_clicked()
    {
        Analytics.CustomEvent("boost_lvscreen_moneymaker_clicked");
    }
    public static void boost_lvscreen_teflon_clicked()
    {
        Analytics.CustomEvent("boost_lvscreen_teflon_clicked");
    }
    public static void boost_lvscreen_flashfry_clicked()
    {
        Analytics.CustomEvent("boost_lvscreen_flashfry_clicked");
    }
    public static void boost_playscreen_lollipop_clicked()
    {
        Analytics.CustomEvent("boost_playscreen_lollipop_clicked");
    }
    public static void boost_playscreen_happyhour_clicked()
    {
        Analytics.CustomEvent("boost_playscreen_happyhour_clicked");
    }
    public static void boost_playscreen_groceries_clicked()
    {
        Analytics.CustomEvent("boost_playscreen_groceries_clicked");
    }
    /// <summary>
    /// Tutorial_start sends the same event name as the static tutorial_start, so calls from both
    /// paths add to one count.
    /// </summary>
    public void Tutorial_start()
    {
        Analytics.CustomEvent("tutorial_start");
    }
    /// <summary>
    /// The step is sent as a string under index, exactly as it arrives.
    /// </summary>
    public void Tutorial_step(string index)
    {
        var parameters = new Dictionary<string, object>
        {
            {"index", index }
        };
        Analytics.CustomEvent("tutorial_step", parameters);
    }
    /// <summary>
    /// Shares its event name with the static tutorial_complete, which sends the event without the
    /// index parameter.
    /// </summary>
    public void Tutorial_complete(string index)
    {
        var parameters = new Dictionary<string, object>
        {
            {"index", index }
        };
        Analytics.CustomEvent("tutorial_complete", parameters);
    }
    public void Tutorial_skip()
    {
        Analytics.CustomEvent("tutorial_skip");
    }
    /// <summary>
    /// Static tutorial reporters send one bare event per step, tutorial_01 through tutorial_23,
    /// bracketed by tutorial_start and tutorial_complete.
    /// </summary>
    public static void tutorial_start()
    {
        Analytics.CustomEvent("tutorial_start");
    }
    public static void tutorial_01()
    {
        Analytics.CustomEvent("tutorial_01");
    }
    public static void tutorial_02()
    {
        Analytics.CustomEvent("tutorial_02");
    }
    public static void tutorial_03()
    {
        Analytics.CustomEvent("tutorial_03");
    }
    public static void tutorial_04()
    {
        Analytics.CustomEvent("tutorial_04");
    }
    public static void tutorial_05()
    {
        Analytics.CustomEvent("tutorial_05");
    }
    public static void tutorial_06()
    {
        Analytics.CustomEvent("tutorial_06");
    }
    public static void tutorial_07()
    {
        Analytics.CustomEvent("tutorial_07");
    }
    public static void tutorial_08()
    {
        Analytics.CustomEvent("tutorial_08");
    }
    public static void tutorial_09()
    {
        Analytics.CustomEvent("tutorial_09");
    }
    public static void tutorial_10()
    {
        Analytics.CustomEvent("tutorial_10");
    }
    public static void tutorial_11()
    {
        Analytics.CustomEvent("tutorial_11");
    }
    public static void tutorial_12()
    {
        Analytics.CustomEvent("tutorial_12");
    }
    public static void tutorial_13()
    {
        Analytics.CustomEvent("tutorial_13");
    }
    public static void tutorial_14()
    {
        Analytics.CustomEvent("tutorial_14");
    }
    public static void tutorial_15()
    {
        Analytics.CustomEvent("tutorial_15");
    }
    public static void tutorial_16()
    {
        Analytics.CustomEvent("tutorial_16");
    }
    public static void tutorial_17()
    {
        Analytics.CustomEvent("tutorial_17");
    }
    public static void tutorial_18()
    {
        Analytics.CustomEvent("tutorial_18");
    }
    public static void tutorial_19()
    {
        Analytics.CustomEvent("tutorial_19");
    }
    public static void tutorial_20()
    {
        Analytics.CustomEvent("tutorial_20");
    }
    public static void tutorial_21()
    {
        Analytics.CustomEvent("tutorial_21");
    }
    public static void tutorial_22()
    {
        Analytics.CustomEvent("tutorial_22");
    }
    public static void tutorial_23()
    {
        Analytics.CustomEvent("tutorial_23");
    }
    public static void tutorial_complete()
    {
        Analytics.CustomEvent("tutorial_complete");
    }

    /// <summary>
    /// Start calls this with true when the sandbox is broken.
    /// </summary>
    public void AndroidRootedCheck(bool check)
    {
        // The flag is sent as a boxed bool under check. The two iOS reporters below use the same
        // key under their own event names.
        var parameters = new Dictionary<string, object> { { "check", check } };
        Analytics.CustomEvent("AndroidRootedCheck", parameters);
    }

    public void iOSJailBroken(bool check)
    {
        var parameters = new Dictionary<string, object> { { "check", check } };
        Analytics.CustomEvent("iOSJailBroken", parameters);
    }

    public void iOSJailBrokenCydia(bool check)
    {
        var parameters = new Dictionary<string, object> { { "check", check } };
        Analytics.CustomEvent("iOSJailBrokenCydia", parameters);
    }

    /// <summary>
    /// Returns false on every path. The path array is built inside the try block, and both normal
    /// completion and a caught exception fall through to the final return.
    /// </summary>
    public static bool IsJailBroken()
    {
        try
        {
            string[] dict1 = new string[]
            {
                "/Applications/Cydia.app",
                "/private/var/lib/cydia",
                "/private/var/tmp/cydia.log",
                "/System/Library/LaunchDaemons/com.saurik.Cydia.Startup.plist",
                "/usr/libexec/sftp-server",
                "/usr/bin/sshd",
                "/usr/sbin/sshd",
                "/Applications/FakeCarrier.app",
                "/Applications/SBSettings.app",
                "/Applications/WinterBoard.app",
                "/Library/MobileSubstrate/MobileSubstrate.dylib",
                "/etc/apt",
                "/bin/hash",
                "/private/var/lib/apt/"
            };
        }
        catch (Exception ex)
        {
            Debug.Log("Can not detect system files. Considering not jailed: {0}" + ex.Message);
        }

        return false;
    }

    /// <summary>
    /// Sends restaurant and stage as ints. Endless_level_coin_collected adds the coin count to the
    /// same pair.
    /// </summary>
    public static void Endless_level_played(int restaurant, int stage)
    {
        var parameters = new Dictionary<string, object>
        {
            { "restaurant", restaurant },
            { "stage", stage }
        };

        Analytics.CustomEvent("endless_level_played", parameters);
    }

    public static void Endless_level_coin_collected(int coins, int restaurant, int stage)
    {
        var parameters = new Dictionary<string, object>
        {
            { "coins", coins },
            { "restaurant", restaurant },
            { "stage", stage }
        };

        Analytics.CustomEvent("endless_level_coin_collected", parameters);
    }

    /// <summary>
    /// The boost type is sent by its enum member name under during_boost.
    /// </summary>
    public static void Endless_boost_used(During_boost boostType)
    {
        var parameters = new Dictionary<string, object>
        {
            { "during_boost", boostType.ToString() }
        };

        Analytics.CustomEvent("endless_boost_used", parameters);
    }

    /// <summary>
    /// Buffet ticket collection and use are separate bare events, so counts of each are kept apart.
    /// </summary>
    public static void Buffet_ticket_collected()
    {
        Analytics.CustomEvent("buffet_ticket_collected");
    }

    public static void Buffet_ticket_used()
    {
        Analytics.CustomEvent("buffet_ticket_used");
    }

    /// <summary>
    /// Subscription reporters send the subscription enum by name under subscription.
    /// </summary>
    public static void Subscription_purchase(SubscriptionType subscriptionType)
    {
        var parameters = new Dictionary<string, object>
        {
            { "subscription", subscriptionType.ToString() }
        };

        Analytics.CustomEvent("subscription_purchase", parameters);
    }

    /// <summary>
    /// Beyond the type, the cancel event carries the day count as an int and the free-trial flag as
    /// a bool.
    /// </summary>
    public static void Subscription_canceled(SubscriptionType subscriptionType, int day, bool isFree_trial)
    {
        var parameters = new Dictionary<string, object>
        {
            { "subscription", subscriptionType.ToString() },
            {"day", day },
            {"freeTrial", isFree_trial },
        };

        Analytics.CustomEvent("subscription_canceled", parameters);

    }

    public static void Subscription_free_trial(SubscriptionType subscriptionType)
    {
        var parameters = new Dictionary<string, object>
        {
            { "subscription", subscriptionType.ToString() }
        };

        Analytics.CustomEvent("subscription_free_trial", parameters);
    }

    public static void Subscription_reward_claimed(SubscriptionType subscriptionType)
    {
        var parameters = new Dictionary<string, object>
        {
            { "subscription", subscriptionType.ToString() }
        };

        Analytics.CustomEvent("subscription_reward_claimed", parameters);
    }
    /// <summary>
    /// The bundle number is sent as an int under bundle.
    /// </summary>
    public static void Bundle_purchase(int bundleNumber)
    {
        var parameters = new Dictionary<string, object>
        {
            { "bundle", bundleNumber }
        };

        Analytics.CustomEvent("bundle_purchase", parameters);
    }

    public static void Review_button_click()
    {
        Analytics.CustomEvent("review_button_click");
    }
    /// <summary>
    /// Returns the whole days between start and end from TimeSpan.Days, which truncates. From 10:00
    /// one day to 09:00 two days later is 47 hours, giving 1.
    /// </summary>
    int CalclulateDays(DateTime start, DateTime end)
    {
        // Subtracting start from end means an end earlier than start produces a negative span, so
        // the result can be negative.
        var sd = end.Subtract(start);
        return sd.Days;
    }
}
