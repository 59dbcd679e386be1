using UnityEngine;

/// <summary>
/// Drives the sushi-restaurant tutorials (levels 131-160) by showing one Tutorial panel per step;
/// the static instance and flags let DragButton4, ItemFood, CookRice and DragOderFood4 advance or
/// query it. Day one (level 131) runs steps 0-8 and ends when the first sushi is served
/// (FinishTutorial("TutorialDay1Res4")); day two (level 132) teaches the double-tap discard at
/// steps 9-10; the seaweed and onion tutorials start at steps 11 and 12.
/// </summary>
public class TutorialRes4 : MonoBehaviour
{
    public static TutorialRes4 instance;
    public GameObject[] Tutorial;
    public static int CurrentStep;
    public static bool isTutorial;

    private void OnEnable()
    {
        instance = this;
    }

    private void Start()
    {
        // Only the first matching branch runs, so a level that qualifies for several tutorials
        // starts with the earliest one listed here.
        if (HasTutorial("TutorialDay1Res4") && GameSetting.Num_Levels == 131)
        {
            isTutorial = true;
            SetStep(0);
        }
        else if (HasTutorial("TutorialDay2Res4") && GameSetting.Num_Levels == 132)
        {
            isTutorial = true;
            SetStep(9);
        }
        else if (GameSetting.FoodID1 == 5 && HasTutorial("TutorialSeaweed"))
        {
            isTutorial = true;
            SetStep(11);
        }
        else if (GameSetting.FoodID2 == 2 && HasTutorial("TutorialOnion"))
        {
            isTutorial = true;
            SetStep(12);
        }
        else
        {
            isTutorial = false;
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Stores the step and shows its panel. A step without a panel only changes CurrentStep, so
    /// the previous panel stays visible. The seaweed and onion panels are closed by their own
    /// button (FinishTutorial with their key).
    /// </summary>
    public void SetStep(int step)
    {
        CurrentStep = step;
        // Step 10 follows the double tap that day two teaches, which ends that tutorial.
        if (step == 10)
        {
            FinishTutorial("TutorialDay2Res4");
            return;
        }
        if (Tutorial != null && step >= 0 && step < Tutorial.Length)
        {
            ActiveTutorial(step);
        }
    }

    /// <summary>
    /// Shows panel number and hides all the others.
    /// </summary>
    public void ActiveTutorial(int number)
    {
        Tutorial[number].SetActive(true);
        for (int i = 0; i < Tutorial.Length; i++)
        {
            if (i != number)
            {
                Tutorial[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Saving the key makes HasTutorial false for this style from then on, so it never runs again.
    /// </summary>
    public void FinishTutorial(string style)
    {
        isTutorial = false;
        gameObject.SetActive(false);
        PlayerPrefs.SetInt(style, 1);
    }

    /// <summary>
    /// True when the key has never been stored.
    /// </summary>
    public static bool HasTutorial(string style)
    {
        return !PlayerPrefs.HasKey(style);
    }
}
