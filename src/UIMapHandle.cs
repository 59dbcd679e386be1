/*
 * Runs the map screen's UI. On Awake it claims a single static Instance and starts downloading a
 * sprite. On Start it plays an intro zoom while the game clock is paused, reveals locked
 * ingredient items and starts three repeating polls with InvokeRepeating. Those polls tie
 * on-screen timers to expiry dates stored as strings in PlayerPrefs (pantry pack, daily happiness
 * with the daily IAP reset, and quest weekend), and each resets its data once its date passes. The
 * shop prefab is created hidden one frame after Start, so OnShowShop needs that frame to have
 * passed; the other public methods spawn popups under canvasParent or start an async scene load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GameSupport;
using System;
using UnityEngine.Networking;
using DG.Tweening;

public class UIMapHandle : MonoBehaviour {

    public AchievementData achievementData;
    public UIAchievementAlert uiAchievementAlert;
    public UICoinIAP uiCoinIAP;
    public UIDailyHappiness uiDailyHappiness;
    public UIQuestWeekendHandle uiQuestWeekendHandle;
    /// <summary>
    /// Assigned by OnInitShop one frame after Start and null before then, so OnShowShop must not
    /// run earlier.
    /// </summary>
    [HideInInspector]
    public ShopManager shopManager;
    [Header("Prefab")]
    [SerializeField]
    private GameObject prefabLoading;
    [SerializeField]
    private GameObject prefabIAPScreen;
    [SerializeField]
    private GameObject prefabStarterPack;
    [SerializeField]
    public GameObject prefabNoInternet;
    [Header("IAP Note")]
    [SerializeField]
    private Image imgSlideNote;
    [Header("IAP Note")]
    [SerializeField]
    private Image imgGift;
    [SerializeField]
    private Text txtItemNote;
    [SerializeField]
    private RectTransform rectGiftParent;
    public Image imgOverlay;
    public GameObject canvasParent;
    public ItemUnlockHandle[] itemUnlockHandle;
    public GameObject mapBG;
    [Header("Daily Happiness")]
    public Button btnDailyHappiness;
    [Header("Quest Weekend")]
    public Button btnQuestWeekend;
    public Text txtTimerQuestWeekend;
    [Header("Pantry Region")]
    public Text txtCount;
    [Header("Pantry Region")]
    public Text txtAdd;
    [Header("Pantry Region")]
    public Text txtCoinPantryPack;
    public Button btnPantryPack;
    [Header("Map Button")]
    public GameObject imgNoteShop;
    /// <summary>
    /// Set true on each pantry countdown tick that has time left, and false by OnResetPantryPack.
    /// </summary>
    public bool pantryPackAvailable;
    /// <summary>
    /// Stops OnShowEffectSlideScrolling from restarting the slide-in; it is cleared only when
    /// neither a daily reward nor a rotational sale is pending.
    /// </summary>
    public bool playingSideScrolling;
    [HideInInspector]
    public string textCount;
    [HideInInspector]
    public string countDownQuestWeekend;
    /// <summary>
    /// Replaced by the downloaded sprite only if IELoadIconSprite succeeds; otherwise it keeps its
    /// Inspector value.
    /// </summary>
    public Sprite spriteComingSoon;
    /// <summary>
    /// Holds the first tween of the current gift-box bounce cycle, because each cycle reassigns it
    /// when it restarts.
    /// </summary>
    Tweener tweenerGift;
    /// <summary>
    /// Address of the image fetched by IELoadIconSprite in Awake.
    /// </summary>
    const string urlTexture = "https://cdn.example/coming-soon.png";
    public GameObject PopupNeeddIE;
    public GameObject PopupLoadData;
    public GameObject PopupComming;
    public GameObject PopupConfirmIAP;
    public static UIMapHandle Instance { get; private set; }
    /// <summary>
    /// The first instance to wake claims Instance, and any later one destroys its own GameObject.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        StartCoroutine(IELoadIconSprite(urlTexture));
    }

    void Start ()
    {
        DataManager.OnUnlockBackKey();
        // On the first map entry after startGame is set, the background starts at 1.3x and shrinks
        // to 1x over 1.5 s. Time.timeScale is 0 during that time, so SetUpdate(true) makes the
        // tween run on unscaled time; otherwise it would never advance and the game would stay
        // frozen.
        if (SetData.startGame)
        {
            mapBG.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            Time.timeScale = 0;
            mapBG.transform.DOScale(Vector3.one, 1.5f).SetUpdate(true).OnComplete(()=> 
            {
                Time.timeScale = 1;
            });
        }
        // Cleared at once so the intro zoom plays only once per setting of the flag.
        SetData.startGame = false;
        txtCoinPantryPack.text = GameSupport.GameData.totalCoinPantry.ToString();
        OnCheckShowUnlockItem();
        OnSettingButtons();
        // The pantry pack appears only when the player level is at least 16 and the unlocked level
        // is above 15; its countdown is then polled every 0.5 s, starting at once.
        if (GameSupport.GameData.OnGetLevel() >= 16 && GameConstan.GetLevelUnlock() > 15)
        {
            btnPantryPack.gameObject.SetActive(true);
            InvokeRepeating("OnCheckTimePassed", 0f, 0.5f);
            OnPlayEffectCountUp();
        }
        else
        {
            btnPantryPack.gameObject.SetActive(false);
        }

        OnCheckAndShowHappinessBtn();
        // Polled every 0.9 s; each tick also refreshes the gift slide effect and the daily IAP
        // reset.
        InvokeRepeating("OnCheckAndResetDataHappiness", 0f, 0.9f);
        BeginCountDown();
        StartCoroutine(OnInitData());
        // On non-iPad screens, the side buttons move to x = 105 (left) and x = -117 (right) and
        // keep their y.
        if (!GameSetting.ScreenIpad())
        {
            for (int i = 0; i < listBtnLeft.Length; i++)
            {
                listBtnLeft[i].anchoredPosition = new Vector2(105, listBtnLeft[i].anchoredPosition.y);
            }
            for (int i = 0; i < listBtnRight.Length; i++)
            {
                listBtnRight[i].anchoredPosition = new Vector2(-117, listBtnRight[i].anchoredPosition.y);
            }
        }
    }
    [SerializeField]
    private RectTransform[] listBtnLeft;
    [SerializeField]
    private RectTransform[] listBtnRight;

    /// <summary>
    /// A pending daily reward takes priority over a rotational sale. When neither is pending, the
    /// bounce tween is killed with completion, the note is hidden and the flag is cleared, so the
    /// next pending item can slide in again.
    /// </summary>
    void DailyRewardAndRotationalSaleEffect()
    {
        if (Singleton<DailyRewardManager>.Instance.HasDailyReward())
        {
            OnShowEffectSlideScrolling(true);
        }
        else
        {
            if (Singleton<DailyRewardManager>.Instance.HasRotationalSale())
            {
                OnShowEffectSlideScrolling(false);
            }
            else
            {
                tweenerGift.Kill(true);
                imgSlideNote.gameObject.SetActive(false);
                playingSideScrolling = false;
            }
        }
    }

    #region Effect
    /// <summary>
    /// The note text is updated on every call, even while the slide is already showing, so it can
    /// switch between the reward text and the sale text; only a call made while
    /// playingSideScrolling is false starts the animation.
    /// </summary>
    void OnShowEffectSlideScrolling(bool dailyGiftReward)
    {
        if (dailyGiftReward)
        {
            txtItemNote.text = LocalizationText.GetText("ui_220");
        }
        else// rotional sale
        {
            txtItemNote.text = LocalizationText.GetText("ui_43");
        }

        if (playingSideScrolling)
        {
            return;
        }

        // Resets x to 70 before each slide, so the move target below always sits 75 units to the
        // left of that.
        imgSlideNote.rectTransform.anchoredPosition = new Vector2(70, imgSlideNote.rectTransform.anchoredPosition.y);
        imgSlideNote.gameObject.SetActive(true);

        imgSlideNote.rectTransform.DOLocalMove(new Vector2(imgSlideNote.rectTransform.anchoredPosition.x - 75, imgSlideNote.rectTransform.anchoredPosition.y), 1).SetEase(Ease.OutBack).OnComplete(() =>
        {
            ScaleGiftBoxOnShop();
            // After 4 s measured in unscaled time (the true argument), the note is pushed back 75
            // units, its image and raycast are switched off and the gift parent moves to (-39,
            // -32). playingSideScrolling stays true, so the slide does not replay until the
            // cleanup path clears it.
            DOVirtual.DelayedCall(4, () =>
            {
                imgSlideNote.rectTransform.anchoredPosition = new Vector2(imgSlideNote.rectTransform.anchoredPosition.x + 75, imgSlideNote.rectTransform.anchoredPosition.y);
                imgSlideNote.raycastTarget = imgSlideNote.enabled = false;
                rectGiftParent.DOAnchorPos(new Vector2(-39, -32), .5f);
            }, true);

        });
        playingSideScrolling = true;
    }

    /// <summary>
    /// Chains 12 scale tweens that squash the gift vertically, horizontally and uniformly, then
    /// calls itself again, so the bounce loops until tweenerGift is killed. One cycle lasts 0.8 +
    /// 0.6 + 0.6 + 0.5 + 0.6 + 0.6 s of tween plus delay, plus 6 × 0.25 s of return tweens, which
    /// comes to 5.2 s.
    /// </summary>
    void ScaleGiftBoxOnShop()
    {
        tweenerGift = imgGift.transform.DOScale(new Vector3(1, 1.3f, 1), 0.5f).SetDelay(0.3f).OnComplete(() =>
        {
            imgGift.transform.DOScale(new Vector3(1, 1, 1), 0.25f).OnComplete(() =>
            {
                imgGift.transform.DOScale(new Vector3(1.3f, 1, 1), 0.3f).SetDelay(0.3f).OnComplete(() =>
                {
                    imgGift.transform.DOScale(new Vector3(1, 1, 1), 0.25f).OnComplete(() =>
                    {
                        imgGift.transform.DOScale(new Vector3(0.8f, 0.8f, 1), 0.3f).SetDelay(0.3f).OnComplete(() =>
                        {
                            imgGift.transform.DOScale(new Vector3(1, 1, 1), 0.25f).OnComplete(() =>
                            {
                                imgGift.transform.DOScale(new Vector3(1.3f, 1, 1), 0.3f).SetDelay(0.2f).OnComplete(() =>
                                {
                                    imgGift.transform.DOScale(new Vector3(1, 1, 1), 0.25f).OnComplete(() =>
                                    {
                                        imgGift.transform.DOScale(new Vector3(1, 1.3f, 1), 0.3f).SetDelay(0.3f).OnComplete(() =>
                                        {
                                            imgGift.transform.DOScale(new Vector3(1, 1, 1), 0.25f).OnComplete(() =>
                                            {
                                                imgGift.transform.DOScale(new Vector3(0.8f, 0.8f, 1), 0.3f).SetDelay(0.3f).OnComplete(() =>
                                                {
                                                    imgGift.transform.DOScale(new Vector3(1, 1, 1), 0.25f).OnComplete(() =>
                                                    {
                                                        ScaleGiftBoxOnShop();
                                                    });
                                                });
                                            });
                                        });
                                    });
                                });
                            });
                        });
                    });
                });
            });
        });
    }

    /// <summary>
    /// Kills the current cycle's tween without completing it, so no callbacks run on a destroyed
    /// object.
    /// </summary>
    void OnDestroy()
    {
        tweenerGift.Kill(false);
    }

    #endregion



    #region DailyHappiness

    void OnCheckAndShowHappinessBtn()
    {
        btnDailyHappiness.gameObject.SetActive(true);
    }

    /// <summary>
    /// Daily IAP reset: if no key exists, the next day is stored. Once that time passes,
    /// ShopManager.totalWinLevel is zeroed and the key is deleted, so the next tick stores a fresh
    /// date.
    /// </summary>
    void OnCheckAndResetDataHappiness()
    {
        DailyRewardAndRotationalSaleEffect();

        #region Reset data time daily reward iap
        if (!PlayerPrefs.HasKey("time_daily_reward_iap"))
        {
            PlayerPrefs.SetString("time_daily_reward_iap", TimeUtils.OnGetTomorrowByDate(DateTime.Now).ToString());
        }
        else
        {
            DateTime oldDate = DateTime.Parse(PlayerPrefs.GetString("time_daily_reward_iap", System.DateTime.Now.ToString()));
            TimeSpan difference2 = oldDate - DateTime.Now;

            if (difference2.TotalSeconds <= 0)
            {
                ShopManager.totalWinLevel = 0;
                PlayerPrefs.DeleteKey("time_daily_reward_iap");
            }
        }
        #endregion

        // The daily happiness reset is skipped while its panel is open, so progress never resets
        // under the player.
        if (uiDailyHappiness.gameObject.activeSelf)
        {
            return;
        }
        if (PlayerPrefs.HasKey("TIME_DAILY_HAPPINESS"))
        {
            DateTime oldDate = DateTime.Parse(PlayerPrefs.GetString("TIME_DAILY_HAPPINESS", System.DateTime.Now.ToString()));
            TimeSpan difference = oldDate - DateTime.Now;
            // Convert.ToInt64 rounds to the nearest whole number, so 0.4 s left becomes 0 and
            // already counts as expired.
            long seconds = Convert.ToInt64(difference.TotalSeconds);

            // Expiry clears the win count, the five done flags and the key. The next tick then
            // writes the current day's short date with 23:59:59 as the new deadline.
            if (seconds <= 0)
            {
                GameSupport.GameData.countTotalWinLevel = 0;
                for (int i = 1; i <= 5; i++)
                {
                    PlayerPrefs.DeleteKey("ItemDailyHappinessDone" + i);
                }
                PlayerPrefs.DeleteKey("TIME_DAILY_HAPPINESS");
                OnCheckAndShowHappinessBtn();
            }
        }
        else
        {
            PlayerPrefs.SetString("TIME_DAILY_HAPPINESS", System.DateTime.Now.ToShortDateString() + " 23:59:59");
        }
    }

    #endregion

    #region Quest Weekend

    /// <summary>
    /// When the end time has passed, or the gift has been received, this hides the button, resets
    /// the quest data and cancels its own polling. The text uses only the Hours, Minutes and
    /// Seconds components, so 1 day 2 h 3 m 4 s shows as 02:03:04.
    /// </summary>
    void OnCountDownQuestWeekend()
    {
        DateTime oldDate = TimeUtils.OnGetTimeQuestWeekend();
        TimeSpan difference = oldDate - DateTime.Now;
        var _isRecievedGift = Singleton<QuestWeekendManager>.Instance.IsRecievedGift();
        if (difference.TotalSeconds < 0 || _isRecievedGift)
        {
            btnQuestWeekend.gameObject.SetActive(false);
            Singleton<QuestWeekendManager>.Instance.onResetData();
            CancelInvoke("OnCountDownQuestWeekend");
        }
        else
        {
            btnQuestWeekend.gameObject.SetActive(true);
            countDownQuestWeekend = difference.Hours.ToString().PadLeft(2, '0') + ":" + difference.Minutes.ToString().PadLeft(2, '0') + ":" + difference.Seconds.ToString().PadLeft(2, '0');
            txtTimerQuestWeekend.text = countDownQuestWeekend;
        }
    }

    void OnSettingButtons()
    {
        btnQuestWeekend.onClick.AddListener(OnClickBtnQuestWeekend);
    }

    /// <summary>
    /// Every call adds another schedule under the same method name; the CancelInvoke in
    /// OnCountDownQuestWeekend stops all of them together.
    /// </summary>
    public void BeginCountDown()
    {
        InvokeRepeating("OnCountDownQuestWeekend", 0f, 0.8f);
    }

    /// <summary>
    /// Chooses minLevel, the first level of the player's current region, but only when that
    /// region's bundle is loaded; otherwise the checks fall through to later branches. It then
    /// gathers eligible unlocked levels from minLevel up to the current level, picks one at random
    /// and invokes it. For example, at level 50 with bundleMexican loaded, minLevel is 41 and array
    /// indices 40 to 49 are scanned.
    /// </summary>
    void OnClickBtnQuestWeekend()
    {
        var minLevel = 1;
        var currentLevel = GameSupport.GameData.OnGetLevel();
        if (currentLevel < 16)
        {
            minLevel = 1;
        }
        else
            if (currentLevel < 41 && GameSetting.bundleCakeShop != null)
        {
            minLevel = 16;
        }
        else
            if (currentLevel < 71 && GameSetting.bundleMexican != null)
        {
            minLevel = 41;
        }
        else
            if (currentLevel < 101 && GameSetting.bundleDonut != null)
        {
            minLevel = 71;
        }
        else
            if (currentLevel < 131 && GameSetting.bundleSubway != null)
        {
            minLevel = 101;
        }
        else
            if (currentLevel < 161 && GameSetting.bundleCakeShop != null)
        {
            minLevel = 131;
        }
        else
            if (currentLevel < 191 && GameSetting.bundleSeafood != null)
        {
            minLevel = 161;
        }
        else if (DownloadAsset.isReadSeafood)
        {
            minLevel = 191;
        }
        else
        {
            minLevel = 1;
        }
        List<System.Action> listAction = new List<System.Action>();
        var dragDates = LoadData.instance.Drag_Level;
        // Level numbers are 1-based while array indices are 0-based; the scan stops early if it
        // reaches the end of Drag_Level.
        for (int i = minLevel - 1; i < currentLevel; i++)
        {
            if (i > (dragDates.Length - 1))
            {
                break;
            }
            else
                if (dragDates[i].unlock)
            {
                // A level is skipped in any of these cases: it is level 15 or below with class 2
                // or higher, while LevelUp15 is unset and unlock_aLl_level is off. Its class is 2
                // or higher and TutorialEnterStar1 is missing. Its class is 3 and
                // TutorialEnterStar2 is missing. It has been levelled up 3 or more times. It is
                // level 16 or above and bundleCakeShop is null.
                if (dragDates[i].idLevel <= 15 && PlayerPrefsX.GetInt("LevelUp15", 0) == 0 && !GameSetting.unlock_aLl_level)
                {
                    if (dragDates[i].idClass >= 2)
                    {
                        continue;
                    }
                }
                if (dragDates[i].idClass >= 2 && !PlayerPrefs.HasKey("TutorialEnterStar1"))
                {
                    continue;
                }
                else
                    if (dragDates[i].idClass == 3 && !PlayerPrefs.HasKey("TutorialEnterStar2"))
                {
                    continue;
                }

                var cLevelUp = PlayerPrefsX.GetInt("LevelUp" + dragDates[i].idLevel, 0);
                if (cLevelUp >= 3)
                {
                    continue;
                }

                if (dragDates[i].idLevel >= 16 && GameSetting.bundleCakeShop == null)
                {
                    continue;
                }
                listAction.Add(dragDates[i].ClickButton);
            }
        }

        // With no eligible level, the click does nothing and fromUgrade stays unchanged.
        if (listAction.Count == 0)
        {
            return;
        }

        int idxAction = UnityEngine.Random.Range(0, listAction.Count);
        var act = listAction[idxAction];
        // Set just before the chosen level's ClickButton runs.
        LoadData.fromUgrade = true;
        act();
    }
    #endregion

    void OnHideOverlay()
    {
        imgOverlay.gameObject.SetActive(false);
    }

    void OnShowOverlay()
    {
        imgOverlay.gameObject.SetActive(true);
    }

    /// <summary>
    /// Finds the first handle, in array order, whose unlockAtLevel is above the saved "Levels"
    /// value (default 1), shows its ingredient items and stops there. With Levels = 10 and handles
    /// at 5, 12 and 20, only the items of the level-12 handle appear; if no handle qualifies,
    /// nothing is shown.
    /// </summary>
    void OnCheckShowUnlockItem()
    {
        int levelUnlock = PlayerPrefs.GetInt("Levels", 1);
        for (int i = 0; i < itemUnlockHandle.Length; i++)
        {
            if (levelUnlock < itemUnlockHandle[i].unlockAtLevel)
            {
                for (int j = 0; j < itemUnlockHandle[i].ingredientItem.Length; j++)
                {
                    itemUnlockHandle[i].ingredientItem[j].SetActive(true);
                }
                return;
            }
        }
    }

    /// <summary>
    /// Opens the coin panel only when HasInternet returns true; otherwise it shows the no-internet
    /// popup.
    /// </summary>
    public void OnShowCoinIAP()
    {
        if(SkeletonIRVExample.HasInternet())
        uiCoinIAP.gameObject.SetActive(true);
        else
        GameSetting.showNoInternetPopup();
    }

    /// <summary>
    /// Loads the popup from Resources and parents it under the scene object named "Canvas", at the
    /// origin and zero scale.
    /// </summary>
    public void OnInitPopupHeartInfinite()
    {
        GameObject go = Instantiate(Resources.Load("Prefab/Map/PopupInfiniteHeart") as GameObject);
        go.transform.parent = GameObject.Find("Canvas").transform;
        go.transform.localPosition = new Vector3(0, 0, 0);
        go.transform.localScale = new Vector3(0, 0, 0);
        go.SetActive(true);
    }

    #region Pantry Region 

    /// <summary>
    /// The deadline is the day after the next Sunday, as computed by TimeUtils. It is written only
    /// when no key exists, and the key is deleted again on reset.
    /// </summary>
    void OnCheckTimePassed()
    {
        DateTime timeWeek = GameSupport.TimeUtils.GetNextWeekday(DateTime.Now, DayOfWeek.Sunday);
        DateTime tomorrow = GameSupport.TimeUtils.OnGetTomorrowByDate(timeWeek);

        if (!PlayerPrefs.HasKey("TIME_PANTRY"))
        {
            PlayerPrefs.SetString("TIME_PANTRY", tomorrow.ToString());
        }

        DateTime oldDate = DateTime.Parse(PlayerPrefs.GetString("TIME_PANTRY", System.DateTime.Now.ToString()));
        TimeSpan difference = oldDate - DateTime.Now;

        if (difference.TotalSeconds <= 0)
        {
            OnResetPantryPack();
        }
        else
        {
            // Any fraction of a day is rounded up: 2.3 days shows as 3, exactly 2.0 days stays 2,
            // and 1.5 days becomes 2. The single-day text therefore appears only at exactly 1.0
            // days, and anything under one day falls through to hh:mm:ss.
            double remainingDays = difference.TotalDays;
            double intRemainingDays = (int)difference.TotalDays;

            if (remainingDays > intRemainingDays && remainingDays >= 1)
            {
                intRemainingDays++;
                remainingDays = intRemainingDays;
            }
            else if (remainingDays >= 1)
            {
                remainingDays = Math.Round(difference.TotalDays, MidpointRounding.AwayFromZero);
            }

            if (remainingDays > 1)
            {
                textCount = remainingDays + " " + LocalizationText.GetText("ui_55");
            }
            else
            {
                if (remainingDays == 1)
                {
                    textCount = "1 " + LocalizationText.GetText("ui_54");
                }
                else
                {
                    textCount = difference.Hours.ToString().PadLeft(2, '0') + ":" +
                        difference.Minutes.ToString().PadLeft(2, '0') + ":" + difference.Seconds.ToString().PadLeft(2, '0');
                }
            }

            pantryPackAvailable = true;
            txtCount.text = textCount;
        }
    }
    /// <summary>
    /// On a download error it only logs, and the sprite keeps its previous value. The sprite rect
    /// assumes the texture is at least 440×264, with the pivot at the bottom-left corner.
    /// </summary>
    IEnumerator IELoadIconSprite(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);
        }
        else
        {
            var cache = www.texture;
            spriteComingSoon = Sprite.Create(cache, new Rect(Vector2.zero, new Vector2(440, 264)), Vector2.zero);
        }
        www.Dispose();
    }
    /// <summary>
    /// Deleting TIME_PANTRY makes the next OnCheckTimePassed tick start a new period from the
    /// current date.
    /// </summary>
    public void OnResetPantryPack()
    {
        GameSupport.GameData.totalCoinPantry = 0;
        pantryPackAvailable = false;
        txtCoinPantryPack.text = "0";
        PlayerPrefs.SetInt("first_time_unlock_pantry", 1);
        PlayerPrefs.DeleteKey("TIME_PANTRY");
    }
    #endregion

    public void OnShowDailyHappiness()
    {
        SoundManager.instance.SoundButtonClick();
        uiDailyHappiness.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides only the button; the happiness data is untouched.
    /// </summary>
    public void OnHideDailyHappiness()
    {
        btnDailyHappiness.gameObject.SetActive(false);
    }

    /// <summary>
    /// Restarts the countdown polling, which OnCountDownQuestWeekend may have cancelled, and sets
    /// the callback that runs LoadData's tutorial check.
    /// </summary>
    public void OnShowQuestWeekend()
    {
        uiQuestWeekendHandle.gameObject.SetActive(true);
        uiQuestWeekendHandle.m_CallBack = () => {
            LoadData.instance.CheckTutorial();
        };
        BeginCountDown();
    }

    #region CountUp
    /// <summary>
    /// Shows "+N", where N is Current_Coins plus totalCoinBonus. The text floats up 50 units over 1
    /// s and fades over 1.5 s before hiding. The flag is cleared so each coin change is shown once.
    /// </summary>
    private void OnPlayEffectCountUp()
    {
        if (GameSupport.GameData.changeCoinPantry)
        {
            txtAdd.gameObject.SetActive(true);
            txtAdd.text = "+" + (GameSetting.Current_Coins + AnimationWin.totalCoinBonus);
            txtAdd.rectTransform.DOAnchorPos(new Vector2(txtAdd.rectTransform.anchoredPosition.x, txtAdd.rectTransform.anchoredPosition.y + 50), 1);
            txtAdd.DOFade(0, 1.5f).OnComplete(() =>
            {
                txtAdd.gameObject.SetActive(false);
            });
            GameSupport.GameData.changeCoinPantry = false;
        }
    }
    #endregion

    #region Load Level And Shop
    public void OnLoadSceneAsync(int sceneID)
    {
        IELoadScene(sceneID);
    }

    /// <summary>
    /// Runs synchronously and hands the AsyncOperation to the loading prefab's LoadingAnimation;
    /// nothing here waits for the load to finish.
    /// </summary>
    void IELoadScene(int sceneID)
    {
        GameObject go = Instantiate(prefabLoading);
        go.transform.parent = canvasParent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        AsyncOperation async = SceneManager.LoadSceneAsync(sceneID);
        go.GetComponentInChildren<LoadingAnimation>().async = async;
    }

    /// <summary>
    /// Waits until the end of the first frame before creating the shop.
    /// </summary>
    IEnumerator OnInitData()
    {
        yield return new WaitForEndOfFrame();
        OnInitShop();
    }

    /// <summary>
    /// The shop is created inactive at zero scale; OnShowShop later activates it and sets its
    /// layout.
    /// </summary>
    void OnInitShop()
    {
        GameObject go = Instantiate(prefabIAPScreen);
        shopManager = go.GetComponent<ShopManager>();
        go.transform.parent = canvasParent.transform;
        go.transform.localPosition = new Vector3(0, 0, 0);
        go.transform.localScale = new Vector3(0, 0, 0);
        go.SetActive(false);
    }

    /// <summary>
    /// Runs in this order: activate the shop, select the tab layout, call ActiveShop, then refresh
    /// iapInfo. shopManager must already be assigned.
    /// </summary>
    public void OnShowShop(GameSupport.IAP_TAB tabIAP, Action callBack = null)
    {
        shopManager.gameObject.SetActive(true);
        shopManager.SetActiveLayout(tabIAP);
        shopManager.ActiveShop();
        shopManager.iapInfo.SetData();
    }

    /// <summary>
    /// Returns early once the purchase key exists. isScalePopup is set before Instantiate, so it is
    /// already set when the new object's scripts first run.
    /// </summary>
    public void OnShowStarterPack()
    {
        if (PlayerPrefs.HasKey("is_buy_starter_pack"))
        {
            return;
        }
        StarterPackControler.isScalePopup = true;
        GameObject go = Instantiate(prefabStarterPack);
        go.transform.parent = canvasParent.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = new Vector3(0, 0, 0);
        go.name="StarterPack";
    }

    /// <summary>
    /// Like the popup spawners below, each call creates a new copy under canvasParent at the origin
    /// and unit scale, so repeated calls stack copies.
    /// </summary>
    public void OnShowNoInternet()
    {
        GameObject go = Instantiate(prefabNoInternet);
        go.transform.parent = canvasParent.transform;
        go.transform.localPosition = new Vector3(0, 0, 0);
        go.transform.localScale = new Vector3(1, 1, 1);
    }

    public void OnShowWaitData()
    {
        GameObject go = Instantiate(PopupLoadData);
        go.transform.parent = canvasParent.transform;
        go.transform.localPosition = new Vector3(0, 0, 0);
        go.transform.localScale = new Vector3(1, 1, 1);
        go.SetActive(true);
    }

    public void OnShowNeedIE()
    {
        GameObject go = Instantiate(PopupNeeddIE);
        go.transform.parent = canvasParent.transform;
        go.transform.localPosition = new Vector3(0, 0, 0);
        go.transform.localScale = new Vector3(1, 1, 1);
        go.SetActive(true);
    }

    public void OnShowCommingSoon()
    {
        GameObject go = Instantiate(PopupComming);
        go.transform.parent = canvasParent.transform;
        go.transform.localPosition = new Vector3(0, 0, 0);
        go.transform.localScale = new Vector3(1, 1, 1);
        go.SetActive(true);
    }

    #endregion
}
