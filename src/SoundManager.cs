/*
 * Plays the game's short sound effects and loads the saved sound and music volumes. The first
 * SoundManager to wake is kept across scenes through the static instance field, and any later copy
 * is destroyed. Each instance method loads a fixed clip into the one shared audio source, turns
 * looping off, sets the volume from SettingSoundMusic.volumSound and plays it, so a new effect
 * cuts off any effect still playing. The static PlaySound methods work without that instance: they
 * add a new AudioSource to a given object and load the clip from Resources by path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour {
	
	private static SoundManager _instance;
	/// <summary>
	/// Awake sets this on the first object to wake and destroys every later copy, so reloading a
	/// scene that holds its own SoundManager still leaves only one.
	/// </summary>
	public static SoundManager instance;
	/// <summary>
	/// Every instance play method uses this source, so only one of their effects sounds at a time;
	/// no code here assigns it.
	/// </summary>
	public AudioSource audio;
	/// <summary>
	/// These clips are public, so Unity serializes them. Each one is played by exactly one method
	/// below.
	/// </summary>
	public AudioClip sound_tap_food;
	public AudioClip sound_tapDrink;
	public AudioClip sound_button_click;
	public AudioClip sound_button_closed;
	public AudioClip sound_cash;
	public AudioClip sound_doneDrink;
	public AudioClip sound_RecycleBin;
	public AudioClip sound_meat;
	public AudioClip sound_cheese;
	public AudioClip sound_salad;
	public AudioClip sound_tomato;
	public AudioClip sound_materialOther;
	public AudioClip sound_iap;
	public AudioClip sound_buyTime;
	public AudioClip sound_clickCoin;
	public AudioClip sound_dish;
	public AudioClip sound_circleTutorial;
	public AudioClip sound_button_play;
	public AudioClip soundCollectGem;
	public AudioClip sound_tapbreak;
	public AudioClip sound_tapKetchup;
	public AudioClip sound_Open_BoxIAP;
	public AudioClip sound_Completed_IAP;
	public AudioClip sound_tap_boost;
	public AudioClip sound_meat_burn;
	public AudioClip sound_meat_done;
	public AudioClip sound_not_enough_coin;
	public AudioClip sound_buy_decorate;
	public AudioClip order_complete;
	public AudioClip daily_complete;
	public AudioClip achievement_alert;
	public AudioClip sound_open_gift;

	void Awake() {
		// DontDestroyOnLoad keeps the first object through scene changes. A duplicate removes its
		// whole GameObject, not just this component.
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (this);
		} else {
			Destroy (gameObject);
		}
	}
	void Start () {
		// Both sound values read the same saved key with a default of 1, so volumSoundMax starts
		// equal to volumSound. Music is scaled down: a saved level of 1 gives 0.7, and 0.5 gives
		// 0.35.
		SettingSoundMusic.volumSound =  PlayerPrefsX.GetFloat (GameConstan.valeSound, 1);
		SettingSoundMusic.volumSoundMax =  PlayerPrefsX.GetFloat (GameConstan.valeSound, 1);
		SettingSoundMusic.volumMusic = 0.7f* PlayerPrefsX.GetFloat (GameConstan.valeMusic, 1);

	}
	/// <summary>
	/// Every method below follows this pattern. It swaps the clip on the shared source, forces
	/// one-shot playback, applies the sound volume read at call time, and plays from the start.
	/// </summary>
	public void SoundFoodClick(){
		audio.clip = sound_tap_food;
		audio.loop = false;
		audio.volume = SettingSoundMusic.volumSound;
		audio.Play ();
	}
	public void SoundBoostClick(){
		audio.clip = sound_tap_boost;
		audio.loop = false;
		audio.volume = SettingSoundMusic.volumSound;
		audio.Play ();
	}
	public void SoundDrinkClick(){
		audio.clip = sound_tapDrink;
		audio.loop = false;
		audio.volume = SettingSoundMusic.volumSound;
		audio.Play ();
	}
	public void SoundButtonClick(){
		audio.clip = sound_button_click;
		audio.loop = false;
		audio.volume = SettingSoundMusic.volumSound;
		audio.Play ();
	}
	public void SoundButtonClosed(){
		audio.clip = sound_button_closed;
		audio.loop = false;
		audio.volume = SettingSoundMusic.volumSound;
		audio.Play ();
	}
	public void Sound_cash(){
		audio.clip = sound_cash;
		audio.loop = false;
		audio.volume = SettingSoundMusic.volumSound;
		audio.Play ();
	}
	public void Sound_dinkDone(){
		audio.clip = sound_doneDrink;
		audio.loop = false;
		audio.volume = SettingSoundMusic.volumSound;
		audio.Play ();
	}
	public void Sound_Cheese(){
		audio.clip = sound_cheese;
		audio.loop = false;
		audio.volume = SettingSoundMusic.volumSound;
		audio.Play ();
	}
	public void Sound_Meat(){
		audio.clip = sound_meat;
		audio.loop = false;
		audio.volume = SettingSoundMusic.volumSound;
		audio.Play ();
	}
    public void Sound_Salad()
    {
        audio.clip = sound_salad;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
    }
    public void Sound_Tomato()
    {
        audio.clip = sound_tomato;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
    }
    /// <summary>
    /// This plays sound_materialOther, not sound_tap_food, which SoundFoodClick uses.
    /// </summary>
    public void Sound_TapFood()
    {
        audio.clip = sound_materialOther;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
    }
	public void Sound_BuyIAP(){
        audio.clip = sound_iap;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
    }
    public void Sound_BuyTime()
    {
        audio.clip = sound_buyTime;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
    }
    public void Sound_ClickCoin()
    {
        audio.clip = sound_clickCoin;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
    }
    public void Sound_Dish()
    {
        audio.clip = sound_dish;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
    }
    public void Sound_CircleTutorial()
    {
        audio.clip = sound_circleTutorial;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
    }
    public void Sound_ButtonPlay()
    {
        audio.clip = sound_button_play;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
    }
    public void Sound_CollectGem()
    {
        audio.clip = soundCollectGem;
        audio.loop = false;
        // AudioSource volume spans 0 to 1, so this 6.5 factor, repeated down to Sound_Open_Gift,
        // only matters at low settings. A volumSound of 0.1 gives 0.65, while anything above about
        // 0.154 already reaches 1.
        audio.volume = SettingSoundMusic.volumSound*6.5f;
        audio.Play();
    }
    public void Sound_TapBreak()
    {
        audio.clip = sound_tapbreak;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound * 6.5f;
        audio.Play();
    }
    public void Sound_TapKetchup()
    {
        audio.clip = sound_tapKetchup;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound * 6.5f;
        audio.Play();
    }
    public void Sound_OpenBoxIAP()
    {
        audio.clip = sound_Open_BoxIAP;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound * 6.5f;
        audio.Play();
    }
    public void Sound_Complete_IAP()
    {
        audio.clip = sound_Completed_IAP;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound * 6.5f;
        audio.Play();
    }
    public void Sound_Meat_Burn()
    {
        audio.clip = sound_meat_burn;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound * 6.5f;
        audio.Play();
    }
    public void Sound_Meat_Done()
    {
        audio.clip = sound_meat_done;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound * 6.5f;
        audio.Play();
    }
    public void Sound_Not_Enough()
    {
        audio.clip = sound_not_enough_coin;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound * 6.5f;
        audio.Play();
    }
    public void Sound_Buy_Decorate()
    {
        audio.clip = sound_buy_decorate;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound * 6.5f;
        audio.Play();
    }
    public void Sound_Order_Complete()
    {
        audio.clip = order_complete;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound * 6.5f;
        audio.Play();
    }
    public void Daily_Complete()
    {
        audio.clip = daily_complete;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound * 6.5f;
        audio.Play();
    }
    public void Achievement_Alert()
    {
        audio.clip = achievement_alert;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound * 6.5f;
        audio.Play();
    }
    public void Sound_Open_Gift()
    {
        audio.clip = sound_open_gift;
        audio.loop = false;
        audio.volume = SettingSoundMusic.volumSound * 6.5f;
        audio.Play();
    }
    /// <summary>
    /// This returns at once; the clip starts half a second later through the coroutine.
    /// </summary>
    public void SoundRecycleBin(){
		StartCoroutine(PlaySoundRecycleBin());
	}
	
	IEnumerator PlaySoundRecycleBin()
	{
		// WaitForSeconds counts scaled time, so while Time.timeScale is 0 the sound keeps waiting.
		// The volume is read after the delay, so a change made during the wait still applies.
		yield return new WaitForSeconds(0.5f);
		audio.clip = sound_RecycleBin;
		audio.loop = false;
		audio.volume = SettingSoundMusic.volumSound;
		audio.Play ();
	}
	
	public static void PlaySound(GameObject g, string s)
    {
        // A new AudioSource is added to g on every call, so several sounds on the same object can
        // overlap. s is a path under a Resources folder; if nothing loads, the clip is null and
        // nothing is heard.
        AudioSource source1 = g.AddComponent<AudioSource>();
        source1.clip = Resources.Load<AudioClip>(s);
        source1.loop = false;
        source1.volume = SettingSoundMusic.volumSound;
        source1.Play();
    }
    public static void PlayLoopSound(GameObject g, string s)
    {
        // This takes the same steps as PlaySound: a new AudioSource on g, a clip loaded from
        // Resources path s, and the current volumSound.
        AudioSource source1 = g.AddComponent<AudioSource>();
        source1.clip = Resources.Load<AudioClip>(s);
        source1.loop = false;
        source1.volume = SettingSoundMusic.volumSound;
        source1.Play();
    }
}
