using UnityEngine;

/// <summary>
/// Upgrade popup of the seafood upgrade screen (scene 18), filled by DragProductUpgrade5. Every
/// item goes up to level 3; levels are kept under the keys the seafood cards read (FishPan,
/// FishUp...).
/// </summary>
public class SetInforProduct5 : SetInfoProductPopup<DragProductUpgrade5, Product_Type5>
{
    protected override int AnalyticsShop => 8;
    protected override DragProductUpgrade5[] Cards => UpgradeManage.intance.productUpgrade5;
    protected override bool IsBuyConvert { get => dragProduct.isBuyConvert; set => dragProduct.isBuyConvert = value; }
    protected override void ShowConvertPopup() => dragProduct.ShowConvertPopup();
    protected override int IdOf(DragProductUpgrade5 card) => card.idProduct;
    protected override void UpdateGrade(DragProductUpgrade5 card) => card.updateGrade();
    protected override void UpdateState(DragProductUpgrade5 card) => card.updateState();

    protected override int GetLevel()
    {
        switch (_typeName)
        {
            case Product_Type5.FishPan:
                return GameSetting.Round_Pan_Num;
            case Product_Type5.ShrimpPan:
                return GameSetting.Square_Pan_Num;
            case Product_Type5.FishPlate:
                return GameSetting.Dish_Bugger_Num;
            case Product_Type5.ShrimpPlate:
                return GameSetting.Dish_Hotdog_Num;
            case Product_Type5.Fish:
                return GameSetting.FishUp;
            case Product_Type5.Shrimp:
                return GameSetting.ShrimpUp;
            case Product_Type5.Salad:
                return GameSetting.SaladsUp;
            case Product_Type5.Mazine:
                return GameSetting.MazineUp;
            case Product_Type5.Cola:
                return GameSetting.Soda3Up;
            case Product_Type5.ColaMachine:
                return GameSetting.CokeMachineUp;
            case Product_Type5.Lemon:
                return GameSetting.LemondUp;
            case Product_Type5.Lettuce:
                return GameSetting.Lettuce2Up;
            case Product_Type5.SoupMachine:
                return GameSetting.SoupMachineUp;
            case Product_Type5.Soup:
                return GameSetting.SoupUp2;
        }
        return int.MaxValue;
    }

    protected override void SetLevel(int level)
    {
        switch (_typeName)
        {
            case Product_Type5.FishPan:
                GameSetting.Round_Pan_Num = level;
                PlayerPrefs.SetInt("FishPan", level);
                GameSetting.TimeFish = setNew;
                break;
            case Product_Type5.ShrimpPan:
                GameSetting.Square_Pan_Num = level;
                PlayerPrefs.SetInt("ShrimpPan", level);
                GameSetting.TimeShrimp = setNew;
                break;
            case Product_Type5.FishPlate:
                GameSetting.Dish_Bugger_Num = level;
                PlayerPrefs.SetInt("FishPlate", level);
                break;
            case Product_Type5.ShrimpPlate:
                GameSetting.Dish_Hotdog_Num = level;
                PlayerPrefs.SetInt("ShrimpPlate", level);
                break;
            case Product_Type5.Fish:
                GameSetting.FishUp = level;
                PlayerPrefs.SetInt("FishUp", level);
                break;
            case Product_Type5.Shrimp:
                GameSetting.ShrimpUp = level;
                PlayerPrefs.SetInt("ShrimpUp", level);
                break;
            case Product_Type5.Salad:
                GameSetting.SaladsUp = level;
                PlayerPrefs.SetInt("SaladsUp", level);
                break;
            case Product_Type5.Mazine:
                GameSetting.MazineUp = level;
                PlayerPrefs.SetInt("MazineUp", level);
                break;
            case Product_Type5.Cola:
                GameSetting.Soda3Up = level;
                PlayerPrefs.SetInt("Soda3Up", level);
                break;
            case Product_Type5.ColaMachine:
                GameSetting.CokeMachineUp = level;
                PlayerPrefs.SetInt("CokeMachineUp", level);
                break;
            case Product_Type5.Lemon:
                GameSetting.LemondUp = level;
                PlayerPrefs.SetInt("LemondUp", level);
                break;
            case Product_Type5.Lettuce:
                GameSetting.Lettuce2Up = level;
                PlayerPrefs.SetInt("Lettuce2Up", level);
                break;
            case Product_Type5.SoupMachine:
                GameSetting.SoupMachineUp = level;
                PlayerPrefs.SetInt("SoupMachineUp", level);
                GameSetting.TimeSoup2 = setNew;
                break;
            case Product_Type5.Soup:
                GameSetting.SoupUp2 = level;
                PlayerPrefs.SetInt("SoupUp2", level);
                break;
        }
    }
}
