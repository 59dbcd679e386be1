using UnityEngine;

/// <summary>
/// The decorate tutorial of the burger restaurant (scene 3 in decorate mode): one Tutorial panel
/// per step. FoodManage starts it at step 0 (or 3 when a bought item is still being built); tapping
/// the left counter goes to 1, buying an item to 3, skipping the build wait to 2 and opening the
/// wait dialog to 4; CountTimeDecorate ends it when the build is done (FinishTutorialDecorate).
/// </summary>
public class TutorialDecorate : MonoBehaviour
{
    public static TutorialDecorate instance;
    public GameObject[] Tutorial;
    public static int CurrentStep;
    public static bool isTutorial;

    /// <summary>
    /// Registered on Awake, so FoodManage can call SetStep right after activating the object.
    /// </summary>
    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        instance = this;
    }

    /// <summary>
    /// Stores the step and shows its panel; a step without a panel only changes CurrentStep.
    /// </summary>
    public void SetStep(int step)
    {
        CurrentStep = step;
        if (Tutorial != null && step >= 0 && step < Tutorial.Length)
        {
            Tutorial[step].SetActive(true);
            for (int i = 0; i < Tutorial.Length; i++)
            {
                if (i != step)
                {
                    Tutorial[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Records "TutorialDecorate" (UIDecorateControl and the daily tasks read it), clears the step
    /// so the decorate spots behave normally again and hides the tutorial.
    /// </summary>
    public void FinishTutorialDecorate()
    {
        isTutorial = false;
        CurrentStep = -1;
        PlayerPrefs.SetInt("TutorialDecorate", 1);
        gameObject.SetActive(false);
    }
}
