/*
 * Popup that skips the cupcake wait for gems. Once per second it copies the countdown text from
 * CupcakeManage and the gem price from SupportCupcake. A purchase ends the countdown and closes
 * the popup. Opening and closing play scale tweens in unscaled time.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CupcakeBuy : MonoBehaviour {
    public Text txtTime;
    public Text txtPrice;
    private int numGem;
    public Image imgBlack;
    public GameObject panelObject;
    private void OnApplicationPause(bool isPause)
    {
        // Pausing and resuming both refresh the shown time and price.
        if (isPause == false)
        {
            LoadTimeCount();
        }else
        {
            LoadTimeCount();
        }
    }

    private void OnEnable()
    {
        transform.localScale = Vector3.one;

        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        // Pops the panel from zero to startScale with an OutBack ease, then settles it at
        // realScale.
        panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetUpdate(true).SetEase(Ease.OutBack).OnComplete( () => {
            panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);

        });
    }

    // Use this for initialization
    void Start () {
        InvokeRepeating("LoadTimeCount", 0f, 1f);
    }
	
    private void LoadTimeCount()
    {
        txtTime.text = CupcakeManage.intance.txtTime.text;
        txtPrice.text = SupportCupcake.gemPassCupcake.ToString();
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

    public void ClickBuy()
    {
        SoundManager.instance.SoundButtonClick();
        // The price is read from the text that LoadTimeCount refreshes each second.
        int.TryParse(txtPrice.text, out numGem);
        if (GameConstan.GetGem() >= numGem)
        {
            GameConstan.AddGem(-numGem, true);

            UnityAnalyticsManager.Whisk_spending(numGem);

            // FinishCountTime deletes the stored deadline, so CheckStatusCupcake then shows the
            // collect button instead of the timer.
            CupcakeManage.intance.FinishCountTime();
            CupcakeManage.intance.CheckStatusCupcake();
            ClosePopup();
        }else
        {
            // With too few gems the purchase prompt opens only when there is internet; offline the
            // click only plays its sound.
            if (SkeletonIRVExample.HasInternet()) {
				GameSetting.ShowConfirmIAP (true);
			}
        }
    }
}
