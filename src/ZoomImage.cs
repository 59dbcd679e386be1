/*
 * On every enable, pulses the object to 1.05 scale over 0.25s, then eases it back to 1 over
 * another 0.25s.
 */
using UnityEngine;

public class ZoomImage : MonoBehaviour {

    // Use this for initialization
    void OnEnable()
    {
        LeanTween.scale(this.gameObject, new Vector3(1.05f, 1.05f, 1), 0.25f).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
        {
            LeanTween.scale(this.gameObject, Vector3.one, 0.25f).setEase(LeanTweenType.easeOutBack);
        });
    }

    void Start()
    {

    }
}
