/*
 * Drives the happy-hour boost, which holds customer timers for a set time. ClickUsed flags every
 * player as boosted; each ordering customer at or under TIME_CUS gets the happy-hour effect and a
 * reset _timeLeft, and the timer starts from GameSetting.timeStopBoost. Update counts that timer
 * down, holding it while the boost tutorial runs. When it reaches zero, RunTimeCharacter clears
 * the flags and restores each order banner and time bar. The charge count is kept in PlayerPrefs,
 * and Start shows the use or plus button from it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoostStopTime : MonoBehaviour {

    public static BoostStopTime instance;
    public const string KeyStopTime = "BoostTimeCharacter";
    public Text txtNumber;

    public static int numberStopTime;

    public Text txtTimer;
    /// <summary>
    /// Seconds of happy hour left; 0 means no boost is running.
    /// </summary>
    private float timeLeft;

    /// <summary>
    /// Stays true for the whole boost, which blocks a second use, and is cleared by Update when the
    /// timer ends.
    /// </summary>
    public static bool isUsed;
    private PlayerController[] players;
    public GameObject btnUsed, btnPlus, popupBuyBoost;
    public AnimationButton1 animateButton;
    
    private void OnEnable()
    {
        instance = this;
    }
    void Start () {

        // SetActive(false) does not end Start, so the count and buttons are still set up.
        if (GameSetting.Num_Levels < 10 && !PlayerPrefs.HasKey("TutorialBoostHappyHour"))
        {
            this.gameObject.SetActive(false);
        }
        numberStopTime = PlayerPrefsX.GetInt(KeyStopTime, 3);
        txtNumber.text = numberStopTime.ToString();
        if (numberStopTime > 0)
        {
            btnUsed.SetActive(true);
            btnPlus.SetActive(false);
        }
        else
        {
            btnUsed.SetActive(false);
            btnPlus.SetActive(true);
        }
        if (GameSetting.ScreenIpad())
        {
            popupBuyBoost.transform.localPosition = new Vector3(-120, 0, 0);
        }
    }

    private void Update()
    {
        // The timer is clamped at 0 and shown. On the next frame with timeLeft at 0 and isUsed
        // still true, RunTimeCharacter restores the players.
        if (timeLeft > 0)
        {
            if (!TutorialBoostGamePlay.isTutorial)
            {
                timeLeft -= Time.deltaTime;
            }
            if (timeLeft < 0)
            {
                timeLeft = 0;
            }
            txtTimer.text = GameConstan.convertTime(timeLeft);
        }
        else if (isUsed)
        {
            isUsed = false;
            RunTimeCharacter();
        }
    }

    public void ClickUsed()
    {
        if (GameSetting._gameState == GameSetting.GameState.isPlaying)
        {

        }
        else
        {
            return;
        }

        
        if (isUsed)
        {
            return;
        }
        if (numberStopTime <= 0)
        {
            popupBuyBoost.SetActive(true);
            return;
        }
        players = GameManage.instance.GetPlayer();
        for (int i = 0; i < players.Length; i++)
        {
            players[i].usedBoostTime = true;
            // This is set for any player, ordering or not, so a charge is spent whenever GetPlayer
            // returns at least one player.
            isUsed = true;
            if (players[i].isOrder && players[i]._timeLeft <= GameSetting.TIME_CUS)
            {
                players[i].spineHappyhour.SetActive(true);
                if (GameSetting.LevelCoin())
                {
                    // On other levels, e.g. TIME_CUS 30 and PercentTimeBar 20, the value is 30 *
                    // (100 - 20) / 100 = 24.
                    players[i]._timeLeft = 0;
                }
                else
                {
                    players[i]._timeLeft = GameSetting.TIME_CUS * ((100f - GameSetting.PercentTimeBar) / 100f);
                }
                players[i]._OrderBanner.GetComponent<CountTimeOrder>().SetStateOrderHappyHour();
            }
            
        }
        if (isUsed)
        {

            timeLeft = GameSetting.timeStopBoost;
            numberStopTime--;
            txtNumber.text = numberStopTime.ToString();
            txtTimer.gameObject.SetActive(true);
            PlayerPrefs.SetInt(KeyStopTime, numberStopTime);
            // Start re-reads the saved count and switches to the plus button if this was the last
            // charge.
            Start();
            ScaleButton();
            DailyTaskControl.DailyGoalUseHappyHour();
            DailyTaskControl.OnAddScoreUseXBoost();
            UnityAnalyticsManager.boost_playscreen_happyhour_clicked();
            if (GameSetting.isEndlessLv)
            {
                AchievementControl.AddScoreAchiment(AchievementType.Type52, 1);
                UnityAnalyticsManager.Endless_boost_used(During_boost.happyHour);
            }
            else
            {
                AchievementControl.AddScoreAchiment(AchievementType.Type5, 1);
            }

        }
    }

    /// <summary>
    /// Undoes ClickUsed for every player, including players whose timers were not reset.
    /// </summary>
    public void RunTimeCharacter()
    {
        txtTimer.gameObject.SetActive(false);
        players = GameManage.instance.GetPlayer();
        for (int i = 0; i < players.Length; i++)
        {
            players[i].usedBoostTime = false;
            players[i]._OrderBanner.GetComponent<Image>().sprite = players[i].imgNormal;
            players[i].spineHappyhour.SetActive(false);
            players[i]._countTimeOrder.SetTimeBarAfterHappy();
        }
    }

    public void Refresh()
    {
       Start();
    }

    /// <summary>
    /// Guards against the same states as BoostServeFast before opening the buy popup.
    /// </summary>
    public void ClickButtonAdd()
    {
        if (GameSetting._gameState == GameSetting.GameState.isGameover
            || GameManage.instance._StateGame 
            || GameManage.instance.popupBuyError.active)
        {
            return;
        }
        else if (GameSetting._gameState == GameSetting.GameState.isPlaying)
        {

        }
        else
        {
            return;
        }
        popupBuyBoost.SetActive(true);
    }
    /// <summary>
    /// The same squash-and-stretch pulse as BoostServeFast, skipped while another tween is running
    /// on this object.
    /// </summary>
    void ScaleButton()
    {
        if (!LeanTween.isTweening(transform.gameObject))
        {
            LeanTween.scale(transform.gameObject, new Vector3(1.03f, 0.97f, 1), 0.1f).setEase(LeanTweenType.easeInBack).setUseEstimatedTime(true)
           .setOnComplete(() =>
           {
               LeanTween.scale(transform.gameObject, new Vector3(0.97f, 1.03f, 1), 0.15f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true)
               .setOnComplete(() =>
               {
                   LeanTween.scale(transform.gameObject, Vector3.one, 0.2f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
               });
           });
        }
    }
}
