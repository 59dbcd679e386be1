/*
 * Shows a pop-in panel telling the player they lack coins. It displays the current coins, the
 * price and a gem amount filled by onSetData, and an upgrade button whose action is supplied
 * through onSetEvent. Both buttons stay disabled while the open and close tweens run, and are
 * enabled again when the open tween finishes or the close tween hides the object. Tweens run on
 * unscaled time, so the popup animates even when Time.timeScale is zero. A tutorial flag shifts
 * the panel down and swaps the confirm label.
 */
using DG.Tweening;
using Facebook.Unity;
using GameSupport;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UIPopupNotEnough : MonoBehaviour
{
    [SerializeField]
    private GameObject imgBlack;
    [SerializeField]
    private GameObject panelObject;
    [SerializeField]
    private Button btnUpgrade;
    [SerializeField]
    private Button btnClose;
    [SerializeField]
    private Text txtCoinPrice;
    [SerializeField]
    private Text txtCoinCurrent;
    [SerializeField]
    private Text txtCoin2;
    [SerializeField]
    private Text txtGem;
    [SerializeField]
    private Text txtOK;
    private void OnEnable()
    {
        // The root is reset to full scale and the panel to zero so each enable replays the pop-in
        // from nothing.
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.SetActive(true);
        if (TutorialUpgrade.isTutorial)
        {
            this.transform.localPosition = new Vector3(0, -80, 0);
            txtOK.text = LocalizationText.GetText("ui_138");
        }
        else
        {
            this.transform.localPosition = new Vector3(0, 0, 0);
            txtOK.text = "Ok";
        }
        // Two-step scale: overshoot to startScale with OutBack, then settle to realScale; buttons
        // unlock as soon as the first step completes.
        panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
            if (TutorialUpgrade.isTutorial)
            {
                txtOK.text = LocalizationText.GetText("ui_138");
            }
            OnUnLockButtons();
        });
        // Runs right after the tween is queued, before it can complete, so taps during the opening
        // animation are ignored.
        OnLockButtons();
    }

    private void Start()
    {
        OnSettingButtons();
        // Turns off multi-touch for the whole app, not only this popup.
        Input.multiTouchEnabled = false;
    }

    private void OnSettingButtons()
    {
        btnClose.onClick.AddListener(onClickCloseButton);
    }


    void onClickCloseButton()
    {
        OnLockButtons();
        imgBlack.SetActive(false);
        panelObject.transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true)
           .OnComplete(() =>
           {
               OnUnLockButtons();
               this.gameObject.SetActive(false);
           });
        SoundManager.instance.SoundButtonClosed();
    }
    public void ClosePopup()
    {
        imgBlack.SetActive(false);
        panelObject.transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true)
           .OnComplete(() =>
           {
               this.gameObject.SetActive(false);
           });
        SoundManager.instance.SoundButtonClosed();
    }

    void OnLockButtons()
    {
        btnUpgrade.enabled = false;
        btnClose.enabled = false;
    }
    void OnUnLockButtons()
    {
        btnUpgrade.enabled = true;
        btnClose.enabled = true;
    }
    public void onSetEvent(System.Action act)
    {
        // Clearing first means repeated calls replace the upgrade action instead of stacking it;
        // passing null leaves the button with no action.
        btnUpgrade.onClick.RemoveAllListeners();
        if (act != null)
        {
            btnUpgrade.onClick.AddListener(() =>
            {
                act();
                OnLogEvent();
            });
        }
        SoundManager.instance.SoundButtonClick();
    }
    public void onSetData(int coinPrice, int gem)
    {
        // Both current-coin labels show the same stored balance, read at the moment this is
        // called.
        txtCoinCurrent.text = GameConstan.GetCoin().ToString();
        txtCoinPrice.text = coinPrice.ToString();
        txtCoin2.text = GameConstan.GetCoin().ToString();
        txtGem.text = gem.ToString();
    }
    private void OnLogEvent()
    {
        var tutParams = new Dictionary<string, object>();
        tutParams["NewEco_Exchange_Gem_To_Coin_Upgrade"] = "NewEco_Exchange_Gem_To_Coin_Upgrade";
        FB.LogAppEvent("NewEco_Exchange_Gem_To_Coin_Upgrade", 1f, tutParams);
    }

}
