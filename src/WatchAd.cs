/*
 * Map popup that offers a rewarded video for gems, with a daily cap kept in PlayerPrefs.
 * WatchVideo checks the cap and the connection, then LoadAndShowAds polls the ad service until an
 * ad can be shown. The show call gets this object and the name "RewardGemForVideo".
 * RewardGemForVideo counts the view and opens the reward popup. Closed shrinks the popup and sets
 * MapController's timer flag back on. Static helpers store doubles in PlayerPrefs as round-trip
 * strings.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WatchAd : MonoBehaviour
{
	public static WatchAd instance;

	public GameObject ReWardPopUp;

	public GameObject DelayTimePopup;

	public Text TimeWatchAds;

	private DateTime timeToWatchNextAd;

	public Button WatchAdsPopup;

	public GameObject loadAdBlue;

	/// <summary>
	/// Day of the month, captured when the component is created.
	/// </summary>
	private int today = DateTime.Now.Day;

	public static WatchAd intance;

	public Image imgBlack;

	public GameObject panelObject;

	private int coutNumberLoadAds;

	private bool isShowAd;

	private void OnEnable()
	{
		intance = this;
		base.transform.localScale = Vector3.one;
		panelObject.transform.localScale = Vector3.zero;
		imgBlack.gameObject.SetActive(value: true);
		panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(isIndependentUpdate: true)
			.OnComplete(delegate
			{
				panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(isIndependentUpdate: true);
			});
		SoundManager.instance.SoundButtonClick();
		GameSetting.LogEvent("Click_to_open_watch_video_on_map", 1f);
	}

	private void Start()
	{
	}

	public void WatchVideo()
	{
		SoundManager.instance.SoundButtonClick();
		int @int = PlayerPrefs.GetInt("numberWatchAdsOnMapInDay");
		// A video is offered only while the day's count is below GameSetting.NumberWatchAds and
		// the dayWatchAdsOnMapInDay key is absent. Otherwise the ad time is saved and the no-ads
		// notice is shown.
		if (GameSetting.NumberWatchAds > @int && !PlayerPrefs.HasKey("dayWatchAdsOnMapInDay"))
		{
			if ((bool)base.gameObject)
			{
				if (SkeletonIRVExample.HasInternet())
				{
					// Reset on each tap so every attempt gets the full polling budget. loadAdBlue
					// covers the screen while polling runs.
					coutNumberLoadAds = 0;
					loadAdBlue.SetActive(value: true);
					LoadAndShowAds();
				}
				else
				{
					ContentInternet();
				}
			}
		}
		else
		{
			GameSetting.SavetimeShowAds();
			GameSetting.NoAdsShow();
		}
		// Logged on every tap, including refused and offline ones.
		GameSetting.LogEvent("Click_to_view_video", 1f);
	}

	public void clickDisAds()
	{
		GameSetting.NoAdsShow();
	}

	public void showVideo()
	{
		if ((bool)base.gameObject)
		{
			if (ShowRewardedVideoScript.instance.HasRewardedVideoReady())
			{
				adEventAds();
				ShowRewardedVideoScript.instance.ShowRewardedVideo(base.gameObject, "RewardGemForVideo");
			}
			else
			{
				GameSetting.ShowPopupNoRewardAds();
			}
		}
	}

	/// <summary>
	/// Polls every 0.2 s for up to 25 tries, about 5 s. If no ad is ready after that, the loading
	/// overlay is hidden and the no-reward-ads notice shows.
	/// </summary>
	private void LoadAndShowAds()
	{
		coutNumberLoadAds++;
		if (ShowRewardedVideoScript.instance.HasRewardedVideoReady())
		{
			ShowRewardedVideoScript.instance.ShowRewardedVideo(base.gameObject, "RewardGemForVideo");
			loadAdBlue.SetActive(value: false);
		}
		else if (coutNumberLoadAds < 25)
		{
			ShowRewardedVideoScript.instance.LoadRewardedVideo();
			Invoke("LoadAndShowAds", 0.2f);
		}
		else
		{
			loadAdBlue.SetActive(value: false);
			GameSetting.ShowPopupNoRewardAds();
		}
	}

	private void adEventAds()
	{
	}

	public void RewardGemForVideo()
	{
		// The reward applies only when GameSetting.isNotCloseAds is true. The daily count is read,
		// raised by one (2 becomes 3) and stored, and WatchVideo then compares it with
		// NumberWatchAds.
		if (GameSetting.isNotCloseAds)
		{
			int @int = PlayerPrefs.GetInt("numberWatchAdsOnMapInDay");
			adEventAds();
			@int++;
			PlayerPrefs.SetInt("numberWatchAdsOnMapInDay", @int);
			AchievementControl.AddScoreAchiment(AchievementType.Type14, 1, true);
			// The static flags mark this reward as gems rather than hearts for the reward popup.
			// The map popup hides itself before ReWardPopUp is shown.
			GameConstan.isGemReward = true;
			GameConstan.isHeartReward = false;
			base.gameObject.SetActive(value: false);
			watchVideoForEarn.isGem = true;
			GameConstan.Earn1GemVideo = true;
			ReWardPopUp.SetActive(value: true);
		}
	}

	private void ContentInternet()
	{
		base.gameObject.SetActive(value: false);
		GameSetting.showNoInternetPopup();
	}

	public void Closed()
	{
		imgBlack.gameObject.SetActive(value: false);
		base.transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(isIndependentUpdate: true).OnComplete(delegate
		{
			base.gameObject.SetActive(value: false);
		});
		SoundManager.instance.SoundButtonClosed();
		// Map state is touched only if a MapController instance exists, so this popup can close
		// without one.
		if ((bool)MapController.instance)
		{
			MapController.instance.isCountTime = true;
			MapController.instance.isShowingHandAnimation = false;
		}
	}

	private void DisableButton(Button button)
	{
		button.GetComponent<Image>().gameObject.SetActive(value: false);
		button.enabled = false;
	}

	private void EnableButton(Button button)
	{
		button.GetComponent<Image>().gameObject.SetActive(value: true);
		button.enabled = true;
	}

	public static double StringToDouble(string target)
	{
		// Null or empty text gives 0. Other text goes to double.Parse, which throws on text that
		// is not a number.
		if (string.IsNullOrEmpty(target))
		{
			return 0.0;
		}
		return double.Parse(target);
	}

	private static string DoubleToString(double target)
	{
		// The "R" round-trip format keeps enough digits for StringToDouble to get back the same
		// double.
		return target.ToString("R");
	}

	public static double GetDouble(string key)
	{
		return GetDouble(key, 0.0);
	}

	public static double GetDouble(string key, double defaultValue)
	{
		// The default is turned into a string so that a missing key still parses back to that
		// default.
		string defaultValue2 = DoubleToString(defaultValue);
		return StringToDouble(PlayerPrefs.GetString(key, defaultValue2));
	}

	public static void SetDouble(string key, double value)
	{
		PlayerPrefs.SetString(key, DoubleToString(value));
	}

	public static void DeleTeFileSave(string key)
	{
		PlayerPrefs.DeleteKey(key);
	}
}
