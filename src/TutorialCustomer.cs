/*
 * Marks the customer tutorial as done: gameplay state goes back to playing, the object hides, and
 * completion is saved to PlayerPrefs.
 */
using UnityEngine;

public class TutorialCustomer : MonoBehaviour
{
		public static bool isTutorial = false;
		public static TutorialCustomer intance;

		void Start ()
		{
				intance = this;
		}

		public void FinishTutorial ()
		{
				isTutorial = false;
				GameSetting._gameState = GameSetting.GameState.isPlaying;
				gameObject.SetActive (false);
				PlayerPrefs.SetInt ("TutorialCustomer", 1);
		}
}
