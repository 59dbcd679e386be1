/*
 * Hides this effect 1.1 seconds after each enable, and first sets its sound to the effect volume.
 */
using UnityEngine;

public class StopEffect : MonoBehaviour {
	public AudioSource audioSource;
	// Use this for initialization
	void OnEnable () {
		
		Invoke ("HideEffect",1.1f);
		if (audioSource) {
			audioSource.volume = SettingSoundMusic.volumSound;
		}
	}
	void HideEffect()
	{
		gameObject.SetActive (false);
	}
}
