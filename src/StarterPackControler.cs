/*
 * Controls the starter pack purchase popup: it animates in, shows the reward contents and a price,
 * and runs a one-second countdown for whichever offer phase PlayerPrefs marks active. The string
 * key HasOffer1 with deadline TimePack1 marks the first timed offer, and HasOffer with date
 * TimePack marks the later offer. When the first countdown expires, CheckFirstTimeFinish moves to
 * the later offer, a last-chance state, or no offer. TimeOffer reads and writes the same keys, and
 * this class updates that map button on close. Closing scales the popup out, destroys it and hands
 * control back to the win or lose flow.
 */
using System;
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

public class StarterPackControler : MonoBehaviour
{
    public UIEffectHandle uiEffectHandle;
    [SerializeField]
    private Text rewardCoin;
    [SerializeField]
    private Text rewardGem;
    [SerializeField]
    private Text txtOfferEndIn;
    [SerializeField]
    private Text txtBoost1;
    [SerializeField]
    private Text txtBoost2;
    [SerializeField]
    private Text txtBoost3;
    [SerializeField]
    private Text txtInfiniteHeart;
    [SerializeField]
    private GameObject PopupWaring;

    public Text startPackPrice;
    [SerializeField]
    private Text txtTimeOffer;
    [SerializeField]
    private Text txtPercent;
    [SerializeField]
    private GameObject objSale;
    [SerializeField]
    private GameObject objInfor;
    /// <summary>
    /// Set in Awake; TimeOffer tests it to know whether this popup exists.
    /// </summary>
    public static StarterPackControler intance;
    /// <summary>
    /// True while a sale applies; it selects the sale product in ClickBuy and decides whether
    /// closing ends the first offer.
    /// </summary>
    private bool hasOffer;
    private String txtHour;
    private String txtMinute;
    private String txtSecond;
    private float countTime;
    private DateTime _timeLog;

    public Image imgBlack;
    public GameObject panelObject;

    public GameObject loadingWaitIapInit;

    public static bool isScalePopup;

    public const int ORDER_IN_LAYER = 10;

    private void Awake()
    {
        intance = this;
    }

    /// <summary>
    /// There are two opening styles: a scale pop when isScalePopup is set, or a drop from above
    /// with a small bounce. Both end by refreshing the offer state.
    /// </summary>
    void OnEnable()
    {
        if (isScalePopup)
        {
            //Open
            transform.localScale = Vector3.one;
            panelObject.transform.localScale = Vector3.zero;
            imgBlack.gameObject.SetActive(true);

            // SetUpdate(true) puts the tween on unscaled time, so it still runs when the time
            // scale is zero.
            panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true)
            .OnComplete(() => 
            {
                panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
            });
        }
        else
        {
            this.transform.localPosition = new Vector3(0, 781f);
            this.transform.localScale = Vector3.one;
            // Falls from y 781 past the rest point to -20, rebounds to 20, then settles at 0,
            // taking 0.95 seconds in total.
            LeanTween.moveLocalY(this.gameObject, -20f, 0.5f).setEase(LeanTweenType.easeInOutSine).setOnComplete(() =>
            {
                LeanTween.moveLocalY(this.gameObject, 20f, 0.25f).setEase(LeanTweenType.easeInOutSine).setOnComplete(() =>
                {
                    LeanTween.moveLocalY(this.gameObject, 0, 0.2f).setEase(LeanTweenType.easeInOutSine);
                });
            });
        }

        updateState();
    }


    void Start()
    {
        var reward = DataManager.Instance.rewardBuyStarterPack;
        rewardCoin.text = "x" + reward.coin;
        rewardGem.text = "x " + reward.whisk;
        // The infinite heart amount is divided by 3600 for display, so 7200 shows as 2.
        txtInfiniteHeart.text = (reward.infiniteHeart / 3600).ToString();
        txtBoost1.text = reward.boostIce.ToString();
        txtBoost2.text = reward.boostCake.ToString();
        txtBoost3.text = reward.boostServe.ToString();
    }

    private void OnApplicationPause(bool isPause)
    {
        if (!isPause)
        {
            updateState();
        }
    }

    public void updateState()
    {
        // The loading overlay covers the popup until in-app purchase setup reports done; prices
        // are only written after that.
        if (IAPControler.isInitDone==true)
        {
            this.loadingWaitIapInit.SetActive(false);
        }
        else
        {
            this.loadingWaitIapInit.SetActive(true);
        }
        if (GameSetting.isShowLastChange)
        {
            txtTimeOffer.text = LocalizationText.GetText("ui_14");
        }

        // The first offer takes priority over the later one. Only the exact string "true" counts,
        // so "No" or a missing key both mean off.
        if (PlayerPrefs.GetString("HasOffer1") == "true")
        {
            // callback nay la do restore PlayerPrefs tu web ve se bi trung  !PlayerPrefs.HasKey("TimePack1") => set 8H offer.
            if (!PlayerPrefs.HasKey("TimePack1"))
            {
                // The deadline is saved with DateTime.ToString and read back with DateTime.Parse,
                // both in the current culture.
                PlayerPrefs.SetString("TimePack1", DateTime.Now.AddHours(GameSetting.FirstTimeOffer).ToString());
            }
            hasOffer = true;
            GameSetting.HasOffer1 = true;
            // The countdown ticks immediately and then every second.
            InvokeRepeating("CountDownTimeFirst", 0f, 1f);
            SetInfor();
            OnShowCountDown();
        }
        else if (PlayerPrefs.GetString("HasOffer") == "true")
        {
            hasOffer = true;
            InvokeRepeating("CountDownTimeLast", 0f, 1f);
            SetInfor();
            OnShowCountDown();
        }
        else
        {
            objInfor.SetActive(false);
            if (IAPControler.isInitDone == true)
            {
                // Index 6 holds the regular price; SetInfor uses index 7 for the sale price.
                startPackPrice.text = GameSetting.localPriceArray[6];
            }
            objSale.SetActive(false);
            txtTimeOffer.gameObject.SetActive(false);
        }
    }


    private void OnShowCountDown()
    {
        if(GameSetting.showCountDown == 1){
            objInfor.SetActive(true);
        }else{
            objInfor.SetActive(false);
        }
    }

    /// <summary>
    /// Runs when the first countdown reaches zero or passes it. The first time, or while the later
    /// offer is active, it records LastShowOffer. It then either switches to the later countdown or
    /// shows the last-chance text and stops all invokes. Once last chance has been shown and there
    /// is no later offer, the first offer is cleared for good.
    /// </summary>
    public void CheckFirstTimeFinish()
    {
        //check Last chance
        if (!PlayerPrefs.HasKey("LastShowOffer") || (PlayerPrefs.HasKey("LastShowOffer") && PlayerPrefs.GetString("HasOffer") == "true"))
        {
            PlayerPrefs.SetInt("LastShowOffer", 1);
            //check xem buy 16 offer
            if (PlayerPrefs.GetString("HasOffer") == "true")
            {
                hasOffer = true;
                CancelInvoke("CountDownTimeFirst");
                InvokeRepeating("CountDownTimeLast", 0f, 1f);
                SetInfor();
            }
            else
            {
                hasOffer = true;
                txtTimeOffer.text = LocalizationText.GetText("ui_14");
                if (TimeOffer.intance)
                {
                    TimeOffer.intance.SetTextLastChange();
                }
                SetInfor();
                // CancelInvoke with no name stops every repeating call on this component,
                // including CountDownTimeFirst.
                CancelInvoke();
            }
        }
        else
        {
            // check xem lastchance countdown chạy xong chưa
            // xác nhận là xong, trả giao diện về trạng thái bth
            hasOffer = false;
            SetImageNotOffer();
            PlayerPrefs.DeleteKey("TimePack1");
            // Any value other than "true" keeps updateState from re-entering the first offer.
            PlayerPrefs.SetString("HasOffer1", "No");
            CancelInvoke();

        }
    }

    /// <summary>
    /// Resets the popup to the regular price only when no offer is active; with an offer it just
    /// reapplies the countdown visibility.
    /// </summary>
    public void SetImageNotOffer()
    {
        if (!hasOffer)
        {
            if (IAPControler.isInitDone == true)
            {
                startPackPrice.text = GameSetting.localPriceArray[6];
            }
            objInfor.SetActive(false);
            objSale.SetActive(false);
            txtTimeOffer.gameObject.SetActive(false);
            GameSetting.HasOffer = false;
        }
        else
        {
            OnShowCountDown();
        }
    }

    public void closeStarterPack()
    {
        // Closing while hasOffer is set and both LastShowOffer and TimePack1 exist ends the first
        // offer, so a last-chance popup is dismissed once and for all.
        if (hasOffer && PlayerPrefs.HasKey("LastShowOffer") && PlayerPrefs.HasKey("TimePack1"))
        {
            hasOffer = false;
            GameSetting.isShowLastChange = false;
            PlayerPrefs.DeleteKey("TimePack1");
            PlayerPrefs.SetString("HasOffer1", "No");
        }

        // With no offer left, the map button either resumes the later offer countdown or drops its
        // gift icon.
        if (!hasOffer && TimeOffer.intance != null)
        {
            if (PlayerPrefs.GetString("HasOffer") == "true")
            {
                TimeOffer.intance.updateStateOffer();
            }
            else
            {
                TimeOffer.intance.SetImageLastChange();
            }
        }

        // If the popup opened over a win or lose screen, closing continues that screen's flow.
        if (GameManage.instance && GameManage.instance._gameWin.active)
        {
            GameManage.instance.Great();
        }
        else if (GameManage.instance && GameManage.instance._gameLose.active)
        {
            GameLost.intance.BackMap();
        }

        this.imgBlack.gameObject.SetActive(false);
        // The popup is destroyed only after the close tween ends, while the flags below are reset
        // at once.
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            if (ShopManager.iapBuyType != IapBuyType.None && UIMapHandle.Instance != null)
            {
                UIMapHandle.Instance.OnInitPopupHeartInfinite();
            }
            Destroy(this.gameObject);
            if (GameSetting._isIap || GameSetting.isTapStarterPack)
            {
                // CouterAds grows by one per close after a purchase or a tap on the pack, and
                // stops at 3.
                if (GameSetting.CouterAds < 3)
                {
                    GameSetting.CouterAds++;
                }
            }
        }
        );

        GameSetting._isShowAdsOrSpOnMap = false;
        GameSetting.isTapStarterPack = false;

    }

    /// <summary>
    /// Counts down to 23:59:00 on the date stored in TimePack, ignoring that value's time of day.
    /// hourLeft folds whole days into hours, so 1 day 2 h 5 min 7 s shows as 26h 05m 07.
    /// </summary>
    void CountDownTimeLast()
    {
        string hour, minute, second;
        DateTime dt = DateTime.Parse(PlayerPrefs.GetString("TimePack"));
        DateTime endTime = new DateTime(dt.Year, dt.Month, dt.Day, 23, 59, 0);
        TimeSpan t = endTime - DateTime.Now;
        int hourLeft = (t.Hours + (t.Days * 24));

        hour = "" + hourLeft;
        if (t.Minutes >= 10)
        {
            minute = "" + t.Minutes;
        }
        else
        {
            minute = "0" + t.Minutes;
        }

        if (t.Seconds >= 10)
        {
            second = "" + t.Seconds;
        }
        else
        {
            second = "0" + t.Seconds;
        }

        if (t.Hours > 0)
        {
            txtHour = hour + "";
            txtMinute = minute + "";
            txtSecond = second + "";
            txtTimeOffer.text = txtHour + "h " + txtMinute + "m " + txtSecond;

        }
        else
        {
            txtHour = "00";
            txtMinute = minute + "";
            txtSecond = second + "";
            txtTimeOffer.text = txtHour + "h " + txtMinute + "m " + txtSecond;
        }

        // Both branches end the later offer: exactly zero remaining, or any negative component
        // once the deadline is past.
        if (t.Hours == 0 && t.Minutes == 0 && t.Seconds == 0)
        {
            PlayerPrefs.DeleteKey("TimePack");
            PlayerPrefs.DeleteKey("HasOffer");
            hasOffer = false;
            SetImageNotOffer();
            CancelInvoke();
        }
        else if (t.Hours < 0 || t.Minutes < 0 || t.Seconds < 0)
        {
            PlayerPrefs.DeleteKey("TimePack");
            PlayerPrefs.DeleteKey("HasOffer");
            hasOffer = false;
            SetImageNotOffer();
            CancelInvoke();
        }
    }

    /// <summary>
    /// Counts down to the full stored TimePack1 timestamp, to the second. The key check stops a
    /// tick that lands after the key was deleted.
    /// </summary>
    void CountDownTimeFirst()
    {
        if (!PlayerPrefs.HasKey("TimePack1"))
        {
            return;
        }

        string hour, minute, second;
        DateTime dt = DateTime.Parse(PlayerPrefs.GetString("TimePack1"));
        DateTime endTime = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
        TimeSpan t = endTime - DateTime.Now;
        int hourLeft = (t.Hours + (t.Days * 24));

        hour = "" + hourLeft;
        if (t.Minutes >= 10)
        {
            minute = "" + t.Minutes;
        }
        else
        {
            minute = "0" + t.Minutes;
        }

        if (t.Seconds >= 10)
        {
            second = "" + t.Seconds;
        }
        else
        {
            second = "0" + t.Seconds;
        }

        if (t.Hours > 0)
        {
            txtTimeOffer.text = hour + "h " + minute + "m " + second;
        }
        else
        {
            txtTimeOffer.text = "00h " + minute + "m " + second;
        }

        // Expiry goes to CheckFirstTimeFinish, which decides the next phase instead of clearing
        // the offer here.
        if (t.Hours == 0 && t.Minutes == 0 && t.Seconds == 0)
        {
            CheckFirstTimeFinish();
        }
        else if (t.Hours < 0 || t.Minutes < 0 || t.Seconds < 0)
        {
            CheckFirstTimeFinish();
        }
    }

    void SetInfor()
    {
        if (IAPControler.isInitDone == true)
        {
            startPackPrice.text = GameSetting.localPriceArray[7];
        }
        // Without both price strings the discount label keeps its previous text.
        if (GameSetting.priceStaterPack == null || GameSetting.priceOfferStaterPack == null)
            return;
        float priceBuy = float.Parse(GameSetting.priceStaterPack);
        float priceOffer = float.Parse(GameSetting.priceOfferStaterPack);
        // The discount is a share of the regular price: 4.99 regular and 1.99 sale gives about
        // 60.1, which the "####" format shows as 60%.
        float percent = ((priceBuy - priceOffer) / priceBuy) * 100;
        txtPercent.text = percent.ToString("####") + "%\nOff";
    }

    public void ClickBuy()
    {
        // Once the purchase key exists, further buy taps do nothing.
        if (PlayerPrefs.HasKey("is_buy_starter_pack")) return;
        if (SkeletonIRVExample.HasInternet())
        {
            // The IAP type is set before buying. The sale product is chosen while hasOffer is
            // true, and the analytics event is sent only for the regular product.
            IAPItem.typeIapCurrent = IAPType.STARTER_PACK;
            if (hasOffer)
            {
                IAPControler.instance.BuyProductID("com.fenroza.cookit.starterpacksale");
            }
            else
            {
                IAPControler.instance.BuyProductID("com.fenroza.cookit.starterpack");
                UnityAnalyticsManager.Starter_pack_purchase_clicked();
            }
        }
        else
        {
            GameSetting.showNoInternetPopup();
        }
    }

    public void CheckCloseStaterPack()
    {
        SoundManager.instance.SoundButtonClosed();
        closeStarterPack();
    }

    public void OnShowEffect(ModelReward reward)
    {
        uiEffectHandle.gameObject.SetActive(true);
        // The effect draws at sorting order 10. Claiming the reward closes the popup through the
        // same path as the close button.
        uiEffectHandle.OnStartEffect(reward, ORDER_IN_LAYER);
        uiEffectHandle.callBackClaim = () => {
            closeStarterPack();
        };
    }
}
