/*
 * Shows the endless-mode tutorial one panel at a time, starting at step 0, and saves completion
 * under a key the caller passes in.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialEndless : MonoBehaviour {
	public static TutorialEndless instance;
	public GameObject[] Tutorial;
	public static int CurrentStep;
	public static bool isTutorial = false;
	
	void Start () {
		instance = this;
		isTutorial = true;
		SetStep (0);
	}
	
	public void SetStep(int step)
	{
		CurrentStep = step;
		// Only steps 0 to 2 activate a panel; any other value updates CurrentStep and nothing
		// else.
		switch (step) {
		case 0:
			CurrentStep=0;
			ActiveTutorial(step);
			break;
		case 1:
			CurrentStep=1;
			ActiveTutorial(step);
			break;
		case 2:
			CurrentStep=2;
			ActiveTutorial(step);
			break;
		}
	}
	
	public void ActiveTutorial(int number)
	{
		Tutorial [number].SetActive (true);
		for (int i=0; i<Tutorial.Length; i++) {
			if(i != number)
			{
				Tutorial[i].SetActive(false);
			}
		}
	}
	
	public void FinishTutorial(string style)
	{
		isTutorial = false;
		gameObject.SetActive(false);
		PlayerPrefs.SetInt (style, 1);
	}
}
