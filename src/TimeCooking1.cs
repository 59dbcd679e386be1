using UnityEngine;

/// <summary>
/// Cooking clock of the Mexican restaurant (scene 7): the burrito pans (Burrito, round) and taco
/// pans (Taco, square) turn ready and then burnt, the soda glasses pour a soda (food id 12) and the
/// guacamole machine fills the free side-dish slots (food id 13). CookingClock runs the stages;
/// DragButton1 starts it and reads the BurritoComplete/TacoCompletel/burn flags.
/// </summary>
public class TimeCooking1 : CookingClock<DragButton1>
{
    public enum FoodOption
    {
        Burrito, Taco, Coke, Machine,
    }
    public FoodOption _foodOption;

    protected override bool IsPan()
    {
        return _foodOption == FoodOption.Burrito || _foodOption == FoodOption.Taco;
    }

    protected override bool IsDrink()
    {
        return _foodOption == FoodOption.Coke;
    }

    protected override bool InFirstDayTutorial()
    {
        return TutorialRes2.isTutorial;
    }

    protected override bool IsReady()
    {
        switch (_foodOption)
        {
            case FoodOption.Burrito:
                return ClickButton.BurritoComplete;
            case FoodOption.Taco:
                return ClickButton.TacoCompletel;
        }
        return false;
    }

    protected override void SetReady(bool ready)
    {
        switch (_foodOption)
        {
            case FoodOption.Burrito:
                ClickButton.BurritoComplete = ready;
                break;
            case FoodOption.Taco:
                ClickButton.TacoCompletel = ready;
                break;
        }
    }

    protected override void Cooked()
    {
        switch (_foodOption)
        {
            case FoodOption.Burrito:
                PlayFood(FoodManage1.instance.ListMeatBurrito[ClickButton.PanMeatID], "Burrito-done" + MexicanData.BurritoUp);
                break;
            case FoodOption.Taco:
                PlayFood(FoodManage1.instance.ListMeatTaco[ClickButton.PanSucsageID], "Taco-done" + MexicanData.MeatTacoUp);
                break;
        }
    }

    protected override void Burn()
    {
        switch (_foodOption)
        {
            case FoodOption.Burrito:
                PlayFood(FoodManage1.instance.ListMeatBurrito[ClickButton.PanMeatID], "Burrito-burn" + MexicanData.BurritoUp);
                break;
            case FoodOption.Taco:
                PlayFood(FoodManage1.instance.ListMeatTaco[ClickButton.PanSucsageID], "Taco-burn" + MexicanData.MeatTacoUp);
                break;
        }
    }

    protected override void MarkBurnt()
    {
        ClickButton.burn = true;
    }

    protected override void PourDrink()
    {
        GetComponentInParent<DragOderFood1>().idFood = 12;
        if (img)
        {
            img.sprite = FoodManage1.instance.imgSoda1;
        }
    }

    /// <summary>
    /// Each machine level fills one more free side-dish slot (state 0) with guacamole.
    /// </summary>
    protected override void FinishMachine()
    {
        for (int i = 0; i < MexicanData.GuacamolMachineUp && i < Manage.Fried.Length; i++)
        {
            if (Manage.List_Fried["Fried" + i] == 0)
            {
                Manage.List_Fried["Fried" + i] = 1;
                Manage.Fried[i].SetActive(true);
                Manage.Fried[i].GetComponent<DragOderFood1>().idFood = 13;
            }
        }
        Manage.StateMachine["Machine"] = 0;
        Transform smoke = transform.parent.Find("Machine/cookingSmoke");
        if (smoke)
        {
            smoke.gameObject.SetActive(false);
        }
    }
}
