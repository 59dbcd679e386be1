using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FadeDown : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
		
	}

    /// <summary>
    /// Snaps the image toward half alpha, then fades it out over 0.6s.
    /// </summary>
    void Start() {
      gameObject.GetComponent<Image>().DOFade(0.5f, 0.05f);
      gameObject.GetComponent<Image>().DOFade(0, 0.6f).OnComplete(() =>
      {
          // Once invisible, the image stops catching raycasts so it no longer blocks clicks
          // beneath it.
          gameObject.GetComponent<Image>().raycastTarget = false;
      });
    }
    
	// Update is called once per frame
	void Update () {
		
	}
}
