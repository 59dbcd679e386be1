using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cooking clock of the pizza restaurant (scene 15): the ovens (Oven, square pans) bake the pizza
/// the table put in (ready: the oven's order slot takes the pizza's food id from PizzaCook, then
/// burnt), the soda glasses pour a soda (food id 13) and the fryer fries chicken (Machine), which a
/// tap on the fryer moves into a free side-dish slot (food id 14). CookingClock runs the stages;
/// DragButton6 starts it and reads the SucsageComplete/burn flags.
/// </summary>
public class TimeCooking6 : CookingClock<DragButton6>
{
    public enum FoodOption
    {
        Oven, Coke, Machine,
    }
    public FoodOption _foodOption;

    /// <summary>
    /// A new chicken stage clears the fryer's ready flag.
    /// </summary>
    protected override void StageStarted()
    {
        if (_foodOption == FoodOption.Machine)
        {
            DragButton6 fryer = FindFryer();
            if (fryer)
            {
                fryer.burn = false;
            }
        }
    }

    protected override bool IsPan()
    {
        return _foodOption == FoodOption.Oven;
    }

    protected override bool IsDrink()
    {
        return _foodOption == FoodOption.Coke;
    }

    protected override bool InFirstDayTutorial()
    {
        return TutorialRes6.isTutorial;
    }

    protected override bool IsReady()
    {
        return IsPan() && ClickButton.SucsageComplete;
    }

    protected override void SetReady(bool ready)
    {
        if (IsPan())
        {
            ClickButton.SucsageComplete = ready;
        }
    }

    protected override void Cooked()
    {
        if (IsPan())
        {
            PizzaCook pizza = Manage.Sausage[ClickButton.PanSucsageID].GetComponent<PizzaCook>();
            pizza.Pizza.sprite = FoodManager6.instance._pizzaDone;
            Manage.Square_Pan[ClickButton.PanSucsageID].GetComponent<DragOrderFood6>().idFood = pizza.SetIdFood();
        }
    }

    protected override void Burn()
    {
        if (IsPan())
        {
            Image oven = Manage.Sausage[ClickButton.PanSucsageID];
            oven.GetComponent<PizzaCook>().Pizza.sprite = FoodManager6.instance._pizzaBurn;
            Manage.Square_Pan[ClickButton.PanSucsageID].GetComponent<DragOrderFood6>().idFood = 0;
            // The cooking smoke gives way to burn smoke, which DragButton6 removes with the
            // pizza.
            Transform smoke = oven.transform.Find("cookingSmoke(Clone)");
            if (smoke)
            {
                Destroy(smoke.gameObject);
            }
            GameObject burnSmoke = Instantiate(Resources.Load("burnSmoke")) as GameObject;
            if (burnSmoke)
            {
                burnSmoke.transform.SetParent(oven.transform);
                burnSmoke.transform.localPosition = Vector3.zero;
                burnSmoke.transform.localScale = Vector3.one;
            }
        }
    }

    protected override void MarkBurnt()
    {
        ClickButton.burn = true;
    }

    protected override void PourDrink()
    {
        GetComponentInParent<DragOrderFood6>().idFood = 13;
        if (img)
        {
            img.sprite = FoodManager6.instance._soda;
        }
    }

    /// <summary>
    /// The chicken waits in the fryer until a tap; the free side-dish slots get its id now.
    /// </summary>
    protected override void FinishMachine()
    {
        for (int i = 0; i < Manage.Fried.Length; i++)
        {
            if (Manage.List_Fried["Fried" + i] == 0)
            {
                Manage.Fried[i].GetComponent<DragOrderFood6>().idFood = 14;
            }
        }
        DragButton6 fryer = FindFryer();
        if (fryer)
        {
            fryer.burn = true;
        }
        Transform smoke = transform.parent.Find("Machine/cookingSmoke");
        if (smoke)
        {
            smoke.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The chicken fryer station, whose ready flag (burn) lets a tap take the chicken out.
    /// </summary>
    private DragButton6 FindFryer()
    {
        DragButton6[] stations = FindObjectsOfType<DragButton6>();
        for (int i = 0; i < stations.Length; i++)
        {
            if (stations[i].FoodID == DragButton6.Function.ChickenMachine)
            {
                return stations[i];
            }
        }
        return null;
    }
}
