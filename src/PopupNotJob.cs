/*
 * Shows a popup with the current level number in two texts, one of them prefixed by localized
 * text. The panel scales in with a two-stage DOTween animation that ignores time scale. ClosePopup
 * scales it out and deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PopupNotJob : MonoBehaviour
{
    public Text txtLevel;
    public Text txtLv2;
    public Image imgBlack;
    public GameObject panelObject;
    void OnEnable()
    {
        txtLv2.text = GameSetting.Num_Levels + "";
        txtLevel.text = LocalizationText.GetText("ui_63") + " " + GameSetting.Num_Levels;
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
        });
    }

    void Start()
    {

    }

    void Update()
    {

    }
    /// <summary>
    /// Hides the dim background at once; the object is deactivated only after the close tween to
    /// endScale finishes.
    /// </summary>
    public void ClosePopup()
    {
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            this.gameObject.SetActive(false);
        });
        SoundManager.instance.SoundButtonClosed();
    }
}
