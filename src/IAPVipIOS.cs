/*
 * Shows a purchase popup for one of two VIP packs, picked by the static parkVip. On enable it
 * registers itself as the static instance and grows the panel from zero in two chained tweens. It
 * fills the button with the matching price text from IAPVip, and fills the body with localized
 * text whose "[]" is replaced by that pack's first reward value. ClickBuy buys the matching
 * product, and ClosedPopup shrinks and hides the popup.
 */
using System;
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

public class IAPVipIOS : MonoBehaviour {
    public static IAPVipIOS intance;

    /// <summary>
    /// 1 selects the first pack and any other value selects the second; set it before enabling,
    /// since OnEnable reads it once for the texts.
    /// </summary>
    public static int parkVip = 1;

    public Text txtButtonBuy;
    public Text txtContent;
    public Image imgBlack;
    public GameObject panelObject;
    public GameObject loadingWaitIapInit, popupErorrIAP, loadingObject;

    void OnEnable() {
        intance = this;

        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        // SetUpdate(true) makes both stages ignore the time scale, so the popup animates even
        // while the game is paused.
        panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete (() => {
            panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
        });

        string text = LocalizationText.GetText("991");

        if (parkVip == 1) {
            txtButtonBuy.text = IAPVip.intance.txtVip1.text;
            text = text.Replace("[]", GameSetting.rewardIAPVip1[0].ToString());
        } else {
            txtButtonBuy.text = IAPVip.intance.txtVip2.text;
            text = text.Replace("[]", GameSetting.rewardIAPVip2[0].ToString());
        }

        txtContent.text = text;
    }

    void Start() {
    }

    public void ClickBuy() {
        if (parkVip == 1) {
            IAPControler.instance.BuyProductID("com.fenroza.cookit.vip1new");
        } else {
            IAPControler.instance.BuyProductID("com.fenroza.cookit.vip2");
        }
    }

    public void PrivacyPolicy() {
        Application.OpenURL("");
    }

    public void ClosedPopup() {
        SoundManager.instance.SoundButtonClosed();
        imgBlack.gameObject.SetActive(false);
        // This shrinks the root rather than the panel; OnEnable sets the root back to scale one,
        // so the next opening starts at full size.
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate (true).OnComplete (() => {
            gameObject.SetActive(false);
        });
    }
    void ScalePanelToRealScale(){
        panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate (true);
    }
}
