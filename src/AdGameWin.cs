/*
 * Runs the optional rewarded video on the level-win screen and keeps a saved cooldown timer for
 * it. ClickWatchAds asks an Android activity singleton to show a video. RewardForVideo pays out
 * coins, and ClickReward is the path without a video. The static timeLeft and isCoutingTime are
 * shared by every instance. OnDisable, pausing and quitting write them to PlayerPrefs while a
 * countdown runs, and resuming rebuilds timeLeft from a stored start time.
 */
using System;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class AdGameWin : MonoBehaviour
{
    public const string keyNumWatchAdinGameWin = "keyNumWatchAdinGameWin";
    public const string keyTimeWatchAdinGameWin = "keyTimeWatchAdinGameWin";
    /// <summary>
    /// PlayerPrefs key for the remaining cooldown seconds, written on disable, pause or quit while
    /// counting.
    /// </summary>
    public const string keyTimeLeftCouting = "keyTimeLeftCouting";
    /// <summary>
    /// Stores DateTime.Now as text at the same moments that keyTimeLeftCouting is written.
    /// </summary>
    public const string keyTimeQuitGame = "keyTimeQuitGame";

    [SerializeField] private GameObject popupReward = null;
    [SerializeField] private GameObject textDoubleCoin = null;

    /// <summary>
    /// Static, so the countdown survives this object being disabled and is the same for every
    /// AdGameWin.
    /// </summary>
    public static float timeLeft;
    public static bool isCoutingTime;

    [SerializeField] private Text txtTimerAd = null;
    [SerializeField] private Text txtCoinReward = null;
    [SerializeField] private Button btnCurrent = null;
    [SerializeField] private Sprite spriteActive = null;
    [SerializeField] private Sprite spriteDisActive = null;
    [SerializeField] private AnimationButton animateButton = null;

    public GameObject loadAdBlue;
    private int coutNumberLoadAds = 0;

    public GameSupport.AdsRewardType adsRewardType;

    // Use this for initialization
    void Start()
    {
        Debug.Log("名称=" + transform.name);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ClickWatchAds()
    {
        coutNumberLoadAds++;
        // Cleared before the video starts; RewardForVideo logs this flag.
        GameSetting.isNotCloseAds = false;
        // Uses Unity's AndroidJavaClass bridge to fetch the activity's singleton and call
        // showVideo on it, with "btnWatch" as the argument.
        AndroidJavaClass jc = new AndroidJavaClass("com.evbera.sdk.test.MainActivity");
        AndroidJavaObject jo = jc.CallStatic<AndroidJavaObject>("GetInstance");

        jo.Call("showVideo", "btnWatch");

        // Records the pending reward as X2 for any code that reads adsRewardType.
        adsRewardType = GameSupport.AdsRewardType.X2;
        loadAdBlue.SetActive(false);
        UnityAnalyticsManager.Watch_ads_level_complete();
    }

    /// <summary>
    /// Adds one daily-task point and one achievement point, hides this panel and adds Current_Coins
    /// once. It then shows the 2x label and counts the total text up to twice that amount over 0.5
    /// s. For example, with Current_Coins = 40, AddCoin receives 40 while the counter runs from 0
    /// to +80.
    /// </summary>
    public void RewardForVideo()
    {
        Debug.LogError(" GameSetting.isNotCloseAds win =" + GameSetting.isNotCloseAds);
        DailyTaskControl.OnAddScore(DailyType.Type8, 1, false);
        AchievementControl.AddScoreAchiment(AchievementType.Type14, 1, false);
        gameObject.SetActive(false);
        GameConstan.AddCoin(GameSetting.Current_Coins, true);
        UnityAnalyticsManager.Coin_earning(GameSetting.Current_Coins);

        GameWin.intance.txt2x.gameObject.SetActive(true);
        GameWin.OnPlayCountEffect (0, GameSetting.Current_Coins * 2, 0.5f, GameWin.intance.txtTotalCoin, "+");
    }

    void UpdateState()
    {
    }

    /// <summary>
    /// Adds Current_Coins once, shrinks the popup to half size over 0.2 s, and hides both objects
    /// only after that tween completes.
    /// </summary>
    public void ClickReward()
    {
        GameConstan.AddCoin(GameSetting.Current_Coins, true);
        UnityAnalyticsManager.Coin_earning(GameSetting.Current_Coins);
        LeanTween.scale(popupReward, new Vector3(0.5f, 0.5f, 0.5f), 0.2f).setOnComplete(
            () => { gameObject.SetActive(false); popupReward.SetActive(false); });
    }

    /// <summary>
    /// Saves the remaining seconds and the current time only when a countdown is running.
    /// </summary>
    void OnDisable()
    {
        if (isCoutingTime)
        {
            PlayerPrefs.SetFloat(keyTimeLeftCouting, timeLeft);
            PlayerPrefs.SetString(keyTimeQuitGame, System.DateTime.Now.ToString());
        }
    }

    /// <summary>
    /// On resume, timeLeft becomes the delay minus the seconds elapsed since the time stored under
    /// keyTimeWatchAdinGameWin. For example, a delay of 300 with 120 s elapsed gives 180, and it
    /// goes negative once more than the delay has passed. On pause, it saves the same two values as
    /// OnDisable.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        if (!isPause)
        {
            if (isCoutingTime)
            {
                float totalTimeSecondAppNotrun = (float)(System.DateTime.Now - System.DateTime.Parse(PlayerPrefs.GetString(keyTimeWatchAdinGameWin))).TotalSeconds;
                timeLeft = GameSetting.timeDelayAdWin - totalTimeSecondAppNotrun;
            }
        }
        else
        {
            if (isCoutingTime)
            {
                PlayerPrefs.SetFloat(keyTimeLeftCouting, timeLeft);
                PlayerPrefs.SetString(keyTimeQuitGame, System.DateTime.Now.ToString());
            }
        }
    }

    /// <summary>
    /// Same save as OnDisable, for the quit path.
    /// </summary>
    void OnApplicationQuit()
    {
        Debug.Log("游戏退出");
        if (isCoutingTime)
        {
            PlayerPrefs.SetFloat(keyTimeLeftCouting, timeLeft);
            PlayerPrefs.SetString(keyTimeQuitGame, System.DateTime.Now.ToString());
        }
    }
}
