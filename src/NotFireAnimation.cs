/*
 * Plays an appear animation for this object when GameConstan.notFire is set, unless
 * NotFireBoost.isUsedFromPause is true. In decorate mode or when notFire is off, the object hides
 * itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NotFireAnimation : MonoBehaviour {
    public AudioSource audioSource;
    // Use this for initialization
    void Start () {
        // The sound stays muted unless the animation runs and applies the saved volume, which
        // defaults to 1.
        audioSource.volume = 0;
        if (!GameSetting.isDecorate) {
            if (!GameConstan.notFire) {
                gameObject.SetActive(false);
            }
            else {
                if (!NotFireBoost.isUsedFromPause) {
                    StartCoroutine(StartAnimation());
                }
            }
        }
        else {
            gameObject.SetActive(false);
        }
    }

    void OnEnable() {
    }

    /// <summary>
    /// Holds the object at scale zero for one frame, jumps to 0.8 with a star effect as a child,
    /// then pulses to 1.1, 0.9 and 1.0 over 1.2 s on unscaled time.
    /// </summary>
    IEnumerator StartAnimation() { 
        transform.localScale = Vector3.zero;
        yield return new WaitForEndOfFrame();
        audioSource.volume = PlayerPrefsX.GetFloat(GameConstan.valeSound, 1f);
        transform.localScale = new Vector3(0.8f, 0.8f, 1);
        GameObject Starr = Instantiate(Resources.Load("Prefab/starUpgrade"), Vector3.one, Quaternion.identity) as GameObject;
        Starr.transform.parent = transform;
        Starr.transform.localScale = Vector3.one;
        Starr.transform.localPosition = Vector3.zero;
        Starr.SetActive(true);
        LeanTween.scale(gameObject, new Vector3(1.1f, 1.1f, 1), 0.5f).setUseEstimatedTime(true).setOnComplete(() =>
        {
            LeanTween.scale(gameObject, new Vector3(0.9f, 0.9f, 1), 0.5f).setUseEstimatedTime(true).setOnComplete(() =>
            {
                LeanTween.scale(gameObject, new Vector3(1f, 1f, 1), 0.2f).setUseEstimatedTime(true).setOnComplete(() =>
                {

                });
            });
        });
    }
}
