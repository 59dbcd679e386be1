using UnityEngine;

/// <summary>
/// Drives the cake-shop tutorial on its first level (16): one Tutorial panel per step. DragButton8
/// moves it from the pan (0) through cooking (1), the dish (2) and the icing (4) to the serve that
/// DragOrderFood8 reports (5); the canolli pan then shows step 12, and putting the canolli on a
/// dish ends it (FinishTutorialDay1). While CurrentStep is above 4, GameManage sends no new
/// customer.
/// </summary>
public class TutorialRes8 : MonoBehaviour
{
    public const string KeyDay1 = "TutorialCakeShopDay1";
    public static TutorialRes8 instance;
    public GameObject[] Tutorial;
    public static int CurrentStep;
    public static bool isTutorial;

    private void OnEnable()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    private void Start()
    {
        if (HasTutorial(KeyDay1) && GameSetting.Num_Levels == 16)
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
    /// Ends the day-one tutorial and records it, so it is not offered again.
    /// </summary>
    public void FinishTutorialDay1()
    {
        isTutorial = false;
        gameObject.SetActive(false);
        PlayerPrefs.SetInt(KeyDay1, 1);
    }

    public static bool HasTutorial(string style)
    {
        return !PlayerPrefs.HasKey(style);
    }
}
