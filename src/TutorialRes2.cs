/*
 * Runs the step-by-step tutorial overlays for one restaurant. On Start it checks a fixed list of
 * conditions in order, using the level number, the chosen food ids and whether each tutorial was
 * already finished, and opens the first match at its own step; if none match, it turns itself off.
 * Other scripts advance it through the static instance and SetStep, and FinishTutorial stores a
 * preference key so that tutorial does not start again.
 */
using UnityEngine;

public class TutorialRes2 : MonoBehaviour {
	public static TutorialRes2 instance;
		
	public GameObject[] Tutorial;
	public static int CurrentStep;
	public static bool isTutorial;

	public GameObject btnPanT1;
	public GameObject btnPanV1;
	public GameObject btnDish1;
	public GameObject btnDish2;
	public GameObject starAnim;
	public GameObject handB2;
	/// <summary>
	/// Grabs the first round pan and first dish from GameManage each time it is enabled, so the
	/// singleton points at the current object.
	/// </summary>
	void OnEnable () {
		instance = this;
		btnPanT1 = GameManage.instance.Round_Pan[0];
		btnDish1 = GameManage.instance.ListDish_Bugger[0];
	}
	void Start () {
		// Only the first matching condition runs, so a level that meets several of them shows the
		// earliest one listed.
		if(HasTutorial("TutorialRes2Day1")&&GameSetting.Num_Levels == 41){
			isTutorial = true;
			SetStep(0);
		}else if(GameSetting.FoodID1 == 2 && HasTutorial("TutorialRiceMexican")){
			isTutorial = true;
			SetStep(5);
		}else if(GameSetting.FoodID2 == 1 && HasTutorial("TutorialTaco")){
			isTutorial = true;
			SetStep(4);
		}else if(GameSetting.FoodID2 == 2 && HasTutorial("TutorialLettuceMexcian")){
			isTutorial = true;
			SetStep(7);
		}else if(GameSetting.FoodID2 == 3 && HasTutorial("TutorialTomatoMexcian")){
			isTutorial = true;
			SetStep(9);
		}else if(GameSetting.FoodID2 == 4 && HasTutorial("TutorialCheeseMexcian")){
			isTutorial = true;
			SetStep(10);
		}else if(GameSetting.FoodID3 == 1 && HasTutorial("TutorialGuacamole")){
			isTutorial = true;
			SetStep(6);
		}else{
			isTutorial = false;
			gameObject.SetActive(false);
		}
	}
	public enum TutorialStep { Tortilla = 1, Round = 2, FlipRound = 3 }
	/// <summary>
	/// CurrentStep is set before the switch, so a step outside 0 to 10 is still recorded but shows
	/// no overlay.
	/// </summary>
	public void SetStep (int step){
		CurrentStep = step;

		switch(step){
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
			// Step 3 also clears the first pan's completion flag.
			btnPanT1.GetComponent<DragButton1>().BurritoComplete = false;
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
			break;
		}
	}

	/// <summary>
	/// Shows only the overlay at the given index and hides all the others; the index must be less
	/// than Tutorial.Length.
	/// </summary>
	public void ActiveTutorial (int number){
		Tutorial[number].SetActive(true);
		for(int i=0;i < Tutorial.Length ; i++){
			if(i != number){
				Tutorial[i].SetActive(false);
			}
		}
	}
	public void FinishTutorial(string style){
		isTutorial = false;
		gameObject.SetActive(false);
		PlayerPrefs.SetInt(style, 1);
	}
	/// <summary>
	/// Returns true while the key has never been stored, meaning that tutorial has not been
	/// finished yet.
	/// </summary>
	public static bool HasTutorial(string style){
		if(!PlayerPrefs.HasKey(style))
		{
			return true;
		}
		return false;
	}
}
