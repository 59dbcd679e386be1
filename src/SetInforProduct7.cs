using UnityEngine;

/// <summary>
/// Upgrade popup of the subway (deli) upgrade screen (scene 12), filled by DragProductUpgrade7.
/// Every item goes up to level 3; levels are kept under the keys the subway cards and the map read
/// (SubwayPan, DonutPan7, Bun7Up...).
/// </summary>
public class SetInforProduct7 : SetInfoProductPopup<DragProductUpgrade7, Product_Type7>
{
    protected override int AnalyticsShop => 6;
    protected override DragProductUpgrade7[] Cards => UpgradeManage.intance.productUpgrade7;
    protected override bool IsBuyConvert { get => dragProduct.isBuyConvert; set => dragProduct.isBuyConvert = value; }
    protected override void ShowConvertPopup() => dragProduct.ShowConvertPopup();
    protected override int IdOf(DragProductUpgrade7 card) => card.idProduct;
    protected override void UpdateGrade(DragProductUpgrade7 card) => card.updateGrade();
    protected override void UpdateState(DragProductUpgrade7 card) => card.updateState();

    protected override int GetLevel()
    {
        switch (_typeName)
        {
            case Product_Type7.SubwayPan:
                return GameSetting.Round_Pan_Num;
            case Product_Type7.DonutPan:
                return GameSetting.Square_Pan_Num;
            case Product_Type7.SubwayDish:
                return GameSetting.Dish_Bugger_Num;
            case Product_Type7.DonutDish:
                return GameSetting.Dish_Hotdog_Num;
            case Product_Type7.Bun:
                return GameSetting.Bun7Up;
            case Product_Type7.Donut:
                return GameSetting.Donut7Up;
            case Product_Type7.Salad:
                return GameSetting.Salad7Up;
            case Product_Type7.Meat:
                return GameSetting.Meat7Up;
            case Product_Type7.Cola:
                return GameSetting.Soda7Up;
            case Product_Type7.ColaMachine:
                return GameSetting.MachineSoda7Up;
            case Product_Type7.Cheese:
                return GameSetting.Cheese7Up;
            case Product_Type7.Tomato:
                return GameSetting.Tomato7Up;
            case Product_Type7.SoupMachine:
                return GameSetting.MachineSoup7Up;
            case Product_Type7.Soup:
                return GameSetting.Soup7Up;
        }
        return int.MaxValue;
    }

    protected override void SetLevel(int level)
    {
        switch (_typeName)
        {
            case Product_Type7.SubwayPan:
                GameSetting.Round_Pan_Num = level;
                PlayerPrefs.SetInt("SubwayPan", level);
                break;
            case Product_Type7.DonutPan:
                GameSetting.Square_Pan_Num = level;
                PlayerPrefs.SetInt("DonutPan7", level);
                break;
            case Product_Type7.SubwayDish:
                GameSetting.Dish_Bugger_Num = level;
                PlayerPrefs.SetInt("SubwayDish", level);
                break;
            case Product_Type7.DonutDish:
                GameSetting.Dish_Hotdog_Num = level;
                PlayerPrefs.SetInt("DishDonut7", level);
                break;
            case Product_Type7.Bun:
                GameSetting.Bun7Up = level;
                PlayerPrefs.SetInt("Bun7Up", level);
                break;
            case Product_Type7.Donut:
                GameSetting.Donut7Up = level;
                PlayerPrefs.SetInt("Donut7Up", level);
                break;
            case Product_Type7.Salad:
                GameSetting.Salad7Up = level;
                PlayerPrefs.SetInt("Salad7Up", level);
                break;
            case Product_Type7.Meat:
                GameSetting.Meat7Up = level;
                PlayerPrefs.SetInt("Meat7Up", level);
                break;
            case Product_Type7.Cola:
                GameSetting.Soda7Up = level;
                PlayerPrefs.SetInt("Soda7Up", level);
                break;
            case Product_Type7.ColaMachine:
                GameSetting.MachineSoda7Up = level;
                PlayerPrefs.SetInt("MachineSoda7Up", level);
                break;
            case Product_Type7.Cheese:
                GameSetting.Cheese7Up = level;
                PlayerPrefs.SetInt("Cheese7Up", level);
                break;
            case Product_Type7.Tomato:
                GameSetting.Tomato7Up = level;
                PlayerPrefs.SetInt("Tomato7Up", level);
                break;
            case Product_Type7.SoupMachine:
                GameSetting.MachineSoup7Up = level;
                PlayerPrefs.SetInt("MachineSoup7Up", level);
                break;
            case Product_Type7.Soup:
                GameSetting.Soup7Up = level;
                PlayerPrefs.SetInt("Soup7Up", level);
                break;
        }
    }
}
