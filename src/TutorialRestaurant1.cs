using UnityEngine;

/// <summary>
/// Drives the seafood-restaurant tutorial on its first level (191), one Tutorial panel per step:
/// tap the fish (0), the fish cooks (2) and is done (3), it goes on a dish (4) and is served (6,
/// which lets the second customer in); the second customer's order moves it to the drink (7), the
/// drink is poured (8) and ready (9), and serving it finishes the tutorial
/// ("TutorialSeafoodDay1"). GameManage holds new customers back until the expected step.
/// </summary>
public class TutorialRestaurant1 : MonoBehaviour
{
    public const string KeyDay1 = "TutorialSeafoodDay1";
    public static TutorialRestaurant1 instance;
    public GameObject[] Tutorial;
    public static int CurrentStep;
    public static bool isTutorial;

    private void OnEnable()
    {
        instance = this;
    }

    private void Start()
    {
        if (HasTutorial(KeyDay1) && GameSetting.Num_Levels == 191)
        {
            isTutorial = true;
            SetStep(0);
        }
        else
        {
            isTutorial = false;
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Stores the step and shows its panel; a step without a panel only changes CurrentStep.
    /// </summary>
    public void SetStep(int step)
    {
        CurrentStep = step;
        if (Tutorial != null && step >= 0 && step < Tutorial.Length)
        {
            ActiveTutorial(step);
        }
    }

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
    /// Saving the key makes HasTutorial false for this style from then on.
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
