/*
 * Shows a boost information popup that pops in when enabled and shrinks out when closed.
 * ItemBoostShop activates it and then writes the icon, title and text fields.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameSupport;

public class InfoBoost : MonoBehaviour
{
    public static InfoBoost instance;
    public Image icon;
    public Text title;
    public Text textContent;
    public Image imgBlack;
    public GameObject panelObject;

    void OnEnable()
    {
        instance = this;
        // The root scale is reset here because ClosedInfo shrinks the root to endScale before
        // deactivating it. SetUpdate(true) runs both tweens on unscaled time, so they play while
        // the game is paused.
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
        });
    }

    void Start()
    {

    }

    public void ClosedInfo()
    {
        SoundManager.instance.SoundButtonClosed();
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
}
