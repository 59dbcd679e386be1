/*
 * Picks and steps through the in-level tutorials, each one a GameObject in the Tutorial array
 * indexed by EnumTutorial values. OnEnable stores the static instance, takes pan, dish and drink
 * references from GameManage, and marks as done the tutorials of levels already passed. Start then
 * chooses at most one tutorial for the current level, or disables this object. SetStep moves
 * between steps, usually by showing one entry and hiding the rest. Completion is stored as a
 * PlayerPrefs key whose presence alone means finished.
 */
using UnityEngine;
using Spine.Unity;

public class TutorialController : MonoBehaviour
{

    /// <summary>
    /// Set in OnEnable; TutorialOff calls FinishTutorial through it, so it is only valid once this
    /// object has been enabled.
    /// </summary>
    public static TutorialController instance;
    public GameObject[] Tutorial;// class cac Tutorial
    /// <summary>
    /// Holds the last value passed to SetStep, even one that no case handles.
    /// </summary>
    public static int CurrentStep;// giai doan dang hoc tutorial
    public static bool isTutorial;
    public GameObject handB5;

    public GameObject btnPanT1;
    public GameObject btnDish1;
    public GameObject Coke;
    public GameObject starAnim;

    void OnEnable()
    { //kich hoat kill level1
        instance = this;
        // These references come from GameManage.instance, so GameManage must already be set up
        // when this object is enabled.
        btnPanT1 = GameManage.instance.Round_Pan[0];
        btnDish1 = GameManage.instance.ListDish_Bugger[0];
        Coke = GameManage.instance.Coke1;

        //tu dong xac dinh cac tutorial da xong
        if (GameConstan.GetLevelOpen() > 2)
        {
            // Each threshold marks a tutorial done once a later level is open, so Start skips it.
            // For example, GetLevelOpen() of 6 marks TimeBar, Combo, RushHour and BaconCheese but
            // leaves Timer (needs > 7) and Tomato (needs > 9) pending. TutorialDay1 has no
            // threshold; only FinishTutorialDay1 writes it.
            PlayerPrefs.SetInt("TutorialTimeBar", 1);
        }
        if (GameConstan.GetLevelOpen() > 4)
        {
            PlayerPrefs.SetInt("TutorialRushHour", 1);
        }
        if (GameConstan.GetLevelOpen() > 5)
        {
            PlayerPrefs.SetInt("TutorialBaconCheese", 1);
        }
        if (GameConstan.GetLevelOpen() > 3)
        {
            PlayerPrefs.SetInt("TutorialCombo", 1);
        }
        if (GameConstan.GetLevelOpen() > 7)
        {
            PlayerPrefs.SetInt("TutorialTimer", 1);
        }
        if (GameConstan.GetLevelOpen() > 9)
        {
            PlayerPrefs.SetInt("TutorialTomato", 1);
        }
    }

    void Start()
    {
        // When GameSetting.ScreenIpad() is true, the overlay and hand of tut26 and tut14 are moved
        // before any step is shown.
        if (GameSetting.ScreenIpad())
        {
            // change scale and position of 2 tutorial
            Tutorial[(int)EnumTutorial.tut26].transform.Find("black").localPosition = new Vector3(-121, 428, 0);
            Tutorial[(int)EnumTutorial.tut26].transform.Find("hand").localPosition = new Vector3(-121, 429, 0);

            Tutorial[(int)EnumTutorial.tut14].transform.Find("black").localPosition = new Vector3(-382, 445, 0);
            Tutorial[(int)EnumTutorial.tut14].transform.Find("hand").localPosition = new Vector3(-382, 445, 0);
        }

        // HasTutorial is true while a key is absent, so a branch fires only for an unfinished
        // tutorial on its own level, and the first match wins. Because OnEnable runs first,
        // replaying level 4 once level 5 is open finds TutorialRushHour already set and falls
        // through to the else.
        if(HasTutorial("TutorialDay1") && GameSetting.Num_Levels == 1)
        {
            isTutorial = true;
            SetStep((int)EnumTutorial.tut10); //bat dau tu step 10
        } else if (GameSetting.Num_Levels == 9 && HasTutorial("TutorialTomato"))
        {
            isTutorial = true;
            SetStep((int)EnumTutorial.tut22);
        } else if (GameSetting.Num_Levels == 4 && HasTutorial("TutorialRushHour"))
        {
            isTutorial = true;
            SetStep((int)EnumTutorial.tut26);
        } else if (GameSetting.Num_Levels == 5 && HasTutorial("TutorialBaconCheese"))
        {
            isTutorial = true;
            SetStep((int)EnumTutorial.tut27);
        } else if (GameSetting.Num_Levels == 3 && HasTutorial("TutorialCombo"))
        {
            isTutorial = true;
            SetStep((int)EnumTutorial.tut11);
        } else if (GameSetting.Num_Levels == 2 && HasTutorial("TutorialTimeBar"))
        {
            isTutorial = true;
            SetStep((int)EnumTutorial.tut28);
            UnityAnalyticsManager.tutorial_03();
        }
        else if(GameSetting.Num_Levels == 7 && HasTutorial("TutorialTimer"))
        {
            isTutorial = true;
            SetStep((int)EnumTutorial.tut14);
        }
        else
        {
            //neu khong co cau Key ==> khong co tutorial ==> vo hieu hoa obj nay
            isTutorial = false;
            // With no tutorial matched, the controller turns itself off for this level.
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// CurrentStep is set before the switch, so an unhandled value still updates it but shows
    /// nothing. Most cases only show their own entry; the rest also prepare game objects or send an
    /// analytics event.
    /// </summary>
    public void SetStep(int step)
    {
        CurrentStep = step;
        //cac function ActiveTutorial(int number) se kich hoat cho cac number tutorial dua vao number dong thoi sau do vo hieu hoa(active == false) cac tuturial khac

        switch (step)
        {
            case (int)EnumTutorial.tut0:
                CurrentStep = (int)EnumTutorial.tut0;
                ActiveTutorial(step);
                break;
            case (int)EnumTutorial.tut1:
                CurrentStep = (int)EnumTutorial.tut1;
                ActiveTutorial(step);
                break;
            case (int)EnumTutorial.tut2:
                CurrentStep = (int)EnumTutorial.tut2;
                ActiveTutorial(step);
                break;
            case (int)EnumTutorial.tut3:
                CurrentStep = (int)EnumTutorial.tut3;
                // tut3 skips ActiveTutorial: it keeps tut2's panel visible, reveals that panel's
                // hand and enables the hand's DragButton.
                Tutorial[(int)EnumTutorial.tut2].transform.Find("hand").gameObject.SetActive(true);
                Tutorial[(int)EnumTutorial.tut2].transform.Find("hand").gameObject.GetComponent<DragButton>().enabled = true;
                break;
            case (int)EnumTutorial.tut4:
                CurrentStep = (int)EnumTutorial.tut4;
                ActiveTutorial(step);
                // Gives this step's dish copy food id 2 and clears MeatCompletel on the first
                // round pan taken in OnEnable.
                DragOderFood drag_tut4 = Tutorial[(int)EnumTutorial.tut4].transform.Find("btnDish1").GetComponent<DragOderFood>();
                drag_tut4.idFood = 2;
                btnPanT1.GetComponent<DragButton>().MeatCompletel = false;

                UnityAnalyticsManager.tutorial_02();
                break;
            case (int)EnumTutorial.tut5:
                CurrentStep = (int)EnumTutorial.tut5;
                ActiveTutorial(step);
                btnDish1.transform.Find("BurgerSpine").gameObject.SetActive(false);
                break;
            case (int)EnumTutorial.tut6:
                CurrentStep = (int)EnumTutorial.tut6;
                ActiveTutorial(step);
                break;
            case (int)EnumTutorial.tut7:
                CurrentStep = (int)EnumTutorial.tut7;
                ActiveTutorial(step);

                UnityAnalyticsManager.tutorial_01();
                break;
            case (int)EnumTutorial.tut8:
                CurrentStep = (int)EnumTutorial.tut8;
                ActiveTutorial(step);
                Coke.SetActive(true);
                break;
            case (int)EnumTutorial.tut9:
                CurrentStep = (int)EnumTutorial.tut9;
                ActiveTutorial(step);
                SkeletonGraphic glass = Coke.transform.GetChild(1).transform.GetChild(1).GetComponent<SkeletonGraphic>();
                SkeletonGraphic machine = Coke.transform.GetChild(0).GetComponent<SkeletonGraphic>();
                if (glass != null && machine != null)
                {
                    // The glass is the second child of the drink object's second child, and the
                    // machine is its first child. Initialize(true) rebuilds both Spine graphics so
                    // the new starting animations, "coca" plus the SodaUp value for the glass,
                    // take effect now.
                    glass.startingAnimation = "coca" + GameSetting.SodaUp;
                    machine.startingAnimation = "" + GameSetting.CokeUp;

                    glass.timeScale = DragButton.TimeSpineGlass;
                    glass.Initialize(true);
                    machine.Initialize(true);
                }
                else
                {
                    // If either lookup fails, the error names what was found, and the drink object
                    // is still activated.
                    Debug.LogError("glass.name = " + (glass != null ? glass.name : "null") + " -- machine.name =" + (machine != null ? machine.name : "null"));
                }
                Coke.SetActive(true);
                break;
            case (int)EnumTutorial.tut10:
                CurrentStep = (int)EnumTutorial.tut10;
                ActiveTutorial(step);
                UnityAnalyticsManager.tutorial_start();
                break;
            case (int)EnumTutorial.tut11:
                CurrentStep = (int)EnumTutorial.tut11;
                // tut11 repositions its own overlay and hand here, right before being shown,
                // instead of in Start.
                if (GameSetting.ScreenIpad())
                {
                    Tutorial[(int)EnumTutorial.tut11].transform.Find("black").localPosition = new Vector3(40, 380, 0);
                    Tutorial[(int)EnumTutorial.tut11].transform.Find("hand").localPosition = new Vector3(40, 380, 0);
                }
                ActiveTutorial(step);
                break;
            case (int)EnumTutorial.tut12:
                CurrentStep = (int)EnumTutorial.tut12;
                // The combo tutorial enabled on TopBar here is removed again at tut21.
                TopBar.instance.ActiveTutorialCombo();
                ActiveTutorial(step);

                break;
            case (int)EnumTutorial.tut13:
                CurrentStep = (int)EnumTutorial.tut13;
                ActiveTutorial(step);
                break;
            case (int)EnumTutorial.tut14:
                CurrentStep = (int)EnumTutorial.tut14;
                ActiveTutorial(step);
                break;
            case (int)EnumTutorial.tut15:
                CurrentStep = (int)EnumTutorial.tut15;
                ActiveTutorial(step);
                break;
            case (int)EnumTutorial.tut16:
                CurrentStep = (int)EnumTutorial.tut16;
                ActiveTutorial(step);
                break;
            case (int)EnumTutorial.tut17:
                CurrentStep = (int)EnumTutorial.tut17;
                ActiveTutorial(step);
                break;
            case (int)EnumTutorial.tut18:
                CurrentStep = (int)EnumTutorial.tut18;
                ActiveTutorial(step);
                break;
            case (int)EnumTutorial.tut19:
                CurrentStep = (int)EnumTutorial.tut19;
                ActiveTutorial(step);
                break;
            case (int)EnumTutorial.tut20:
                CurrentStep = (int)EnumTutorial.tut20;
                ActiveTutorial(step);
                break;
            case (int)EnumTutorial.tut21:
                CurrentStep = (int)EnumTutorial.tut21;
                TopBar.instance.RemoveTutorialCombo();
                ActiveTutorial(step);
                // Unity analytics
                UnityAnalyticsManager.tutorial_05(); // Booster combo
                break;
            case (int)EnumTutorial.tut22:
                CurrentStep = (int)EnumTutorial.tut22;
                ActiveTutorial(step);
                break;
            case (int)EnumTutorial.tut23:
                CurrentStep = (int)EnumTutorial.tut23;
                ActiveTutorial(step);
                break;
            case (int)EnumTutorial.tut24:
                CurrentStep = (int)EnumTutorial.tut24;
                ActiveTutorial(step);
                // Unity analytics
                UnityAnalyticsManager.tutorial_06(); // End tutorial
                break;
            case (int)EnumTutorial.tut25:
                CurrentStep = (int)EnumTutorial.tut25;
                ActiveTutorial(step);
                break;
            case (int)EnumTutorial.tut26:
                CurrentStep = (int)EnumTutorial.tut26;
                ActiveTutorial(step);
                break;
            case (int)EnumTutorial.tut27:
                CurrentStep = (int)EnumTutorial.tut27;
                ActiveTutorial(step);
                break;
            case (int)EnumTutorial.tut28:
                CurrentStep = (int)EnumTutorial.tut28;
                ActiveTutorial(step);
                break;
        }
    }
    /// <summary>
    /// Shows entry number and hides every other non-null entry, so only that one is active after
    /// the call. Entry number must be in range and non-null; null entries elsewhere are skipped.
    /// </summary>
    public void ActiveTutorial(int number)
    {//kich hoat Tutorial o vi tri number
        Tutorial[number].SetActive(true);
        for (int i = 0; i < Tutorial.Length; i++)
        {
            if (i != number)
            {
                if (Tutorial[i])
                {
                    Tutorial[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Ends the first-day tutorial and also writes ShowDaily, which the generic FinishTutorial does
    /// not.
    /// </summary>
    public void FinishTutorialDay1()
    {
        isTutorial = false;
        gameObject.SetActive(false);
        PlayerPrefs.SetInt("TutorialDay1", 1);
        PlayerPrefs.SetInt("ShowDaily", 1);
    }

    /// <summary>
    /// Once style is written, HasTutorial(style) returns false, so Start no longer picks that
    /// tutorial.
    /// </summary>
    public void FinishTutorial(string style)
    {
        isTutorial = false;
        gameObject.SetActive(false);
        PlayerPrefs.SetInt(style, 1);
    }

    public void ClickCoin()
    {
    }

    /// <summary>
    /// The stored value is ignored, so any value, even 0, counts as finished.
    /// </summary>
    public static bool HasTutorial(string style)
    {
        if (!PlayerPrefs.HasKey(style))
        {
            return true;
        }
        return false;
    }

}
