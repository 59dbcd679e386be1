/*
 * Language selection popup. Each time it is enabled it repaints every flag button as selected or
 * deselected from the saved language, then plays the shared two-stage scale-in. Closing shrinks it
 * and only deactivates it, so the same instance is reused and OnEnable repaints the flags next
 * time.
 */
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;
public class UIPopupMoreLanguage : MonoBehaviour {
    public ModelLanguage[] modelLanguage;
    public Image imgBlack;
    public GameObject panelObject;

    private void Start() {

    }

    #region STATE
    private void OnEnable() {
        OnRefreshFlagPopup();
        OnSettingButton();
        transform.localScale = Vector3.zero;
        // The net effect resets scale to one after ClosedPopup shrank it to endScale.
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() => {
            panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
        });
    }
    #endregion
    private void OnSettingButton() {
    }
    public void OnRefreshFlagPopup() {
        foreach (ModelLanguage item in modelLanguage) {
            // The saved IdCountry integer is cast to Language. GetInt returns 0 for a missing key,
            // so the Language value 0 shows as selected then.
            if (item.language == (Language)PlayerPrefs.GetInt("IdCountry")) {
                // Sprites are looked up by the enum member's name string.
                item.gameObject.GetComponent<Image>().sprite = SettingControler.intance.OnGetFlagSelected(item.language.ToString());
            }
            else {
                item.gameObject.GetComponent<Image>().sprite = SettingControler.intance.OnGetFlagDeSelected(item.language.ToString());
            }
        }
    }

    public void ClosedPopup() {
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() => {
            // Only deactivates, so the popup keeps its state for reuse.
            gameObject.SetActive(false);
        });
        SoundManager.instance.SoundButtonClosed();
    }
}
