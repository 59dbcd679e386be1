using UnityEngine;

/// <summary>
/// Drives the seafood-restaurant tutorial on its first level (191), one Tutorial panel per step:
/// tap the fish (0), the fish cooks (2) and is done (3), it goes on a dish (4) and is served (6,
/// which lets the second customer in); the second customer's order moves it to the drink (7), the
/// drink is poured (8) and ready (9), and serving it finishes the tutorial
/// ("TutorialSeafoodDay1"). GameManage holds new customers back until the expected step.
/// </summary>
public class TutorialRestaurant1 : TutorialStepPanels<TutorialRestaurant1>
{
    public const string KeyDay1 = "TutorialSeafoodDay1";
    public static int CurrentStep;

    private void Start()
    {
        StartOnLevel(191, KeyDay1);
    }

    /// <summary>
    /// Stores the step and shows its panel; a step without a panel only changes CurrentStep.
    /// </summary>
    public override void SetStep(int step)
    {
        CurrentStep = step;
        base.SetStep(step);
    }
}
