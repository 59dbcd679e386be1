/*
 * Loads four audio clips in a row in one coroutine and publishes them in static fields for other
 * scripts to read. Each clip comes from a remote address while isDownloadDoneAudio is false,
 * otherwise from a file under the persistent data path.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using DownLoadLibrary;

public class DownloadAudio : MonoBehaviour {

	public static AudioClip menuClip;
	public static AudioClip burgerClip;
	public static AudioClip donutClip;
	public static AudioClip sushiClip;
	private bool isDownloadDoneAudio;

	private string pathAudioMenu = "https://media.example/audio/menu-music.mp3";
	private string pathAudioBurger = "https://media.example/audio/menu-music.mp3";
	private string pathAudioDonut = "https://media.example/audio/menu-music.mp3";
	private string pathAudioSushi = "https://media.example/audio/menu-music.mp3";


	void Start () {
		// Keeping this object across scene loads lets the coroutine finish and the static clips
		// stay filled after a scene change.
		Object.DontDestroyOnLoad(gameObject);
		StartCoroutine(isDownloadingAudio(pathAudioMenu));
	}

	IEnumerator isDownloadingAudio (string url) {
		WWW www = new WWW(pathAudioMenu);
		if( isDownloadDoneAudio ){
			www = new WWW("URI=file:"+Application.persistentDataPath+
				"/videoMenu.ogg");
		}
		// Each request is awaited before the next starts, so the clips fill in order, menu first
		// and sushi last; a field stays null until its request ends.
		yield return www;
		menuClip = www.GetAudioClip();
		menuClip.name = "videoMenu";
		// Only the menu clip is written to disk, and only when the flag is false.
		if( !isDownloadDoneAudio ){
			//audio file to disk
			SavWav.Save("videoMenu",menuClip);}

	//audioBurger

		WWW www2 = new WWW(pathAudioBurger);
		if( isDownloadDoneAudio ){
			www2 = new WWW("URI=file:"+Application.persistentDataPath+
				"/videoBurger.ogg");
		}
		yield return www2;
		burgerClip = www2.GetAudioClip();
		burgerClip.name = "videoBurger";

	//audioDonut

		WWW www3 = new WWW(pathAudioDonut);
		if( isDownloadDoneAudio ){
			www3 = new WWW("URI=file:"+Application.persistentDataPath+
				"/videoDonut.ogg");
		}
		yield return www3;
		donutClip = www3.GetAudioClip();
		donutClip.name = "videoDonut";
		WWW www4 = new WWW(pathAudioSushi);
		if( isDownloadDoneAudio ){
			www4 = new WWW("URI=file:"+Application.persistentDataPath+
				"/videoSushi.ogg");
		}
		yield return www4;
		sushiClip = www4.GetAudioClip();
		sushiClip.name = "videoSushi";
		www.Dispose();
		www = null;
	}
}
