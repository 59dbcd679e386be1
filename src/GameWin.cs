/*
 * Runs the level-won popup. OnEnable animates it in, advances the saved level progress, keeps the
 * best class per level, and picks the star group and lucky box. Start, which Unity calls once
 * after the first OnEnable, then credits gems and coins, bumps saved counters, analytics,
 * achievements and daily tasks, and starts the reward text chain. That chain runs PlayTextTip,
 * then PlayTextCombo, then optionally PlayTextCoinDecorate, and ends by showing btnGreat and, when
 * a video ad is ready, btnReward2x. State is shared through GameSetting statics and the static
 * intance, which OnEnable sets so tween callbacks can reach the canvas.
 */
using System;
using System.Collections;
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

public class GameWin : MonoBehaviour
{
    /// <summary>
    /// Panel toggled in Start only when the weekend quest can be shown; otherwise its scene state
    /// is left as is.
    /// </summary>
    [SerializeField]
    private UIQuestWeekend uiQuestWeekend;

    public Text txtCombo;

    public Text txtTip;

    public Text Level;

    public Text txtTotalCoin;

    public Text txtGemDecorate;

    public Text txtCoinDecorate;

    public Text txt2x;

    [SerializeField]
    private GameObject btnGreat;

    [SerializeField]
    private GameObject Great;

    [SerializeField]
    private GameObject Good;

    [SerializeField]
    private GameObject smallLuckyBox;

    [SerializeField]
    private GameObject gemBonus;

    /// <summary>
    /// Hidden on enable and shown only after the text chain ends, when the level gate passes and
    /// the native side reports a video ad.
    /// </summary>
    public GameObject btnReward2x;

    private int lvAciveLuckyBox = 1;

    [SerializeField]
    private GameObject LuckyBox;

    /// <summary>
    /// One object per class, indexed by class minus one, so class 1 uses element 0 and class 3 uses
    /// element 2.
    /// </summary>
    [SerializeField]
    private GameObject[] GroupStar;

    private int i;

    /// <summary>
    /// Only set to 3 in test games; ActiveBtnGreat reads it to pick its delay.
    /// </summary>
    private int star;

    public GameObject fireWorkAnimation;

    private int score;

    private int numberScore;

    /// <summary>
    /// OnEnable always overwrites this from the won class before PlayTextTip reads it, so the
    /// initial true is never what gets read.
    /// </summary>
    private bool checkOpenLuckyBox = true;

    /// <summary>
    /// Set on every OnEnable; PlayTextCombo's tween callbacks reach the canvas through it.
    /// </summary>
    public static GameWin intance;

    private AutoTranslate autoTranslate;

    /// <summary>
    /// Backdrop set fully transparent on enable and faded in once the popup has grown.
    /// </summary>
    public Image imgBlack;

    public GameObject canvas;

    public Sprite spriteStarFull;

    public Sprite spriteStarEmpty;

    /// <summary>
    /// Hidden on enable, then slid in by ShowCharacter 0.3 s after Start.
    /// </summary>
    public GameObject _character;

    /// <summary>
    /// Runs on every showing, and before Start on the first one; it saves progress and builds the
    /// display, while rewards are credited in Start.
    /// </summary>
    private void OnEnable()
    {
        _character.SetActive(false);
        Debug.Log("brivivik win coins coinsEarned:" + GameSetting.Current_Coins);
        Debug.Log("brivivik win coins bonus:" + GameSetting.numCombo);
        Debug.Log("brivivik win coins tip:" + GameSetting.numTip);
        // Logs coins before Start adds the decoration percentage, so this figure can be lower than
        // the one logged there.
        UnityAnalyticsManager.Coin_earning_play_level(GameSetting.Current_Coins, GameSetting.Num_Levels, PlayerPrefsX.GetInt("LevelUp" + GameSetting.Num_Levels));
        intance = this;
        // Zero scale makes each showing grow from nothing; the two-stage tween overshoots to
        // startScale, then settles on realScale while the backdrop fades in.
        base.transform.localPosition = Vector3.zero;
        base.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(value: true);
        GameSupportUI.OnSetAlphaImage(imgBlack, 0f);
        // Independent update keeps these tweens running when Time.timeScale is zero.
        base.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.InOutBack).SetUpdate(isIndependentUpdate: true)
            .OnComplete(delegate
            {
                base.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(isIndependentUpdate: true);
                imgBlack.DOFade(GameSupportUI.fadeAmount, GameSupportUI.timeFade).SetUpdate(isIndependentUpdate: true);
            });
        autoTranslate = Level.gameObject.GetComponent<AutoTranslate>();
        GameManage.instance._checkGameOver = false;
        btnGreat.SetActive(value: false);
        btnReward2x.SetActive(value: false);
        Level.text = string.Empty;
        Level.text = string.Empty;
        // Disabling, changing the key and re-enabling makes any enable-time work of the component
        // run again with the new key.
        autoTranslate.enabled = false;
        autoTranslate.keyTranslate = "551";
        autoTranslate.enabled = true;
        // Appends to whatever the label holds at this point; for example, level 12 won in class 3
        // adds " 12 - 3".
        Level.text = Level.text + " " + GameSetting.Num_Levels + " - " + GameSetting.Num_Class;
        InvokeRepeating("sparkleStar", 1f, 1.5f);
        // Reads the saved level before this win raises it below, so the rating prompt fires for
        // any win while the stored value is 3.
        if (PlayerPrefsX.GetInt("Levels", 1) == 3)
        {
            Debug.Log("评论");
            new AndroidJavaClass("com.asc.sdk.test.MainActivity").CallStatic<AndroidJavaObject>("GetInstance", new object[0]).Call("showRate");
        }
        if (GameSetting.isTestGame)
        {
            star = 3;
        }
        // Also read before the save below: with 10 stored, winning level 10 gives false and
        // winning level 7 gives true. Moving the save above this line would make a first win of
        // level 10 look like a replay.
        if (GameSetting.Num_Levels == 250 || GameSetting.Num_Levels < PlayerPrefsX.GetInt("Levels", 1))
        {
            GameLost.isGameLost = true;
        }
        else
        {
            GameLost.isGameLost = false;
        }
        // 250 caps the scroll target and fromUgrade, but the save below has no cap, so winning
        // level 250 with 250 stored saves 251.
        int num = GameSetting.Num_Levels + 1;
        if (num <= 250 && PlayerPrefsX.GetInt("Levels", 1) < 16)
        {
            LoadData.fromUgrade = true;
        }
        if (num <= 250)
        {
            LoadData.levelScroll = num;
        }
        // Only raises the saved level, so replaying never lowers progress: with 10 stored, winning
        // level 10 saves 11, while winning level 7 leaves 10.
        if (num > PlayerPrefsX.GetInt("Levels", 1))
        {
            PlayerPrefs.SetInt("Levels", num);
        }
        GameManage.instance._StateGame = true;
        // The (bool) casts use Unity's object check, so objects that are already destroyed or
        // missing are skipped.
        if (TutorialNoel.isTutorial)
        {
            TutorialNoel.isTutorial = false;
            if ((bool)TutorialNoel.intance.gameObject)
            {
                UnityEngine.Object.Destroy(TutorialNoel.intance.gameObject);
            }
            // Found by full hierarchy path, so renaming or moving any object on that path makes
            // Find return null and the destroy is skipped.
            GameObject gameObject = GameObject.Find("Canvas/Customer/Character9(Clone)/handNoel");
            if ((bool)gameObject)
            {
                UnityEngine.Object.Destroy(gameObject);
            }
        }
        // Stores this win's class only when it beats the stored one, so a replay with a lower
        // class keeps the better earlier result.
        if (GameSetting.Num_Class > PlayerPrefs.GetInt("LevelUp" + GameSetting.Num_Levels, 0))
        {
            PlayerPrefs.SetInt("LevelUp" + GameSetting.Num_Levels, GameSetting.Num_Class);
        }
        // Flags the level as having a card when any card was collected; nothing here clears the
        // flag.
        if (GameSetting.NumCard > 0)
        {
            PlayerPrefs.SetInt("CardLevel" + GameSetting.Num_Levels, 1);
        }
        // This reads back the best stored class, at least Num_Class; it must be 1 or higher or GroupStar is
        // indexed at -1.
        OnShowStar(PlayerPrefs.GetInt("LevelUp" + GameSetting.Num_Levels, 0));
        // Uses this win's class, not the best stored one, so only a class 3 win shows the lucky
        // boxes.
        if (GameSetting.Num_Class == 3)
        {
            smallLuckyBox.SetActive(value: true);
            checkOpenLuckyBox = true;
        }
        else
        {
            smallLuckyBox.SetActive(value: false);
            checkOpenLuckyBox = false;
        }
        // Counted on every showing, unlike the saved counters in Start.
        GameSupport.GameData.countTotalWinLevel++;
        GameSupport.GameData.gameState = GameState.WIN;
    }

    /// <summary>
    /// Unity calls this once per component, so if the popup is hidden and shown again, the rewards,
    /// counters and text animation below are not repeated.
    /// </summary>
    private void Start()
    {
        new AndroidJavaClass("com.asc.sdk.test.MainActivity").CallStatic<AndroidJavaObject>("GetInstance", new object[0]).Call("showInters");
        // Invoke uses scaled time, unlike the independent DOTween calls, so a zero time scale
        // holds the character back.
        Invoke("ShowCharacter", 0.3f);
  
        // Gems are displayed and credited only when positive; otherwise gemBonus keeps its scene
        // state.
        if (GameSetting.WiskEarnDecorate > 0)
        {
            gemBonus.SetActive(value: true);
            txtGemDecorate.text = GameSetting.WiskEarnDecorate.ToString();
            GameConstan.AddGem(GameSetting.WiskEarnDecorate);
            UnityAnalyticsManager.Whisk_earning_play_level(GameSetting.WiskEarnDecorate, GameSetting.Num_Levels, PlayerPrefsX.GetInt("LevelUp" + GameSetting.Num_Levels));
            UnityAnalyticsManager.Whisk_earning(GameSetting.WiskEarnDecorate);
        }
        if (GameSetting.PercentTotalCoin > 0)
        {
            // Integer percentage, truncated: 250 coins at 10 gives 25, and 95 coins at 10 gives 9.
            // The bonus goes into Current_Coins, so the credit, analytics, achievements, daily
            // tasks and coin count animation below all use the raised total.
            int num = GameSetting.Current_Coins * GameSetting.PercentTotalCoin / 100;
            txtCoinDecorate.text = "+" + num + "<color=\"#feb242\"> " + LocalizationText.GetText("ui_193") + "</color>";
            GameSetting.Current_Coins += num;
        }
        GameConstan.AddCoin(GameSetting.Current_Coins);
        UnityAnalyticsManager.Coin_earning_play_level(GameSetting.Current_Coins, GameSetting.Num_Levels, PlayerPrefsX.GetInt("LevelUp" + GameSetting.Num_Levels));
        UnityAnalyticsManager.Coin_earning(GameSetting.Current_Coins);
        if (TutorialBurn.isTutorial)
        {
            TutorialBurn.isTutorial = false;
        }
        GameConstan.IsGameWin = true;
        GameSetting._gameState = GameSetting.GameState.isGameover;
        // GetInt defaults to 0, so the first win stores 1; Save flushes both counters to disk
        // immediately.
        int num2 = PlayerPrefs.GetInt("indexGameEnd") + 1;
        PlayerPrefs.SetInt("indexGameEnd", num2);
        num2 = PlayerPrefs.GetInt("IndextGameWin") + 1;
        PlayerPrefs.SetInt("IndextGameWin", num2);
        PlayerPrefs.Save();
        GameSetting.NumberSBR++;
        // One star per win, whatever the class.
        GameConstan.AddStar( 1);
        UnityAnalyticsManager.Win_level(GameSetting.Num_Levels, PlayerPrefsX.GetInt("LevelUp" + GameSetting.Num_Levels));
        // Each restaurant id from 1 to 8 adds its own pair of achievement types; any other id,
        // including 0, falls to the last pair.
        if (GameSetting.idRestaurant == 1)
        {
            AchievementControl.AddScoreAchiment(AchievementType.Type21, 1);
            AchievementControl.AddScoreAchiment(AchievementType.Type41, 1);
        }
        else if (GameSetting.idRestaurant == 2)
        {
            AchievementControl.AddScoreAchiment(AchievementType.Type23, 1);
            AchievementControl.AddScoreAchiment(AchievementType.Type42, 1);
        }
        else if (GameSetting.idRestaurant == 3)
        {
            AchievementControl.AddScoreAchiment(AchievementType.Type25, 1);
            AchievementControl.AddScoreAchiment(AchievementType.Type43, 1);
        }
        else if (GameSetting.idRestaurant == 4)
        {
            AchievementControl.AddScoreAchiment(AchievementType.Type27, 1);
            AchievementControl.AddScoreAchiment(AchievementType.Type44, 1);
        }
        else if (GameSetting.idRestaurant == 5)
        {
            AchievementControl.AddScoreAchiment(AchievementType.Type29, 1);
            AchievementControl.AddScoreAchiment(AchievementType.Type45, 1);
        }
        else if (GameSetting.idRestaurant == 6)
        {
            AchievementControl.AddScoreAchiment(AchievementType.Type31, 1);
            AchievementControl.AddScoreAchiment(AchievementType.Type46, 1);
        }
        else if (GameSetting.idRestaurant == 7)
        {
            AchievementControl.AddScoreAchiment(AchievementType.Type33, 1);
            AchievementControl.AddScoreAchiment(AchievementType.Type47, 1);
        }
        else if (GameSetting.idRestaurant == 8)
        {
            AchievementControl.AddScoreAchiment(AchievementType.Type35, 1);
            AchievementControl.AddScoreAchiment(AchievementType.Type48, 1);
        }
        else
        {
            AchievementControl.AddScoreAchiment(AchievementType.Type38, 1);
            AchievementControl.AddScoreAchiment(AchievementType.Type49, 1);
        }
        // Counts coins including the decoration bonus.
        AchievementControl.AddScoreAchiment(AchievementType.Type13, GameSetting.Current_Coins);
        AchievementControl.AddScoreAchiment(AchievementType.Type10, 1);
        AchievementControl.AddScoreAchievement(AchievementType.Type10, 1);
        AchievementControl.AddScoreAchiment(AchievementType.Type12, 1);
        if (GameSetting.LevelNoBurn())
        {
            AchievementControl.AddScoreAchiment(AchievementType.Type8, 1);
        }
        // Note the negation: Type9 advances when LevelCoin() is false.
        if (!GameSetting.LevelCoin())
        {
            AchievementControl.AddScoreAchiment(AchievementType.Type9, 1);
        }
        AchievementControl.AddScoreAchiment(AchievementType.Type11, 1);
        AchievementControl.AddScoreAchievement(AchievementType.Type11, 1);
        DailyTaskControl.AddScoreDaily(DailyType.Type5, 1);
        DailyTaskControl.AddScoreDaily(DailyType.Type14, 1);
        DailyTaskControl.AddScoreDaily(DailyType.Type23, 1);
        DailyTaskControl.AddScoreDaily(DailyType.Type9, GameSetting.Current_Coins);
        DailyTaskControl.AddScoreDaily(DailyType.Type18, GameSetting.Current_Coins);
        DailyTaskControl.AddScoreDaily(DailyType.Type6, 1);
        DailyTaskControl.AddScoreDaily(DailyType.Type15, 1);
        DailyTaskControl.AddScoreDaily(DailyType.Type26, 1);
        DailyTaskControl.DailyGoalCompleteLevelWithoutFailing();
        // Started last, so the coin count shows the final credited total.
        beginAnimationWin();
        
        // Counts the win only once the daily IAP reward time has passed: a time 10 minutes ago
        // gives a negative span and counts, while one 5 minutes ahead does not.
        if ((GameSupport.TimeUtils.OnGetTimeDailyRewardIAP() - DateTime.Now).TotalSeconds <= 0.0)
        {
            ShopManager.totalWinLevel++;
        }
        // When the quest cannot be shown, the panel is left in whatever state it already has.
        if (Singleton<QuestWeekendManager>.Instance.CanShowQuestWeekend())
        {
            if (Singleton<QuestWeekendManager>.Instance.OnCheckQuestWeekend())
            {
                QuestWeekendManager.totalWinLevel++;
                uiQuestWeekend.gameObject.SetActive(value: true);
            }
            else
            {
                uiQuestWeekend.gameObject.SetActive(value: false);
            }
        }
        // Uploaded last, so the cloud copy includes every change made above.
        PlayerGameData.UpDataToCloud();
    }

    /// <summary>
    /// Runs each frame while the popup is active and removes any tutorial still present; once
    /// Destroy takes effect the Unity object check turns false, so each one is removed only once.
    /// </summary>
    private void Update()
    {
        if ((bool)TutorialBurn.intance)
        {
            TutorialBurn.isTutorial = false;
            UnityEngine.Object.Destroy(TutorialBurn.intance.gameObject);
        }
        if ((bool)TutorialCustomer.intance)
        {
            UnityEngine.Object.Destroy(TutorialCustomer.intance.gameObject);
            TutorialCustomer.isTutorial = false;
        }
        if ((bool)TutorialTrash.intance)
        {
            TutorialTrash.isTutorial = false;
            UnityEngine.Object.Destroy(TutorialTrash.intance.gameObject);
        }
    }

    /// <summary>
    /// Only activates: class 1 shows GroupStar[0] and class 3 shows GroupStar[2]. A group activated
    /// on an earlier showing stays active, and a value outside 1 to the array length throws.
    /// </summary>
    private void OnShowStar(int numClass)
    {
        GroupStar[numClass - 1].SetActive(value: true);
    }

    private void sparkleStar()
    {
    }

    private void beginAnimationWin()
    {
        // Counts the coin label from "+0" up to the total in 0.5 s.
        OnPlayCountEffect(0, GameSetting.Current_Coins, 0.5f, txtTotalCoin, "+", null);
        PlayTextTip();
    }

    private void animText()
    {
        _ = GameSetting.isBonusLevel;
        // Tweens from 0 to numberScore over 0.7 s; iTween reports each value and the completion to
        // this object by sending the named messages.
        iTween.ValueTo(base.gameObject, iTween.Hash("from", 0, "to", numberScore, "time", 0.7f, "onupdate", "changeValXPTxt", "onupdatetarget", base.gameObject, "oncomplete", "onCompletedAnim", "oncompletetarget", base.gameObject));
    }

    /// <summary>
    /// Tweens a local copy of countFrom, writes the prefix plus the current value into the label on
    /// each update, and calls callBack, if given, when done. For example, 0 to 250 in 0.5 s shows
    /// "+0" up to "+250". Independent update keeps it counting at zero time scale.
    /// </summary>
    public static void OnPlayCountEffect(int countFrom, int countTo, float timeCount, Text txtCount, string strAdd = "", Action callBack = null)
    {
        DOTween.To(() => countFrom, delegate(int x)
        {
            countFrom = x;
        }, countTo, timeCount).SetUpdate(isIndependentUpdate: true).OnUpdate(delegate
        {
            txtCount.text = strAdd + countFrom;
        })
            .OnComplete(delegate
            {
                if (callBack != null)
                {
                    callBack();
                }
            });
    }

    private IEnumerator starAnim(int numStar)
    {
        if (i == numStar)
        {
            animText();
        }
        yield return new WaitForSeconds(0.35f);
        int num = UnityEngine.Random.Range(0, 2);
        Hashtable hashtable = new Hashtable();
        hashtable.Add("stars", numStar);
        int num2 = i;
    }

    /// <summary>
    /// Waits 3.2 s when star is 3, else 2.7 s, before showing btnGreat; WaitForSeconds uses scaled
    /// time.
    /// </summary>
    private IEnumerator ActiveBtnGreat()
    {
        if (star == 3)
        {
            yield return new WaitForSeconds(3.2f);
        }
        else
        {
            yield return new WaitForSeconds(2.7f);
        }
        btnGreat.SetActive(value: true);
    }

    /// <summary>
    /// Expects a Hashtable with an int under "stars", otherwise the cast throws; it advances i and
    /// runs starAnim again with star.
    /// </summary>
    private void oncomplete(object obj)
    {
        _ = (int)((Hashtable)obj)["stars"];
        i++;
        StartCoroutine(starAnim(star));
    }

    /// <summary>
    /// Moves btnGreat to a fixed spot 300 units below its parent's origin.
    /// </summary>
    public void FixPositionButton()
    {
        btnGreat.transform.localPosition = new Vector3(0f, -300f, 0f);
    }

    /// <summary>
    /// Builds both texts up front but shows only the tip. Its pulse to 1.2 and back takes 0.4 s,
    /// and the final 1 s scale to the same size only holds it on screen before PlayTextCombo runs.
    /// </summary>
    private void PlayTextTip()
    {
        // For example, 40 tips gives "+40" followed by the localized label in the highlight
        // colour.
        txtTip.text = "+" + GameSetting.numTip + "<color=\"#feb242\"> " + LocalizationText.GetText("ui_105") + "</color>";
        txtCombo.text = "+" + GameSetting.numCombo + "<color=\"#feb242\"> " + LocalizationText.GetText("ui_106") + "</color>";
        txtTip.gameObject.SetActive(value: true);
        LeanTween.scale(txtTip.gameObject, new Vector3(1.2f, 1.2f, 1f), 0.2f).setOnComplete((Action)delegate
        {
            LeanTween.scale(txtTip.gameObject, new Vector3(1f, 1f, 1f), 0.2f).setOnComplete((Action)delegate
            {
                LeanTween.scale(txtTip.gameObject, new Vector3(1f, 1f, 1f), 1f).setOnComplete((Action)delegate
                {
                    PlayTextCombo();
                });
            });
        });
        // The lucky box appears at once, without waiting for the text chain.
        if (checkOpenLuckyBox)
        {
            LuckyBox.SetActive(value: true);
        }
    }

    /// <summary>
    /// With no combo, the tip stays visible and the end actions run at once; in that case the
    /// decoration text starts before btnGreat is shown rather than after it.
    /// </summary>
    private void PlayTextCombo()
    {
        if (GameSetting.numCombo > 0)
        {
            txtTip.gameObject.SetActive(value: false);
            txtCombo.gameObject.SetActive(value: true);
            LeanTween.scale(txtCombo.gameObject, new Vector3(1.2f, 1.2f, 1f), 0.2f).setOnComplete((Action)delegate
            {
                LeanTween.scale(txtCombo.gameObject, new Vector3(1f, 1f, 1f), 0.2f).setOnComplete((Action)delegate
                {
                    LeanTween.scale(txtCombo.gameObject, new Vector3(1f, 1f, 1f), 0.6f).setOnComplete((Action)delegate
                    {
                        // Level 3 shows tutorial step 24 until the "TutorialWatchVideo" key
                        // exists.
                        if (GameSetting.Num_Levels == 3 && !PlayerPrefs.HasKey("TutorialWatchVideo"))
                        {
                            intance.canvas.transform.Find("Panel/Tutorial").gameObject.SetActive(value: true);
                            TutorialController.instance.SetStep(24);
                        }
                        btnGreat.SetActive(value: true);
                        // The 2x button needs a level above 3 or the tutorial already seen, and a
                        // video ad reported ready by the native side.
                        if (GameSupport.GameData.OnGetLevel() > 3 || PlayerPrefs.HasKey("TutorialWatchVideo"))
                        {
                            if (new AndroidJavaClass("com.asc.sdk.test.MainActivity").CallStatic<AndroidJavaObject>("GetInstance", new object[0]).Call<bool>("hasVideoAds"))
                            {
                                btnReward2x.SetActive(value: true);
                            }
                        }
                        // The decoration text starts only after the combo hold, and its own end
                        // shows btnGreat again.
                        if (GameSetting.PercentTotalCoin > 0)
                        {
                            PlayTextCoinDecorate();
                        }
                    });
                });
            });
            return;
        }
        if (GameSetting.Num_Levels == 3 && !PlayerPrefs.HasKey("TutorialWatchVideo"))
        {
            intance.canvas.transform.Find("Panel/Tutorial").gameObject.SetActive(value: true);
            TutorialController.instance.SetStep(24);
        }
        if (GameSetting.PercentTotalCoin > 0)
        {
            PlayTextCoinDecorate();
        }
        btnGreat.SetActive(value: true);
        if (GameSupport.GameData.OnGetLevel() > 3 || PlayerPrefs.HasKey("TutorialWatchVideo"))
        {
            if (new AndroidJavaClass("com.asc.sdk.test.MainActivity").CallStatic<AndroidJavaObject>("GetInstance", new object[0]).Call<bool>("hasVideoAds"))
            {
                btnReward2x.SetActive(value: true);
            }
        }
    }

    /// <summary>
    /// Replaces the tip and combo with the decoration bonus text, pulses it, holds it 1 s, then
    /// repeats the button reveal, so btnGreat and btnReward2x end up shown whichever text runs
    /// last.
    /// </summary>
    private void PlayTextCoinDecorate()
    {
        if (GameSetting.PercentTotalCoin > 0)
        {
            txtCombo.gameObject.SetActive(value: false);
            txtTip.gameObject.SetActive(value: false);
            txtCoinDecorate.gameObject.SetActive(value: true);
            LeanTween.scale(txtCoinDecorate.gameObject, new Vector3(1.2f, 1.2f, 1f), 0.2f).setOnComplete((Action)delegate
            {
                LeanTween.scale(txtCoinDecorate.gameObject, new Vector3(1f, 1f, 1f), 0.2f).setOnComplete((Action)delegate
                {
                    LeanTween.scale(txtCoinDecorate.gameObject, new Vector3(1f, 1f, 1f), 1f).setOnComplete((Action)delegate
                    {
                        btnGreat.SetActive(value: true);
                        if (GameSupport.GameData.OnGetLevel() > 3 || PlayerPrefs.HasKey("TutorialWatchVideo"))
                        {
                            if (new AndroidJavaClass("com.asc.sdk.test.MainActivity").CallStatic<AndroidJavaObject>("GetInstance", new object[0]).Call<bool>("hasVideoAds"))
                            {
                                btnReward2x.SetActive(value: true);
                            }
                        }
                    });
                });
            });
        }
    }
    /// <summary>
    /// Moves from y −800 up to −382 in 0.3 s, dips to −410 in 0.2 s and settles at −380 in 0.1 s,
    /// giving a bounce; x stays at −350.
    /// </summary>
    private void ShowCharacter()
    {
        _character.SetActive(true);
        _character.transform.localPosition = new Vector3(-350, -800, 1);
        LeanTween.moveLocal(_character, new Vector2(-350, -382), .3f).setOnComplete((Action)delegate
        {
            LeanTween.moveLocal(_character, new Vector2(-350, -410), .2f).setOnComplete((Action)delegate
            {
                LeanTween.moveLocal(_character, new Vector2(-350, -380), .1f).setOnComplete((Action)delegate
                {
                    
                });
            });
        });
    }

    /// <summary>
    /// Repeats the second stage of the opening tween: settle to realScale and fade in the backdrop.
    /// </summary>
    private void bou()
    {
        base.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(isIndependentUpdate: true);
        imgBlack.DOFade(GameSupportUI.fadeAmount, GameSupportUI.timeFade).SetUpdate(isIndependentUpdate: true);
    }
}
