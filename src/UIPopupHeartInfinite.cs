/*
 * Infinite-heart popup that opens with a two-stage scale tween on unscaled time and copies the
 * remaining time from TopBarMap into its label. Closing shrinks the whole popup and destroys it.
 */
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

public class UIPopupHeartInfinite : MonoBehaviour {
    public Text txtTime;
    public Image imgBlack;
    public GameObject panelObject;

    #region STATE
    private void OnEnable() {
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        // Overshoots to startScale with OutBack, then settles to realScale, both ignoring time
        // scale.
        panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() => {
            panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
        });
        // Starts at once and repeats every 0.5 s until the object is destroyed. The label stays
        // unchanged when no TopBarMap exists.
        InvokeRepeating("OnCountDown", 0, 0.5f);
        // Opening this popup resets the pending purchase type to NONE.
        ShopManager.iapBuyType = IAP_BUY_TYPE.NONE;
    }
    #endregion

    private void OnCountDown() {
        if (TopBarMap.instance) {
            txtTime.text = TopBarMap.instance.count;
        }
    }

    public void ClosePopup() {
        imgBlack.gameObject.SetActive(false);
        // Destruction waits for the shrink to finish.
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() => {
            Destroy(gameObject);
        });
        SoundManager.instance.SoundButtonClosed();
    }
}
