/*
 * Plays the looping background music and the win and lose jingles through one AudioSource, and
 * keeps a static instance so other code can reach it. At Start a coroutine waits for the end of
 * the frame, picks the music clip, then applies the saved on/off flag and music volume. Levels
 * below 16 use the serialized burger clip. Otherwise the clip comes from an asset bundle, chosen
 * by whichever food manager singleton exists. The public methods toggle, pause or resume the
 * music, or swap in a one-shot jingle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BackgroudMusic : MonoBehaviour {
	 /// <summary>
	 /// Shared on/off flag for music, persisted under "enableSound" and defaulting to true on first
	 /// run.
	 /// </summary>
	 public static bool isEnableSound;
	 public AudioSource audioSouce;
	 public AudioSource[] audios;
	 public AudioClip sound_gamewin;
	 public AudioClip sound_gamelose;
	 /// <summary>
	 /// The first instance to wake stores itself here; any later copy destroys its own GameObject.
	 /// </summary>
	 public static BackgroudMusic Intance;
	 public AudioClip soundBurger;
	// Use this for initialization
	 void Awake()
	 {
		 if (BackgroudMusic.Intance == null) {
			 BackgroudMusic.Intance = this;
				
		 } else {
			 //Destroy object if Intance is not property of this
			 Destroy (gameObject);
		 }
	 }
	void Start () {
		StartCoroutine (OnInitData ());
		// The coroutine has already yielded at this point, so the sound volume stays 0 until the
		// end of the frame, when the coroutine reads the saved value (default 1).
		SettingSoundMusic.volumSound = 0;
	}

   IEnumerator OnInitData()
   {
        yield return new WaitForEndOfFrame();
        SettingSoundMusic.volumSound = PlayerPrefsX.GetFloat(GameConstan.valeSound, 1f);
				// For example, Num_Levels 10 takes the burger clip with no bundle load; Num_Levels
				// 20 falls through to the manager checks, tested in order, and the first one
				// present wins. If none is present, the clip set in the Inspector is kept.
				if (GameSetting.Num_Levels < 16)
				{
					audioSouce.clip = soundBurger;
				}
				else
				{
        if (FoodManager8.intance)
        {
          AssetBundleRequest content = GameSetting.bundleCakeShop.LoadAssetAsync<AudioClip>("CakeshopMusic");
          // Yielding the request suspends the coroutine until the asynchronous load finishes, so
          // the cast below reads a loaded asset.
          yield return content;
          AudioClip cc = content.asset as AudioClip;
					audioSouce.clip = cc;
        }
        else if (FoodManage4.instance)
        {
          AssetBundleRequest content = GameSetting.bundleCakeShop.LoadAssetAsync<AudioClip>("SushiMusic");
          yield return content;
          AudioClip cc = content.asset as AudioClip;
					audioSouce.clip = cc;
        }
        else if (FoodManage1.instance)
        {
          AssetBundleRequest content = GameSetting.bundleMexican.LoadAssetAsync<AudioClip>("MexicanMusic");
          yield return content;
          AudioClip cc = content.asset as AudioClip;
					audioSouce.clip = cc;
        }
        else if (FoodManage2.instance)
        {
          AssetBundleRequest content = GameSetting.bundleDonut.LoadAssetAsync<AudioClip>("DonutMusic");
          yield return content;
          AudioClip cc = content.asset as AudioClip;
					audioSouce.clip = cc;
        }
        else if (FoodManager7.intance)
        {
          AssetBundleRequest content = GameSetting.bundleSubway.LoadAssetAsync<AudioClip>("SunbwayMusic");
          yield return content;
          AudioClip cc = content.asset as AudioClip;
					audioSouce.clip = cc;
        }
        else if (FoodManager6.instance)
        {
          AssetBundleRequest content = GameSetting.bundleCakeShop.LoadAssetAsync<AudioClip>("PizzaMusic");
          yield return content;
          AudioClip cc = content.asset as AudioClip;
					audioSouce.clip = cc;
        }
        else if (FoodManager5.instance)
        {
          AssetBundleRequest content = GameSetting.bundleSeafood.LoadAssetAsync<AudioClip>("SeafoodMusic");
          yield return content;
          AudioClip cc = content.asset as AudioClip;
					audioSouce.clip = cc;
        }
        else if (FoodManager9.instance)
        {
          AssetBundleRequest content = GameSetting.bundleCream.LoadAssetAsync<AudioClip>("CreamSound");
          yield return content;
          AudioClip cc = content.asset as AudioClip;
					audioSouce.clip = cc;
        }
      }
		    
			
			isEnableSound = PlayerPrefsX.GetBool ("enableSound", true);
		if (isEnableSound) {
			audioSouce.Play();
		} else {
			// Pause rather than Stop keeps the playback position, so a later Play resumes where it
			// left off.
			audioSouce.Pause();
		}

		// Music volume comes from a separate key from the sound-effect volume, with 1 as the
		// default.
		audioSouce.volume = PlayerPrefs.GetFloat (GameConstan.valeMusic, 1f);
	}



	public void ClickSound()
	{
		// Flips the flag and saves it at once, so the next scene's OnInitData reads the new state.
		isEnableSound = !isEnableSound;
		PlayerPrefsX.SetBool ("enableSound",isEnableSound);
		if (isEnableSound) {
			audioSouce.Play ();
		} else {
			audioSouce.Pause ();
		}

	}

	public void PauseMusic()
	{
		audioSouce.Pause ();
	}
	public void PlayMusic()
	{
		audioSouce.Play ();
	}

	public void Sound_GameWin()
	{
		// Replaces the music clip on the same source, so the background track stops. Looping is
		// turned off so the jingle plays once, at the sound-effect volume rather than the music
		// volume.
		audioSouce.clip = sound_gamewin;
		audioSouce.loop = false;
		audioSouce.volume = SettingSoundMusic.volumSound;
		audioSouce.Play ();
	}

	public void Sound_GameLose()
	{
		audioSouce.clip = sound_gamelose;
		audioSouce.loop = false;
		audioSouce.volume = SettingSoundMusic.volumSound;
		audioSouce.Play ();
	}
}
