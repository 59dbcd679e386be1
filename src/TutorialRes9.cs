using UnityEngine;

/// <summary>
/// Drives the ice-cream tutorial on its first level (221): one Tutorial panel per step. DragButton9
/// moves it from the waffle pan (0) to cooking (1), the dish (2) and the cream (3); DragOrderFood9
/// reports the serve (4), which ends the tutorial and records "CreamDay1" (the key the cloud
/// restore sets for players past level 221).
/// </summary>
public class TutorialRes9 : TutorialStepPanels<TutorialRes9>
{
    public const string KeyDay1 = "CreamDay1";

    private void Start()
    {
        StartOnLevel(221, KeyDay1);
    }

    /// <summary>
    /// Shows the step's panel. Step 4 (the first serve) finishes the tutorial.
    /// </summary>
    public override void SetStep(int step)
    {
        if (step == 4)
        {
            FinishTutorial(KeyDay1);
            return;
        }
        base.SetStep(step);
    }
}
