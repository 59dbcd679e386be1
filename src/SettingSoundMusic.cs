/*
 * Drives one volume row of the settings screen, for either sound effects or music, chosen by the
 * name of the parent object. Slider drags, the minus and plus buttons and the on/off buttons all
 * end in SliderSound or SliderMusic. Those copy the slider value to the fill image, the shared
 * static volumes and the live audio sources, and save it to PlayerPrefs. They then rerun Start so
 * the icon pair matches the saved value.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingSoundMusic : MonoBehaviour {

	/// <summary>
	/// Multiplier from slider value to effect volume; at 1 the effect volume equals the slider
	/// value.
	/// </summary>
	public const float indexVolumSound = 1f;
	public static float volumSound;
	public static float volumSoundMax;
	public static float volumMusic;

	public Slider sliderSound;
	public Slider sliderMusic;

	public Image fillSlierSound;
	public Image fillSlierMusic;

	public Button[] _icon; 
	public Button[] _press; 

	void Start(){

		// Only a parent named SliderSound makes this the sound row; any other parent makes it the
		// music row. Saved values default to 1 when no key exists. Icon 0 shows for any nonzero
		// volume and icon 1 only for exactly zero.
		if (transform.parent.name == "SliderSound") {
			sliderSound.value = PlayerPrefs.GetFloat (GameConstan.valeSound, 1f);
			fillSlierSound.fillAmount = PlayerPrefs.GetFloat (GameConstan.valeSound, 1f);
			if (fillSlierSound.fillAmount == 0) {
				_icon [0].gameObject.SetActive (false);
				_icon [1].gameObject.SetActive (true);
			}else{
				_icon [1].gameObject.SetActive (false);
				_icon [0].gameObject.SetActive (true);
			}
		}else{

			sliderMusic.value = PlayerPrefs.GetFloat (GameConstan.valeMusic, 1f);
			fillSlierMusic.fillAmount = PlayerPrefs.GetFloat (GameConstan.valeMusic, 1f);
			if (fillSlierMusic.fillAmount == 0) {
				_icon [0].gameObject.SetActive (false);
				_icon [1].gameObject.SetActive (true);
			}else{
				_icon [1].gameObject.SetActive (false);
				_icon [0].gameObject.SetActive (true);
			}
		}
	}

	public void SliderSound(){

		fillSlierSound.fillAmount = sliderSound.value;
		volumSoundMax = sliderSound.value;
		volumSound = sliderSound.value * indexVolumSound;
		// Every non-null effect source gets the new volume at once, so effects already playing
		// change too.
		if (BackgroudMusic.Intance) {
			for (int i = 0; i < BackgroudMusic.Intance.audios.Length; i++) {
				if (BackgroudMusic.Intance.audios [i]) {
					BackgroudMusic.Intance.audios [i].volume = volumSound;
				}
			}
		}

		PlayerPrefs.SetFloat (GameConstan.valeSound, sliderSound.value);
		// Rerunning Start reads back the value just saved and swaps the icons, so dragging to 0
		// shows icon 1.
		Start ();
	}

	public void SliderMusic(){
			fillSlierMusic.fillAmount = sliderMusic.value;
			volumMusic = sliderMusic.value * 1f;
			if (MapController.instance) {
				MapController.instance.audioMap.volume = sliderMusic.value;
			}
			if (BackgroudMusic.Intance) {
				BackgroudMusic.Intance.audioSouce.volume = sliderMusic.value;
			}
			PlayerPrefs.SetFloat (GameConstan.valeMusic, sliderMusic.value);
			Start ();
	}

	public void PressBtnSound(int num){

		SoundManager.instance.SoundButtonClick ();
		switch (num) {
		case 0:
			// The guard is checked before the 0.1 step, so from 0.95 a plus press still adds 0.1;
			// any limit past that comes from the slider's own range.
			if (sliderSound.value > 0) {
				sliderSound.value = sliderSound.value - 0.1f;
			}
			break;
		case 1:
			if (sliderSound.value < 1) {
				sliderSound.value = sliderSound.value + 0.1f;
			}
			break;
		}
		SliderSound ();
	}

	public void PressBtnMusic(int num){
		
		SoundManager.instance.SoundButtonClick ();
		switch (num) {
		case 0:
			if (sliderMusic.value > 0) {
				sliderMusic.value = sliderMusic.value - 0.1f;
			}
			break;
		case 1:
			if (sliderMusic.value < 1) {
				sliderMusic.value = sliderMusic.value + 0.1f;
			}
			break;
		}
		SliderMusic ();
	}

	public void On_Off_Sound(int num){
		switch (num) {
		case 0:
			// Case 0 turns sound on, restoring full volume only when it was muted and keeping any
			// other level. Case 1 mutes, and the click plays before muting and only if sound was
			// audible.
			if (sliderSound.value == 0) {
				sliderSound.value = 1;
			}
			SoundManager.instance.SoundButtonClick ();
			break;

		case 1:
			if (sliderSound.value > 0) {
				SoundManager.instance.SoundButtonClick ();
			}
			sliderSound.value = 0;
			break;
		}
		SliderSound ();

	}

	public void On_Off_Music(int num){
		// Here the click always plays before the change, whatever the current level.
		SoundManager.instance.SoundButtonClick ();
		switch (num) {
		case 0:
			if (sliderMusic.value == 0) {
				sliderMusic.value = 1;
			}
			break;

		case 1:
			if (sliderMusic.value > 0) {
				sliderMusic.value = 0;
			}
			break;
		}
		SliderMusic ();
	}
}
