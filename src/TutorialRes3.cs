/*
 * Runs a step-based tutorial overlay. Start stores this component as the static instance. If a
 * tutorial is due, it sets the static isTutorial flag and shows the matching panel; otherwise it
 * clears the flag and hides itself. Other scripts read isTutorial and CurrentStep and call SetStep
 * to advance. Most steps show exactly one entry of the Tutorial array, while steps 2, 6 and 7
 * change children of a panel already shown. FinishTutorial clears the flag and saves the given
 * key, so HasTutorial reports that tutorial as done from then on.
 */
using UnityEngine;

public class TutorialRes3 : MonoBehaviour
{
    /// <summary>
    /// This is assigned in Start, so callers must not use it before this object's Start has run.
    /// Disabling the object leaves the reference set.
    /// </summary>
    public static TutorialRes3 instance;
    public GameObject[] Tutorial;
    public static int CurrentStep;
    public static bool isTutorial;
    public GameObject handB1;
    [SerializeField] GameObject starAnim;
    private void OnEnable()
    {
        LocalizationText.GetLanguage();
    }
    // Use this for initialization
    void Start()
    {
        
        instance = this;
        // The checks run in priority order, and at most one tutorial starts. The first check uses
        // TutorialController.HasTutorial and level 71, and the rest use this class's HasTutorial
        // with the chosen foods. For example, FoodID1 = 3 with no "TutorialJelly" key opens panel
        // 12.
        if (TutorialController.HasTutorial("TutorialDay1Res3") && GameSetting.Num_Levels == 71)
        {
            TutorialRes3.isTutorial = true;
            SetStep(0);
        }
        else if (GameSetting.FoodID1 == 2 && HasTutorial("TutorialSugar"))
        {
            TutorialRes3.isTutorial = true;
            TutorialRes3.CurrentStep = 11;
            SetStep(11);
        }
        else if (GameSetting.FoodID1 == 3 && HasTutorial("TutorialJelly"))
        {
            TutorialRes3.isTutorial = true;
            TutorialRes3.CurrentStep = 12;
            SetStep(12);
        }
        else if (GameSetting.FoodID1 == 4 && HasTutorial("TutorialSwirl"))
        {
            TutorialRes3.isTutorial = true;
            TutorialRes3.CurrentStep = 13;
            SetStep(13);
        }
        else if (GameSetting.FoodID2 == 1 && HasTutorial("TutorialChocolateDonut"))
        {
            TutorialRes3.isTutorial = true;
            TutorialRes3.CurrentStep = 14;
            SetStep(14);
        }
        else if (GameSetting.FoodID3 == 1 && HasTutorial("TutorialDonutHole"))
        {
            TutorialRes3.isTutorial = true;
            TutorialRes3.CurrentStep = 15;
            SetStep(15);
        }
        else
        {
            // isTutorial is static, so it must be cleared here; otherwise a value set in an
            // earlier scene would persist.
            TutorialRes3.isTutorial = false;
            this.gameObject.SetActive(false);
        }
    }

    public void SetStep(int step)
    {
        // CurrentStep is assigned before the switch, so a step without a case still updates it
        // while changing no panel.
        CurrentStep = step;
        switch (step)
        {
            case 0:
                CurrentStep = 0;
                ActiveTutorial(step);
                break;

            case 1:
                CurrentStep = 1;
                ActiveTutorial(step);
                break;

            case 2:
                CurrentStep = 2;
                // Step 2 keeps panel 1 showing and only reveals its arrow and enables its
                // DragButton2 so the player can drag. Transform.Find returns null for a missing
                // path, and the following access would then throw.
                Tutorial[1].transform.Find("hand/Arrow").gameObject.SetActive(true);
                Tutorial[1].transform.Find("hand").gameObject.GetComponent<DragButton2>().enabled = true;
                break;

            case 3:
                CurrentStep = 3;
                ActiveTutorial(step);
                break;

            case 4:
                CurrentStep = 4;
                ActiveTutorial(step);
                break;

            case 5:
                CurrentStep = 5;
                ActiveTutorial(step);
                break;

            case 6:
                CurrentStep = 6;
                // Steps 6 and 7 swap the bubble text on panel 5 in place. Step 7 also sets
                // SucsageComplete on the hand's DragButton2, the same done flag that TimeCooking2
                // reads from its parent DragButton2.
                Tutorial[5].transform.Find("Image/bubble/Text").gameObject.SetActive(false);
                Tutorial[5].transform.Find("Image/bubble/Text2").gameObject.SetActive(true);
                Tutorial[5].transform.Find("hand/Arrow").gameObject.SetActive(false);
                break;

            case 7:
                CurrentStep = 7;
                Tutorial[5].transform.Find("Image/bubble/Text").gameObject.SetActive(false);
                Tutorial[5].transform.Find("Image/bubble/Text2").gameObject.SetActive(false);
                Tutorial[5].transform.Find("Image/bubble/Text3").gameObject.SetActive(true);
                Tutorial[5].transform.Find("hand").GetComponent<DragButton2>().SucsageComplete = true;
                Tutorial[5].transform.Find("hand/Arrow").gameObject.SetActive(true);
                break;

            case 8:
                CurrentStep = 8;
                ActiveTutorial(step);
                break;

            case 9:
                CurrentStep = 9;
                ActiveTutorial(step);
                break;

            case 10:
                CurrentStep = 10;
                ActiveTutorial(step);
                break;

            case 11:
                CurrentStep = 11;
                ActiveTutorial(step);
                break;

            case 12:
                CurrentStep = 12;
                ActiveTutorial(step);
                break;

            case 13:
                CurrentStep = 13;
                ActiveTutorial(step);
                break;

            case 14:
                CurrentStep = 14;
                ActiveTutorial(step);
                break;

            case 15:
                CurrentStep = 15;
                ActiveTutorial(step);
                break;

            case 16:
                CurrentStep = 16;
                ActiveTutorial(step);
                break;

            case 17:
                CurrentStep = 17;
                ActiveTutorial(step);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Activates the chosen panel, then disables every other one. number must be a valid index into
    /// Tutorial, so reaching step 17 needs at least 18 entries.
    /// </summary>
    public void ActiveTutorial(int number)
    {
        Tutorial[number].SetActive(true);
        for (int i = 0; i < Tutorial.Length; i++)
        {
            if (i != number)
                Tutorial[i].SetActive(false);
        }
    }

    /// <summary>
    /// style is the PlayerPrefs key that marks the tutorial done. The value written is 1, but
    /// HasTutorial only checks whether the key exists.
    /// </summary>
    public void FinishTutorial(string style)
    {
        TutorialRes3.isTutorial = false;
        this.gameObject.SetActive(false);
        PlayerPrefs.SetInt(style, 1);
    }

    /// <summary>
    /// Returns true when the key has never been saved, meaning the tutorial is still due.
    /// </summary>
    public static bool HasTutorial(string style)
    {
        if (!PlayerPrefs.HasKey(style))
            return true;
        return false;
    }
}
