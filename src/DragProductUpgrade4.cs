using UnityEngine;

/// <summary>
/// One item card of the sushi upgrade screen (scene 14). idProduct is the item's row in
/// UpgradeSushi and the id DragButton4 prices it by: 1 rice cooker, 2 plates, 3 rice, 4 seaweed,
/// 5 tuna, 6 salmon, 7 avocado, 8 wasabi, 9 ginger, 10 soup machine, 11 soup, 12 onion, 13 tea
/// machine (number of cups), 14 tea. Levels run 1-3 and are saved under the GameSetting field's
/// name (the plates under DishSushiUp, the key the map reads). There is no separate popup: a tap
/// buys the next level.
/// </summary>
public class DragProductUpgrade4 : DragProductUpgradeCard
{
    protected override string TableName
    {
        get { return "UpgradeSushi"; }
    }

    protected override int AnalyticsShop
    {
        get { return 3; }
    }

    protected override DragProductUpgradeCard[] Cards
    {
        get { return UpgradeManage.intance.productUpgrade4; }
    }

    protected override int GetLevel()
    {
        switch (idProduct)
        {
            case 1:
                GameSetting.PanSushiUp = PlayerPrefsX.GetInt("PanSushiUp", 1);
                return GameSetting.PanSushiUp;
            case 2:
                GameSetting.Dish_Bugger_Num = PlayerPrefsX.GetInt("DishSushiUp", 1);
                return GameSetting.Dish_Bugger_Num;
            case 3:
                GameSetting.RiceUp = PlayerPrefsX.GetInt("RiceUp", 1);
                return GameSetting.RiceUp;
            case 4:
                GameSetting.SeaweedUp = PlayerPrefsX.GetInt("SeaweedUp", 1);
                return GameSetting.SeaweedUp;
            case 5:
                GameSetting.TunaUp = PlayerPrefsX.GetInt("TunaUp", 1);
                return GameSetting.TunaUp;
            case 6:
                GameSetting.SalmonUp = PlayerPrefsX.GetInt("SalmonUp", 1);
                return GameSetting.SalmonUp;
            case 7:
                GameSetting.AvocadoUp = PlayerPrefsX.GetInt("AvocadoUp", 1);
                return GameSetting.AvocadoUp;
            case 8:
                GameSetting.WasabiUp = PlayerPrefsX.GetInt("WasabiUp", 1);
                return GameSetting.WasabiUp;
            case 9:
                GameSetting.GingerUp = PlayerPrefsX.GetInt("GingerUp", 1);
                return GameSetting.GingerUp;
            case 10:
                GameSetting.SoupUp = PlayerPrefsX.GetInt("SoupUp", 1);
                return GameSetting.SoupUp;
            case 11:
                GameSetting.PanSoupUp = PlayerPrefsX.GetInt("PanSoupUp", 1);
                return GameSetting.PanSoupUp;
            case 12:
                GameSetting.OnionUp = PlayerPrefsX.GetInt("OnionUp", 1);
                return GameSetting.OnionUp;
            case 13:
                GameSetting.TeaMachineUp = PlayerPrefsX.GetInt("TeaMachineUp", 1);
                return GameSetting.TeaMachineUp;
            case 14:
                GameSetting.TeaUp = PlayerPrefsX.GetInt("TeaUp", 1);
                return GameSetting.TeaUp;
        }
        return 1;
    }

    protected override void SetLevel(int level)
    {
        switch (idProduct)
        {
            case 1:
                GameSetting.PanSushiUp = level;
                PlayerPrefs.SetInt("PanSushiUp", level);
                break;
            case 2:
                GameSetting.Dish_Bugger_Num = level;
                PlayerPrefs.SetInt("DishSushiUp", level);
                break;
            case 3:
                GameSetting.RiceUp = level;
                PlayerPrefs.SetInt("RiceUp", level);
                break;
            case 4:
                GameSetting.SeaweedUp = level;
                PlayerPrefs.SetInt("SeaweedUp", level);
                break;
            case 5:
                GameSetting.TunaUp = level;
                PlayerPrefs.SetInt("TunaUp", level);
                break;
            case 6:
                GameSetting.SalmonUp = level;
                PlayerPrefs.SetInt("SalmonUp", level);
                break;
            case 7:
                GameSetting.AvocadoUp = level;
                PlayerPrefs.SetInt("AvocadoUp", level);
                break;
            case 8:
                GameSetting.WasabiUp = level;
                PlayerPrefs.SetInt("WasabiUp", level);
                break;
            case 9:
                GameSetting.GingerUp = level;
                PlayerPrefs.SetInt("GingerUp", level);
                break;
            case 10:
                GameSetting.SoupUp = level;
                PlayerPrefs.SetInt("SoupUp", level);
                GameSetting.TimeSoup = valueNext;
                break;
            case 11:
                GameSetting.PanSoupUp = level;
                PlayerPrefs.SetInt("PanSoupUp", level);
                break;
            case 12:
                GameSetting.OnionUp = level;
                PlayerPrefs.SetInt("OnionUp", level);
                break;
            case 13:
                GameSetting.TeaMachineUp = level;
                PlayerPrefs.SetInt("TeaMachineUp", level);
                break;
            case 14:
                GameSetting.TeaUp = level;
                PlayerPrefs.SetInt("TeaUp", level);
                break;
        }
    }
}
