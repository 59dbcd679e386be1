/*
 * Gem dialog with a dimmed backdrop that can send the player to the gem tab of the shop. Start
 * pops the dialog in and then fades the backdrop in. OnSetData picks the message and the text
 * fitting. The two button handlers either open the shop or shrink the dialog, and the dialog is
 * destroyed in both cases.
 */
using DG.Tweening;
using DG.Tweening.Core;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

public class ConfirmPopupIAP : MonoBehaviour
{
    GameObject popupIAP;
    public Image imgBlack;
    public Text txtContent;

    void Start()
    {
        transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        // The backdrop starts fully transparent and fades to fadeAmount only after the first
        // scale-in step finishes.
        GameSupportUI.OnSetAlphaImage(imgBlack, 0f);
        transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetUpdate(true).SetEase(Ease.OutBack).
            OnComplete(() =>
            {
                transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
                imgBlack.DOFade(GameSupportUI.fadeAmount, GameSupportUI.timeFade).SetUpdate(true);
            });
        Button[] arrButton = transform.GetComponentsInChildren<Button>();
        for (int i = 0; i < arrButton.Length; i++)
        {
            Debug.Log("点击进入商店=" + arrButton[i].name);
            // Any child button named exactly "Buy" is hidden; other buttons are left as they are.
            if (arrButton[i].name.Equals("Buy"))
                arrButton[i].gameObject.SetActive(false);
        }
    }

    public void OnSetData(bool isNotEnoughGem = true)
	{
        // The default true shows the ui_99 text; passing false shows ui_100 instead.
        if(isNotEnoughGem)
            txtContent.text = LocalizationText.GetText("ui_99");
        else
            txtContent.text = LocalizationText.GetText("ui_100");
        // Best fit is turned off for the JA and CN language codes and turned on for every other
        // code.
        if (LocalizationText.GetLanguage() == "JA" || LocalizationText.GetLanguage() == "CN")
        {
            txtContent.resizeTextForBestFit = false;
        }
        else
        {
            txtContent.resizeTextForBestFit = true;
        }
    }

    public void ClickButton()
    {
        GameSetting.OnShowShop(IAP_TAB.TAB_GEM, () =>
        {
            SoundManager.instance.SoundButtonClick();
            // The IAP event state is set inside the shop's callback, just before the dialog is
            // destroyed.
            IAPControler.IAP_eventState = IAP_State.IAP_store_opened_during_gameplay;
            Destroy(gameObject);
        });
    }

    public void ButtonClosed()
    {
        imgBlack.gameObject.SetActive(false);
        SoundManager.instance.SoundButtonClosed();
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }
}
