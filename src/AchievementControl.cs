/*
 * Runs the achievement popup. It builds one AchievementItem row for each achievement read from the
 * database, orders the rows so that claimable ones come first and completed ones come last, and
 * shows an alert image while any reward is waiting to be claimed. Progress is stored in
 * PlayerPrefs under keys built from the achievement type: "Score"+type holds the running total,
 * "ScoreLevel"+level+type holds the count for each tier, and "LevelDone"+type holds the tier
 * reached. Static hooks called from gameplay add to these counts, and some of them also feed
 * DailyTaskControl. They refresh the popup through the static intance only when a caller asks for
 * it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameSupport;

public class AchievementControl : MonoBehaviour
{
    [SerializeField] public GameObject gridView;

    /// <summary>
    /// Scroll view that FixScrollView and ResetScroll return to the top, where a normalized
    /// vertical position of 1 means the top.
    /// </summary>
    [SerializeField] public ScrollRect scrollAchievement;

    /// <summary>
    /// Set in Awake. Static methods refresh the popup through it only when it is set, and Unity's
    /// bool check on a destroyed object also fails.
    /// </summary>
    public static AchievementControl intance;
    public static bool isLosing_Cus;
    public static bool isBurn;
    /// <summary>
    /// Title text, filled by TranslateAllName. OnEnable caches its AutoTranslate component.
    /// </summary>
    public Text txtAchievement;
    public GameObject iconNote;
    /// <summary>
    /// Shown when at least one row has a claimable reward, and hidden otherwise.
    /// </summary>
    public Image imgAlert;
    AutoTranslate _autoTranslate;
    AutoTranslate _autoTranslateClaim;
    /// <summary>
    /// Dark backdrop, shown by ActivePopup and hidden by ClosedPopup.
    /// </summary>
    public GameObject imgBlack;
    /// <summary>
    /// Inner panel that ActivePopup grows from zero scale.
    /// </summary>
    public GameObject panelObject;


    /// <summary>
    /// Rows are built in Start in the same order as listAchi, so index i points to the same
    /// achievement in both lists. TranslateAllName depends on this.
    /// </summary>
    List<AchievementItem> listAchievementItem = new List<AchievementItem>();

    /// <summary>
    /// The achievements of the Achivement table (AchievementController.OnGetListAchievement),
    /// read again with the saved progress when the popup starts; Start makes one row per entry.
    /// </summary>
    public static AchievementObj[] listAchi = new AchievementObj[40]; 

    Vector2 topRect = new Vector2(-8,-13.2f);
    void Awake()
    {
        // Runs before any Start, so the static hooks can reach this popup as soon as it exists.
        intance = this;
    }

    /// <summary>
    /// Waits one frame, then reads listAchi with the saved progress and builds the rows.
    /// </summary>
    IEnumerator Start()
    {
        // OnEnable runs before this resumes, so its first FixScrollView works on an empty row
        // list. It sets the claim count to 0 and hides the alert.
        yield return new WaitForEndOfFrame();
        // Replaces the static array, which the stage hooks may already have filled, with fresh
        // rows that include the saved totals and tiers.
        listAchi = Singleton<AchievementController>.Instance.OnGetListAchievement();
        for (int i = 0; i < listAchi.Length; i++)
        {
            AchievementItem item = AchievementItem.ArchivmentCreat(listAchi[i]);
            listAchievementItem.Add(item);
        }

        // The tomorrow timestamp is written only when the key is missing, so later launches keep
        // the first stored value.
        if (!PlayerPrefs.HasKey("TIME_ACHIEVEMENT"))
        {
            PlayerPrefs.SetString("TIME_ACHIEVEMENT",TimeUtils.OnGetTomorrowTimestamp().ToString());
        }
        // Recounts the claimable rows 0.2 seconds later. Invoke finds the method by this string,
        // so renaming UpdateNumberClaim breaks the call without any compile error.
        Invoke("UpdateNumberClaim", 0.2f);
        // Runs again now that the rows exist, to order them, set the alert and fill their texts.
        FixScrollView();
    }

    void OnEnable()
    {
        FixScrollView();
        // GetComponent returns null when the title has no AutoTranslate.
        _autoTranslate = txtAchievement.gameObject.GetComponent<AutoTranslate>();
    }

    /// <summary>
    /// Sends the scroll to the top, then reorders the rows in two passes. First, each row with no
    /// claimable reward moves to the end. Then each completed row moves to the end. Example: rows
    /// listed as C (complete), B (open), A (claimable) end as A, B, C. The claim count from the
    /// first pass toggles the alert and is saved under numberClaimAchi.
    /// </summary>
    public void FixScrollView()
    {
        int claim = 0;
        scrollAchievement.verticalNormalizedPosition = 1;
        // The top position is set again at the end of the frame, after the sibling moves below
        // have been applied.
        StartCoroutine(OnResetScroll());
       
        for (int i = 0; i < listAchievementItem.Count; i++)
        {
            if (!listAchievementItem[i].isClaimActive)
            {
                listAchievementItem[i].gameObject.transform.SetAsLastSibling();
            }
            else
            {
                claim++;
            }
        }

        if (claim > 0)
        {
            imgAlert.gameObject.SetActive(true);
        }
        else
        {
            imgAlert.gameObject.SetActive(false);
        }
        PlayerPrefs.SetInt("numberClaimAchi", claim);
        for (int i = 0; i < listAchievementItem.Count; i++)
        {
            if (listAchievementItem[i].isComplete)
            {
                listAchievementItem[i].gameObject.transform.SetAsLastSibling();
            }
        }
        // Texts are rebuilt after every reorder, and this also refreshes each row's claim button.
        TranslateAllName();
    }

    /// <summary>
    /// Waits until the end of the frame before setting the scroll position.
    /// </summary>
    IEnumerator OnResetScroll()
    {
        yield return new WaitForEndOfFrame();
        scrollAchievement.verticalNormalizedPosition = 1;
    }

    void OnCheckAndResetAchievement()
    {
        DateTime tmpDate = DateTime.Parse(PlayerPrefs.GetString("TIME_OBTAIN_1_STAR", DateTime.Now.ToShortDateString() + " 23:59:59"));
        if (TimeUtils.OnCompareDeltaTime(tmpDate))
        {
            SetScoreAchiment(AchievementType.Type11, 0, 0, false);
            PlayerPrefs.DeleteKey("TIME_OBTAIN_1_STAR");
            OnUpdateAchievement(AchievementType.Type11);
        }
    }

    /// <summary>
    /// Public way to send the scroll to the top at the end of the frame.
    /// </summary>
    public void ResetScroll()
    {
        StartCoroutine(OnResetScroll());
    }

    /// <summary>
    /// Same claim count, alert and saved count as FixScrollView, but without reordering or
    /// retranslating.
    /// </summary>
    public void UpdateNumberClaim()
    {
        int claim = 0;
        for (int i = 0; i < listAchievementItem.Count; i++)
        {
            if (listAchievementItem[i].isClaimActive)
            {
                claim++;
            }
        }
        if (claim > 0)
        {
            imgAlert.gameObject.SetActive(true);
        }
        else
        {
            imgAlert.gameObject.SetActive(false);
        }
        PlayerPrefs.SetInt("numberClaimAchi", claim);

    }

    public void ActivePopup()
    {
        // ClosedPopup shrinks the root to zero, so the root is restored to full size before the
        // panel animates.
        transform.localScale = Vector3.one;

        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        // Grows the panel from 0 to 1 over 0.4 seconds with an overshoot ease. Estimated time
        // keeps the tween moving even when Time.timeScale is 0.
        LeanTween.scale(panelObject, new Vector3(1, 1, 1), 0.4f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutBack);
    }

    public void ClosedPopup()
    {
        SoundManager.instance.SoundButtonClosed();
        imgBlack.gameObject.SetActive(false);
        // Shrinks the whole popup root, not only the panel, over 0.3 seconds. The object stays
        // active and is only hidden by its scale.
        LeanTween.scale(gameObject, Vector3.zero, 0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
        {
            // The level screen is called only after the shrink has finished, and only when
            // LoadData.fromUgrade is set.
            if (LoadData.fromUgrade)
            {
                LoadData.instance.CallLevelScreen();
            }
        });
    }

    /// <summary>
    /// Adds number to the running total. Example: a total of 4 plus 1 saves 5. The hooks below
    /// never pass refresh, so their progress shows up only at the next FixScrollView or
    /// OnUpdateAchievement.
    /// </summary>
    public static void AddScoreAchiment(AchievementType typeAchi, int number, bool refresh = false)
    {
        int score = GetScoreAchiment(typeAchi) + number;
        PlayerPrefs.SetInt("Score" + typeAchi, score);
        if (refresh && intance)
            intance.OnUpdateAchievement(typeAchi);
    }
    /// <summary>
    /// Adds number to the first unfinished tier, reading the tier targets from the database on
    /// every call. The count goes to tier 1 until it reaches level1, then to tier 2 until level2,
    /// and to tier 3 otherwise. Example: with level1 = 10 and a tier-1 count of 10, the points go
    /// to tier 2.
    /// </summary>
    public static void AddScoreAchievement(AchievementType typeAchi, int number, bool refresh = false)
    {
        AchievementItem itemAchieve = AchievementController.Instance.OnGetDataItemAchievement(typeAchi);
        int check1 = GetScoreAchiment(typeAchi, 1);
        int check2 = GetScoreAchiment(typeAchi, 2);
        int check3 = GetScoreAchiment(typeAchi, 3);

        if (check1 < itemAchieve.level1)
        {
            OnAddScoreAchievementByLevel(typeAchi, number, 1);
        }
        else if (check2 < itemAchieve.level2)
        {
            OnAddScoreAchievementByLevel(typeAchi, number, 2);
        }
        else
        {
            OnAddScoreAchievementByLevel(typeAchi, number, 3);
        }
        if (refresh && intance)
            intance.OnUpdateAchievement(typeAchi);
    }
    /// <summary>
    /// Chooses the current tier the same way as AddScoreAchievement, overwrites its count with
    /// number, and saves that tier number under RESET_SCORE_ACHIEVEMENT+type.
    /// </summary>
    public static void OnResetScoreAchievement(AchievementType typeAchi, int number, bool refresh = false)
    {
        AchievementItem itemAchieve = AchievementController.Instance.OnGetDataItemAchievement(typeAchi);
        int check1 = GetScoreAchiment(typeAchi, 1);
        int check2 = GetScoreAchiment(typeAchi, 2);
        int check3 = GetScoreAchiment(typeAchi, 3);

        if (check1 < itemAchieve.level1)
        {
            SetScoreAchiment(typeAchi, number, 1);
            PlayerPrefs.SetInt("RESET_SCORE_ACHIEVEMENT" + typeAchi, 1);
        }
        else if (check2 < itemAchieve.level2)
        {
            SetScoreAchiment(typeAchi, number, 2);
            PlayerPrefs.SetInt("RESET_SCORE_ACHIEVEMENT" + typeAchi, 2);
        }
        else
        {
            SetScoreAchiment(typeAchi, number, 3);
            PlayerPrefs.SetInt("RESET_SCORE_ACHIEVEMENT" + typeAchi, 3);
        }
        if (refresh && intance)
            intance.OnUpdateAchievement(typeAchi);
    }

    /// <summary>
    /// Level is not range-checked, so any integer forms its own key. The stored count is the old
    /// count plus number.
    /// </summary>
    public static void OnAddScoreAchievementByLevel(AchievementType typeAchi, int number, int level)
    {
        int score = GetScoreAchiment(typeAchi, level) + number;
        PlayerPrefs.SetInt("ScoreLevel" + level + typeAchi, score);
    }

    /// <summary>
    /// Level 0 returns the running total, and 1 to 3 return tier counts. A missing key reads as 0.
    /// </summary>
    public static int GetScoreAchiment(AchievementType typeAchi, int level = 0)
    {
        if (level == 0)
        {
            return PlayerPrefsX.GetInt("Score" + typeAchi, 0);
        }
        return PlayerPrefsX.GetInt("ScoreLevel" + level + typeAchi, 0);
    }
    /// <summary>
    /// Uses the same key scheme as GetScoreAchiment: level 0 overwrites the total, other levels
    /// overwrite that tier's count.
    /// </summary>
    public static void SetScoreAchiment(AchievementType typeAchi, int numScore, int level = 0, bool refresh = false)
    {
        if (level == 0)
        {
            PlayerPrefs.SetInt("Score" + typeAchi, numScore);
        }
        else
        {
            PlayerPrefs.SetInt("ScoreLevel" + level + typeAchi, numScore);
        }
        if (refresh && intance)
            intance.OnUpdateAchievement(typeAchi);
    }

    /// <summary>
    /// Returns the tier reached, stored under "LevelDone"+type, or 0 when nothing is stored. The
    /// level argument does not change the key.
    /// </summary>
    public static int GetLevelDoneAchiment(AchievementType typeAchi, int level = 0)
    {
        return PlayerPrefsX.GetInt("LevelDone" + typeAchi, 0);
    }

    public static void SetLevelDoneAchiment(AchievementType typeAchi, int levelDone)
    {
        PlayerPrefs.SetInt("LevelDone" + typeAchi, levelDone);
    }

    /// <summary>
    /// Reads the same "LevelDone" key through PlayerPrefs directly.
    /// </summary>
    public static int OnCheckLevelDoneAchievement(AchievementType type)
    {
        return PlayerPrefs.GetInt("LevelDone" + type, 0);
    }

    /// <summary>
    /// Sets the title, then fills each row. The localized template for its type is formatted once
    /// per tier, with the goal as {0} and the target as {1}. Example: goal2 = 3 and level2 = 50
    /// fill content[1] with 3 and 50. The line shown is content[levelDone], and levelDone 3 reuses
    /// the third tier's text. Any other value leaves the text unchanged.
    /// </summary>
    public void TranslateAllName()
    {
        LocalizationText.GetLanguage();
        txtAchievement.text = LocalizationText.GetText("737");
        for (int i = 0; i < listAchievementItem.Count; i++)
        {
            AchievementItem itemAchivment = listAchievementItem[i];
            string tmpContent = LocalizationText.GetText("AchiContent" + itemAchivment.archivnetType);
            // listAchi[i] is assumed to describe the same achievement as row i, which holds
            // because Start builds both lists in one loop.
            itemAchivment.content[0] = string.Format(tmpContent, listAchi[i].goal1, listAchi[i].level1);
            itemAchivment.content[1] = string.Format(tmpContent, listAchi[i].goal2, listAchi[i].level2);
            itemAchivment.content[2] = string.Format(tmpContent, listAchi[i].goal3, listAchi[i].level3);

            if (itemAchivment.levelDone == 0)
            {
                itemAchivment.txtContent.text = itemAchivment.content[0];
            }
            else if (itemAchivment.levelDone == 1)
            {
                itemAchivment.txtContent.text = itemAchivment.content[1];
            }
            else if (itemAchivment.levelDone == 2)
            {
                itemAchivment.txtContent.text = itemAchivment.content[2];
            }
            else if (itemAchivment.levelDone == 3)
            {
                itemAchivment.txtContent.text = itemAchivment.content[2];
            }

            itemAchivment.name = LocalizationText.GetText("AchiName" + itemAchivment.archivnetType);
            itemAchivment.txtName.text = itemAchivment.name;
            itemAchivment.txtRewardUI.text = LocalizationText.GetText("ui_160");
            itemAchivment.txtComplete.text = LocalizationText.GetText("ui_161");
            // Called last so the button state is set after all the labels are written.
            itemAchivment.OnSetClaimButton();
        }
    }

    /// <summary>
    /// Adds up the star values stored in "LevelUp"+stage over a range of stages chosen by
    /// restaurant id. Example: id 1 adds stages 1 to 15, so stars 3, 2 and 0 give 5. Missing keys
    /// count as 0, and an unknown id returns 0.
    /// </summary>
    public static int TotalStar(int idRestaurant)
    {
        int totalStar = 0;
        switch (idRestaurant)
        {
            case 1:
                for (int i = 1; i < 16; i++)
                {
                    totalStar += PlayerPrefsX.GetInt("LevelUp" + i, 0);
                }
                break;
            case 2:
                for (int i = 16; i < 41; i++)
                {
                    totalStar += PlayerPrefsX.GetInt("LevelUp" + i, 0);
                }
                break;
            case 3:
                for (int i = 41; i < 71; i++)
                {
                    totalStar += PlayerPrefsX.GetInt("LevelUp" + i, 0);
                }
                break;
            case 4:
                for (int i = 71; i < 250; i++)
                {
                    totalStar += PlayerPrefsX.GetInt("LevelUp" + i, 0);
                }
                break;
            case 5:
                for (int i = 101; i < 250; i++)
                {
                    totalStar += PlayerPrefsX.GetInt("LevelUp" + i, 0);
                }
                break;
            case 6:
                for (int i = 131; i < 250; i++)
                {
                    totalStar += PlayerPrefsX.GetInt("LevelUp" + i, 0);
                }
                break;
            case 7:
                for (int i = 161; i < 250; i++)
                {
                    totalStar += PlayerPrefsX.GetInt("LevelUp" + i, 0);
                }
                break;
            case 8:
                for (int i = 191; i < 250; i++)
                {
                    totalStar += PlayerPrefsX.GetInt("LevelUp" + i, 0);
                }
                break;
            case 9:
                for (int i = 221; i < 250; i++)
                {
                    totalStar += PlayerPrefsX.GetInt("LevelUp" + i, 0);
                }
                break;
        }
        return totalStar;
    }

    /// <summary>
    /// Returns 0 as soon as any upgrade key in that restaurant's shop list is below 3. Otherwise it
    /// returns 1. Example: values 3, 3, 2 give 0. Ids other than 1 to 4 skip every check and return
    /// 1.
    /// </summary>
    public int UpgradeComplete(int idRestaurant)
    {
        switch (idRestaurant)
        {
            case 1:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop1.Length; i++)
                {
                    if (PlayerPrefsX.GetInt(KeyUpgrade.ListKeyUpradeShop1[i], 0) < 3)
                    {
                        return 0;
                    }
                }
                break;
            case 2:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop2.Length; i++)
                {
                    if (PlayerPrefsX.GetInt(KeyUpgrade.ListKeyUpradeShop2[i], 0) < 3)
                    {
                        return 0;
                    }
                }
                break;
            case 3:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop3.Length; i++)
                {
                    if (PlayerPrefsX.GetInt(KeyUpgrade.ListKeyUpradeShop3[i], 0) < 3)
                    {
                        return 0;
                    }
                }
                break;
            case 4:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop4.Length; i++)
                {
                    if (PlayerPrefsX.GetInt(KeyUpgrade.ListKeyUpradeShop4[i], 0) < 3)
                    {
                        return 0;
                    }
                }
                break;
        }
        return 1;
    }

    public static void AchievementReachXStageTimes(int stage)
    {
        AchievementReachXStageBuffet(stage, AchievementType.Type51);
    }

    /// <summary>
    /// listAchi starts as 40 null slots, so it is loaded from the database if the popup's Start has
    /// not filled it yet. An achievement type with no row ends the call.
    /// </summary>
    public static void AchievementReachXStageBuffet(int stage, AchievementType achievementType)
    {
        if (listAchi.Length == 0 || listAchi[0] == null)
        {
            listAchi = Singleton<AchievementController>.Instance.OnGetListAchievement();
        }
        AchievementObj currentAchieObj = Utils.ArrayFind<AchievementObj>(listAchi, (AchievementObj item) =>
        {
            return item.archivnetType == achievementType;
        });

        if (currentAchieObj == null)
        {
            return;
        }
        // Adds 1 only when the stage equals one of the three goals. Example: with goals 5, 10 and
        // 20, stage 10 adds 1 and stage 11 adds nothing.
        if (stage == currentAchieObj.goal1 || stage == currentAchieObj.goal2 || stage == currentAchieObj.goal3)
        {
            AddScoreAchiment(achievementType, 1);
            Debug.LogError("add score reach stage 4 : " + GetScoreAchiment(AchievementType.Type51));
        }
    }

    /// <summary>
    /// Serving hooks add 1 to one achievement outside endless mode, and to a different one in
    /// endless mode, where most of them also count a daily goal. Quesadillas and lobster count only
    /// in endless mode, lobster without a daily goal. Taco, fish and floats count only outside
    /// endless mode.
    /// </summary>
    public static void AchievementServeBurgers()
    {
        if (!GameSetting.isEndlessLv)
        {
            AddScoreAchiment(AchievementType.Type22, 1);
        }
        else
        {
            AddScoreAchiment(AchievementType.Type53, 1);
            DailyTaskControl.DailyGoalServeBurgers();
        }
        
    }

    public static void AchievementServeCakes()
    {
        if (!GameSetting.isEndlessLv)
        {
            AddScoreAchiment(AchievementType.Type24, 1);
        }
        else
        {
            AddScoreAchiment(AchievementType.Type54, 1);
            DailyTaskControl.DailyGoalServeCakes();
        }
        
    }

    public static void AchievementServeQuesadillas()
    {
        if (GameSetting.isEndlessLv)
        {
            AddScoreAchiment(AchievementType.Type56, 1);
            DailyTaskControl.DailyGoalServeQuesadillas();

        }
    }

    public static void AchievementServeRolls()
    {
        if (!GameSetting.isEndlessLv)
        {
            AddScoreAchiment(AchievementType.Type26, 1);
        }
        else
        {
            AddScoreAchiment(AchievementType.Type55, 1);
            DailyTaskControl.DailyGoalServeRolls();

        }
        
    }

    public static void AchievementServeTaco()
    {
        if (!GameSetting.isEndlessLv)
        {
            AddScoreAchiment(AchievementType.Type28, 1);
        }
        
    }

    public static void AchievementServeDonut()
    {
        if (!GameSetting.isEndlessLv)
        {
            AddScoreAchiment(AchievementType.Type30, 1);
        }
        else
        {
            AddScoreAchiment(AchievementType.Type57, 1);
            DailyTaskControl.DailyGoalServeDonuts();
        }
        
    }

    public static void AchievementServeSandwich()
    {
        if (!GameSetting.isEndlessLv)
        {
            AddScoreAchiment(AchievementType.Type32, 1);
        }
        else
        {
            AddScoreAchiment(AchievementType.Type58, 1);
            DailyTaskControl.DailyGoalServeSandWiches();
        }
    }

    public static void AchievementServeFish()
    {
        if (!GameSetting.isEndlessLv)
        {
            AddScoreAchiment(AchievementType.Type36, 1);
        }
    }

    public static void AchievementServeLobster()
    {
        if (GameSetting.isEndlessLv)
        {
            AddScoreAchiment(AchievementType.Type60, 1); 
        }
    }

    public static void AchievementServePizza()
    {
        if (!GameSetting.isEndlessLv)
        {
            AddScoreAchiment(AchievementType.Type34, 1);
        }
        else
        {
            AddScoreAchiment(AchievementType.Type59, 1);
            DailyTaskControl.DailyGoalServePizza();
        }
    }

    public static void AchievementServeSudaes()
    {
        if (!GameSetting.isEndlessLv)
        {
            AddScoreAchiment(AchievementType.Type39, 1);
        }
        else
        {
            AddScoreAchiment(AchievementType.Type61, 1);
            DailyTaskControl.DailyGoalServeSundaes();

        }
        
    }

    public static void AchievementServeFloats()
    {
        if (!GameSetting.isEndlessLv)
        {
            AddScoreAchiment(AchievementType.Type40, 1);
        }
    }

    /// <summary>
    /// Counts in both modes and always adds to daily task Type21.
    /// </summary>
    public static void AchievementDecorate()
    {
        AddScoreAchiment(AchievementType.Type17, 1);
        DailyTaskControl.OnAddScore(DailyType.Type21, 1, false);
    }

    public static void AchievementAddTopping()
    {
        if (!GameSetting.isEndlessLv)
        {
            AddScoreAchiment(AchievementType.Type7, 1);
        }   
    }

    /// <summary>
    /// The topping achievement counts only outside endless mode, but the daily topping score is
    /// added in every mode.
    /// </summary>
    public static void AchievementAndDailyGoalTopping()
    {
        AchievementAddTopping();
        DailyTaskControl.OnAddScoreAddTopping();
    }

    /// <summary>
    /// Types 41 to 49 map to restaurants 1 to 9. The saved total and the row's scoreCurrent are
    /// overwritten with the number of that restaurant's stages holding at least levelDone stars.
    /// Example: Type43 with levelDone 2 counts restaurant 3's stages with 2 or more stars. Other
    /// types are left unchanged.
    /// </summary>
    public static void OnCheckAndResetAchievementTier(AchievementItem achievementItem, int levelDone)
    {
        int score = 0;

        switch (achievementItem.archivnetType)
        {
            case AchievementType.Type41:
                score = OnCountLevelTier(1, levelDone);
                SetScoreAchiment(achievementItem.archivnetType, score);
                achievementItem.scoreCurrent = score;
                break;
            case AchievementType.Type42:
                score = OnCountLevelTier(2, levelDone);
                SetScoreAchiment(achievementItem.archivnetType, score);
                achievementItem.scoreCurrent = score;
                break;
            case AchievementType.Type43:
                score = OnCountLevelTier(3, levelDone);
                SetScoreAchiment(achievementItem.archivnetType, score);
                achievementItem.scoreCurrent = score;
                break;
            case AchievementType.Type44:
                score = OnCountLevelTier(4, levelDone);
                SetScoreAchiment(achievementItem.archivnetType, score);
                achievementItem.scoreCurrent = score;
                break;
            case AchievementType.Type45:
                score = OnCountLevelTier(5, levelDone);
                SetScoreAchiment(achievementItem.archivnetType, score);
                achievementItem.scoreCurrent = score;
                break;
            case AchievementType.Type46:
                score = OnCountLevelTier(6, levelDone);
                SetScoreAchiment(achievementItem.archivnetType, score);
                achievementItem.scoreCurrent = score;
                break;
            case AchievementType.Type47:
                score = OnCountLevelTier(7, levelDone);
                SetScoreAchiment(achievementItem.archivnetType, score);
                achievementItem.scoreCurrent = score;
                break;
            case AchievementType.Type48:
                score = OnCountLevelTier(8, levelDone);
                SetScoreAchiment(achievementItem.archivnetType, score);
                achievementItem.scoreCurrent = score;
                break;
            case AchievementType.Type49:
                score = OnCountLevelTier(9, levelDone);
                SetScoreAchiment(achievementItem.archivnetType, score);
                achievementItem.scoreCurrent = score;
                break;
        }
    }

    /// <summary>
    /// Counts the stages in the restaurant's range whose stored star value is at least tier.
    /// Example: stars 3, 1 and 2 with tier 2 give 2. Tier 0 counts every stage in the range,
    /// because missing keys read as 0. An unknown id returns 0.
    /// </summary>
    public static int OnCountLevelTier(int idRestaurant, int tier)
    {
        int count = 0;
        switch (idRestaurant)
        {
            case 1:
                for (int i = 1; i < 16; i++)
                {
                    int star = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    if (star >= tier)
                    {
                        count += 1;
                    }
                }
                break;
            case 2:
                for (int i = 16; i < 41; i++)
                {
                    int star = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    if (star >= tier)
                    {
                        count += 1;
                    }
                }
                break;
            case 3:
                for (int i = 131; i < 161; i++)
                {
                    int star = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    if (star >= tier)
                    {
                        count += 1;
                    }
                }
                break;
            case 4:
                for (int i = 41; i < 71; i++)
                {
                    int star = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    if (star >= tier)
                    {
                        count += 1;
                    }
                }
                break;
            case 5:
                for (int i = 71; i < 101; i++)
                {
                    int star = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    if (star >= tier)
                    {
                        count += 1;
                    }
                }
                break;
            case 6:
                for (int i = 101; i < 131; i++)
                {
                    int star = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    if (star >= tier)
                    {
                        count += 1;
                    }
                }
                break;
            case 7:
                for (int i = 161; i < 191; i++)
                {
                    int star = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    if (star >= tier)
                    {
                        count += 1;
                    }
                }
                break;
            case 8:
                for (int i = 191; i < 221; i++)
                {
                    int star = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    if (star >= tier)
                    {
                        count += 1;
                    }
                }
                break;
            case 9:
                for (int i = 221; i <= 250; i++)
                {
                    int star = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    if (star >= tier)
                    {
                        count += 1;
                    }
                }
                break;
        }
        return count;
    }


    /// <summary>
    /// Updates the first row of the given type, then runs a full FixScrollView. The rows are
    /// reordered, recounted and retranslated even when no row matches.
    /// </summary>
    public void OnUpdateAchievement(AchievementType type)
    {
        for (int i = 0; i < listAchievementItem.Count; i++)
        {
            if (listAchievementItem[i].archivnetType == type)
            {
                listAchievementItem[i].UpgradeStateItem();
                break;
            }
        }
        FixScrollView();
    }

    /// <summary>
    /// Moves the matching row to the top. The next FixScrollView may move it down again.
    /// </summary>
    public void OnSetChildOrder(AchievementType achievementType)
    {
        for (int i = 0; i < listAchievementItem.Count; i++)
        {
            if (listAchievementItem[i].archivnetType == achievementType)
            {
                listAchievementItem[i].gameObject.transform.SetAsFirstSibling();
                break;
            }
        }
    }
}
