/*
 * Keeps one audio controller alive across scene loads that switches the mixer's exposed "isSound"
 * parameter between 0 dB and -80 dB; each enable turns sound back on.
 */
using UnityEngine;
using UnityEngine.Audio;

public class Immortal : MonoBehaviour
{
    public static Immortal instance;

    [SerializeField]
    private AudioMixer _audioMixed;

    private float unmute = 0f;
    private float mute = -80;
    
    private string sound = "isSound";
   

    void OnEnable()
    {
        _audioMixed.SetFloat(sound, 0f);
        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }
    public void MuteSound()
    {
        _audioMixed.SetFloat(sound, this.mute);
    }
    public void UnmuteSound()
    {
        _audioMixed.SetFloat(sound, this.unmute);
    }

}
