using UnityEngine;

/// <summary>
/// The world-map tutorial overlay that LoadData instantiates on the map scene. Each Tutorial panel
/// is one hint (0 hearts, 1 and 2 the first level buttons, 4, 6, 9, 20, 22, 28, 36, 41 the later
/// map hints that LoadData, the boosts and the daily screens open); SetStep shows one panel and
/// marks the overlay busy, so LoadData opens no popup over it. A first visit shows step 1 and
/// records "TutorialMap1"; the next visit with a level played shows step 2, which DragSelectLevel
/// finishes ("TutorialMap2").
/// </summary>
public class TutorialMap : MonoBehaviour
{
    public static TutorialMap instance;
    public GameObject[] Tutorial;
    public static int currentStep;
    public static bool isTutorialMap;

    private void Awake()
    {
        instance = this;
        isTutorialMap = false;
        currentStep = -1;
    }

    private void OnEnable()
    {
        instance = this;
    }

    private void Start()
    {
        if (GameSetting.deleteTutorialMap)
        {
            HideAll();
            return;
        }
        if (TutorialController.HasTutorial("TutorialMap1"))
        {
            PlayerPrefs.SetInt("TutorialMap1", 1);
            SetStep(1);
        }
        else if (TutorialController.HasTutorial("TutorialMap2") && PlayerPrefsX.GetInt("Levels", 1) >= 2)
        {
            SetStep(2);
        }
        else if (!isTutorialMap)
        {
            HideAll();
        }
    }

    /// <summary>
    /// Shows panel step and hides the others; a step without a panel only changes currentStep.
    /// </summary>
    public void SetStep(int step)
    {
        if (GameSetting.deleteTutorialMap)
        {
            return;
        }
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        currentStep = step;
        isTutorialMap = true;
        if (Tutorial == null || step < 0 || step >= Tutorial.Length || Tutorial[step] == null)
        {
            return;
        }
        Tutorial[step].SetActive(true);
        for (int i = 0; i < Tutorial.Length; i++)
        {
            if (i != step && Tutorial[i] != null)
            {
                Tutorial[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Records the tutorial key and closes the current hint.
    /// </summary>
    public void FinishTutorial(string style)
    {
        PlayerPrefs.SetInt(style, 1);
        isTutorialMap = false;
        HideAll();
    }

    private void HideAll()
    {
        if (Tutorial == null)
        {
            return;
        }
        for (int i = 0; i < Tutorial.Length; i++)
        {
            if (Tutorial[i] != null)
            {
                Tutorial[i].SetActive(false);
            }
        }
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            isTutorialMap = false;
        }
    }
}
