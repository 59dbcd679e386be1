using UnityEngine;

/// <summary>
/// Upgrade popup of the Mexican upgrade screen (scene 8), filled by DragProductUpgrade1. Every item
/// goes up to level 3; levels are kept through MexicanData under the keys the cards read.
/// </summary>
public class SetInfoProduct1 : SetInfoProductPopup<DragProductUpgrade1, Product_Type1>
{
    protected override int AnalyticsShop => 4;
    protected override DragProductUpgrade1[] Cards => UpgradeManage.intance.productUpgrade1;
    protected override bool IsBuyConvert { get => dragProduct.isBuyConvert; set => dragProduct.isBuyConvert = value; }
    protected override void ShowConvertPopup() => dragProduct.ShowConvertPopup();
    protected override int IdOf(DragProductUpgrade1 card) => card.idProduct;
    protected override void UpdateGrade(DragProductUpgrade1 card) => card.updateGrade();
    protected override void UpdateState(DragProductUpgrade1 card) => card.updateState();

    protected override int GetLevel()
    {
        switch (_typeName)
        {
            case Product_Type1.Pan_Burrito:
                return GameSetting.Round_Pan_Num;
            case Product_Type1.Pan_Taco:
                return GameSetting.Square_Pan_Num;
            case Product_Type1.Dish_Burrito:
                return GameSetting.Dish_Bugger_Num;
            case Product_Type1.Dish_Taco:
                return GameSetting.Dish_Hotdog_Num;
            case Product_Type1.Burrito:
                return MexicanData.BurritoUp;
            case Product_Type1.Taco:
                return MexicanData.TacoUp;
            case Product_Type1.MeatBurrito:
                return MexicanData.MeatBurritoUp;
            case Product_Type1.MeatTaco:
                return MexicanData.MeatTacoUp;
            case Product_Type1.Salad:
                return MexicanData.SaladUp;
            case Product_Type1.Cheese:
                return MexicanData.CheeseUp;
            case Product_Type1.Soda:
                return MexicanData.SodaUp;
            case Product_Type1.Rice:
                return MexicanData.RiceUp;
            case Product_Type1.Tomato:
                return MexicanData.TomatoUp;
            case Product_Type1.Guacamole:
                return MexicanData.GuacamolUp;
            case Product_Type1.SodaMachine:
                return MexicanData.SodaMachineUp;
            case Product_Type1.GuacamoleMachine:
                return MexicanData.GuacamolMachineUp;
        }
        return int.MaxValue;
    }

    protected override void SetLevel(int level)
    {
        switch (_typeName)
        {
            case Product_Type1.Pan_Burrito:
                GameSetting.Round_Pan_Num = level;
                MexicanData.SetValues("PanBurrito", level);
                MexicanData.TimeBurrito = setNew;
                break;
            case Product_Type1.Pan_Taco:
                GameSetting.Square_Pan_Num = level;
                MexicanData.SetValues("PanTaco", level);
                MexicanData.TimeTaco = setNew;
                break;
            case Product_Type1.Dish_Burrito:
                GameSetting.Dish_Bugger_Num = level;
                MexicanData.SetValues("DishBurrito", level);
                break;
            case Product_Type1.Dish_Taco:
                GameSetting.Dish_Hotdog_Num = level;
                MexicanData.SetValues("DishTaco", level);
                break;
            case Product_Type1.Burrito:
                MexicanData.BurritoUp = level;
                MexicanData.SetValues("BurritoUp", level);
                break;
            case Product_Type1.Taco:
                MexicanData.TacoUp = level;
                MexicanData.SetValues("TacoUp", level);
                break;
            case Product_Type1.MeatBurrito:
                MexicanData.MeatBurritoUp = level;
                MexicanData.SetValues("MeatBurritoUp", level);
                break;
            case Product_Type1.MeatTaco:
                MexicanData.MeatTacoUp = level;
                MexicanData.SetValues("MeatTacoUp", level);
                break;
            case Product_Type1.Salad:
                MexicanData.SaladUp = level;
                MexicanData.SetValues("SaladUp", level);
                break;
            case Product_Type1.Cheese:
                MexicanData.CheeseUp = level;
                MexicanData.SetValues("CheeseUp", level);
                break;
            case Product_Type1.Soda:
                MexicanData.SodaUp = level;
                MexicanData.SetValues("SodaUp", level);
                break;
            case Product_Type1.Rice:
                MexicanData.RiceUp = level;
                MexicanData.SetValues("RiceUp", level);
                break;
            case Product_Type1.Tomato:
                MexicanData.TomatoUp = level;
                MexicanData.SetValues("TomatoUp", level);
                break;
            case Product_Type1.Guacamole:
                MexicanData.GuacamolUp = level;
                MexicanData.SetValues("GuacamolUp", level);
                break;
            case Product_Type1.SodaMachine:
                MexicanData.SodaMachineUp = level;
                MexicanData.SetValues("SodaMachineUp", level);
                break;
            case Product_Type1.GuacamoleMachine:
                MexicanData.GuacamolMachineUp = level;
                MexicanData.SetValues("GuacamolMachineUp", level);
                break;
        }
    }
}
