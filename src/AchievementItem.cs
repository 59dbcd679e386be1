/*
 * Shows one achievement row in a list. It shows progress toward the next unclaimed tier (selected
 * by levelDone), shows a progress bar or a claim button, and lights one star per claimed tier.
 * ArchivmentCreat builds the row from an AchievementObj and places it in the grid. ClickBtnClaim
 * pays the tier's gems, saves the new tier count in PlayerPrefs and spawns a floating gem icon.
 * One second later Refesh reruns Start, which serves as the redraw routine. For Type11 and Type19,
 * Start also begins a half-second poll that may reset the daily score.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class AchievementItem : MonoBehaviour
{
    /// <summary>
    /// Selects which score is read and is appended to the PlayerPrefs keys "LevelDone",
    /// "AchievementAlert" and "RESET_SCORE_ACHIEVEMENT", so each type keeps its own saved state.
    /// </summary>
    public AchievementType archivnetType;
    public string name;
    public string[] content;
    /// <summary>
    /// Score thresholds for tiers one to three; scoreCurrent is compared against the one matching
    /// levelDone.
    /// </summary>
    public int level1;
    public int level2;
    public int level3;
    public int goal1;
    public int goal2;
    public int goal3;
    /// <summary>
    /// Gem amounts paid when the matching tier is claimed.
    /// </summary>
    public int reward1;
    public int reward2;
    public int reward3;
    public int scoreCurrent;
    public int scoreCurrent1;
    public int scoreCurrent2;
    public int scoreCurrent3;
    /// <summary>
    /// Number of tiers already claimed, from 0 to 3; it picks the tier shown and the reward the
    /// next claim pays.
    /// </summary>
    public int levelDone;
    public Text txtName;
    public Text txtContent;
    public Text txtReward;
    public Text txtRewardUI;
    public Image process;
    public Text txtProcess;
    public Text txtComplete;
    public GameObject barProcess;
    public GameObject[] star;
    public Button btnClaim;
    public bool isClaimActive;
    public bool isComplete;

    /// <summary>
    /// Set after the first Start, so OnEnable redraws only on later re-enables and leaves the first
    /// call to Unity.
    /// </summary>
    private bool isStart;
    [SerializeField]
    private Text txtClaim;
    /// <summary>
    /// Highest threshold the score has reached; it is part of the alert key built in Start.
    /// </summary>
    public int levelComplete;
    [SerializeField]
    private GameObject gemIcon;
    private int rewardClaim;
    /// <summary>
    /// Blocks repeated claims during the one-second delay until Refesh clears it.
    /// </summary>
    private bool isClaim;

    private void OnEnable()
    {
        if (isStart)
        {
            Start();
        }
    }

    void Start()
    {
        LocalizationText.GetLanguage();
        txtName.text = name;
        // Only these six types reload scoreCurrent from AchievementControl here; other types keep
        // the value copied in ArchivmentCreat.
        if (archivnetType == AchievementType.Type20)
        {
            scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type20);
        }
        if (archivnetType == AchievementType.Type37)
        {
            scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type37);
        }
        if (archivnetType == AchievementType.Type11)
        {
            scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type11);
        }
        if (archivnetType == AchievementType.Type10)
        {
            scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type10);
        }
        if (archivnetType == AchievementType.Type19)
        {
            scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type19);
        }

        if (archivnetType == AchievementType.Type14)
        {
            scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type14);
        }

        txtName.text = name;
        txtRewardUI.text = LocalizationText.GetText("ui_160");
        // Each branch shows the next unclaimed tier. Example: levelDone 1, scoreCurrent 7, level2
        // 10 gives "7/10", fill 0.7 and the first star lit; the bar stays visible and the claim
        // button hidden until the score reaches 10.
        if (levelDone == 0)
        {
            txtReward.text = "x" + reward1;
            txtProcess.text = scoreCurrent + "/" + level1;
            // The float cast avoids integer division, which would keep the fill at 0 until the
            // goal is reached.
            process.fillAmount = (float)scoreCurrent / level1;
            txtContent.text = content[0].ToString();
            if (scoreCurrent < level1)
            {
                btnClaim.gameObject.SetActive(false);
                barProcess.SetActive(true);
            }
            else
            {
                btnClaim.gameObject.SetActive(true);
                barProcess.SetActive(false);
            }
        }
        else if (levelDone == 1)
        {
            txtReward.text = "x" + reward2;
            txtProcess.text = scoreCurrent + "/" + level2;
            process.fillAmount = (float)scoreCurrent / level2;
            txtContent.text = content[1].ToString();
            star[0].SetActive(true);
            if (scoreCurrent < level2)
            {
                btnClaim.gameObject.SetActive(false);
                barProcess.SetActive(true);
            }
            else
            {
                btnClaim.gameObject.SetActive(true);
                barProcess.SetActive(false);
            }

        }
        else if (levelDone == 2)
        {
            txtReward.text = "x" + reward3;
            txtProcess.text = scoreCurrent + "/" + level3;
            process.fillAmount = (float)scoreCurrent / level3;
            txtContent.text = content[2].ToString();
            star[0].SetActive(true);
            star[1].SetActive(true);
            if (scoreCurrent < level3)
            {
                btnClaim.gameObject.SetActive(false);
                barProcess.SetActive(true);
            }
            else
            {
                btnClaim.gameObject.SetActive(true);
                barProcess.SetActive(false);
            }

        }
        else if (levelDone == 3)
        {
            btnClaim.gameObject.SetActive(false);
            LocalizationText.GetLanguage();
            txtProcess.text = LocalizationText.GetText("909");
            process.fillAmount = 1;
            txtContent.text = content[2].ToString();
            star[0].SetActive(true);
            star[1].SetActive(true);
            star[2].SetActive(true);
            isComplete = true;
            barProcess.SetActive(false);
            txtReward.transform.parent.gameObject.SetActive(false);
            txtComplete.gameObject.SetActive(true);

        }
        // Reads the button state set just above, so a claimable tier is recorded in isClaimActive.
        if (btnClaim.gameObject.active)
        {
            isClaimActive = true;
            // Checks the thresholds from the top. Example: level1 10, level2 20, level3 50 and
            // score 25 give levelComplete 20, whichever tier is currently shown. The row is added
            // to the alert list only while "AchievementAlert" + type + 20 is absent from
            // PlayerPrefs.
            if (scoreCurrent >= level3)
            {
                levelComplete = level3;
            }
            else
            if (scoreCurrent >= level2)
            {
                levelComplete = level2;
            }
            else
            if (scoreCurrent >= level1)
            {
                levelComplete = level1;
            }
            if (!PlayerPrefs.HasKey("AchievementAlert" + archivnetType.ToString() + levelComplete))
            {
                LoadData.instance.listAchievementAlert.Add(this);
            }
        }
        else
        {
            isClaimActive = false;
        }
        isStart = true;
        // Only these two types poll for a reset. CancelInvoke first keeps repeated Start calls
        // from stacking several polls.
        if (archivnetType == AchievementType.Type11 || archivnetType == AchievementType.Type19)
        {
            CancelInvoke("OnCheckAndResetAchievement");
            InvokeRepeating("OnCheckAndResetAchievement", 0, 0.5f);
        }
    }

    /// <summary>
    /// Instantiates the shared prefab and copies the data fields across. content must hold at least
    /// three entries. After parenting to the grid, the local scale is reset to one because
    /// SetParent keeps the world scale.
    /// </summary>
    public static AchievementItem ArchivmentCreat(AchievementObj archivmentObj)
    {
        GameObject itemObj = (GameObject)Instantiate(AchievementData.intance.prefabItemAchievement, Vector3.one, Quaternion.identity);
        AchievementItem archivnetItem = itemObj.GetComponent<AchievementItem>();
        archivnetItem.archivnetType = archivmentObj.archivnetType;
        archivnetItem.name = archivmentObj.name;
        archivnetItem.content = new string[] { archivmentObj.content[0], archivmentObj.content[1], archivmentObj.content[2] };
        archivnetItem.level1 = archivmentObj.level1;
        archivnetItem.level2 = archivmentObj.level2;
        archivnetItem.level3 = archivmentObj.level3;
        archivnetItem.reward1 = archivmentObj.reward1;
        archivnetItem.reward2 = archivmentObj.reward2;
        archivnetItem.reward3 = archivmentObj.reward3;
        archivnetItem.goal1 = archivmentObj.goal1;
        archivnetItem.goal2 = archivmentObj.goal2;
        archivnetItem.goal3 = archivmentObj.goal3;
        archivnetItem.scoreCurrent = archivmentObj.scoreCurrent;
        archivnetItem.scoreCurrent1 = archivmentObj.scoreCurrent1;
        archivnetItem.scoreCurrent2 = archivmentObj.scoreCurrent2;
        archivnetItem.scoreCurrent3 = archivmentObj.scoreCurrent3;
        archivnetItem.levelDone = archivmentObj.levelDone;
        itemObj.transform.SetParent(AchievementControl.intance.gridView.transform);
        itemObj.transform.localScale = Vector3.one;
        itemObj.SetActive(true);
        return archivnetItem;
    }

    /// <summary>
    /// Advances one tier per click. The branch for the current levelDone saves the new count, adds
    /// gems, reports analytics and notifies AchievementControl.
    /// </summary>
    public void ClickBtnClaim()
    {
        if (isClaim)
        {
            return;
        }
        LocalizationText.GetLanguage();
        isClaim = true;
        if (levelDone == 0)
        {
            levelDone = 1;
            PlayerPrefs.SetInt("LevelDone" + archivnetType, 1);
            GameConstan.AddGem(reward1);
            UnityAnalyticsManager.Whisk_earning_achievement(reward1);
            UnityAnalyticsManager.Whisk_earning(reward1);
            rewardClaim = reward1;
            // The tier passed is the new levelDone plus one, so claiming tier one passes 2 and
            // tier two passes 3. The final claim below passes levelDone itself, which is 3.
            AchievementControl.OnCheckAndResetAchievementTier(this, levelDone + 1);
        }
        else if (levelDone == 1)
        {
            levelDone = 2;
            PlayerPrefs.SetInt("LevelDone" + archivnetType, 2);
            GameConstan.AddGem(reward2);
            UnityAnalyticsManager.Whisk_earning_achievement(reward2);
            UnityAnalyticsManager.Whisk_earning(reward2);
            rewardClaim = reward2;
            AchievementControl.OnCheckAndResetAchievementTier(this, levelDone + 1);
        }
        else if (levelDone == 2)
        {
            levelDone = 3;
            PlayerPrefs.SetInt("LevelDone" + archivnetType, 3);
            GameConstan.AddGem(reward3);
            UnityAnalyticsManager.Whisk_earning_achievement(reward3);
            UnityAnalyticsManager.Whisk_earning(reward3);
            rewardClaim = reward3;
            AchievementControl.OnCheckAndResetAchievementTier(this, levelDone);
        }
        SoundManager.instance.SoundButtonClick();
        // The gem icon is placed on the reward text and carries the amount just paid; the reward
        // text stays hidden until Refesh shows it again.
        GameObject itemObj = (GameObject)Instantiate(gemIcon, Vector3.one, Quaternion.identity);
        itemObj.GetComponent<RewardGemAchi>().numReward = rewardClaim;
        itemObj.transform.SetParent(transform);
        itemObj.transform.localPosition = txtReward.transform.localPosition;
        itemObj.transform.localScale = Vector3.one;
        itemObj.SetActive(true);
        txtReward.gameObject.SetActive(false);
        // When the DEDICATION_ACHIEVEMENT flag is set, a Type11 claim zeroes the score and removes
        // the flag, so this reset happens once per flag.
        if (PlayerPrefs.HasKey("DEDICATION_ACHIEVEMENT") && archivnetType == AchievementType.Type11)
        {
            AchievementControl.SetScoreAchiment(AchievementType.Type11, 0);
            PlayerPrefs.DeleteKey("DEDICATION_ACHIEVEMENT");
        }
        if (archivnetType == AchievementType.Type10 || archivnetType == AchievementType.Type19)
        {
            // A positive saved reset value is passed to AchievementControl.GetScoreAchiment, the
            // result is written back as the score, and the key is removed so the adjustment
            // applies once.
            int scoreReset = PlayerPrefs.GetInt("RESET_SCORE_ACHIEVEMENT" + archivnetType, 0);
            if (scoreReset > 0)
            {
                int scoreCurrent = AchievementControl.GetScoreAchiment(archivnetType, scoreReset);
                AchievementControl.SetScoreAchiment(archivnetType, scoreCurrent);
                PlayerPrefs.DeleteKey("RESET_SCORE_ACHIEVEMENT" + archivnetType);
            }
        }
        // The redraw waits one second, which covers the gem icon's 0.7-second float; the claim
        // counter is updated now and again after the redraw.
        DOVirtual.DelayedCall(1f, () => Refesh());
        AchievementControl.intance.UpdateNumberClaim();
    }
    /// <summary>
    /// Restores the reward text, redraws the next tier through Start, and only then accepts a new
    /// claim.
    /// </summary>
    void Refesh()
    {
        txtReward.gameObject.SetActive(true);
        Start();
        AchievementControl.intance.UpdateNumberClaim();
        isClaim = false;
    }

    /// <summary>
    /// Runs every half second. After completion, CancelInvoke with no arguments stops all pending
    /// invokes on this component.
    /// </summary>
    void OnCheckAndResetAchievement()
    {
        if (isComplete)
        {
            CancelInvoke();
            return;
        }
        // For Type11, a past-day result from TimeUtils.IsPastDay on the stored achievement time
        // leads to a reset check.
        if (archivnetType == AchievementType.Type11 && GameSupport.TimeUtils.IsPastDay(GameSupport.TimeUtils.OnGetTimeAchievement()))
        {
            OnResetAchievement();
        }
        if (archivnetType == AchievementType.Type19 && PlayerPrefs.HasKey("time_complete_all_happiness_task"))
        {
            // DateTime.Parse throws FormatException if the stored string cannot be parsed in the
            // current culture.
            DateTime timeSpent = DateTime.Parse(PlayerPrefs.GetString("time_complete_all_happiness_task"));
            if (GameSupport.TimeUtils.IsPastDay(timeSpent))
            {
                OnResetAchievementHappiness();
            }
        }
    }

    /// <summary>
    /// Reloads the Type11 score and zeroes it only when no reached threshold is still unclaimed
    /// according to the saved LevelDone. Example: level1 5 with saved LevelDone 0 keeps a score of
    /// 6 but resets a score of 3. A reset also redraws the row and deletes TIME_ACHIEVEMENT.
    /// </summary>
    public void OnResetAchievement()
    {
        scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type11);
        if (scoreCurrent >= level3 && OnGetLevelDone() < 3)
        {

        }
        else if (scoreCurrent >= level2 && OnGetLevelDone() < 2)
        {

        }
        else if (scoreCurrent >= level1 && OnGetLevelDone() < 1)
        {
        }
        else
        {
            AchievementControl.SetScoreAchiment(AchievementType.Type11, 0);
            UpgradeStateItem();
            PlayerPrefs.DeleteKey("TIME_ACHIEVEMENT");
        }
    }

    /// <summary>
    /// Acts only on a positive Type19 score. Without the completed_all_happiness_tasks flag it
    /// hands the reset to AchievementController; with the flag it only removes the flag, so a later
    /// poll makes the handoff.
    /// </summary>
    void OnResetAchievementHappiness()
    {
        scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type19);
        if (scoreCurrent > 0)
        {
            if (!PlayerPrefs.HasKey("completed_all_happiness_tasks"))
            {
                Singleton<AchievementController>.Instance.OnCheckAndResetAchievement(AchievementType.Type19);
            }
            else
            {
                PlayerPrefs.DeleteKey("completed_all_happiness_tasks");
            }
        }
    }

    /// <summary>
    /// Reads the saved tier count, not the levelDone field; it gives 0 if nothing has been claimed.
    /// </summary>
    public int OnGetLevelDone()
    {
        return PlayerPrefs.GetInt("LevelDone" + archivnetType, 0);
    }

    public void UpgradeStateItem()
    {
        Start();
    }

    /// <summary>
    /// Reapplies localized text to the claim button and, when all tiers are done, to the completed
    /// label; it does not reload the language itself.
    /// </summary>
    public void OnSetClaimButton()
    {
        txtClaim.text = LocalizationText.GetText("789");
        if (levelDone == 3)
        {
            txtProcess.text = LocalizationText.GetText("909");
        }
    }
}

/// <summary>
/// Holds the data that ArchivmentCreat copies into a row. The constructor takes the goals last,
/// stores the content array reference it is given, and leaves scoreCurrent1 to scoreCurrent3 at 0.
/// </summary>
public class AchievementObj
{
    public AchievementType archivnetType;
    public string name;
    public string[] content = new string[3];
    public int level1;
    public int level2;
    public int level3;
    public int reward1;
    public int reward2;
    public int reward3;
    public int goal1;
    public int goal2;
    public int goal3;
    public int scoreCurrent;
    public int scoreCurrent1;
    public int scoreCurrent2;
    public int scoreCurrent3;
    public int levelDone;

    public AchievementObj(AchievementType archivnetTypeObj, string nameObj, string[] contentObj, int level1Obj,
                               int level2Obj, int level3Obj, int reward1Obj, int reward2Obj, int reward3Obj,
                               int scoreCurrentObj, int levelDoneObj, int goal1, int goal2, int goal3)
    {
        archivnetType = archivnetTypeObj;
        name = nameObj;
        content = contentObj;
        level1 = level1Obj;
        level2 = level2Obj;
        level3 = level3Obj;
        reward1 = reward1Obj;
        reward2 = reward2Obj;
        reward3 = reward3Obj;
        scoreCurrent = scoreCurrentObj;
        levelDone = levelDoneObj;
        this.goal1 = goal1;
        this.goal2 = goal2;
        this.goal3 = goal3;
    }

    public AchievementObj()
    {

    }
}
