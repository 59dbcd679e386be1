using UnityEngine;

/// <summary>
/// Cooking clock of the seafood restaurant (scene 17): fish pans (Fish, round) and lobster pans
/// (Shrimp, square) turn ready and then burnt, the drink glasses pour a cola (food id 9) and the
/// soup machine makes soup (Machine), which a tap on the machine pours into a free side-dish slot
/// (food id 10). CookingClock runs the stages; DragButton5 starts it and reads the
/// MeatCompletel/SucsageComplete/burn flags.
/// </summary>
public class TimeCooking5 : CookingClock<DragButton5>
{
    public enum FoodOption
    {
        Fish, Shrimp, Coke, Machine,
    }
    public FoodOption _foodOption;

    /// <summary>
    /// A new soup stage clears the machine's ready flag.
    /// </summary>
    protected override void StageStarted()
    {
        if (_foodOption == FoodOption.Machine)
        {
            DragButton5 machine = FindMachine();
            if (machine)
            {
                machine.burn = false;
            }
        }
    }

    protected override bool IsPan()
    {
        return _foodOption == FoodOption.Fish || _foodOption == FoodOption.Shrimp;
    }

    protected override bool IsDrink()
    {
        return _foodOption == FoodOption.Coke;
    }

    protected override bool InFirstDayTutorial()
    {
        return TutorialRestaurant1.isTutorial;
    }

    protected override bool IsReady()
    {
        switch (_foodOption)
        {
            case FoodOption.Fish:
                return ClickButton.MeatCompletel;
            case FoodOption.Shrimp:
                return ClickButton.SucsageComplete;
        }
        return false;
    }

    protected override void SetReady(bool ready)
    {
        switch (_foodOption)
        {
            case FoodOption.Fish:
                ClickButton.MeatCompletel = ready;
                break;
            case FoodOption.Shrimp:
                ClickButton.SucsageComplete = ready;
                break;
        }
    }

    protected override void Cooked()
    {
        switch (_foodOption)
        {
            case FoodOption.Fish:
                PlayFood(FoodManager5.instance.SpineFishCook[ClickButton.PanMeatID], "Fish" + GameSetting.FishUp + "-done");
                if (TutorialRestaurant1.isTutorial && TutorialRestaurant1.CurrentStep == 2)
                {
                    TutorialRestaurant1.instance.SetStep(3);
                }
                break;
            case FoodOption.Shrimp:
                PlayFood(FoodManager5.instance.SpineLobsterCook[ClickButton.PanSucsageID], "lobter" + GameSetting.ShrimpUp + "-done");
                break;
        }
    }

    protected override void Burn()
    {
        switch (_foodOption)
        {
            case FoodOption.Fish:
                FoodManager5.instance.SpineFishCook[ClickButton.PanMeatID].gameObject.SetActive(false);
                ShowBurnt("Grill");
                break;
            case FoodOption.Shrimp:
                FoodManager5.instance.SpineLobsterCook[ClickButton.PanSucsageID].gameObject.SetActive(false);
                ShowBurnt("Omar");
                break;
        }
    }

    protected override void MarkBurnt()
    {
        ClickButton.burn = true;
    }

    protected override void PourDrink()
    {
        GetComponentInParent<DragOrderFood5>().idFood = 9;
        if (img)
        {
            img.sprite = FoodManager5.instance.soda1;
        }
    }

    /// <summary>
    /// The soup waits in the machine; DragButton5 pours it into the first free side-dish slot on
    /// the next tap of the machine (state 1 and the ready flag), so the free slots get the soup id
    /// now.
    /// </summary>
    protected override void FinishMachine()
    {
        for (int i = 0; i < Manage.Fried.Length; i++)
        {
            if (Manage.List_Fried["Fried" + i] == 0)
            {
                Manage.Fried[i].GetComponent<DragOrderFood5>().idFood = 10;
            }
        }
        DragButton5 machine = FindMachine();
        if (machine)
        {
            machine.burn = true;
        }
        FoodManager5.instance.SetStateSoupDone();
    }

    /// <summary>
    /// Shows the burnt food object under the pan (the one DragButton5 hides when it goes to the
    /// bin).
    /// </summary>
    private void ShowBurnt(string childName)
    {
        Transform burnt = ClickButton.transform.Find(childName);
        if (burnt)
        {
            burnt.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The soup machine station, whose ready flag (burn) lets a tap pour the soup.
    /// </summary>
    private DragButton5 FindMachine()
    {
        DragButton5[] stations = FindObjectsOfType<DragButton5>();
        for (int i = 0; i < stations.Length; i++)
        {
            if (stations[i].FoodID == DragButton5.Function.Machine)
            {
                return stations[i];
            }
        }
        return null;
    }
}
