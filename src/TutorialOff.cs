/*
 * Maps this object's step, tut12 to tut18, to the PlayerPrefs key that marks that tutorial done.
 * It then passes the key to TutorialController.instance.FinishTutorial, which also disables the
 * controller.
 */
using UnityEngine;

public class TutorialOff : MonoBehaviour {
    public int step;
    string styleStep;
	// Use this for initialization
	void Start () {
	}
    void OffTutorial()
    {
        switch (step)
        {
            case (int)EnumTutorial.tut12:
                styleStep = "TutorialDay2";
                break;
            case (int)EnumTutorial.tut13:
                // tut13 writes TutorialTimer, the same key TutorialController checks before
                // starting tut14 on level 7.
                styleStep = "TutorialTimer";
                break;
            case (int)EnumTutorial.tut14:
                styleStep = "TutorialHeart";
                break;
            case (int)EnumTutorial.tut15:
                styleStep = "TutorialGem";
                break;
            case (int)EnumTutorial.tut16:
                styleStep = "TutorialCustomerHungry";
                break;
            case (int)EnumTutorial.tut17:
                styleStep = "TutorialItemBurn";
                break;
            case (int)EnumTutorial.tut18:
                styleStep = "TutorialBin";
                break;
        }
        TutorialController.instance.FinishTutorial(styleStep);
    }
}
