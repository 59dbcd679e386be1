/*
 * Runs a single popup for a coin pack that pays out the coins stored in GameData.totalCoinPantry.
 * Opening replays the scale-in tween, refreshes the local price once purchases are initialized,
 * and sets text fitting by language. From Start, CanOpenPantryPack polls every 0.5 seconds: it
 * enables the buy button only while the pack is available and the stored coins reach the
 * threshold, and otherwise zeroes the stored coins. Buying needs internet; OnBuySucess plays the
 * reward effect and hides the popup on claim.
 */
using System;
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

public class UICoinIAP : MonoBehaviour {
    public static UICoinIAP Instance { get; private set; }

    [SerializeField]
    private Text txtPrice;

    [SerializeField]
    private Text txtCoin;

    [SerializeField]
    private Text txtContent;

    [SerializeField]
    private Text txtCountDown;

    [SerializeField]
    private Button btnBuy;

    [SerializeField]
    private Button btnClose;

    [SerializeField]
    private Sprite spriteButtonDisable;

    [SerializeField]
    private Sprite spriteButtonEnable;

    public Image imgBlack;
    public UIEffectHandle uiEffectHandle;
    public GameObject panelObject;

    void Awake() {
        // A second copy destroys itself, so the first one stays as Instance.
        if (Instance == null) {
            Instance = this;
        } else {
            Destroy(gameObject);
        }
    }

    private void OnEnable() {
	    SoundManager.instance.SoundButtonClick();
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;

        imgBlack.gameObject.SetActive(true);
        panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() => {
            panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
        });

        if (IAPControler.isInitDone) {
            if (IAPControler.instance) {
                IAPControler.instance.OnInitializedAgain();
                // Uses entry 19 of the localized price list; if purchases are not ready, the
                // previous price text stays.
                txtPrice.text = GameSetting.localPriceArray[19];
            }
        }

        if (GameData.language == "JA" || GameData.language == "CN") {
            txtContent.resizeTextForBestFit = false;
        } else {
            txtContent.resizeTextForBestFit = true;
        }
    }
    void Start() {
        btnBuy.onClick.AddListener(OnClickBuyButton);
        btnClose.onClick.AddListener(ClosePopup);

        txtCoin.text = GameData.totalCoinPantry.ToString();
        // Start runs once per object, so this polling is set up only on the first opening.
        InvokeRepeating("CanOpenPantryPack", 0, 0.5f);
    }

    private void CanOpenPantryPack() {
        if (UIMapHandle.Instance.pantryPackAvailable) {
            // An existing first_time_unlock_pantry key selects the Level1 threshold, and a missing
            // key selects Level2.
            if (PlayerPrefs.HasKey("first_time_unlock_pantry")) {
                CanBuyPantryPrizeLevel(GameSetting.totalCoinPantryLevel1);
            } else {
                CanBuyPantryPrizeLevel(GameSetting.totalCoinPantryLevel2);
            }
        } else {
            btnBuy.enabled = false;
            btnBuy.image.sprite = spriteButtonDisable;
            if (PlayerPrefs.HasKey("first_time_unlock_pantry")) {
                txtContent.text = string.Format(LocalizationText.GetText("ui_57"), "\n", GameSetting.totalCoinPantryLevel1);
            } else {
                txtContent.text = string.Format(LocalizationText.GetText("ui_57"), "\n", GameSetting.totalCoinPantryLevel2);
            }
            // While the pack is unavailable, each poll zeroes the stored coins and clears the
            // TIME_PANTRY deadline.
            OnResetData();
        }

        txtCountDown.text = UIMapHandle.Instance.textCount;
    }
    private void CanBuyPantryPrizeLevel(int levelPantryPrize) {
        // Example: with a threshold of 500, 600 stored coins enable buying; with 400 the button
        // stays disabled and the message gets a line break as {0} and 500 as {1}.
        if (GameData.totalCoinPantry >= levelPantryPrize) {
            btnBuy.enabled = true;
            btnBuy.image.sprite = spriteButtonEnable;
            txtContent.text = LocalizationText.GetText("ui_56");

        } else {
            btnBuy.enabled = false;
            btnBuy.image.sprite = spriteButtonDisable;
            txtContent.text = string.Format(LocalizationText.GetText("ui_57"), "\n", levelPantryPrize);
        }
    }
    private void OnCheckTimePassed() {
        // TIME_PANTRY holds a deadline, and a positive remaining time keeps buying enabled. With
        // no key, the default is the current time as a string, which drops the fraction of a
        // second, so the difference is at most zero and the data resets.
        DateTime dateTime1 = DateTime.Parse(PlayerPrefs.GetString("TIME_PANTRY", DateTime.Now.ToString()));
        var dateTime2 = dateTime1 - DateTime.Now;
        if (dateTime2.TotalSeconds <= 0) {
            btnBuy.enabled = false;
            btnBuy.image.sprite = spriteButtonDisable;
            txtContent.text = string.Format(LocalizationText.GetText("ui_57"), "\n", GameSetting.totalCoinPantryLevel1);
            OnResetData();
        } else {
            btnBuy.enabled = true;
            btnBuy.image.sprite = spriteButtonEnable;
            txtContent.text = LocalizationText.GetText("ui_56");
        }
    }
    private void OnClickBuyButton() {
        if (SkeletonIRVExample.HasInternet()) {
            IAPControler.instance.BuyProductID("com.fenroza.cookit.coinspack1");
        } else {
            GameSetting.showNoInternetPopup();
        }
    }
    public void OnBuySucess() {
        var modelReward = new ModelReward();
        // The reward is the whole stored amount; the stored coins are not zeroed here.
        modelReward.coin = GameData.totalCoinPantry;
        uiEffectHandle.gameObject.SetActive(true);
        uiEffectHandle.OnStartEffect(modelReward, 8, null, false);
        uiEffectHandle.callBackClaim = () => {
            gameObject.SetActive(false);
        };
    }
    public void OnResetData() {
        GameData.totalCoinPantry = 0;
        txtCoin.text = GameData.totalCoinPantry.ToString();
        PlayerPrefs.DeleteKey("TIME_PANTRY");
        CancelInvoke("OnCheckTimePassed");
    }
    public void ClosePopup() {
        imgBlack.gameObject.SetActive(false);
        // The achievement check runs and the popup hides only after the shrink finishes; OnEnable
        // restores the root scale.
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() => {
            LoadData.instance.OnCheckShowAchievementPopup();
            gameObject.SetActive(false);
        });
        SoundManager.instance.SoundButtonClosed();
    }
}
