/*
 * Runs a prize wheel popup with a 24-hour cooldown (one minute in debug builds) kept in
 * PlayerPrefs as two OLE Automation date strings: "WheelDate" for the start and "WheelTime" for
 * the end. onSaveTimeLeft writes both keys, and Start, OpenWheel and onGetTimeLeft read them back.
 * OpenWheel slides the wheel in and uses the cooldown to choose between the free spin button and a
 * single extra-spin button. The extra-spin button follows a ladder stored in "SpinTime": step 1 is
 * a rewarded-ad spin, steps 2 to 6 cost gems, and OnSettingButton rewires the button for the
 * current step. After a spin, Claim pays the prize named by the static spinResult and switches
 * back to the extra-spin button.
 */
using DG.Tweening;
using GameSupport;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class WheelScene : MonoBehaviour
{
    public static WheelScene instance;
    
    

    public GameObject prefabCoinEffect;
    public GameObject prefabGemEffect;
    public Text txtFreeSpin;
    public Text txtJackpot;
    /// <summary>
    /// onSetTextSpin reads indexes 0 to 3 of txtSpinSlot and 0 to 8 of txtSpinReward, so the
    /// Inspector arrays need at least 4 and 9 entries.
    /// </summary>
    public Text[] txtSpinSlot;
    public Text[] txtSpinReward;
    public Transform effectParent;

    private Dictionary<string, object> parameters = new Dictionary<string, object>();
    

    [Header("SpinWheel Script")]
    public SpinWheel spinWheel;

    [Header("Wheel")]
    public GameObject wheel;

    [Header("Wheel")]
    public GameObject wheelObjects;

    [Header("Congratulations")]
    public GameObject congratsPopUp;

    [Header("Time Label")]
    
    [Header("DoTweenAnimations")]
    public DOTweenAnimation[] animations;

    [Header("Buttons")]
    public Button wheelButton;

    [Header("Buttons")]
    public Button spinButton;

    [Header("Buttons")]
    public Button closeButton;

    [Header("Buttons")]
    public Button spineMore;

    

    [Header("Buttons")]
    public Button btnSpin;

    [Header("Buttons")]
    public Button btnClaim;

    [Header("Text")]
    public Text comeBackText;

    [Header("Wheel Texture")]
    public Image wheelTexture;

    [SerializeField]
    GameObject loadingAds;

    /// <summary>
    /// End of the cooldown; together with lastSavedDate it gives totalSeconds.
    /// </summary>
    DateTime lastSavedTime;

    /// <summary>
    /// Start of the cooldown, the moment onSaveTimeLeft ran.
    /// </summary>
    DateTime lastSavedDate;

    [SerializeField]
    AudioClip wheelCloseClip;

    /// <summary>
    /// Seconds until the cooldown ends: (end − start) − (now − start), which reduces to end − now.
    /// A negative value means the free spin is available again.
    /// </summary>
    public double totalSeconds;

    public static bool add50coins = false;
    public static bool add1gem = false;
    public static bool add3gems = false;
    public static bool addboost1 = false;
    public static bool addboost2 = false;
    public static bool addboost3 = false;
    public Image imgWatch;
    public Text txtGetFree;
    Text txtSpin;
    Image imgGem;

    /// <summary>
    /// OnReward matches this by substring, so it must be set before Claim runs; a null value makes
    /// Contains throw.
    /// </summary>
    public static string spinResult;

    /// <summary>
    /// Attempts made by OnLoadAndShowAd; the ad button resets it to 0 before the first attempt.
    /// </summary>
    int coutNumberLoadAds;

    RectTransform rectSpin;
    private void Awake()
    {
        // The first instance to wake is kept; later ones do not replace it.
        if (instance == null)
        {
            instance = this;
        }
    }

    private void OnApplicationPause(bool isPause)
    {
        // The extra-spin button is turned back on only when the app goes to the background with
        // the wheel shown and the ladder at the ad step.
        if (isPause)
        {
            if (wheel.activeSelf)
            {
                if (PlayerPrefs.GetInt("SpinTime") == 1)
                {
                    spineMore.enabled = true;
                    spineMore.interactable = true;
                }
            }
        }    
    }

    void Start()
    {
        OnInitData();

        // With no saved cooldown the wheel art is shown at full colour; otherwise it turns white
        // only once the cooldown has run out.
        if (!PlayerPrefs.HasKey("WheelDate"))
        {
            wheelTexture.color = Color.white;
        }
        else
        {
            // This assumes "WheelTime" exists whenever "WheelDate" does. onSaveTimeLeft writes
            // both together, in the invariant culture, so a later change of region reads the same
            // dates.
            lastSavedDate = DateTime.FromOADate(double.Parse(PlayerPrefs.GetString("WheelDate"), CultureInfo.InvariantCulture));

            lastSavedTime = DateTime.FromOADate(double.Parse(PlayerPrefs.GetString("WheelTime"), CultureInfo.InvariantCulture));

            DateTime currentTime = DateTime.Now;

            TimeSpan currentDifference = currentTime.Subtract(lastSavedDate);

            TimeSpan difference = lastSavedTime.Subtract(lastSavedDate);

            // Example: started 10:00, ends 10:00 the next day, now 20:00. That gives difference 24
            // h and currentDifference 10 h, so totalSeconds = 14 h = 50400.
            totalSeconds = (difference - currentDifference).TotalSeconds;

            if(totalSeconds < 0)
            {
                wheelTexture.color = Color.white;
            }
        }

        onSetTextSpin();
    }

    private void OnEnable()
    {
        LocalizationText.GetLanguage();
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame: while the tutorial or the what's-new popup is active, the wheel is
        // forced hidden, so it cannot stay open over them.
        if (TutorialBonus.intance != null)
        {
            if (TutorialBonus.intance.gameObject.active)
            {
                wheel.SetActive(false);
            }
        }

        if (WhatNew.intance != null)
        {
            if (WhatNew.intance.gameObject.active)
            {
                wheel.SetActive(false);
            }
        }
    }
    public string ToReadableString(System.TimeSpan span)
    {
        // Each part is printed from span itself, so a negative span keeps its sign (−1 h gives
        // "-01:00:00"); Duration() only tests for zero. 1 h 5 m 3 s gives "01:05:03", and days are
        // dropped, so 25 h gives "01:00:00".
        string formatted = string.Format("{0}{1}{2}",
         (span.Duration().Hours > 0) ? string.Format("{0:00}:", span.Hours) : "00:",
         (span.Duration().Minutes > 0) ? string.Format("{0:00}:", span.Minutes) : "00:",
         (span.Duration().Seconds > 0) ? string.Format("{0:00}", span.Seconds) : "00"
         );

        if (formatted.EndsWith(", ")) formatted = formatted.Substring(0, formatted.Length - 2);

        if (string.IsNullOrEmpty(formatted)) formatted = "0";

        return formatted;
    }

    //hide Wheel
    public void CloseWheel()
    {
        // Map music is resumed only if it is not already playing.
        if (!MapController.instance.audioMap.isPlaying)
        {
            MapController.instance.audioMap.UnPause();
        }
        // Slides the wheel up off screen in 0.4 s; estimated (real) time keeps the tween running
        // even when Time.timeScale is 0. The wheel is deactivated only when the slide ends.
        LeanTween.moveLocalY(wheel, 800f, 0.4f).setUseEstimatedTime(true).setOnComplete(() =>
        {
            wheel.SetActive(false);
            if (LoadData.fromUgrade)
            {
                LoadData.instance.CallLevelScreen();
            }
        });
        // OpenWheel deletes this key when a new free spin becomes available; while the key is
        // absent, OpenWheel records the day of the month.
        PlayerPrefs.SetInt("SpineWhell_Open", 1);
        PlayerPrefs.Save();
        SoundManager.instance.SoundButtonClosed();
    }

    public void Claim()
    {
        congratsPopUp.SetActive(false);

        int spinTime = PlayerPrefs.GetInt("SpinTime");

        // Clears SpinWheel's gem-spin flag before the prize is paid.
        SpinWheel.spineBuyGem = false;

        closeButton.interactable = true;

        // Pays the prize, then swaps the free-spin button for the extra-spin button wired to the
        // current SpinTime step.
        OnReward();

        onActiveSpinButton(false);
    }

    void OnInitData()
    {
        onSetLoadingAds(false);
        // Depends on the extra-spin button's children: child 0 holds the price Text and child 1
        // the gem Image.
        txtSpin = spineMore.transform.GetChild(0).GetComponent<Text>();
        rectSpin = txtSpin.transform.gameObject.GetComponent<RectTransform>();
        imgGem = spineMore.transform.GetChild(1).GetComponent<Image>();
        comeBackText.gameObject.SetActive(false);
    }
    void OnUnlockButtons()
    {
        spineMore.enabled = true;
    }

    void OnLockButtons()
    {
        // Turning the Button component off blocks clicks; onPlayEffect uses this pair to hold the
        // button off while the reward effect plays.
        spineMore.enabled = false;
    }

    void OnReward()
    {
        // Re-enabled first, so a result that matches no branch below still leaves the button
        // usable.
        spineMore.enabled = true;
        // Branches are tested in order and the first substring match wins, so a result containing
        // "spin" pays gems even if it also contains another key word.
        if (spinResult.Contains("spin"))
        {
            onPlayEffect(false);
            // The "spin" slot pays the Get1Gem amount and logs it both as jackpot-wheel and as
            // general gem earnings.
            int gems = LoadData.instance.OnGetRewardItem("Get1Gem");
            GameConstan.AddGem(gems, true);
            UnityAnalyticsManager.Whisk_earning_jackpot_wheel(gems);
            UnityAnalyticsManager.Whisk_earning(gems);
        }
        else if (spinResult.Contains("coin1"))
        {
            // The "coin1" slot is paid as endless-mode tickets, in the Coins amount.
            SupportEndless.AddTicketEndless(LoadData.instance.OnGetRewardItem("Coins"));
        }
        else if (spinResult.Contains("gems"))
        {
            onPlayEffect(false);
            int _gemReward = LoadData.instance.OnGetRewardItem("Gems");
            GameConstan.AddGem(_gemReward, true);
            UnityAnalyticsManager.Whisk_earning_jackpot_wheel(_gemReward);
            UnityAnalyticsManager.Whisk_earning(_gemReward);
        }
        else if(spinResult.Contains("jackpot"))
        {
            // The jackpot slot also adds endless tickets, in the Heart amount.
            SupportEndless.AddTicketEndless(LoadData.instance.OnGetRewardItem("Heart"));
        }
        else if (spinResult.Contains("instant"))
        {
            GameConstan.AddNumberFastCook(LoadData.instance.OnGetRewardItem("InstantCook"));
        }
        else if (spinResult.Contains("organic"))
        {
            GameConstan.AddNumberDoubleCoin(LoadData.instance.OnGetRewardItem("EcoBooster"));
        }
        else if (spinResult.Contains("teflon"))
        {
            GameConstan.AddNumberNotFire(LoadData.instance.OnGetRewardItem("Teflon"));
        }
        else if (spinResult.Contains("coin2"))
        {
            // Only this branch plays the coin effect and adds coins; the TryAgain amount is looked
            // up three times, once for the grant and once for each analytics event.
            onPlayEffect(true);
            GameConstan.AddCoin(LoadData.instance.OnGetRewardItem("TryAgain"), true);
            UnityAnalyticsManager.Coin_earning(LoadData.instance.OnGetRewardItem("TryAgain"));
            UnityAnalyticsManager.Coin_earning_jackpot_wheel(LoadData.instance.OnGetRewardItem("TryAgain"));
        }
    }

    private void onPlayEffect(bool isCoinEffect = true)
    {
        OnLockButtons();
        GameObject effect = null;

        if (isCoinEffect)
        {
            effect = Instantiate(prefabCoinEffect, effectParent);
        }
        else
        {
            effect = Instantiate(prefabGemEffect, effectParent);
        }
        // Scale is reset after parenting, and the effect is placed at the world origin, not at the
        // parent's position.
        effect.transform.localScale = Vector3.one;
        effect.transform.position = Vector3.zero;
        // Unlocks the button after one second whatever the effect is doing; the effect object is
        // not destroyed here.
        DOVirtual.DelayedCall(1f, () =>
        {
            this.OnUnlockButtons();
        });
    }

    void OnSettingButton(int num)
    {
        // Step 1 is the ad spin, and steps 2 to 6 are gem spins priced by OnGetPriceForSpin(step −
        // 1). Any other value, including the 0 that GetInt returns for a missing key and the 8
        // passed by InitButton, matches no case and leaves the button as it was.
        switch (num)
        {
            case 1:
                if (SkeletonIRVExample.HasInternet())
                {
                    onRefreshText(LocalizationText.GetText("ui_11"));
                    onSetButton(() =>
                    {
                        // The connection is checked again on click because it can drop while the
                        // wheel is open.
                        if (!SkeletonIRVExample.HasInternet())
                            GameSetting.showNoInternetPopup();
                        else
                        {
                            // Resets the counter so each click gets the full number of polls.
                            coutNumberLoadAds = 0;
                            OnLoadAndShowAd();
                        }
                    });
                    
                }
                else
                {
                    // Without internet the ad step is skipped: the ladder moves to step 2 and the
                    // button is rebuilt as the first gem spin.
                    PlayerPrefs.SetInt("SpinTime", 2);
                    OnSettingButton(PlayerPrefs.GetInt("SpinTime"));
                }

                break;
            case 2:
                onSetButton(() =>
                {
                    // The callback handed to Spin2gems advances SpinTime; the button is rewired
                    // for the new step only when OnSettingButton runs again.
                    SpinWheel.Instance.Spin2gems(OnGetPriceForSpin(1), () =>
                    {
                        PlayerPrefs.SetInt("SpinTime", 3);
                    });
                });
                onRefreshText(OnGetPriceForSpin(1).ToString(), true);
                break;
            case 3:
                onSetButton(() =>
                {
                    SpinWheel.Instance.Spin2gems(OnGetPriceForSpin(2), () =>
                    {
                        PlayerPrefs.SetInt("SpinTime", 4);
                    });
                }); 
                onRefreshText(OnGetPriceForSpin(2).ToString(), true);
                break;
            case 4:
                onSetButton(() =>
                {
                    SpinWheel.Instance.Spin2gems(OnGetPriceForSpin(3), () =>
                    {
                        PlayerPrefs.SetInt("SpinTime", 5);
                    });
                });
                onRefreshText(OnGetPriceForSpin(3).ToString(), true);
                break;
            case 5:
                onSetButton(() =>
                {
                    SpinWheel.Instance.Spin2gems(OnGetPriceForSpin(4), () =>
                    {
                        PlayerPrefs.SetInt("SpinTime", 6);
                    });
                });
                onRefreshText(OnGetPriceForSpin(4).ToString(), true);
                break;
            case 6:
                onSetButton(() =>
                {
                    SpinWheel.Instance.Spin2gems(OnGetPriceForSpin(5), () =>
                    {
                        PlayerPrefs.SetInt("SpinTime", 7);
                    });
                });
                onRefreshText(OnGetPriceForSpin(5).ToString(), true);
                break;
        }
    }
    void OnHideWatch()
    {
        txtGetFree.gameObject.SetActive(false);
        imgWatch.gameObject.SetActive(false);
        txtSpin.gameObject.SetActive(true);
        imgGem.gameObject.SetActive(true);
    }

    void OnShowWatch()
    {
        txtGetFree.gameObject.SetActive(true);
        imgWatch.gameObject.SetActive(true);
        txtSpin.gameObject.SetActive(false);
        imgGem.gameObject.SetActive(false);
    }

    int OnGetPriceForSpin(int _spinTime)
    {
        // Example: if LoadData gives 0 or less for spin 3, the cost falls back to 3 gems.
        int _costGem = LoadData.instance.OnGetPriceSpin(_spinTime);
        if (_costGem > 0)
        {
            return _costGem;
        }
        return _spinTime;
    }

    
    /// <summary>
    /// Polls every 0.2s until an ad is ready, at most 25 tries (about 5s). If none becomes ready,
    /// the loading overlay is hidden.
    /// </summary>
    void OnLoadAndShowAd()
    {
        // Invoke below finds this method by its name string, so renaming the method stops the
        // retries.
        coutNumberLoadAds++;
        GameConstan.isSpinWheel = true;
        onSetLoadingAds(true);
        if (ShowRewardedVideoScript.instance.HasRewardedVideoReady())
        {
            onSetLoadingAds(false);
            ShowRewardedVideoScript.instance.ShowRewardedVideo(AdsRewardType.Spin);
            UnityAnalyticsManager.Watch_ads_jackpot_wheel();
        }
        else
        {
            if(coutNumberLoadAds < 25)
            {
                ShowRewardedVideoScript.instance.LoadRewardedVideo();
                Invoke("OnLoadAndShowAd", 0.2f);
            }
            else
            {
                onSetLoadingAds(false);
            }
        }
    }

    void onSetButton(Action actionButton = null)
    {
        // RemoveAllListeners drops only listeners added from code, so each rebuild leaves exactly
        // one runtime action; passing null just clears it.
        spineMore.onClick.RemoveAllListeners();
        if (actionButton != null)
        {
            spineMore.onClick.AddListener(() =>
            {
                actionButton();
            });
        }
    }

    public void RewardGemForVideo()
    {
        // At the ad step this starts the free spin; at any other step it rebuilds the button for
        // that step.
        if (PlayerPrefs.GetInt("SpinTime") == 1)
        {
            onRefreshText(LocalizationText.GetText("732"));
            OnStartSpinWheel();
        }
        else
        {
            OnSettingButton(PlayerPrefs.GetInt("SpinTime"));
        }
        // Restores global audio volume when it has been left at 0.
        if(AudioListener.volume == 0)
        {
            AudioListener.volume = 1;
        }
    }

    void OnStartSpinWheel()
    {
        // Counts the ad spin toward an achievement and a daily task, then moves the ladder to the
        // first gem step before the wheel turns.
        AchievementControl.AddScoreAchiment(AchievementType.Type14, 1, true);
        DailyTaskControl.OnAddScore(DailyType.Type8, 1, true);
        PlayerPrefs.SetInt("SpinTime", 2);
        spinWheel.FreeSpinAds();
    }

    void onRefreshText(string text, bool imgGemActive = false)
    {
        // In watch mode (imgGemActive false) the text is set but txtSpin is hidden by OnShowWatch;
        // the gem icon is then set to match the chosen mode.
        txtSpin.text = text;
        if (!imgGemActive)
        {
            OnShowWatch();
        }
        else
        {
            OnHideWatch();
        }
        imgGem.gameObject.SetActive(imgGemActive);
    }

    public void OpenWheel()
    {
        // Records the current day of the month (1–31) only while the opened marker is absent.
        if (PlayerPrefs.HasKey("SpineWhell_Open") == false)
        {
            int currentDay;
            currentDay = DateTime.Now.Day;
            PlayerPrefs.SetInt("day_spine_open", currentDay);
            PlayerPrefs.Save();
        }

        // With no saved cooldown the free spin is offered. The times set here stay only in the
        // fields until onSaveTimeLeft writes them to PlayerPrefs.
        if (!PlayerPrefs.HasKey("WheelDate"))
        {
            lastSavedDate = DateTime.FromOADate(DateTime.Now.ToOADate());


            // Debug builds, or the ads debug switch, use a one-minute cooldown instead of 24
            // hours.
            if (AdsController.instance.GetDebugInfo || Debug.isDebugBuild)
            {
                lastSavedTime = DateTime.FromOADate(DateTime.Now.AddMinutes(1d).ToOADate());
            }
            else
            {
                lastSavedTime = DateTime.FromOADate(DateTime.Now.AddHours(24d).ToOADate());
            }
            
            if (Debug.isDebugBuild == false)
            {
                GameSetting.LogEvent("WheelPlayed", 1f);
            }

            wheelTexture.color = Color.white;

            wheel.SetActive(true);

            // The wheel starts above the screen at y 800 and slides down to y −50 in 0.4 s.
            wheel.transform.localPosition = new Vector3(40, 800, 0);

            LeanTween.moveLocalY(wheel, -50, 0.4f).setUseEstimatedTime(true);

            wheelObjects.SetActive(true);

            spinButton.interactable = true;
            // Only the free spin button is usable here; the extra-spin button is hidden.
            spineMore.interactable = false;
            spineMore.gameObject.SetActive(false);
        }
        else
        {
            if (PlayerPrefs.HasKey("WheelDate"))
            {
                lastSavedDate = DateTime.FromOADate(double.Parse(PlayerPrefs.GetString("WheelDate"), CultureInfo.InvariantCulture));
            }
            else
            {
                lastSavedDate = DateTime.FromOADate(DateTime.Now.ToOADate());
            }

            if (PlayerPrefs.HasKey("WheelTime"))
            {
                lastSavedTime = DateTime.FromOADate(double.Parse(PlayerPrefs.GetString("WheelTime"), CultureInfo.InvariantCulture));
            }
            else
            {
                lastSavedTime = DateTime.FromOADate(DateTime.Now.AddHours(24d).ToOADate());
            }

            ///<summary>
            /// CHECK COUNT USER PLAY GAME
            /// </summary>
            int userCount = PlayerPrefs.GetInt("WheelCount");
            // Counts the openings made while a cooldown is saved.
            userCount = userCount + 1;
            PlayerPrefs.SetInt("WheelCount", userCount);

            DateTime currentTime = DateTime.Now;
            TimeSpan currentDifference = currentTime.Subtract(lastSavedDate);

            TimeSpan difference = lastSavedTime.Subtract(lastSavedDate);

            totalSeconds = (difference - currentDifference).TotalSeconds;

            if (totalSeconds < 0)
            {
                if (!Debug.isDebugBuild)
                {
                    GameSetting.LogEvent("WheelPlayed", 1f);
                }

                comeBackText.gameObject.SetActive(false);

                wheelTexture.color = Color.white;

                wheel.SetActive(true);

                wheel.transform.localPosition = new Vector3(40, 800, 0);

                LeanTween.moveLocalY(wheel, -50, 0.4f).setUseEstimatedTime(true);

                wheelObjects.SetActive(true);
                onActiveSpinButton(true);
                // Deleting SpinTime resets the extra-spin ladder to 0, and deleting the opened
                // marker lets the next opening record the day again.
                if (PlayerPrefs.HasKey("SpineWhell_Open"))
                {
                    PlayerPrefs.DeleteKey("SpineWhell_Open");
                }
                if (PlayerPrefs.HasKey("SpinTime"))
                {
                    PlayerPrefs.DeleteKey("SpinTime");
                }
            }
            else
            {
                comeBackText.gameObject.SetActive(false);

                wheelTexture.color = Color.white;

                wheel.SetActive(true);

                wheel.transform.localPosition = new Vector3(40, 800, 0);

                LeanTween.moveLocalY(wheel, -50, 0.4f).setUseEstimatedTime(true);

                wheelObjects.SetActive(true);
                // Cooldown still running: the extra-spin button replaces the free-spin button.
                onActiveSpinButton(false);               
            }
        }
        spinWheel.SetAngle();

        closeButton.interactable = true;
    }

    public double onGetTimeLeft()
    {
        // Both keys must already have been written by onSaveTimeLeft, or parsing fails.
        lastSavedDate = DateTime.FromOADate(double.Parse(PlayerPrefs.GetString("WheelDate"), CultureInfo.InvariantCulture));

        lastSavedTime = DateTime.FromOADate(double.Parse(PlayerPrefs.GetString("WheelTime"), CultureInfo.InvariantCulture));

        DateTime currentTime = DateTime.Now;

        TimeSpan currentDifference = currentTime.Subtract(lastSavedDate);

        TimeSpan difference = lastSavedTime.Subtract(lastSavedDate);

        // Returns end − now in seconds: 3600 means one hour left, and a negative value means the
        // cooldown has expired.
        return (difference - currentDifference).TotalSeconds;
    }

    public void onSaveTimeLeft()
    {
        // The round trip through ToOADate makes the field equal to the value written below.
        lastSavedDate = DateTime.FromOADate(DateTime.Now.ToOADate());

        if (AdsController.instance.GetDebugInfo || Debug.isDebugBuild)
        {
            lastSavedTime = DateTime.FromOADate(DateTime.Now.AddMinutes(1d).ToOADate());            
        }
        else
        {
            lastSavedTime = DateTime.FromOADate(DateTime.Now.AddHours(24d).ToOADate());
        }

        PlayerPrefs.SetString("WheelDate", lastSavedDate.ToOADate().ToString(CultureInfo.InvariantCulture));
        PlayerPrefs.SetString("WheelTime", lastSavedTime.ToOADate().ToString(CultureInfo.InvariantCulture));
        DateTime currentTime = DateTime.Now;

        TimeSpan currentDifference = currentTime.Subtract(lastSavedDate);

        TimeSpan difference = lastSavedTime.Subtract(lastSavedDate);

        // Right after saving, this is about the full cooldown, for example close to 86400 s in a
        // release build.
        totalSeconds = (difference - currentDifference).TotalSeconds;
        PlayerPrefs.Save();
    }

    void onActiveSpinButton(bool activeSpinButton)
    {
        // true shows only the free-spin button; false shows only the extra-spin button and wires
        // it to the current SpinTime step.
        spinButton.gameObject.SetActive(activeSpinButton);
        spinButton.interactable = activeSpinButton;
        spineMore.gameObject.SetActive(!activeSpinButton);
        spineMore.interactable = !activeSpinButton;
        if (!activeSpinButton)
        {
            InitButton();
        }
    }

    void InitButton()
    {
        // Steps 7 and above map to 8, which OnSettingButton ignores, so the button keeps its last
        // action and text.
        if (PlayerPrefs.GetInt("SpinTime") >= 7)
        {
            OnSettingButton(8);
        }
        else
        {
            OnSettingButton(PlayerPrefs.GetInt("SpinTime"));
        }
    }

    void onSetTextSpin()
    {
        Text _txtSpinSlot1 = txtSpinSlot[0];
        int _coins = LoadData.instance.OnGetRewardItem("Coins");
        string _tempText = _coins.ToString();
        txtSpinReward[0].text = _tempText;
        _txtSpinSlot1.text = _tempText;

        Text _txtSpinSlot2 = txtSpinSlot[1];
        _tempText = LoadData.instance.OnGetRewardItem("TryAgain").ToString();
        txtSpinReward[1].text = _tempText;
        _txtSpinSlot2.text = _tempText;

        Text _txtSpinSlot3 = txtSpinSlot[2];
        _tempText = "x" + LoadData.instance.OnGetRewardItem("Gems").ToString();
        txtSpinReward[2].text = _tempText;
        _txtSpinSlot3.text = _tempText;

        Text _txtSpinSlot8 = txtSpinSlot[3];
        _tempText = "x" + LoadData.instance.OnGetRewardItem("Get1Gem").ToString();
        // txtSpinReward index 7 and txtSpinSlot index 3 show the Get1Gem amount; index 8 also gets
        // it below.
        txtSpinReward[7].text = _tempText;
        _txtSpinSlot8.text = _tempText;

        // Indexes 0 to 2 are rewritten here with an "x" prefix, so their final text is, for
        // example, "x50" rather than "50".
        txtSpinReward[0].text = "x" + LoadData.instance.OnGetRewardItem("Coins");
        txtSpinReward[1].text = "x" + LoadData.instance.OnGetRewardItem("TryAgain");
        txtSpinReward[2].text = "x" + LoadData.instance.OnGetRewardItem("Gems");
        txtSpinReward[3].text = "x" + LoadData.instance.OnGetRewardItem("Teflon");
        txtSpinReward[4].text = "x" + LoadData.instance.OnGetRewardItem("EcoBooster");
        txtSpinReward[5].text = "x" + LoadData.instance.OnGetRewardItem("InstantCook");
        txtSpinReward[6].text = "x" + LoadData.instance.OnGetRewardItem("Heart");
        txtSpinReward[8].text = "x" + LoadData.instance.OnGetRewardItem("Get1Gem");
    }

    void OnSetTextLanguage()
    {
        string currentLanguage = LocalizationText.GetLanguage();
        // Best fit is turned off for the "JA" and "CN" codes and on for every other language code.
        if (currentLanguage.Equals("JA") || currentLanguage.Equals("CN"))
        {
            txtJackpot.resizeTextForBestFit = false;
        }
        else
        {
            txtJackpot.resizeTextForBestFit = true;
        }
        txtJackpot.text = LocalizationText.GetText("856");
    }
    void onSetLoadingAds(bool setActive)
    {
        loadingAds.SetActive(setActive);
    }

    int OnGetRandomNum()
    {
        // The int overload excludes the upper bound, so the result is 1 to 9.
        return UnityEngine.Random.Range(1, 10);
    }
}
