using UnityEngine;

/// <summary>
/// Drives the cake-shop tutorial on its first level (16): one Tutorial panel per step. DragButton8
/// moves it from the pan (0) through cooking (1), the dish (2) and the icing (4) to the serve that
/// DragOrderFood8 reports (5); the canolli pan then shows step 12, and putting the canolli on a
/// dish ends it (FinishTutorialDay1). While CurrentStep is above 4, GameManage sends no new
/// customer.
/// </summary>
public class TutorialRes8 : TutorialStepPanels<TutorialRes8>
{
    public const string KeyDay1 = "TutorialCakeShopDay1";
    public static int CurrentStep;

    // Unlike the other tutorials, the first one enabled stays the instance.
    protected override void OnEnable()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    private void Start()
    {
        StartOnLevel(16, KeyDay1);
    }

    /// <summary>
    /// Stores the step and shows its panel; a step without a panel only changes CurrentStep.
    /// </summary>
    public override void SetStep(int step)
    {
        CurrentStep = step;
        base.SetStep(step);
    }

    /// <summary>
    /// Ends the day-one tutorial and records it, so it is not offered again.
    /// </summary>
    public void FinishTutorialDay1()
    {
        FinishTutorial(KeyDay1);
    }
}
