using UnityEngine;

/// <summary>
/// Cooking clock of the burger restaurant (scene 3), on a station's clock object: the patty pans
/// (Meat: ready, then burnt after the burn time), the drink glasses (Coke: a drink poured, food id
/// 8) and the fryer (Machine: fries into the free side-dish slots). CookingClock runs the stages;
/// DragButton starts it and reads the MeatCompletel/burn flags, and the first burnt patty opens
/// the burn tutorial.
/// </summary>
public class TimeCooking : CookingClock<DragButton>
{
    public enum FoodOption
    {
        Meat, Coke, Machine,
    }
    public FoodOption _foodOption;

    protected override bool IsPan()
    {
        return _foodOption == FoodOption.Meat;
    }

    protected override bool IsDrink()
    {
        return _foodOption == FoodOption.Coke;
    }

    protected override bool InFirstDayTutorial()
    {
        return TutorialController.isTutorial;
    }

    protected override bool IsReady()
    {
        return IsPan() && ClickButton.MeatCompletel;
    }

    protected override void SetReady(bool ready)
    {
        if (IsPan())
        {
            ClickButton.MeatCompletel = ready;
        }
    }

    protected override void Cooked()
    {
        if (IsPan())
        {
            PlayFood(FoodManage.instance.Meat[ClickButton.PanMeatID], "B" + GameSetting.MeatUp + "_1");
        }
    }

    protected override void Burn()
    {
        if (IsPan())
        {
            PlayFood(FoodManage.instance.Meat[ClickButton.PanMeatID], "B" + GameSetting.MeatUp + "_2");
            ShowBurnTutorial();
        }
    }

    protected override void MarkBurnt()
    {
        ClickButton.burn = true;
    }

    protected override void PourDrink()
    {
        GetComponentInParent<DragOderFood>().idFood = 8;
        if (img)
        {
            img.sprite = FoodManage.instance.imgCoca;
        }
    }

    /// <summary>
    /// Each machine level fills one more free side-dish slot (state 0) with the fries.
    /// </summary>
    protected override void FinishMachine()
    {
        for (int i = 0; i < GameSetting.MachineUp && i < Manage.Fried.Length; i++)
        {
            if (Manage.List_Fried["Fried" + i] == 0)
            {
                Manage.List_Fried["Fried" + i] = 1;
                Manage.Fried[i].SetActive(true);
                Manage.Fried[i].GetComponent<DragOderFood>().idFood = 9;
            }
        }
        Manage.StateMachine["Machine"] = 0;
        Transform smoke = transform.parent.Find("Machine/cookingSmoke");
        if (smoke)
        {
            smoke.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The first burnt patty outside the other tutorials pauses the game and opens the burn
    /// tutorial (Resources "Prefab/Tutorial/TutorialBurn") with a hand on the pan; DragButton
    /// closes it when the patty goes to the bin.
    /// </summary>
    private void ShowBurnTutorial()
    {
        if (PlayerPrefs.HasKey("TutorialBurn") || GameSetting.isTutorial() || GameSetting.isEndlessLv)
        {
            return;
        }
        TutorialBurn.isTutorial = true;
        GameSetting._gameState = GameSetting.GameState.isPause;
        GameObject tutorial = Instantiate(Resources.Load("Prefab/Tutorial/TutorialBurn"), Vector3.one, Quaternion.identity) as GameObject;
        GameObject panel = GameObject.Find("Canvas/Panel");
        if (tutorial && panel)
        {
            tutorial.transform.SetParent(panel.transform);
            tutorial.transform.localScale = Vector3.one;
            tutorial.SetActive(true);
        }
        GameObject hand = Instantiate(Resources.Load("Prefab/Tutorial/handNoel"), Vector3.one, Quaternion.identity) as GameObject;
        if (hand)
        {
            hand.name = "hand";
            hand.transform.SetParent(ClickButton.transform);
            hand.transform.localPosition = new Vector3(0, 20, 0);
            hand.transform.localScale = Vector3.one;
            hand.SetActive(true);
        }
    }
}
