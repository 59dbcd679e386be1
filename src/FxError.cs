/*
 * Shows the failure popup for an endless run. OnEnable picks an icon and message from
 * GameSetting.typeError, reveals the message after 0.5 seconds and pops the icon in after 1.5
 * seconds, all on unscaled time, and plays the lose sound. ShowPopupFinishEndless hands over to
 * EndlessManager's finish popup and hides this one.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FxError : MonoBehaviour
{
    [SerializeField]
    private Image iconError;
    [SerializeField]
    private Sprite sprTrash;
    [SerializeField]
    private Sprite sprBurn;
    [SerializeField]
    private Sprite sprCustomer;
    [SerializeField]
    private Text txtError;

    private void OnEnable()
    {
        txtError.transform.parent.gameObject.SetActive(false);
        iconError.gameObject.SetActive(false);

        // A type other than these three leaves the sprite and text from the previous showing.
        if (GameSetting.typeError == GameSetting.TypeError.NoBurn)
        {
            iconError.sprite = sprBurn;
            txtError.text = LocalizationText.GetText("ui_216");
        }
        else if (GameSetting.typeError == GameSetting.TypeError.NoCusLeave)
        {
            iconError.sprite = sprCustomer;
            txtError.text = LocalizationText.GetText("ui_215");
        }
        else if (GameSetting.typeError == GameSetting.TypeError.NoCus)
        {
            iconError.sprite = sprTrash;
            txtError.text = LocalizationText.GetText("ui_217");
        }

        // Best-fit resizing is off for Japanese and Chinese and on for every other language.
        if (LocalizationText.GetLanguage() == "JA" || LocalizationText.GetLanguage() == "CN")
        {
            txtError.resizeTextForBestFit = false;
        }
        else
        {
            txtError.resizeTextForBestFit = true;
        }
        DOVirtual.DelayedCall(0.5f, () =>
           {
               txtError.transform.parent.gameObject.SetActive(true);
           }).SetUpdate(true);
        DOVirtual.DelayedCall(1.5f, () =>
        {
            iconError.gameObject.SetActive(true);
            // The icon bounce grows to 1.2, shrinks to 0.85, then settles at 1 over 0.9 seconds.
            iconError.transform.DOScale(new Vector3(1.2f, 1.2f, 1), 0.4f).SetUpdate(true).OnComplete(() =>
            {
                iconError.transform.DOScale(new Vector3(0.85f, 0.85f, 1), 0.3f).SetUpdate(true).OnComplete(() =>
                {
                    iconError.transform.DOScale(Vector3.one, 0.2f).SetUpdate(true).OnComplete(() =>
                    {

                    });
                });
            });
        }).SetUpdate(true);
        BackgroudMusic.Intance.Sound_GameLose();



    }

    public void ShowPopupFinishEndless()
    {
        EndlessManager.instance.ShowPopupFinish();
        gameObject.SetActive(false);
    }
}
