/*
 * Each instance is one row of the daily-task list. DailyCreat builds the row from a DailyObject,
 * picks and saves a random boost id when the reward includes boostCake, loads the saved score and
 * level done, and parents the row under the task grid. Start then fills the UI and shows the claim
 * button once the score reaches level2. ClickBtnClaim moves the easy/normal/hard PlayerPrefs chain
 * forward, grants the reward, plays a floating copy of the reward icons and reruns Start one
 * second later. The isStart flag makes OnEnable repeat that refresh only after the first Start has
 * run.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;

public class DailyItem : MonoBehaviour
{
    /// <summary>
    /// Besides picking the row's data, dailyType is part of the PlayerPrefs keys "RandomBoost",
    /// "DailyLevelDone" and "DailyGoalAlert", so each type keeps its own saved state.
    /// </summary>
    public DailyType dailyType;
    public string name;
    public string content;
    public int level1;
    public int level2;
    public int level3;
    public ModelReward reward;
    public Text txtName;
    public Text txtReward;
    public Text txtRewardUI;
    public Image iconReward;
    public Image process;
    public Image imgBoost;
    public Text txtProcess;
    public Text txtComlete;
    [SerializeField] private RectTransform rewardWhisk;
    [SerializeField] private RectTransform rewardCoin;
    [SerializeField] private RectTransform rewardBoost;
    [SerializeField] private RectTransform rewardTickets;
    [SerializeField] private GameObject gemIcon;
    [SerializeField] private RectTransform rewardParent;
    [SerializeField] private Text txtWhisk;
    [SerializeField] private Text txtCoin;
    [SerializeField] private Text txtBoost;
    [SerializeField] private Text txtTickets;
    public GameObject[] star;
    public int reward1;
    public int checkType;
    public int gift1;
    public int gift2;
    public int gift3;
    public Button btnClaim;
    public bool isClaimActive;
    public bool isComplete;
    /// <summary>
    /// isClaim blocks repeated taps from the start of a claim until Refesh runs; isStart records
    /// that Start has run at least once.
    /// </summary>
    private int rewardClaim;
    private bool isClaim;
    private bool isStart;
    public GameObject bgStar;
    public GameObject bgProgress;
    public Text watting;
    public Text txtClaim;
    public int scoreCurrent;
    /// <summary>
    /// Start handles only two values: 0 shows progress against level2, and 3 shows the completed
    /// state; any other value leaves the UI as the prefab set it.
    /// </summary>
    public int levelDone;
    public Sprite[] imgTypeReward;
    public int unlockAt;
    public Sprite bgOn;
    public Sprite bgOff;
    public int[] excludeId;
    public int IsEndLess;

    private void OnEnable()
    {
        // Unity calls OnEnable before the first Start, so without this flag Start would run twice
        // on the first activation; on later re-enables it refreshes the row.
        if (isStart)
            Start();
    }

    void Start()
    {
        LocalizationText.GetLanguage();
        // Only types 7 and 8 re-read their score on every refresh; the other types keep the score
        // loaded in DailyCreat.
        if (dailyType == DailyType.Type7)
            scoreCurrent = DailyTaskControl.GetScoreDaily(DailyType.Type7);
        if (dailyType == DailyType.Type8)
            scoreCurrent = DailyTaskControl.GetScoreDaily(DailyType.Type8);
        OnInitData();

        txtName.text = name;
        txtRewardUI.text = LocalizationText.GetText("ui_160");
        // Example: score 3 with level2 5 shows "3/5", fills the bar to 0.6 and hides the claim
        // button; a score of 5 or more shows the button and hides the progress background.
        if (levelDone == 0)
        {
            txtProcess.text = scoreCurrent + "/" + level2;
            process.fillAmount = (float) scoreCurrent / level2;
            if (scoreCurrent < level2)
            {
                btnClaim.gameObject.SetActive(false);
            }
            else
            {
                btnClaim.gameObject.SetActive(true);
                bgProgress.SetActive(false);
            }
        }
        else
        {
            // A claimed row shows a full bar and the completion text, and hides the claim button
            // and the reward icons.
            if (levelDone == 3)
            {
                btnClaim.gameObject.SetActive(false);
                process.fillAmount = 1;
                isComplete = true;
                txtComlete.text = LocalizationText.GetText("ui_165");
                txtComlete.gameObject.SetActive(true);
                bgProgress.SetActive(false);
                this.rewardParent.gameObject.SetActive(false);
                txtRewardUI.gameObject.SetActive(false);
            }
        }

        // The row joins the alert list only once, and only while no "DailyGoalAlert" key exists
        // for its type.
        if (btnClaim.gameObject.active)
        {
            isClaimActive = true;
            if (!PlayerPrefs.HasKey("DailyGoalAlert" + this.dailyType))
            {
                if (!LoadData.instance.listDailyGoalAlert.Contains(this))
                {
                    LoadData.instance.listDailyGoalAlert.Add(this);
                }
            }
        }
        else
        {
            isClaimActive = false;
        }

        isStart = true;
        // The scroll view is re-laid out after every refresh, including the one Refesh triggers
        // after a claim.
        DailyTaskControl.intance.FixScrollView();
    }

    /// <summary>
    /// Shows one reward block for each amount above zero and hides the rest, so a reward of zeros
    /// shows no icons.
    /// </summary>
    private void OnInitData()
    {
        if (reward.coin > 0)
        {
            rewardCoin.gameObject.SetActive(true);
            txtCoin.text = reward.coin.ToString();
        }
        else
        {
            rewardCoin.gameObject.SetActive(false);
        }

        if (reward.whisk > 0)
        {
            txtWhisk.text = reward.whisk.ToString();
            rewardWhisk.gameObject.SetActive(true);
        }
        else
        {
            rewardWhisk.gameObject.SetActive(false);
        }

        if (reward.boostCake > 0)
        {
            txtBoost.text = reward.boostCake.ToString();
            rewardBoost.gameObject.SetActive(true);
            // The icon uses the id saved by DailyCreat; if that key is absent, it falls back to id
            // 1, the same default SetGiftClaim uses, so the icon matches the granted boost.
            int idRandomBoost = PlayerPrefs.GetInt("RandomBoost" + dailyType, 1);
            imgBoost.sprite = OnGetSpriteByType(idRandomBoost);
        }
        else
        {
            rewardBoost.gameObject.SetActive(false);
        }

        if (reward.tickets > 0)
        {
            txtTickets.text = reward.tickets.ToString();
            rewardTickets.gameObject.SetActive(true);
        }
        else
        {
            rewardTickets.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Builds a row from a DailyObject and parents it under the task grid, with the task's saved
    /// score and level done. level3, reward1 and the gift fields are not copied here.
    /// </summary>
    public static DailyItem DailyCreat(DailyObject dailyObj)
    {
        // Assigning transform.parent keeps the world position, so the local scale is reset to one
        // after parenting.
        GameObject obj = Instantiate(DailyData.intance.prefabItemDailyGoal, Vector3.one, Quaternion.identity);
        DailyItem daily = obj.GetComponent<DailyItem>();
        daily.dailyType = dailyObj.dailyType;
        daily.excludeId = dailyObj.excludeID;
        daily.name = dailyObj.name;
        daily.reward = dailyObj.reward;
        daily.level1 = dailyObj.level1;
        daily.level2 = dailyObj.level2;
        daily.IsEndLess = dailyObj.IsEndLess;
        daily.unlockAt = dailyObj.unlockAt;
        // The boost is drawn only when no saved id exists for this type, so the row keeps the same
        // boost across sessions until the key is removed.
        if (daily.reward.boostCake > 0)
        {
            if (!PlayerPrefs.HasKey("RandomBoost" + daily.dailyType))
            {
                int randomBoostId = OnGetRandomReward();
                PlayerPrefs.SetInt("RandomBoost" + daily.dailyType, randomBoostId);
            }
        }

        daily.scoreCurrent = DailyTaskControl.GetScoreDaily(dailyObj.dailyType);
        daily.levelDone = DailyTaskControl.GetLevelDoneDaily(dailyObj.dailyType);
        obj.transform.parent = DailyTaskControl.intance.gridView.transform;
        obj.transform.localScale = Vector3.one;
        obj.SetActive(true);
        return daily;
    }

    public void ClickBtnClaim()
    {
        // The flag stays set until Refesh runs one second later, which ignores taps made while the
        // claim effect plays.
        if (isClaim) return;

        isClaim = true;
        // The first tier whose current key holds "Active" is marked "Done". Easy and normal also
        // set the next tier "Active", so one claim advances one step. If no tier is active,
        // nothing is granted, but the effect, sound and refresh still run.
        if (PlayerPrefs.GetString("TaskEasyType" + PlayerPrefs.GetInt("rEasy")) == "Active")
        {
            levelDone = 3;
            PlayerPrefs.SetInt("DailyLevelDone" + dailyType, 3);
            PlayerPrefs.SetString("TaskNormalType" + PlayerPrefs.GetInt("rNormal"), "Active");
            PlayerPrefs.SetString("TaskEasyType" + PlayerPrefs.GetInt("rEasy"), "Done");
            SetGiftClaim();
            rewardClaim = this.reward1;
            DailyTaskControl.intance.FixOpenDailyTask();
            GameSetting.LogEvent("Daily_task1_done", 1);
        }
        else if (PlayerPrefs.GetString("TaskNormalType" + PlayerPrefs.GetInt("rNormal")) == "Active")
        {
            levelDone = 3;
            PlayerPrefs.SetInt("DailyLevelDone" + dailyType, 3);
            PlayerPrefs.SetString("TaskNormalType" + PlayerPrefs.GetInt("rNormal"), "Done");
            PlayerPrefs.SetString("TaskHardType" + PlayerPrefs.GetInt("rHard"), "Active");
            SetGiftClaim();
            rewardClaim = this.reward1;
            DailyTaskControl.intance.FixOpenDailyTask();
            GameSetting.LogEvent("Daily_task2_done", 1);
        }
        else if (PlayerPrefs.GetString("TaskHardType" + PlayerPrefs.GetInt("rHard")) == "Active")
        {
            levelDone = 3;
            PlayerPrefs.SetInt("DailyLevelDone" + dailyType, 3);
            PlayerPrefs.SetString("TaskHardType" + PlayerPrefs.GetInt("rHard"), "Done");

            SetGiftClaim();
            rewardClaim = this.reward1;

            GameSetting.LogEvent("Daily_task3_done", 1);
            // The day counter is kept in game data. When it reaches 7, the 7-day reward effect
            // plays and the counter is reset to 0 at once; the callback resets the progress
            // display to 0 once the effect finishes.
            GameSupport.GameData.totalDaysCompleteDailyGoal++;
            if (DailyTaskControl.intance )
            {
                DailyTaskControl.intance.dailyTaskProgress.OnSetData(GameSupport.GameData.totalDaysCompleteDailyGoal);
                if (GameSupport.GameData.totalDaysCompleteDailyGoal >= 7)
                {
                    ModelReward rewardCurrent = DataManager.Instance.reward7DaysDailyGoal;
                    DailyTaskControl.intance.dailyTaskProgress.OnShowEffect(
                        rewardCurrent,
                        9,
                        null,
		                () =>
		                {
			                DailyTaskControl.intance.dailyTaskProgress.OnSetData(0);
		                }
		            );
                    GameSupport.GameData.totalDaysCompleteDailyGoal = 0;
                }
            }

            // Completing the hard tier stores a time string built from tomorrow's date and sets a
            // completed flag; both are saved to PlayerPrefs.
            PlayerPrefs.SetString("time_complete_daily_goal_in_day", GameSupport.TimeUtils.OnGetTomorrowByDate(DateTime.Now.AddDays(1)).ToString());
            PlayerPrefs.SetInt("completed_hard_task_daily_goal", 1);
        }

        SoundManager.instance.Daily_Complete();
        // Clones the reward icons as a child. Its own Canvas with overrideSorting and order 10
        // draws it above the row. It rises 60 units over 1.2 seconds with SetUpdate(true), so it
        // still moves when timeScale is 0, and it is destroyed at the end.
        GameObject ef = GameObject.Instantiate(rewardParent.gameObject, Vector3.one, Quaternion.identity);
        ef.transform.SetParent(transform);
        ef.AddComponent<Canvas>();
        ef.GetComponent<Canvas>().overrideSorting = true;
        ef.GetComponent<Canvas>().sortingOrder = 10;
        ef.transform.localPosition = this.rewardParent.gameObject.transform.localPosition;
        ef.transform.localScale = Vector3.one;
        ef.SetActive(true);
        ef.transform.DOLocalMove(new Vector2(ef.transform.localPosition.x, ef.transform.localPosition.y + 60), 1.2f)
            .SetEase(Ease.OutQuad)
            .SetUpdate(true)
            .OnComplete(() =>
            {
                Destroy(ef);
            });
        // The delayed Refesh reruns Start so the row shows levelDone 3, and clears isClaim.
        DOVirtual.DelayedCall(1f, () => { Refesh(); });
        DailyTaskControl.intance.UpdateNumberClaim();
        DailyTaskControl.intance.FixScrollView();
    }

    void Refesh()
    {
        Start();
        DailyTaskControl.intance.UpdateNumberClaim();
        isClaim = false;
    }

    public void UpgradeStateItem()
    {
        // Reapplies the row's UI from its current fields through the same path as OnEnable.
        Start();
    }

    /// <summary>
    /// Grants each reward amount above zero. The boost amount goes to the boost type saved for this
    /// row, defaulting to id 1.
    /// </summary>
    public void SetGiftClaim()
    {
        if (reward.coin > 0)
        {
            GameConstan.AddCoin(this.reward.coin, true);
            UnityAnalyticsManager.Coin_earning(this.reward.coin);
        }

        if (reward.whisk > 0)
        {
            GameConstan.AddGem(this.reward.whisk, true);
            UnityAnalyticsManager.Whisk_earning(this.reward.whisk);
        }


        if (reward.tickets > 0)
        {
            SupportEndless.AddTicketEndless(this.reward.tickets);
        }

        if (reward.boostCake > 0)
        {
            int idBoost = PlayerPrefs.GetInt("RandomBoost" + dailyType, 1);
            OnRewardByModelReward(idBoost);
        }
    }

    /// <summary>
    /// Ids 1 to 7 match the sprites in OnGetSpriteByType. Id 7 grants gems instead of a boost, and
    /// any other id grants nothing. The cupcake display is refreshed only when its manager exists.
    /// </summary>
    private void OnRewardByModelReward(int id)
    {
        int numberBoost = this.reward.boostCake;
        switch (id)
        {
            case 1:
                GameConstan.AddNumberCupcake(numberBoost);
                if (CupcakeManage.intance)
                    CupcakeManage.intance.UpdateCupcake();
                break;
            case 2:
                GameConstan.AddNumberBoostStopTime(numberBoost);
                break;
            case 3:
                GameConstan.AddNumberBoostServeFast(numberBoost);
                break;
            case 4:
                GameConstan.AddNumberDoubleCoin(numberBoost);
                break;
            case 5:
                GameConstan.AddNumberFastCook(numberBoost);
                break;
            case 6:
                GameConstan.AddNumberNotFire(numberBoost);
                break;
            case 7:
                GameConstan.AddGem(numberBoost, true);
                UnityAnalyticsManager.Whisk_earning(numberBoost);
                break;
        }
    }

    /// <summary>
    /// Any id outside 1 to 6, including 7, returns the gem image.
    /// </summary>
    public Sprite OnGetSpriteByType(int type)
    {
        switch (type)
        {
            case 1:
                return ResourceMapHandle.Instance.boostCake;
            case 2:
                return ResourceMapHandle.Instance.boostIce;
            case 3:
                return ResourceMapHandle.Instance.boostServer;
            case 4:
                return ResourceMapHandle.Instance.boostX2;
            case 5:
                return ResourceMapHandle.Instance.boostTime;
            case 6:
                return ResourceMapHandle.Instance.boostNoFire;
            case 7:
                return ResourceMapHandle.Instance.imgGem;
            default:
                return ResourceMapHandle.Instance.imgGem;
        }
    }

    /// <summary>
    /// The roll is 0 to 99 and is checked against each percent field in order; the first bound it
    /// does not exceed decides the id. Example: with cake 30 and ice 50, a roll of 42 gives 2. A
    /// roll above every bound keeps the default 1, and so does the last branch.
    /// </summary>
    private static int OnGetRandomReward()
    {
        int randomNumber = UnityEngine.Random.Range(0, 100);
        int idBoost = 1;
        if (randomNumber <= DataManager.Instance.rewardHardTypeDailyGoal.boostCakePercent)
        {
            idBoost = 1;
        }
        else if (randomNumber <= DataManager.Instance.rewardHardTypeDailyGoal.boostIcePercent)
        {
            idBoost = 2;
        }
        else if (randomNumber <= DataManager.Instance.rewardHardTypeDailyGoal.boostServePercent)
        {
            idBoost = 3;
        }
        else if (randomNumber <= DataManager.Instance.rewardHardTypeDailyGoal.boostX2Percent)
        {
            idBoost = 4;
        }
        else if (randomNumber <= DataManager.Instance.rewardHardTypeDailyGoal.boostTimePercent)
        {
            idBoost = 5;
        }
        else if (randomNumber <= DataManager.Instance.rewardHardTypeDailyGoal.boostPanPercent)
        {
            idBoost = 1;
        }

        return idBoost;
    }

    /// <summary>
    /// Sets the localized labels for the waiting and claim texts; a claimed row also shows the
    /// completion text in place of its progress numbers.
    /// </summary>
    public void OnSetClaimButton()
    {
        watting.text = LocalizationText.GetText("943");
        txtClaim.text = LocalizationText.GetText("789");
        if (levelDone == 3)
        {
            txtProcess.text = LocalizationText.GetText("ui_165");
        }
    }
}
