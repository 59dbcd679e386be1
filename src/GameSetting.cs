/*
 * Holds the game's process-wide state as static fields that scenes share. These include currency
 * counters, level settings, upgrade levels, prices, purchase reward tables, endless-mode tables
 * and asset bundle caches. The static helpers open native alert dialogs, create popup prefabs
 * under the scene's "Canvas" object, and send shop and no-internet requests to whichever of
 * UIMapHandle, UIUpgradeHandle or UIGamePlayHandle has a live Instance. They also schedule Android
 * local notifications. Predicates sort the current level by the goal code in isFinish, and three
 * of them also write typeError, so that field is only meaningful after the matching predicate has
 * run. Other helpers read saved upgrade levels from PlayerPrefs and count days between two dates.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening.Plugins.Options;
using UnityEngine.UI;
using System.Linq;
/// <summary>
/// Derives from MonoBehaviour, which lets the static helpers call Instantiate and print without a
/// qualifier. Every member shown is static, so none of this code needs a component instance to
/// exist in the scene.
/// </summary>
public class GameSetting : MonoBehaviour {
    public enum GameState
    {
        /// <summary>
        /// isStart and runGame are aliases with the same underlying value as isPlaying (0). A
        /// comparison cannot tell the three apart, and a switch cannot list them as separate cases.
        /// </summary>
        isPlaying, isPause, isGameover, isStart = isPlaying, runGame = isPlaying
    }

    public static class StateProcess
    {
        /// <summary>
        /// Constant equal to GameState.isPlaying, so checking a state against RUNNING is the same
        /// as checking it against isPlaying.
        /// </summary>
        public const GameState RUNNING = GameState.isPlaying;
    }

    /// <summary>
    /// Names of the goal types (isFinish) 1 to 20: coin goals, gem goals and heart goals.
    /// </summary>
    public const int IDPRODUCT_COIN1 = 1, IDPRODUCT_COIN2 = 2, IDPRODUCT_COIN3 = 3, IDPRODUCT_COIN4 = 4,
        IDPRODUCT_COIN5 = 5, IDPRODUCT_COIN6 = 6, IDPRODUCT_COIN7 = 7, IDPRODUCT_COIN8 = 8,
        IDPRODUCT_DIAMOND1 = 9, IDPRODUCT_DIAMOND5 = 10, IDPRODUCT_DIAMOND7 = 11, IDPRODUCT_DIAMOND9 = 12,
        IDPRODUCT_DIAMOND10 = 13, IDPRODUCT_DIAMOND11 = 14, IDPRODUCT_HANDDLE_HEART_1 = 15,
        IDPRODUCT_HANDDLE_HEART_2 = 16, IDPRODUCT_HANDDLE_HEART_3 = 17, IDPRODUCT_HANDDLE_HEART_4 = 18,
        IDPRODUCT_HANDDLE_HEART_5 = 19, IDPRODUCT_HANDDLE_HEART_6 = 20;

    /// <summary>
    /// The Mexican kitchen's goal types whose trash penalty refreshes the coin bar.
    /// </summary>
    public enum Finish
    {
        /// <summary>
        /// LooptheLoop is set to 1 and each later member counts up from it, so the members run from
        /// 1 to 8 with CookieTimer at 8. These are the same numbers that LevelCoin treats as coin
        /// goals in its first group of cases.
        /// </summary>
        LooptheLoop = 1, Burrito, Taco, Cheese, Salad, Soda, Guanamole, CookieTimer
    }

    public static int Square_Pan_Num;
    public static int Round_Pan_Num;
    public static int Dish_Bugger_Num;
    public static int Dish_Hotdog_Num;
    public static float TimeMeat, TimeSausage, TimeSoda, TimeFried;
    public static int XP_COINS;
    public static int CUS_NUM;
    public static int COINS_LEVEL;
    public static int TIME_LEVEL, STAR, STAR1, STAR2, STAR3;
    public static int TIME_CUS;
    public static int TIME_COOK_MEAT, TIME_COOK_SAUSAGE, TIME_COOK_SODA;
    /// <summary>
    /// Starts true and stays true until some other code clears it.
    /// </summary>
    public static bool CheckShowLv = true;
    public static int idRestaurant;

    public static int rewardBonus;
    public static int currentBonusLv;
    public static bool isBonusLevel;

    public const string keyLevelBonus = "keyLevelBonus";
    public static int Current_Coins;

    public static int Current_XP;

    public static int Current_Heart;
    public static int Current_Gems;

    public static int Current_Cus;
    public static int NUM_FOOD;
    public static float[] ListTimeCus, ListTimeCusRandom;
    public static int Num_Levels, Num_Class;
    /// <summary>
    /// Goal code for the current level, read by LevelNoBurn, LevelNoTrash, LevelNoCusMove,
    /// LevelCoin, LevelTimer and LevelHard. Any value outside their case lists, including the
    /// default 0, makes every one of them return false.
    /// </summary>
    public static int isFinish;
    public static int NumCard;
    public static bool rateBoxShow;
    public static bool DailyUpgrade;
    public static int FoodID1, FoodID2, FoodID3;

    /// <summary>
    /// Starting balances before any saved values are loaded: 0 coins and 3 gems.
    /// </summary>
    public static int PlayerCoins = 0;
    public static int PlayerGems = 3;

    /// <summary>
    /// The station timers below hold integer defaults, 7 for the burger, hotdog and donut groups
    /// and 5 for the rest. Code that loads level or upgrade data can overwrite them at run time.
    /// </summary>
    public static int TimeBurger = 7;
    public static int TimeHotdog = 7;

    //Donut
    public static int TimeDonut = 7;
    public static int TimeCream = 7;
    public static int TimeMachineCoffe = 7;
    //SeaFood

    public static int TimeFish = 5;
    public static int TimeShrimp = 5;
    public static int TimeMachinCoke = 5;
    public static int TimeSoup2 = 5;

    //pizza
    public static int TimePizzaMachine = 5;
    public static int TimeChicken = 5;
    public static int TimeSodaPizza = 5;

    //sushii
    public static int TimeDonut7 = 5;
    public static int TimeSoda7 = 5;
    public static int TimeBun7 = 5;
    public static int TimeSoup7 = 5;

    public static GameSupport.BOOST_RECOMENT _boost_recoment;

    public static int FriedUp;
    public static int MachineUp;

    public static int LettuceUp;
    public static int CheeseUp;

    public static int SodaUp;
    public static int CokeUp;
    public static int ChetkupUp;
    public static int TomatoUp;
    public static int SausageUp;
    public static int MeatUp;
    public static int HotdogUp;
    public static int BurgerUp;
    //seafood
    public static int BaconUp;


    public static int CountBurger;
    //Mode độc nhất
    public static bool unlock_aLl_level = false;
    public static bool deleteTutorialMap = false;
    //inApp Burger
    public static int PriceMeat, PriceSausage, PriceHotdog, PriceBurger, PriceTomato, PriceLettuce, PriceChesse, PriceKetchup, PriceSoda, PricePotato, PriceBacon;
    //inApp Donut
    public static int PriceDonut, PriceDonutTopping1, PriceDonutTopping2, PriceDonutTopping3, PriceCream, PriceVanilla, PriceStrawberry, PriceChocolate, PriceTopping1, PriceTopping2, PriceTopping3, PriceCoffe, PriceDonutMini;
    public static int DonutUp;
    public static int DonutTopping1Up;
    public static int DonutTopping2Up;
    public static int DonutTopping3Up;
    public static int CreamUp;
    public static int VanillaUp;
    public static int StrawberryUp;
    public static int ChocolateUp;
    public static int Topping1Up;
    public static int Topping2Up;
    public static int Topping3Up;
    public static int CoffeUp;
    public static int CoffeMachineUp;

    public static string priceStaterPack;
    public static string priceOfferStaterPack;
    /// <summary>
    /// CheckOffer starts at 0 and both offer flags start false, so no offer counts as active until
    /// other code sets them.
    /// </summary>
    public static int CheckOffer = 0;
    public static bool HasOffer = false;
    public static bool HasOffer1 = false;

    public static bool endScaleGift = false;

    public static float FirstTimeOffer;
    public static bool isTapStarterPack = false;
    public static bool isShowLastChange = false;
    //sea food 
    public static int PriceFish, PriceShrimp, PriceSoup2, PriceSalads, PriceLemond, PriceMazine, PriceCoke, PriceLettuce2;

    public static int RiceUp;
    public static int SeaweedUp;
    public static int AvocadoUp;
    public static int TunaUp;
    public static int SalmonUp;
    public static int GingerUp;
    public static int WasabiUp;
    public static int OnionUp;
    public static int TeaUp;
    public static int TeaMachineUp;
    public static int SoupUp;

    public static int PanSushiUp;
    public static int PanSoupUp;

    public static int TimeRice;
    public static int TimeSoup;
    public static int TimeTea;

    //SuShi
    public static int PriceRice, PriceSeaWeed, PriceAvocado, PriceTuna, PriceSalmon, PriceGinger, PriceWasabi, PriceOnion, PriceTea, PriceSoup;
    public static int FishUp, ShrimpUp, LemondUp, SaladsUp, MazineUp, CokeMachineUp, Lettuce2Up, SoupMachineUp, Soda3Up, Cokeup;
    //Pizza
    public static int PricePeppers, PriceChicken, PricePepperoni, PriceMozarella, PriceMushrooms, PriceSauce, PriceBunPizza, PriceSodaPizza;
    public static int PeppersUp, ChickenUp, ChickenMachineUp;
    public static int SoupUp2;
    //pizza
    public static int BunPizzaUp, PepperoniUp, MozarellaUp, SauceUp, SodaPizzaUp;
    /// <summary>
    /// The Active flags for pizza toppings all start false; nothing here sets them, so whichever
    /// code enables a topping must also clear it when that is needed.
    /// </summary>
    public static bool ActiveCrust = false;
    public static bool ActiveMorazella = false;
    public static bool ActivePeppers = false;
    public static bool ActivePepperoni = false;
    public static int MushroomsUp;
    public static int MSodaPizzaUp;
    //sushii    
    public static int PriceDonut7, PriceSalad7, PriceTomato7, PriceMeat7, PriceCheese7, PriceBun7, PriceSoup7, PriceSoda7;
    public static int Donut7Up, DonutMachine7Up, Salad7Up, Tomato7Up, Meat7Up, Cheese7Up, Bun7Up, Soup7Up, MachineSoup7Up, Soda7Up, MachineSoda7Up, BunMachine7Up;
    public static bool ActiveMushrooms = false;
    public static bool ActiveSauce = false;

    public static List<int> rewardDailyRewardIAP = new List<int>();
    public static int showCountDown = 1;
    /// <summary>
    /// Both lucky box arrays have nine slots. Code that pairs a reward with its percentage by the
    /// same index stays in bounds for indices 0 to 8.
    /// </summary>
    public static int[] rewardLuckyBox = new int[9];
    public static int[] percentRewardLuckyBox = new int[9];
    public static List<int> percentRewardIAP = new List<int>();
    /// <summary>
    /// Integer sale percentage for boosts, 10 by default.
    /// </summary>
    public static int percentSaleBoost = 10;
    /// <summary>
    /// All six bundle and VIP arrays hold eight ints in the same layout. Element 0 is the largest
    /// amount (250 up to 10000 in the bundles, 30 and 300 in the VIP arrays). Elements 1 to 6 are
    /// small counts. Element 7 is 0 in every bundle and 1 in both VIP arrays. Code that reads them
    /// by position relies on all six keeping this eight-slot order.
    /// </summary>
    public static int[] rewardIAPBundles1 = new int[] { 250, 0, 1, 0, 1, 0, 0, 0 };
    public static int[] rewardIAPBundles2 = new int[] { 500, 0, 2, 0, 0, 2, 2, 0 };
    public static int[] rewardIAPBundles3 = new int[] { 2750, 7, 7, 7, 7, 7, 7, 0 };
    public static int[] rewardIAPBundles4 = new int[] { 10000, 24, 24, 24, 24, 24, 24, 0 };
    public static int[] rewardIAPVip1 = new int[] { 30, 0, 0, 0, 0, 0, 0, 1 };
    public static int[] rewardIAPVip2 = new int[] { 300, 0, 0, 0, 0, 0, 0, 1 };
    public static List<int> rewardQuestWeekend1 = new List<int>();
    public static List<int> rewardQuestWeekend2 = new List<int>();
    public static float moneyPack1, moneyPack2, moneyPack3, moneyPack4, moneyPack5, moneyPack6, moneyStarterPack, moneyPantry, moneyStarterPackSale;

    public static bool isFBLogin = false;

    public static bool isLoadComplete;
    public static string IAP_Currency;

    //hien thi nút vô giá cho tab coins và gems, neu la euro "0.00"/va hien thi so tien tren shop IAP true :hien thị nút vô giá co tab gem va coins truoc day || false :hien thị tu do theo mệnh giá
    public static bool is_IAP_Screen = false;
    public static int levelEndless, rewardEl1, rewardEl2, rewardEl3, rewardEl4, rewardEl5, rewardEl6;
    public static int totalCusEl1, totalCusEl2, totalCusEl3, totalCusEl4, totalCusEl5, totalCusEl6;
    /// <summary>
    /// The endless-mode tables come in six parallel sets, suffixes El1 to El6, for customer spawn
    /// times, food wait times, totals and counts. The food id lists exist only for El1 to El3, so
    /// code that indexes by endless slot must not reach listIdFoodEl4 or above.
    /// </summary>
    public static List<int> listTimeInitCusEl1 = new List<int>();
    public static List<int> listTimeInitCusEl2 = new List<int>();
    public static List<int> listTimeInitCusEl3 = new List<int>();
    public static List<int> listTimeInitCusEl4 = new List<int>();
    public static List<int> listTimeInitCusEl5 = new List<int>();
    public static List<int> listTimeInitCusEl6 = new List<int>();
    public static List<int> listTimeWaitFoodEl1 = new List<int>();
    public static List<int> listTimeWaitFoodEl2 = new List<int>();
    public static List<int> listTimeWaitFoodEl3 = new List<int>();
    public static List<int> listTimeWaitFoodEl4 = new List<int>();
    public static List<int> listTimeWaitFoodEl5 = new List<int>();
    public static List<int> listTimeWaitFoodEl6 = new List<int>();
    public static List<int> listIdFoodEl1 = new List<int>();
    public static List<int> listIdFoodEl2 = new List<int>();
    public static List<int> listIdFoodEl3 = new List<int>();
    public static int numberCusEl1, numberCusEl2, numberCusEl3, numberCusEl4, numberCusEl5, numberCusEl6;
    public static int rewardGemEl;
    public static int numBuyEl, numCusDone;
    public static int numCoiBuyEl;
    public static bool isEndlessLv = false;
    public static string userID;
    public static string userName;
    public static string ogscoresId;
    //set reward)
    public static int rewardCombo3, rewardCombo4, rewardCombo5;

    public static int Coin1Endless, Coin2Endless, Gem1Endless, Gem2Endless;
    public static int numCombo, numTip;
    public static int numCoinFood, numDoubleCoin, numCoinBin;
    public static bool hasBurn, hasBin;
    public static bool showSpinedaily;

    public static bool isBoostHeart = false;
    public static int gemSkipGame = 5;
    public static List<string> localPriceArray = new List<string>();
    /// <summary>
    /// A single shared dictionary that lives as long as the process. Entries written by one caller
    /// stay visible to every later reader until they are removed.
    /// </summary>
    public static Dictionary<string, System.Object> parameters = new Dictionary<string, System.Object>();
    /// <summary>
    /// Not initialised here, so it starts at the enum's zero value, which is isPlaying.
    /// </summary>
    public static GameState _gameState;
    public static bool isTestGame;
    public static bool gameControll;
    public static bool isTester;
    //choi thu
    public static bool isCompleteDownloadPlist = false;
    public static bool isResetCloudSyn = false;

    public static float timeCoutCombo;

    public static int flyItem = 0;

    //pan
    public static int NumberSBR;

    /// <summary>
    /// Pantry coin targets: 5000 for the first level and 10000 for the second.
    /// </summary>
    public static int totalCoinPantryLevel1 = 5000;
    public static int totalCoinPantryLevel2 = 10000;
    public static int rewardBoost1Pantry;
    public static int rewardBoost2Pantry;

    //Price Boost
    public static int Price_Coin = 0;
    public static int Price_Gem = 0;
    //bought 
    public static int iapCoin1 = 0, iapCoin2 = 0, iapCoin3 = 0, iapGem1 = 0, iapGem2 = 0, iapGem3 = 0;
    public static int iapCoinPack1 = 0, iapCoinPack2 = 0, iapCoinPack3 = 0, iapGemPack1 = 0, iapGemPack2 = 0, iapGemPack3 = 0, iapCoinStarterPack = 0, iapGemStarterPack = 0, iapBoost1StartPack = 0, iapBoost2StartPack = 0, iapBoost3StartPack = 0;
    public static int iapCoinPackGem1, iapGemPackGem1, iapCoinPackGem2, iapGemPackGem2, iapCoinPackGem3, iapGemPackGem3;

    /// <summary>
    /// Defaults: three ad watches, a delay of 3 for watching ads and a zero ad counter.
    /// </summary>
    public static int NumberWatchAds = 3;

    public static bool hasPromo = false;
    public static ModelReward modelRewardProme;
    public static float timeDelayWatchAds = 3;
    public static int CouterAds = 0;
    public static int addTimeAds;


    //Title
    public static bool liveGame = false;
    /// <summary>
    /// Defaults to 300, while liveGame and the two ad/offer switches start false.
    /// </summary>
    public static float timeDelayAdWin = 300;
    public static bool _isShowAdsOrSpOnMap = false;
    public static bool _isIap = false;
    //Set > _isShowAdsOrSpOnMap=true: mặc định là show sp sale start pack, false: show ads trong ham UpdateTimerSpinDaily
    public static bool _callBoostShop = false;
    public static bool inGamePlay = false;

    public static bool useBoost1 = false;
    public static bool useBoost2 = false;
    public static bool useBoost3 = false;

    public static bool isInternetPlugin = false;

    public static bool isGetAllLevels = false;

    public static bool isLoginFBLoad = false;

    public static Sprite AvataMe;

    public static bool isNotCloseAds = false;
    public static bool isNotCloseAdsSpin = false;
    public static bool isPlayAnimClaim = false;
    //Sound
    public static AudioClip soundMenu, soundPlayBurger, soundPlayMexican, soundPlaySushi, soundPlaySeafood, soundPlayPizza;
    //turn on the snow   
    public static int TurnOnSnow = 0;
    //when going to the boost Pop good now if you go to a shop 
    public static int chooseBoost = 0;
    //use to unlock the level 13
    public static int unlockCupidLv=13;
    public static int downloadRemoteServer=1;
    public static int isRateBox;

	public static float cameraWith;

	/// <summary>
	/// Checks the map screen first, then the upgrade screen, then the gameplay screen, and shows
	/// the notice on the first one whose Instance is live. A destroyed Unity object converts to
	/// false, so a handler from a scene that has been unloaded is skipped. If no handler exists,
	/// nothing is shown.
	/// </summary>
	public static void showNoInternetPopup()
	{
        if (UIMapHandle.Instance)
        {
            UIMapHandle.Instance.OnShowNoInternet();
        }
        else if (UIUpgradeHandle.Instance)
        {
            UIUpgradeHandle.Instance.OnShowNoInternet();
        }
        else if (UIGamePlayHandle.Instance)
        {
            UIGamePlayHandle.Instance.OnShowNoInternet();
        }
	}

    /// <summary>
    /// The only difference from NotEnoughGem is the extra sentence about being offline. In both,
    /// the single button's callback only writes a log line.
    /// </summary>
    public static void PopupNotEnoughGem()
    {
        print("PopupNotEnoughGem");
        TheNextFlow.UnityPlugins.MobileNativePopups.OpenAlertDialog(string.Empty, "You don't have enough gems. You are currently not connected to the internet.",
                   "OK", () =>
                   {
                       Debug.Log("Cancel was pressed");
                   });
    }
    public static void NotEnoughGem()
    {
        print("PopupNotEnoughGem");
        TheNextFlow.UnityPlugins.MobileNativePopups.OpenAlertDialog(string.Empty, "You don't have enough gems.",
                   "OK", () =>
                   {
                       Debug.Log("Cancel was pressed");
                   });
    }

    /// <summary>
    /// The coin counterparts follow the same pattern: NotEnoughCoin has the plain message, and
    /// PopupNotEnoughCoin adds the offline sentence.
    /// </summary>
    public static void NotEnoughCoin()
    {
        print("PopupNotEnoughCoin");
        TheNextFlow.UnityPlugins.MobileNativePopups.OpenAlertDialog(string.Empty, "You don't have enough coins.",
                   "OK", () =>
                   {
                       Debug.Log("Cancel was pressed");
                   });
    }

    public static void PopupNotEnoughCoin()
    {
        print("PopupNotEnoughCoin");
        TheNextFlow.UnityPlugins.MobileNativePopups.OpenAlertDialog(string.Empty, "You don't have enough coins. You are currently not connected to the internet.",
                   "OK", () =>
                   {
                       Debug.Log("Cancel was pressed");
                   });
    }

    /// <summary>
    /// Title and content come from the downloaded plist through getValueFromKeyInPlist, which also
    /// saves each value to PlayerPrefs. The Update callback has an empty body, so both buttons only
    /// dismiss the dialog.
    /// </summary>
    public static void showHasNewVersionAskToUpdatePopup()
    {
        TheNextFlow.UnityPlugins.MobileNativePopups.OpenAlertDialog(getValueFromKeyInPlist("NewVersionTitle"), getValueFromKeyInPlist("NewVersionContent"),
                   "Update", "Later", () =>
                   {
                   }, () =>
                   {
                       Debug.Log("Cancel was pressed");
                   });
    }

    /// <summary>
    /// Same plist title and text as the ask-to-update popup, but with a single Update button and no
    /// Later option.
    /// </summary>
    public static void showHasNewVersionForceUpdatePopup()
    {
        TheNextFlow.UnityPlugins.MobileNativePopups.OpenAlertDialog(getValueFromKeyInPlist("NewVersionTitle"), getValueFromKeyInPlist("NewVersionContent"),
                   "Update",
                   () =>
                   {
                       Debug.Log("Cancel was pressed");
                   });
    }

    /// <summary>
    /// Yes opens url and stores 1 under "ShowCustomPopUpInday" in PlayerPrefs. No only logs, so the
    /// flag is written only when the player accepts.
    /// </summary>
    public static void customPopup(string title , string content , string url)
    {
        TheNextFlow.UnityPlugins.MobileNativePopups.OpenAlertDialog(title, content,
                   "Yes", "No", () =>
                   {
                       Application.OpenURL(url);
                       PlayerPrefs.SetInt("ShowCustomPopUpInday", 1);
                   }, () =>
                   {
                       Debug.Log("Cancel was pressed");
                   });
    }

    public static void PopupAlertConfirm(string title, string content, string nameButton)
    {
        TheNextFlow.UnityPlugins.MobileNativePopups.OpenAlertDialog(title, content,
                   nameButton,
                   () =>
                   {
                       Debug.Log("Cancel was pressed");
                   });
    }
    /// <summary>
    /// Pressing the button restores the starter pack's coin and gem contents through
    /// IAPControler.instance, using the starter pack product id. IAPControler.instance must be set
    /// before the player presses it.
    /// </summary>
    public static void PopupRestore(string title, string content, string nameButton)
    {
        TheNextFlow.UnityPlugins.MobileNativePopups.OpenAlertDialog(title, content,
                   nameButton,
                   () =>
                   {
                       IAPControler.instance.RestoreAddCoinGem("com.fenroza.cookit.starterpack");
                       Debug.Log("Cancel was pressed");
                   });
    }

    /// <summary>
    /// A plain one-button notice; pressing it only logs.
    /// </summary>
    public static void PopupRestoreLife(string title, string content, string nameButton)
    {
        TheNextFlow.UnityPlugins.MobileNativePopups.OpenAlertDialog(title, content,
                   nameButton,
                   () =>
                   {
                       Debug.Log("Cancel was pressed");
                   });
    }

    /// <summary>
    /// Does the same restore as PopupRestore, without the log line.
    /// </summary>
    public static void PopupRestoreSP(string title, string content, string nameButton)
    {
        TheNextFlow.UnityPlugins.MobileNativePopups.OpenAlertDialog(title, content,
                   nameButton,
                   () =>
                   {
                       IAPControler.instance.RestoreAddCoinGem("com.fenroza.cookit.starterpack");
                   });
    }

    public static void PopupFreeAddHeart()
    {
        Debug.LogError("PopupFreeAddHeart");
        TheNextFlow.UnityPlugins.MobileNativePopups.OpenAlertDialog(string.Empty, "You just received 3 heart from us and this is the only time.",
                   "OK", () =>
                   {
                       Debug.Log("Cancel was pressed");
                   });
    }

    /// <summary>
    /// The if has no braces, so it covers only the OpenAlertDialog call. In debug builds the popup
    /// is skipped, but the print still runs.
    /// </summary>
    public static void ShowPopupNoRewardAds()
    {
        print("ShowPopupNoRewardAds");
        if (!Debug.isDebugBuild)
        TheNextFlow.UnityPlugins.MobileNativePopups.OpenAlertDialog(string.Empty, "At this time there are no videos available. Please check back later.",
                   "OK", () =>
                   {
                       Debug.Log("Cancel was pressed");
                   });

    }

    /// <summary>
    /// Despite its name, this opens the ComeBackPopup prefab through showPopupEarn instead of an
    /// alert dialog.
    /// </summary>
    public static void ShowPopupNoRewardAds1()
    {
        showPopupEarn();
    }

    public static void ShowPopupUpgrade()
    {
        Debug.LogError("ShowPopupUpgrade");
        TheNextFlow.UnityPlugins.MobileNativePopups.OpenAlertDialog(string.Empty, "This item is not yet open, please come back later.",
                   "OK", () =>
                   {
                       Debug.Log("Cancel was pressed");
                   });
    }

    /// <summary>
    /// The Id is drawn from UnityEngine.Random.Range(0, int.MaxValue), so each call almost always
    /// gets a new identifier and earlier pending notifications are left as they are. numberMinutes
    /// goes to TimeSpan.FromSeconds, so passing 60 schedules the notification 60 seconds later.
    /// </summary>
    public static void showLocalNotification(string content, float numberMinutes)
    {
        var notificationParams = new Assets.SimpleAndroidNotifications.NotificationParams
        {
            Id = UnityEngine.Random.Range(0, int.MaxValue),
            Delay = TimeSpan.FromSeconds(numberMinutes),

            // Notificaiton title.
            Title = Application.productName,

            // Notification message.
            Message = content,

            // Notification ticker.
            Ticker = "Ticker",

            // Enable/disable sound for the notificaiton.
            Sound = true,

            // Enable/disable vibration for the notification.
            Vibrate = true,

            // Enable/disable LED lights for the notificaiton.
            Light = true,

            // Small icon to be shown for the notification on the status bar.
            SmallIcon = Assets.SimpleAndroidNotifications.NotificationIcon.Heart,

            // Small icon color for Android 5.0 and above.
            SmallIconColor = new Color(0, 0.5f, 0),

            // Icon for the notificaiton to be shown with the notification.
            LargeIcon = "app_icon",
        };
        // Send notification.
        Assets.SimpleAndroidNotifications.NotificationManager.SendCustom(notificationParams);
    }

    /// <summary>
    /// Identical to showLocalNotification except that the caller picks the identifier through
    /// IdPush. The delay is again built with TimeSpan.FromSeconds from numberMinutes.
    /// </summary>
    public static void showLocalNotificationID(string content, float numberMinutes, int IdPush)
    {
        var notificationParams = new Assets.SimpleAndroidNotifications.NotificationParams
        {
            Id = IdPush,
            Delay = TimeSpan.FromSeconds(numberMinutes),

            // Notificaiton title.
            Title = Application.productName,

            // Notification message.
            Message = content,

            // Notification ticker.
            Ticker = "Ticker",

            // Enable/disable sound for the notificaiton.
            Sound = true,

            // Enable/disable vibration for the notification.
            Vibrate = true,

            // Enable/disable LED lights for the notificaiton.
            Light = true,

            // Small icon to be shown for the notification on the status bar.
            SmallIcon = Assets.SimpleAndroidNotifications.NotificationIcon.Heart,

            // Small icon color for Android 5.0 and above.
            SmallIconColor = new Color(0, 0.5f, 0),

            // Icon for the notificaiton to be shown with the notification.
            LargeIcon = "app_icon",

        };
        Assets.SimpleAndroidNotifications.NotificationManager.SendCustom(notificationParams);
    }

    public static void ScheduleNotification(float numberMinutes, string content)
    {
    }

    public static void RegisterForNotification()
    {
    }

    /// <summary>
    /// Parses the plist text saved in PlayerPrefs under "KEY_CONTENT_PLIST" and casts the root to a
    /// string-keyed dictionary. It copies the entry for nameKey into PlayerPrefs under the same key
    /// name and returns it read back from there. Each call therefore also stores the value, and a
    /// key missing from the plist makes the dictionary indexer throw KeyNotFoundException.
    /// </summary>
    public static string getValueFromKeyInPlist(string nameKey)
    {
        Dictionary<string, object> dict = (Dictionary<string, object>)PlistCS.Plist.readPlistSource(PlayerPrefs.GetString("KEY_CONTENT_PLIST"));
        PlayerPrefs.SetString(nameKey, dict[nameKey].ToString());
        string getValue = PlayerPrefs.GetString(nameKey);
        return getValue;
    }

    /// <summary>
    /// Both the gem and coin entry points open the shop on TAB_GEM; coinsPopupShow gets there
    /// through ShopShow.
    /// </summary>
    public static void gemPopupShow()
    {
        OnShowShop(GameSupport.IAP_TAB.TAB_GEM);

    }

    public static void coinsPopupShow()
    {
        ShopShow();
    }

    /// <summary>
    /// If the network check fails, this shows the no-internet notice and returns, and callBack
    /// never runs. Otherwise it tries the map, gameplay and upgrade handlers in that order, which
    /// differs from the order in showNoInternetPopup, and each handler receives null rather than
    /// callBack. callBack then runs even if no handler was live.
    /// </summary>
    public static void OnShowShop(GameSupport.IAP_TAB iapTab, Action callBack = null)
    {
        if (SkeletonIRVExample.isNetVerified() == false)
        {
            GameSetting.showNoInternetPopup();
            return;
        }

        if (UIMapHandle.Instance)
        {
            UIMapHandle.Instance.OnShowShop(iapTab, null);
        }
        else if (UIGamePlayHandle.Instance)
        {
            UIGamePlayHandle.Instance.OnShowShop(iapTab, null);
        }
        else if (UIUpgradeHandle.Instance)
        {
            UIUpgradeHandle.Instance.OnShowShop(iapTab, null);
        }

        if (callBack != null)
        {
            callBack();
        }
    }


    public static void BoostShopShow()
    {
        OnShowShop(GameSupport.IAP_TAB.TAB_BOOST);
    }

    public static void ShopShow()
    {
        OnShowShop(GameSupport.IAP_TAB.TAB_GEM);
    }

    public static void OnShowBundleTab()
    {
        OnShowShop(GameSupport.IAP_TAB.TAB_BUNDLES);
    }

    /// <summary>
    /// Sets the GameConstan tab flags so that only the gem choice is true before the popup exists.
    /// The prefab comes from the map handler when it is live, otherwise from the gameplay handler.
    /// The popup is parented to "Canvas", then moved under "Canvas/Panel" when GameManage.instance
    /// exists. It starts at zero scale, so it stays invisible until something scales it up, and the
    /// not-enough sound plays last.
    /// </summary>
    public static void ShowConfirmIAP(bool isNotEnoughWhisks = true)
    {
        GameConstan.gemChoose = true;
        GameConstan.boostChose = false;
        GameConstan.freeChose = false;
        GameConstan.bundlesChose = false;

        GameObject obj;
        if (UIMapHandle.Instance)
        {
            obj = (GameObject)Instantiate(UIMapHandle.Instance.PopupConfirmIAP);
        }
        else
        {
            obj = (GameObject)Instantiate(UIGamePlayHandle.Instance.PopupConfirmIAP);
        }
        obj.transform.parent = GameObject.Find("Canvas").transform;
        if (GameManage.instance)
        {
            obj.transform.parent = GameObject.Find("Canvas/Panel").transform;
        }

        obj.transform.localPosition = new Vector3(0, 0, 0);
        obj.transform.localScale = new Vector3(0, 0, 0);

        ConfirmPopupIAP popup = obj.GetComponent<ConfirmPopupIAP>();
        popup.OnSetData(isNotEnoughWhisks);
        SoundManager.instance.Sound_Not_Enough();
    }

    /// <summary>
    /// Returns at once once the "is_buy_starter_pack" key exists. StarterPackControler.isScalePopup
    /// is set before Instantiate so the new object can read it while it initialises. The object is
    /// renamed "StarterPack", replacing Unity's "(Clone)" suffix.
    /// </summary>
    public static void ShowSPScale()
    {
        if (PlayerPrefs.HasKey("is_buy_starter_pack"))
            return;

        StarterPackControler.isScalePopup = true;
        GameObject obj = Instantiate(Resources.Load("Prefab/StarterPack")) as GameObject;
        obj.transform.parent = GameObject.Find("Canvas").transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = new Vector3(0, 0, 0);
        obj.name = "StarterPack";
    }


    /// <summary>
    /// Same steps as ShowSPScale, but with isScalePopup false and a start position 781 units above
    /// the canvas centre instead of at it.
    /// </summary>
    public static void ShowSPTruot()
    {
        if (PlayerPrefs.HasKey("is_buy_starter_pack"))
            return;

        StarterPackControler.isScalePopup = false;
        GameObject obj = Instantiate(Resources.Load("Prefab/StarterPack")) as GameObject;
        obj.transform.parent = GameObject.Find("Canvas").transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = new Vector3(0, 781f, 0);
        obj.name = "StarterPack";
    }

    public static void showPopupEarn()
    {
        // Loads the prefab by path from a Resources folder. If the path does not resolve, the as
        // cast yields null and the next line fails.
        GameObject obj = Instantiate(Resources.Load("Prefab/ComeBackPopup")) as GameObject;
        obj.transform.parent = GameObject.Find("Canvas").transform;
        obj.transform.localPosition = new Vector3(0, 0, 0);
        obj.transform.localScale = Vector3.one;
    }

    public static void NoAdsShow()
    {
        GameObject obj = Instantiate(Resources.Load("Prefab/NoAdsPopup")) as GameObject;
        obj.transform.parent = GameObject.Find("Canvas").transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Computes the minutes left until midnight from the current hour and minute: 60 * (24 - h) -
    /// p. At 22:15 that gives 60 * 2 - 15 = 105. Debug builds and test mode use 1 instead. The
    /// result is stored in addTimeAds and passed to TopBarMap.instance, which must exist.
    /// </summary>
    public static void SavetimeShowAds()
    {
        int h = DateTime.Now.Hour;
        int p = DateTime.Now.Minute;
        int s = DateTime.Now.Second;
        addTimeAds = 60 * (24 - h) - p;

        if (Debug.isDebugBuild || GameConstan._isTestMode)
        {
            addTimeAds = 1;
        }
        TopBarMap.instance.saveTimeAdsOnMap(addTimeAds);
    }

    /// <summary>
    /// Unlike most popup helpers, this sets no scale, so the prefab keeps its own scale after being
    /// parented to "Canvas".
    /// </summary>
    public static void ShowBuyHeart()
    {
        GameObject obj = Instantiate(Resources.Load("Prefab/gamePlay/BuyHeart")) as GameObject;
        obj.transform.parent = GameObject.Find("Canvas").transform;
        obj.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Parents the popup under "Canvas/Panel" rather than "Canvas", so that object must exist in
    /// the current scene.
    /// </summary>
    public static void ShowLostHeart()
    {
        GameObject obj = Instantiate(Resources.Load("Prefab/gamePlay/LostHeart")) as GameObject;
        obj.transform.parent = GameObject.Find("Canvas/Panel").transform;
        obj.transform.localPosition = Vector3.zero;
    }

    public static void ShowGameLost()
    {
        // Placed 25 units below the canvas centre.
        GameObject obj = Instantiate(Resources.Load("Prefab/gamePlay/GameLose")) as GameObject;
        obj.transform.parent = GameObject.Find("Canvas").transform;
        obj.transform.localPosition = new Vector3(0, -25f, 0);
        obj.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// The rate-reward and rating popups are both parented to "Canvas", centred at unit scale and
    /// explicitly activated, in case the prefab is saved inactive.
    /// </summary>
    public static void ShowRewardRate()
    {
        GameObject obj = Instantiate(Resources.Load("Prefab/RewardRate")) as GameObject;
        obj.transform.parent = GameObject.Find("Canvas").transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        obj.SetActive(true);
    }

    public static void RatingShow()
    {
        GameObject objRating = Instantiate(Resources.Load("Prefab/Rating")) as GameObject;
        objRating.transform.parent = GameObject.Find("Canvas").transform;
        objRating.transform.localPosition = Vector3.zero;
        objRating.transform.localScale = Vector3.one;
        objRating.SetActive(true);

    }

    /// <summary>
    /// Checks the connection, then sets boostChose before opening the shop. ShopShow goes through
    /// OnShowShop, which runs its own network check and opens on TAB_GEM.
    /// </summary>
    public static void BuyBoost()
    {
        // Eliminated due to the fact that we permit user to lap into the play even if there is no internet and we only prevent
        // them right before they try to buy an innapp purchase. The rest is history.
        if (SkeletonIRVExample.HasInternet())
        {
            GameConstan.boostChose = true;
            GameSetting.ShopShow();
        }
        else
        {
            GameSetting.showNoInternetPopup();
        }
    }

    /// <summary>
    /// Returns true as soon as any listed tutorial class has its static isTutorial flag set. The
    /// else-if chain behaves like a single OR across all of them.
    /// </summary>
    public static bool isTutorial()
    {
        if (TutorialRestaurant1.isTutorial || TutorialController.isTutorial || TutorialRes2.isTutorial || TutorialBurn.isTutorial || TutorialNoel.isTutorial || TutorialVipEndless.isTutorial)
        {

            return true;
        }
        else if (TutorialRes3.isTutorial || TutorialRes4.isTutorial || TutorialRes6.isTutorial ||
            TutorialRes7.isTutorial || TutorialRes8.isTutorial || TutorialRes9.isTutorial)
        {

            return true;
        }
        else if (TutorialBoostGamePlay.isTutorial)
        {
            return true;
        }
        else if (TutorialCustomer.isTutorial)
        {
            return true;
        }
        else if (TutorialTrash.isTutorial)
        {
            return true;
        }


        return false;
    }

    /// <summary>
    /// The first check is true for "TutorialDay1" at any level, while every other check also needs
    /// an exact level number: 101, 41, 71, 131 or 161. Each key is checked through the tutorial
    /// class named on that line.
    /// </summary>
    public static bool HasTutorial()
    {
        if ((TutorialRestaurant1.HasTutorial("TutorialSeafoodDay1") && Num_Levels == 101) || TutorialController.HasTutorial("TutorialDay1"))
        {
            return true;
        }
        else if (TutorialController.HasTutorial("TutorialDay1Res3") && Num_Levels == 41)
        {
            return true;
        }
        else if (TutorialController.HasTutorial("TutorialDay1Res4") && Num_Levels == 71)
        {
            return true;
        }
        else if (TutorialRes6.HasTutorial("TutorialPizzaDay1") && Num_Levels == 131)
        {
            return true;
        }
        else if (TutorialRes7.HasTutorial("TutorialSubwayDay1") && Num_Levels == 161)
        {
            return true;
        }
        return false;
    }

    public static void LogEvent(string eventStr, float numberPush = 1)
    {
    }

    /// <summary>
    /// A restaurant counts as full when every upgrade key in its list has a saved value of at least
    /// 3. PlayerPrefs.GetInt returns 0 for a missing key, so an item that was never upgraded makes
    /// the result false. An indexRes outside 1 to 8, or an empty key list, returns true because
    /// isFull starts true.
    /// </summary>
    public static bool isFullUpgradeInRestaurant(int indexRes)
    {
        bool isFull = true;
        switch (indexRes)
        {

            case 1:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop1.Length; i++)
                {
                    if (PlayerPrefs.GetInt(KeyUpgrade.ListKeyUpradeShop1[i]) < 3)
                    {
                        isFull = false;
                        break;
                    }
                }
                break;
            case 2:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop2.Length; i++)
                {
                    if (PlayerPrefs.GetInt(KeyUpgrade.ListKeyUpradeShop2[i]) < 3)
                    {
                        isFull = false;
                        break;
                    }
                }
                break;
            case 3:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop3.Length; i++)
                {
                    if (PlayerPrefs.GetInt(KeyUpgrade.ListKeyUpradeShop3[i]) < 3)
                    {
                        isFull = false;
                        break;
                    }
                }
                break;
            case 4:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop4.Length; i++)
                {
                    if (PlayerPrefs.GetInt(KeyUpgrade.ListKeyUpradeShop4[i]) < 3)
                    {
                        isFull = false;
                        break;
                    }
                }
                break;
            case 5:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop5.Length; i++)
                {
                    if (PlayerPrefs.GetInt(KeyUpgrade.ListKeyUpradeShop5[i]) < 3)
                    {
                        isFull = false;
                        break;
                    }
                }
                break;
            case 6:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop6.Length; i++)
                {
                    if (PlayerPrefs.GetInt(KeyUpgrade.ListKeyUpradeShop6[i]) < 3)
                    {
                        isFull = false;
                        break;
                    }
                }
                break;
            case 7:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop7.Length; i++)
                {
                    if (PlayerPrefs.GetInt(KeyUpgrade.ListKeyUpradeShop7[i]) < 3)
                    {
                        isFull = false;
                        break;
                    }
                }
                break;
            case 8:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop8.Length; i++)
                {
                    if (PlayerPrefs.GetInt(KeyUpgrade.ListKeyUpradeShop8[i]) < 3)
                    {
                        isFull = false;
                        break;
                    }
                }
                break;
        }
        return isFull;
    }

    /// <summary>
    /// Maps the current level range to a restaurant index that does not follow index order: below
    /// 16 uses 1, 16 to 40 uses 2, 41 to 70 uses 4, 71 to 100 uses 5, 101 to 130 uses 6, 131 to 160
    /// uses 3, 161 to 190 uses 7, and 191 or above uses 8. For example, level 45 checks restaurant
    /// 4.
    /// </summary>
    public static bool isFullUpgradeResCurrent()
    {
        if (Num_Levels < 16)
        {
            if (isFullUpgradeInRestaurant(1))
            {
                return true;
            }
        }
        else if (Num_Levels < 41)
        {
            if (isFullUpgradeInRestaurant(2))
            {
                return true;
            }
        }
        else if (Num_Levels < 71)
        {
            if (isFullUpgradeInRestaurant(4))
            {
                return true;
            }
        }
        else if (Num_Levels < 101)
        {
            if (isFullUpgradeInRestaurant(5))
            {
                return true;
            }
        }
        else if (Num_Levels < 131)
        {
            if (isFullUpgradeInRestaurant(6))
            {
                return true;
            }
        }
        else if (Num_Levels < 161)
        {
            if (isFullUpgradeInRestaurant(3))
            {
                return true;
            }
        }
        else if (Num_Levels < 191)
        {
            if (isFullUpgradeInRestaurant(7))
            {
                return true;
            }
        }
        else
        {
            if (isFullUpgradeInRestaurant(8))
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Sets typeError to NoBurn only when it returns true; for other codes typeError keeps whatever
    /// value it had.
    /// </summary>
    public static bool LevelNoBurn()
    {
        switch (isFinish)
        {
            case 4:
            case 8:
            case 11:
            case 13:
            case 15:
            case 18:
            case 19:
            case 20:
                typeError = TypeError.NoBurn;
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Codes 13, 15, 18, 19 and 20 also match LevelNoBurn. When both predicates run, typeError
    /// holds the value from whichever ran last.
    /// </summary>
    public static bool LevelNoTrash()
    {
        switch (isFinish)
        {
            case 5:
            case 7:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
            case 20:
                typeError = TypeError.NoTrash;
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// NONE is the zero value, so typeError starts as NONE. Only NoTrash, NoBurn and NoCusLeave are
    /// assigned in this class.
    /// </summary>
    public enum TypeError
    {
        NONE,
        NoTrash,
        NoBurn,
        NoCusLeave,
        NoCookFood,
        NoCus
    }

    /// <summary>
    /// Matches codes 3, 6 and 15 to 18, and sets typeError to NoCusLeave when it returns true.
    /// </summary>
    public static bool LevelNoCusMove()
    {
        switch (isFinish)
        {
            case 3:
            case 6:

            case 15:
            case 16:
            case 17:
            case 18:
                typeError = TypeError.NoCusLeave;
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Treats codes 1 to 8 and 15 to 18 as coin goals. Unlike the No predicates, it leaves
    /// typeError unchanged.
    /// </summary>
    public static bool LevelCoin()
    {
        switch (isFinish)
        {
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 15:
            case 16:
            case 17:
            case 18:
                return true;
            default:
                return false;
        }
    }

    public static bool LevelDish()
    {

        return false;
    }

    public static bool LevelHeart()
    {
        return false;
    }

    /// <summary>
    /// Timed goals are codes 2, 4, 5, 6, 10, 13, 14, 17, 18 and 20. This does not write typeError.
    /// </summary>
    public static bool LevelTimer()
    {
        switch (isFinish)
        {
            case 2:
            case 4:
            case 5:
            case 6:
            case 10:
            case 13:
            case 14:
            case 17:
            case 18:
            case 20:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Codes 15 to 20 count as hard levels, the same range that has named heart constants above.
    /// </summary>
    public static bool LevelHard()
    {
        switch (isFinish)
        {
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
            case 20:

                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Counts days from Spanday1 to Spanday2 using only the Day, Month and Year fields. A
    /// December-to-January change of year gives day2 + 31 - day1, so Dec 30 to Jan 2 is 3. Any
    /// other change of year returns 30. The same month gives day2 - day1, which is negative when
    /// Spanday2 is earlier. A gap of two or more months returns 30. The next month adds the length
    /// of Spanday1's month, for example Apr 28 to May 3 is 3 + 30 - 28 = 5. An earlier month
    /// returns 1.
    /// </summary>
    public static int GetNumberDay(DateTime Spanday1, DateTime Spanday2)
    {
        int Spanday12 = Spanday2.Day;
        int Spanday11 = Spanday1.Day;

        //Nam khac nhau
        if (Spanday1.Year != Spanday2.Year)
        {
            if (Spanday2.Month == 1 && Spanday1.Month == 12)
                return (Spanday12 + 31) - Spanday11;
            else
                return 30;
        }
        // Nam giong nhau, thang giong nhau
        else
        {
            if (Spanday1.Month == Spanday2.Month)
            {
                return Spanday12 - Spanday11;
            }
            else
            {
                if (Spanday2.Month >= Spanday1.Month + 2)
                    return 30;
                else
                {
                    if (Spanday2.Month == Spanday1.Month + 1)
                    {
                        if (Spanday1.Month == 1 ||
                            Spanday1.Month == 3 ||
                            Spanday1.Month == 5 ||
                            Spanday1.Month == 7 ||
                            Spanday1.Month == 8 ||
                            Spanday1.Month == 10 ||
                            Spanday1.Month == 12)
                            return (Spanday12 + 31) - Spanday11;
                        else if (Spanday1.Month == 2)
                        {
                            // February is counted as 28 days in every year.
                            return (Spanday12 + 28) - Spanday11;
                        }
                        else
                            return (Spanday12 + 30) - Spanday11;
                    }
                    else
                        return 1;
                }
            }
        }
    }

    /// <summary>
    /// Returns true when width divided by height is below 1.65. A 2048x1536 screen gives 1.33 and
    /// returns true, while 1920x1080 gives 1.78 and returns false. Any portrait screen is below 1
    /// and also returns true.
    /// </summary>
    public static bool ScreenIpad()
    {
        float aspectRatio = (float)Screen.width / (float)Screen.height;

        if (aspectRatio < 1.65f)
            return true;
        else
            return false;
    }
    /// <summary>
    /// True once GameConstan reports level 11 or above as open.
    /// </summary>
    public static bool PushCloudSyn()
    {
        if(GameConstan.GetLevelOpen() >= 11)
        {
            return true;
        }
        return false;
    }


    //Wake up do night star quest
    public static int WiskEarnDecorate;

    public static int PercentWisk1;
    public static int PercentWisk2;
    public static int PercentCoinAll1;
    public static int PercentCoinAll2;
    public static int PercentCoinItem1;
    public static int PercentCoinItem2;
    public static int PercentTotalWisk;
    public static int PercentTotalCoin;
    public static bool isDecorateFull;
    public static bool isDecorateItem;

    public static bool isLockAddPercent;

    public static int coinConvert;
    public static int gemConvert;
    public static int countAddPercent;
    /// <summary>
    /// The daily reward tables have seven slots each, indices 0 to 6, one per entry in the daily
    /// sequence.
    /// </summary>
    public static int[] CoinDaily = new int[7];
    public static int[] GemDaily = new int[7];
    public static int[] BoostDaily = new int[7];

    /// <summary>
    /// Starts at 100.
    /// </summary>
    public static int PercentTimeBar = 100;
    //Download Asset Bundle
    public static bool isDecorate;
    /// <summary>
    /// These static bundle references outlive scene loads, so a loaded bundle stays in memory until
    /// some code unloads it.
    /// </summary>
    public static WWW wwwSubway, wwwGirl, wwwMexican;
    public static AssetBundle bundleGirl, bundleCakeShop, bundleMexican, bundleDonut, bundleSubway, bundleSeafood, bundleCream, bundleAudio, bundleBurger, bundlePizza, bundleSushi;
    public static AssetBundleCreateRequest req;
    /// <summary>
    /// Sprite caches keyed by name that persist across scenes. Filling them with Dictionary.Add
    /// twice for the same key throws ArgumentException, so loaders must check for or overwrite
    /// existing entries.
    /// </summary>
    public static Dictionary<string, Sprite> listBurger = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> listCake = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> listSushi = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> listPizza = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> listMexican = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> listDonut = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> listSubway = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> listSeafood = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> listCream = new Dictionary<string, Sprite>();

    /// <summary>
    /// Spine skeleton data caches for five of the themes, keyed by string and kept for the life of
    /// the process like the sprite caches.
    /// </summary>
    public static Dictionary<string, Spine.Unity.SkeletonDataAsset> listSpineSeafood = new Dictionary<string, Spine.Unity.SkeletonDataAsset>();
    public static Dictionary<string, Spine.Unity.SkeletonDataAsset> listSpineCake = new Dictionary<string, Spine.Unity.SkeletonDataAsset>();
    public static Dictionary<string, Spine.Unity.SkeletonDataAsset> listSpineMexican = new Dictionary<string, Spine.Unity.SkeletonDataAsset>();
    public static Dictionary<string, Spine.Unity.SkeletonDataAsset> listSpineDonut = new Dictionary<string, Spine.Unity.SkeletonDataAsset>();
    public static Dictionary<string, Spine.Unity.SkeletonDataAsset> listSpineCream = new Dictionary<string, Spine.Unity.SkeletonDataAsset>();

    public static bool isDownloadDB;


    //Reward
    public static int rewardGemConnect;
    public static int rewardGemLike, rewardGemFollowPinter, rewardGemFollowIntar;
    public static int rewardCoinInvite, rewardCoinLike, rewardCoinFollowPinter, rewardCoinFollowIntar;

    /// <summary>
    /// Defaults: timeStopBoost is 10 and hardLevel starts at 0.
    /// </summary>
    public static int timeStopBoost = 10;
    public static int hardLevel = 0;

    public static int PriceBoostIce;
    public static int PriceBoostCake;
    public static int PriceBoostServer;
    public static int priceBoostNoBurn, priceBoostFastCook, priceBoostDoubleCoin;

//BoostX3
	public static int PriceBoostIceX3;
	public static int PriceBoostCakeX3;
	public static int PriceBoostServerX3;
	public static int priceBoostNoBurnX3, priceBoostFastCookX3, priceBoostDoubleCoinX3;




    /// <summary>
    /// The NMC, NMT and NSC ladders each hold the same five prices, 20, 50, 90, 140 and 200, with
    /// each step larger than the last by 10 (+30, +40, +50, +60).
    /// </summary>
    public static int priceBuyNMC1 = 20;
    public static int priceBuyNMC2 = 50;
    public static int priceBuyNMC3 = 90;
    public static int priceBuyNMC4 = 140;
    public static int priceBuyNMC5 = 200;

    public static int priceBuyNMT1 = 20;
    public static int priceBuyNMT2 = 50;
    public static int priceBuyNMT3 = 90;
    public static int priceBuyNMT4 = 140;
    public static int priceBuyNMT5 = 200;

    public static int priceBuyNSC1 = 20;
    public static int priceBuyNSC2 = 50;
    public static int priceBuyNSC3 = 90;
    public static int priceBuyNSC4 = 140;
    public static int priceBuyNSC5 = 200;
    public static bool isBuyNM;
    public static int numTypeError;
    public static bool isShowSubcription = false;
    /// <summary>
    /// Written only by LevelNoBurn, LevelNoTrash and LevelNoCusMove in this class, and only when
    /// they return true.
    /// </summary>
    public static TypeError typeError;
    public static bool isHasInternet;
}
