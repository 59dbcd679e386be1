using UnityEngine;

/// <summary>
/// The in-play boost tutorials of the burger restaurant: the cupcake on level 8 ("TutorialUseCake",
/// step 0), happy hour on level 10 ("TutorialBoostHappyHour", step 3: three customers arrive sad)
/// and groceries on level 15 ("TutorialBoostGroceries", step 6: three customers arrive angry), plus
/// the angry-customer hint that CountTimeOrder opens at step 8. On levels 10 and 15 GameManage
/// leaves the first customers to this tutorial, which sends them in and then holds the queue at
/// three (GameManage.CheckOutInitCustomer) until the boost is used and the tutorial finished.
/// </summary>
public class TutorialBoostGamePlay : MonoBehaviour
{
    public static TutorialBoostGamePlay instance;
    public GameObject[] Tutorial;
    public static int CurrentStep;
    public static bool isTutorial;
    /// <summary>
    /// Customers drawn so far in the level-10 tutorial; PlayerController forces their combos by it.
    /// </summary>
    public static int countCus;
    private string keyTutorial;
    private int numberGroceriesAtStart;

    private void OnEnable()
    {
        instance = this;
    }

    private void Start()
    {
        countCus = 0;
        if (GameSetting.isEndlessLv || GameSetting.isDecorate)
        {
            isTutorial = false;
            HideAll();
            return;
        }
        if (GameSetting.Num_Levels == 8 && HasTutorial("TutorialUseCake"))
        {
            keyTutorial = "TutorialUseCake";
            isTutorial = true;
            SetStep(0);
        }
        else if (GameSetting.Num_Levels == 10 && HasTutorial("TutorialBoostHappyHour"))
        {
            keyTutorial = "TutorialBoostHappyHour";
            isTutorial = true;
            SetStep(3);
            SendCustomers();
        }
        else if (GameSetting.Num_Levels == 15 && HasTutorial("TutorialBoostGroceries"))
        {
            keyTutorial = "TutorialBoostGroceries";
            isTutorial = true;
            numberGroceriesAtStart = PlayerPrefsX.GetInt(BoostServeFast.KeyServeFast, 3);
            SetStep(6);
            SendCustomers();
        }
        else
        {
            isTutorial = false;
            HideAll();
        }
    }

    /// <summary>
    /// The happy-hour and groceries tutorials end as soon as their boost has been used.
    /// </summary>
    private void Update()
    {
        if (!isTutorial)
        {
            return;
        }
        if (CurrentStep == 3 && BoostStopTime.isUsed)
        {
            FinishTutorial();
        }
        else if (CurrentStep == 6 && PlayerPrefsX.GetInt(BoostServeFast.KeyServeFast, 3) < numberGroceriesAtStart)
        {
            FinishTutorial();
        }
    }

    /// <summary>
    /// GameManage skips its first InitChar on these levels; one call starts its spawn chain, which
    /// stops by itself at three customers while the tutorial runs.
    /// </summary>
    private void SendCustomers()
    {
        if (GameManage.instance)
        {
            GameManage.instance.Invoke("InitChar", 0.5f);
        }
    }

    /// <summary>
    /// Stores the step and shows its panel; a step without a panel only changes CurrentStep.
    /// </summary>
    public void SetStep(int step)
    {
        CurrentStep = step;
        if (Tutorial != null && step >= 0 && step < Tutorial.Length && Tutorial[step] != null)
        {
            Tutorial[step].SetActive(true);
            for (int i = 0; i < Tutorial.Length; i++)
            {
                if (i != step && Tutorial[i] != null)
                {
                    Tutorial[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Ends the running tutorial, records its key (the angry-customer hint records
    /// "TutorialCustomerAngry") and lets play go on.
    /// </summary>
    public void FinishTutorial()
    {
        if (CurrentStep == 8)
        {
            PlayerPrefs.SetInt("TutorialCustomerAngry", 1);
            if (DragButtonCupcake.instance)
            {
                DragButtonCupcake.instance.TutorialBoost.SetActive(false);
            }
        }
        else if (!string.IsNullOrEmpty(keyTutorial))
        {
            PlayerPrefs.SetInt(keyTutorial, 1);
        }
        isTutorial = false;
        HideAll();
        if (GameSetting._gameState == GameSetting.GameState.isPause)
        {
            GameSetting._gameState = GameSetting.GameState.isPlaying;
        }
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

    /// <summary>
    /// True when the key has never been stored.
    /// </summary>
    public static bool HasTutorial(string style)
    {
        return !PlayerPrefs.HasKey(style);
    }
}
