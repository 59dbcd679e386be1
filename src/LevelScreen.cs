using UnityEngine;
using UnityEngine.UI;
using GameSupport;

/// <summary>
/// The level popup of the map (MapController.levelScreen) that DragSelectLevel opens after it has
/// read the level's data (LoadData.LoadInfoGameplay): it shows the level number, the goal and the
/// stars already earned, recommends the boost that suits the goal, and its play button loads the
/// restaurant's gameplay scene (3, 5, ... 19 by level band). The static SetData methods copy the
/// restaurant's saved kitchen (pan and dish counts, upgrade levels) into GameSetting and the
/// restaurant data classes, which the gameplay, decorate and upgrade scenes read.
/// </summary>
public class LevelScreen : MonoBehaviour
{
    public static LevelScreen instance;
    public Text txtLevel;
    public Text txtGoalCoin;
    public Text txtGoalFinish;
    /// <summary>
    /// One per class already earned on this level (LevelUp{level}).
    /// </summary>
    public GameObject[] stars;
    /// <summary>
    /// The "recommended boost" hint; a boost hides it while it is chosen.
    /// </summary>
    public GameObject groupRecoment;
    /// <summary>
    /// Hint icons for BOOST_RECOMENT.PAN, TIME and X2, in that order.
    /// </summary>
    public GameObject[] recomentIcons;
    /// <summary>
    /// Description panels for BOOST_RECOMENT.PAN, TIME and X2, in that order.
    /// </summary>
    public GameObject[] boostDescriptions;

    private void OnEnable()
    {
        instance = this;
        SetData();
        ShowInfo();
        OnHideBoostDescription();
        ShowRecoment();
        transform.localScale = Vector3.zero;
        LeanTween.scale(gameObject, Vector3.one, 0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutBack);
    }

    /// <summary>
    /// Level number, goal (coins to reach and customers, or the time on timer levels) as the goal
    /// popup of the level shows them, and the stars earned so far.
    /// </summary>
    private void ShowInfo()
    {
        if (txtLevel)
        {
            txtLevel.text = LocalizationText.GetText("551") + " " + GameSetting.Num_Levels;
        }
        if (txtGoalCoin)
        {
            txtGoalCoin.text = "x" + GameSetting.STAR1;
        }
        if (txtGoalFinish)
        {
            txtGoalFinish.text = "x" + (GameSetting.LevelTimer() ? GameSetting.TIME_LEVEL : GameSetting.CUS_NUM);
        }
        int earned = PlayerPrefsX.GetInt("LevelUp" + GameSetting.Num_Levels, 0);
        if (stars != null)
        {
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i].SetActive(i < earned);
            }
        }
    }

    /// <summary>
    /// A level that forbids burning recommends the no-burn pan, a timer level fast cooking, any
    /// other level double coins.
    /// </summary>
    private void ShowRecoment()
    {
        if (GameSetting.LevelNoBurn())
        {
            GameSetting._boost_recoment = BOOST_RECOMENT.PAN;
        }
        else if (GameSetting.LevelTimer())
        {
            GameSetting._boost_recoment = BOOST_RECOMENT.TIME;
        }
        else
        {
            GameSetting._boost_recoment = BOOST_RECOMENT.X2;
        }
        if (groupRecoment)
        {
            groupRecoment.SetActive(true);
        }
        ShowOne(recomentIcons, IndexOf(GameSetting._boost_recoment));
    }

    public void OnShowBoostDescription(BOOST_RECOMENT boost)
    {
        ShowOne(boostDescriptions, IndexOf(boost));
    }

    public void OnHideBoostDescription()
    {
        ShowOne(boostDescriptions, -1);
    }

    private static int IndexOf(BOOST_RECOMENT boost)
    {
        switch (boost)
        {
            case BOOST_RECOMENT.PAN:
                return 0;
            case BOOST_RECOMENT.TIME:
                return 1;
            case BOOST_RECOMENT.X2:
                return 2;
        }
        return -1;
    }

    private static void ShowOne(GameObject[] list, int index)
    {
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Length; i++)
        {
            if (list[i])
            {
                list[i].SetActive(i == index);
            }
        }
    }

    /// <summary>
    /// Play: the kitchen is set up for the level's restaurant and its gameplay scene loads; the
    /// boosts chosen here are used by GameManage when the level starts.
    /// </summary>
    public void ClickPlay()
    {
        SoundManager.instance.SoundButtonClick();
        GameSetting.isDecorate = false;
        GameSetting.isEndlessLv = false;
        SetData();
        int scene = GetSceneGamePlay(GameSetting.Num_Levels);
        if (MapController.instance)
        {
            MapController.instance.loadingDay(transform.root, 0, scene);
        }
        else
        {
            GameSupportUI.OnLoadNextScene(scene);
        }
    }

    /// <summary>
    /// Closes the popup; boosts chosen here are dropped again, since no level uses them.
    /// </summary>
    public void Closed()
    {
        SoundManager.instance.SoundButtonClosed();
        GameConstan.notFire = false;
        GameConstan.doubleCoin = false;
        GameConstan.fastCooking = false;
        GameSetting.useBoost1 = false;
        GameSetting.useBoost2 = false;
        GameSetting.useBoost3 = false;
        LeanTween.scale(gameObject, Vector3.zero, 0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
        {
            transform.localScale = Vector3.one;
            gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// The gameplay (and decorate) scene of the restaurant a level belongs to.
    /// </summary>
    public static int GetSceneGamePlay(int level)
    {
        if (level < 16)
        {
            return 3;
        }
        if (level < 41)
        {
            return 5;
        }
        if (level < 71)
        {
            return 7;
        }
        if (level < 101)
        {
            return 9;
        }
        if (level < 131)
        {
            return 11;
        }
        if (level < 161)
        {
            return 13;
        }
        if (level < 191)
        {
            return 15;
        }
        if (level < 221)
        {
            return 17;
        }
        return 19;
    }

    /// <summary>
    /// Sets up the kitchen of the restaurant GameSetting.Num_Levels belongs to.
    /// </summary>
    public static void SetData()
    {
        int level = GameSetting.Num_Levels;
        if (level < 16)
        {
            SetDataBurger();
        }
        else if (level < 41)
        {
            SetDataCakeShop();
        }
        else if (level < 71)
        {
            SetDataMexican();
        }
        else if (level < 101)
        {
            SetDataDonut();
        }
        else if (level < 131)
        {
            SetDataDeli();
        }
        else if (level < 161)
        {
            SetDataSushi();
        }
        else if (level < 191)
        {
            SetDataPizza();
        }
        else if (level < 221)
        {
            SetDataSeafood();
        }
        else
        {
            SetDataIcecream();
        }
    }

    public static void SetDataBurger()
    {
        GameSetting.Round_Pan_Num = PlayerPrefsX.GetInt("Pan1", 2);
        GameSetting.Dish_Bugger_Num = PlayerPrefsX.GetInt("Disk1", 2);
        GameSetting.Square_Pan_Num = 0;
        GameSetting.Dish_Hotdog_Num = 0;
        GameSetting.MeatUp = PlayerPrefsX.GetInt("MeatUp", 1);
        GameSetting.BaconUp = PlayerPrefsX.GetInt("BaconUp", 1);
        GameSetting.BurgerUp = PlayerPrefsX.GetInt("BurgerUp", 1);
        GameSetting.TomatoUp = PlayerPrefsX.GetInt("TomatoUp", 1);
        GameSetting.CokeUp = PlayerPrefsX.GetInt("CokeUp", 1);
        GameSetting.LettuceUp = PlayerPrefsX.GetInt("LettuceUp", 1);
        GameSetting.CheeseUp = PlayerPrefsX.GetInt("CheeseUp", 1);
        GameSetting.SodaUp = PlayerPrefsX.GetInt("SodaUp", 1);
        GameSetting.TimeMeat = PlayerPrefsX.GetInt("TimeMeat", 4);
        GameSetting.TimeSoda = PlayerPrefsX.GetInt("TimeSoda", 4);
    }

    public static void SetDataCakeShop()
    {
        GameSetting.Round_Pan_Num = CakeShopData.GetValues("PanVanillaUp");
        GameSetting.Square_Pan_Num = CakeShopData.GetValues("PanCanolli");
        GameSetting.Dish_Bugger_Num = CakeShopData.GetValues("DishCakeUp");
        GameSetting.Dish_Hotdog_Num = CakeShopData.GetValues("DishCanolliUp");
        CakeShopData.CreamMachineUp = CakeShopData.GetValues("CreamMachineUp");
        CakeShopData.CreamUp = CakeShopData.GetValues("CreamUp");
        CakeShopData.StrawBerryUp = CakeShopData.GetValues("StrawBerryUp");
        CakeShopData.BlueBurryUp = CakeShopData.GetValues("BlueBurryUp");
        CakeShopData.VanillaUp = CakeShopData.GetValues("VanillaUp");
        CakeShopData.ChocolateFlakeUp = CakeShopData.GetValues("ChocolateFlakeUp");
        CakeShopData.ChocolateIcingUp = CakeShopData.GetValues("ChocolateIcingUp");
        CakeShopData.PinkUp = CakeShopData.GetValues("PinkUp");
        CakeShopData.WhiteUp = CakeShopData.GetValues("WhiteUp");
        CakeShopData.CanolliUp = CakeShopData.GetValues("CanolliUp");
        CakeShopData.CanolliMachineUp = CakeShopData.GetValues("CanolliMachineUp");
        CakeShopData.PanVanillaUp = GameSetting.Round_Pan_Num;
    }

    public static void SetDataMexican()
    {
        GameSetting.Round_Pan_Num = MexicanData.GetValues("PanBurrito");
        GameSetting.Square_Pan_Num = MexicanData.GetValues("PanTaco");
        GameSetting.Dish_Bugger_Num = MexicanData.GetValues("DishBurrito");
        GameSetting.Dish_Hotdog_Num = MexicanData.GetValues("DishTaco");
        MexicanData.BurritoUp = MexicanData.GetValues("BurritoUp");
        MexicanData.TacoUp = MexicanData.GetValues("TacoUp");
        MexicanData.MeatBurritoUp = MexicanData.GetValues("MeatBurritoUp");
        MexicanData.MeatTacoUp = MexicanData.GetValues("MeatTacoUp");
        MexicanData.SaladUp = MexicanData.GetValues("SaladUp");
        MexicanData.CheeseUp = MexicanData.GetValues("CheeseUp");
        MexicanData.SodaUp = MexicanData.GetValues("SodaUp");
        MexicanData.RiceUp = MexicanData.GetValues("RiceUp");
        MexicanData.TomatoUp = MexicanData.GetValues("TomatoUp");
        MexicanData.GuacamolUp = MexicanData.GetValues("GuacamolUp");
        MexicanData.SodaMachineUp = MexicanData.GetValues("SodaMachineUp");
        MexicanData.GuacamolMachineUp = MexicanData.GetValues("GuacamolMachineUp");
    }

    /// <summary>
    /// Donut pans and dishes as the donut upgrade cards keep them; one chocolate pan and the cream
    /// dishes as the map sets them.
    /// </summary>
    public static void SetDataDonut()
    {
        GameSetting.Round_Pan_Num = DonutData.GetValues("PanDonut");
        GameSetting.Dish_Bugger_Num = PlayerPrefsX.GetInt("DonutDishDonut", 2);
        GameSetting.Square_Pan_Num = 1;
        GameSetting.Dish_Hotdog_Num = PlayerPrefsX.GetInt("DishCreamUp", 1);
        DonutData.PanDonutUp = GameSetting.Round_Pan_Num;
        DonutData.VanillaUp = DonutData.GetValues("VanillaUp");
        DonutData.ChocolateUp = DonutData.GetValues("ChocolateUp");
        DonutData.ChocolateIcingUp = DonutData.GetValues("ChocolateIcingUp");
        DonutData.SugarUp = DonutData.GetValues("SugarUp");
        DonutData.JellyUp = DonutData.GetValues("JellyUp");
        DonutData.SwirlUp = DonutData.GetValues("SwirlUp");
        DonutData.HoleUp = DonutData.GetValues("HoleUp");
        DonutData.HoleMachineUp = DonutData.GetValues("HoleMachineUp");
        DonutData.CoffeUp = DonutData.GetValues("CoffeUp");
        DonutData.CoffeMachineUp = DonutData.GetValues("CoffeMachineUp");
    }

    public static void SetDataDeli()
    {
        GameSetting.Round_Pan_Num = PlayerPrefsX.GetInt("SubwayPan", 1);
        GameSetting.Dish_Bugger_Num = PlayerPrefsX.GetInt("SubwayDish", 1);
        GameSetting.Square_Pan_Num = PlayerPrefsX.GetInt("DonutPan7", 1);
        GameSetting.Dish_Hotdog_Num = PlayerPrefsX.GetInt("DishDonut7", 1);
        GameSetting.Bun7Up = PlayerPrefsX.GetInt("Bun7Up", 1);
        GameSetting.Donut7Up = PlayerPrefsX.GetInt("Donut7Up", 1);
        GameSetting.Salad7Up = PlayerPrefsX.GetInt("Salad7Up", 1);
        GameSetting.Meat7Up = PlayerPrefsX.GetInt("Meat7Up", 1);
        GameSetting.Soda7Up = PlayerPrefsX.GetInt("Soda7Up", 1);
        GameSetting.MachineSoda7Up = PlayerPrefsX.GetInt("MachineSoda7Up", 1);
        GameSetting.Cheese7Up = PlayerPrefsX.GetInt("Cheese7Up", 1);
        GameSetting.Tomato7Up = PlayerPrefsX.GetInt("Tomato7Up", 1);
        GameSetting.MachineSoup7Up = PlayerPrefsX.GetInt("MachineSoup7Up", 1);
        GameSetting.Soup7Up = PlayerPrefsX.GetInt("Soup7Up", 1);
    }

    /// <summary>
    /// One rice cooker and the plates the map reads; the levels under the keys the sushi upgrade
    /// cards (DragProductUpgrade4) keep.
    /// </summary>
    public static void SetDataSushi()
    {
        GameSetting.Round_Pan_Num = 1;
        GameSetting.Dish_Bugger_Num = PlayerPrefsX.GetInt("DishSushiUp", 1);
        GameSetting.Square_Pan_Num = 0;
        GameSetting.PanSushiUp = PlayerPrefsX.GetInt("PanSushiUp", 1);
        GameSetting.RiceUp = PlayerPrefsX.GetInt("RiceUp", 1);
        GameSetting.SeaweedUp = PlayerPrefsX.GetInt("SeaweedUp", 1);
        GameSetting.TunaUp = PlayerPrefsX.GetInt("TunaUp", 1);
        GameSetting.SalmonUp = PlayerPrefsX.GetInt("SalmonUp", 1);
        GameSetting.AvocadoUp = PlayerPrefsX.GetInt("AvocadoUp", 1);
        GameSetting.WasabiUp = PlayerPrefsX.GetInt("WasabiUp", 1);
        GameSetting.GingerUp = PlayerPrefsX.GetInt("GingerUp", 1);
        GameSetting.SoupUp = PlayerPrefsX.GetInt("SoupUp", 1);
        GameSetting.PanSoupUp = PlayerPrefsX.GetInt("PanSoupUp", 1);
        GameSetting.OnionUp = PlayerPrefsX.GetInt("OnionUp", 1);
        GameSetting.TeaMachineUp = PlayerPrefsX.GetInt("TeaMachineUp", 1);
        GameSetting.TeaUp = PlayerPrefsX.GetInt("TeaUp", 1);
    }

    /// <summary>
    /// The ovens and dishes the map reads; the levels under the keys the pizza upgrade cards
    /// (DragProductUpgrade6) keep.
    /// </summary>
    public static void SetDataPizza()
    {
        GameSetting.Round_Pan_Num = 0;
        GameSetting.Dish_Bugger_Num = 1;
        GameSetting.Square_Pan_Num = PlayerPrefsX.GetInt("OvenPizza", 1);
        GameSetting.Dish_Hotdog_Num = PlayerPrefsX.GetInt("DishPizza", 1);
        GameSetting.BunPizzaUp = PlayerPrefsX.GetInt("BunPizzaUp", 1);
        GameSetting.MushroomsUp = PlayerPrefsX.GetInt("MushroomsUp", 1);
        GameSetting.PeppersUp = PlayerPrefsX.GetInt("PeppersUp", 1);
        GameSetting.MozarellaUp = PlayerPrefsX.GetInt("MozarellaUp", 1);
        GameSetting.SauceUp = PlayerPrefsX.GetInt("SauceUp", 1);
        GameSetting.SodaPizzaUp = PlayerPrefsX.GetInt("SodaPizzaUp", 1);
        GameSetting.MSodaPizzaUp = PlayerPrefsX.GetInt("MSodaPizzaUp", 1);
        GameSetting.ChickenMachineUp = PlayerPrefsX.GetInt("ChickenMachineUp", 1);
        GameSetting.ChickenUp = PlayerPrefsX.GetInt("ChickenUp", 1);
        GameSetting.PepperoniUp = PlayerPrefsX.GetInt("PepperoniUp", 1);
    }

    public static void SetDataSeafood()
    {
        GameSetting.Round_Pan_Num = PlayerPrefsX.GetInt("FishPan", 1);
        GameSetting.Square_Pan_Num = PlayerPrefsX.GetInt("ShrimpPan", 1);
        GameSetting.Dish_Bugger_Num = PlayerPrefsX.GetInt("FishPlate", 1);
        GameSetting.Dish_Hotdog_Num = PlayerPrefsX.GetInt("ShrimpPlate", 1);
        GameSetting.FishUp = PlayerPrefsX.GetInt("FishUp", 1);
        GameSetting.ShrimpUp = PlayerPrefsX.GetInt("ShrimpUp", 1);
        GameSetting.SaladsUp = PlayerPrefsX.GetInt("SaladsUp", 1);
        GameSetting.MazineUp = PlayerPrefsX.GetInt("MazineUp", 1);
        GameSetting.Soda3Up = PlayerPrefsX.GetInt("Soda3Up", 1);
        GameSetting.CokeMachineUp = PlayerPrefsX.GetInt("CokeMachineUp", 1);
        GameSetting.LemondUp = PlayerPrefsX.GetInt("LemondUp", 1);
        GameSetting.Lettuce2Up = PlayerPrefsX.GetInt("Lettuce2Up", 1);
        GameSetting.SoupMachineUp = PlayerPrefsX.GetInt("SoupMachineUp", 1);
        GameSetting.SoupUp2 = PlayerPrefsX.GetInt("SoupUp2", 1);
    }

    /// <summary>
    /// Pans and dishes; the ice-cream upgrade levels are read from PlayerPrefs by CreamData itself.
    /// </summary>
    public static void SetDataIcecream()
    {
        GameSetting.Round_Pan_Num = CreamData.GetValues("PanWaffle");
        GameSetting.Square_Pan_Num = CreamData.GetValues("PanCookie");
        GameSetting.Dish_Bugger_Num = CreamData.GetValues("DishWaffle");
        GameSetting.Dish_Hotdog_Num = CreamData.GetValues("DishCookie");
    }
}
