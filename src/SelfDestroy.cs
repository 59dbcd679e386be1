/*
 * Destroys its object time seconds after Start via name-based Invoke, first setting any
 * AudioSource volume to the sound setting.
 */
using UnityEngine;

public class SelfDestroy : MonoBehaviour {
    public float time;
    AudioSource audio;
	// Use this for initialization
	void Start () {
        audio = gameObject.GetComponent<AudioSource>();
        if (audio)
        {
            audio.volume = SettingSoundMusic.volumSound;
        }
        Invoke("destroy", time);
    }
	private void destroy()
    {
        Destroy(this.gameObject);
    }
}
