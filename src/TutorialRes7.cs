/*
 * Drives a step-based tutorial overlay for this restaurant scene, keeping progress in static
 * fields that other scripts read, such as CurrentStep and isTutorial. Start picks the first lesson
 * whose saved key is missing and whose level or food condition holds, and otherwise hides itself.
 * SetStep records the step and shows the matching Tutorial object, and the Finish methods clear
 * isTutorial and write the key so the lesson is not offered again.
 */
using UnityEngine;

public class TutorialRes7 : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to be enabled; nothing here clears it.
    /// </summary>
    public static TutorialRes7 instance;
    public GameObject[] Tutorial;
    public static int CurrentStep;
    public static bool isTutorial;
    public GameObject handB3;
    public GameObject handB10;
    protected GameManage _manage;
    protected GameManage Manage
    {
        get
        {
            if (_manage == null)
            {
                _manage = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManage>();
            }
            return _manage;
        }
    }
    private void OnEnable()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    private void Start()
    {
        // The checks run in a fixed order, so only the first applicable lesson starts. For
        // example, the soup lesson runs only when none of the four earlier ones qualifies.
        if(HasTutorial("TutorialSubwayDay1") && GameSetting.Num_Levels == 101)
        {
            isTutorial = true;
            SetStep(0);
        }
        else if (GameSetting.FoodID2 == 1 && HasTutorial("TutorialDonut7"))
        {
            isTutorial = true;
            CurrentStep = 5;
            SetStep(5);
        }
        else if (GameSetting.FoodID1 == 3 && HasTutorial("TutorialCheese7"))
        {
            isTutorial = true;
            CurrentStep = 6;
            SetStep(6);
        }
        else if (GameSetting.FoodID1 == 4 && HasTutorial("TutorialTomato7"))
        {
            isTutorial = true;
            CurrentStep = 7;
            SetStep(7);

        }
        else if (GameSetting.FoodID3 == 1 && HasTutorial("TutorialSoup7"))
        {
            isTutorial = true;
            CurrentStep = 8;
            SetStep(9);
        }
        else
        {
            isTutorial = false;
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Steps 0–10 each show Tutorial[step]. Steps 3 and 10 also point the hand's DragButton7 sw[0]
    /// at the ImageSW on the second child of the first burger dish, and any other value only
    /// changes CurrentStep.
    /// </summary>
    public void SetStep(int step)
    {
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
                handB3.GetComponent<DragButton7>().sw[0] = Manage.ListDish_Bugger[0].transform.GetChild(1).GetComponent<ImageSW>();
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
                handB10.GetComponent<DragButton7>().sw[0] = Manage.ListDish_Bugger[0].transform.GetChild(1).GetComponent<ImageSW>();
                break;
        }
    }
    /// <summary>
    /// number must be a valid index into Tutorial. The chosen object is activated first, then every
    /// other one is switched off.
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
    /// Marks both TutorialSalad7 and TutorialSubwayDay1 as done.
    /// </summary>
    public void FinishTutorialDay1()
    {
        isTutorial = false;
        this.gameObject.SetActive(false);
        PlayerPrefs.SetInt("TutorialSalad7", 1);
        PlayerPrefs.SetInt("TutorialSubwayDay1", 1);
    }
    public void FinishTutorial(string style)
    {
        isTutorial = false;
        this.gameObject.SetActive(false);
        PlayerPrefs.SetInt(style, 1);
    }
    public void ClickCoin()
    {
    }

    /// <summary>
    /// A lesson counts as pending while its key is absent. The stored value is never read, so any
    /// value marks it finished.
    /// </summary>
    public static bool HasTutorial(string style)
    {
        if (!PlayerPrefs.HasKey(style))
        {
            return true;
        }
        else return false;
    }
}
