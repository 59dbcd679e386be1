using UnityEngine;

/// <summary>
/// Upgrade popup of the cake-shop upgrade screen (scene 6), filled by DragProductUpgrade8. Every
/// item goes up to level 3; levels are kept through CakeShopData under the keys the cake cards
/// read.
/// </summary>
public class SetInforProduct8 : SetInfoProductPopup<DragProductUpgrade8, Product_Type8>
{
    protected override int AnalyticsShop => 2;
    protected override DragProductUpgrade8[] Cards => UpgradeManage.intance.productUpgrade8;
    protected override bool IsBuyConvert { get => dragProduct.isBuyConvert; set => dragProduct.isBuyConvert = value; }
    protected override void ShowConvertPopup() => dragProduct.ShowConvertPopup();
    protected override int IdOf(DragProductUpgrade8 card) => card.idProduct;
    protected override void UpdateGrade(DragProductUpgrade8 card) => card.updateGrade();
    protected override void UpdateState(DragProductUpgrade8 card) => card.updateState();

    protected override int GetLevel()
    {
        switch (_typeName)
        {
            case Product_Type8.PanCake:
                return GameSetting.Round_Pan_Num;
            case Product_Type8.PanCanolli:
                return GameSetting.Square_Pan_Num;
            case Product_Type8.DishCake:
                return GameSetting.Dish_Bugger_Num;
            case Product_Type8.DishCanolli:
                return GameSetting.Dish_Hotdog_Num;
            case Product_Type8.Cream:
                return CakeShopData.CreamUp;
            case Product_Type8.Vanilla:
                return CakeShopData.VanillaUp;
            case Product_Type8.Canolli:
                return CakeShopData.CanolliUp;
            case Product_Type8.WhiteIcing:
                return CakeShopData.WhiteUp;
            case Product_Type8.PinkIcing:
                return CakeShopData.PinkUp;
            case Product_Type8.Blueburry:
                return CakeShopData.BlueBurryUp;
            case Product_Type8.ChocolateFlake:
                return CakeShopData.ChocolateFlakeUp;
            case Product_Type8.ChocolateIcing:
                return CakeShopData.ChocolateIcingUp;
            case Product_Type8.Strawberry:
                return CakeShopData.StrawBerryUp;
            case Product_Type8.CreamMachine:
                return CakeShopData.CreamMachineUp;
            case Product_Type8.CoffeeMachine:
                return CakeShopData.CanolliMachineUp;
        }
        return int.MaxValue;
    }

    protected override void SetLevel(int level)
    {
        switch (_typeName)
        {
            case Product_Type8.PanCake:
                GameSetting.Round_Pan_Num = level;
                CakeShopData.SetValues("PanVanillaUp", level);
                CakeShopData.TimeVanilla = setNew;
                break;
            case Product_Type8.PanCanolli:
                GameSetting.Square_Pan_Num = level;
                CakeShopData.SetValues("PanCanolli", level);
                CakeShopData.TimeCanolli = setNew;
                break;
            case Product_Type8.DishCake:
                GameSetting.Dish_Bugger_Num = level;
                CakeShopData.SetValues("DishCakeUp", level);
                break;
            case Product_Type8.DishCanolli:
                GameSetting.Dish_Hotdog_Num = level;
                CakeShopData.SetValues("DishCanolliUp", level);
                break;
            case Product_Type8.Cream:
                CakeShopData.CreamUp = level;
                CakeShopData.SetValues("CreamUp", level);
                break;
            case Product_Type8.Vanilla:
                CakeShopData.VanillaUp = level;
                CakeShopData.SetValues("VanillaUp", level);
                break;
            case Product_Type8.Canolli:
                CakeShopData.CanolliUp = level;
                CakeShopData.SetValues("CanolliUp", level);
                break;
            case Product_Type8.WhiteIcing:
                CakeShopData.WhiteUp = level;
                CakeShopData.SetValues("WhiteUp", level);
                break;
            case Product_Type8.PinkIcing:
                CakeShopData.PinkUp = level;
                CakeShopData.SetValues("PinkUp", level);
                break;
            case Product_Type8.Blueburry:
                CakeShopData.BlueBurryUp = level;
                CakeShopData.SetValues("BlueBurryUp", level);
                break;
            case Product_Type8.ChocolateFlake:
                CakeShopData.ChocolateFlakeUp = level;
                CakeShopData.SetValues("ChocolateFlakeUp", level);
                break;
            case Product_Type8.ChocolateIcing:
                CakeShopData.ChocolateIcingUp = level;
                CakeShopData.SetValues("ChocolateIcingUp", level);
                break;
            case Product_Type8.Strawberry:
                CakeShopData.StrawBerryUp = level;
                CakeShopData.SetValues("StrawBerryUp", level);
                break;
            case Product_Type8.CreamMachine:
                CakeShopData.CreamMachineUp = level;
                CakeShopData.SetValues("CreamMachineUp", level);
                break;
            case Product_Type8.CoffeeMachine:
                CakeShopData.CanolliMachineUp = level;
                CakeShopData.SetValues("CanolliMachineUp", level);
                break;
        }
    }
}
