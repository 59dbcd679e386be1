using UnityEngine;

/// <summary>
/// Upgrade popup of the burger upgrade screen (scene 4), filled by DragProductUpgrade. The pan and
/// the dish go up to level 4, the ingredients and the drink machine to 3; levels are kept under the
/// keys the burger cards read (Pan1, Disk1, BurgerUp...).
/// </summary>
public class SetInfoProduct : SetInfoProductPopup<DragProductUpgrade, Product_Type>
{
    protected override int AnalyticsShop => 1;
    protected override DragProductUpgrade[] Cards => UpgradeManage.intance.productUpgrade;
    protected override bool IsBuyConvert { get => dragProduct.isBuyConvert; set => dragProduct.isBuyConvert = value; }
    protected override void ShowConvertPopup() => dragProduct.ShowConvertPopup();
    protected override int IdOf(DragProductUpgrade card) => card.idProduct;
    protected override void UpdateGrade(DragProductUpgrade card) => card.updateGrade();
    protected override void UpdateState(DragProductUpgrade card) => card.updateState();

    protected override int GetLevel()
    {
        switch (_typeName)
        {
            case Product_Type.Round_Pan:
                return GameSetting.Round_Pan_Num;
            case Product_Type.Dish_Bugger:
                return GameSetting.Dish_Bugger_Num;
            case Product_Type.Burger:
                return GameSetting.BurgerUp;
            case Product_Type.Meat:
                return GameSetting.MeatUp;
            case Product_Type.Tomato:
                return GameSetting.TomatoUp;
            case Product_Type.Bacon:
                return GameSetting.BaconUp;
            case Product_Type.Coke:
                return GameSetting.CokeUp;
            case Product_Type.Soda:
                return GameSetting.SodaUp;
            case Product_Type.Chesse:
                return GameSetting.CheeseUp;
            case Product_Type.Lettuce:
                return GameSetting.LettuceUp;
        }
        return int.MaxValue;
    }

    protected override int GetMaxLevel()
    {
        switch (_typeName)
        {
            case Product_Type.Round_Pan:
            case Product_Type.Dish_Bugger:
                return 4;
        }
        return 3;
    }

    protected override void SetLevel(int level)
    {
        switch (_typeName)
        {
            case Product_Type.Round_Pan:
                GameSetting.Round_Pan_Num = level;
                PlayerPrefs.SetInt("Pan1", level);
                GameSetting.TimeMeat = setNew;
                PlayerPrefs.SetInt("TimeMeat", setNew);
                break;
            case Product_Type.Dish_Bugger:
                GameSetting.Dish_Bugger_Num = level;
                PlayerPrefs.SetInt("Disk1", level);
                break;
            case Product_Type.Burger:
                GameSetting.BurgerUp = level;
                PlayerPrefs.SetInt("BurgerUp", level);
                break;
            case Product_Type.Meat:
                GameSetting.MeatUp = level;
                PlayerPrefs.SetInt("MeatUp", level);
                break;
            case Product_Type.Tomato:
                GameSetting.TomatoUp = level;
                PlayerPrefs.SetInt("TomatoUp", level);
                break;
            case Product_Type.Bacon:
                GameSetting.BaconUp = level;
                PlayerPrefs.SetInt("BaconUp", level);
                break;
            case Product_Type.Coke:
                GameSetting.CokeUp = level;
                PlayerPrefs.SetInt("CokeUp", level);
                GameSetting.TimeSoda = setNew;
                PlayerPrefs.SetInt("TimeSoda", setNew);
                break;
            case Product_Type.Soda:
                GameSetting.SodaUp = level;
                PlayerPrefs.SetInt("SodaUp", level);
                break;
            case Product_Type.Chesse:
                GameSetting.CheeseUp = level;
                PlayerPrefs.SetInt("CheeseUp", level);
                break;
            case Product_Type.Lettuce:
                GameSetting.LettuceUp = level;
                PlayerPrefs.SetInt("LettuceUp", level);
                break;
        }
    }
}
