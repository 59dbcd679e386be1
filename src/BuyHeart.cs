/*
 * Runs the buy-heart popup. On enable it registers itself as the static instance, resets the timer
 * text and video button, and tweens in; it also picks the heart cap of 5 or 3 and shows the 50-gem
 * price. Hearts come either from spending 50 gems or from a rewarded video. watchAndPlay asks an
 * Android Java activity to play the video, and RewardCallBack grants two hearts and blocks the
 * video button. RewardCallBack also stores the next allowed watch time in PlayerPrefs as
 * OLE-automation dates. When GameConstan.whenNoheart is set, buying or closing goes on into
 * showLevel for the pending level.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BuyHeart : MonoBehaviour
{

    /// <summary>
    /// Assigned in OnEnable, so it points at the most recently enabled popup.
    /// </summary>
    public static BuyHeart intance;
    public GameObject gemPopup;
    public GameObject timePopup;
    public GameObject RewardHeartPopUp;
    public Text TimeWatchAdsForHeart;
    public Text content;
    /// <summary>
    /// Set by RewardCallBack to now plus 30 or 15 minutes, and saved through SetDouble.
    /// </summary>
    private DateTime timeToWatchNextAd;
    public Button watchVideoForHeart;
    private float _timeWatchAdsForHeart = 30f;

    public GameObject _levelScreenOpen;

    public GameObject loadAdBlue;
    public Text txtPrice;
    private double timeLeft;


    void OnEnable()
    {
        intance = this;
        LocalizationText.GetLanguage();
        TimeWatchAdsForHeart.gameObject.SetActive(false);
        timePopup.SetActive(false);
        transform.localScale = Vector3.zero;

        watchVideoForHeart.gameObject.SetActive(true);
        LeanTween.scale(gameObject, Vector3.one, 0.4f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutBack);

        SoundManager.instance.SoundButtonClick();

        // The cap is 5 when the shop-heart boost key exists or isBoostHeart is false. Only a true
        // isBoostHeart without that key gives 3.
        if (PlayerPrefs.HasKey("BoostShopHeart") || !GameSetting.isBoostHeart)
        {
            GameConstan.maxHeart = 5;
            
        }
        else
        {
            GameConstan.maxHeart = 3;
        }
        txtPrice.text = LocalizationText.GetText("ui_119") + " 50";
    }

    // Use this for initialization
    void Start()
    {
        Debug.Log("heart=" + transform.name);
        
    }
    

    // Update is called once per frame
    void Update()
    {
        

    }

    public void Buy1Heart()
    {

        SoundManager.instance.SoundButtonClick();

        // With at least 50 gems, one heart is added and 50 gems are deducted. For example, 120
        // gems become 70, and the top bar text is set to 70.
        if (GameConstan.GetGem() >= 50)
        {
            GameConstan.AddHeart(1);
            GameConstan.AddGem(-50, true);
            TopBarMap.instance.updateHeart();
            TopBarMap.instance.txtGems.text = GameConstan.GetGem().ToString();
            Debug.Log("jdoe whisk_spending_restore_heart 50");
            UnityAnalyticsManager.Whisk_spending_restore_heart(50);
            UnityAnalyticsManager.Whisk_spending(50);
			if (GameConstan.whenNoheart) {
				showLevel (GameConstan.LevelUnlockWhenNoHeart);
				GameConstan.whenNoheart = false;
			}
        }else
        {
            // With fewer than 50 gems the popup is hidden at once and the IAP confirmation popup
            // is shown instead.
            transform.localScale = Vector3.zero;
            GameSetting.ShowConfirmIAP(true);
            gameObject.SetActive (false);
        }

        // Runs after either branch: the popup shrinks over 0.2 s and is deactivated when the tween
        // completes.
        LeanTween.scale(gameObject, Vector3.zero, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }

    //Sự kiện đóng popup
    public void ClosedPopup()
    {
        LeanTween.scale(gameObject, Vector3.zero, 0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
        {
            gameObject.SetActive(false);
        });

            SoundManager.instance.SoundButtonClosed();

			// Closing also continues into the pending level when the popup was opened for lack of
			// hearts. The flag is cleared so this happens only once.
			if (GameConstan.whenNoheart) {
				showLevel (GameConstan.LevelUnlockWhenNoHeart);
				GameConstan.whenNoheart = false;
			}
    }

    public void watchAndPlay()
    {
        if (gameObject)
        {
            // The load counter is reset before each request, and LoadAndShowAds increments it.
            coutNumberLoadAds = 0;
            loadAdBlue.SetActive(true);
            LoadAndShowAds();
            GameSetting.LogEvent("Watch_video_get_1_heart", 1);
        }
    }

    private int coutNumberLoadAds = 0;
    private void LoadAndShowAds()
    {
        coutNumberLoadAds++;
        // Gets the singleton from the named Java class through its static GetInstance and calls
        // showVideo, passing this GameObject's name. AndroidJavaClass only works in an Android
        // player.
        AndroidJavaClass jc = new AndroidJavaClass("com.asc.sdk.test.MainActivity");
        AndroidJavaObject jo = jc.CallStatic<AndroidJavaObject>("GetInstance");
        jo.Call("showVideo", transform.name);
        loadAdBlue.SetActive(false);
       
    }

    public void RewardHeartForVideo()
    {
        gameObject.SetActive(false);
        watchVideoForEarn.isHeart = true;
        RewardHeartPopUp.SetActive(true);
    }

    /// <summary>
    /// Grants the video reward: two hearts, achievement and daily-task progress, and reward flags
    /// marking a heart reward rather than a gem reward. The next video is allowed after 30 minutes,
    /// or after 15 when the shop-heart boost key exists.
    /// </summary>
    public void RewardCallBack()
    {
        AchievementControl.AddScoreAchiment(AchievementType.Type14, 1, true);
        DailyTaskControl.OnAddScore(DailyType.Type8, 1, true);
        GameConstan.isGemReward = false;
        GameConstan.isHeartReward = true;
        watchVideoForEarn.isHeart = true;
        PlayerPrefs.SetInt("show ads VideoForHeart", 1);
        GameConstan.AddHeart(2);
        TopBarMap.instance.updateHeart();
        RewardHeartPopUp.SetActive(true);

        DisableButton(watchVideoForHeart);
        PlayerPrefs.DeleteKey("watch_full_ads");

        if (!PlayerPrefs.HasKey("BoostShopHeart"))
        {
            timeToWatchNextAd = DateTime.Now.AddMinutes(30);
        }

        else
        {
            timeToWatchNextAd = DateTime.Now.AddMinutes(15);
        }

        // ToOADate counts days as a double, so the 30-minute wait makes the reactivation value
        // about 0.0208 larger than the start value.
        SetDouble("startVideoForHeart", DateTime.Now.ToOADate());
        SetDouble("reactivatestartVideoForHeartTime", timeToWatchNextAd.ToOADate());

       

        gameObject.SetActive(false);
    }
    private void DisableButton(Button button)
    {
        // GetComponent on the button returns the Image on the same GameObject, so this deactivates
        // the button's own object. Disabling the Button component also stops clicks.
        button.GetComponent<Image>().gameObject.SetActive(false);
        button.enabled = false;
    }
    private void EnableButton(Button button)
    {
        button.GetComponent<Image>().gameObject.SetActive(true);
        button.enabled = true;
    }
    public static double StringToDouble(string target)
    {
        // A missing or empty string reads as 0; anything else goes to double.Parse, which uses the
        // current culture.
        if (string.IsNullOrEmpty(target))
        {
            return 0;
        }
        return double.Parse(target);
    }
    static string DoubleToString(double target)
    {
        // The "R" round-trip format writes enough digits for the parsed value to match the stored
        // double.
        return target.ToString("R");
    }
    public static double GetDouble(string key)
    {
        return BuyHeart.GetDouble(key, 0.0);
    }
    public static double GetDouble(string key, double defaultValue)
    {
        // The default is converted to a string first, so a missing key parses back to
        // defaultValue, which is 0.0 in the one-argument overload.
        var defaultStrValue = BuyHeart.DoubleToString(defaultValue);
        return BuyHeart.StringToDouble(PlayerPrefs.GetString(key, defaultStrValue));
    }
    public static void SetDouble(string key, double value)
    {
        PlayerPrefs.SetString(key, BuyHeart.DoubleToString(value));
    }
    public static void DeleTeFileSave(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }
    public void showLevel(int levelID)
    {
        // With 0 hearts the buy-heart popup reopens instead of the level.
        if (GameConstan.GetHeart() == 0)
        {
            TopBarMap.instance.buyHeart.SetActive(true);
        }
        else
        {
            GameSetting.Num_Levels = levelID;
            LoadData.instance.LoadInfoGameplay(levelID);
            _levelScreenOpen.SetActive(true);
            // Cook times are computed only when the saved value is missing or 0; the result is
            // then written back, so later calls reuse it.
            if (!PlayerPrefs.HasKey("TimeHotdog") || PlayerPrefs.GetInt("TimeHotdog") == 0)
            {
                GameSetting.TimeHotdog = LoadData.instance.TimerCook(2, 1);
                PlayerPrefs.SetInt("TimeHotdog", GameSetting.TimeHotdog);
            }

            if (!PlayerPrefs.HasKey("TimeBurger") || PlayerPrefs.GetInt("TimeBurger") == 0)
            {
                GameSetting.TimeBurger = LoadData.instance.TimerCook(1, 1);
                PlayerPrefs.SetInt("TimeBurger", GameSetting.TimeBurger);
            }

            // Levels 12, 6 and 19 each set their own start-boost flag in PlayerPrefs.
            if (GameSetting.Num_Levels == 12)
            {
                PlayerPrefs.SetInt("startBoost1", 1);
                
            }
            else if (GameSetting.Num_Levels == 6)
            {
                PlayerPrefs.SetInt("startBoost2", 1);
               
            }
            else if (GameSetting.Num_Levels == 19)
            {
                PlayerPrefs.SetInt("startBoost3", 1);
                
            }
        }
    }
}
