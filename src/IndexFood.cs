/*
 * Keeps static order state for two shop layouts and prices one served order of three items.
 * IndexFood4 and IndexFood6 are components whose Start registers the component as the static
 * instance and zeroes its serve counters. ResetRandom zeroes the same counters again and appends
 * every entry of listOrderFoodSave to listOrderFood. PriceController.PriceOder finds the active
 * shop by testing manager instances in a fixed order. It then sums that shop's ingredient prices
 * for each of the three item indices, credits achievements and daily goals along the way, and
 * doubles the total when GameConstan.doubleCoin is set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Component holding static counters and order lists whose names refer to sushi, soup and tea.
/// Every field except instance is static, so the values belong to the type rather than to a
/// component. A second IndexFood4 in a scene shares them and only changes which object instance
/// points to.
/// </summary>
public class IndexFood4 : MonoBehaviour
{
    /// <summary>
    /// Declared without an initializer and not assigned in this class, so it reads as null until
    /// other code assigns a list.
    /// </summary>
    public static List<int> listFoodAll;
    /// <summary>
    /// Paired counters. Start and ResetRandom reset each numX to zero, but no maxX value is written
    /// in this class, so the max values keep whatever was last assigned to them across resets.
    /// </summary>
    public static int numSushi,
                        numSushi1,
                        numSushi2,
numSushi3,
numSushi4,
numSushi5,
numSushi6,
                        numSushi7,
                        numSushi8,
                        numSushi9,
                        numSushi10,
                        numSushi11,
                        numSushi12,
                        numSushi13,
                        numSushi14,
                        numSushi15,
                        numSushi16,
                        numSushi17,
                        numSushi18,
                        numSushi19,
                        numSushi20,
                        numSushi21,
                        numSushi22,
                        numSushi23,
                        numSushi24,
                        numSushi25,
                        numSushi26,
                        numSushi27,
                        numSushi28,
                        numSushi29,
                        numSushi30,
                        numSushi31,
                        numSushi32,
                        maxSushi,
                        maxSushi1,
                        maxSushi2,
                        maxSushi3,
                        maxSushi4,
                        maxSushi5,
                        maxSushi6,
                        maxSushi7,
                        maxSushi8,
                        maxSushi9,
                        maxSushi10,
                        maxSushi11,
                        maxSushi12,
                        maxSushi13,
                        maxSushi14,
                        maxSushi15,
                        maxSushi16,
                        maxSushi17,
                        maxSushi18,
                        maxSushi19,
                        maxSushi20,
                        maxSushi21,
                        maxSushi22,
                        maxSushi23,
                        maxSushi24,
                        maxSushi25,
                        maxSushi26,
                        maxSushi27,
                        maxSushi28,
                        maxSushi29,
                        maxSushi30,
                        maxSushi31,
                        maxSushi32,
                        numSoup,
                        numSoup1,
                        numSoup2,
                        maxSoup,
                        maxSoup1,
                        maxSoup2,
                        numTea,
                        maxTea;

    /// <summary>
    /// Live order list. It is created once with the type and, being static, keeps its entries
    /// across scene loads and component lifetimes. ResetRandom adds to it, but nothing in this
    /// class clears it.
    /// </summary>
    public static List<int> listOrderFood = new List<int>();
    /// <summary>
    /// Saved copy of orders that ResetRandom replays into listOrderFood. This class only reads it,
    /// so a reset leaves its contents unchanged.
    /// </summary>
    public static List<int> listOrderFoodSave = new List<int>();

    /// <summary>
    /// Set in Start to the IndexFood4 that most recently ran Start. It is null before any Start
    /// runs and is not cleared here when the component is destroyed.
    /// </summary>
    public static IndexFood4 instance;
    public static bool isCall;


    /// <summary>
    /// Unity calls Start once, before the component's first Update, and only while the component is
    /// enabled. It zeroes the num counters but, unlike ResetRandom, touches neither order list.
    /// </summary>
    private void Start()
    {
        // Assigned before the counters are zeroed, so code reading instance afterwards sees this
        // component. If several IndexFood4 components start, the last one to run Start is kept.
        instance = this;
        numSushi = 0;
        numSushi1 = 0;
        numSushi2 = 0;
        numSushi3 = 0;
        numSushi4 = 0;
        numSushi5 = 0;
        numSushi6 = 0;
        numSushi7 = 0;
        numSushi8 = 0;
        numSushi9 = 0;
        numSushi10 = 0;
        numSushi11 = 0;
        numSushi12 = 0;
        numSushi13 = 0;
        numSushi14 = 0;
        numSushi15 = 0;
        numSushi16 = 0;
        numSushi17 = 0;
        numSushi18 = 0;
        numSushi19 = 0;
        numSushi20 = 0;
        numSushi21 = 0;
        numSushi22 = 0;
        numSushi23 = 0;
        numSushi24 = 0;
        numSushi25 = 0;
        numSushi26 = 0;
        numSushi27 = 0;
        numSushi28 = 0;
        numSushi29 = 0;
        numSushi30 = 0;
        numSushi31 = 0;
        numSushi32 = 0;

        numSoup = 0;
        numSoup1 = 0;
        numSoup2 = 0;

        numTea = 0;

    }

    /// <summary>
    /// Instance method, so callers need an IndexFood4 reference such as instance, unlike the static
    /// IndexFood6.ResetRandom. It zeroes the same num counters as Start and then replays the saved
    /// orders.
    /// </summary>
    public void ResetRandom()
    {
        // Only the num fields are reset. The maxSushi, maxSoup and maxTea values are left as they
        // were set.
        numSushi = 0;
        numSushi1 = 0;
        numSushi2 = 0;
        numSushi3 = 0;
        numSushi4 = 0;
        numSushi5 = 0;
        numSushi6 = 0;
        numSushi7 = 0;
        numSushi8 = 0;
        numSushi9 = 0;
        numSushi10 = 0;
        numSushi11 = 0;
        numSushi12 = 0;
        numSushi13 = 0;
        numSushi14 = 0;
        numSushi15 = 0;
        numSushi16 = 0;
        numSushi17 = 0;
        numSushi18 = 0;
        numSushi19 = 0;
        numSushi20 = 0;
        numSushi21 = 0;
        numSushi22 = 0;
        numSushi23 = 0;
        numSushi24 = 0;
        numSushi25 = 0;
        numSushi26 = 0;
        numSushi27 = 0;
        numSushi28 = 0;
        numSushi29 = 0;
        numSushi30 = 0;
        numSushi31 = 0;
        numSushi32 = 0;

        numSoup = 0;
        numSoup1 = 0;
        numSoup2 = 0;

        numTea = 0;

        // Appends each saved entry, in order, after whatever listOrderFood already holds; the list
        // is not emptied first. For example, listOrderFood = [4] with listOrderFoodSave = [1, 2]
        // becomes [4, 1, 2]. An empty listOrderFoodSave leaves listOrderFood unchanged.
        for (int i = 0; i < listOrderFoodSave.Count; i++)
        {
            listOrderFood.Add(listOrderFoodSave[i]);
        }
    }
}

/// <summary>
/// Counterpart to IndexFood4, with counters named for pizza, cola and chicken plus three lists
/// declared without initializers. Start registers instance and zeroes the num counters; ResetRandom
/// zeroes them again and replays saved orders.
/// </summary>
public class IndexFood6 : MonoBehaviour
{
    /// <summary>
    /// None of these four lists is created in this class, so each is null until other code assigns
    /// it. Reading Count on one, or adding to it, before then throws NullReferenceException.
    /// </summary>
    public static List<int> listPizza, listCoca, listChicken, listFoodAll;
    /// <summary>
    /// Created once with the type. ResetRandom appends to it without clearing it, so earlier
    /// entries stay at the front.
    /// </summary>
    public static List<int> listOrderFood = new List<int>();
    /// <summary>
    /// Only read here, as the source that ResetRandom copies from.
    /// </summary>
    public static List<int> listOrderFoodSave = new List<int>();
    /// <summary>
    /// Start and ResetRandom zero numPizza through numPizza12, numCoca and numChicken. The max
    /// fields, interleaved with them in the declaration, are never written in this class and keep
    /// their values across resets.
    /// </summary>
    public static int numPizza,
                        numPizza1,
                        numPizza2,
                        numPizza3,
                        numPizza4,
                        numPizza5,
                        numPizza6,

                        maxPizza1,
                        maxPizza2,
                        maxPizza3,
                        maxPizza4,
                        maxPizza,
                        maxPizza5,
                        maxPizza6,

                        numPizza7,
                        numPizza8,
                        numPizza9,
                        numPizza10,
                        numPizza11,
                        numPizza12,

                        maxPizza7,
                        maxPizza8,
                        maxPizza9,
                        maxPizza10,
                        maxPizza11,
                        maxPizza12,

                        numCoca,
                        maxCoca,
                        numChicken,
                        maxChicken;


    /// <summary>
    /// Points at the last IndexFood6 whose Start ran; null until then.
    /// </summary>
    public static IndexFood6 instance;
    public static bool isCall;

    /// <summary>
    /// Registers this component and zeroes the fifteen num counters: numPizza, numPizza1 to
    /// numPizza12, numCoca and numChicken. Both order lists are left as they are.
    /// </summary>
    private void Start()
    {
        instance = this;
        numPizza = 0;
        numPizza1 = 0;
        numPizza2 = 0;
        numPizza3 = 0;
        numPizza4 = 0;
        numPizza5 = 0;
        numPizza6 = 0;
        numPizza7 = 0;
        numPizza8 = 0;
        numPizza9 = 0;
        numPizza10 = 0;
        numPizza11 = 0;
        numPizza12 = 0;
        numCoca = 0;
        numChicken = 0;
    }

    /// <summary>
    /// Static, so it can be called as IndexFood6.ResetRandom() without a live component or a set
    /// instance. It zeroes the same fifteen counters as Start, then appends the saved orders.
    /// </summary>
    public static void ResetRandom()
    {
        numPizza = 0;
        numPizza1 = 0;
        numPizza2 = 0;
        numPizza3 = 0;
        numPizza4 = 0;
        numPizza5 = 0;
        numPizza6 = 0;
        numPizza7 = 0;
        numPizza8 = 0;
        numPizza9 = 0;
        numPizza10 = 0;
        numPizza11 = 0;
        numPizza12 = 0;
        numCoca = 0;
        numChicken = 0;

        // Same replay as in IndexFood4: each saved entry is added after the existing ones. Calling
        // ResetRandom twice with [1, 2] saved therefore leaves 1, 2, 1, 2 at the end of
        // listOrderFood.
        for (int i = 0; i < listOrderFoodSave.Count; i++)
        {
            listOrderFood.Add(listOrderFoodSave[i]);
        }
    }
}

/// <summary>
/// Helper with a single static member, so it needs no instance even though it derives from
/// MonoBehaviour.
/// </summary>
public class PriceController : MonoBehaviour
{
    /// <summary>
    /// Returns the coins for one order of exactly three item indices. The active shop decides how
    /// each index is priced. An index with no case in that shop's branch, such as 0, which no
    /// branch handles, adds nothing and credits nothing. Achievement and daily goal calls happen
    /// during pricing, so each call counts the serves again: pricing the same order twice credits
    /// it twice.
    /// </summary>
    public static int PriceOder(int indexFod1, int indexFod2, int indexFod3, bool isNole)
    {
        // Shop code chosen below. If no manager instance tests true it stays 0; no switch case
        // then matches and the method returns 0.
        int indexFood = 0;
        int priceFood = 0;
        // Managers are tested in this fixed order and the first that evaluates true wins, so if
        // two shop managers exist at once the earlier test decides the pricing. The numbers do not
        // follow the manager names: FoodManager8 maps to 2 and FoodManager7 maps to 6.
        if (FoodManage.instance)
        {
            indexFood = 1;
        }
        else if (FoodManager8.intance)
        {
            indexFood = 2;
        }
        else if (FoodManage4.instance)
        {
            indexFood = 3;
        }
        else if (FoodManage1.instance)
        {
            indexFood = 4;
        }
        else if (FoodManage2.instance)
        {
            indexFood = 5;
        }
        else if (FoodManager7.intance)
        {
            indexFood = 6;
        }
        else if (FoodManager6.instance)
        {
            indexFood = 7;
        }
        else if (FoodManager5.instance)
        {
            indexFood = 8;
        }
        else if (FoodManager9.instance)
        {
            indexFood = 9;
        }
        // Gathers the three indices so that one loop per branch prices them alike. Their order
        // does not change the sum, only the order of the achievement calls.
        List<int> listIndexFood = new List<int>()
        {
            indexFod1,
            indexFod2,
            indexFod3
        };
        // Each case loops over the three indices with its own inner switch. Trace for shop 1 with
        // indices (2, 8, 0): index 2 adds PriceMeat + PriceBurger + PriceChesse and credits a
        // burger serve and a topping. Index 8 adds PriceSoda only, and 0 adds nothing.
        switch (indexFood)
        {
            // Shop 1, priced from GameSetting. Indices 1 to 5 each add PriceMeat + PriceBurger and
            // credit a burger serve, with 2 to 5 adding extras and topping credit. Index 8 adds
            // PriceSoda. Indices 6 and 7 have no case here and add nothing.
            case 1:
                for (int i = 0; i < 3; i++)
                {
                    switch (listIndexFood[i])
                    {
                        case 1:
                            // With hypothetical prices PriceMeat 4 and PriceBurger 2, index 1 adds
                            // 6. Slots may repeat an index, so (1, 1, 1) adds 18 and credits three
                            // burger serves.
                            priceFood += GameSetting.PriceMeat + GameSetting.PriceBurger;
                            AchievementControl.AchievementServeBurgers();
                            break;
                        case 2:
                            priceFood += (GameSetting.PriceMeat + GameSetting.PriceBurger + GameSetting.PriceChesse);
                            AchievementControl.AchievementServeBurgers();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 3:
                            priceFood += (GameSetting.PriceMeat + GameSetting.PriceBurger + GameSetting.PriceLettuce);
                            AchievementControl.AchievementServeBurgers();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 4:
                            priceFood += (GameSetting.PriceMeat + GameSetting.PriceBurger + GameSetting.PriceBacon + GameSetting.PriceChesse);
                            AchievementControl.AchievementServeBurgers();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 5:
                            priceFood += (GameSetting.PriceMeat + GameSetting.PriceBurger + GameSetting.PriceLettuce + GameSetting.PriceTomato);
                            AchievementControl.AchievementServeBurgers();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 8:
                            priceFood += GameSetting.PriceSoda;
                            break;
                    }
                }
                break;
            // Shop 2, priced from CakeShopData. Indices 1 to 12 all start from PriceVanilla and
            // credit a cake serve. Indices 1 to 9 add two more prices and a topping credit; 10 to
            // 12 add one more price and no topping credit. Indices 13 and 14 are single-price
            // items with no achievement.
            case 2:
                for (int i = 0; i < 3; i++)
                {
                    switch (listIndexFood[i])
                    {
                        case 1:
                            priceFood += (CakeShopData.PriceVanilla + CakeShopData.PriceStrawBerry + CakeShopData.PricePink);
                            AchievementControl.AchievementServeCakes();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 2:
                            priceFood += (CakeShopData.PriceVanilla + CakeShopData.PriceChocolateFlake + CakeShopData.PricePink);
                            AchievementControl.AchievementServeCakes();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 3:
                            priceFood += (CakeShopData.PriceVanilla + CakeShopData.PriceStrawBerry + CakeShopData.PriceChocolateIcing);
                            AchievementControl.AchievementServeCakes();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        // Adds the same three prices and credits as case 3, so indices 3 and 4 pay
                        // the same amount.
                        case 4:
                            priceFood += (CakeShopData.PriceVanilla + CakeShopData.PriceStrawBerry + CakeShopData.PriceChocolateIcing);
                            AchievementControl.AchievementServeCakes();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 5:
                            priceFood += (CakeShopData.PriceVanilla + CakeShopData.PriceStrawBerry + CakeShopData.PriceWhite);
                            AchievementControl.AchievementServeCakes();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 6:
                            priceFood += (CakeShopData.PriceVanilla + CakeShopData.PriceChocolateFlake + CakeShopData.PriceWhite);
                            AchievementControl.AchievementServeCakes();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 7:
                            priceFood += (CakeShopData.PriceVanilla + CakeShopData.PricePink + CakeShopData.PriceBlueBurry);
                            AchievementControl.AchievementServeCakes();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 8:
                            priceFood += (CakeShopData.PriceVanilla + CakeShopData.PriceChocolateIcing + CakeShopData.PriceBlueBurry);
                            AchievementControl.AchievementServeCakes();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 9:
                            priceFood += (CakeShopData.PriceVanilla + CakeShopData.PriceWhite + CakeShopData.PriceBlueBurry);
                            AchievementControl.AchievementServeCakes();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 10:
                            priceFood += (CakeShopData.PriceVanilla + CakeShopData.PricePink);
                            AchievementControl.AchievementServeCakes();
                            break;
                        case 11:
                            priceFood += (CakeShopData.PriceVanilla + CakeShopData.PriceChocolateIcing);
                            AchievementControl.AchievementServeCakes();
                            break;
                        case 12:
                            priceFood += (CakeShopData.PriceVanilla + CakeShopData.PriceWhite);
                            AchievementControl.AchievementServeCakes();
                            break;
                        case 13:
                            priceFood += CakeShopData.PriceCanolli;
                            break;
                        case 14:
                            priceFood += CakeShopData.PriceCream;
                            break;
                    }
                }
                break;
            // Shop 3, priced from GameSetting. Indices 1 to 16 each start from PriceRice and
            // credit a roll serve. Indices 33, 34 and 35 add soup, soup with onion, and tea.
            // Indices 17 to 32 have no case here and add nothing.
            case 3:
                for (int i = 0; i < 3; i++)
                {
                    switch (listIndexFood[i])
                    {
                        case 1:
                            priceFood += (GameSetting.PriceRice + GameSetting.PriceTuna);
                            AchievementControl.AchievementServeRolls();
                            break;
                        case 2:
                            priceFood += (GameSetting.PriceRice + GameSetting.PriceSeaWeed + GameSetting.PriceTuna);
                            AchievementControl.AchievementServeRolls();
                            break;
                        case 3:
                            priceFood += (GameSetting.PriceRice + GameSetting.PriceSalmon);
                            AchievementControl.AchievementServeRolls();
                            break;
                        case 4:
                            priceFood += (GameSetting.PriceRice + GameSetting.PriceSeaWeed + GameSetting.PriceSalmon);
                            AchievementControl.AchievementServeRolls();
                            break;
                        case 5:
                            priceFood += (GameSetting.PriceRice + GameSetting.PriceAvocado);
                            AchievementControl.AchievementServeRolls();
                            break;
                        case 6:
                            priceFood += (GameSetting.PriceRice + GameSetting.PriceSeaWeed + GameSetting.PriceAvocado);
                            AchievementControl.AchievementServeRolls();
                            break;
                        case 7:
                            priceFood += (GameSetting.PriceRice + GameSetting.PriceTuna + GameSetting.PriceAvocado);
                            AchievementControl.AchievementServeRolls();
                            break;
                        case 8:
                            priceFood += (GameSetting.PriceRice + GameSetting.PriceSeaWeed + GameSetting.PriceTuna + GameSetting.PriceAvocado);
                            AchievementControl.AchievementServeRolls();
                            break;
                        // From index 9 on, most cases add a PriceWasabi term, and every case that
                        // adds it also credits a topping. Indices 1 to 8 never do.
                        case 9:
                            priceFood += (GameSetting.PriceRice + GameSetting.PriceTuna + GameSetting.PriceWasabi);
                            AchievementControl.AchievementAndDailyGoalTopping();
                            AchievementControl.AchievementServeRolls();
                            break;
                        case 10:
                            priceFood += (GameSetting.PriceRice + GameSetting.PriceSeaWeed + GameSetting.PriceTuna + GameSetting.PriceWasabi);
                            AchievementControl.AchievementAndDailyGoalTopping();
                            AchievementControl.AchievementServeRolls();
                            break;
                        // Unlike its neighbours, case 11 adds only PriceRice + PriceSalmon, the
                        // same sum as case 3, with no wasabi and no topping credit.
                        case 11:
                            priceFood += (GameSetting.PriceRice + GameSetting.PriceSalmon);
                            AchievementControl.AchievementServeRolls();
                            break;
                        case 12:
                            priceFood += (GameSetting.PriceRice + GameSetting.PriceSeaWeed + GameSetting.PriceSalmon + GameSetting.PriceWasabi);
                            AchievementControl.AchievementAndDailyGoalTopping();
                            AchievementControl.AchievementServeRolls();
                            break;
                        case 13:
                            priceFood += (GameSetting.PriceRice + GameSetting.PriceAvocado + GameSetting.PriceWasabi);
                            AchievementControl.AchievementAndDailyGoalTopping();
                            AchievementControl.AchievementServeRolls();
                            break;
                        case 14:
                            priceFood += (GameSetting.PriceRice + GameSetting.PriceSeaWeed + GameSetting.PriceAvocado + GameSetting.PriceWasabi);
                            AchievementControl.AchievementAndDailyGoalTopping();
                            AchievementControl.AchievementServeRolls();
                            break;
                        case 15:
                            priceFood += (GameSetting.PriceRice + GameSetting.PriceTuna + GameSetting.PriceAvocado + GameSetting.PriceWasabi);
                            AchievementControl.AchievementAndDailyGoalTopping();
                            AchievementControl.AchievementServeRolls();
                            break;
                        case 16:
                            priceFood += (GameSetting.PriceRice + GameSetting.PriceSeaWeed + GameSetting.PriceTuna + GameSetting.PriceAvocado + GameSetting.PriceWasabi);
                            AchievementControl.AchievementAndDailyGoalTopping();
                            AchievementControl.AchievementServeRolls();
                            break;
                        case 33:
                            priceFood += GameSetting.PriceSoup;
                            break;
                        // Onion is the only soup extra, and this is the only non-roll item in shop
                        // 3 that earns topping credit.
                        case 34:
                            priceFood += (GameSetting.PriceSoup + GameSetting.PriceOnion);
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 35:
                            priceFood += GameSetting.PriceTea;
                            break;
                    }
                }
                break;

            // Shop 4, priced from MexicanData. Indices 1 and 2 credit a quesadilla serve, 3 to 9
            // credit a taco serve, and 12 and 13 are side items with no achievement. Indices 10
            // and 11 have no case here and add nothing.
            case 4:
                for (int i = 0; i < 3; i++)
                {
                    switch (listIndexFood[i])
                    {
                        case 1:
                            priceFood += (MexicanData.PriceBurrito + MexicanData.PriceMeatBurrito);
                            AchievementControl.AchievementServeQuesadillas();
                            break;
                        case 2:
                            priceFood += (MexicanData.PriceBurrito + MexicanData.PriceMeatBurrito + MexicanData.PriceRice);
                            AchievementControl.AchievementAndDailyGoalTopping();
                            AchievementControl.AchievementServeQuesadillas();
                            break;
                        case 3:
                            priceFood += (MexicanData.PriceTaco + MexicanData.PriceMeatTaco);
                            AchievementControl.AchievementServeTaco();
                            break;
                        // Adds PriceSalad yet gives no topping credit, while every other taco with
                        // an extra (5 to 9) does.
                        case 4:
                            priceFood += (MexicanData.PriceTaco + MexicanData.PriceMeatTaco + MexicanData.PriceSalad);
                            AchievementControl.AchievementServeTaco();
                            break;
                        case 5:
                            priceFood += (MexicanData.PriceTaco + MexicanData.PriceMeatTaco + MexicanData.PriceTomato);
                            AchievementControl.AchievementAndDailyGoalTopping();
                            AchievementControl.AchievementServeTaco();
                            break;
                        case 6:
                            priceFood += (MexicanData.PriceTaco + MexicanData.PriceMeatTaco + MexicanData.PriceCheese + MexicanData.PriceSalad);
                            AchievementControl.AchievementServeTaco();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 7:
                            priceFood += (MexicanData.PriceTaco + MexicanData.PriceMeatTaco + MexicanData.PriceCheese + MexicanData.PriceTomato);
                            AchievementControl.AchievementAndDailyGoalTopping();
                            AchievementControl.AchievementServeTaco();
                            break;
                        case 8:
                            priceFood += (MexicanData.PriceTaco + MexicanData.PriceMeatTaco + MexicanData.PriceTomato + MexicanData.PriceSalad);
                            AchievementControl.AchievementServeTaco();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 9:
                            priceFood += (MexicanData.PriceTaco + MexicanData.PriceMeatTaco + MexicanData.PriceTomato + MexicanData.PriceSalad + MexicanData.PriceCheese);
                            AchievementControl.AchievementServeTaco();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 12:
                            priceFood += (MexicanData.PriceSoda);
                            break;
                        case 13:
                            priceFood += (MexicanData.PriceGuacamol);
                            break;
                    }
                }
                break;
            // Shop 5, priced from DonutData. Indices 1 to 5 start from PriceVanilla and 6 to 10
            // from PriceChocolate, with the same extras in the same order. The plain ones, 1 and
            // 6, credit only a donut serve. Indices 11 and 12 are single items with no
            // achievement.
            case 5:
                for (int i = 0; i < 3; i++)
                {
                    switch (listIndexFood[i])
                    {
                        case 1:
                            priceFood += DonutData.PriceVanilla;
                            AchievementControl.AchievementServeDonut();
                            break;
                        case 2:
                            priceFood += (DonutData.PriceVanilla + DonutData.PriceChocolateIcing);
                            AchievementControl.AchievementServeDonut();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 3:
                            priceFood += (DonutData.PriceVanilla + DonutData.PriceChocolateIcing + DonutData.PriceSwirl);
                            AchievementControl.AchievementServeDonut();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 4:
                            priceFood += (DonutData.PriceVanilla + DonutData.PriceSugar);
                            AchievementControl.AchievementServeDonut();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 5:
                            priceFood += (DonutData.PriceVanilla + DonutData.PriceSugar + DonutData.PriceJelly);
                            AchievementControl.AchievementServeDonut();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 6:
                            priceFood += DonutData.PriceChocolate;
                            AchievementControl.AchievementServeDonut();
                            break;
                        case 7:
                            priceFood += (DonutData.PriceChocolate + DonutData.PriceChocolateIcing);
                            AchievementControl.AchievementServeDonut();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 8:
                            priceFood += (DonutData.PriceChocolate + DonutData.PriceChocolateIcing + DonutData.PriceSwirl);
                            AchievementControl.AchievementServeDonut();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 9:
                            priceFood += (DonutData.PriceChocolate + DonutData.PriceSugar);
                            AchievementControl.AchievementServeDonut();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 10:
                            priceFood += (DonutData.PriceChocolate + DonutData.PriceSugar + DonutData.PriceJelly);
                            AchievementControl.AchievementServeDonut();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 11:
                            priceFood += (DonutData.PriceHole);
                            break;
                        case 12:
                            priceFood += (DonutData.PriceCoffe);
                            break;
                    }
                }
                break;
            // Shop 6, priced from the GameSetting prices ending in 7. Indices 1 to 7 each add
            // PriceBun7 + PriceMeat7 and credit a sandwich serve. Indices 8 to 10 are single items
            // with no achievement.
            case 6:
                for (int i = 0; i < 3; i++)
                {
                    switch (listIndexFood[i])
                    {
                        case 1:
                            priceFood += (GameSetting.PriceBun7 + GameSetting.PriceMeat7);
                            AchievementControl.AchievementServeSandwich();
                            break;
                        // Adds salad but gives no topping credit. Only the cases that include
                        // cheese or tomato (3 to 7) earn it.
                        case 2:
                            priceFood += (GameSetting.PriceBun7 + GameSetting.PriceMeat7 + GameSetting.PriceSalad7);
                            AchievementControl.AchievementServeSandwich();
                            break;
                        case 3:
                            priceFood += (GameSetting.PriceBun7 + GameSetting.PriceMeat7 + GameSetting.PriceCheese7);
                            AchievementControl.AchievementServeSandwich();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 4:
                            priceFood += (GameSetting.PriceBun7 + GameSetting.PriceMeat7 + GameSetting.PriceCheese7 + GameSetting.PriceSalad7);
                            AchievementControl.AchievementServeSandwich();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 5:
                            priceFood += (GameSetting.PriceBun7 + GameSetting.PriceMeat7 + GameSetting.PriceCheese7 + GameSetting.PriceTomato7);
                            AchievementControl.AchievementServeSandwich();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 6:
                            priceFood += (GameSetting.PriceBun7 + GameSetting.PriceMeat7 + GameSetting.PriceTomato7 + GameSetting.PriceSalad7);
                            AchievementControl.AchievementServeSandwich();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 7:
                            priceFood += (GameSetting.PriceBun7 + GameSetting.PriceMeat7 + GameSetting.PriceCheese7 + GameSetting.PriceSalad7 + GameSetting.PriceTomato7);
                            AchievementControl.AchievementServeSandwich();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 8:
                            priceFood += GameSetting.PriceDonut7;
                            break;
                        case 9:
                            priceFood += GameSetting.PriceSoda7;
                            break;
                        case 10:
                            priceFood += GameSetting.PriceSoup7;
                            break;
                    }
                }
                break;
            // Pizza branch. Each pizza adds the prices of its sauce, bun and toppings. Index 9
            // earns only the pizza credit and no topping credit.
            case 7:
                for (int i = 0; i < 3; i++)
                {
                    switch (listIndexFood[i])
                    {
                        // Case 1 is sauce on PriceBunPizza and, besides case 9, is the only pizza
                        // without topping credit. Case 2 is the only pizza without a PriceSauce
                        // term.
                        case 1:
                            priceFood += (GameSetting.PriceSauce + GameSetting.PriceBunPizza);
                            AchievementControl.AchievementServePizza();
                            break;
                        case 2:
                            priceFood += (GameSetting.PriceBunPizza + GameSetting.PriceMozarella);
                            AchievementControl.AchievementServePizza();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 3:
                            priceFood += (GameSetting.PriceBunPizza + GameSetting.PriceMozarella + GameSetting.PriceSauce);
                            AchievementControl.AchievementServePizza();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 4:
                            priceFood += (GameSetting.PriceSauce + GameSetting.PriceBunPizza + GameSetting.PricePeppers);
                            AchievementControl.AchievementServePizza();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 5:
                            priceFood += (GameSetting.PriceBunPizza + GameSetting.PriceMozarella + GameSetting.PricePeppers + GameSetting.PriceSauce);
                            AchievementControl.AchievementServePizza();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 6:
                            priceFood += (GameSetting.PriceSauce + GameSetting.PriceBunPizza + GameSetting.PriceMushrooms);
                            AchievementControl.AchievementServePizza();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 7:
                            priceFood += (GameSetting.PriceSauce + GameSetting.PriceBunPizza + GameSetting.PriceMushrooms + GameSetting.PriceMozarella);
                            AchievementControl.AchievementServePizza();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 8:
                            priceFood += (GameSetting.PriceSauce + GameSetting.PriceBunPizza + GameSetting.PricePeppers + GameSetting.PriceMushrooms + GameSetting.PriceMozarella);
                            AchievementControl.AchievementServePizza();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 9:
                            priceFood += (GameSetting.PriceSauce + GameSetting.PriceBunPizza + GameSetting.PriceMozarella + GameSetting.PricePepperoni);
                            AchievementControl.AchievementServePizza();
                            break;
                        case 10:
                            priceFood += (GameSetting.PriceSauce + GameSetting.PriceBunPizza + GameSetting.PriceMozarella + GameSetting.PricePepperoni + GameSetting.PricePeppers);
                            AchievementControl.AchievementServePizza();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 11:
                            priceFood += (GameSetting.PriceSauce + GameSetting.PriceBunPizza + GameSetting.PriceMozarella + GameSetting.PricePepperoni + GameSetting.PriceMushrooms);
                            AchievementControl.AchievementServePizza();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 12:
                            priceFood += (GameSetting.PriceSauce + GameSetting.PriceBunPizza + GameSetting.PriceMozarella + GameSetting.PricePepperoni + GameSetting.PriceMushrooms + GameSetting.PricePeppers);
                            AchievementControl.AchievementServePizza();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        // Indices 13 and 14 are single-price items and credit nothing.
                        case 13:
                            priceFood += (GameSetting.PriceSodaPizza);
                            break;
                        case 14:
                            priceFood += (GameSetting.PriceChicken);
                            break;
                    }
                }
                break;
            // Shop 8, priced from GameSetting. Indices 1 to 4 add PriceFish with optional extras
            // and credit a fish serve, 5 to 8 add PriceShrimp, and 9 and 10 are single items with
            // no achievement.
            case 8:
                for (int i = 0; i < 3; i++)
                {
                    switch (listIndexFood[i])
                    {
                        case 1:
                            priceFood += (GameSetting.PriceFish);
                            AchievementControl.AchievementServeFish();
                            break;
                        case 2:
                            priceFood += (GameSetting.PriceFish + GameSetting.PriceMazine);
                            AchievementControl.AchievementServeFish();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 3:
                            priceFood += (GameSetting.PriceFish + GameSetting.PriceLemond);
                            AchievementControl.AchievementServeFish();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 4:
                            priceFood += (GameSetting.PriceFish + GameSetting.PriceLemond + GameSetting.PriceMazine);
                            AchievementControl.AchievementServeFish();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        // Every shrimp case (5 to 8) counts toward the shrimp daily goal and the
                        // lobster achievement, plus topping credit when an extra is added.
                        case 5:
                            priceFood += (GameSetting.PriceShrimp);
                            DailyTaskControl.DailyGoalServeShrimps();
                            AchievementControl.AchievementServeLobster();
                            break;
                        case 6:
                            priceFood += (GameSetting.PriceShrimp + GameSetting.PriceLettuce2);
                            AchievementControl.AchievementAndDailyGoalTopping();
                            DailyTaskControl.DailyGoalServeShrimps();
                            AchievementControl.AchievementServeLobster();
                            break;
                        case 7:
                            priceFood += (GameSetting.PriceShrimp + GameSetting.PriceSalads);
                            AchievementControl.AchievementAndDailyGoalTopping();
                            DailyTaskControl.DailyGoalServeShrimps();
                            AchievementControl.AchievementServeLobster();
                            break;
                        case 8:
                            priceFood += (GameSetting.PriceShrimp + GameSetting.PriceLettuce2 + GameSetting.PriceSalads);
                            AchievementControl.AchievementAndDailyGoalTopping();
                            DailyTaskControl.DailyGoalServeShrimps();
                            AchievementControl.AchievementServeLobster();
                            break;
                        case 9:
                            priceFood += GameSetting.PriceCoke;
                            break;
                        case 10:
                            priceFood += GameSetting.PriceSoup2;
                            break;
                    }
                }
                break;
            // Shop 9, priced from CreamData. Indices 1 to 3 credit a sundae serve. Indices 4 to 6
            // earn no serve credit, and only 5 and 6 give topping credit. Index 7 credits a float.
            // Indices 8 and up add nothing.
            case 9:
                for (int i = 0; i < 3; i++)
                {
                    switch (listIndexFood[i])
                    {
                        case 1:
                            priceFood += (CreamData.PriceWaffle + CreamData.PriceCreamWaffle);
                            AchievementControl.AchievementServeSudaes();
                            break;
                        case 2:
                            priceFood += (CreamData.PriceWaffle + CreamData.PriceCreamWaffle + CreamData.PriceSauce);
                            AchievementControl.AchievementAndDailyGoalTopping();
                            AchievementControl.AchievementServeSudaes();
                            break;
                        case 3:
                            priceFood += (CreamData.PriceWaffle + CreamData.PriceCreamWaffle + CreamData.PriceSauce + CreamData.PriceCherry);
                            AchievementControl.AchievementAndDailyGoalTopping();
                            AchievementControl.AchievementServeSudaes();
                            break;
                        case 4:
                            priceFood += (CreamData.PriceCookie + CreamData.PriceCreamCookie);
                            break;
                        case 5:
                            priceFood += (CreamData.PriceCookie + CreamData.PriceCreamCookie + CreamData.PriceChocolate);
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 6:
                            priceFood += (CreamData.PriceCookie + CreamData.PriceCreamCookie + CreamData.PriceSprinkes);
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 7:
                            priceFood += (CreamData.PriceBeer);
                            AchievementControl.AchievementServeFloats();
                            break;
                    }
                }
                break;
        }
        // Doubling is applied once to the finished total, so drinks and sides double too. With
        // hypothetical item sums of 12, 5 and 0, the order pays 17, or 34 when doubleCoin is set.
        // The achievement credits above are not doubled.
        if (GameConstan.doubleCoin)
        {
            priceFood *= 2;
        }
        // Returns 0 when no shop was detected or when none of the three indices matched a case.
        return priceFood;
    }
}
