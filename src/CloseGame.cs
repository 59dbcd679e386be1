using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CloseGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// iPad screens start 50 units higher and settle 100 units higher than other screens.
		if (GameSetting.ScreenIpad ()) {
			gameObject.transform.localPosition = new Vector3 (436, 300, 1);
			// Slides down from 300 to 200 over half a second on unscaled time.
			gameObject.transform.DOLocalMoveY (200, 0.5f).SetUpdate(true);
		} else {
			gameObject.transform.localPosition = new Vector3 (436, 250, 1);
			gameObject.transform.DOLocalMoveY (100, 0.5f).SetUpdate(true);
		}

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
