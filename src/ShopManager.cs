/*
 * Runs the in-game shop popup, which has gem, boost, free and bundle tabs. Enabling it hides the
 * root at zero scale, fills the sale labels and starts a polling loop. Every half second of real
 * time, that loop decides from stored timestamps, win counts and tutorial keys in PlayerPrefs
 * whether the free daily gift and the rotational boost sale can be claimed. Start registers the
 * static instance, wires the buttons and rebuilds the static list of unlocked boost kinds that the
 * sale picks from. ActiveShop scales the panel in and logs which screen opened the store, and
 * ClosedPopup scales it out and deactivates it.
 */
using DG.Tweening;
using GameSupport;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour
{
    [SerializeField]
    private Button btnTabGem;
    [SerializeField]
    private Button btnTabFree;
    [SerializeField]
    private Button btnTabBoost;
    [SerializeField]
    private Button btnTabBudles;
    [SerializeField]
    private Text txtSale;
    [SerializeField]
    private Text txtSale2;
    [SerializeField]
    private Text txtSale3;
    [SerializeField]
    private Text txtSales4;
    [SerializeField]
    private Text txtAllBoost1;
    [SerializeField]
    private Text txtAllBoost2;
    [SerializeField]
    private Text txtOrganic;
    [SerializeField]
    private Text txtTelfonCoating;
    [SerializeField]
    private Text txtHappyHour;
    [SerializeField]
    private Text txtLollipop;
    [SerializeField]
    private Text txtWarpSpeed;
    [SerializeField]
    private Text txtGroceries;
    [SerializeField]
    private Button btnDailyReward;
    [SerializeField]
    private Button btnRotationSale;
    [SerializeField]
    private Text txtDailyRewardTimer;
    [SerializeField]
    private Text txtRotationalSaleTimer;
    [SerializeField]
    private Image imgRibbonDailyReward;
    [SerializeField]
    private Image imgRedDotBundle;
    [SerializeField]
    private Image imgRedDotBoost;
    [SerializeField]
    private Image imgGiftDailyReward;
    public UIDailyReward uiDailyReward;
    [SerializeField]
    private UIEffectHandle uiEffectHandle;
    public BoostShopControler boostShopController;
    [SerializeField]
    private GameObject tapGem;
    [SerializeField]
    private GameObject tapBoosts;
    [SerializeField]
    private GameObject tapFree;
    [SerializeField]
    private GameObject tapBundles;
    public GameObject layoutBoosts;
    public ScrollRect scrollBoost;
    [SerializeField]
    public GameObject popupBuyGem;
    [SerializeField]
    public GameObject popupBoostShop;
    [SerializeField]
    public GameObject popupFree;
    [SerializeField]
    public GameObject popuBundles;
    public Image imgBlack;
    public GameObject panelObject;
    /// <summary>
    /// Counts wins toward the free daily gift and keeps the count in PlayerPrefs so it survives
    /// restarts. OnCountDownTimer unlocks the gift at 2 or more, and claiming the gift resets the
    /// count to 0.
    /// </summary>
    public static int totalWinLevel
    {
        get
        {
            return PlayerPrefs.GetInt("total_win_level_daily_rewad", 0);
        }
        set
        {
            PlayerPrefs.SetInt("total_win_level_daily_rewad", value);
        }
    }
    public Sprite spriteDailyRewardEnable;
    public Sprite spriteDailyRewardDisable;
    public Sprite spriteGiftEnable;
    public Sprite spriteGiftDisable;
    public Sprite spriteSaleEnable;
    public Sprite spriteSaleDisable;
    /// <summary>
    /// Rewritten on every countdown tick, so it reflects the last half-second check made while the
    /// shop was active.
    /// </summary>
    public static bool dailyRewardAvailable;
    public static ShopManager intance;
    public IAPInfo iapInfo;
    /// <summary>
    /// Reset to NONE on every OnEnable, so a value other than NONE at close time was set during
    /// this visit.
    /// </summary>
    public static GameSupport.IAP_BUY_TYPE iapBuyType;
    private TimeSpan deltaTimeDailyReward;
    private TimeSpan deltaTimeRotationalSale;
    private KindBoost randomBoost;
    private IAP_TAB iapTab;
    public GameObject RewardLogin;
    public GameObject RewardGem;
    /// <summary>
    /// Static and shared by every instance. Each Start clears and refills it in OnInitBoost, and
    /// OnGetRandomItem reads it.
    /// </summary>
    public static List<KindBoost> listKindBoost = new List<KindBoost>();

    //The One Who Manage all boosters  Package

    private void OnEnable()
    {
        // The root starts at zero scale, so the shop stays invisible after activation until
        // ActiveShop sets it to one.
        iapBuyType = GameSupport.IAP_BUY_TYPE.NONE;
        base.transform.localScale = Vector3.zero;
        this.txtSale.text = LocalizationText.GetText("ui_18") + " 20%";
        this.txtSale2.text = LocalizationText.GetText("ui_18") + " 30%";
        this.txtSale3.text = LocalizationText.GetText("ui_18") + " 40%";
        this.txtSales4.text = LocalizationText.GetText("ui_18") + " 20%";
        this.OnSetText();
        // Each enable starts a new timer chain. Deactivating the GameObject in ClosedPopup stops
        // the running chain.
        base.StartCoroutine(this.OnCountTime());


    }
    private void Start()
    {
        GameSetting._isIap = true;
        if (intance == null)
        {
            intance = this;
        }
        else
        {
            // When an instance is already registered, the earlier one's GameObject is destroyed
            // and this object carries on with its setup.
            UnityEngine.Object.Destroy(intance.gameObject);
        }
        OnSettingButtons();
        OnInitBoost();
    }

    private void OnSetText()
    {
        this.txtOrganic.text = LocalizationText.GetText("ui_29") + " x3";
        this.txtTelfonCoating.text = LocalizationText.GetText("ui_31") + " x3";
        this.txtHappyHour.text = LocalizationText.GetText("ui_33") + " x3";
        this.txtLollipop.text = LocalizationText.GetText("ui_37") + " x3";
        this.txtWarpSpeed.text = LocalizationText.GetText("ui_35") + " x3";
        this.txtGroceries.text = LocalizationText.GetText("ui_39") + " x3";
        // Both labels take the fifth entry of their bundle reward array as the multiplier.
        this.txtAllBoost1.text = LocalizationText.GetText("ui_232") + " X" + GameSetting.rewardIAPBundles3[4];
        this.txtAllBoost2.text = LocalizationText.GetText("ui_232") + " X" + GameSetting.rewardIAPBundles4[4];
    }

    private void OnSettingButtons()
    {
        this.btnTabGem.onClick.AddListener(OnClickBtnTabGem);
        this.btnTabFree.onClick.AddListener(OnClickBtnTabFree);
        this.btnTabBoost.onClick.AddListener(OnClickBtnTabBoost);
        this.btnTabBudles.onClick.AddListener(OnClickBtnTabBundles);
        this.btnDailyReward.onClick.AddListener(OnClickDailyRewardBtn);
        this.btnRotationSale.onClick.AddListener(OnClickRotationScaleBtn);
    }
    private void OnClickBtnTabGem()
    {
        this.SetActiveLayout(IAP_TAB.TAB_GEM);

    }
    private void OnClickBtnTabFree()
    {
        this.SetActiveLayout(IAP_TAB.TAB_FREE);
    }
    private void OnClickBtnTabBoost()
    {
        this.SetActiveLayout(IAP_TAB.TAB_BOOST);
        // SetActiveLayout makes the same check and call for TAB_BOOST. When both checks return
        // true, a sale kind is picked twice, and the second pick avoids the first whenever more
        // than one kind is unlocked.
        if (DailyRewardManager.Instance.HasRotationalSale())
        {
            this.OnClickRotationScaleBtn();
        }
    }
    private void OnClickBtnTabBundles()
    {
        this.SetActiveLayout(IAP_TAB.TAB_BUNDLES);
    }

    #region Daily_Rewards_From_Shop

    /// <summary>
    /// Instead of looping, the coroutine starts a fresh copy of itself after each tick.
    /// WaitForSecondsRealtime keeps it ticking while Time.timeScale is zero.
    /// </summary>
    private IEnumerator OnCountTime()
    {
        yield return new WaitForSecondsRealtime(0.5f);
        this.OnCountDownTimer();
        StartCoroutine(OnCountTime());
    }

    private void OnCountDownTimer()
    {
        DateTime _timeDailyReward = GameSupport.TimeUtils.OnGetTimeDailyRewardIAP();
        DateTime _timeRotationalSale = GameSupport.TimeUtils.OnGetTimeRotationalSaleIAP();
        // A negative span means the stored time has already passed.
        this.deltaTimeDailyReward = _timeDailyReward - DateTime.Now;
        this.deltaTimeRotationalSale = _timeRotationalSale - DateTime.Now;

        //enable daily reward
        if (this.deltaTimeDailyReward.TotalSeconds < 0 && ShopManager.totalWinLevel >= 2)
        {
            this.OnEnableDailyReward();

        }
        else
        {
            this.OnDisableDailyReward();

        }

        //enable rotational sale

        if (this.deltaTimeRotationalSale.TotalSeconds < 0)
        {
            // An expired sale timer opens the sale only once the TutorialLevel6 key exists. Before
            // that, the refresh branch clears the stored sale item and shows the ui_25 text.
            if (PlayerPrefs.HasKey("TutorialLevel6"))
            {
                OnEnableRotationalSale();
            }
            else
            {
                OnDisableRotationalSale();
            }
        }
        else
        {
            // While the timer is still running, the button shows the remaining time and the stored
            // sale item is kept. This lets the next pick avoid repeating it.
            OnDisableRotationalSale(false);
        }
    }

    private void OnEnableDailyReward()
    {
        dailyRewardAvailable = true;
        // Only the Button component is toggled, so the graphic stays visible and just stops
        // responding to clicks.
        btnDailyReward.enabled = true;
        this.imgRibbonDailyReward.sprite = spriteDailyRewardEnable;
        this.imgGiftDailyReward.sprite = spriteGiftEnable;
        // The daily gift's red dot sits on the bundle tab rather than the free tab.
        OnShowRedDotBundleTab();
    }
    private void OnDisableDailyReward()
    {
        dailyRewardAvailable = false;
        btnDailyReward.enabled = false;
        this.imgRibbonDailyReward.sprite = spriteDailyRewardDisable;
        this.imgGiftDailyReward.sprite = spriteGiftDisable;
        OnHideRedDotBundleTab();
    }
    private void OnShowRedDotBundleTab()
    {
        this.imgRedDotBundle.gameObject.SetActive(true);
    }
    private void OnHideRedDotBundleTab()
    {
        this.imgRedDotBundle.gameObject.SetActive(false);
    }
    private void OnShowRedDotBoostTab()
    {
        this.imgRedDotBoost.gameObject.SetActive(true);
    }
    private void OnHideRedDotBoostTab()
    {
        this.imgRedDotBoost.gameObject.SetActive(false);
    }
    private void OnEnableRotationalSale()
    {
        this.txtRotationalSaleTimer.text = LocalizationText.GetText("ui_25");
        this.btnRotationSale.enabled = true;
        this.btnRotationSale.image.sprite = spriteSaleEnable;

        // This runs on every tick while the sale is open. The boost data is rebuilt and
        // ITEM_SALE_BOOST is deleted each time until a click pushes the timer six hours ahead.
        this.boostShopController.OnInitDataItem();
        PlayerPrefs.DeleteKey("ITEM_SALE_BOOST");
        this.OnShowRedDotBoostTab();
    }
    private void OnDisableRotationalSale(bool refresh = true)
    {
        // TimeSpan.Hours leaves out whole days. 1h 5m 9s left shows "01:05:09", but 25h 0m 0s left
        // would show "01:00:00".
        string _h = this.deltaTimeRotationalSale.Hours.ToString().PadLeft(2, '0');
        string _m = this.deltaTimeRotationalSale.Minutes.ToString().PadLeft(2, '0');
        string _s = this.deltaTimeRotationalSale.Seconds.ToString().PadLeft(2, '0');
        this.btnRotationSale.enabled = false;
        this.btnRotationSale.image.sprite = spriteSaleDisable;
        if (refresh)
        {
            PlayerPrefs.DeleteKey("ITEM_SALE_BOOST");
            this.txtRotationalSaleTimer.text = LocalizationText.GetText("ui_25");
        }
        else
        {
            this.txtRotationalSaleTimer.text = _h + ":" + _m + ":" + _s;
        }

        boostShopController.OnInitDataItem();
        this.OnHideRedDotBoostTab();
    }

    private void OnClickDailyRewardBtn()
    {
        this.uiEffectHandle.gameObject.SetActive(true);
        // The chosen reward is handed to the effect together with the value 7, and the claim
        // bookkeeping below runs right away.
        this.uiEffectHandle.OnStartEffect(this.OnChooseReward(), 7);
        // Stores the next claim time, which OnCountDownTimer reads back through TimeUtils, and
        // clears the win counter. Two more wins are then needed as well.
        PlayerPrefs.SetString("TIME_DAILY_REWARD_IAP", GameSupport.TimeUtils.OnGetTomorrowTimestamp().ToString());
        totalWinLevel = 0;
        UnityAnalyticsManager.IAP_store_free_gift_claimed();
    }
    private void OnClickRotationScaleBtn()
    {
        KindBoost _kind = OnGetRandomItem();
        if (_kind != KindBoost.None)
        {
            // Saving the picked kind lets the next OnGetRandomItem call avoid offering the same
            // boost twice in a row.
            PlayerPrefs.SetString("ITEM_SALE_BOOST", _kind.ToString());
            this.boostShopController.OnShowSales(_kind);
        }
        // The analytics event and the six-hour timer run even when no kind could be picked.
        UnityAnalyticsManager.IAP_store_rotational_sale_clicked();
        // DateTime.ToString uses the current culture's format. The timer is pushed six hours
        // ahead, so the next ticks show a countdown instead of the open sale.
        PlayerPrefs.SetString("TIME_ROTATIONAL_SALE_IAP", DateTime.Now.AddHours(6.0).ToString());

    }

    /// <summary>
    /// Picks a sale boost from listKindBoost. It returns None for an empty list and a uniform
    /// random kind when no previous sale is stored. With one kind it returns that kind even if it
    /// repeats.
    /// </summary>
    public KindBoost OnGetRandomItem()
    {
        if (listKindBoost.Count == 0)
        {
            // empty!
            return KindBoost.None;
        }
        if (!PlayerPrefs.HasKey("ITEM_SALE_BOOST"))
        {
            // UnityEngine.Random.Range with int arguments excludes the upper bound, so every index
            // from 0 to Count-1 can come up.
            return listKindBoost[UnityEngine.Random.Range(0, listKindBoost.Count)];
        }
        else
        {
            //random
            if (listKindBoost.Count == 1)
            {
                return listKindBoost[0];
            }
            else
            {
                int _i = 0;
                string _boostString = PlayerPrefs.GetString("ITEM_SALE_BOOST");
                // Enum.Parse throws if the stored string is not a KindBoost name.
                KindBoost _kindBoost = (KindBoost)System.Enum.Parse(typeof(KindBoost), _boostString);

                // Draws up to 20 times for a kind that differs from the stored one. With two
                // kinds, each draw repeats with chance 1/2, so all 20 repeat with chance 1 in
                // 1,048,576, and the method then returns None.
                for (; _i < 20; _i++)
                {
                    randomBoost = listKindBoost[UnityEngine.Random.Range(0, listKindBoost.Count)];
                    if (randomBoost != _kindBoost)
                    {
                        return randomBoost;
                    }
                }
            }
        }
        return KindBoost.None;
    }

    // cập nhập list boost chơ sale;
    private void OnInitBoost()
    {
        // Because the list is cleared first, each kind appears at most once. Kinds are added in
        // this fixed order whenever their tutorial key exists.
        listKindBoost.Clear();
        if (PlayerPrefs.HasKey("TutorialLevel12"))
        {

            if (!listKindBoost.Contains(KindBoost.Boost1))
            {
                listKindBoost.Add(KindBoost.Boost1);
            }
        }
        if (PlayerPrefs.HasKey("TutorialLevel6"))
        {

            if (!listKindBoost.Contains(KindBoost.Boost2))
            {
                listKindBoost.Add(KindBoost.Boost2);
            }
        }

        if (PlayerPrefs.HasKey("TutorialLevel19"))
        {

            if (!listKindBoost.Contains(KindBoost.Boost3))
            {
                listKindBoost.Add(KindBoost.Boost3);
            }
        }
        if (PlayerPrefs.HasKey("TutorialBoostHappyHour"))
        {
            if (!listKindBoost.Contains(KindBoost.BoostIce))
            {
                listKindBoost.Add(KindBoost.BoostIce);
            }
        }
        if (PlayerPrefs.HasKey("TutorialLevel8"))
        {
            if (!listKindBoost.Contains(KindBoost.BoostCake))
            {
                listKindBoost.Add(KindBoost.BoostCake);
            }
        }
        if (PlayerPrefs.HasKey("TutorialBoostGroceries"))
        {
            if (!listKindBoost.Contains(KindBoost.BoostServeFast))
            {
                listKindBoost.Add(KindBoost.BoostServeFast);
            }
        }
    }

    private ModelReward OnChooseReward()
    {
        // Gives an integer from 0 to 99.
        int _percent = UnityEngine.Random.Range(0, 100);

        ModelReward _myReward = new ModelReward();
        ModelReward _reward = DataManager.Instance.rewardDailyRewardIAP;
        // The percent fields act as running upper bounds tested in order, and each uses <=. With
        // coinPercent 30 and whiskPercent 50, rolls 0–30 give coins (31 values) and rolls 31–50
        // give whisks. A threshold no higher than an earlier one is never reached.
        if (_percent <= _reward.coinPercent)
        {
            _myReward.coin = _reward.coin;
        }
        else if (_percent <= _reward.whiskPercent)
        {
            _myReward.whisk = _reward.whisk;
        }
        else if (_percent <= _reward.boostIcePercent)
        {
            // Each boost branch has its own level gate. Below the gate, the player gets the coin
            // reward in place of the boost.
            if (GameSupport.GameData.OnGetLevel() >= 10)
            {
                _myReward.boostIce = _reward.boostIce;
            }
            else
            {
                _myReward.coin = _reward.coin;
            }

        }

        else if (_percent <= _reward.boostCakePercent)
        {
            if (GameSupport.GameData.OnGetLevel() >= 8)
            {
                _myReward.boostCake = _reward.boostCake;
            }
            else
            {
                _myReward.coin = _reward.coin;
            }


        }
        else if (_percent <= _reward.boostServePercent)
        {
            if (GameSupport.GameData.OnGetLevel() >= 15)
            {
                _myReward.boostServe = _reward.boostServe;
            }
            else
            {
                _myReward.coin = _reward.coin;
            }

        }
        else if (_percent <= _reward.boostPanPercent)
        {
            if (GameSupport.GameData.OnGetLevel() >= 12)
            {
                _myReward.boostPan = _reward.boostPan;
            }
            else
            {
                _myReward.coin = _reward.coin;
            }

        }
        else if (_percent <= _reward.boostX2Percent)
        {
            if (GameSupport.GameData.OnGetLevel() >= 6)
            {
                _myReward.boostX2 = _reward.boostX2;
            }
            else
            {
                _myReward.coin = _reward.coin;
            }
        }
        else if (_percent <= _reward.boostTimePercent)
        {
            if (GameSupport.GameData.OnGetLevel() >= 19)
            {
                _myReward.boostTime = _reward.boostTime;
            }
            else
            {
                _myReward.coin = _reward.coin;
            }
        }
        // A roll above boostTimePercent matches no branch and returns a ModelReward with no fields
        // set.
        return _myReward;
    }

    #endregion

    public void ActiveShop()
    {

        Debug.Log("tester: ActiveShop");
        // Logs an analytics event only for the entry point IAPControler recorded. The state is
        // then cleared so the same opening is not logged again.
        if (IAPControler.IAP_eventState == IAP_State.IAP_store_opened_during_gameplay)
        {
            UnityAnalyticsManager.IAP_store_opened_during_gameplay();
        }
        if (IAPControler.IAP_eventState == IAP_State.IAP_store_opened_upgrade_screen)
        {
            UnityAnalyticsManager.IAP_store_opened_upgrade_screen();
        }
        if (IAPControler.IAP_eventState == IAP_State.IAP_store_clicked_on_map_UI)
        {
            UnityAnalyticsManager.IAP_store_clicked_on_map_UI();
        }
        if (IAPControler.IAP_eventState == IAP_State.IAP_store_opened_customization_screen)
        {
            UnityAnalyticsManager.IAP_store_opened_customization_screen();
        }
        IAPControler.IAP_eventState = IAP_State.None;

        // Undoes the zero scale set in OnEnable, then grows the inner panel from zero.
        base.transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        // Overshoots to 0.92 with OutBack and then settles at 0.9. SetUpdate(true) runs both
        // tweens on unscaled time, so they play while the game is paused.
        this.panelObject.transform.DOScale(new Vector3(0.92f, 0.92f, 1.0f), GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(delegate
        {
            this.panelObject.transform.DOScale(new Vector3(0.9f, 0.9f, 1.0f), GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
        });

    }

    /// <summary>
    /// Shows exactly one content popup and one tab highlight. layoutBoosts is visible only on the
    /// free tab. Only the gem and boost tabs send an analytics event.
    /// </summary>
    public void SetActiveLayout(GameSupport.IAP_TAB iapTab)
    {
        this.iapTab = iapTab;
        switch (iapTab)
        {
            case GameSupport.IAP_TAB.TAB_GEM:
                this.layoutBoosts.SetActive(false);
                this.popupBuyGem.SetActive(true);
                this.popupBoostShop.SetActive(false);
                this.popupFree.SetActive(false);
                this.popuBundles.SetActive(false);

                this.tapGem.SetActive(true);
                this.tapBoosts.SetActive(false);
                this.tapFree.SetActive(false);
                this.tapBundles.SetActive(false);

                UnityAnalyticsManager.IAP_store_opened();
                break;
            case GameSupport.IAP_TAB.TAB_BOOST:
                this.layoutBoosts.SetActive(false);
                this.popupBuyGem.SetActive(false);
                this.popupBoostShop.SetActive(true);
                this.popupFree.SetActive(false);
                this.popuBundles.SetActive(false);

                this.tapGem.SetActive(false);
                this.tapBoosts.SetActive(true);
                this.tapFree.SetActive(false);
                this.tapBundles.SetActive(false);

                if (DailyRewardManager.Instance.HasRotationalSale())
                {
                    this.OnClickRotationScaleBtn();
                }
                UnityAnalyticsManager.Boost_store_opened();
                break;
            case GameSupport.IAP_TAB.TAB_FREE:
                this.layoutBoosts.SetActive(true);
                this.popupBuyGem.SetActive(false);
                this.popupBoostShop.SetActive(false);
                this.popupFree.SetActive(true);
                this.popuBundles.SetActive(false);

                this.tapGem.SetActive(false);
                this.tapBoosts.SetActive(false);
                this.tapFree.SetActive(true);
                this.tapBundles.SetActive(false);

                break;
            case GameSupport.IAP_TAB.TAB_BUNDLES:
                this.layoutBoosts.SetActive(false);
                this.popupBuyGem.SetActive(false);
                this.popupBoostShop.SetActive(false);
                this.popupFree.SetActive(false);
                this.popuBundles.SetActive(true);

                this.tapGem.SetActive(false);
                this.tapBoosts.SetActive(false);
                this.tapFree.SetActive(false);
                this.tapBundles.SetActive(true);
                break;
        }

    }
    private IEnumerator OnResetScroll()
    {
        // Waits until the end of the frame so the ScrollRect has its final layout. A vertical
        // normalized position of 1 is the top.
        yield return new WaitForEndOfFrame();
        this.scrollBoost.verticalNormalizedPosition = 1.0f;
    }

    public void ClosedPopup()
    {
        imgBlack.gameObject.SetActive(false);
        // The shrink takes 0.25 seconds of unscaled time. The object is deactivated only when it
        // finishes, which also stops the timer coroutine.
        base.transform.DOScale(Vector3.zero, 0.25f).SetUpdate(true).OnComplete(delegate
        {
            base.transform.localScale = Vector3.zero;
            base.gameObject.SetActive(false);

            // The map's infinite-heart popup is refreshed only if a purchase type was set during
            // this visit and a UIMapHandle instance exists.
            if (iapBuyType != IAP_BUY_TYPE.NONE)
            {
                if (UIMapHandle.Instance)
                {
                    UIMapHandle.Instance.OnInitPopupHeartInfinite();
                }
            }
        }
        );

        // The camera resize and the close sound run at once and do not wait for the shrink to
        // finish.
        if (UICameraHandle.Instance)
        {
            UICameraHandle.Instance.OnSetSizeCamera();
        }
        SoundManager.instance.SoundButtonClosed();
    }

    /// <summary>
    /// Clears all four tab flags and then sets the one matching i, where 1 is gem, 2 boost, 3 free
    /// and 4 bundles. Any other value leaves all four false.
    /// </summary>
    public void Tap_btn_click(int i)
    {
        SoundManager.instance.SoundButtonClick();
        GameConstan.gemChoose = false;
        GameConstan.boostChose = false;
        GameConstan.freeChose = false;
        GameConstan.bundlesChose = false;
        if (i == 1)
        {
            GameConstan.gemChoose = true;
        }
        else if (i == 2)
        {
            GameConstan.boostChose = true;
        }
        else if (i == 3)
        {
            GameConstan.freeChose = true;
        }
        else if (i == 4)
        {
            GameConstan.bundlesChose = true;
        }
    }
}
