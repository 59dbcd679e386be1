/*
 * Holds the burn tutorial's static flag and registers the instance each time its object is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialBurn : MonoBehaviour
{
		public static bool isTutorial= false;
		public static TutorialBurn intance;
		public Button hand;

		void OnEnable ()
		{
				intance = this;
		}

		void Start ()
		{
			
		}
}
