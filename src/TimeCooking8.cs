/// <summary>
/// Cooking clock of the cake shop (scene 5): the cake pans (Vanilla, round) and the canolli pan
/// (Canolli, square) turn ready and then burnt, and the cream glasses fill with cream (Coke, food
/// id 14). CookingClock runs the stages; DragButton8 starts it and reads the
/// MeatCompletel/SucsageComplete/burn flags.
/// </summary>
public class TimeCooking8 : CookingClock<DragButton8>
{
    public enum FoodOption
    {
        Vanilla, Canolli, Coke,
    }
    public FoodOption _foodOption;

    protected override bool IsPan()
    {
        return _foodOption == FoodOption.Vanilla || _foodOption == FoodOption.Canolli;
    }

    protected override bool IsDrink()
    {
        return _foodOption == FoodOption.Coke;
    }

    protected override bool InFirstDayTutorial()
    {
        return TutorialRes8.isTutorial;
    }

    protected override bool IsReady()
    {
        switch (_foodOption)
        {
            case FoodOption.Vanilla:
                return ClickButton.MeatCompletel;
            case FoodOption.Canolli:
                return ClickButton.SucsageComplete;
        }
        return false;
    }

    protected override void SetReady(bool ready)
    {
        switch (_foodOption)
        {
            case FoodOption.Vanilla:
                ClickButton.MeatCompletel = ready;
                break;
            case FoodOption.Canolli:
                ClickButton.SucsageComplete = ready;
                break;
        }
    }

    protected override void Cooked()
    {
        switch (_foodOption)
        {
            case FoodOption.Vanilla:
                PlayFood(FoodManager8.intance.cakeCookSpine[ClickButton.PanCakeID], "done");
                break;
            case FoodOption.Canolli:
                PlayFood(FoodManager8.intance.canolliCookSpine, "done" + CakeShopData.CanolliUp);
                break;
        }
    }

    protected override void Burn()
    {
        switch (_foodOption)
        {
            case FoodOption.Vanilla:
                PlayFood(FoodManager8.intance.cakeCookSpine[ClickButton.PanCakeID], "burn");
                break;
            case FoodOption.Canolli:
                PlayFood(FoodManager8.intance.canolliCookSpine, "burn" + CakeShopData.CanolliUp);
                break;
        }
    }

    protected override void MarkBurnt()
    {
        ClickButton.burn = true;
    }

    protected override void PourDrink()
    {
        GetComponentInParent<DragOrderFood8>().idFood = 14;
        if (img)
        {
            img.sprite = FoodManager8.intance.cream1;
        }
    }
}
