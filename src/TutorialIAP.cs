/*
 * Saves that the IAP tutorial was seen and destroys its own object.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialIAP : MonoBehaviour
{
		// Use this for initialization
		void Start ()
		{
		}

		public void FinishTutorialIAP ()
		{
				PlayerPrefs.SetInt ("TutorialIAP", 1);
				Destroy (this.gameObject);
		}
}
