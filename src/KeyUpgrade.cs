using System;
using System.Collections.Generic;

/// <summary>
/// The PlayerPrefs keys of the saved progress, grouped the way PlayerGameData copies them to and
/// from the cloud record, and the kitchen upgrade keys of each restaurant, which
/// GameSetting.isFullUpgradeInRestaurant and AchievementControl test for level 3. Shop numbers
/// follow idRestaurant: 1 burger, 2 cake shop, 3 sushi, 4 mexican, 5 donut, 6 subway, 7 pizza,
/// 8 seafood.
/// </summary>
public static class KeyUpgrade
{
    /// <summary>Burger: pan and dish levels (DragProductUpgrade) and ingredient levels.</summary>
    public static string[] ListKeyUpradeShop1 = new string[]
    {
        "Pan1", "Disk1", "BurgerUp", "MeatUp", "TomatoUp", "BaconUp", "CokeUp", "SodaUp", "CheeseUp", "LettuceUp"
    };

    /// <summary>Cake shop: CakeShopData keys ("CakeShop" + name).</summary>
    public static string[] ListKeyUpradeShop2 = Prefixed("CakeShop", new string[]
    {
        "PanVanillaUp", "PanCanolli", "DishCakeUp", "DishCanolliUp", "VanillaUp", "StrawBerryUp", "ChocolateFlakeUp",
        "WhiteUp", "BlueBurryUp", "PinkUp", "CreamUp", "CanolliUp", "ChocolateIcingUp", "CreamMachineUp"
    });

    /// <summary>Sushi: the dish level the map reads and the sushi upgrades named in GameSetting.</summary>
    public static string[] ListKeyUpradeShop3 = new string[]
    {
        "DishSushiUp", "PanSushiUp", "PanSoupUp", "RiceUp", "SeaweedUp", "AvocadoUp", "TunaUp", "SalmonUp",
        "GingerUp", "WasabiUp", "OnionUp", "TeaUp", "TeaMachineUp", "SoupUp"
    };

    /// <summary>Mexican: MexicanData keys ("Mexican" + name).</summary>
    public static string[] ListKeyUpradeShop4 = Prefixed("Mexican", new string[]
    {
        "PanBurrito", "PanTaco", "DishBurrito", "DishTaco", "BurritoUp", "TacoUp", "SaladUp", "CheeseUp", "TomatoUp",
        "MeatTacoUp", "MeatBurritoUp", "RiceUp", "SodaUp", "GuacamolUp", "SodaMachineUp", "GuacamolMachineUp"
    });

    /// <summary>Donut: DonutData keys ("Donut" + name).</summary>
    public static string[] ListKeyUpradeShop5 = Prefixed("Donut", new string[]
    {
        "PanDonut", "DishDonut", "CoffeUp", "CoffeMachineUp", "VanillaUp", "ChocolateUp", "ChocolateIcingUp",
        "SugarUp", "JellyUp", "SwirlUp", "HoleUp", "HoleMachineUp"
    });

    /// <summary>Subway: DragProductUpgrade7 keys.</summary>
    public static string[] ListKeyUpradeShop6 = new string[]
    {
        "DonutPan7", "DishDonut7", "Bun7Up", "Donut7Up", "Salad7Up", "Meat7Up", "Soda7Up", "MachineSoda7Up",
        "Cheese7Up", "Tomato7Up", "MachineSoup7Up", "Soup7Up"
    };

    /// <summary>Pizza: the oven and dish levels the map reads and the pizza upgrades named in GameSetting.</summary>
    public static string[] ListKeyUpradeShop7 = new string[]
    {
        "OvenPizza", "DishPizza", "BunPizzaUp", "PepperoniUp", "MozarellaUp", "SauceUp", "SodaPizzaUp",
        "MSodaPizzaUp", "PeppersUp", "ChickenUp", "ChickenMachineUp", "MushroomsUp"
    };

    /// <summary>Seafood: DragProductUpgrade5 keys.</summary>
    public static string[] ListKeyUpradeShop8 = new string[]
    {
        "FishPan", "ShrimpPan", "FishPlate", "ShrimpPlate", "FishUp", "ShrimpUp", "SaladsUp", "MazineUp",
        "Soda3Up", "CokeMachineUp", "LemondUp", "Lettuce2Up", "SoupMachineUp", "SoupUp2"
    };

    /// <summary>Ice cream: CreamData keys ("Cream" + name); not one of the eight shops above.</summary>
    static string[] ListKeyUpradeCream = Prefixed("Cream", new string[]
    {
        "PanWaffle", "PanCookie", "DishWaffle", "DishCookie", "WaffleUp", "CreamWaffleUp", "CookieUp", "SauceUp",
        "CherryUp", "BeerUp", "BeerMachineUp", "CreamCookieUp", "ChocolateUp", "SprinkesUp"
    });

    /// <summary>Every upgrade level key (a missing one reads as level 1).</summary>
    public static string[] ListAllKeyUprade = Concat(ListKeyUpradeShop1, ListKeyUpradeShop2, ListKeyUpradeShop3,
        ListKeyUpradeShop4, ListKeyUpradeShop5, ListKeyUpradeShop6, ListKeyUpradeShop7, ListKeyUpradeShop8,
        ListKeyUpradeCream);

    /// <summary>Upgraded cooking times (a missing one reads as 7).</summary>
    public static string[] ListKeyTime = new string[]
    {
        "TimeBurger", "TimeHotdog", "DonutTimeCoffe", "DonutTimeDonut", "DonutTimeHole", "CreamTimeWaffle",
        "CreamTimeCookie", "CreamTimeBeer"
    };

    /// <summary>Tier reached of each achievement ("LevelDone" + AchievementType name).</summary>
    public static string[] ListKeyAchievement = AchievementKeys("LevelDone");

    /// <summary>Progress of each achievement ("Score" + AchievementType name).</summary>
    public static string[] ListKeyAchievementScore = AchievementKeys("Score");

    /// <summary>Decorations owned and shown and the decoration level of each restaurant.</summary>
    public static string[] ListKeyDecorate = DecorateKeys();

    /// <summary>Endless mode: tickets, opened restaurants and best scores.</summary>
    public static string[] ListKeyEndless = new string[]
    {
        SupportEndless.NUM_TICKET_ENDLESS, SupportEndless.KEY_OPEN_ENDLESS,
        SupportEndless.OPEN_ENDLESS_BURGER, SupportEndless.OPEN_ENDLESS_CAKE, SupportEndless.OPEN_ENDLESS_MEXICAN,
        SupportEndless.OPEN_ENDLESS_DONUT, SupportEndless.OPEN_ENDLESS_SUBWAY, SupportEndless.OPEN_ENDLESS_SUSHI,
        SupportEndless.OPEN_ENDLESS_PIZZA, SupportEndless.OPEN_ENDLESS_SEAFOOD, SupportEndless.OPEN_ENDLESS_CREAM,
        SupportEndless.BEST_SCORE_BURGER, SupportEndless.BEST_SCORE_CAKE, SupportEndless.BEST_SCORE_MEXICAN,
        SupportEndless.BEST_SCORE_DONUT, SupportEndless.BEST_SCORE_SUBWAY, SupportEndless.BEST_SCORE_SUSHI,
        SupportEndless.BEST_SCORE_PIZZA, SupportEndless.BEST_SCORE_SEAFOOD, SupportEndless.BEST_SCORE_CREAM
    };

    static string[] Prefixed(string prefix, string[] names)
    {
        string[] keys = new string[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            keys[i] = prefix + names[i];
        }
        return keys;
    }

    static string[] Concat(params string[][] lists)
    {
        List<string> keys = new List<string>();
        foreach (string[] list in lists)
        {
            keys.AddRange(list);
        }
        return keys.ToArray();
    }

    static string[] AchievementKeys(string prefix)
    {
        List<string> keys = new List<string>();
        foreach (AchievementType type in Enum.GetValues(typeof(AchievementType)))
        {
            keys.Add(prefix + type);
        }
        return keys.ToArray();
    }

    /// <summary>
    /// For each restaurant: "Decorate{R}{item}{n}" (owned, n = 0..4), "Decorate{R}Use{item}"
    /// (shown) and "Decorate{R}Level".
    /// </summary>
    static string[] DecorateKeys()
    {
        List<string> keys = new List<string>();
        AddDecorate(keys, "DecorateBurger", DecorateBurgerData._nameCar, DecorateBurgerData._nameChar, DecorateBurgerData._nameTable, DecorateBurgerData._nameFlower, DecorateBurgerData._nameMachine);
        AddDecorate(keys, "DecorateCake", DecorateCakeData._nameCrown, DecorateCakeData._nameBag, DecorateCakeData._nameTable, DecorateCakeData._nameFlower, DecorateCakeData._nameMachine);
        AddDecorate(keys, "DecorateMexican", DecorateMexicanData._nameAnimal, DecorateMexicanData._nameChar, DecorateMexicanData._nameTable, DecorateMexicanData._nameTree, DecorateMexicanData._namePicture);
        AddDecorate(keys, "DecorateDonut", DecorateDonutData._nameCandy, DecorateDonutData._nameTable, DecorateDonutData._nameTree, DecorateDonutData._nameAnimal);
        AddDecorate(keys, "DecorateSubway", DecorateSubwayData._nameCandy, DecorateSubwayData._nameBox, DecorateSubwayData._nameTable, DecorateSubwayData._nameTree, DecorateSubwayData._nameMachine);
        AddDecorate(keys, "DecorateSushi", DecorateSushiData._nameTree, DecorateSushiData._nameChar, DecorateSushiData._nameTable, DecorateSushiData._namePlant, DecorateSushiData._namePicture);
        AddDecorate(keys, "DecoratePizza", DecoratePizzaData._nameDrink, DecoratePizzaData._nameFood, DecoratePizzaData._nameTable, DecoratePizzaData._nameTree, DecoratePizzaData._namePicture);
        AddDecorate(keys, "DecorateSeafood", DecorateSeafoodData._nameBottle, DecorateSeafoodData._nameChar, DecorateSeafoodData._nameTable, DecorateSeafoodData._nameTree, DecorateSeafoodData._namePicture);
        AddDecorate(keys, "DecorateCream", DecorateCreamData._nameCandy, DecorateCreamData._nameAnimal, DecorateCreamData._nameTable, DecorateCreamData._nameFlower, DecorateCreamData._namePicture);
        return keys.ToArray();
    }

    static void AddDecorate(List<string> keys, string prefix, params string[] items)
    {
        foreach (string item in items)
        {
            for (int n = 0; n <= 4; n++)
            {
                keys.Add(prefix + item + n);
            }
            keys.Add(prefix + "Use" + item);
        }
        keys.Add(prefix + "Level");
    }
}
