using UnityEngine;

/// <summary>
/// One item card of the pizza upgrade screen (scene 16). idProduct is the item's row in
/// UpgradePizza and the id DragButton6 prices it by: 1 oven, 2 crust, 3 dishes, 4 mushrooms,
/// 5 peppers, 6 mozzarella, 7 sauce, 8 soda, 9 soda machine, 10 chicken fryer, 11 chicken,
/// 12 pepperoni. Levels run 1-3 and are saved under the GameSetting field's name (oven and dishes
/// under OvenPizza and DishPizza, the keys the map reads). There is no separate popup: a tap buys
/// the next level.
/// </summary>
public class DragProductUpgrade6 : DragProductUpgradeCard
{
    protected override string TableName
    {
        get { return "UpgradePizza"; }
    }

    protected override int AnalyticsShop
    {
        get { return 7; }
    }

    protected override DragProductUpgradeCard[] Cards
    {
        get { return UpgradeManage.intance.productUpgrade6; }
    }

    protected override int GetLevel()
    {
        switch (idProduct)
        {
            case 1:
                GameSetting.Square_Pan_Num = PlayerPrefsX.GetInt("OvenPizza", 1);
                return GameSetting.Square_Pan_Num;
            case 2:
                GameSetting.BunPizzaUp = PlayerPrefsX.GetInt("BunPizzaUp", 1);
                return GameSetting.BunPizzaUp;
            case 3:
                GameSetting.Dish_Hotdog_Num = PlayerPrefsX.GetInt("DishPizza", 1);
                return GameSetting.Dish_Hotdog_Num;
            case 4:
                GameSetting.MushroomsUp = PlayerPrefsX.GetInt("MushroomsUp", 1);
                return GameSetting.MushroomsUp;
            case 5:
                GameSetting.PeppersUp = PlayerPrefsX.GetInt("PeppersUp", 1);
                return GameSetting.PeppersUp;
            case 6:
                GameSetting.MozarellaUp = PlayerPrefsX.GetInt("MozarellaUp", 1);
                return GameSetting.MozarellaUp;
            case 7:
                GameSetting.SauceUp = PlayerPrefsX.GetInt("SauceUp", 1);
                return GameSetting.SauceUp;
            case 8:
                GameSetting.SodaPizzaUp = PlayerPrefsX.GetInt("SodaPizzaUp", 1);
                return GameSetting.SodaPizzaUp;
            case 9:
                GameSetting.MSodaPizzaUp = PlayerPrefsX.GetInt("MSodaPizzaUp", 1);
                return GameSetting.MSodaPizzaUp;
            case 10:
                GameSetting.ChickenMachineUp = PlayerPrefsX.GetInt("ChickenMachineUp", 1);
                return GameSetting.ChickenMachineUp;
            case 11:
                GameSetting.ChickenUp = PlayerPrefsX.GetInt("ChickenUp", 1);
                return GameSetting.ChickenUp;
            case 12:
                GameSetting.PepperoniUp = PlayerPrefsX.GetInt("PepperoniUp", 1);
                return GameSetting.PepperoniUp;
        }
        return 1;
    }

    protected override void SetLevel(int level)
    {
        switch (idProduct)
        {
            case 1:
                GameSetting.Square_Pan_Num = level;
                PlayerPrefs.SetInt("OvenPizza", level);
                GameSetting.TimePizzaMachine = valueNext;
                break;
            case 2:
                GameSetting.BunPizzaUp = level;
                PlayerPrefs.SetInt("BunPizzaUp", level);
                break;
            case 3:
                GameSetting.Dish_Hotdog_Num = level;
                PlayerPrefs.SetInt("DishPizza", level);
                break;
            case 4:
                GameSetting.MushroomsUp = level;
                PlayerPrefs.SetInt("MushroomsUp", level);
                break;
            case 5:
                GameSetting.PeppersUp = level;
                PlayerPrefs.SetInt("PeppersUp", level);
                break;
            case 6:
                GameSetting.MozarellaUp = level;
                PlayerPrefs.SetInt("MozarellaUp", level);
                break;
            case 7:
                GameSetting.SauceUp = level;
                PlayerPrefs.SetInt("SauceUp", level);
                break;
            case 8:
                GameSetting.SodaPizzaUp = level;
                PlayerPrefs.SetInt("SodaPizzaUp", level);
                break;
            case 9:
                GameSetting.MSodaPizzaUp = level;
                PlayerPrefs.SetInt("MSodaPizzaUp", level);
                GameSetting.TimeSodaPizza = valueNext;
                break;
            case 10:
                GameSetting.ChickenMachineUp = level;
                PlayerPrefs.SetInt("ChickenMachineUp", level);
                GameSetting.TimeChicken = valueNext;
                break;
            case 11:
                GameSetting.ChickenUp = level;
                PlayerPrefs.SetInt("ChickenUp", level);
                break;
            case 12:
                GameSetting.PepperoniUp = level;
                PlayerPrefs.SetInt("PepperoniUp", level);
                break;
        }
    }
}
