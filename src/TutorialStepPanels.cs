using UnityEngine;

/// <summary>
/// What the restaurants' step tutorials share (TutorialRestaurant1, TutorialRes4, 8 and 9): one
/// Tutorial panel per step, shown by SetStep, and a PlayerPrefs key per finished tutorial. TSelf
/// gives each tutorial its own instance and isTutorial.
/// </summary>
public abstract class TutorialStepPanels<TSelf> : MonoBehaviour where TSelf : TutorialStepPanels<TSelf>
{
    public static TSelf instance;
    public GameObject[] Tutorial;
    public static bool isTutorial;

    protected virtual void OnEnable()
    {
        instance = (TSelf)this;
    }

    /// <summary>
    /// Starts at step 0 on the tutorial's first level while its key is unsaved; otherwise the
    /// tutorial stays off and hides.
    /// </summary>
    protected void StartOnLevel(int level, string key)
    {
        if (HasTutorial(key) && GameSetting.Num_Levels == level)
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
    /// Shows the step's panel; a step without a panel leaves the panels as they are.
    /// </summary>
    public virtual void SetStep(int step)
    {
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
