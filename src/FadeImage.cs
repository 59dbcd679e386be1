using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FadeImage : MonoBehaviour {

    void Start()
    {
        // A zero-duration fade sets alpha to 0.6 straight away, so the 0.4s fade to 1 always
        // starts from the same point.
        gameObject.GetComponent<Image>().DOFade(0.6f, 0.0f);
        gameObject.GetComponent<Image>().DOFade(1, 0.4f);
    }

    // Update is called once per frame
    void Update () {
		
	}
}
