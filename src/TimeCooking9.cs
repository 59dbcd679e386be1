/// <summary>
/// Cooking clock of the ice-cream restaurant (scene 19): the waffle pans (Waffle, round) and cookie
/// pans (Cookie, square) turn ready and then burnt, and the drink glasses pour a float (Coke, food
/// id 7; DragOrderFood9 restarts it after each serve). CookingClock runs the stages; DragButton9
/// starts it and reads the MeatCompletel/SucsageComplete/burn flags.
/// </summary>
public class TimeCooking9 : CookingClock<DragButton9>
{
    public enum FoodOption
    {
        Waffle, Cookie, Coke,
    }
    public FoodOption _foodOption;

    protected override bool IsPan()
    {
        return _foodOption == FoodOption.Waffle || _foodOption == FoodOption.Cookie;
    }

    protected override bool IsDrink()
    {
        return _foodOption == FoodOption.Coke;
    }

    protected override bool InFirstDayTutorial()
    {
        return TutorialRes9.isTutorial;
    }

    protected override bool IsReady()
    {
        switch (_foodOption)
        {
            case FoodOption.Waffle:
                return ClickButton.MeatCompletel;
            case FoodOption.Cookie:
                return ClickButton.SucsageComplete;
        }
        return false;
    }

    protected override void SetReady(bool ready)
    {
        switch (_foodOption)
        {
            case FoodOption.Waffle:
                ClickButton.MeatCompletel = ready;
                break;
            case FoodOption.Cookie:
                ClickButton.SucsageComplete = ready;
                break;
        }
    }

    protected override void Cooked()
    {
        switch (_foodOption)
        {
            case FoodOption.Waffle:
                PlayFood(FoodManager9.instance.Pan_Waffle[ClickButton.PanWaffleID], "Done_1");
                break;
            case FoodOption.Cookie:
                PlayFood(FoodManager9.instance.Pan_Cookie[ClickButton.PanCookieID], "C" + CreamData.CookieUp + "-done");
                break;
        }
    }

    protected override void Burn()
    {
        switch (_foodOption)
        {
            case FoodOption.Waffle:
                PlayFood(FoodManager9.instance.Pan_Waffle[ClickButton.PanWaffleID], "Burn_1");
                break;
            case FoodOption.Cookie:
                PlayFood(FoodManager9.instance.Pan_Cookie[ClickButton.PanCookieID], "C" + CreamData.CookieUp + "-burn");
                break;
        }
    }

    protected override void MarkBurnt()
    {
        ClickButton.burn = true;
    }

    protected override void PourDrink()
    {
        GetComponentInParent<DragOrderFood9>().idFood = 7;
        if (img)
        {
            img.sprite = FoodManager9.instance.beer;
        }
    }
}
