/*
 * Keeps the map's top bar in step with saved player data: coin and gem counts, heart icons, and
 * the infinite-heart countdown. Start loads coins and gems from PlayerPrefs into GameSetting and
 * the labels, picks the heart cap from the BoostShopHeart key, then draws the hearts. A repeating
 * check every 0.8 seconds decides between a daily free hour, a stored infinite-heart expiry, or
 * normal hearts. The infinite modes hide the heart icons behind a countdown, and normal mode shows
 * them again. Double helpers store ad-timer timestamps as strings, because PlayerPrefs has no
 * double type.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System.Collections;

public class TopBarMap : MonoBehaviour
{
    public static TopBarMap instance;
    public Text txtCoins;
    public Text txtGems;
    public Transform imgCoin;
    public Transform imgGem;
    public Text TimeWatchAds;
    public Text txtTimeInfinite;
    public Image imgInfinite;
    public GameObject countDownInfinite;
    public ShopManager shopManager;
    /// <summary>
    /// Indices 3 and 4 are read directly in several places, so this array needs at least five
    /// entries.
    /// </summary>
    [SerializeField] private Image[] Heart;
    public GameObject buyHeart;
    public GameObject addHeart, DelayTimePopup;
    [SerializeField] private Sprite heart_on;
    [SerializeField] private Sprite heart_off, heart_ice;
    public Text txtTimeHeart, txtInfiniteHeart, TimeWatchAdsOnMap;

    /// <summary>
    /// Holds only the day of the month (1 to 31), taken when the component is created, not the full
    /// date.
    /// </summary>
    private int today = System.DateTime.Now.Day;
    private System.DateTime timeToWatchNextAd, timeToReloadEndless;
    private double timeLeft;
    /// <summary>
    /// Formatted "HH:MM:SS" text for whichever infinite-heart countdown is running; OnHideHeart
    /// copies it into txtTimeInfinite.
    /// </summary>
    public string count { get; private set; }

    public Button WatchAdsPopup, btnWatchAds, DisWatchAds;
    public GameObject iconGem;
    /// <summary>
    /// stopTimeDaily is set on every timer tick by OnCheckTimeHeartFree and is static, so all
    /// instances share it.
    /// </summary>
    public static bool stopTimeDaily, isUpdateTopBar = true;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Starts the 0.8-second infinite-heart check before any coins or hearts are loaded; its
        // first call runs immediately.
        OnStartCountDown();
        if (!PlayerPrefs.HasKey("PlayerCoins"))
        {
            PlayerPrefs.SetInt("PlayerCoins", 0); GameSetting.PlayerCoins = 0;
            onUpdateCoin();
        }
        else
        {
            GameSetting.PlayerCoins = PlayerPrefs.GetInt("PlayerCoins");
            onUpdateCoin();
        }
        if (!PlayerPrefs.HasKey("PlayerGems1"))
        {
            PlayerPrefs.SetInt("PlayerGems1", 0); GameSetting.PlayerGems = 0;
            PlayerPrefs.Save();
            onUpdateGem();
        }
        else
        {
            GameSetting.PlayerGems = PlayerPrefs.GetInt("PlayerGems1");
            onUpdateGem();
        }
        // The cap has to be set before updateHeart, which compares the current heart count against
        // maxHeart.
        if(PlayerPrefs.HasKey("BoostShopHeart"))
        {
            GameConstan.maxHeart = 5;
        } else
        {
            GameConstan.maxHeart = 3;
        }
        updateHeart();
        if (TimeWatchAds)
        {
            TimeWatchAds.gameObject.SetActive(false);
        }
        if (DelayTimePopup)
        {
            DelayTimePopup.SetActive(false);
        }
    }

    IEnumerator OnInitData()
    {
        // Waits until the end of the current frame before opening the shop prefab.
        yield return new WaitForEndOfFrame();
        ShowShopPopup();
    }

    void onUpdateCoin()
    {
        txtCoins.text = PlayerPrefs.GetInt("PlayerCoins") + "";
    }

    void onUpdateGem()
    {
        txtGems.text = PlayerPrefs.GetInt("PlayerGems1") + "";
    }

    /// <summary>
    /// Shows the stored totals minus the given amounts, so with 100 coins saved and coin = 20 the
    /// label reads 80; a value of zero or less leaves that label unchanged.
    /// </summary>
    public void onUpdateCoinGem(int coin, int gem = 0)
    {
        if (gem > 0)
        {
            txtGems.text = (PlayerPrefs.GetInt("PlayerGems1") - gem).ToString();
        }

        if (coin > 0)
        {
            txtCoins.text = (PlayerPrefs.GetInt("PlayerCoins") - coin).ToString();
        }
    }

    public void ShowCoinPopup()
    {
        GameSetting.ShopShow();
    }

    public void ShowGemPopup()
    {
        SoundManager.instance.SoundButtonClick();
        IAPControler.IAP_eventState = IAP_State.IAP_store_clicked_on_map_UI;
        if (SceneManager.GetActiveScene().name == "Upgrade1")
        {
            IAPControler.IAP_eventState = IAP_State.IAP_store_opened_upgrade_screen;
        }
        GameSetting.OnShowBundleTab();
    }

    public void ShowShopPopup()
    {
        // Loads the shop prefab, keeps its ShopManager, and parents it to the object named
        // "Canvas".
        GameObject IAPScreen = Instantiate(Resources.Load("Prefab/gamePlay/IAPScreen") as GameObject);
        shopManager = IAPScreen.GetComponent<ShopManager>();
        IAPScreen.transform.parent = GameObject.Find("Canvas").transform;
        IAPScreen.transform.localPosition = new Vector3(0, 0, 0);
        // Zero scale means the new shop renders nothing until its scale is changed.
        IAPScreen.transform.localScale = new Vector3(0, 0, 0);
    }

    public void ShowBoostShop()
    {
        GameSetting.OnShowBundleTab();
    }

    /// <summary>
    /// The popup opens only when hearts are below the current cap of 3 or 5.
    /// </summary>
    public void ShowBuyHeart()
    {
        int currentHeart = GameConstan.GetHeart();
        if (currentHeart < GameConstan.maxHeart)
            buyHeart.SetActive(true);
    }

    /// <summary>
    /// Brings the refill timer and the heart sprites in line with GameConstan.GetHeart and mirrors
    /// the count into the boost shop label if that shop exists.
    /// </summary>
    public void updateHeart()
    {
        float timeNumber = TimerHeart.timeCoutHeart;
        if (PlayerPrefs.HasKey("BoostShopHeart"))
        {
            timeNumber = TimerHeart.timeCoutHeart * 1f;
        }

        int currentHeart = GameConstan.GetHeart();
        // At full hearts the refill timer stops and its remaining time is zeroed, and the
        // countdown label is hidden.
        if (currentHeart == GameConstan.maxHeart)
        {
            if (addHeart)
                txtTimeHeart.transform.parent.gameObject.SetActive(false);
            TimerHeart.isCoutingTimer = false;
            TimerHeart.timeLeft = 0;
            if (txtTimeHeart)
            {
                txtTimeHeart.text = LocalizationText.GetText("804");
                txtTimeHeart.transform.parent.gameObject.SetActive(false);
            }
        }
        else
        {
            // Below the cap the countdown is shown, and a zero timeLeft makes TimerHeart recompute
            // it so the refill clock restarts.
            if (addHeart)
            {
                txtTimeHeart.transform.parent.gameObject.SetActive(true);
                if (TimerHeart.timeLeft == 0)
                {
                    TimerHeart.intance.FixTimeLeft();
                }
            }
        }

        if (BoostShopControler.instance)
        {
            BoostShopControler.instance.numberHeart.text = "" + currentHeart;
        }

        // For n hearts the first n icons get heart_on and the rest heart_off; for 2 hearts, slots
        // 0 and 1 are on and slots 2 to 4 are off. Counts outside 0 to 5 leave every sprite as it
        // was.
        switch (currentHeart)
        {
            case 5:
                for (int j = 0; j < Heart.Length; j++)
                {
                    if (Heart[j])
                        Heart[j].sprite = heart_on;
                }
                break;
            case 4:
                for (int j = 0; j < 4; j++)
                {
                    if (Heart[j])
                        Heart[j].sprite = heart_on;
                }
                if (Heart[4])
                    Heart[4].sprite = heart_off;
                break;
            case 3:
                for (int j = 0; j < Heart.Length; j++)
                {
                    if (j < 3)
                    {
                        if (Heart[j])
                            Heart[j].sprite = heart_on;
                    }
                    else
                    {
                        if (Heart[j])
                            Heart[j].sprite = heart_off;
                    }
                }

                // Without the boost the cap is 3, so slots 3 and 4 get the ice sprite instead of
                // heart_off.
                if (!PlayerPrefs.HasKey("BoostShopHeart"))
                {
                    if (Heart[3])
                        Heart[3].sprite = heart_ice;
                    if (Heart[4])
                        Heart[4].sprite = heart_ice;
                }
                break;
            case 2:
                for (int j = 0; j < Heart.Length; j++)
                {
                    if (j < 2)
                    {
                        if (Heart[j])
                            Heart[j].sprite = heart_on;
                    }
                    else
                    {
                        if (Heart[j])
                            Heart[j].sprite = heart_off;
                    }
                }
                if (!PlayerPrefs.HasKey("BoostShopHeart"))
                {
                    if (Heart[3])
                        Heart[3].sprite = heart_ice;
                    if (Heart[4])
                        Heart[4].sprite = heart_ice;
                }
                break;
            case 1:
                for (int j = 0; j < Heart.Length; j++)
                {
                    if (j < 1)
                    {
                        if (Heart[j])
                            Heart[j].sprite = heart_on;
                    }
                    else
                    {
                        if (Heart[j])
                            Heart[j].sprite = heart_off;
                    }
                }
                if (!PlayerPrefs.HasKey("BoostShopHeart"))
                {
                    if (Heart[3])
                        Heart[3].sprite = heart_ice;
                    if (Heart[4])
                        Heart[4].sprite = heart_ice;
                }
                break;
            case 0:
                for (int j = 0; j < Heart.Length; j++)
                {
                    if (Heart[j])
                        Heart[j].sprite = heart_off;
                }
                if (!PlayerPrefs.HasKey("BoostShopHeart"))
                {
                    if (Heart[3])
                        Heart[3].sprite = heart_ice;
                    if (Heart[4])
                        Heart[4].sprite = heart_ice;
                }
                break;
            default:

                break;
        }
    }

    void Update()
    {
    }

    /// <summary>
    /// Counts down to the infinite-heart expiry stored as a date string. A missing key parses as
    /// "now", which gives a zero span and goes to the expired branch.
    /// </summary>
    void OnCountDownInfiniteHeart()
    {
        string KEY_HEART_INFINITE = "TIME_INFINITE_HEART";
        DateTime statTime = DateTime.Parse(PlayerPrefs.GetString(KEY_HEART_INFINITE, DateTime.Now.ToString()));
        TimeSpan t = statTime - DateTime.Now;
        if (t.TotalSeconds > 0)
        {
            int hourMore = 0;
            // Whole days are folded into the hour field: 1 day, 2 h, 3 m and 4 s becomes
            // "26:03:04".
            if (t.Days > 0)
            {
                hourMore = t.Days * 24;
            }
            count = (t.Hours + hourMore).ToString().PadLeft(2, '0') + ":"
                               + t.Minutes.ToString().PadLeft(2, '0') + ":"
                               + t.Seconds.ToString().PadLeft(2, '0');
            TimerHeart.isInfiniteHeart = true;
            OnHideHeart();
            TimerHeart.heartInfinite = GameSupport.HEART_INFINITE.FREE_BY_IAP;
        }
        else
        {
            // When the time has run out, the flags are reset, the hearts shown again and the key
            // deleted, so later ticks take this branch at once.
            TimerHeart.isInfiniteHeart = false;
            TimerHeart.heartInfinite = GameSupport.HEART_INFINITE.NONE;
            OnShowHeart();
            PlayerPrefs.DeleteKey(KEY_HEART_INFINITE);
        }
    }

    void OnCheckTimeHeartFree()
    {
        // Today's free window runs from 16:59:59 up to, but not including, 17:59:59 local time.
        DateTime startTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 16, 59, 59);
        DateTime endTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 17, 59, 59);

        string KEY_HEART_INFINITE = "TIME_INFINITE_HEART";
        DateTime statTime = DateTime.Parse(PlayerPrefs.GetString(KEY_HEART_INFINITE, DateTime.Now.ToString()));

        TimeSpan t = endTime - DateTime.Now;
        TimeSpan j = statTime - DateTime.Now;
        // Any stored expiry more than 24 hours ahead is cut back to now + 24 hours; j keeps the
        // old value for the rest of this tick.
        if (j.TotalSeconds > 24 * 60 * 60)
        {
            PlayerPrefs.SetString(KEY_HEART_INFINITE, DateTime.Now.AddHours(24).ToString());
        }
        // stopTimeDaily becomes true when the stored expiry lies past the end of today's window,
        // so the longer countdown wins over the free hour.
        if (j.TotalSeconds > t.TotalSeconds)
        {
            stopTimeDaily = true;
        }
        else
        {
            stopTimeDaily = false;
        }
        // Inside the window, the free hour shows time to the window's end; at 17:30:00 that is
        // "00:29:59". In every other case the stored expiry is checked instead.
        if ((DateTime.Compare(DateTime.Now, startTime) >= 0) && (DateTime.Compare(DateTime.Now, endTime) < 0) &&!stopTimeDaily)
        {
            TimeSpan timeNotFree = endTime - DateTime.Now;
            TimerHeart.heartInfinite = GameSupport.HEART_INFINITE.FREE_HOUR;
            count = timeNotFree.Hours.ToString().PadLeft(2, '0') + ":"
                               + timeNotFree.Minutes.ToString().PadLeft(2, '0') + ":"
                               + timeNotFree.Seconds.ToString().PadLeft(2, '0');
            OnHideHeart();
        }
        else
        {
            OnCountDownInfiniteHeart();
        }
    }

    public void OnStartCountDown()
    {
        // Without this guard each call would add another 0.8-second repeat of the same check.
        if (IsInvoking("OnCheckTimeHeartFree")) return;
        InvokeRepeating("OnCheckTimeHeartFree", 0f, 0.8f);
    }

    /// <summary>
    /// Tweens each label from its displayed number to the saved value over one second, and
    /// SetUpdate(true) lets the tween ignore Time.timeScale. Int32.Parse throws if a label holds
    /// non-numeric text.
    /// </summary>
    public void updateCoinGem()
    {
        int _coin = System.Int32.Parse(txtCoins.text);
        int _gem = System.Int32.Parse(txtGems.text);
        if (_coin != GameConstan.GetCoin())
        {
            DOTween.To(() => _coin, x => _coin = x, GameConstan.GetCoin(), 1).SetUpdate(true).OnUpdate(() => {
                txtCoins.text = _coin.ToString();
            });
        }
        if (_gem != GameConstan.GetGem())
        {
            DOTween.To(() => _gem, x => _gem = x, GameConstan.GetGem(), 1).SetUpdate(true).OnUpdate(() => {
                txtGems.text = _gem.ToString();
            });
        }
    }

    /// <summary>
    /// After the delay, saves 5 hearts and removes the timeHeart key, then redraws.
    /// </summary>
    IEnumerator ResetHeart(float time)
    {
        yield return new WaitForSeconds(time);
        PlayerPrefs.SetInt("PlayerHeart", 5); PlayerPrefs.DeleteKey("timeHeart");
        updateHeart();
    }

    public void ClickBuyHeart()
    {
        // This compares against a fixed 5, not against maxHeart.
        if (GameConstan.GetHeart() == 5) return;

        SoundManager.instance.SoundButtonClick();
        if (buyHeart)
            buyHeart.SetActive(true);
    }

    /// <summary>
    /// Sets the next-ad time as now plus a number of minutes. Outside test mode it is
    /// GameConstan._timeAds; in test mode it is a tenth of GameSetting.timeDelayWatchAds.
    /// </summary>
    public void saveTimeAds()
    {
        float timeWatch = 0;
        if (!GameConstan._isTestMode)
        {
            timeWatch = GameConstan._timeAds;
        }
        else
        {
            timeWatch = GameSetting.timeDelayWatchAds * 0.1f;
        }
        timeToWatchNextAd = System.DateTime.Now.AddMinutes(timeWatch);

        // Both timestamps are saved as OLE Automation dates through SetDouble.
        SetDouble("startVideoEarn1Gem", DateTime.Now.ToOADate());
        SetDouble("reactivatestartVideoEarn1Gem", timeToWatchNextAd.ToOADate());
        PlayerPrefs.SetInt("show ads VideoEarn1Gem", 1);
    }

    public void saveTimeAdsOnMap(float time)
    {
        timeToWatchNextAd = System.DateTime.Now.AddMinutes(time);

        SetDouble("startVideoEarn1Gem", DateTime.Now.ToOADate());
        SetDouble("reactivatestartVideoEarn1Gem", timeToWatchNextAd.ToOADate());
        PlayerPrefs.SetInt("show ads VideoEarn1Gem", 1);

        // Also saves the day of the month and clears the two per-day watch counters.
        PlayerPrefs.SetInt("dayWatchAdsOnMapInDay", today);
        PlayerPrefs.DeleteKey("day_wacth_ads");
        PlayerPrefs.DeleteKey("numberWatchAdsOnMapInDay");
    }

    /// <summary>
    /// Null or empty input gives 0.0; any other text goes to double.Parse and uses the current
    /// culture.
    /// </summary>
    public static double StringToDouble(string target)
    {
        if (string.IsNullOrEmpty(target))
        {
            return 0.0;
        }

        return double.Parse(target);
    }

    private static string DoubleToString(double target)
    {
        // The "R" round-trip format writes the double so that parsing it gives back the same
        // value.
        return target.ToString("R");
    }

    public static double GetDouble(string key)
    {
        return GetDouble(key, 0.0);
    }

    /// <summary>
    /// The default is turned into a string so that a missing key goes through the same parse path.
    /// </summary>
    public static double GetDouble(string key, double defaultValue)
    {
        string defaultString = DoubleToString(defaultValue);
        return StringToDouble(PlayerPrefs.GetString(key, defaultString));
    }

    public static void SetDouble(string key, double value)
    {
        PlayerPrefs.SetString(key, DoubleToString(value));
    }

    public static void DeleTeFileSave(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }

    void DisableButton(Button button)
    {
        button.GetComponent<Image>().gameObject.SetActive(false);
        button.enabled = false;
    }

    void EnableButton(Button button)
    {
        button.GetComponent<Image>().gameObject.SetActive(true);
        button.enabled = true;
    }

    public void gemPopupShow()
    {
        GameConstan.gemChoose = true;
        GameConstan.coinChoose = false;
        GameSetting.ShopShow();
    }


    public void coinsPopupShow()
    {
        GameSetting.ShopShow();
    }

    public void IapPackShow()
    {
        GameObject Sale50IAP = Instantiate(Resources.Load("Prefab/Tutorial/PackIAP") as GameObject);
        Sale50IAP.transform.parent = GameObject.Find("Canvas").transform;
        Sale50IAP.transform.localPosition = Vector3.zero;
        Sale50IAP.transform.localScale = Vector3.one;
    }

    public void NoAdsShow()
    {
        GameSetting.NoAdsShow();
    }

    public void CheckUpgrade()
    {
        if (PlayerPrefs.GetString("TaskEasyType3") == "Active")
        {
            DailyTaskControl.AddScoreDaily(DailyType.Type3, 1);
        }
        else if (PlayerPrefs.GetString("TaskNormalType12") == "Active")
        {
            DailyTaskControl.AddScoreDaily(DailyType.Type12, 1);
        }
    }

    /// <summary>
    /// Swaps the five heart icons for the infinite icon and the countdown, after first writing the
    /// current count text.
    /// </summary>
    void OnHideHeart()
    {
        if (txtTimeInfinite)
            txtTimeInfinite.text = count;
        // A missing first heart is taken to mean this bar has no heart display, so nothing is
        // toggled.
        if (!Heart[0]) return;
        Heart[0].gameObject.SetActive(false);
        Heart[1].gameObject.SetActive(false);
        Heart[2].gameObject.SetActive(false);
        Heart[3].gameObject.SetActive(false);
        Heart[4].gameObject.SetActive(false);
        countDownInfinite.SetActive(true);
        imgInfinite.gameObject.SetActive(true);
    }

    void OnShowHeart()
    {
        if (!Heart[0]) return;
        Heart[0].gameObject.SetActive(true);
        Heart[1].gameObject.SetActive(true);
        Heart[2].gameObject.SetActive(true);
        Heart[3].gameObject.SetActive(true);
        Heart[4].gameObject.SetActive(true);
        countDownInfinite.SetActive(false);
        imgInfinite.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns the seconds left in today's free hour, or 0 outside it; at 17:30:00 it gives 1799.
    /// Bounds come from the short date string plus a time, parsed in the current culture.
    /// </summary>
    public static int TotalTimeHeartLeft()
    {
        DateTime startTime = DateTime.Parse(DateTime.Now.ToShortDateString() + " 16:59:59");
        DateTime endTime = DateTime.Parse(DateTime.Now.ToShortDateString() + " 17:59:59");
        if ((DateTime.Compare(DateTime.Now, startTime) >= 0) && (DateTime.Compare(DateTime.Now, endTime) < 0))
        {
            return (int) (endTime - DateTime.Now).TotalSeconds;
        }
        return 0;
    }

    public void OnUpdateInfiniteHeart()
    {
        txtInfiniteHeart.text = LocalizationText.GetText("ui_121");
    }
}
