/*
 * Loops a loading bar that fills over 2 seconds of unscaled time, so it runs while paused, and
 * hides itself after 7 seconds; OnEnable restarts both timers.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingIAP : MonoBehaviour {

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
			timeLeft += Time.unscaledDeltaTime;
			LoadBar.fillAmount = (timeLeft/2);
		} else {
			timeLeft = 0;
		}

		timeCount += Time.unscaledDeltaTime;

		if (timeCount >= 7) {
			gameObject.SetActive (false);
		}
	}
}
