/*
 * Popup whose only action is closing. Enabling it resets its scale, shows the dark backdrop and
 * pops the panel in. ClosePopup hides the backdrop, shrinks the popup and deactivates it when the
 * tween ends.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CupcakeLimit : MonoBehaviour {
    public Image imgBlack;
    public GameObject panelObject;

    private void OnEnable()
    {
        // ClosePopup leaves the root at endScale, so resetting it here makes a reopened popup
        // start at full size.
        transform.localScale = Vector3.one;

        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetUpdate(true).SetEase(Ease.OutBack).OnComplete(() => {
            panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);

        });
    }

    // Use this for initialization
    void Start () {
		
	}
	

    public void ClosePopup()
    {
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
        SoundManager.instance.SoundButtonClosed();
    }
}
