/// <summary>
/// Cooking clock of the sushi restaurant (scene 13): the rice cooker (Rice), the soup pot
/// (Machine) and the tea cups (Coke). Each has one stage, run by CookingClock; at its end the
/// matching animation script finishes the food: CookRice puts the rice on the table, CookSoup
/// fills the free soup bowls (food id 33) and CookTea pours the cup (food id 35). Without such a
/// script the station's flags are set directly.
/// </summary>
public class TimeCooking4 : CookingClock<DragButton4>
{
    public enum FoodOption
    {
        Rice, Machine, Coke,
    }
    public FoodOption _foodOption;

    /// <summary>
    /// End of the stage: the animation script finishes the food, else the flags are set here.
    /// </summary>
    protected override void FinishStage()
    {
        switch (_foodOption)
        {
            case FoodOption.Rice:
                DragButton4 cooker = FindStation(DragButton4.Function.PanSushi);
                CookRice cookRice = cooker != null && cooker.skeletonAnim != null ? cooker.skeletonAnim.GetComponent<CookRice>() : null;
                if (cookRice)
                {
                    cookRice.DoneCookRice();
                }
                else if (ClickButton)
                {
                    ClickButton.RiceCompletel = true;
                }
                break;
            case FoodOption.Machine:
                DragButton4 pot = FindStation(DragButton4.Function.PanSoup);
                CookSoup cookSoup = pot != null && pot.skeletonAnim != null ? pot.skeletonAnim.GetComponent<CookSoup>() : null;
                if (cookSoup)
                {
                    cookSoup.DoneCookSoup();
                }
                else
                {
                    for (int i = 0; i < GameSetting.PanSoupUp && i < Manage.Fried.Length; i++)
                    {
                        if (Manage.List_Fried["Fried" + i] == 0)
                        {
                            Manage.List_Fried["Fried" + i] = 1;
                            Manage.Fried[i].SetActive(true);
                            Manage.Fried[i].GetComponent<DragOderFood4>().idFood = 33;
                        }
                    }
                    Manage.StateMachine["Machine"] = 0;
                }
                break;
            case FoodOption.Coke:
                DragOderFood4 cup = GetComponentInParent<DragOderFood4>();
                CookTea cookTea = null;
                CookTea[] teas = FindObjectsOfType<CookTea>(true);
                for (int i = 0; i < teas.Length; i++)
                {
                    if (teas[i].GetComponentInParent<DragOderFood4>() == cup)
                    {
                        cookTea = teas[i];
                        break;
                    }
                }
                if (cookTea)
                {
                    cookTea.DoneCookTea();
                }
                else if (cup)
                {
                    cup.idFood = 35;
                    SoundManager.instance.Sound_dinkDone();
                }
                break;
        }
    }

    /// <summary>
    /// The first live station of the given kind (the rice cooker or the soup pot).
    /// </summary>
    private DragButton4 FindStation(DragButton4.Function kind)
    {
        DragButton4[] stations = FindObjectsOfType<DragButton4>();
        for (int i = 0; i < stations.Length; i++)
        {
            if (stations[i].FoodID == kind && stations[i].transform.name != "hand")
            {
                return stations[i];
            }
        }
        return null;
    }
}
