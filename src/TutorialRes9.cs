using UnityEngine;

/// <summary>
/// Drives the ice-cream tutorial on its first level (221): one Tutorial panel per step. DragButton9
/// moves it from the waffle pan (0) to cooking (1), the dish (2) and the cream (3); DragOrderFood9
/// reports the serve (4), which ends the tutorial and records "CreamDay1" (the key the cloud
/// restore sets for players past level 221).
/// </summary>
public class TutorialRes9 : MonoBehaviour
{
    public const string KeyDay1 = "CreamDay1";
    public static TutorialRes9 instance;
    public GameObject[] Tutorial;
    public static bool isTutorial;

    private void OnEnable()
    {
        instance = this;
    }

    private void Start()
    {
        if (HasTutorial(KeyDay1) && GameSetting.Num_Levels == 221)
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
    /// Shows the step's panel. Step 4 (the first serve) finishes the tutorial.
    /// </summary>
    public void SetStep(int step)
    {
        if (step == 4)
        {
            FinishTutorial(KeyDay1);
            return;
        }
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

    public void FinishTutorial(string style)
    {
        isTutorial = false;
        gameObject.SetActive(false);
        PlayerPrefs.SetInt(style, 1);
    }

    public static bool HasTutorial(string style)
    {
        return !PlayerPrefs.HasKey(style);
    }
}
