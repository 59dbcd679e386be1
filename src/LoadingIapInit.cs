/*
 * Loops a loading bar that fills over 2 seconds and hides itself after 15; it uses scaled time, so
 * with a time scale of 0 it stalls and never hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingIapInit : MonoBehaviour {

	private float timeLeft;
	private float timeCount;

	[SerializeField]
	private Image LoadBar;

	void OnEnable(){
		timeLeft = 0;
		timeCount = 0;
	}

	void Update () {

		if (timeLeft <= 2) {
			timeLeft += Time.deltaTime;
			LoadBar.fillAmount = (timeLeft/2);
		} else {
			timeLeft = 0;
		}

		timeCount += Time.deltaTime;

		if (timeCount >= 15) {
			gameObject.SetActive (false);
		}
	}
}
