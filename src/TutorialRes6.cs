/*
 * Shows one tutorial panel at a time in the pizza scene and records finished tutorials in
 * PlayerPrefs. Start picks an entry step from the level number, the current food and which
 * PlayerPrefs keys are still absent. SetStep and ActiveTutorial then switch panels. The Finish
 * methods clear isTutorial, hide this object and store the key, so HasTutorial skips that tutorial
 * on later runs. CurrentStep and isTutorial are static, so other scripts can read progress without
 * a reference.
 */
using UnityEngine;
using DG.Tweening;

public class TutorialRes6 : MonoBehaviour
{
    public static TutorialRes6 instance;
    public GameObject[] Tutorial;
    public static int CurrentStep;
    public static bool isTutorial;
    public GameObject handB1;

    void OnEnable()
    {
        // The first enabled instance is kept, and later ones do not replace it.
        if (instance == null)
        {
            instance = this;
        }
    }

    // Use this for initialization
    void Start()
    {
        // The day-one chain starts at step 0 only on level 161. Otherwise FoodID1 values 2 to 5
        // map to steps 8 to 11, so FoodID1 3 with no TutorialPeppers key opens panel 9.
        if (HasTutorial("TutorialPizzaDay1") && GameSetting.Num_Levels == 161)
        {
            isTutorial = true;
            SetStep(0);
        }
        else
        {
            if (GameSetting.FoodID1 == 2 && HasTutorial("TutorialMozarella"))
            {
                isTutorial = true;
                CurrentStep = 8;
                SetStep(CurrentStep);
            }
            else
            {
                if (GameSetting.FoodID1 == 3 && HasTutorial("TutorialPeppers"))
                {
                    isTutorial = true;
                    CurrentStep = 9;
                    SetStep(CurrentStep);
                }
                else
                {
                    if (GameSetting.FoodID1 == 4 && HasTutorial("TutorialMushroom"))
                    {
                        isTutorial = true;
                        CurrentStep = 10;
                        SetStep(CurrentStep);
                    }
                    else
                    {
                        if (GameSetting.FoodID1 == 5 && HasTutorial("TutorialPepperoni"))
                        {
                            isTutorial = true;
                            CurrentStep = 11;
                            SetStep(CurrentStep);
                        }
                        else
                        {
                            // No tutorial applies, so the object is disabled and other scripts see
                            // isTutorial as false.
                            isTutorial = false;
                            gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
    }

    public void SetStep(int step)
    {
        // Steps outside 0 to 11 still update CurrentStep but change no panel.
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
                ActiveTutorial(step);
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
                ActiveTutorial(step);
                break;
            case 7:
                CurrentStep = 7;
                // Entering step 7 also resets the drag hand on handB1 before its panel shows.
                handB1.GetComponent<DragButton6>().ReSetTutorial();
                ActiveTutorial(step);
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
        }
    }
    public void ActiveTutorial(int number)
    {
        // number must be a valid index into Tutorial. Every other entry is turned off, so only
        // this panel stays visible.
        Tutorial[number].SetActive(true);
        for (int i = 0; i < Tutorial.Length; i++)
        {
            if (i != number)
            {
                Tutorial[i].SetActive(false);
            }
        }
    }

    public void FinishTutorialDay1()
    {
        isTutorial = false;
        gameObject.SetActive(false);
        // Finishing day one also marks TutorialChicken as done, so that tutorial is skipped too.
        PlayerPrefs.SetInt("TutorialChicken", 1);
        PlayerPrefs.SetInt("TutorialPizzaDay1", 1);
    }
    public void FinishTutorial(string style)
    {
        isTutorial = false;
        gameObject.SetActive(false);
        // style is the same PlayerPrefs key that HasTutorial checks, such as TutorialMushroom.
        PlayerPrefs.SetInt(style, 1);
    }
    public void ClickCoin()
    {
        
    }
    public static bool HasTutorial(string style)
    {
        // Only the key's presence matters, so any stored value, even 0, counts as finished.
        if (!PlayerPrefs.HasKey(style))
            return true;

        return false;
    }
}
